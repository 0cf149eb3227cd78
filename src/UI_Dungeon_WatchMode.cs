/*
 * Lets the player watch party members through the camera. ActiveWatchMode shows or hides the watch
 * group, sets the world map action buttons to the opposite state, and points the view back at the
 * local player. The left and right buttons step an index through -1 for the local player and 0 to
 * count-1 for party members, wrapping at both ends. SetTarget resolves the index to a player
 * controller, moves whichever camera is in use onto it, and shows that player's nickname.
 */
using UnityEngine;

public class UI_Dungeon_WatchMode : MonoBehaviour
{
    private GameObject obj_watch;

    private UILabel lb_name;

    /// <summary>
    /// The id of the player being watched; 0 when the view is on the local player.
    /// </summary>
    public uint watch_id;

    /// <summary>
    /// -1 stands for the local player; 0 and up are party member indices.
    /// </summary>
    private int curWatchIndex = -1;

    private bool isInit;

    private void Awake()
    {
        if (isInit == false)
        {
            InitObjectLink();
        }

        // Watch mode always starts off, which also re-enables the action buttons and targets the
        // local player.
        ActiveWatchMode(false);
    }

    private void OnDestroy()
    {
        obj_watch = null;
        lb_name = null;
    }

    public void ActiveWatchMode(bool _active)
    {
        if (isInit == false)
        {
            InitObjectLink();
        }

        if (obj_watch != null)
        {
            obj_watch.SetActive(_active);
        }

        // 다른 인터페이스 교체
        UI_WorldMap.instance.ActionButtonActive(!_active);

        curWatchIndex = -1;

        SetTarget(-1);
    }

    private void InitObjectLink()
    {
        Transform temp = transform.Find("Group_Watch");
        if (temp != null)
        {
            obj_watch = temp.gameObject;
        }

        temp = transform.Find("Group_Watch/lb_name");
        if (temp != null)
        {
            lb_name = temp.GetComponent<UILabel>();
        }

        isInit = true;
    }

    private void SetName(string _name)
    {
        if (lb_name != null)
        {
            lb_name.text = _name;
        }
    }

    private void SetTarget(int _index)
    {
        // Stays 0 for the local player, which is why watch_id becomes 0 when returning to self.
        uint target_id = 0;
        WorldMap_PC_Controller controller = null;

        if (_index < 0)
        {
            if (WorldMap_FieldManager.instance != null)
            {
                controller = WorldMap_FieldManager.instance.GetLocalPlayerController();
            }
        }
        else
        {
            if (UI_Party_mmo.instance != null && WorldMap_FieldManager.instance != null)
            {
                target_id = UI_Party_mmo.instance.Find_MemberIndex(_index);
                controller = WorldMap_FieldManager.instance.GetPlayerController(target_id);
            }
        }

        // If no controller is found, the camera, name and watch_id keep their previous values.
        if (controller != null)
        {
            // The free-camera setting decides which camera manager receives the new target.
            if (GlobalUtil.GetUseFreeCamera())
            {
                if (MainCameraManager.instance != null)
                {
                    MainCameraManager.instance.SetCameraChangeAvatar(controller.transform);
                }
            }
            else
            {
                if (CameraManager.instance != null)
                {
                    CameraManager.instance.SetCameraChangeAvatar(controller.transform);
                }
            }
            SetName(controller.nickName);
            watch_id = target_id;
        }
    }

    public void OnClick_Left()
    {
        if (UI_Party_mmo.instance == null)
        {
            return;
        }

        // With 3 members, repeated left presses go -1, 2, 1, 0, -1, because -2 wraps to count-1.
        --curWatchIndex;
        if (curWatchIndex < -1)
        {
            curWatchIndex = UI_Party_mmo.instance.GetPartyMemberCount() - 1;
        }

        SetTarget(curWatchIndex);
    }

    public void OnClick_Right()
    {
        if (UI_Party_mmo.instance == null)
        {
            return;
        }

        ++curWatchIndex;
        // With 3 members, repeated right presses go -1, 0, 1, 2, -1; with no members the index
        // wraps straight back to -1, so the view stays on the local player.
        if (curWatchIndex >= UI_Party_mmo.instance.GetPartyMemberCount())
        {
            curWatchIndex = -1;
        }

        SetTarget(curWatchIndex);
    }
}
