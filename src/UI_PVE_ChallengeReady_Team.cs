/*
 * Fills one team's panel on the PVE challenge-ready screen. Awake links child labels, four
 * character slots and four leader-option labels by hierarchy path. InitChallengeReady_Team then
 * writes rank, name, power and per-character slot data from a PVE_ChallengeReadyInfo and keeps
 * that info. UpdatePlayerData later re-reads the stored info to refill a single slot, so it relies
 * on InitChallengeReady_Team having run with non-null info first. The other public methods toggle
 * the control, selection and slot-number marks across the linked slots.
 */
using UnityEngine;

using MMO;

public class UI_PVE_ChallengeReady_Team : MonoBehaviour
{
    private UILabel                         lb_team_rank;               // 팀의 차지하는 순위
    private UILabel                         lb_team_nick;               // 팀 유저의 닉네임

    private UILabel                         lb_team_power;              // 팀의 전투력
    private UI_PVE_ChallengeReady_CharSlot[] arrCharSlot;               // 팀에서 사용하는 캐릭터들의 정보

    private UILabel[]                       arrLeaderOption;            // 팀에서 사용하는 캐릭터들의 영웅권한의 대한 설명
    private GameObject[]                    arrLeaderOption_select;     // 캐릭터들의 영웅권한의 선택여부 이펙트

    /// <summary>
    /// InitObjectLink sets this to true, and Awake checks it before calling InitObjectLink.
    /// </summary>
    private bool                            isInit = false;
    /// <summary>
    /// Holds the info from the last InitChallengeReady_Team call that received non-null info;
    /// UpdatePlayerData reads its char_data and isMyTeam.
    /// </summary>
    private PVE_ChallengeReadyInfo          data;
    private int                             leader_id;
    private bool                            isMyTeam;                   // 나의 팀인지 체크 

    void Awake()
    {
        if (!isInit)
            InitObjectLink();
    }

    #region Call Method
	// Init
    public void InitChallengeReady_Team(PVE_ChallengeReadyInfo _info)
    {
        // Null info returns at once, so every label, every slot and the stored data stay as they
        // were.
        if (_info == null)
            return;
        else
            data = _info;

        leader_id = _info.leader_id;
        isMyTeam = _info.isMyTeam;

        // 팀의 차지하는 순위
        if (lb_team_rank != null)
            lb_team_rank.text = _info.rank.ToString() + CommonMethod.GetLocalText("IDS_Battle_Rank");

        // 팀 유저의 닉네임
        if (lb_team_nick != null)
        {
            lb_team_nick.text = _info.team_name.ToString();
        }

        // 팀 유저의 전투력
        if (lb_team_power != null)
            lb_team_power.text = CommonMethod.GetCommaText((int)_info.team_power);

        #region Init Character Slot

        TableDataBaseCharacter tableChar = null;

        bool bLeader = false;

        // 팀에서 사용하는 캐릭터 정보
        for (int i = 0; i < _info.char_data.Length; ++i)
        {
            // The slot index defaults to the character's position in char_data. For the player's
            // own team it is replaced by the position of that char_id in
            // PVE_Data.player_start_position; for example, start positions {30, 10, 20, 40} put
            // char_id 10 into slot 1. If no position matches, the data index is kept.
            int idx = i;
            if (_info.isMyTeam)
            {
                for(int j = 0; j < PVE_Data.player_start_position.Length; ++j)
                {
                    if(PVE_Data.player_start_position[j] == _info.char_data[i].char_id)
                    {
                        idx = j;
                        break;
                    }
                }
            }

            tableChar = null;
            // A character with no base-character table entry is skipped, so its slot and its
            // leader-option label keep whatever they showed before.
            tableChar = TableManager.instance.tableBaseCharacter.GetData(_info.char_data[i].char_id);
            if (tableChar == null)
                continue;

            // Only the character whose id equals leader_id is flagged as leader; both the slot and
            // the leader-option highlight below use this flag.
            if (_info.char_data[i].char_id == _info.leader_id)
                bLeader = true;
            else
                bLeader = false;

            // The slot is initialised before its control mark is set. The mark follows
            // PVE_Data.controll_char_type only for the player's own team, and enemy slots always
            // have it cleared.
            arrCharSlot[idx].InitCharSlot(idx, _info.char_data[i], bLeader, _info.isMyTeam);

			// Control Character
			if (_info.isMyTeam && PVE_Data.controll_char_type == _info.char_data[i].char_id) {
				arrCharSlot[idx].SetSelectContollCharacter(true);
			} else {
				arrCharSlot[idx].SetSelectContollCharacter(false);
			}

            // Leader-option labels and highlights are indexed by i, the order in char_data, not by
            // the slot index idx. For the player's team, a description row can therefore sit at a
            // different position from its character's slot.
            TableDataSkillInfo sTable = TableManager.instance.tableDataSkillInfo.GetData(tableChar.leader_skill_id);
            if(sTable != null)
            {
                if (arrLeaderOption[i] != null)
                    arrLeaderOption[i].text = CommonMethod.GetLocalText(sTable.desc);
            }

            arrLeaderOption_select[i].SetActive(bLeader);
        }

        #endregion
    }
    // 팀 슬롯 정보 복제
    public void UpdatePlayerData(int _index, int _slot_char_type)
    {
        // Finds the char_data entry whose char_id equals _slot_char_type. If none matches, sel_idx
        // stays 0 and the first entry is used.
        int sel_idx = 0;
        for (int i = 0; i < data.char_data.Length; ++i)
        {
            if(_slot_char_type == data.char_data[i].char_id)
            {
                sel_idx = i;
                break;
            }
        }
        bool bLeader = false;

        // A missing table entry returns without touching slot _index.
        TableDataBaseCharacter tableChar = TableManager.instance.tableBaseCharacter.GetData(data.char_data[sel_idx].char_id);
        if (tableChar == null)
            return;

        if (data.char_data[sel_idx].char_id == leader_id)
            bLeader = true;
        else
            bLeader = false;

        // The chosen entry is written into slot _index, which need not be that character's own
        // slot, so the same character can appear in two slots. The leader flag uses the leader_id
        // saved at init.
        arrCharSlot[_index].InitCharSlot(_index, data.char_data[sel_idx], bLeader, data.isMyTeam);

        if (isMyTeam && PVE_Data.controll_char_type == data.char_data[sel_idx].char_id)
        {
            // Select Control
            arrCharSlot[_index].SetSelectContollCharacter(true);
        }
        else
            // Deselect Control
            arrCharSlot[_index].SetSelectContollCharacter(false);
    }

	// 팀 슬롯 정보들 중 컨트롤러블 캐릭터를 체크한다.
	public void SetControllMark( int _char_type )
	{
        // Every slot whose char_type matches gets the mark and the rest are cleared, so several
        // slots holding the same type all show it.
        for ( int i=0; i<arrCharSlot.Length; ++i )
		{
            if (arrCharSlot[i].char_type == _char_type)
            {
                arrCharSlot[i].SetSelectContollCharacter( true );
            }
            else
            {
                arrCharSlot[i].SetSelectContollCharacter( false );
            }
		}
	}

    // 팀 슬롯 정보 복제에 따른 타켓 이펙트 활성화
    public void ActivateSelectMark(int _index)
    {
        // Only slot _index gets the selection mark; an index outside the slot range clears the
        // mark on every slot.
        for(int i = 0; i < arrCharSlot.Length; ++i)
        {
            if (i == _index)
            {
                arrCharSlot[i].SetSelectMark(true);
            }
            else
            {
                arrCharSlot[i].SetSelectMark(false);
            }
        }
    }
    // 팀 슬롯 정보 복제에 따른 타켓 이펙트 비활성화
    public void DeactivateSelectMark()
    {
        for(int i = 0; i < arrCharSlot.Length; ++i)
        {
            arrCharSlot[i].SetSelectMark(false);
        }
    }

    // 팀 슬롯 좌우에 복제중임을 알리는 버튼 활성화, 비활성화
    public void ActivateSlotNumber()
    {
        for(int i = 0; i < arrCharSlot.Length; ++i)
        {
            arrCharSlot[i].ShowSlotNumber(true);
        }
    }
    public void DeactivateSlotNumber()
    {
        for(int i = 0; i < arrCharSlot.Length; ++i)
        {
            arrCharSlot[i].ShowSlotNumber(false);
        }
    }
    
    #endregion
    #region Private Method

    /// <summary>
    /// Children are looked up by fixed hierarchy paths. A missing child leaves its field null, and
    /// InitChallengeReady_Team checks the three text labels for null before writing to them.
    /// </summary>
    private void InitObjectLink()
    {
        Transform tr = transform.Find("Team_Title/Team_Info/lb_team_Rank");
        if (tr != null)
            lb_team_rank = tr.GetComponent<UILabel>();
        tr = null;

        tr = transform.Find("Team_Title/Team_Info/lb_team_nick");
        if (tr != null)
            lb_team_nick = tr.GetComponent<UILabel>();
        tr = null;

        tr = transform.Find("Team_Title/Team_Power/lb_team_power_value");
        if (tr != null)
            lb_team_power = tr.GetComponent<UILabel>();

        // Exactly four slots are created, matched to children named Character_info_1 to
        // Character_info_4; the 1-based name suffix maps to the 0-based array index.
        arrCharSlot = new UI_PVE_ChallengeReady_CharSlot[4];
        for(int i = 0; i < 4; ++i)
        {
            tr = null;
            tr = transform.Find("Team_Characters/Character_info_" + (i + 1).ToString());
            if (tr != null)
                arrCharSlot[i] = tr.GetComponent<UI_PVE_ChallengeReady_CharSlot>();
        }

        arrLeaderOption = new UILabel[4];
        arrLeaderOption_select = new GameObject[4];
        for (int i = 0; i < 4; ++i)
        {
            tr = null;
            tr = transform.Find("Team_Leader_Option/lb_leader_option_value_" + (i + 1).ToString());
            if (tr != null)
                arrLeaderOption[i] = tr.GetComponent<UILabel>();

            tr = null;
            // Each highlight object is a child of the leader-option label with the same number.
            tr = transform.Find("Team_Leader_Option/lb_leader_option_value_" + (i + 1).ToString() + "/Group_leader_option_value");
            if (tr != null)
                arrLeaderOption_select[i] = tr.gameObject;
        }

        isInit = true;
    }
    #endregion 
}
