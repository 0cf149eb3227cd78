/// <summary>
/// Closing effect of SupportManager.CloseUI, whose int parameter defaults to 0: NONE closes
/// without an effect.
/// </summary>
public static class EXIT_EFFECT_STATE
{
	public const int NONE = 0;
}
