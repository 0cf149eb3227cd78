/*
 * Runs the player's HUD panel: profile face, level, HP numbers and gauges, attack power,
 * party-host marker and PK-mode icon, and forwards buff calls to an assigned UI_Buff. Awake
 * publishes the component through the static instance, finds its widgets by child name under
 * obj_character and obj_gaugebar, and fills profile sprite maps from the resource table. Callers
 * then push values through SetWorldUserInfo, SetHp, SetLevel and the PK methods. SetHp starts the
 * ReduceHpGage coroutine so the second gauge trails a drop. OnDestroy clears instance.
 */
using UnityEngine;
using UnityEngine.UI;

using System;
using System.Collections;

using System.Collections.Generic;



public class UI_UserInfo_mmo : MonoBehaviour
{
    // !!!!!!!!<<  ##. 유틸리티, 참조정보  >>!!!!!!!!
    public static UI_UserInfo_mmo instance = null;

    // !!!!!!!!<<  ##. 클래스 멤버변수  >>!!!!!!!!
    public GameObject obj_character = null;
    /// <summary>
    /// obj_gaugebar must hold the children spt_HpGage1, spt_HpGage2, spt_HpGageWarning, lbl_Hp,
    /// lbl_HpMax and lbl_AttackPower, which Awake looks up by name.
    /// </summary>
    public GameObject obj_gaugebar = null;

    /// <summary>
    /// hpGage jumps to the current HP ratio; hpGage2 follows it down over time through ReduceHpGage
    /// and jumps up with it when HP rises.
    /// </summary>
    UISprite hpGage = null;
    UISprite hpGage2 = null;
    UISprite hpGageWarning = null;
    UISprite partyHost = null;        // 파티 대장
    UISprite Icon_PKMode = null;

    UISprite spt_face = null;
    UISprite spt_faceWarning = null;

    UILabel lbl_hp = null;
    UILabel lbl_hpMax = null;
    UILabel lbl_level = null;
    UILabel lbl_attackPower = null;


    public UI_Buff buffCon;

    bool isPKModeOpen = false;
    /// <summary>
    /// Maps each character to its big profile sprite name and is read by Start and ChangeProfile.
    /// Only the five characters added in Awake are keys, and a lookup for any other throws
    /// KeyNotFoundException.
    /// </summary>
    Dictionary<E_CHARACTER, string> dic_characterName = new Dictionary<E_CHARACTER, string>();

    Dictionary<E_CHARACTER, string> dic_characterNameSwap = new Dictionary<E_CHARACTER, string>();

    bool PkUIInitCheck = false;

    /// <summary>
    /// Holds the level shown before the last SetLevel; Awake, OnDisable and SetWorldUserInfo reset
    /// it to 0.
    /// </summary>
    float old_level = 0;

    // !!!!!!!!<< 	##. 함수 영역 	>>!!!!!!!!
  
    private void Awake()
    {
        instance = this;
        
        // Each named child must exist, because if Find returns null the GetComponent call throws
        // and the rest of Awake does not run.
        this.partyHost = this.obj_character.transform.Find("spt_host").GetComponent<UISprite>();
        spt_face = this.obj_character.transform.Find("spt_Face").GetComponent<UISprite>();
        spt_faceWarning = this.obj_character.transform.Find("spt_Warning").GetComponent<UISprite>();
        Icon_PKMode = this.obj_character.transform.Find("spt_PKModeIcon").GetComponent<UISprite>();

        lbl_level = this.obj_character.transform.Find("lbl_level").GetComponent<UILabel>();

        this.hpGage = this.obj_gaugebar.transform.Find("spt_HpGage1").GetComponent<UISprite>();
        this.hpGage2 = this.obj_gaugebar.transform.Find("spt_HpGage2").GetComponent<UISprite>();
        this.hpGageWarning = this.obj_gaugebar.transform.Find("spt_HpGageWarning").GetComponent<UISprite>();

        lbl_hp = this.obj_gaugebar.transform.Find("lbl_Hp").GetComponent<UILabel>();
        lbl_hpMax = this.obj_gaugebar.transform.Find("lbl_HpMax").GetComponent<UILabel>();
        lbl_attackPower = this.obj_gaugebar.transform.Find("lbl_AttackPower").GetComponent<UILabel>();

        // Profile
        ITableDataResources resourceData;
        // Each entry takes spriteName from the resource table row for that ID and falls back to
        // the fixed name only when the row is missing.
        dic_characterName.Add(E_CHARACTER.BOW, (resourceData=TableManager.instance.tableResources.GetData(10103001))!=null? resourceData.spriteName : "character_profile_001_big");
        dic_characterName.Add(E_CHARACTER.LONG_SWARD, (resourceData=TableManager.instance.tableResources.GetData(10101001))!=null? resourceData.spriteName : "character_profile_002_big");
        dic_characterName.Add(E_CHARACTER.SHINMU, (resourceData=TableManager.instance.tableResources.GetData(10105001))!=null? resourceData.spriteName : "character_profile_003_big");
        dic_characterName.Add(E_CHARACTER.Macho, (resourceData = TableManager.instance.tableResources.GetData(10102001)) != null ? resourceData.spriteName : "character_profile_003_big");
        dic_characterName.Add(E_CHARACTER.SORCERER, (resourceData = TableManager.instance.tableResources.GetData(10104001)) != null ? resourceData.spriteName : "character_profile_003_big");

        // Profile(Swap)

        dic_characterNameSwap.Add(E_CHARACTER.BOW, (resourceData = TableManager.instance.tableResources.GetData(10103001)) != null ? resourceData.spriteName : "character_profile_001_mini");
        // The swap map uses the same table IDs as the big map, so the two differ only where a row
        // is missing and the fallback names apply.
        dic_characterNameSwap.Add(E_CHARACTER.LONG_SWARD, (resourceData = TableManager.instance.tableResources.GetData(10101001)) != null ? resourceData.spriteName : "character_profile_002_mini");
        dic_characterNameSwap.Add(E_CHARACTER.SHINMU, (resourceData = TableManager.instance.tableResources.GetData(10105001)) != null ? resourceData.spriteName : "character_profile_003_big");
        dic_characterNameSwap.Add(E_CHARACTER.Macho, (resourceData = TableManager.instance.tableResources.GetData(10102001)) != null ? resourceData.spriteName : "character_profile_003_big");
        dic_characterNameSwap.Add(E_CHARACTER.SORCERER, (resourceData = TableManager.instance.tableResources.GetData(10104001)) != null ? resourceData.spriteName : "character_profile_003_big");

        // The warning overlays and the host marker start hidden; SetHp and Display_PartyHost turn
        // them on.
        if (this.spt_faceWarning != null) { this.spt_faceWarning.enabled = false; }
        if (this.hpGageWarning != null) { this.hpGageWarning.enabled = false; }
        if (this.partyHost != null) { this.partyHost.gameObject.SetActive(false); }
        this.old_level = 0;
    }


    // Use this for initialization
    void Start()
    {
        if (CharacterManager.instance != null)
        {
            // With no current character info the face gets a one-space sprite name; otherwise the
            // character must be one of the five keys.
            if (spt_face != null) { spt_face.spriteName = CharacterManager.instance.GetCurrentCharacterInfo() != null ? dic_characterName[CharacterManager.instance.GetCurrentCharacterInfo().e_character] : " "; }
        }

    }

    public void OnDisable()
    {
        // Disabling the panel closes an open PK window and clears the stored old level.
        if (this.isPKModeOpen == true)
        {
            this.ClearPkModeWindow();
        }
        this.old_level = 0;
    }

    public void OnDestroy()
    {
        instance = null;
    }

    //#### 1. Buff & Item ####
    public void RegisterBuffIcon(int _id, float _lifeTime, float value, string _buffMessage = "")
    {
        // This and the other buff methods only forward to buffCon and do nothing when it is
        // unassigned; GetBuffTime then returns 0.
        if (buffCon != null)
            buffCon.RegisterBuffIcon(_id, _lifeTime, value, _buffMessage);
    }

    public void UnRegisterBuffIcon(int _id)
    {
        if (buffCon != null)
            buffCon.UnRegisterBuffIcon(_id);
    }

    public void RegisterBuff(TableDataWorldBuff _buffData, float _lifeTime, float[] _buffValue)
    {
        if (buffCon != null)
            buffCon.RegisterBuff(_buffData, _lifeTime, _buffValue);
    }

    /// <summary>
    /// Forwards to UnRegisterBuffIcon, the same call that UnRegisterBuffIcon makes.
    /// </summary>
    public void UnRegisterBuff(int _id)
    {
        if (buffCon != null)
            buffCon.UnRegisterBuffIcon(_id);
    }

    public float GetBuffTime(int _buffID)
    {
        if (buffCon != null)
            return buffCon.GetBuffTime(_buffID);
        return 0;
    }

    public void RegisterSpecialBuff(int _id, float _lifeTime, float value)
    {
        if (buffCon != null)
            buffCon.RegisterSpecialBuff(_id, _lifeTime, value);
    }

    public void UnRegisterSpecialBuff(int _id)
    {
        if (buffCon != null)
            buffCon.UnRegisterSpecialBuff(_id);
    }

    public void RegisterPartyBuff(int _partyMemberCount)
    {
        if (buffCon != null)
            buffCon.RegisterPartyBuff(_partyMemberCount);
    }

    public void UnRegisterPartyBuff()
    {
        if (buffCon != null)
            buffCon.UnRegisterPartyBuff();
    }

    /// <summary>
    /// Makes the same forward as RegisterSpecialBuff, and EndSpecialBuff likewise matches
    /// UnRegisterSpecialBuff.
    /// </summary>
    public void SetSpecialBuff(int _id, float _lifeTime, float _value)
    {
        if (buffCon != null)
            buffCon.RegisterSpecialBuff(_id, _lifeTime, _value);
    }
    public void EndSpecialBuff(int _id)
    {
        if (buffCon != null)
            buffCon.UnRegisterSpecialBuff(_id);
    }

    public void SetMapBuff(TableDataWorldBuff _buff, float[] _valuse = null)
    {
        if (buffCon != null)
            buffCon.SetMapBuff(_buff, _valuse);
    }

    public void EndMapBuff(TableDataWorldBuff _buff)
    {
        if (buffCon != null)
            buffCon.EndMapBuff(_buff);
    }

    //#### 2. UI ####

    public void SetWorldUserInfo(int _characterID, int _hp, int _maxHp, int _level)
    {
        // The cast happens first but is used only after IsDefined confirms the ID is an
        // E_CHARACTER member; an undefined ID logs a warning and changes nothing.
        E_CHARACTER char_e = (E_CHARACTER)_characterID;

        if (Enum.IsDefined(typeof(E_CHARACTER), _characterID) == false)
        {
            LogMgr.LogWarning(LogEnum.Default, "[UI_UserInfo : SetWorldUserInfo] Not Defined Enum. ID = {0}", _characterID);
            return;
        }

        // Profile, HP and the level label are set before the user-info check, so they update even
        // when NetworkData.UserInfo.instance is null. Attack power and the scene-dependent max HP
        // text need that instance.
        this.ChangeProfile(char_e);
        this.SetHp(_hp, _maxHp, false);
        this.lbl_level.text = _level.ToString();

        LogMgr.Log(LogEnum.Default, "[UI_Userinfo] SetWorldUserinfo");
        this.old_level = 0;

        if (NetworkData.UserInfo.instance == null)
        {
            return;
        }

        this.SetAttackPower(NetworkData.UserInfo.instance.GetTotalPower(true));
        this.SetMaxHP(_maxHp);
    }


	public void SetHp(int hp, int hpMax, bool isattack = true)
	{
		if ( lbl_hp == null || lbl_hpMax == null ){
			return;
		}

		// Example: hp 300 and hpMax 1000 give 0.3. If that is above hpGage's current fill, HP went
		// up and hpGage2 jumps with it; otherwise hpGage2 is left to drain.
		float hpGauge = ( float )hp / ( float )hpMax;
		bool hpExpansion = hpGage.fillAmount < hpGauge ? true : false;

		if ( hp >= 0 ) {
			// Negative HP shows as 0, while the gauges still receive the raw ratio. '#,##0' adds
			// group separators, so 12345 becomes 12,345 under a culture that uses a comma
			// separator.
			lbl_hp.text = hp.ToString( "#,##0" );
		} else {
			lbl_hp.text = "0";
		}
        lbl_hpMax.text = "/ " + hpMax.ToString("#,##0");
		if ( hpGage != null )
			hpGage.fillAmount = hpGauge;

		if ( hpGageWarning != null )
			hpGageWarning.fillAmount = hpGauge;

		if ( hpExpansion ) {
			if ( hpGage2 != null )
				hpGage2.fillAmount = hpGauge;
		} else {
			// A coroutine cannot start on an inactive object. The string form lets
			// StopCoroutine(string) stop the earlier run, so each drop restarts the trail from
			// hpGage2's current fill.
			if ( this.gameObject.activeSelf && this.gameObject.activeInHierarchy )
			{
				this.StopCoroutine( "ReduceHpGage" );
				this.StartCoroutine( "ReduceHpGage" );
			}
		}

		// At or below 30 percent, for example 300 of 1000, both the face and gauge warning sprites
		// show; above it they hide.
		bool warning = hpGauge <= 0.3f ? true : false;

		if ( spt_faceWarning != null ) { spt_faceWarning.enabled = warning; }
		if ( hpGageWarning != null ) { hpGageWarning.enabled = warning; }
	}


    /// <summary>
    /// Waits one frame when either gauge is assigned, then half a second, then lowers hpGage2 by
    /// deltaTime per frame, about one full gauge per second. It stops once hpGage2 is no longer
    /// above hpGage, so going from 0.8 to 0.5 takes about 0.3 s. The last step can pass below
    /// hpGage.
    /// </summary>
    IEnumerator ReduceHpGage(){
        
        if ( this.hpGage2 != null || this.hpGage != null )
        {
            yield return null;
        }

        yield return new WaitForSeconds( 0.5f );


        while(this.hpGage2.fillAmount - this.hpGage.fillAmount > 0 )
        {
            this.hpGage2.fillAmount -= Time.deltaTime;
            yield return null;
        }
    }

	public void SetLevel(float _lv) {
		if ( lbl_level != null ) {
			// The current label text is parsed as an int before it is overwritten; text that is
			// not an integer makes Convert.ToInt32 throw.
			old_level = Convert.ToInt32( lbl_level.text );
			lbl_level.text = _lv.ToString();
		}
	}


    public int GetLevel_Old()
    {
        // Returns the level from before the latest SetLevel, or 0 after a reset.
        return (int)this.old_level;
    }


    public void SetCurrentUnitInfoData(GameObject target)
    {
        if (target == null)
        {
            return;
        }

        UnitData hero = target.GetComponent<UnitData>();

        if (hero == null)
        {
            return;
        }

        // Updates through the static instance rather than this component, and sets HP with
        // isattack false.
        if (UI_UserInfo_mmo.instance != null)
        {
            UI_UserInfo_mmo.instance.SetHp(hero.hp, hero.maxHp, false);
        }

        if (UI_Shinmu.instance != null && hero != null && hero.statusData != null)
        {
            // coolTime receives the demon-form lifetime from the unit's status data.
            UI_Shinmu.instance.coolTime = hero.statusData.GetDemonformLifeTime();
        }
    }
     public void SetCurrentUnitInfoData()
    {
        // Works like the GameObject overload for the current character, and also sets the level
        // when status data exists.
        var currentCharacter = CharacterManager.instance.GetCurrentCharacter();
        if (currentCharacter != null)
        {
            var hero = currentCharacter.GetComponent<UnitData>();
            if (instance != null)
            {
                instance.SetHp(hero.hp , hero.maxHp,false);
            }

            if (UI_Shinmu.instance != null && hero != null && hero.statusData != null)
            {
                UI_Shinmu.instance.coolTime = hero.statusData.GetDemonformLifeTime();
            }

            if( hero.statusData != null ) { SetLevel(hero.statusData.unitLevel); }
        }
    }

    public void ChangeProfile( E_CHARACTER e_char ) {
        // Uses the big profile map, so a character not among its five keys throws.
        if ( spt_face != null ) { spt_face.spriteName = dic_characterName[e_char]; }
    }

    public void SetAttackPower(float _attackPower)
    {
        if (this.lbl_attackPower == null) { return; }
      
        // Math.Round rounds halves to even, so 1234.5 gives 1,234 and 1235.5 gives 1,236.
        string strAtkPower = Math.Round( _attackPower ).ToString( "#,##0" ); 
        lbl_attackPower.text = strAtkPower;
    }
	public void SetMaxHP(int _maxHP)
	{
        if (this.lbl_hpMax == null) { return; }

        E_SceneType curSceneType = GlobalUtil.GetApplicationLoaded_SceneType();

        // In lobby, guild lobby, base and field scenes only the max text changes. In any other
        // scene the current HP text is set to the max too, so 5000 shows as 5,000 / 5,000.
        switch( curSceneType )
        {
            case E_SceneType.LOBBY:
            case E_SceneType.GUILDLOBBY:
            case E_SceneType.BASE:
            case E_SceneType.FIELD:
                lbl_hpMax.text = "/ " + _maxHP.ToString( "#,##0" );
                break;
                default:
                    lbl_hp.text = _maxHP.ToString("#,##0");
                    lbl_hpMax.text = "/ " + _maxHP.ToString( "#,##0" );;
                    break;
        }
	}

	public void SetMaxHP( )
	{
		// Reads both numbers back from the labels; Remove(0,2) drops the '/ ' prefix that SetHp
		// and SetMaxHP write.
		int curHp = Convert.ToInt32(lbl_hp.text);
		int curMaxHp = Convert.ToInt32(lbl_hpMax.text.Remove(0,2));

		SetHp(curHp,curMaxHp, true );
	}


    //#### 3. 버튼 영역 ####
    public void Display_PartyHost(bool _visible)
    {
        if (this.partyHost == null) { return; }

        this.partyHost.gameObject.SetActive(_visible);
    }

    //#### 4. PK Mode ####
    public void BtnPKModeChange(int _pkMode)
    {
    }

    //#### PK 켜져있으면 꺼주는 통로
    public void ClearPkModeWindow()
    {
        // Closes only when the flag is set, and clears the flag so a second call does nothing.
        if (PkUIInitCheck == true)
        {
            SupportManager.instance.CloseUI(0);
            PkUIInitCheck = false;
        }
    }

    //#### PK 취소인 경우
    private void PkModeCloseEvent()
    {
    }

    //#### 5. Receive Packet ####
    public void ReceivePKModeChange(int _pkMode)
    {
        // Needs a local player from the field manager; without one it logs an error and the icon
        // keeps its old sprite.
        var local = WorldMap_FieldManager.instance.GetLocalPlayerController();

        if (local == null)
        {
            LogMgr.LogError(LogEnum.Default , "Local Character is Null!!!!!!!!!!!");
            return;
        }

        this.ChangePKMode(_pkMode);

    }

	public void ChangePKMode(int _pkMode)
	{
        // Also makes the icon visible, whatever its state was before.
        Icon_PKMode.spriteName = GetPKModeSpriteName(_pkMode);
		Icon_PKMode.gameObject.SetActive( true );
    }

    string GetPKModeSpriteName(int _pkMode){
        // Modes 0 to 4 map to icons, with 2 and 4 sharing icon_status_03; any other value falls
        // back to icon_status_01.
        switch(_pkMode)
        {
            case 0 : return "icon_status_01";
            case 1 : return "icon_status_02";
            case 2 : return "icon_status_03"; 
            case 3 : return "icon_status_04";
            case 4 : return "icon_status_03";
            default : return "icon_status_01";
        }
    }
    
    // Click State Change
	public void OnClickPkStateChange()
	{
        // In the PVP subscene a tooltip is shown instead and nothing else happens.
        if( GlobalUtil.GetApplicationLoaded_SubSceneType() == E_FIELDSCENE_SUBTYPE.PVP )
        {
            CommonMethod.CreateEventOpenTooltip( CommonMethod.GetLocalText( "IDS_Dungeon_FreeBattle_Mode" ) );
            return;
        }

        int _pkMode = 0;
        int _pkState = 0;
        int _pkPoint = 0;
        Vector3 _point = Vector3.zero;


        // Only the field scene goes on; every other scene returns before the PK window is created.
        switch( GlobalUtil.GetApplicationLoaded_SceneType() )
        {
            case E_SceneType.FIELD:
                var local = WorldMap_FieldManager.instance.GetLocalPlayerController();
                _pkMode = local.pkMode;
                _pkState = local.pkState;
                _pkPoint = local.pkPoint;
                _point = local.transform.position;
                break;
            default:
                return;
        }


        GameObject pkui = Instantiate( RENNOTIA.AssetBundleManager.instance.Load( "Prefabs/OutGame/OutGame_Common/PkMode" ) as UnityEngine.GameObject) as GameObject;
        if ( pkui == null )
        {
            return;
        }
        // The window is placed under the world map's UI child with world position zero and unit
        // scale.
        pkui.transform.parent = UI_WorldMap.instance.transform.Find("UI");
        pkui.transform.position = Vector3.zero;
        pkui.transform.localScale = Vector3.one;

        // The PK values are read again after the window is created and passed to its Initialize,
        // and the HUD icon is updated to the same mode.
        switch( GlobalUtil.GetApplicationLoaded_SceneType() )
        {
            case E_SceneType.FIELD:
                var local = WorldMap_FieldManager.instance.GetLocalPlayerController();
                _pkMode = local.pkMode;
                _pkState = local.pkState;
                _pkPoint = local.pkPoint;
                break;
            default:
                break;
        }

        UI_WorldMap_PK pkui_ctr = pkui.GetComponent<UI_WorldMap_PK>();
        pkui_ctr.Initialize( _pkMode , _pkState , _pkPoint );
        
        this.ChangePKMode(_pkMode);
	}

    public void ReceivedPacket(MMO.Receive_BeadInfo info)
    {
    }

    public void SetLastDragonBall(int grade)
    {
    }

    public void ReceivedPacket(MMO.Receive_HeroDetailInfo Info)
    {
    }
}
