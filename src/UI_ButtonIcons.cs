/*
 * Sets the sprites on the battle UI buttons. ButtonIconName holds the constant sprite names, and
 * UI_ButtonIcons fills a static dictionary from its inspector list on Awake so its static methods
 * can look buttons up there. SetButtonIcon with a character ID and a skill array sets the attack
 * and dash icons for that character and then handles the three skill slots. A slot with skill data
 * shows the skill's icon and is enabled; a slot without it is disabled and locked, with the unlock
 * level shown while that level isn't reached. The overloads taking a status or a character gather
 * the skill IDs and lead into that path.
 */
using UnityEngine;

public class ButtonIconName
{
	public const string WARRIOR_SKILL1_1 = "Skill_Active_3104_Icon";
	public const string WARRIOR_SKILL1_2 = "Skill_Active_3105_Icon";
	public const string WARRIOR_SKILL2 = "Skill_Active_3101_Icon";
	public const string WARRIOR_SKILL3 = "Skill_Active_3102_Icon";

	public const string BOW_SKILL1 = "Skill_Active_3203_Icon";
	public const string BOW_SKILL2 = "Skill_Active_3201_Icon";
	public const string BOW_SKILL3 = "Skill_Active_3202_Icon";

	public const string WARRIOR_ATTACK = "Warrior_BaseAttack_Icon";
	public const string BOW_ATTACK = "Archer_BaseAttack_Icon";
	public const string MACHO_ATTACK = "Macho_BaseAttack_Icon";
	public const string SORCERER_ATTACK = "Sorcerer_BaseAttack_Icon";

	public const string BOW_GUARD = "Skill_Active_3102_Icon";
	public const string SKILL_DEFAULD = "Skill_Active_None_Icon";
	public const string WARRIOR_SPECIAL = "specialbtn_01";
	public const string ARCHER_SPECIAL = "specialbtn_02";
	public const string MACHO_SPECIAL = "specialbtn_03";
	public const string SORCERAL_SPECIAL = "specialbtn_04";

}

public class UI_ButtonIcons : MonoBehaviour
{
	public static UI_ButtonIcons instance;

	[System.Serializable]
	public class ButtonIconInfo
	{
		public E_BUTTONS e_buttonType;
		public UIButton button;
		public UISprite buttonBackIcon;
		public UILabel label;
	}
	public System.Collections.Generic.List<ButtonIconInfo> lst_buttonIcon;

	/// <summary>
	/// Being static, the map outlives the component; each Awake adds or overwrites entries by
	/// button type, so a later list entry for the same type replaces an earlier one.
	/// </summary>
	static System.Collections.Generic.Dictionary<E_BUTTONS, ButtonIconInfo> dic_buttonIcon = new System.Collections.Generic.Dictionary<E_BUTTONS, ButtonIconInfo>();

	void Awake()
	{
		instance = this;

		lst_buttonIcon.ForEach(info =>
			{
				if(!dic_buttonIcon.ContainsKey(info.e_buttonType))
				{
					dic_buttonIcon.Add(info.e_buttonType, info);
				}
				else	//	추가된적이 있다면
				{
					dic_buttonIcon[info.e_buttonType] = info;
				}
			});
	}

	//	버튼 정보 모두 세팅
	///	캐릭터 스킬 값이 바뀌면 썻으면 좋겠다
	///	캐릭터 변경 및 데이터 수신 시에
	static public void SetButtonIcon(int _characterID, int[] _skills)
	{
		// 캐릭터 버튼 세팅

		switch ((E_CHARACTER)_characterID)
		{
			// Each character case sets the ATTACK and DASH sprites, but SHINMU sets only ATTACK,
			// and a character without a case leaves both as they were.
			case E_CHARACTER.LONG_SWARD:
				SetButtonIcon(E_BUTTONS.ATTACK, ButtonIconName.WARRIOR_ATTACK);
				SetButtonIcon(E_BUTTONS.DASH, ButtonIconName.WARRIOR_SPECIAL);
				break;

			case E_CHARACTER.BOW:
				SetButtonIcon(E_BUTTONS.ATTACK, ButtonIconName.BOW_ATTACK);
				SetButtonIcon(E_BUTTONS.DASH, ButtonIconName.ARCHER_SPECIAL);
				break;

			case E_CHARACTER.Macho :
				SetButtonIcon(E_BUTTONS.ATTACK, ButtonIconName.MACHO_ATTACK);
				SetButtonIcon(E_BUTTONS.DASH, ButtonIconName.MACHO_SPECIAL);
				break;

			case E_CHARACTER.SORCERER :
				SetButtonIcon(E_BUTTONS.ATTACK, ButtonIconName.SORCERER_ATTACK);
				SetButtonIcon(E_BUTTONS.DASH, ButtonIconName.SORCERAL_SPECIAL);
				break;

			case E_CHARACTER.SHINMU :

				SetButtonIcon(E_BUTTONS.ATTACK, ButtonIconName.WARRIOR_ATTACK);
				break;
		}

		//	스킬 정보 모두 세팅
		for (int i = 0; i < 3; ++i ){
			// Slots are SKILL1 plus i, so SKILL1, SKILL2 and SKILL3 must be consecutive enum
			// values, and _skills needs at least three entries. Without a WorldMap_PacketManager
			// instance the scene-unit lookup is used; otherwise the lookup reads the account's
			// current character status.
			if (WorldMap_PacketManager.instance == null)
				SetSkillIcon((E_BUTTONS)((int)E_BUTTONS.SKILL1 + i), _skills[i]);
			else SetSkillIcon_MMO((E_BUTTONS)((int)E_BUTTONS.SKILL1+i), _skills[i]);
		}
	}
	/// <summary>
	/// Builds the skill array from SelectSkills under the keys "0", "1" and "2". A missing key
	/// gives 0, which goes through the table lookup and, if no skill data exists, down the
	/// locked-slot path.
	/// </summary>
	static public void SetButtonIcon(CharacterStatus status)
	{
		int _characterID = status.ID;
		int[] _skills = new int[3];
		{
			for (int i = 0; i < 3; ++i){
				string key = (i).ToString();
				if (status.SelectSkills.ContainsKey(key))
				_skills[i] = status.SelectSkills[key];
				else _skills[i] = 0;
			}
		}
		SetButtonIcon(_characterID, _skills);
	}
	static public void SetButtonIcon(E_CHARACTER e_character)
	{
		// Uses the character status held by UserInfo and passes it to the status overload.
		CharacterStatus status = NetworkData.UserInfo.instance.Character;

		SetButtonIcon (status);
	}
	static public void SetButtonIcon(E_BUTTONS e_button, string icon_path, int level_=0)
	{
		// Buttons not in the dictionary are left alone. One sprite name is set as the normal,
		// hover and back icon. A level of 0 hides the label and any other level shows it, e.g.
		// level 10 shows "10"; the text is written in both cases.
		if( dic_buttonIcon.ContainsKey(e_button))
		{
			string spriteName = CommonMethod.GetPathSpriteName(icon_path);
			dic_buttonIcon[e_button].button.normalSprite = spriteName;
			dic_buttonIcon[e_button].button.hoverSprite = spriteName;
			dic_buttonIcon[e_button].buttonBackIcon.spriteName = spriteName;
			if (dic_buttonIcon[e_button].label != null)
			{
				if (level_ == 0)
					dic_buttonIcon[e_button].label.gameObject.SetActive(false);
				else dic_buttonIcon[e_button].label.gameObject.SetActive(true);
				dic_buttonIcon[e_button].label.text = level_.ToString();
			}
		}
	}
	static public void SetButtonIcon(E_BUTTONS _btn, int _skillId)
	{
       
        TableDataSkillInfo _data = TableManager.instance.tableDataSkillInfo.GetData(_skillId);

		if( _data == null )
			return;
		
		SetButtonIcon(_btn,_data.icon_path, 0);
		// After the icon is set through the sprite name taken from the path, the back icon is set
		// again through CommonMethod.SetSprite with the full path.
		CommonMethod.SetSprite(dic_buttonIcon[_btn].buttonBackIcon, _data.icon_path);
	}
	static public void SetSkillIcon(E_BUTTONS _btn, int _skillId)
	{

		TableDataSkillInfo _data = TableManager.instance.tableDataSkillInfo.GetData(_skillId);

		// No skill data means an empty slot. If the current unit's level is below the slot's
		// unlock level, e.g. level 7 against an unlock level of 10, the slot shows the None icon
		// labelled "10" and is disabled and locked. Otherwise it gets a blank sprite and is also
		// disabled and locked.
		if( _data == null )
		{
			GameObject _currentChar = CharacterManager.instance.GetCurrentCharacter();
			if(_currentChar != null)
			{
				UnitData _unitData = _currentChar.GetComponent<UnitData>();
				if(_unitData != null)
				{
					TableDataBaseCharacter _baseData = TableManager.instance.tableBaseCharacter.GetData(_unitData.unitId);
					if(_baseData != null)
					{
						int _slotLevel = 0;
						
						// Buttons other than the three skill slots keep _slotLevel at 0, so for
						// any non-negative unit level they skip the unlock-level branch.
						switch(_btn)
						{
						case E_BUTTONS.SKILL1: _slotLevel = _baseData.skillSlot_unlockLv[0]; break;
						case E_BUTTONS.SKILL2: _slotLevel = _baseData.skillSlot_unlockLv[1]; break;
						case E_BUTTONS.SKILL3: _slotLevel = _baseData.skillSlot_unlockLv[2]; break;					
						}
						
						if(_unitData.statusData.unitLevel < _slotLevel)
						{
							SetButtonIcon(_btn,"Skill_Active_None_Icon",_slotLevel);
							UI_Buttons.instance.EnabledButton(_btn, false, false);
							UI_Buttons.instance.SetLockBtn(_btn, true);
							return;
						}
					}
				}
			}
			
			SetButtonIcon(_btn," ", 0);
			UI_Buttons.instance.EnabledButton(_btn, false, false);
			UI_Buttons.instance.SetLockBtn(_btn, true);
		}
		else
		{
			SetButtonIcon(_btn,_data.icon_path, 0);
			UI_Buttons.instance.EnabledButton(_btn, true, true);
			UI_Buttons.instance.SetLockBtn(_btn, false);
		}
	}
	/// <summary>
	/// Follows the same flow as SetSkillIcon, but takes the class and level from the account's
	/// current character status instead of a scene unit. An empty slot that is already unlocked
	/// also behaves differently: it passes true as the first flag to EnabledButton, so it stays
	/// enabled while locked.
	/// </summary>
	static public void SetSkillIcon_MMO(E_BUTTONS _btn, int _skillId)
	{
		
		TableDataSkillInfo _data = TableManager.instance.tableDataSkillInfo.GetData(_skillId);
		
		if( _data == null )
		{

			int  _classId = 0;
			int  _level = 0;

			CharacterStatus _status = NetworkData.UserInfo.instance.GetCurrentCharacterStatus();
			_classId =  _status.ID;
			_level = _status.Level;

			TableDataBaseCharacter _baseData = TableManager.instance.tableBaseCharacter.GetData(_classId);
			if(_baseData != null)
			{
				int _slotLevel = 0;

				switch(_btn)
				{
				case E_BUTTONS.SKILL1: _slotLevel = _baseData.skillSlot_unlockLv[0]; break;
				case E_BUTTONS.SKILL2: _slotLevel = _baseData.skillSlot_unlockLv[1]; break;
				case E_BUTTONS.SKILL3: _slotLevel = _baseData.skillSlot_unlockLv[2]; break;					
				}

				if(_level < _slotLevel)
				{
					SetButtonIcon(_btn,"Skill_Active_None_Icon",_slotLevel);
					UI_Buttons.instance.EnabledButton(_btn, false, false);
					UI_Buttons.instance.SetLockBtn(_btn, true);
					return;
				}
			}

			SetButtonIcon(_btn," ", 0);
			UI_Buttons.instance.EnabledButton(_btn, true, false);
			UI_Buttons.instance.SetLockBtn(_btn, true);
		}
		else
		{
			SetButtonIcon(_btn,_data.icon_path, 0);
			UI_Buttons.instance.EnabledButton(_btn, true, true);
			UI_Buttons.instance.SetLockBtn(_btn, false);
		}
	}
	/// <summary>
	/// The auto-skill flag alone picks between the two sprites. They go through the same setter
	/// with level 0, so any label on the AUTO button is hidden.
	/// </summary>
	public static void SetAutoIcon(bool _isAutoAI, bool _isAutoSkill)
	{
		if(!dic_buttonIcon.ContainsKey(E_BUTTONS.AUTO))
			return;

		string spriteName = string.Empty;
		if(_isAutoSkill)
			spriteName = "btn_auto_02";
		else
			spriteName = "btn_auto_01";

		SetButtonIcon(E_BUTTONS.AUTO, spriteName, 0);
	}
}
