/*
 * Shows the guild war result popup in the guild lobby. Awake wires the close button, and Start
 * subscribes to the panel's open event and its '!'-keyed close counterpart. Opening fills the
 * win/lose title, both guilds' names, stars, win counts, destroy rates and three reward amounts
 * from UI_GuildLobbyManager's guild_result_info. It then activates the object; if the object was
 * inactive, this runs OnEnable and plays the next tween step.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_GuildLobbyPanelGuildReward : MonoBehaviour
{
    /// <summary>
    /// Index of the next tween step to play. Each PlayTweenGroup call activates the entries whose
    /// playIndex equals it and then advances it; this class never resets it.
    /// </summary>
    int tweenCount = 0;
    public bool IsTweenEnd = false;


    /// <summary>
    /// Tween entries grouped by playIndex; several entries may share an index and start together.
    /// </summary>
    [SerializeField] public List<TweenGroupInfo> listTweenGruop = new List<TweenGroupInfo>();

    public UILabel winLose;

    public UILabel myGuildName;
    public UILabel enemyGuildName;

    public UILabel myGuild_FinalNum;
    public UILabel enemyGuild_FinalNum;

    public UILabel myGuild_WinWarNum;
    public UILabel enemyGuild_WinWarNum;

    public UILabel myGuild_DestroyRate;
    public UILabel enemyGuild_DestroyRate;

    public UIButton closeTouchArea;

    private NGUIContainer ui_container = null;
    private const string BT_CLOSE = "CloseButton";
    private const string BT_PARTICIPATION = "ParticipationButton";

    public GameObject no_reward;

    /// <summary>
    /// EventRefreshOpen indexes these at 0 to 2, so both arrays need at least three elements.
    /// </summary>
    public UISprite[] spt_reward;
    public UILabel[] lb_reward;

    private void Awake()
    {
        ui_container = new NGUIContainer(this.transform);
        ui_container.GetNGUI<UIButton>(BT_CLOSE).onClick.Add(new EventDelegate(CreateEventClickedCloseButton));
    }

    // Use this for initialization
    private void Start()
    {
        RegisterEvent();
    }

    private void RegisterEvent()
    {
        EventManager.EventObject event_obj = EventManager.instance.CreateEventObject((int)GAME_FUNCTION.GUILD_LOBBY, (int)UI_Const.eGuildLobbyManagerState.ReceptionPanel, gameObject);
        event_obj.SetEventFunc(typeof(UI_GuildLobbyManager).GetHashCode(), (int)UI_Const.eGuildLobbyPanelGuildReward.Open, EventRefreshOpen);
        // The close handler is registered next to the Open handler, under the Open value written
        // as a string with a leading '!'.
        event_obj.SetEventFunc(typeof(UI_GuildLobbyManager).GetHashCode(), "!" + ((int)UI_Const.eGuildLobbyPanelGuildReward.Open).ToString(), EventRefreshClose);
    }

    private void CreateEventClickedCloseButton()
    {
        EventManager.instance.CreateEventRegister<EventManager.EventParam>(
            (int)GAME_FUNCTION.GUILD_LOBBY, UI_Const.eGuildLobbyPanelGuildReward.CloseButtonClicked,
            EventManager.eEventDisseminate.None);
    }

    private void CreateEventClickedParticipationButton()
    {
        EventManager.instance.CreateEventRegister<EventManager.EventParam>(
            (int)GAME_FUNCTION.GUILD_LOBBY, UI_Const.eGuildLobbyPanelGuildReward.ParticipationButtonClicked,
            EventManager.eEventDisseminate.None);
    }

    //
    // Methods
    //
    private void EventRefreshOpen(EventManager.EventParam param_)
    {

        // The title is decided by stars first, with destroy as the tiebreak. More stars wins and
        // fewer loses; with equal stars, destroy decides, and equal destroy gives a draw. For
        // example, 3 vs 3 stars with destroy 5000 vs 4200 shows the clear title.
        if (UI_GuildLobbyManager.instance.guild_result_info.guildWarHistoryEntity.starCnt > UI_GuildLobbyManager.instance.guild_result_info.guildWarHistoryEntity.opponentStarCnt)
        {
            winLose.text = CommonMethod.GetLocalText("IDS_Result_UITitle_Clear");
                        
        }
        else if (UI_GuildLobbyManager.instance.guild_result_info.guildWarHistoryEntity.starCnt == UI_GuildLobbyManager.instance.guild_result_info.guildWarHistoryEntity.opponentStarCnt)
        {            
            if (UI_GuildLobbyManager.instance.guild_result_info.guildWarHistoryEntity.destroy > UI_GuildLobbyManager.instance.guild_result_info.guildWarHistoryEntity.opponentDestroy)
            {
                winLose.text = CommonMethod.GetLocalText("IDS_Result_UITitle_Clear");                
            }
            else if (UI_GuildLobbyManager.instance.guild_result_info.guildWarHistoryEntity.destroy == UI_GuildLobbyManager.instance.guild_result_info.guildWarHistoryEntity.opponentDestroy)
            {
                winLose.text = CommonMethod.GetLocalText("IDS_Battle_Draw");                
            }
            else
            {
                winLose.text = CommonMethod.GetLocalText("IDS_GuildWar_Term_Lose");                
            }
        }
        else
        {
            winLose.text = CommonMethod.GetLocalText("IDS_GuildWar_Term_Lose");            
        }

        myGuildName.text = GuildData.GuildName();
        enemyGuildName.text = UI_GuildLobbyManager.instance.guild_result_info.guildWarHistoryEntity.opponentName;

        myGuild_FinalNum.text = UI_GuildLobbyManager.instance.guild_result_info.guildWarHistoryEntity.starCnt.ToString();
        enemyGuild_FinalNum.text = UI_GuildLobbyManager.instance.guild_result_info.guildWarHistoryEntity.opponentStarCnt.ToString();

        myGuild_WinWarNum.text = UI_GuildLobbyManager.instance.guild_result_info.guildWarHistoryEntity.winCnt.ToString();
        enemyGuild_WinWarNum.text = UI_GuildLobbyManager.instance.guild_result_info.guildWarHistoryEntity.opponentWinCnt.ToString();

        // destroy is scaled by 0.01 and truncated to an int. For example, 4567 gives 45.67, which
        // is shown as "45%".
        var myDestory = (int)(UI_GuildLobbyManager.instance.guild_result_info.guildWarHistoryEntity.destroy * 0.01);
        var enemtDestory = (int)(UI_GuildLobbyManager.instance.guild_result_info.guildWarHistoryEntity.opponentDestroy * 0.01);

        myGuild_DestroyRate.text = myDestory + "%";
        enemyGuild_DestroyRate.text = enemtDestory + "%";


        // The participation button is hidden whenever the result is opened.
        ui_container.GetNGUI<UIButton>(BT_PARTICIPATION).gameObject.SetActive(false);

        // Each reward slot pairs a fixed item icon with one amount from the history entity: slot 0
        // shows exp, slot 1 guild_gold, and slot 2 guild_seal.
        CommonMethod.SetSprite(spt_reward[0], GameItem.instance.GetIconSpritePath(0, 50000009));
        lb_reward[0].text = UI_GuildLobbyManager.instance.guild_result_info.guildWarHistoryEntity.exp.ToString();

        CommonMethod.SetSprite(spt_reward[1], GameItem.instance.GetIconSpritePath(0, 50000051));
        lb_reward[1].text = UI_GuildLobbyManager.instance.guild_result_info.guildWarHistoryEntity.guild_gold.ToString();

        CommonMethod.SetSprite(spt_reward[2], GameItem.instance.GetIconSpritePath(0, 50000052));
        lb_reward[2].text = UI_GuildLobbyManager.instance.guild_result_info.guildWarHistoryEntity.guild_seal.ToString();

        for (int i = 0; i < 3; i++)
        {
            spt_reward[i].gameObject.SetActive(true);
        }

        // no_reward is optional; when assigned, it is hidden because the reward slots are shown.
        if (no_reward)
        {
            no_reward.gameObject.SetActive(false);
        }
                
        gameObject.SetActive(true);
    }

    private void EventRefreshClose(EventManager.EventParam param_)
    {
        gameObject.SetActive(false);
    }

    void OnEnable()
    {
        PlayTweenGroup();
    }

    /// <summary>
    /// Returns the entry with the smaller playIndex, or x when both are equal. For example, indexes
    /// 2 and 1 return y.
    /// </summary>
    TweenGroupInfo Compare(TweenGroupInfo x, TweenGroupInfo y)
    {
        int ret = x.playIndex.CompareTo(y.playIndex);
        if (ret == -1 || ret == 0)
        {
            return x;
        }
        return y;
    }

    void ReverseTween()
    {
        listTweenGruop[0].tweenObject.GetComponent<TweenScale>().ResetToBeginning();
    }

    /// <summary>
    /// Fills the labels from a war result message rather than the history entity. The final-number
    /// labels get the destroy rates, and both destroy-rate labels are set to "0%".
    /// </summary>
    public void InitReward(RES_GUILD_WAR_RESULT result)
    {
        myGuildName.text = result.GuildName;
        myGuild_FinalNum.text = result.DestroyRate.ToString();
        myGuild_WinWarNum.text = result.WinCnt.ToString();
        myGuild_DestroyRate.text = "0%";


        enemyGuildName.text = result.OpponentGuildName;
        enemyGuild_FinalNum.text = result.OpponentDestroyRate.ToString();
        enemyGuild_WinWarNum.text = result.OpponentWinCnt.ToString();
        enemyGuild_DestroyRate.text = "0%";

    }

    /// <summary>
    /// For example, with entries at playIndex 0, 0 and 1, the first enable activates the two
    /// index-0 objects and the second activates the index-1 object. Later enables activate nothing,
    /// and null tween objects are skipped.
    /// </summary>
    public void PlayTweenGroup()
    {
        for (int i = 0; i < listTweenGruop.Count; i++)
        {
            if (listTweenGruop[i].playIndex == tweenCount)
            {
                if (listTweenGruop[i].tweenObject != null)
                {
                    listTweenGruop[i].tweenObject.SetActive(true);
                }
            }
        }
        
        ++tweenCount;
    }

    public void ClosePopup()
    {
        gameObject.SetActive(false);
    }

}
