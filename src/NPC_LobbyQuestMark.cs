/*
 * Attaches a quest-mark UI object to a lobby NPC and passes status, alarm and reaction display
 * calls on to it. Awake caches the NPC's SphereCollider and its "QuestMark" child. SetData_Mark
 * then takes a mark object from the pool, or instantiates the prefab when no PoolManager exists,
 * and parents it under the scene object "QuestMarkes". It also sizes the reaction collider and
 * places the mark. The Visible_* methods do nothing until SetData_Mark has stored a UI_QuestMark,
 * so they only take effect after it.
 */
using UnityEngine;

public class NPC_LobbyQuestMark : MonoBehaviour
{
    public int npcID { get; set; }

    /// <summary>
    /// Taken from this object in Awake; SetData_Mark resizes it to the requested mark radius.
    /// </summary>
    private SphereCollider reactionCollider;

    /// <summary>
    /// Child named "QuestMark" whose world position anchors the mark in SetData_Mark; if it is
    /// missing, the initial SetMark is skipped.
    /// </summary>
    protected Transform questMarkT;
    protected GameObject questMarkUI;

    private PC_LobbyController targetLobby;

    private UI_QuestMark uiMark;

    public bool isConversation { get; set; } //NPC 와 대화중인지 상태체크

    public virtual void Awake()
    {
        reactionCollider = GetComponent<SphereCollider>();
        questMarkT = transform.Find("QuestMark");

        isConversation = false;
    }

    public virtual void Start()
    {
        Transform RootBone = transform.Find("root_bone");
        if (RootBone != null)
        {
            RootBone.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Assumes SetData_Mark has attached a mark on either branch, so questMarkUI is assigned.
    /// </summary>
    public void Destroy()
    {
        Destroy(questMarkUI.gameObject);
    }

    public void UpdateNew_Alarm()
    {
    }

    public void SetData_ID( int _npcID)
    {
        npcID = _npcID;
    }

    /// <summary>
    /// Unlike SetData_Mark, this positions the mark at the NPC's own origin rather than at the
    /// QuestMark child.
    /// </summary>
    public void Visible_Mark(NPC_STATUS _eNpcStatus)
    {
        if (uiMark != null)
            uiMark.SetMark(this.gameObject.transform.position, _eNpcStatus);
    }

    public void Visible_NPCAlarm(bool _visible)
    {
        if (uiMark != null)
            uiMark.Visible_NPCAlarm(_visible);
    }

    public void Visible_NPCReaction(bool _visible, NPC_REACTION _eReaction, Vector3 _questMark_Pos)
    {
        if (uiMark != null)
            uiMark.Visible_NPCReaction(_visible, _eReaction, _questMark_Pos);
    }

    // 퀘스트 버튼 타입에 따라서 퀘스트 마크를 설정해줌
    public void SetData_Mark( NPC_STATUS _eNpcStatus, float _markRadius )
    {
        // Runs only while no UI_QuestMark is stored, so once a mark is attached, repeat calls
        // change nothing and status changes go through Visible_Mark.
        if ( uiMark == null )
        {
            if ( PoolManager.instance != null )
            {
                GameObject obj = PoolManager.instance.Fetch(E_PoolObjectType.UI_NPC_MARK, Vector3.zero, Quaternion.identity);
                if (obj == null)
                    return;

                GameObject questMarke = GameObject.Find("QuestMarkes");
                // The fetched object is parented, stored and configured only when this container
                // exists.
                if ( questMarke != null )
                {
                    obj.transform.parent = questMarke.transform;
                    questMarkUI = obj;
                    uiMark = obj.GetComponent<UI_QuestMark>();
                    if (uiMark == null)
                    {
                        LogMgr.LogWarning(LogEnum.Default, "[NPC_LobbyQuestMark : SetData_Mark] Not Found Name E_PoolObjectType.UI_NPC_MARK...");
                        return;
                    }


                    reactionCollider.radius = _markRadius;  //QuestMark 의 반경 셋팅 ( NPC 가 물음표 풍선 UI 에 던지면 반응함 )

                    // Assigning transform.parent keeps world scale, so local scale is forced back
                    // to one under the container.
                    uiMark.gameObject.transform.localScale = Vector3.one;

                    if ( uiMark != null && questMarkT != null )
                        uiMark.SetMark(questMarkT.position, _eNpcStatus);
                }
            }
            else
            {
                
                GameObject questMarke = GameObject.Find("QuestMarkes");
                // With no pool available, the prefab is loaded through the asset bundle manager
                // and instantiated directly.
                GameObject newQuestMark = GameObject.Instantiate(RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/Quest/Quest_NPC_Mark"), Vector3.zero, Quaternion.identity) as GameObject;

                newQuestMark.transform.parent = questMarke.transform;

                reactionCollider.radius = _markRadius;  //QuestMark 의 반경 셋팅 ( NPC 가 물음표 풍선 UI 에 던지면 반응함 )
                questMarkUI = newQuestMark.gameObject;

                questMarkUI.transform.localScale = Vector3.one;

                if ( questMarkUI != null )
                    uiMark = questMarkUI.GetComponent<UI_QuestMark>();

                if ( uiMark != null && questMarkT != null )
                    uiMark.SetMark(questMarkT.position, _eNpcStatus);
            }
        }
    }
}
