/*
 * Opens the stage's conversation window when a Player-tagged collider enters this box trigger, or,
 * for the Onload type, on the first frame the current character is idle, moving or rolling. Both
 * paths go through StartConversation. It deactivates this object before any checks, so the trigger
 * stops firing, and Update stops polling, whether or not the window opens.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class ConversationTrigger : MonoBehaviour {
    /// <summary>
    /// 대화유형
    /// </summary>
    public ConversationType conversationType;

    private void Awake() {
        BoxCollider collider = this.GetComponent<BoxCollider>();
        // As a trigger, the box reports entries through OnTriggerEnter instead of blocking
        // movement.
        collider.isTrigger = true;

        if (conversationType == ConversationType.OnTmp) {
            // OnTmp triggers start with the collider off, so OnTriggerEnter cannot fire for them
            // until something enables it again.
            collider.enabled = false;
        }
    }

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

        // Onload polls every frame until the state matches; after StartConversation the object is
        // inactive and Update no longer runs.
        if( conversationType == ConversationType.Onload ) {
            GameObject character = CharacterManager.instance.GetCurrentCharacter();
            PC_StateManager pc_state = character.GetComponent<PC_StateManager>();

            if( pc_state != null ) {
                // 플레이어가 모든상태인 경우
                if( pc_state.state == E_PC_State.IDLE
                    || pc_state.state == E_PC_State.MOVE
                    || pc_state.state == E_PC_State.ROLL ) {
                    StartConversation();
                }
            }
        }
    }

    private void OnTriggerEnter(Collider collider) {
        if(collider.tag.Equals("Player") == false)
            return;

        if(conversationType != ConversationType.OnTrigger)
            return;

        //대화창 오픈 처리
        StartConversation();
    }

    public void StartConversation() {
        // 자신을 비활성화
        gameObject.SetActive(false);  // 단일일경우 비활성화

        // Only the stage recorded as SingleDungeonData.PlayStage gets its conversation.
        if( Main.stageId != SingleDungeonData.instance.PlayStage ) {
            return;
        }

        // Skip when the leader character's entry in PlayStageDic already maps to this stage; the
        // key is the leader value's ToString().
        if( SingleDungeonData.instance.PlayStageDic.ContainsKey(NetworkData.UserInfo.instance.data.LeaderCharater.ToString())
            && SingleDungeonData.instance.PlayStageDic[NetworkData.UserInfo.instance.data.LeaderCharater.ToString()] == Main.stageId) {
            return;
        }

        // 출격 스테이지 대사 대화창 오픈
        UI_Conversation.instance.SetConversation(Main.stageId);
    }
}
