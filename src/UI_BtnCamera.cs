/*
 * Cycles the main camera mode on each click and swaps the button's Background sprite to match.
 * Start sets NONE and its icon. Each click advances the mode, passes it to MainCameraManager and
 * then updates the icon.
 */
using UnityEngine;

public class UI_BtnCamera : MonoBehaviour {
    UISprite spt_camera;
    MainCameraModeType curr_mode_;

    void Awake() {
        spt_camera = transform.Find("Background").GetComponent<UISprite>();
    }

    void Start() {
        curr_mode_ = MainCameraModeType.NONE;
        SetBtnIcon(curr_mode_);
    }

    void SetBtnIcon(MainCameraModeType _type) {
        if (spt_camera == null) {
            return;
        }

        // TOP_VIEW shows the same icon as NONE. Any other value leaves the sprite unchanged.
        switch (_type) {
            case MainCameraModeType.NONE: {

                    CommonMethod.SetSprite(spt_camera, "UI/prefab/Lobby_icon/icon_camera_01");
                }
                break;
            case MainCameraModeType.QUARTER_VIEW: {
                    CommonMethod.SetSprite(spt_camera, "UI/prefab/Lobby_icon/icon_camera_02");
                }
                break;
            case MainCameraModeType.BACK_VIEW: {
                    CommonMethod.SetSprite(spt_camera, "UI/prefab/Lobby_icon/icon_camera_03");
                }
                break;
            case MainCameraModeType.TOP_VIEW: {
                    CommonMethod.SetSprite(spt_camera, "UI/prefab/Lobby_icon/icon_camera_01");
                }
                break;
        }
    }


    public void OnClick_ChangeMode() {
        // Advances by the enum's integer value. Past TOP_VIEW it wraps to QUARTER_VIEW rather than
        // back to NONE.
        int count = (int)curr_mode_;
        ++count;
        if (count > (int)MainCameraModeType.TOP_VIEW)
            count = (int)MainCameraModeType.QUARTER_VIEW;

        curr_mode_ = (MainCameraModeType)count;
        MainCameraManager.instance.SetCameraMode(curr_mode_);

        SetBtnIcon(curr_mode_);
    }
}
