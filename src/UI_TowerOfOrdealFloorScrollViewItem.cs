/*
 * Fills one row of the floor list from a FloorInfo: floor label, progress text, state and lock
 * textures, frame, markers and first-clear reward slot. Awake fetches the child widgets and
 * localized strings that SetScrollItem uses, so it must run first. The sign of IsEnable picks the
 * look: positive is cleared, zero is the available floor, negative is locked. CreateEventOnClicked
 * hands the shown FloorInfo to the manager through the ClickedFloorScollItem event.
 */
using UnityEngine;

public class UI_TowerOfOrdealFloorScrollViewItem : MonoBehaviour
{
    private UI_TowerOfOrdealRewardInfo _reward_info;
    private NGUIContainer ui_container;

    /// <summary>
    /// Names of child objects looked up through the container.
    /// </summary>
    private const string LB_FLOOR = "LabelFloor";
    private const string LB_FLOOR_STATE = "LabelProgressState";
    private const string TT_LOCK = "TextureLock";
    private const string TT_STATE = "TextureState";
    private const string SPT_CURRENT = "SpriteCurrent";
    private const string SPT_RECEIVE = "SpriteReceive";

    private FloorInfo info;

    private string local_floor;
    private string local_clear;
    private string local_Available;
    private string local_UnAvailable;

    /// <summary>
    /// Frame and lock-door textures follow the same rule: NextStage 0 takes 04, a reference_id
    /// divisible by 10 takes 03, every other floor takes 02.
    /// </summary>
    public Texture texture_frame_02;
    public Texture texture_frame_03;
    public Texture texture_frame_04;

    public Texture texture_state_01;
    public Texture texture_state_02;

    public Texture texture_lock_door_01;
    public Texture texture_lock_door_02;
    public Texture texture_lock_door_03;
    public Texture texture_lock_door_04;

    /// <summary>
    /// Channel values from 0 to 255 divided into Unity's 0-1 range; these two are the gradient ends
    /// for unlocked labels.
    /// </summary>
    private Color color_unlock_top = new Color(255f/255f, 255f / 255f, 255f / 255f);
    private Color color_unlock_bottom = new Color(255f/255f, 201f/255f, 107f/255f);

    /// <summary>
    /// Flat color for locked floors and also for the floor label of the available floor.
    /// </summary>
    private Color color_lock = new Color(197.0f/255.0f, 222.0f / 255.0f, 233.0f / 255.0f); 

    void Awake()
    {
        _reward_info = transform.Find("SpriteRewardItem").GetComponent<UI_TowerOfOrdealRewardInfo>();
        ui_container = new NGUIContainer(transform);

        // Requests each widget by name up front, including the row's own texture named after its
        // object; SetScrollItem fetches them again by the same names.
        ui_container.GetNGUI<UITexture>(transform.name);
        ui_container.GetNGUI<UILabel>(LB_FLOOR);
        ui_container.GetNGUI<UILabel>(LB_FLOOR_STATE);
        ui_container.GetNGUI<UITexture>(TT_LOCK);
        ui_container.GetNGUI<UITexture>(TT_STATE);
        ui_container.GetNGUI<UISprite>(SPT_CURRENT);
        ui_container.GetNGUI<UISprite>(SPT_RECEIVE);

        local_floor = CommonMethod.GetLocalText("IDS_Ordeal_Term_Floor");
        local_clear = CommonMethod.GetLocalText("IDS_Ordeal_Term_Cleared");
        local_Available = CommonMethod.GetLocalText("IDS_Quest_Category_Progress");
        local_UnAvailable = CommonMethod.GetLocalText("IDS_Ordeal_Term_Unavailable");
    }

    public void SetScrollItem(FloorInfo info_)
    {
        LogMgr.Log(LogEnum.TowerOfOrdeal, "SetScrollItem info == info_ : " +((info == info_) ? true : false ));

        // Skips all work when the row already shows this FloorInfo, so pooled rows that keep their
        // floor after a rotation are not rebuilt.
        if (info == info_) return;

        info = info_;

        // Every branch below replaces the default text; a locked floor keeps texture_state_01 as
        // its state texture.
        string st_string_ = "error";
        bool is_lock_ = false;
        int enable = info_.IsEnable();
        Texture st_texture = texture_state_01;
        if(enable > 0)
        {
            st_string_ = local_clear;
            st_texture = texture_state_02;
        }
        else if (enable == 0)
        {
            st_string_ = local_Available;
            st_texture = texture_state_01;
        }
        else
        {
            st_string_ = local_UnAvailable;
            is_lock_ = true;
        }

        ui_container.GetNGUI<UISprite>(SPT_RECEIVE).gameObject.SetActive(enable > 0);
        ui_container.GetNGUI<UITexture>(TT_STATE).mainTexture = st_texture;

        // Example with nonzero NextStage: reference_id 3020 gets frame 03, 3021 gets frame 02.
        if(info.table_data.NextStage == 0)
        {
            ui_container.GetNGUI<UITexture>(transform.name).mainTexture = texture_frame_04;
        }else if(info.table_data.reference_id % 10 == 0)
        {
            ui_container.GetNGUI<UITexture>(transform.name).mainTexture = texture_frame_03;
        }else
        {
            ui_container.GetNGUI<UITexture>(transform.name).mainTexture = texture_frame_02;
        }

        // The label is the floor number followed by the localized floor word.
        ui_container.GetNGUI<UILabel>(LB_FLOOR).text = info_.table_data.Floor + local_floor;

        // Only a cleared floor gets the gradient on the floor label; the available and locked
        // floors use flat color_lock.
        if(!is_lock_)
        {
            if(enable == 0)
            {
                ui_container.GetNGUI<UILabel>(LB_FLOOR).applyGradient = false;
                ui_container.GetNGUI<UILabel>(LB_FLOOR).color = color_lock;
            }else
            {
                ui_container.GetNGUI<UILabel>(LB_FLOOR).applyGradient = true;
                ui_container.GetNGUI<UILabel>(LB_FLOOR).gradientTop = color_unlock_top;
                ui_container.GetNGUI<UILabel>(LB_FLOOR).gradientBottom = color_unlock_bottom;
                ui_container.GetNGUI<UILabel>(LB_FLOOR).color = Color.white;
            }            
        }else
        {
            ui_container.GetNGUI<UILabel>(LB_FLOOR).applyGradient = false;
            ui_container.GetNGUI<UILabel>(LB_FLOOR).color = color_lock;
        }
        ui_container.GetNGUI<UILabel>(LB_FLOOR_STATE).text = st_string_;

        // The state label keeps the gradient for cleared and available floors and goes flat only
        // when locked.
        if(!is_lock_)
        {
            ui_container.GetNGUI<UILabel>(LB_FLOOR_STATE).applyGradient = true;
            ui_container.GetNGUI<UILabel>(LB_FLOOR_STATE).gradientTop = color_unlock_top;
            ui_container.GetNGUI<UILabel>(LB_FLOOR_STATE).gradientBottom = color_unlock_bottom;
            ui_container.GetNGUI<UILabel>(LB_FLOOR_STATE).color = Color.white;
        }
        else
        {
            ui_container.GetNGUI<UILabel>(LB_FLOOR_STATE).applyGradient = false;
            ui_container.GetNGUI<UILabel>(LB_FLOOR_STATE).color = color_lock;
        }

        // The lock texture shows only on locked floors.
        ui_container.GetNGUI<UITexture>(TT_LOCK).gameObject.SetActive(is_lock_);

        if (is_lock_)
        {
            if (info.table_data.NextStage == 0)
            {
                ui_container.GetNGUI<UITexture>(TT_LOCK).mainTexture = texture_lock_door_04;
            }
            else if (info.table_data.reference_id % 10 == 0)
            {
                ui_container.GetNGUI<UITexture>(TT_LOCK).mainTexture = texture_lock_door_03;
            }
            else
            {
                ui_container.GetNGUI<UITexture>(TT_LOCK).mainTexture = texture_lock_door_02;
            }
        }

        // The current marker shows only for the available floor; the receive marker set above
        // shows only for cleared ones.
        ui_container.GetNGUI<UISprite>(SPT_CURRENT).gameObject.SetActive(enable == 0);

        if(_reward_info != null)
        {
			// The reward slot gets the floor's clear flag and its first reward's type, id and
			// value.
			_reward_info.SetSlotData(TowerOfOrdealRewardInfoSlot.SCROLL, info_.IsClear(), info_.GetFirstRewardItemType(), info_.GetFirstRewardItemID(),info_.GetFirstRewardItemValue());
        }

		ui_container.GetNGUI<UILabel> ("SpriteReceive/Label").text = CommonMethod.GetLocalText ("IDS_Ordeal_Term_Recieved");
    }

    /// <summary>
    /// Posts ClickedFloorScollItem with this row's FloorInfo; the manager casts it back and makes
    /// it the current floor. Before any SetScrollItem call the param is null, and the manager
    /// ignores it.
    /// </summary>
    public void CreateEventOnClicked()
    {
        EventManager.Event evt_register = EventManager.instance.CreateEventRegister((int)UI_TowerOfOrdealManager.GROUP.MAIN,
            (int)UI_TowerOfOrdealManager.TowerOfOrealEvent.ClickedFloorScollItem, EventManager.eEventDisseminate.None);

        evt_register.event_param.param = info;
    }
}
