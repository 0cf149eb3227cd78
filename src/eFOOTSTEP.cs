/// <summary>
/// Footstep sounds of a field area: an area holds three step sounds to pick from.
/// </summary>
public enum eFOOTSTEP
{
	MAX_STEP_SOUND = 3,
}
