/// <summary>
/// Sub keys under EVENT_TYPE.TIME_EFFECT_RESULT; HAPPYHOUR is raised when an event buff (happy
/// hour) ends, with the remaining time 0 as param.
/// </summary>
public enum TIME_EFFECT_RESULT_TASK
{
    HAPPYHOUR = 907,
}
