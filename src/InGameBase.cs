/*
 * Defines the hook surface that InGameManager calls for each stage mode. Each mode subclasses
 * InGameBase and overrides only the lifecycle steps and event handlers it needs. Every hook
 * defaults to doing nothing, except that the Lobby button goes to the lobby.
 */
using UnityEngine;

public abstract class InGameBase
{
    /// <summary>
    /// The manager that owns this mode. Subclasses use it for UI, timing, score and coroutines,
    /// since a plain class cannot start coroutines itself.
    /// </summary>
    protected InGameManager ingamemanager;
    /// <summary>
    /// Restart guard shared with subclasses. The adventure mode resets it in Initialize and sets it
    /// when a restart or next-stage start is accepted.
    /// </summary>
    protected bool isSendPacket_StageRestart;

    public InGameBase(InGameManager ingamemanager_)
    {
        ingamemanager = ingamemanager_;
    }

    public virtual void Initialize() { } // 각 컨텐츠별로 필요한 UI 조각을 합쳐서 만들면 된다.
    public virtual void Start() { } // 컨텐츠 게임 시작
    public virtual void GameStart() { } // 컨텐츠가 바뀔 수 있으니까!
    public virtual void GamePause() { } // Pause가 아닌 타이밍일 수도 있으니까!
    public virtual void GameFinish(StageResult result_) { }
    public virtual void CalculateTime() { }
    public virtual void CheckGameState() { }
    public virtual void ShowTime() { }
    public virtual void GameUpdate() { }
    public virtual void CheckScore() { }

    public virtual void EventStageFinish(EventManager.EventParam param_) { }
    public virtual void EventPlayerDie(EventManager.EventParam param_) { }
    public virtual void EventPlayerKiller(EventManager.EventParam param_) { }
    public virtual void EventPlayerBeHit(EventManager.EventParam param_) { }
    public virtual void EventMonsterDie(EventManager.EventParam param_) { }
    public virtual void EventRegisterSpawnInfo(EventManager.EventParam param_) { }
    public virtual void EventRegisterSpawnInfoFinish(EventManager.EventParam param_) { }
    public virtual void EventClickedButtonGiveUp(EventManager.EventParam param_) { } // 도망
    public virtual void EventClickedButtonRevival(EventManager.EventParam param_) { } // 부활
    public virtual void EventClickedButtonRevivalGiveUp(EventManager.EventParam param_) { } // 포기
    public virtual void EventClickedButtonExit(EventManager.EventParam param_) { }
    /// <summary>
    /// The only hook with a default body, so a mode that does not override it still returns to the
    /// lobby.
    /// </summary>
    public virtual void EventClickedButtonLobby(EventManager.EventParam param_) { CommonMethod.GotoLobby(); }
    public virtual void EventClickedButtonRepeat(EventManager.EventParam param_) { } // 다시하기
    public virtual void EventClickedButtonNext(EventManager.EventParam param_) { } // 다음 스테이지로(되돌아 가기를 할 경우의 처리)
    public virtual void EventClickedButtonPause(EventManager.EventParam param_) { } // 중지
    public virtual void EventClickedButtonContinue(EventManager.EventParam param_) { } // 계속 진행
    public virtual void EventSealStoneDestroy(EventManager.EventParam param_) { } // 봉인석 파괴
}
