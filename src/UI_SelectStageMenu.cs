/*
 * Drives a four-button stage-select menu that moves the player from one single-dungeon mode to
 * another. Awake links the TweenScale group and the four buttons with their labels, then plays the
 * menu closed. Start labels each button and binds it to a SupportManager Goto call, chosen by the
 * current scene. OnClick_StageMenu toggles the menu open and shut, and isSendPacket blocks further
 * moves once a Goto call has returned true.
 */
using UnityEngine;

public class UI_SelectStageMenu : MonoBehaviour 
{
    private bool isInit = false;
    /// <summary>
    /// Starts false to match the CloseMenu played in Awake; only OnClick_StageMenu flips it.
    /// </summary>
    private bool isOpen = false;

    /// <summary>
    /// Assigned only from a Goto call's return value, and only while false. Once any call returns
    /// true, every button ignores clicks for the rest of this component's life; a false result
    /// leaves them usable.
    /// </summary>
    private bool isSendPacket = false;

    private TweenScale scale_menu = null;
    /// <summary>
    /// Indices 0 to 3 map to Btn_Stage_1 to Btn_Stage_4; lb_menus_name uses the same indices.
    /// </summary>
    private UIButton[] btn_menus = new UIButton[4];
    private UILabel[] lb_menus_name = new UILabel[4];

    void Awake()
    {
        if (!isInit)
            InitObjectLink();

        // The reverse play of the scale tween is treated as the closed state.
        CloseMenu();
    }

    // Use this for initialization
    void Start () 
    { 
        InitButton();
    }

    public void OpenMenu()
    {
        if (scale_menu != null)
            scale_menu.PlayForward();
    }

    public void CloseMenu()
    {
        if (scale_menu != null)
            scale_menu.PlayReverse();
    }

    public void InitButton()
    {
        SingleDungeonType sdueltype = SingleDungeonType.NONE;

        // Maps the scene to its single-dungeon mode; any other scene returns with no labels or
        // handlers set.
        switch (GlobalUtil.GetApplicationLoaded_SceneType ())
        {
			case E_SceneType.ADEVENTURE :
				sdueltype = SingleDungeonType.STORY;
				break;
			case E_SceneType.SEALSTONE:
				sdueltype = SingleDungeonType.SEALSTONE;
				break;
			case E_SceneType.PERFORM:
				sdueltype = SingleDungeonType.DAYDUNGEON;
				break;
			case E_SceneType.INFERNO:
				sdueltype = SingleDungeonType.TRIALTOWER;
				break;
			case E_SceneType.MUTU:
				sdueltype = SingleDungeonType.HEROCOMBAT;
				break;
			default :
				return;
        }


        //현재 화면의 버튼은 생성 안함.
        if (sdueltype == SingleDungeonType.STORY)
        {
            // Each branch leaves out the current mode and fills slots 0 to 3 with the other modes
            // in the fixed order Story, WayOfTraning, TowerOfOrdeal, SealedMemory, PVE; in a
            // PERFORM scene, for example, the buttons read Story, TowerOfOrdeal, SealedMemory and
            // PVE.
            SetBtn_WayOfTraning(0);
            SetBtn_TowerOfOrdeal(1);
            SetBtn_SealedMemory(2);
			SetBtn_PVE(3);

        }
        else if (sdueltype == SingleDungeonType.DAYDUNGEON)
        {
            SetBtn_Story(0);
            SetBtn_TowerOfOrdeal(1);
            SetBtn_SealedMemory(2);
			SetBtn_PVE(3);

        }
        else if (sdueltype == SingleDungeonType.TRIALTOWER)
        {
            SetBtn_Story(0);
            SetBtn_WayOfTraning(1);
            SetBtn_SealedMemory(2);
			SetBtn_PVE(3);

        }
        else if (sdueltype == SingleDungeonType.SEALSTONE)
        {
            SetBtn_Story(0);
            SetBtn_WayOfTraning(1);
            SetBtn_TowerOfOrdeal(2);
			SetBtn_PVE(3);

        }
		else if (sdueltype == SingleDungeonType.HEROCOMBAT)
		{
			// HEROCOMBAT is the one branch without PVE; its four slots take the first four modes
			// in order.
			SetBtn_Story(0);
			SetBtn_WayOfTraning(1);
			SetBtn_TowerOfOrdeal(2);
			SetBtn_SealedMemory(3);

		}
    }

    void InitObjectLink()
    {
        Transform objTm = null;


        //Get Link
        objTm = transform.Find("Group_Buttons");
        // A missing child is skipped and leaves its array entry null; the SetBtn methods then skip
        // that index through their label check.
        if (objTm != null)
        {
            scale_menu = objTm.GetComponent<TweenScale>();
            objTm = null;
        }

        objTm = transform.Find("Group_Buttons/Btn_Stage_1");
        if (objTm != null)
        {
            btn_menus[0] = objTm.GetComponent<UIButton>();
            lb_menus_name[0] = objTm.Find("Label").GetComponent<UILabel>();
            objTm = null;
        }

        objTm = transform.Find("Group_Buttons/Btn_Stage_2");
        if (objTm != null)
        {
            btn_menus[1] = objTm.GetComponent<UIButton>();
            lb_menus_name[1] = objTm.Find("Label").GetComponent<UILabel>();
            objTm = null;
        }

        objTm = transform.Find("Group_Buttons/Btn_Stage_3");
        if (objTm != null)
        {
            btn_menus[2] = objTm.GetComponent<UIButton>();
            lb_menus_name[2] = objTm.Find("Label").GetComponent<UILabel>();
            objTm = null;
        }

		objTm = transform.Find("Group_Buttons/Btn_Stage_4");
		if (objTm != null)
		{
			btn_menus[3] = objTm.GetComponent<UIButton>();
			lb_menus_name[3] = objTm.Find("Label").GetComponent<UILabel>();
			objTm = null;
		}
    }

    private void SetBtn_Story(int _btn_index)
    {
        // Indices past the label array are ignored, as is an index whose label was not found.
        if (_btn_index >= lb_menus_name.Length)
            return;

        if (lb_menus_name[_btn_index] == null)
            return;

        lb_menus_name[_btn_index].text = CommonMethod.GetLocalText("IDS_Dungeon_Selet01");

        // onClick.Add appends, so each InitButton call adds another handler; Start calls it once.
        btn_menus[_btn_index].onClick.Add(new EventDelegate(delegate(){
            OnClick_Story();    
        }));
    }

    private void SetBtn_WayOfTraning(int _btn_index)
    {
        if (_btn_index >= lb_menus_name.Length)
            return;

        if (lb_menus_name[_btn_index] == null)
            return;

        lb_menus_name[_btn_index].text = CommonMethod.GetLocalText("IDS_Dungeon_Selet02");

        btn_menus[_btn_index].onClick.Add(new EventDelegate(delegate()
        {
            OnClick_WayOfTraning();
        }));
    }

    private void SetBtn_TowerOfOrdeal(int _btn_index)
    {
        if (_btn_index >= lb_menus_name.Length)
            return;

        if (lb_menus_name[_btn_index] == null)
            return;

        lb_menus_name[_btn_index].text = CommonMethod.GetLocalText("IDS_Dungeon_Selet03");

         btn_menus[_btn_index].onClick.Add(new EventDelegate(delegate()
        {
            OnClick_TowerOfOrdeal();    
        }));
    }
    
     private void SetBtn_SealedMemory(int _btn_index)
    {
        if (_btn_index >= lb_menus_name.Length)
            return;

        if (lb_menus_name[_btn_index] == null)
            return;

        lb_menus_name[_btn_index].text = CommonMethod.GetLocalText("IDS_Dungeon_Selet04");

         btn_menus[_btn_index].onClick.Add(new EventDelegate(delegate()
        {
            OnClick_SealedMemory();    
        }));
    }

	private void SetBtn_PVE(int _btn_index)
	{
		if (_btn_index >= lb_menus_name.Length)
			return;
		
		if (lb_menus_name[_btn_index] == null)
			return;
		
		lb_menus_name[_btn_index].text = CommonMethod.GetLocalText("IDS_Dungeon_Selet05");
		
		btn_menus[_btn_index].onClick.Add(new EventDelegate(delegate()
		                                                    {
			OnClick_PVE();    
		}));
	}

    #region Respond

    void OnClick_Story()
    {
        //본보기.. 리스폰스를 받기 전에 계속 누를 수 없기 위함.
        if (isSendPacket)
            return;

        isSendPacket = SupportManager.instance.GotoStory(true);
    }

    void OnClick_WayOfTraning()
    {
        //본보기.. 리스폰스를 받기 전에 계속 누를 수 없기 위함.
        if (isSendPacket)
            return;

         isSendPacket = SupportManager.instance.GotoWayOfTraning(true);
    }

    void OnClick_TowerOfOrdeal()
    {
        //본보기.. 리스폰스를 받기 전에 계속 누를 수 없기 위함.
        if (isSendPacket)
            return;

        // TowerOfOrdeal and SealedMemory pass 0 as a second argument; Story, WayOfTraning and PVE
        // pass only true.
        isSendPacket = SupportManager.instance.GotoTowerOfOrdeal(true, 0);
    }

    void OnClick_SealedMemory()
    {
        //본보기.. 리스폰스를 받기 전에 계속 누를 수 없기 위함.
        if (isSendPacket)
            return;

         isSendPacket = SupportManager.instance.GotoSealedMemory(true, 0);
    }

	void OnClick_PVE()
	{
		if (isSendPacket)
			return;
		
		isSendPacket = SupportManager.instance.GotoColosseum(true);
	}

    #endregion

    public void OnClick_StageMenu()
    {
        // Each call flips isOpen and plays the tween toward the new state.
        isOpen = !isOpen;

        if (isOpen)
            OpenMenu();
        else
            CloseMenu();
    }
}
