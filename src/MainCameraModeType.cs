/// <summary>
/// Camera modes; END equals TOP_VIEW (3), so it marks the last mode, and ToString of 3 may give
/// either name.
/// </summary>
public enum MainCameraModeType
{
	NONE = 0,
	QUARTER_VIEW = 1,
	BACK_VIEW = 2,
	TOP_VIEW = 3,
	END = 3
}
