/// <summary>
/// Stage outcomes; Success is zero, so an unset result reads as Success.
/// </summary>
public enum StageResult
{
	Success = 0,
	Fail = 1,
	Draw = 2
}
