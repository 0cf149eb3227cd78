/// <summary>
/// Sub keys under EVENT_TYPE.WORLDBUFF_RESULT; HAPPYHOUR is raised when an event buff (happy
/// hour) ends. Same word, same number as TIME_EFFECT_RESULT_TASK.HAPPYHOUR.
/// </summary>
public enum WORLDBUFF_RESULT_TASK
{
    HAPPYHOUR = 907,
}
