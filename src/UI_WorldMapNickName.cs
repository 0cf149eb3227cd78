/*
 * Places a name tag for a world object on the UI layer and fills it with nickname, title, guild
 * and PK details. LateUpdate projects the target's world position through the main camera to
 * screen space, then through the UI camera back to world space, so the tag tracks its target every
 * frame. The SetInfo overloads choose the camera, the Base or Raid layout and which parts are
 * visible. The other setters later update colour, state icon, HP, guild and castle text.
 * SetTargetPos must be called before a camera-setting SetInfo, because LateUpdate reads targetPos
 * once mainCam is non-null.
 */
using UnityEngine;
using System.Collections;

public class UI_WorldMapNickName : MonoBehaviour
{
    private UILabel label_nick_name;
    private UISprite sprite_title;
    private UILabel label_title;
    private UILabel label_guild_name;
    private UISprite sprite_state;
    private UISprite sprite_guild_mark;
    /// <summary>
    /// Index 0 holds the Base layout and index 1 the Raid layout, matching the TAG_TYPE values.
    /// </summary>
    private GameObject[] MonsterObj = new GameObject[2];
    private UILabel label_nick_name_raid;
    private UISlider HPBar;

    private Camera mainCam;
    private Transform trans;
    private Transform targetPos;
    /// <summary>
    /// Filled only by SetInfo(Info), and only when the nickname, guild mark and state widgets all
    /// exist; OnClickUserNickName sends it in its request.
    /// </summary>
    private uint objectID;

    /// <summary>
    /// NORMAL and RAID index MonsterObj; MAX equals the array length, and Update checks for it
    /// before indexing.
    /// </summary>
    private enum TAG_TYPE
    {
        NORMAL = 0,
        RAID,
        MAX
    }
    /// <summary>
    /// Starts as NORMAL, the enum default, so Update can toggle the Base layout even before any
    /// SetInfo call.
    /// </summary>
    private TAG_TYPE curTagType;

    private void Awake()
    {
        // All child paths are fixed, and a missing child makes Find return null, so GetComponent
        // throws here.
        label_nick_name = transform.Find("Base/LabelNickName").GetComponent<UILabel>();
        sprite_title = transform.Find("Base/SpriteTitle").GetComponent<UISprite>();
        label_title = transform.Find("Base/SpriteTitle/LabelTitle").GetComponent<UILabel>();
        label_guild_name = transform.Find("Base/LabelGuild").GetComponent<UILabel>();
        sprite_state = transform.Find("Base/SpriteState").GetComponent<UISprite>();
        sprite_guild_mark = transform.Find("Base/SpriteGuildMark").GetComponent<UISprite>();
        MonsterObj[0] = transform.Find("Base").gameObject;
        MonsterObj[1] = transform.Find("Raid").gameObject;
        label_nick_name_raid = transform.Find("Raid/LabelNickName").GetComponent<UILabel>();
        HPBar = transform.Find("Raid/HP_bar").GetComponent<UISlider>();
        MonsterObj[(int)TAG_TYPE.NORMAL].SetActive(true);
        MonsterObj[(int)TAG_TYPE.RAID].SetActive(false);
        // The transform is cached because LateUpdate and Update read it every frame.
        trans = transform;
    }
    private void Update()
    {
        // Only active with the free camera: the tag's z after the LateUpdate projection decides
        // the layout's visibility. Below zero hides the current layout, and zero or above shows it
        // again.
        if(GlobalUtil.GetUseFreeCamera() == true)
        {
            if (trans.position.z >= 0f)
            {
                // Each branch checks activeSelf first, so SetActive is only called when visibility
                // actually changes.
                if (curTagType != TAG_TYPE.MAX && !MonsterObj[(int)curTagType].activeSelf)
                {
                    MonsterObj[(int)curTagType].SetActive(true);
                }
            }
            else if (curTagType != TAG_TYPE.MAX && MonsterObj[(int)curTagType].activeSelf)
            {
                MonsterObj[(int)curTagType].SetActive(false);
            }
        }
    }
    private void LateUpdate()
    {
        if (mainCam != null)
        {
            // Projects in two steps: the target's world point goes through mainCam to screen
            // pixels plus depth, then through the UI camera back to world space. The depth becomes
            // the z that Update tests.
            trans.position = UI_Camera.GetCurrentCamera(trans).ScreenToWorldPoint(mainCam.WorldToScreenPoint(targetPos.position));
        }
    }

    IEnumerator UpdateNickName()
    {
        Vector3 pos = Vector3.zero;
        while (true)
        {
            trans.position = UI_Camera.GetCurrentCamera(trans).ScreenToWorldPoint(pos);
            yield return new WaitForEndOfFrame();
            if (mainCam != null)
            {
                pos = mainCam.WorldToScreenPoint(targetPos.position);
            }
        }
    }

    private void OnDestroy()
    {
        Destroy(gameObject);
    }

    #region Setter

    /// <summary>
    /// 정보 설정
    /// </summary>
    /// <param name="lobbyInfo">로비용 정보</param>
    public void SetInfo(LobbyInfo lobbyInfo)
    {
        // Lobby tags never show the guild or state widgets. This overload also doesn't toggle the
        // Base and Raid objects, so it relies on the layout left by Awake or a previous call.
        if (lobbyInfo != null)
        {
            if (GlobalUtil.GetUseFreeCamera() == true)
            {
                if (null != MainCameraManager.instance)
                {
                    mainCam = MainCameraManager.instance.GetMainCamera();
                }
            }
            else
            {
                if (null != CameraManager.instance)
                {
                    mainCam = CameraManager.instance.GetMainCamera();
                }
            }
            curTagType = TAG_TYPE.NORMAL;

            if (null != label_guild_name)
            {
                label_guild_name.gameObject.SetActive(false);
            }

            if (null != sprite_state)
            {
                sprite_state.gameObject.SetActive(false);
            }

            if (null != sprite_guild_mark)
            {
                sprite_guild_mark.gameObject.SetActive(false);
            }

            if (null != label_nick_name)
            {
                label_nick_name.text = lobbyInfo.nick_name;
                // AssumeNaturalSize sizes the label to its text first. Only a wider result is
                // clamped: for example, a natural width of 180 with nickname_size 150 gives width
                // 150, while 120 stays 120.
                label_nick_name.AssumeNaturalSize();

                if(label_nick_name.localSize.x > CommonData.nickname_size)
                {
                    label_nick_name.width = CommonData.nickname_size;
                }
            }
            SetTitle(lobbyInfo.title);
        }
    }

    /// <summary>
    /// Unlike the lobby and NPC overloads, this one doesn't assign mainCam, so the tag only follows
    /// its target if a camera was set earlier.
    /// </summary>
    public void SetInfo(Info info)
    {
		if(info != null)
		{
            // Normal / Raid 전환
            if(WorldMap_FieldManager.instance == null)
            {
                curTagType = TAG_TYPE.NORMAL;
                MonsterObj[(int)TAG_TYPE.NORMAL].SetActive(true);
                MonsterObj[(int)TAG_TYPE.RAID].SetActive(false);
            }
            else
            {
                // In a dungeon the Raid layout with the HP bar is shown and Base is hidden;
                // elsewhere, or with no field manager at all, Base is shown.
                if (WorldMap_FieldManager.instance.IsDungeon == true)
                {
                    curTagType = TAG_TYPE.RAID;

                    MonsterObj[(int)TAG_TYPE.NORMAL].SetActive(false);
                    MonsterObj[(int)TAG_TYPE.RAID].SetActive(true);
                }
                else
                {
                    curTagType = TAG_TYPE.NORMAL;
                    MonsterObj[(int)TAG_TYPE.NORMAL].SetActive(true);
                    MonsterObj[(int)TAG_TYPE.RAID].SetActive(false);
                }
            }

			if(null != label_nick_name)
			{
				label_nick_name.text = info.nick_name;
                // The raid label gets the same text but isn't resized or clamped.
                label_nick_name_raid.text = info.nick_name;
                label_nick_name.AssumeNaturalSize();

                if(label_nick_name.localSize.x > CommonData.nickname_size)
                {
                    label_nick_name.width = CommonData.nickname_size;
                }
            }

			SetTitle(info.title);
			// Guild visibility follows the guild flag, not whether guild_name is empty; guild_icon
			// is used directly as the sprite name.
			if(info.guild == true)
			{
				if(null != label_guild_name)
				{
					label_guild_name.gameObject.SetActive(true);
					label_guild_name.text = info.guild_name;
				}

				if(null != sprite_guild_mark)
				{
					sprite_guild_mark.gameObject.SetActive(true);
                    sprite_guild_mark.spriteName = info.guild_icon;
				}
			}
			else
			{
				if(null != label_guild_name)
				{
					label_guild_name.gameObject.SetActive(false);
				}

				if(null != sprite_guild_mark)
				{
					sprite_guild_mark.gameObject.SetActive(false);
				}
			}

            // The guild mark goes left of the nickname and the state icon right, each with a gap
            // of 4. With label corners at x -60 and 60, a mark width of 20 and a state width of
            // 24, the mark lands at -60-10-4 = -74 and the state at 60+12+4 = 76. localCorners[0]
            // is the bottom-left corner and [2] the top-right.
            if (null != label_nick_name && null != sprite_guild_mark && null != sprite_state)
            {
                //닉네임 좌우 여백
                float space = 4.0f;

                // guild_mark
                float guildMarkX = label_nick_name.localCorners[0].x - sprite_guild_mark.width * 0.5f - space;

                // pk_state
                float pkStateX = label_nick_name.localCorners[2].x + sprite_state.width * 0.5f + space;

                sprite_guild_mark.transform.localPosition = new Vector3(guildMarkX, sprite_guild_mark.transform.localPosition.y, sprite_guild_mark.transform.localPosition.z);
                sprite_state.transform.localPosition = new Vector3(pkStateX, sprite_state.transform.localPosition.y, sprite_state.transform.localPosition.z);

                objectID = info.objectID;
                // Runs after positioning, so the nickname colour reflects info.state; the state
                // sprite itself isn't changed here.
                SetPKState(info.state);
            }
        }
    }
    /// <summary>
    /// Matches the lobby overload except that curTagType isn't reset.
    /// </summary>
    public void SetInfo(NpcInfo npcInfo)
    {
        if (npcInfo != null)
        {
            if (GlobalUtil.GetUseFreeCamera() == true)
            {
                if (null != MainCameraManager.instance)
                {
                    mainCam = MainCameraManager.instance.GetMainCamera();
                }
            }
            else
            {
                if (null != CameraManager.instance)
                {
                    mainCam = CameraManager.instance.GetMainCamera();
                }
            }

            if (null != label_guild_name)
            {
                label_guild_name.gameObject.SetActive(false);
            }

            if (null != sprite_state)
            {
                sprite_state.gameObject.SetActive(false);
            }

            if (null != sprite_guild_mark)
            {
                sprite_guild_mark.gameObject.SetActive(false);
            }

            if (null != label_nick_name)
            {
                label_nick_name.text = npcInfo.nick_name;
                label_nick_name.AssumeNaturalSize();

                if (label_nick_name.localSize.x > CommonData.nickname_size)
                {
                    label_nick_name.width = CommonData.nickname_size;
                }
            }

            SetTitle(npcInfo.title);
        }
    }
    /// <summary>
    /// Must be set before a camera-setting SetInfo, or LateUpdate dereferences a null target.
    /// </summary>
    public void SetTargetPos(Transform _target)
    {
        targetPos = _target;
    }
    /// <summary>
    /// Sets both the nickname colour and the state sprite. States 0 to 3 map to normal, party, pvp
    /// and murderer; any other value leaves both unchanged.
    /// </summary>
    public void SetState(int state_)
    {
        if(null == label_nick_name || null == sprite_state)
        {
            return;
        }

        switch(state_)
        {
            case 0:
                {
                    label_nick_name.color = CommonData.color_player_state_normal;
                    sprite_state.spriteName = CommonData.sprite_name_player_state_normal;
                }
                break;
            case 1:
                {
                    label_nick_name.color = CommonData.color_player_state_party;
                    sprite_state.spriteName = CommonData.sprite_name_player_state_party;
                }
                break;
            case 2:
                {
                    label_nick_name.color = CommonData.color_player_state_pvp;
                    sprite_state.spriteName = CommonData.sprite_name_player_state_pvp;
                }
                break;
            case 3:
                {
                    label_nick_name.color = CommonData.color_player_state_murderer;
                    sprite_state.spriteName = CommonData.sprite_name_player_state_murderer;
                }
                break;
        }
    }
    /// <summary>
    /// Colour only, with its own mapping: 0 is normal, 1 is pvp and 2 is murderer. Here 1 means
    /// pvp, whereas in SetState it means party; other values keep the current colour.
    /// </summary>
    public void SetPKState(int _pkState)
    {
        if(null == label_nick_name)
        {
            return;
        }

        switch (_pkState)
        {
            case 0:
                {
                    label_nick_name.color = CommonData.color_player_state_normal;
                }
                break;
            case 1:
                {
                    label_nick_name.color = CommonData.color_player_state_pvp;
                }
                break;
            case 2:
                {
                    label_nick_name.color = CommonData.color_player_state_murderer;
                }
                break;
        }
    }

    public void SetCastleInfo(int _grade, int _castleID)
    {
        // An unknown castle ID hides the occupancy row and stops before any text is built.
        TableDataBaseCastleBattle tableData = TableManager.instance.tableDataBaseCastleBattle.GetData(_castleID);
        if(tableData == null)
        {
            CommonMethod.UpdateGameObjectVisible(trans, "Base/OccupyName", false);
            return;
        }

        string msg = CommonMethod.GetLocalText(tableData.name);
        string result = string.Empty;
        // The localized castle name is inserted into a rank-specific string. A grade outside
        // leader, subleader and member leaves result empty, but the row is still shown with that
        // empty text.
        switch ((GuildPosion)_grade)
        {
            case GuildPosion.LEADER: result = CommonMethod.GetLocalText("IDS_Castle_Master", msg); break;
            case GuildPosion.SUBLEADER: result = CommonMethod.GetLocalText("IDS_Castle_General", msg); break;
            case GuildPosion.MEMBER: result = CommonMethod.GetLocalText("IDS_Castle_staff", msg); break;
        }

        CommonMethod.UpdateGameObjectVisible(trans, "Base/OccupyName", true);
        CommonMethod.UpdateUILabel(trans, "Base/OccupyName/lbl_CastleName", result);
    }

    /// <summary>
    /// Sprite only, with no colour change: 0 is normal, 1 is party, 3 is murderer, and both 2 and 4
    /// use the pvp sprite. Other values leave the sprite as it was.
    /// </summary>
    public void SetPKMode(int _pkMode)
    {
        if (null == sprite_state)
        {
            return;
        }

        switch (_pkMode)
        {
            case 0:
                {
                    sprite_state.spriteName = CommonData.sprite_name_player_state_normal;
                }
                break;
            case 2:
                {
                    sprite_state.spriteName = CommonData.sprite_name_player_state_pvp;
                }
                break;
            case 1:
                {
                    sprite_state.spriteName = CommonData.sprite_name_player_state_party;
                }
                break;
		    case 3:
			    {
				    sprite_state.spriteName = CommonData.sprite_name_player_state_murderer;
			    }
			    break;
            case 4:
                {
                    sprite_state.spriteName = CommonData.sprite_name_player_state_pvp;
                }
                break;
        }
    }
    public void SetHP(float HP, float MaxHP)
    {
        // For example, HP 30 of MaxHP 120 gives 0.25 and a visible bar. Any HP at or below zero
        // forces the ratio to 0, which also stops a negative ratio reaching the slider.
        float ratio = HP / MaxHP;
        if(HP <= 0)
        {
            ratio = 0;
        }

        // A zero ratio hides the bar through alpha instead of deactivating it, so the next nonzero
        // HP shows it again without SetActive.
        if (ratio.Equals(0f))
        {
            HPBar.alpha = 0;
        }
        else
        {
            HPBar.alpha = 1;
        }

        HPBar.value = ratio;
    }

    /// <summary>
    /// Only an exact empty string hides the title sprite and label. A null title is not
    /// string.Empty, so it takes the visible branch with a null text.
    /// </summary>
    public void SetTitle(string _title)
    {
        if (label_title)
        {
            if (_title == string.Empty)
            {
                sprite_title.gameObject.SetActive(false);
                label_title.gameObject.SetActive(false);
                label_title.text = _title;
            }
            else
            {
                sprite_title.gameObject.SetActive(true);
                label_title.gameObject.SetActive(true);
                label_title.text = _title;
            }
        }
    }
    public void SetGuildInfo(string _guild_name, uint _guild_mark)
    {
        // Null or empty names hide both widgets. A name switches both on before their null checks,
        // so the widgets must exist by then.
        if(string.IsNullOrEmpty(_guild_name))
        {
            label_guild_name.gameObject.SetActive(false);
            sprite_guild_mark.gameObject.SetActive(false);
        }
        else
        {
            label_guild_name.gameObject.SetActive(true);
            sprite_guild_mark.gameObject.SetActive(true);

            if (label_guild_name)
            {
                label_guild_name.text = _guild_name;
            }

            if (sprite_guild_mark)
            {
                // The mark number is a row key into the guild flag table; an unknown key keeps the
                // previous sprite.
                TableDataGuildFlag table = TableManager.instance.tableDataGuildFlag.GetData((int)_guild_mark);
                if (table != null)
                    sprite_guild_mark.spriteName = table.sprite_name;
            }
        }
    }
    #endregion

    /// <summary>
    /// Works like the nickname part of SetInfo(Info): it updates both labels and clamps only the
    /// Base one. It then re-places the guild mark and state icon around the new width, but leaves
    /// objectID unchanged.
    /// </summary>
    public void SetNickName(string nickName)
    {
        if(null != label_nick_name)
        {
            label_nick_name.text = nickName;
            label_nick_name_raid.text = nickName;
            label_nick_name.AssumeNaturalSize();

            if(label_nick_name.localSize.x > CommonData.nickname_size)
            {
                label_nick_name.width = CommonData.nickname_size;
            }
        }

        if (null != label_nick_name && null != sprite_guild_mark && null != sprite_state)
        {
            //닉네임 좌우 여백
            float space = 4.0f;

            // guild_mark
            float guildMarkX = label_nick_name.localCorners[0].x - sprite_guild_mark.width * 0.5f - space;

            // pk_state
            float pkStateX = label_nick_name.localCorners[2].x + sprite_state.width * 0.5f + space;

            sprite_guild_mark.transform.localPosition = new Vector3(guildMarkX, sprite_guild_mark.transform.localPosition.y, sprite_guild_mark.transform.localPosition.z);
            sprite_state.transform.localPosition = new Vector3(pkStateX, sprite_state.transform.localPosition.y, sprite_state.transform.localPosition.z);
        }
    }

    // 닉네임에 대한 디테일 정보 보여주기.
    public void OnClickUserNickName()
    {
        // 레이드 중에는 정보를 보여주지 않음.
        if(WorldMap_FieldManager.instance != null && WorldMap_FieldManager.instance.IsDungeon == true)
        {
            return;
        }

        // With no lobby instance the field protocol is used, otherwise the lobby protocol; both
        // carry the objectID stored by SetInfo(Info).
        MMO.WorldMap_CM_Protocol protocol = WorldMapLobby.instance == null ? MMO.WorldMap_CM_Protocol.CM_HERO_INFO : MMO.WorldMap_CM_Protocol.CM_HERO_INFO_LOBBY;
        MMO.Request_Map_Hero_Info packet = new MMO.Request_Map_Hero_Info(protocol, objectID);
           
        WorldMap_PacketManager.instance.SendPacket(packet);
    }

    private struct NicknameBuffIcon
    {
        public StateAttribute buffID;
        public int buffIconPositionIndex;       //우선 순위. 0이기반
        public UISprite icon;
        public float registTime;
        public bool alive;
    }

    #region InfoCollect

    /// <summary>
    /// Input for SetInfo(Info). The state value feeds SetPKState, so only 0, 1 and 2 change the
    /// colour.
    /// </summary>
    public class Info
    {
        public uint objectID;
        public string nick_name;
        public string title;

        public string guild_name;
        public string guild_icon;

        public bool guild;

        public int grade_in_guild;

        public int state;       //pk 관련

        public Info()
        {
        }
    }
    /// <summary>
    /// Lobby input carries only the nickname and the title, so guild and state widgets stay hidden.
    /// </summary>
    public class LobbyInfo
    {
        public string nick_name;
        public string title;
    }

    public class NpcInfo
    {
        public string nick_name;
        public string title;
    }
    #endregion
}

/// <summary>
/// Plain record whose constructor sets every field to its empty value: NONE type, zero position and
/// ID, both flags false.
/// </summary>
public class IconInfo
{
    public eICON_TYPE iconType;
    public Vector3 position;
    public bool alive;
    public int _objectID;
    public bool _status;

    public IconInfo()
    {
        iconType = eICON_TYPE.NONE;
        position = Vector3.zero;
        alive = false;
        _objectID = 0;
        _status = false;
    }
}
