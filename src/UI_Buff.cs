/*
 * Manages two groups of buff icons, both built from the buffObject prefab. Regular buffs live in
 * list_buff_icons and are placed into up to ten Point slots under Frame; the background and a
 * count badge follow how many are active. Special buffs (plain, party, hot-time and map) live in
 * lst_speicalBuff and sit in one row under the SpecialBuff child, grouped by category. Icons are
 * hidden and kept for reuse rather than destroyed, and each register or unregister call ends by
 * re-laying out its group. Start must cache the backgrounds, slots and badge before
 * SetIconPosition can run.
 */
using UnityEngine;
using System.Collections.Generic;
using RENNOTIA;

public class UI_Buff : MonoBehaviour {

    public GameObject buffObject;
    public GameObject Frame;

	private GameObject BuffOn;
	private UILabel BuffCountlb;
    /// <summary>
    /// Tracks the Frame toggle on its own. It starts false, so the first FrameOnOff call shows
    /// Frame whatever Frame's state in the scene.
    /// </summary>
    private bool FrameChecker;

    public class BuffInfo
    {
        public UI_BuffIcon com;
        public GameObject buffobj;
        /// <summary>
        /// False once unregistered. SetIconPosition places only active entries, and RegisterBuff
        /// reuses inactive ones.
        /// </summary>
        public bool Active;
    }

    /// <summary>
    /// Entries are never removed, only marked inactive, so their objects can be reused later.
    /// </summary>
    List<UI_Buff.BuffInfo> list_buff_icons = new List<UI_Buff.BuffInfo>();
    /// <summary>
    /// BG[0] is shown for up to five active regular buffs, and BG[1] for six or more.
    /// </summary>
    GameObject[] BG = new GameObject[2];
    /// <summary>
    /// Ten anchor points. Each active entry is parented to the next free point in list order.
    /// </summary>
    GameObject[] IconPositions = new GameObject[10];

    /// <summary>
    /// Special icons of every category share this list. The partyBuff, hotTimeBuff and mapBuff
    /// flags on each icon decide its category.
    /// </summary>
    List<UI_BuffIcon> lst_speicalBuff = new List<UI_BuffIcon>();

	void Start () {
        FrameChecker = false;
        Transform t_obj = null;

        t_obj = this.transform.Find("Frame/BG/BG0");
        if (t_obj != null)
            BG[0] = t_obj.gameObject;
        t_obj = null;
        t_obj = this.transform.Find("Frame/BG/BG1");
        if (t_obj != null)
            BG[1] = t_obj.gameObject;

        // Looks up Point0 to Point9. A missing child leaves that slot null.
        for(int i = 0; i < 10; ++i)
        {
            t_obj = null;
            t_obj = this.transform.Find("Frame/Point/Point"+i);
            if (t_obj != null)
                IconPositions[i] = t_obj.gameObject;
        }

        t_obj = null;
        // The badge is found through the parent, under Top_Left, not under this object.
        t_obj = this.transform.parent.Find("Top_Left/Buff/spt_Buff/img_buffOn");
        if (t_obj != null)
        {
            BuffOn = t_obj.gameObject;

            t_obj = null;
            t_obj = BuffOn.transform.Find("txt_BuffCount");
            if (t_obj != null)
                BuffCountlb = t_obj.GetComponent<UILabel>();
        }

        // SetIconPosition also uses BG, BuffOn and the badge label, so here it runs only when
        // Frame is assigned.
        if (Frame != null)
            SetIconPosition();
	}


    public void RegisterBuffIcon( int _id, float _lifeTime, float value, string _buffMessage = "")
    {
        bool isOverlap = false;

        // Refreshes every entry whose icon has this id, not just the first one. A hidden entry is
        // shown again and marked active; a shown entry is cleared before InitIcon. A new icon is
        // instantiated only when nothing matched, and SetIconPosition then parents it into a slot.
        for (int i = 0; i < list_buff_icons.Count; ++i)
        {
            UI_BuffIcon com = list_buff_icons[i].com;
            if (com == null)
                continue;

            if (com.statusId != _id)
                continue;

            isOverlap = true;
            {
                if (!list_buff_icons[i].buffobj.activeSelf)
                    list_buff_icons[i].buffobj.SetActive(true);
                else
                    com.ClearIcon();

                list_buff_icons[i].Active = true;
                
                
		        com.InitIcon(_id, _lifeTime, value, _buffMessage);
                com.SettingBuffManager(this);
            }
        }

        if (!isOverlap && buffObject != null)
        {
            BuffInfo temp = new BuffInfo();
            temp.buffobj = Instantiate(buffObject) as GameObject;
            temp.com = temp.buffobj.GetComponent<UI_BuffIcon>();
            temp.com.InitIcon(_id, _lifeTime, value, _buffMessage);
		    temp.com.SettingBuffManager(this);
            temp.Active = true;
            list_buff_icons.Add(temp);
        }

        SetIconPosition();
    }

    /// <summary>
    /// An active entry with a matching id is refreshed; otherwise the first inactive entry is
    /// reused.
    /// </summary>
    public void RegisterBuff(TableDataWorldBuff _buffData, float _lifeTime, float[] _buffValue)
    {
        BuffInfo buffInfo = null;
        int listBuffIconCnt = list_buff_icons.Count;
        // The first inactive entry is remembered as a fallback, but a later active entry with the
        // matching id replaces it and ends the search. Example: with entries [inactive, active id
        // 7] and reference_id 7, the second entry is refreshed and the first stays free.
        for (int i = 0; i < listBuffIconCnt; ++i)
        {
			if (list_buff_icons[i].com == null)
				continue;
			
            if (list_buff_icons[i].Active == false)
            {
                if (buffInfo == null)
                    buffInfo = list_buff_icons[i];
                continue;
            }

            if (list_buff_icons[i].com.statusId == _buffData.reference_id)
            {
                buffInfo = list_buff_icons[i];
                break;
            }
        }

        // A new icon is made only when there is neither an inactive entry nor a match.
        if ( buffInfo == null && buffObject != null)
        {
            buffInfo = new BuffInfo();
            buffInfo.buffobj = Instantiate(buffObject) as GameObject;
            buffInfo.com = buffInfo.buffobj.GetComponent<UI_BuffIcon>();
            list_buff_icons.Add(buffInfo);
        }

        buffInfo.Active = true;
        buffInfo.buffobj.SetActive(true);
        // ClearIcon runs before SetBuff on every path, whether the entry is reused, refreshed or
        // new.
        buffInfo.com.ClearIcon();
        buffInfo.com.SetBuff(_buffData, _lifeTime, _buffValue);
        buffInfo.com.SettingBuffManager(this);

        SetIconPosition();
    }

    public void UnRegisterBuffIcon(int _id)
    {
        // Takes the first entry with the id, whether or not it is active. The entry stays in the
        // list, hidden and inactive, for later reuse.
        int index = list_buff_icons.FindIndex((BuffInfo item) =>
        {
            return item.com.statusId.Equals(_id);
        });

        if (index.Equals(-1))
            return;

        UI_BuffIcon temp = list_buff_icons[index].com;
        temp.ClearIcon();
        list_buff_icons[index].buffobj.SetActive(false);
        list_buff_icons[index].Active = false;
        SetIconPosition();
    }

    public float GetBuffTime(int _buffID)
    {
        // Uses the first entry with the id, even if it is hidden. A result of 0 means no entry has
        // this id.
        int index = list_buff_icons.FindIndex((BuffInfo item) =>
        {
            return item.com.statusId.Equals(_buffID);
        });


        if (index.Equals(-1))
            return 0;

        return list_buff_icons[index].com.GetRemainTime();
    }


    public void SetIconPosition()
    {
        // Places active entries in list order. Local position and scale are reset under each slot
        // so icons line up whatever their previous parent.
        int BuffCount = 0;
        for (int i = 0; i < list_buff_icons.Count; ++i)
        {
            // Stops once the ten slots are filled; an active entry past them gets no slot.
            if (BuffCount >= 10)
                break;
            if(list_buff_icons[i].Active)
            {
                list_buff_icons[i].buffobj.transform.parent = IconPositions[BuffCount].transform;
                list_buff_icons[i].buffobj.transform.localPosition = Vector3.zero;
                list_buff_icons[i].buffobj.transform.localScale = Vector3.one;
                ++BuffCount;
            }
        }
        
        // Example: seven active entries show BG[1] and set the badge text to "7". With none
        // active, the badge is hidden.
        if(BuffCount < 6)
        {
            BG[0].SetActive(true);
            BG[1].SetActive(false);
        }
        else 
        {
            BG[0].SetActive(false);
            BG[1].SetActive(true);
        }
        
        if(BuffCount > 0)
        {
        	BuffOn.SetActive(true);
        	BuffCountlb.text = BuffCount.ToString();
        }
        else
        	BuffOn.SetActive(false);
    }

    public void FrameOnOff()
    {
        if (Frame != null)
        {
            if (FrameChecker)
                Frame.SetActive(false);
            else
                Frame.SetActive(true);

            FrameChecker = !FrameChecker;
        }
    }

    public void BuffInfoChange(int id)
    {
        // Calls BuffInfoOff on every regular icon whose id differs. Icons with this id are left as
        // they are.
        foreach(BuffInfo buff in list_buff_icons)
        {
            if(!buff.com.statusId.Equals(id))
            {
                buff.com.BuffInfoOff();
            }
        }
    }

    public void SpecialBuffInfoAllVisible(int _id)
    {
        // Works like BuffInfoChange but over the special icons: every icon whose id differs gets
        // BuffInfoOff.
        foreach(UI_BuffIcon buff in lst_speicalBuff)
        {
            if(!buff.statusId.Equals(_id))
            {
                buff.BuffInfoOff();
            }
        }
    }

    public float GetBuffRemainTime(int _statusID)
    {
        // Same search as GetBuffTime, written as a loop, and it also returns 0 when nothing
        // matches.
        for ( int i = 0; i < list_buff_icons.Count; ++i ) {
            if ( list_buff_icons[i].com.statusId.Equals(_statusID) ) {
                return list_buff_icons[i].com.GetRemainTime();
            }
        }

        return 0.0f;
    }

    #region 특수버프
    /// <summary>
    /// 특수버프 등록
    /// </summary>
    /// <param name="_id">버프statusID</param>
    /// <param name="_lifeTime">남은시간</param>
    /// <param name="value">버프값(보통 퍼센트 증가)</param>
    public void RegisterSpecialBuff(int _id, float _lifeTime, float value)
    {
        bool isOverlap = false;

        for (int i = 0; i < lst_speicalBuff.Count; ++i)
        {
            UI_BuffIcon com = lst_speicalBuff[i];
            if (com == null)
                continue;

            if (com.statusId != _id)
                continue;

            // Party icons are skipped, but hot-time and map icons with the same id are refreshed
            // like plain ones. Every match is refreshed, and a new icon is created only when none
            // matched.
            if (lst_speicalBuff[i].partyBuff)
                continue;

            isOverlap = true;
            {
                if (!lst_speicalBuff[i].gameObject.activeSelf)
                    lst_speicalBuff[i].gameObject.SetActive(true);


                com.InitIcon(_id, _lifeTime, value, string.Empty);
                com.SetBuffName(_id, _lifeTime, value);
                com.SettingBuffManager(this);
            }
        }

        if (!isOverlap && buffObject != null)
        {
            GameObject temp = Instantiate(buffObject) as GameObject;
            UI_BuffIcon tempCom = temp.GetComponent<UI_BuffIcon>();
            tempCom.InitIcon(_id, _lifeTime, value, string.Empty);
            tempCom.SettingBuffManager(this);
            tempCom.SetBuffName(_id, _lifeTime, value);
            lst_speicalBuff.Add(tempCom);
        }

        UpdateSpecialBuffPosition();
    }

    /// <summary>
    /// 특수버프 삭제
    /// </summary>
    /// <param name="_id"></param>
    public void UnRegisterSpecialBuff(int _id)
    {
        int index = -1;
        for(int i = 0; i < lst_speicalBuff.Count; ++i)
        {
            // Only plain and map icons qualify. The first one with the id is hidden, not removed.
            if (lst_speicalBuff[i].partyBuff || lst_speicalBuff[i].hotTimeBuff)
                continue;

            if (lst_speicalBuff[i].statusId == _id)
            {
                index = i;
                break;
            }
        }

        if (index == -1)
            return;

        UI_BuffIcon temp = lst_speicalBuff[index];
        lst_speicalBuff[index].gameObject.SetActive(false);
        UpdateSpecialBuffPosition();
    }

    /// <summary>
    /// 보고싶은 버프 sortid
    /// </summary>
    /// <param name="statusID">statusID</param>
    /// <returns></returns>
    int GetSortingNumber(int statusID)
    {
        // ADD_EXP gives 0 and ADD_GOLD gives 1. Every other id falls through to the default of 0.
        int retValue = 0;


        switch ((StateAttribute)statusID)
        {
            case StateAttribute.ADD_EXP:
                retValue = 0;
                break;
            case StateAttribute.ADD_GOLD:
                retValue = 1;
                break;
        }

        return retValue;
    }

    /// <summary>
    /// 특수버프 화면에 보여지는 곳 재정렬
    /// </summary>
    void UpdateSpecialBuffPosition()
    {
        if (lst_speicalBuff.Count == 0)
            return;

        // Four passes fill indexList in display order: plain, party, hot-time, then map. Each pass
        // takes only icons active in the hierarchy with exactly its own flag pattern, so an icon
        // with two flags set is never placed.
        List<int> indexList = new List<int>();


        //일반버프
        for (int j = 0; j < lst_speicalBuff.Count; ++j)
        {
            if (lst_speicalBuff[j].gameObject.activeInHierarchy == false)
                continue;

            if (lst_speicalBuff[j].partyBuff == false && lst_speicalBuff[j].hotTimeBuff == false && lst_speicalBuff[j].mapBuff == false)
                indexList.Add(j);
        }

        //파티버프
        for (int j = 0; j < lst_speicalBuff.Count; ++j)
        {
            if (lst_speicalBuff[j].gameObject.activeInHierarchy == false)
                continue;

            if (lst_speicalBuff[j].partyBuff == true && lst_speicalBuff[j].hotTimeBuff == false && lst_speicalBuff[j].mapBuff == false)
                indexList.Add(j);
        }


        //핫타임버프
        for (int j = 0; j < lst_speicalBuff.Count; ++j)
        {
            if (lst_speicalBuff[j].gameObject.activeInHierarchy == false)
                continue;

            if (lst_speicalBuff[j].partyBuff == false && lst_speicalBuff[j].hotTimeBuff == true && lst_speicalBuff[j].mapBuff == false)
                indexList.Add(j);
        }


        //월드버프
        for (int j = 0; j < lst_speicalBuff.Count; ++j)
        {
            if (lst_speicalBuff[j].gameObject.activeInHierarchy == false)
                continue;

            if (lst_speicalBuff[j].partyBuff == false && lst_speicalBuff[j].hotTimeBuff == false && lst_speicalBuff[j].mapBuff == true)
                indexList.Add(j);
        }


        // Without a SpecialBuff child, no icon moves.
        Transform buffParent = this.transform.Find("SpecialBuff");
        if (buffParent == null)
            return;

        for ( int i = 0; i < indexList.Count; ++i ) {
            lst_speicalBuff[indexList[i]].transform.parent = buffParent;
            lst_speicalBuff[indexList[i]].transform.localScale = Vector3.one;
            // Icons are spaced 40 apart starting at x 120, with y fixed at -95. The third icon (i
            // = 2) lands at (200, -95).
            lst_speicalBuff[indexList[i]].transform.localPosition = new Vector3(120 + i * 40, -95, 0);
        }
    }

    /// <summary>
    /// 파티원 버프 등록(파티원있을때만)
    /// </summary>
    /// <param name="_partyMemberCount">파티원 수</param>
    public void RegisterPartyBuff(int _partyMemberCount)
    {
        //파티원이 없으면 버프제거
        if (_partyMemberCount - 1 <= 0)
        {
            // A count of 1 or less hides every party icon and stops there.
            UnRegisterPartyBuff();
            return;
        }

        List<UI_BuffIcon> lst_temp = new List<UI_BuffIcon>();

        for (int i = 0; i < lst_speicalBuff.Count; ++i)
        {
            if (lst_speicalBuff[i].partyBuff)
                lst_temp.Add(lst_speicalBuff[i]);
        }

        //생겨난 파티버프 없으면 생성
        if (lst_temp.Count == 0)
        {
            // The first call with a party creates two icons. Later calls reuse every party-flagged
            // icon found, however many there are.
            for (int i = 0; i < 2; ++i)
            {
                GameObject tempObj = Instantiate(buffObject) as GameObject;
                UI_BuffIcon tempCom = tempObj.GetComponent<UI_BuffIcon>();
                lst_speicalBuff.Add(tempCom);
                lst_temp.Add(tempCom);
            }
        }

        for (int i = 0; i < lst_temp.Count; ++i)
        {
            lst_temp[i].gameObject.SetActive(true);
            // Icon i gets the attribute value 3022 + i, so the two created icons take 3022 and
            // 3023 in creation order.
            lst_temp[i].InitPartyBuff(_partyMemberCount, (StateAttribute)(3022 + i));
            lst_temp[i].SettingBuffManager(this);
        }


        UpdateSpecialBuffPosition();
    }

    /// <summary>
    /// 파티버프 제거
    /// </summary>
    public void UnRegisterPartyBuff()
    {
        for (int i = 0; i < lst_speicalBuff.Count; ++i)
        {
            if (lst_speicalBuff[i].partyBuff)
                lst_speicalBuff[i].gameObject.SetActive(false);
        }

        UpdateSpecialBuffPosition();
    }

    /// <summary>
    /// 핫타임버프 등록
    /// </summary>
    /// <param name="_hotTimeInfo"></param>
    public void RegisterHotTimeBuff(MMO.CSPACKET_EVENT_HOTTIME_INFO_RLT _hotTimeInfo)
    {
        //핫타임 0, 0, 0, 0 넘어오면 핫타임버프 뺀다
        if(_hotTimeInfo.startTime == 0 && _hotTimeInfo.endTime == 0 && _hotTimeInfo.addExpRate == 0 && _hotTimeInfo.addGoldRate == 0)
        {
            UnRegisterHotTimeBuff(_hotTimeInfo);
            return;
        }

        //같은버프가 등록되어있다면 skip
        for(int i = 0; i < lst_speicalBuff.Count; ++i)
        {
            // Any active icon with this statusId ends the call, whatever its category. A plain or
            // map icon with the same id therefore also blocks the hot-time icon.
            if (lst_speicalBuff[i].statusId == _hotTimeInfo.index)
            {
                if (lst_speicalBuff[i].gameObject.activeInHierarchy)
                    return;
            }
        }

        UI_BuffIcon temp = null;

        //비활성화된 핫타임버프 찾기
        for(int i = 0; i < lst_speicalBuff.Count; ++i)
        {
            // A hidden hot-time icon is reused before a new one is created.
            if (lst_speicalBuff[i].hotTimeBuff && !lst_speicalBuff[i].gameObject.activeInHierarchy)
            {
                temp = lst_speicalBuff[i];
                break;
            }
        }

        //비활성화된 핫타임 버프없을경우 생성
        if (temp == null)
        {
            GameObject tempObj = Instantiate(buffObject) as GameObject;
            UI_BuffIcon tempCom = tempObj.GetComponent<UI_BuffIcon>();
            lst_speicalBuff.Add(tempCom);
            temp = tempCom;
        }

        temp.gameObject.SetActive(true);
        temp.InitHotTimeBuff(_hotTimeInfo);
        temp.SettingBuffManager(this);


        UpdateSpecialBuffPosition();
    }

    /// <summary>
    /// 핫타임버프 제거
    /// </summary>
    /// <param name="_hotTimeInfo"></param>
    public void UnRegisterHotTimeBuff(MMO.CSPACKET_EVENT_HOTTIME_INFO_RLT _hotTimeInfo)
    {
        LogMgr.LogWarning(LogEnum.Default, "Hot Time Buff End Index = {0}", _hotTimeInfo.index);

        // Hides only the first active hot-time icon with this index, then re-lays out the row.
        for (int i = 0; i < lst_speicalBuff.Count; ++i)
        {
            if (lst_speicalBuff[i].hotTimeBuff && lst_speicalBuff[i].statusId == _hotTimeInfo.index && lst_speicalBuff[i].gameObject.activeInHierarchy == true)
            {
                lst_speicalBuff[i].gameObject.SetActive(false);
                break;
            }
        }
        UpdateSpecialBuffPosition();
    }

    /// <summary>
    /// 월드버프 등록
    /// </summary>
    /// <param name="_buff"></param>
    /// <param name="_values"></param>
    public void SetMapBuff(TableDataWorldBuff _buff, float[] _values = null)
    {
        bool isOverlap = false;

        for (int i = 0; i < lst_speicalBuff.Count; ++i)
        {
            UI_BuffIcon com = lst_speicalBuff[i];
            if (com == null)
                continue;


            if (lst_speicalBuff[i].partyBuff || lst_speicalBuff[i].hotTimeBuff)
                continue;


            // When _buff.mapBuff is not 1, every existing icon is skipped, so such a buff always
            // gets a new icon. When mapBuff is 1, each plain or map icon whose statusId equals
            // reference_id is refreshed.
            if (_buff.mapBuff != 1)
                continue;

            if (lst_speicalBuff[i].statusId != _buff.reference_id)
                continue;

            isOverlap = true;
            {
                if (!lst_speicalBuff[i].gameObject.activeSelf)
                    lst_speicalBuff[i].gameObject.SetActive(true);

                com.InitMapBuff(_buff, _values);
                com.SettingBuffManager(this);
            }
        }

        if (!isOverlap && buffObject != null)
        {
            GameObject temp = Instantiate(buffObject) as GameObject;
            UI_BuffIcon tempCom = temp.GetComponent<UI_BuffIcon>();
            tempCom.InitMapBuff(_buff, _values);
            tempCom.SettingBuffManager(this);
            lst_speicalBuff.Add(tempCom);
        }

        UpdateSpecialBuffPosition();
    }

    /// <summary>
    /// 월드버프 제거
    /// </summary>
    /// <param name="_buff"></param>
    public void EndMapBuff(TableDataWorldBuff _buff)
    {
        int index = -1;
        for (int i = 0; i < lst_speicalBuff.Count; ++i)
        {
            // The mapBuff flag is not checked here. The first plain or map icon with reference_id
            // is hidden, whichever category it is.
            if (lst_speicalBuff[i].partyBuff || lst_speicalBuff[i].hotTimeBuff)
                continue;

            if (lst_speicalBuff[i].statusId == _buff.reference_id)
            {
                index = i;
                break;
            }
        }

        if (index == -1)
            return;

        UI_BuffIcon temp = lst_speicalBuff[index];
        lst_speicalBuff[index].gameObject.SetActive(false);
        UpdateSpecialBuffPosition();
    }
    #endregion
}
