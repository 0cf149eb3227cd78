using UnityEngine;

/// <summary>
/// A stage event is chained to the next one through nextEventStage and reports its end through
/// CheckFinishEvent.
/// </summary>
public abstract class Event_Stage : MonoBehaviour
{
    public StageArea stageArea { get; set; }

    public Event_Stage nextEventStage = null; // 다음 이벤트.

    /// <summary>
    /// Awake
    /// </summary>
    virtual public void Awake()
    {
    }

    /// <summary>
    /// 이벤트 관련 기능을 활성화 시킵니다.
    /// </summary>
    virtual public void ActivateEvent()
    {
    }

    /// <summary>
    /// 이벤트 관련 기능을 비활성화 시킵니다.
    /// </summary>
    virtual public void DeactivateEvent()
    {
        LogMgr.Log(LogEnum.Default, "Event_Stage DeactivateEvent, name : " + transform.name);
        // Deactivating hides the whole object, which also stops any coroutines it is running.
        this.gameObject.SetActive(false);
    }

    public abstract void CheckFinishEvent(object game_object_ = null);
	public abstract void _SummonSpawnMonster(int _index, int _count, MonsterController _con = null);

	public abstract E_EVENT_TYPE GetEventType();
}
