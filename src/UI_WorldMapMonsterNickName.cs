/*
 * Keeps a monster's nameplate (name, grade and HP bar) pinned above a target object on the UI
 * layer. Awake caches the child widgets by name. SetInfo or SetInfo_Single then picks the main
 * camera and fills the widgets. Update reprojects the target's position every frame through that
 * camera and the UI camera. With _isMMO, SetInfo folds the colored grade line into the name label,
 * so GetName afterwards returns the combined text.
 */
using UnityEngine;

public class UI_WorldMapMonsterNickName : MonoBehaviour {
	/// <summary>
	/// Input for SetInfo. A sub_class from 1 to 5 selects a grade color, and tribe_text is passed
	/// as a localization key.
	/// </summary>
	public class Info
    {
		public string nick_name;
		public int main_class; // 페이즈 1, 2
		public int sub_class;  // 일반, 리더, 스페셜
		public string element_sprite_name;
		public string tribe_text;  // MonsterNickTribe.txt
    }

	private GameObject obj_base;
    private UILabel label_grade;
    private UILabel label_tribe;
    private UI_Hpbar hpBar;
    private UILabel label_name;
    private int SubClass;


	private Transform trans;
	public GameObject targetPos;
	private Vector3 nickNameOffset = new Vector3(0f, 0.2f, 0f);
	/// <summary>
	/// Set by SetInfo or SetInfo_Single. While it is null, Update skips repositioning.
	/// </summary>
	private Camera mainCam;
    // Use this for initialization
    void Awake () {
        // The "Base" child must exist or Awake throws. The other three children are optional, and
        // their fields stay null when they are missing.
        obj_base = transform.Find("Base").gameObject;

		Transform t = obj_base.transform;
		t = t.Find("LabelGrade");
		if(t!= null)
        label_grade = t.GetComponent<UILabel>();

		t = null;
		t = obj_base.transform.Find("UIHpBar");
		if(t != null)
            hpBar = t.GetComponent<UI_Hpbar>();

		t = null;
		t = obj_base.transform.Find("LabelNickname");
		if(t != null)
			label_name = t.GetComponent<UILabel>();

		trans = transform;
	}

	void OnDestroy()
	{
		Destroy(gameObject);
	}

	void Update()
	{
		// With no target there is nothing to follow, so the frame ends here as long as a UI camera
		// is found.
		if(targetPos == null)
			if(UI_Camera.GetCurrentCamera(trans) == true)
				return;

		if(mainCam != null)
			trans.position = UI_Camera.GetCurrentCamera(trans).ScreenToWorldPoint(mainCam.WorldToScreenPoint(targetPos.transform.position + nickNameOffset));

		if (GlobalUtil.GetUseFreeCamera())
		{
			if (obj_base != null)
			{
				// In free-camera mode the base is hidden while the projected z is negative and
				// shown again once it is zero or more. SetActive is called only when the state
				// actually changes.
				if (trans.position.z >= 0.0f)
				{
					if (obj_base.activeSelf == false)
					{	
		                obj_base.SetActive(true);
					}
				}
				else
				{
					if (obj_base.activeSelf == true)
					{
		                obj_base.SetActive(false);
					}

				}
 			}
		}
	}

	public void SetTargetPos(GameObject target)
	{
		targetPos = target;
	}

    public void SetInfo(Info info_, bool _isMMO = true)
    {
		if (GlobalUtil.GetUseFreeCamera() == true)
		{
			mainCam = MainCameraManager.instance.GetMainCamera();
		}
		else
		{
			mainCam = CameraManager.instance.GetMainCamera();
		}

        if (hpBar != null)
        {
            hpBar.ResetHP();
            hpBar.gameObject.SetActive(true);
            // Turns off the bar's own position updates, because Update moves the whole plate
            // instead.
            hpBar.UseThisUpdatePosition(false);
        }

        SetFieldModeType(_isMMO);

        SubClass = info_.sub_class;

        if(_isMMO == true)
        {
            // label_grade is used here without a null check, so MMO mode requires the LabelGrade
            // child.
            string mobClass = string.Format("[[##]{0}] {1}", 
			                                CommonMethod.GetLocalText("IDS_Title_MobClass_" + info_.sub_class), 
			                                CommonMethod.GetLocalText(info_.tribe_text));
			label_grade.text = mobClass;

            // A sub-class outside 1 to 5 leaves the label's current color in place.
            if (info_.sub_class == 1)
            {   // 일반 몹
				label_grade.color = CommonData.color_monster_grade_01;
            }
            else if (info_.sub_class == 2)
            {   // 리더 몹
				label_grade.color = CommonData.color_monster_grade_02;
            }
            else if (info_.sub_class == 3)
            {   // 스페셜 몹
				label_grade.color = CommonData.color_monster_grade_03;
            }
            else if (info_.sub_class == 4)
            {   // MMO all user
				label_grade.color = CommonData.color_monster_grade_04;
            }
            else if (info_.sub_class == 5)
            {
				label_grade.color = CommonData.color_monster_grade_05;
            }

            // Turns the chosen color into an NGUI color tag such as "[ff7f00]", and [-] closes it,
            // so the grade line keeps its color inside the name label. The separate grade label,
            // which SetFieldModeType has just shown, is then hidden.
            string colorCode = GetHexColorCode(label_grade.color);
            string nickNameWithMobClass = string.Format("{0}{1}[-]", colorCode, mobClass);
            info_.nick_name = string.Format("{0}\n{1}\n", nickNameWithMobClass, info_.nick_name);
			label_grade.gameObject.SetActive(false);

        }

        if(label_name != null)
            label_name.spacingY = 5;


		SetName(info_.nick_name);
        
		if(_isMMO == false)
			return;

	}

	public string GetHexColorCode(Color _color)
	{
		// Components are expected in the range 0 to 1 and are truncated, so 0.5 gives 127, which
		// is "7f". PadLeft keeps two digits, so Color(1, 0.5, 0) yields "[ff7f00]".
		int colorR = (int)(_color.r * 255f);
		int colorG = (int)(_color.g * 255f);
		int colorB = (int)(_color.b * 255f);
		
		
		return string.Format("[{0}{1}{2}]",
		                     System.Convert.ToString(colorR, 16).PadLeft(2, '0'), 
		                     System.Convert.ToString(colorG, 16).PadLeft(2, '0'), 
		                     System.Convert.ToString(colorB, 16).PadLeft(2, '0'));
	}
    
	/// <summary>
	/// Always uses MMO field mode and sets the bare nick name. The grade stays on its own visible
	/// label instead of being merged into the name.
	/// </summary>
	public void SetInfo_Single(Info _info)
	{
		if (GlobalUtil.GetUseFreeCamera() == true)
		{
			mainCam = MainCameraManager.instance.GetMainCamera();
		}
		else
		{
			mainCam = CameraManager.instance.GetMainCamera();
		}

        if (hpBar != null)
        {
            hpBar.ResetHP();
            hpBar.gameObject.SetActive(true);
            hpBar.UseThisUpdatePosition(false);
        }

		SetFieldModeType(true);
		SetName(_info.nick_name);
		SubClass = _info.sub_class;

        if (label_grade)
        {
            string mobClass = string.Format("[[##]{0}] {1}",
                                            CommonMethod.GetLocalText("IDS_Title_MobClass_" + _info.sub_class),
                                            CommonMethod.GetLocalText(_info.tribe_text));

            label_grade.text = mobClass;

            if (_info.sub_class == 1)
            {   // 일반 몹
                label_grade.color = CommonData.color_monster_grade_01;
            }
            else if (_info.sub_class == 2)
            {   // 리더 몹
                label_grade.color = CommonData.color_monster_grade_02;
            }
            else if (_info.sub_class == 3)
            {   // 스페셜 몹
                label_grade.color = CommonData.color_monster_grade_03;
            }
            else if (_info.sub_class == 4)
            {   // MMO all user
                label_grade.color = CommonData.color_monster_grade_04;
            }
            else if (_info.sub_class == 5)
            {
                label_grade.color = CommonData.color_monster_grade_05;
			}
        }
	}
    
	/// <summary>
	/// Shows the name and grade widgets only in MMO mode. In non-MMO mode the name label is
	/// disabled, but SetName still writes its text.
	/// </summary>
	private void SetFieldModeType(bool _isMMO)
	{
		if(label_name != null)
			label_name.enabled = _isMMO;

        if(label_grade != null)
            label_grade.gameObject.SetActive(_isMMO);
	}

    public void SetHp(int hp, int hpMax)
    {
        if (hpBar != null)
            hpBar.SetHp(hp, hpMax);
    }

    public void RecoveryHP(int hp, int hpMax)
    {
        if (hpBar != null)
            hpBar.RecoveryHP(hp, hpMax);
    }

	public void SetName(string _name)
	{
        if (label_name != null)
        {
            label_name.text = _name;
            // Resizes the label widget to fit the new text, including any extra lines from the
            // merged grade.
            label_name.AssumeNaturalSize();
        }
	}

	public string GetName()
	{
		string ret = string.Empty;
        // Returns an empty string when the name label child is missing.
        if(label_name != null)
            ret = label_name.text;

		return ret;
	}

    public int GetSubClass()
    {
        return SubClass;
    }
}
