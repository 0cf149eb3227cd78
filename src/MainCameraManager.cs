/*
 * Runs a follow camera rig. Each frame this object is placed on the avatar's position plus chat
 * and riding offsets. Its child Camera_Focus is turned by one-finger drags, or eased toward stored
 * pitch and yaw targets, and the main camera hangs under Camera_Focus/Camera_Pos. The camera's
 * field of view is eased toward a target set by pinches, camera modes or highlight zooms. Awake
 * reads saved angles and FOV limits from GameOption, so GameOption.instance must already exist;
 * nothing moves until avatarT is set, and dragged angles are written back to GameOption so
 * SetCameraTarget can restore them. Alongside the touch loop sit screen shakes, an Animator-driven
 * camera move and a depth-of-field toggle on the scene's post-process profile.
 */
#define ENABLE_LOGS2
using UnityEngine;
using System.Collections;
using RENNOTIA;
using UniversalMobileJoystick;

//==============================================================================
public class MainCameraManager : MonoBehaviour
{
    //==============================================================================
    //스크립트 내 제어할 변수 정의
    //==============================================================================
    private UnityEngine.Rendering.PostProcessing.DepthOfField dof;

    /// <summary>
    /// Assigned in Awake, so the most recently awakened instance is the one other code reaches.
    /// </summary>
    public static MainCameraManager instance;    
    /// <summary>
    /// Followed by SetTargetPosition; while it is null, Update returns before any follow, input or
    /// roll correction.
    /// </summary>
    public Transform avatarT;
    /// <summary>
    /// Once found, it is parented under Camera_Focus/Camera_Pos with zero local position and
    /// rotation, so it inherits the rig's movement and rotation.
    /// </summary>
    public Camera _camera;

    #region COMPONENT
    //==============================================================================
    #endregion

    #region DATA MEMBER
    //==============================================================================
    
    private bool isJoysticTouch = false;
    /// <summary>
    /// True while a touch drag is turning the camera; on such frames zoom input is skipped and the
    /// current angles are saved to GameOption.
    /// </summary>
    private bool isRotate = false;
    /// <summary>
    /// Set by ResetCameraRotate(true) to ease the yaw toward the avatar's yaw; a rotation drag or
    /// SetCameraMode clears it.
    /// </summary>
    private bool isResetRotate = false;

    /// <summary>
    /// Shared scratch value: while dragging it is the pixel length of the last drag step, otherwise
    /// the angular gap between the targets and the current rotation.
    /// </summary>
    private float touch_dis = 0f;

    ///modules
    private UniversalMobileJoystick.UMJ_Joystick _joystick;

    //강제 회전 드래그 연산을 위한
    //조이스틱 드래그한 상태에서 회전하게 추가 요청
    private bool isFirstTouch_Joysic = false;
    /// <summary>
    /// Index, 0 or 1, of the touch whose movement drives rotation.
    /// </summary>
    private int rot_first_touch_index = 0;
    //강제 회전 연산 처리
    private Animator cameraMoveAni = null; //카메라 움직임을 위한 Animatior
    /// <summary>
    /// Raised by CriticalCamera and cleared by EndCriticalCamera, so a new run cannot start until
    /// the clip has been waited out.
    /// </summary>
    private bool isCriticalMove = false;// 크리티컬 일때 카메라 움직임 여부

    /// <summary>
    /// The Camera_Focus child; its Euler x is the camera pitch and its Euler y the yaw, and Update
    /// resets its roll to 0.
    /// </summary>
    private GameObject camera_rot;
    /// <summary>
    /// Written only in SetCameraTarget; GetVehicleMovePos picks which player controller to query
    /// from it.
    /// </summary>
    private E_SceneType curScene_type;

    /// <summary>
    /// Camera distance per mode, indexed by (int)MainCameraModeType and converted to a FOV by
    /// GameOption.GetChangeCameraFOV. Entry 0 is replaced in Awake; a mode value outside 0 to 3
    /// throws IndexOutOfRangeException in SetCameraMode.
    /// </summary>
    private float[] CameraMode_Dis = new float[] { 0f, 50f, 30f, 100f };
    /// <summary>
    /// Pitch in degrees per mode, applied to the Euler x angle; entry 0 becomes max_vertical_angle
    /// (45) in Awake.
    /// </summary>
    private float[] CameraMode_Angle_Y = new float[] { 0f, 22f, 5f, 43f };

    /// <summary>
    /// While true, CameraRotateTouch and CameraZoomTouch return at once and GetChatMovePos shifts
    /// the rig sideways.
    /// </summary>
    public bool isOpenChat { get; set; }
    //==============================================================================
    #endregion
    
    #region CONSTANT
    //==============================================================================
    #endregion

    #region PRIVATE METHOD
    //==============================================================================
    //자동 호출되는 유니티 이벤트 함수, 오브젝트 활성화시 1회 호출
    private void Awake()
    {
        // Every GameOption read in Awake goes straight through GameOption.instance, so it has to
        // be created before this object awakes.
        instance = this;
        // Mode 0 takes its distance from the saved FOV through GetChangeCameraDis, so it follows
        // the player's setting rather than a fixed number.
        CameraMode_Dis[0] = GameOption.instance.GetChangeCameraDis(GameOption.instance.GetCameraFOV());
        CameraMode_Angle_Y[0] = max_vertical_angle;
        //PlayerOption 로드 시점에 min, max fov을 변경 할 수 없다. //
        _minFOV = GameOption.instance.minFOV;
        _maxFOV = GameOption.instance.maxFOV;

        // The saved pitch and yaw also become the rotation targets, so the idle easing in
        // CameraRotateTouch does not pull away from the restored rotation on the first frames.
        angle_horizontal = GameOption.instance.camera_angle_x;
        angle_vertical = GameOption.instance.camera_angle_y;
        // The rig expects a child named Camera_Focus, with a Camera_Pos child under it where the
        // camera is attached.
        camera_rot = transform.Find("Camera_Focus").gameObject;

        if (camera_rot != null)
			camera_rot.transform.rotation = Quaternion.Euler(GameOption.instance.camera_angle_x, GameOption.instance.camera_angle_y, 0);

        // Depth of field is looked up once here; if the volume object is not found or its profile
        // is null, dof stays null and the depth-of-field methods do nothing.
        GameObject obj = GameObject.Find("Post-process Volume");
        if (obj != null)
        {
            UnityEngine.Rendering.PostProcessing.PostProcessProfile _profile = obj.GetComponent<UnityEngine.Rendering.PostProcessing.PostProcessVolume>().profile;
            if (_profile != null)
            {
                dof = _profile.GetSetting<UnityEngine.Rendering.PostProcessing.DepthOfField>();
            }
        }
    }

    //자동 호출되는 유니티 이벤트 함수, Update()가 첫 실행 되기 직전에, 딱 1회만 호출됨.
    //Awake()와는 다르게 Start()는 오브젝트가 활성화 상태여야 한번만 호출된다.
    private void Start()
    {
        // The joystick is looked up first so Update can read its touch state; only the world-map
        // branch adds the Animator that CriticalCamera needs.
        InitJoystic();
        if (GlobalUtil.GetCheckWorldmap())
        {
            CreateCriticalMove();
            if (GameOption.instance != null)
            {
                _baseFOV = GameOption.instance.GetCameraFOV();
            }
            // On the world map the camera is always Camera.main; other scenes go through
            // InitCamera's name lookups.
            _camera = Camera.main;
            if (_camera != null)
            {
                GameObject obj = camera_rot.transform.Find("Camera_Pos").gameObject;
                if (obj != null)
                {
                    _camera.transform.parent = obj.transform;
                    _camera.transform.localPosition = Vector3.zero;
                    _camera.transform.localRotation = Quaternion.identity;
                }
            }

            // vtarget and _preFov start equal to the base FOV, so the zoom easing holds still
            // until input or SetCameraView changes the target.
            _camera.fieldOfView = _baseFOV;
            vtarget = _camera.fieldOfView;
            _preFov = _baseFOV;
        }
        else
            InitCamera();
    }

    //자동 호출되는 유니티 이벤트 함수
    private void Update()
    {
        if (avatarT == null)
            return;

        // Position follow runs every frame, even while a support mode blocks touch input.
        SetTargetPosition();

        // While SupportManager reports support, touch rotation, the zoom easing and the yaw reset
        // are all skipped.
        if (!SupportManager.instance.IsSupport())
        {
            // Read once per frame; CameraRotateTouch and CameraZoomTouch branch on this cached
            // value.
            isJoysticTouch = _joystick.TouchDown;
            CameraRotateTouch();

            // Zoom, including the per-frame FOV easing toward vtarget, runs only on frames without
            // an active rotation drag.
            if (isRotate == false)
            {
                CameraZoomTouch();
            }

            if (isRotate)
            {
                if (isResetRotate)
                    ResetCameraRotate(false);

                // Saving on every rotating frame lets SetCameraTarget restore these angles later.
                GameOption.instance.camera_angle_x = camera_rot.transform.rotation.eulerAngles.x;
                GameOption.instance.camera_angle_y = camera_rot.transform.rotation.eulerAngles.y;
            }
            else
            {
                if (isResetRotate)
                {
                    // Within 0.1 degree of the avatar's yaw the camera snaps to it; otherwise it
                    // moves reset_rotate_power * deltaTime of the way, e.g. 3.5 * 0.016 = 0.056
                    // per frame at 60 fps. isResetRotate is not cleared here, so the yaw keeps
                    // tracking the avatar as it turns.
                    if (camera_rot.transform.rotation.eulerAngles.y - avatarT.transform.rotation.eulerAngles.y < 0.1
                        && camera_rot.transform.rotation.eulerAngles.y - avatarT.transform.rotation.eulerAngles.y > -0.1)
                    {
                        camera_rot.transform.rotation = Quaternion.Euler(new Vector3(camera_rot.transform.rotation.eulerAngles.x, avatarT.transform.rotation.eulerAngles.y, 0));
                    }
                    else
                        camera_rot.transform.rotation = Quaternion.Lerp(camera_rot.transform.rotation, Quaternion.Euler(camera_rot.transform.rotation.eulerAngles.x, avatarT.transform.rotation.eulerAngles.y, camera_rot.transform.rotation.eulerAngles.z), reset_rotate_power * Time.deltaTime);

                    // The targets are moved to where the reset left the camera, so the idle easing
                    // in CameraRotateTouch does not pull it back on the next frame.
                    angle_horizontal = camera_rot.transform.rotation.eulerAngles.x;
                    angle_vertical = camera_rot.transform.rotation.eulerAngles.y;
                    GameOption.instance.camera_angle_x = camera_rot.transform.rotation.eulerAngles.x;
                    GameOption.instance.camera_angle_y = camera_rot.transform.rotation.eulerAngles.y;
                }
            }
        }
        
        // Clears any roll left by the Lerp steps or the reset, keeping only pitch and yaw.
        if (camera_rot.transform.rotation.eulerAngles.z != 0)
            camera_rot.transform.rotation = Quaternion.Euler(camera_rot.transform.rotation.eulerAngles.x, camera_rot.transform.rotation.eulerAngles.y, 0);
    }
    #endregion

    #region PUBLIC METHOD
    //==============================================================================
    //==============================================================================
    void InitJoystic()
    {
        // Tries the in-game UI path first, then a root-level _UMJmanager; if neither exists,
        // _joystick stays null and CameraRotateTouch retries each frame.
        GameObject joystickStatic = GameObject.Find("InGameManager(Clone)/UI_InGame/_UMJmanager/UMJStatic");
        if (joystickStatic != null)
        {
            _joystick = joystickStatic.GetComponent<UMJ_Joystick>();
        }
        else
        {
            joystickStatic = GameObject.Find("_UMJmanager/UMJStatic");
            if (joystickStatic != null)
            {
                _joystick = joystickStatic.GetComponent<UMJ_Joystick>();
            }
        }
    }
    //어드민 툴 실행시 매니져가 없음
    //-> 에디터상에서 카메라 컴포넌트를 찾아 올 수 있도록 예외처리
    private void InitCamera()
    {
        // Outside the world map, a camera named Main Camera is preferred, then Main Camera Test,
        // then Camera.main.
        if (GlobalUtil.GetCheckWorldmap())
        {
            _camera = Camera.main;
        }
        else
        {
            GameObject obj = GameObject.Find("Main Camera");
            if (obj != null)
            {
                _camera = obj.GetComponent<Camera>();
            }
            else
            {
                obj = GameObject.Find("Main Camera Test");
                if (obj != null) _camera = obj.GetComponent<Camera>();
                else _camera = Camera.main;
            }
        }

        if (_camera != null)
        {
            // Reparenting under Camera_Pos makes the camera move and turn with camera_rot.
            GameObject tempobj = camera_rot.transform.Find("Camera_Pos").gameObject;
            if (tempobj != null)
            {
                _camera.transform.parent = tempobj.transform;
                _camera.transform.localPosition = Vector3.zero;
                _camera.transform.localRotation = Quaternion.identity;
            }
        }

        // Disables whichever of CameraManager or Camera_Test is on the camera; Camera_Test is
        // checked only when CameraManager is absent.
        CameraManager camManager = _camera.GetComponent<CameraManager>();
        if (camManager != null) camManager.enabled = false;
        else
        {
            Camera_Test camTest = _camera.GetComponent<Camera_Test>();
            if (camTest != null) camTest.enabled = false;
        }

        // The FOV state is reset to the saved option, or to the 35 default when GameOption is
        // absent.
        if (GameOption.instance != null)
        {
            _baseFOV = GameOption.instance.GetCameraFOV();
        }
        _camera.fieldOfView = _baseFOV;
        vtarget = _camera.fieldOfView;
        _preFov = _baseFOV;
    }

    /// <summary>
    /// Resolves and attaches the camera on first use, with the same world-map split as Start and
    /// SetCameraTarget.
    /// </summary>
    public Camera GetMainCamera()
	{
        if(_camera == null)
        {
            if (GlobalUtil.GetCheckWorldmap())
            {
                _camera = Camera.main;
                if (_camera != null)
                {
                    GameObject obj = camera_rot.transform.Find("Camera_Pos").gameObject;
                    if (obj != null)
                    {
                        _camera.transform.parent = obj.transform;
                        _camera.transform.localPosition = Vector3.zero;
                        _camera.transform.localRotation = Quaternion.identity;
                    }
                }
            }
            else
                InitCamera();
        }
        return _camera;
    }

    /// <summary>
    /// Only swaps the follow target; unlike SetCameraTarget it keeps the current camera, angles,
    /// FOV state and scene type.
    /// </summary>
    public void SetCameraChangeAvatar(Transform target)
    {
        avatarT = target;
    }

    /// <summary>
    /// Sets only the zoom target; the FOV moves toward it through the easing at the end of
    /// CameraZoomTouch, so it takes effect only on frames where Update reaches that call.
    /// </summary>
    public void SetCameraView(float _FOV)
    {
        vtarget = _FOV;
    }

    public void SetTargetPosition ()
    {
        // Needs avatarT set; Update checks that before calling.
        Vector3 res_pos = avatarT.position;

        res_pos += GetChatMovePos();//채팅창
        res_pos += GetVehicleMovePos();//이동 모드

        // The lerp factor Time.deltaTime * 1000 is clamped to 1 by Vector3.Lerp, so at 60 fps
        // (about 16.7) the rig snaps onto the target; it trails only at frame times under 1 ms.
        transform.position = Vector3.Lerp(transform.position, res_pos, Time.deltaTime * 1000.0f);
    }

    #region Dir To World
    /// <summary>
    /// Uses this root object's rotation, not that of the rotating Camera_Focus child.
    /// </summary>
    public Vector3 GetCameraTransformDirection(Vector3 _dir)
    {
        return transform.TransformDirection(_dir);
    }
    #endregion

    public void SetCameraTarget(Transform target)
    {
        //statNPC, movingNPC, player 돌아가면서 타겟 설정
        //이팩트 연출에서 불려옴
        //카메라 무빙이 아닌 그냥 FOV 값을 가지고 있음.

        if (target == null)
        {
            // A null target is rejected with a logged error and changes no state.
            LogMgr.LogError(LogEnum.Default, "Camera Target is Null!!!!!!!!!");
            return;
        }

        // The scene type is captured here and nowhere else, and it decides which player controller
        // GetVehicleMovePos queries.
        curScene_type = GlobalUtil.GetApplicationLoaded_SceneType(null);

        avatarT = target;

        // First-time attach; unlike Start's world-map path, this one also disables CameraManager
        // or Camera_Test on the camera.
        if (_camera == null)
        {
            if (GlobalUtil.GetCheckWorldmap())
            {
                _camera = Camera.main;
                CameraManager camManager = _camera.GetComponent<CameraManager>();
                if (camManager != null) camManager.enabled = false;
                else
                {
                    Camera_Test camTest = _camera.GetComponent<Camera_Test>();
                    if (camTest != null) camTest.enabled = false;
                }

                if (_camera != null)
                {
                    GameObject obj = camera_rot.transform.Find("Camera_Pos").gameObject;
                    if (obj != null)
                    {
                        _camera.transform.parent = obj.transform;
                        _camera.transform.localPosition = Vector3.zero;
                        _camera.transform.localRotation = Quaternion.identity;
                    }
                }
            }
            else
                InitCamera();
        }

        if (_camera != null)
        {
            //튜토리얼 시작시 탑뷰로
            if (TutorialManager.instance != null && TutorialManager.instance.IsTutorial() == true)
            {
                SetCameraMode(MainCameraModeType.TOP_VIEW, 0);
            }
            GameObject obj = camera_rot.transform.Find("Camera_Pos").gameObject;
            if (obj != null)
            {
                _camera.transform.parent = obj.transform;
                _camera.transform.localPosition = Vector3.zero;
                _camera.transform.localRotation = Quaternion.identity;
            }

            // Restores the angles saved in GameOption right away; targets set by SetCameraMode
            // above are kept, so later idle frames ease from here toward them.
            camera_rot.transform.rotation = Quaternion.Euler(GameOption.instance.camera_angle_x, GameOption.instance.camera_angle_y, 0);

            // The FOV state is reset from GameOption only on the world map.
            if (GlobalUtil.GetCheckWorldmap())
            {
                if (GameOption.instance != null)
                {
                    _baseFOV = GameOption.instance.GetCameraFOV();
                }

                _camera.fieldOfView = _baseFOV;
                vtarget = _camera.fieldOfView;
                _preFov = _baseFOV;
            }
        }
    }
    
    /// <summary>
    /// Passing true starts easing the yaw toward the avatar in Update; a rotation drag or
    /// SetCameraMode turns it off again.
    /// </summary>
    public void ResetCameraRotate(bool _isEnabled)
    {
        isResetRotate = _isEnabled;
    }

    #region SET CAMERA
    //==============================================================================
    private int min_vertical_angle = 5;
    /// <summary>
    /// Together with min_vertical_angle above, these bound the drag pitch target in
    /// SetCameraDestAngle; mode pitches from CameraMode_Angle_Y are not clamped by them.
    /// </summary>
    private int max_vertical_angle = 45;

    /// <summary>
    /// Per-second rate for the yaw reset in Update.
    /// </summary>
    private float reset_rotate_power = 3.5f;
    /// <summary>
    /// Turns drag pixels times frame time into degrees in SetCameraDestAngle.
    /// </summary>
    private float accel_rotate_power = 5.0f;
    /// <summary>
    /// Times deltaTime, this is the drag's SetCameraRotate fraction: 100 * 0.016 = 1.6, which Lerp
    /// clamps to 1, so a drag applies in the same frame.
    /// </summary>
    private float smooth_follow_rotate_speed = 100.0f;

    ///set value
    private Vector2 preTouch = new Vector2();

    /// <summary>
    /// A normalized drag direction; the distance travelled is passed to SetCameraDestAngle
    /// separately.
    /// </summary>
    private Vector2 rotateDir = new Vector2();

    /// <summary>
    /// Target pitch in degrees, applied to Euler x by SetCameraRotate.
    /// </summary>
    private float angle_horizontal;
    /// <summary>
    /// Target yaw in degrees, applied to Euler y through LerpAngle, so -10 and 350 reach the same
    /// heading.
    /// </summary>
    private float angle_vertical;

    //==============================================================================
    public void SetCameraDestAngle(float _dir_horizontal, float _dir_vertical, float _time, float _dis)
    {
        //Y
        angle_vertical = camera_rot.transform.rotation.eulerAngles.y + (accel_rotate_power * _time * _dir_horizontal * _dis);
        // The yaw target moves by accel_rotate_power * time * direction * distance: a 20 px step
        // right at dt 0.016 gives 5 * 0.016 * 1 * 20 = 1.6 degrees. Values above 180 are folded to
        // -180..180.
        if (angle_vertical > 180)
            angle_vertical -= 360;

        //X
        angle_horizontal = camera_rot.transform.rotation.eulerAngles.x + (accel_rotate_power * _time * _dir_vertical * _dis);
        // Pitch is folded the same way before clamping, so a current x of 350 becomes -10 and
        // clamps to 5 instead of 45.
        if (angle_horizontal > 180)
            angle_horizontal -= 360;

        if (angle_horizontal < min_vertical_angle)
            angle_horizontal = min_vertical_angle;

        if (angle_horizontal > max_vertical_angle)
            angle_horizontal = max_vertical_angle;
    }

    //==============================================================================
    public void SetCameraRotate(float _speed)
    {
        // _speed is a Lerp fraction that Mathf.Lerp and LerpAngle clamp to 1, so rates such as 100
        // * deltaTime snap the camera onto the targets.
        if (camera_rot == null)
            return;

        // Yaw uses Mathf.LerpAngle so it takes the short way around, even toward a folded
        // target such as -10.
        camera_rot.transform.rotation = Quaternion.Euler(Mathf.Lerp(camera_rot.transform.rotation.eulerAngles.x, angle_horizontal, _speed), Mathf.LerpAngle(camera_rot.transform.rotation.eulerAngles.y, angle_vertical, _speed), 0);
    }

    //각도 받아오기
    public float GetAngleY()
    {
        // Raw Euler yaw in 0..360, unlike the folded angle_vertical.
        return camera_rot.transform.rotation.eulerAngles.y;
    }

    //==============================================================================
    public void SetCameraMode(MainCameraModeType _mode)
    {
        // Keeps the current yaw and changes only FOV and pitch.
        SetCameraMode(_mode, camera_rot.transform.rotation.eulerAngles.y);
    }

    public void SetCameraMode(MainCameraModeType _mode, float _angle_vertical)
    {
        if (isResetRotate)
            ResetCameraRotate(false);

        // The converted FOV becomes the zoom target and is also handed to GameOption.
        float _fov = GameOption.instance.GetChangeCameraFOV(CameraMode_Dis[(int)_mode]);
        SetCameraView(_fov);
        if (GameOption.instance != null)
        {
            GameOption.instance.SetCameraFOV(_fov); // 옵션 저장 없이 스토어만 변경
        }

        // Pitch comes from the mode table without the drag clamp; yaw is folded to -180..180 to
        // match the drag targets.
        angle_horizontal = CameraMode_Angle_Y[(int)_mode];
        angle_vertical = _angle_vertical;
        if (angle_vertical > 180)
            angle_vertical -= 360;
        
        // One immediate step at 100 * deltaTime (1.6 at 60 fps, a snap after clamping); any
        // remaining gap is closed by the idle easing in CameraRotateTouch.
        SetCameraRotate(100 * Time.deltaTime);
    }

    //==============================================================================
    #endregion

    #region ROTATE
    //==============================================================================
    public void JoysticReset()
    {
        //리셋할때 폰을 누른 상태라면 폰의 주소가 null이기 때문에 터지므로
        UMJ_Joystick tJoy = _joystick;
        if (tJoy != null)
        {
            tJoy.ResetJoystickPosition();
        }
    }

    //==============================================================================
    private void CameraRotateTouch()
    {
        // An open chat blocks rotation input and also the idle easing at the end of this method.
        if (isOpenChat == true)
            return;

        //강제로 조이스틱 초기화
        if (_joystick == null)
        {
            // Until the joystick UI exists, no rotation happens.
            InitJoystic();
            if (_joystick == null)
                return;
        }

        // A rotation still active from the previous frame cancels a pending yaw reset.
        if (isRotate == true && isResetRotate == true)
            ResetCameraRotate(false);

        // Lifting all fingers ends a rotation even when no Ended phase was seen.
        if (Input.touchCount == 0 && isRotate == true)
            isRotate = false;

        if (Input.touchCount == 1)
        {
            //조이스틱을 조작중인 디지스틱에서는 터치 비해오
            if (isJoysticTouch == true && isRotate == true)
            {
                // With one finger and the stick held, that finger is the stick, so rotation stops
                // and its tracking is cleared.
                isRotate = false;
                isFirstTouch_Joysic = false;
                preTouch.x = 0;
                preTouch.y = 0;
				rot_first_touch_index = 0;
            }

            if (Input.GetTouch(0).phase.Equals(TouchPhase.Began))
            {
                // A touch landing on UI (UICamera.Raycast) never starts rotation; one landing
                // while the stick is held is only noted in isFirstTouch_Joysic, so a second finger
                // can rotate later.
                if (UICamera.Raycast(Input.GetTouch(0).position))
                {
                    isRotate = false;
                }
                else
                {
                    //일반 회전일때 
                    if (isJoysticTouch == true)
                    {
                        isRotate = false;
                        isFirstTouch_Joysic = true;
                    }
                    else
                    {
						isRotate = true;
                        isFirstTouch_Joysic = false;
						preTouch.x = Input.GetTouch(0).position.x;
						preTouch.y = Input.GetTouch(0).position.y;
						rot_first_touch_index = 0;
					}
                }
            }
        }
        else if (Input.touchCount > 1)
        {
            // With two or more fingers, each finger's Began frame is checked separately; while the
            // stick is held, a new finger 0 off the UI starts rotation tracked by finger 0.
            if (Input.GetTouch(0).phase.Equals(TouchPhase.Began))
            {
                //# 스틱 터치중
                if (isJoysticTouch == true)
                {
                    if (UICamera.Raycast(Input.GetTouch(0).position))
                    {
                        isRotate = false;
                    }
                    else
                    {
                        //일반 회전일때 
                        if (isFirstTouch_Joysic == true)
                        {
                            preTouch.x = Input.GetTouch(0).position.x;
                            preTouch.y = Input.GetTouch(0).position.y;
							rot_first_touch_index = 0;
							isRotate = true;
                        }
                        else
                        {
                            preTouch.x = Input.GetTouch(0).position.x;
                            preTouch.y = Input.GetTouch(0).position.y;
							rot_first_touch_index = 0;
							isRotate = true;
                        }
                    }
                }
                //# 줌 터치 중
                else
                {
                    // Without the stick, rotation starts only when the other finger is on UI; two
                    // free fingers stop rotation and are left to the pinch zoom.
                    if (UICamera.Raycast(Input.GetTouch(0).position))
                    {
                        isRotate = false;
                    }
                    else if(UICamera.Raycast(Input.GetTouch(1).position))
                    {
                        preTouch.x = Input.GetTouch(0).position.x;
                        preTouch.y = Input.GetTouch(0).position.y;
                        rot_first_touch_index = 0;
                        isRotate = true;
                    }
                    else
                    {
                        isRotate = false;
                    }
                }
            }

            // Finger 1 landing mirrors the finger 0 case; with the stick held it is tracked itself
            // only when the earlier touch was noted as the stick, otherwise finger 0 is tracked.
            if (Input.GetTouch(1).phase.Equals(TouchPhase.Began))
            {
                //# 스틱 터치중
                if (isJoysticTouch == true)
                {
                    if (UICamera.Raycast(Input.GetTouch(1).position))
                    {
                        isRotate = false;
                    }
                    else
                    {
                        //일반 회전일때 
                        if (isFirstTouch_Joysic == true)
                        {
                            preTouch.x = Input.GetTouch(1).position.x;
                            preTouch.y = Input.GetTouch(1).position.y;
                            rot_first_touch_index = 1;
                            isRotate = true;
                        }
                        else
                        {
                            preTouch.x = Input.GetTouch(0).position.x;
                            preTouch.y = Input.GetTouch(0).position.y;
                            rot_first_touch_index = 0;
                            isRotate = true;
                        }
                    }
                }
                //# 줌 터치 중
                else
                {
                    if (UICamera.Raycast(Input.GetTouch(1).position))
                    {
                        isRotate = false;
                    }
                    else if (UICamera.Raycast(Input.GetTouch(0).position))
                    {
                        preTouch.x = Input.GetTouch(1).position.x;
                        preTouch.y = Input.GetTouch(1).position.y;
                        rot_first_touch_index = 1;
                        isRotate = true;
                    }
                    else
                    {
                        isRotate = false;
                    }
                }
            }
        }

        // Each Moved frame of the tracked finger turns the camera by the drag since preTouch, then
        // makes that position the new reference, so only movement since the last frame counts.
        if (Input.touchCount > 0 && isRotate == true)
        {
            if (Input.GetTouch(rot_first_touch_index).phase.Equals(TouchPhase.Moved))
            {
                touch_dis = Vector2.Distance(Input.GetTouch(rot_first_touch_index).position, preTouch);
                rotateDir = Input.GetTouch(rot_first_touch_index).position - preTouch;
                rotateDir = rotateDir.normalized;


                // The vertical component is negated: dragging up (positive screen y) lowers the
                // pitch target.
                SetCameraDestAngle(rotateDir.x, -1.0f * rotateDir.y, Time.deltaTime, touch_dis);
                SetCameraRotate(smooth_follow_rotate_speed * Time.deltaTime);

                preTouch.x = Input.GetTouch(rot_first_touch_index).position.x;
                preTouch.y = Input.GetTouch(rot_first_touch_index).position.y;
            }
        }

        // Ending the only touch clears all rotation tracking.
        if (Input.touchCount == 1)
        {
            if (Input.GetTouch(0).phase.Equals(TouchPhase.Ended))
            {
                rotateDir = Vector2.zero;
                preTouch = Vector2.zero;

                isFirstTouch_Joysic = false;
                rot_first_touch_index = 0;
                isRotate = false;
            }
        }
        else if (Input.touchCount > 1)
        {
            // With two fingers, if the stick is held, lifting either finger ends rotation and the
            // remaining finger is taken as the stick; otherwise tracking falls back to index 0 and
            // isRotate is left as it was.
            if (Input.GetTouch(0).phase.Equals(TouchPhase.Ended))
            {
                if (isJoysticTouch == true)
                {
                    rotateDir = Vector2.zero;
                    preTouch = Vector2.zero;

                    isFirstTouch_Joysic = true;
                    isRotate = false;
                    rot_first_touch_index = 0;
                }
                else
                {
                    isFirstTouch_Joysic = false;
                    rot_first_touch_index = 0;
                }
            }

            if (Input.GetTouch(1).phase.Equals(TouchPhase.Ended))
            {
                if (isJoysticTouch == true)
                {
                    rotateDir = Vector2.zero;
                    preTouch = Vector2.zero;

                    isFirstTouch_Joysic = true;
                    isRotate = false;
                    rot_first_touch_index = 0;
                }
                else
                {
                    isFirstTouch_Joysic = false;
                    rot_first_touch_index = 0;
                }
            }
        }

        // When not dragging, the camera eases toward the stored targets; both current angles are
        // folded to -180..180 before the comparison.
        if (isRotate == false)
        {
            touch_dis = Vector2.Distance(new Vector2(angle_horizontal, angle_vertical),
                new Vector2(camera_rot.transform.rotation.eulerAngles.x > 180 ? camera_rot.transform.rotation.eulerAngles.x - 360 : camera_rot.transform.rotation.eulerAngles.x,
                    camera_rot.transform.rotation.eulerAngles.y > 180 ? camera_rot.transform.rotation.eulerAngles.y - 360 : camera_rot.transform.rotation.eulerAngles.y));

            // Above 0.05 the gap closes at 50 * deltaTime per frame (0.8 at 60 fps); between 0.01
            // and 0.05 the targets are applied exactly; at 0.01 or less nothing is written.
            if (touch_dis > 0.05f)
            {
                SetCameraRotate(50 * Time.deltaTime);
            }
            else if (touch_dis > 0.01f && touch_dis <= 0.05f)
            {
                rotateDir = Vector2.zero;
                camera_rot.transform.rotation = Quaternion.Euler(new Vector3(angle_horizontal, angle_vertical, 0));
            }
        }        
    }
    //==============================================================================
    #endregion

    #region ZOOM
    //since there is only 2 finger limit while using two finger zoom action
    private Vector3[] FirstTouch = new Vector3[2];
    /// <summary>
    /// The largest per-step finger travel seen during a pinch, reset to 0 when each finger lifts.
    /// </summary>
    private float[] FirstDis = new float[2];
    //half of current pinch distance
    private float initTouchDist;
    /// <summary>
    /// The FOV that CameraZoomTouch eases toward each time it runs; pinches, SetCameraView,
    /// SetCameraMode and HighlightZoomSingle write it.
    /// </summary>
    private float vtarget;
    //default camera velocity of zoom action
    private float _timeSpeed = 5.0f;
    //zoom limit value
    private float _minFOV = 18;
    /// <summary>
    /// These defaults are replaced from GameOption in Awake.
    /// </summary>
    private float _maxFOV = 60;

    /// <summary>
    /// Fallback base FOV when GameOption is absent.
    /// </summary>
    private float _baseFOV = 35.0f;

    /// <summary>
    /// The FOV that HighlightZoomSingle(false) returns to.
    /// </summary>
    private float _preFov;//하이라이트 기존 카메라각도를 저장.

    private void CameraZoomTouch()
    {
        if (isOpenChat == true)
            return;

        // After input handling, each call moves the FOV by Time.deltaTime * _timeSpeed of the gap
        // to vtarget, then clamps it to the limits; e.g. 40 toward 35 at speed 10 and 0.016 s
        // gives 39.2.
        if (_joystick == null)
            return;

        // Pinch input is ignored while the stick is held, but the easing at the end still runs.
        if (isJoysticTouch == false)
        { 
            //멀티 터치 체크
            if (Input.touchCount > 1)
            {
                //현재 손가락 2개로 선택한 지점 사이 거리를 구한다
                float FirstTouchDist = Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);

                // When the second finger lands, both start positions and the starting separation
                // are recorded; later steps compare against this separation.
                if (Input.GetTouch(1).phase.Equals(TouchPhase.Began))
                {
                    //처음 두 손가락이 체크된 시점의 좌표 값 저장
                    FirstTouch[0] = Input.GetTouch(0).position;
                    FirstTouch[1] = Input.GetTouch(1).position;
                    //처음 선택한 좌표 사이의 거리
                    initTouchDist = FirstTouchDist;
                }

                //처음 선택한 좌표와 현재 손가락을 뗀 좌표 사이의 거리 
                float FirstDist1 = Vector2.Distance((Vector2)FirstTouch[0], Input.GetTouch(0).position);
                float FirstDist2 = Vector2.Distance((Vector2)FirstTouch[1], Input.GetTouch(1).position);

                //손가락 낀 상태에서 조금 움직 일때
                if ((FirstDist1 > 10 && Input.GetTouch(0).phase.Equals(TouchPhase.Moved)) || 
                    (FirstDist2 > 10 && Input.GetTouch(1).phase.Equals(TouchPhase.Moved)))
                {
                    // A step counts once either finger has moved more than 10 px since the last
                    // recorded positions. Each step sets the target 5 degrees from the current
                    // FOV: spreading beyond the starting separation zooms in (40 to 35), closing
                    // zooms out, and nothing changes once the FOV is past the limit. _timeSpeed
                    // stays 10 until HighlightZoomSingle sets 5.
                    _timeSpeed = 10.0f;

                    if (FirstTouchDist > initTouchDist)
                    {
                        if (_camera.fieldOfView > _minFOV)
                            vtarget = _camera.fieldOfView - 5.0f;
                    }
                    else if (FirstTouchDist < initTouchDist)
                    {
                        if (_camera.fieldOfView < _maxFOV)
                            vtarget = _camera.fieldOfView + 5.0f;
                    }

                    if (vtarget > _maxFOV)
                        vtarget = _maxFOV;
                    else if (vtarget < _minFOV)
                        vtarget = _minFOV;

                    // The positions are re-recorded so the 10 px threshold applies per step, while
                    // initTouchDist stays at the landing separation.
                    FirstTouch[0] = Input.GetTouch(0).position;
                    FirstTouch[1] = Input.GetTouch(1).position;

                    if (FirstDis[0] < FirstDist1)
                        FirstDis[0] = FirstDist1;
                    if (FirstDis[1] < FirstDist2)
                        FirstDis[1] = FirstDist2;
                }

                //손을 땔때 리셋
                if (Input.GetTouch(1).phase.Equals(TouchPhase.Ended))
                {
                    FirstDis[1] = 0;

                    if (GameOption.instance != null)
                    {
                        // When the second finger lifts, the current FOV, possibly still easing, is
                        // saved to GameOption.
                        GameOption.instance.SetCameraFOV(_camera.fieldOfView);
                    }
                }
            }

            //터치중 시도 잘못되었을 때 리셋
            if (Input.touchCount > 0)
            {
                if (Input.GetTouch(0).phase.Equals(TouchPhase.Ended))
                {
                    FirstDis[0] = 0;
                }
            }
        }
       
        //적용
        _camera.fieldOfView = Mathf.Lerp(_camera.fieldOfView, vtarget, Time.deltaTime * _timeSpeed);

        //예외처리
        if (_camera.fieldOfView > _maxFOV)
            _camera.fieldOfView = _maxFOV;
        else if (_camera.fieldOfView < _minFOV)
            _camera.fieldOfView = _minFOV;
    }
    //==============================================================================
    #endregion

    enum ControllFirstTouch
    {
        NONE,
        ROTATE,
        JOYSTIC,
        ZOOM,
    }

    #region  MoveCamera(채팅창 카메라 이동)
    //채탕창이 오픈되고 있는 여부
    public void SetChatMovePos(bool _isOpend)
    {
        // Only flips the flag; the sideways shift and the input blocking follow from it on the
        // next Update.
        isOpenChat = _isOpend;
    }

    //채팅창 상황 체크
    public Vector3 GetChatMovePos()
    {
        if (isOpenChat == true)
        {
            float dis = GameOption.instance.GetChangeCameraDis(GameOption.instance.GetCameraFOV()) * 0.01f;
            //Dis 값이 음수로 크면 이미지가 좌측 이동, 양수로 크면 우측 이동.
            //Dis의 0.5보다 2배 이상인 이유는 일반적인 카메라 각에서 플레이어를 중심축으로 두었을때 채팅창 영역의 반만큼 이동 시 
            //플레이어가 왼쪽 화면 끝에 나오는 경우가 있기 때문에 1.5정도가 적당하다.

            float distanceVar = -1 * (dis * 2 + 0.5f);
            // With a converted distance of 50 (dis 0.5), the shift is -(0.5 * 2 + 0.5) = -1.5
            // units along world x.
            return new Vector3(distanceVar, 0f, 0f);
        }

        return Vector3.zero;
    }

    //이동 모드 체크
    public Vector3 GetVehicleMovePos()
    {
        // Riding lifts the follow point by 0.5 only for the four listed vehicle groups; other
        // groups give a zero lift, and an unmounted or missing player gives no offset.
        switch (curScene_type)
        {
            case E_SceneType.FIELD:
            case E_SceneType.DUNGEON:
            {
                    // Field and dungeon scenes read the rider from WorldMap_FieldManager's local
                    // controller.
                    WorldMap_PC_Controller local = WorldMap_FieldManager.instance.GetLocalPlayerController();

                    if (local != null)
                    {
                        if (local.pcState.IsRide == true)
                        {
                            float preY = 0;

                            int groupType = GlobalUtil.GetVehicleManager(curScene_type).GetGroupID(local.vehicleID);

                            switch ((VehicleType)groupType)
                            {
                                case VehicleType.HORSE: preY = 0.5f; break;
                                case VehicleType.WOLF: preY = 0.5f; break;
                                case VehicleType.TIGER: preY = 0.5f; break;
                                case VehicleType.FOX: preY = 0.5f; break;
                            }

                            return new Vector3(0, preY, 0);
                        }
                        else
                            return Vector3.zero;
                    }
                    else
                        return Vector3.zero;
            }
            case E_SceneType.LOBBY:
            case E_SceneType.GUILDLOBBY:
            case E_SceneType.BASE:
            {
                    // Lobby-type scenes use WorldMapLobby's controller and its isRide flag
                    // instead.
                    WorldMap_PC_LobbyController local = WorldMapLobby.instance.GetLocalPlayerController();

                    if (local != null)
                    {
                        if (local.isRide == true)
                        {
                            float preY = 0;

                            int groupType = GlobalUtil.GetVehicleManager(curScene_type).GetGroupID(local.vehicleID);

                            switch ((VehicleType)groupType)
                            {
                                case VehicleType.HORSE: preY = 0.5f; break;
                                case VehicleType.WOLF: preY = 0.5f; break;
                                case VehicleType.TIGER: preY = 0.5f; break;
                                case VehicleType.FOX: preY = 0.5f; break;
                            }

                            return new Vector3(0, preY, 0);
                        }
                        else
                            return Vector3.zero;
                    }
                    else
                        return Vector3.zero;
            }

            // Other scene types get no lift.
            default:
                {
                    return Vector3.zero;
                }
        }
    }
    #endregion

    public void HighlightZoom(bool isZoom)
    {
        if (GlobalUtil.GetCheckWorldmap())
        {
            // On the world map the coroutine is restarted by name so that only one runs at a time;
            // elsewhere the eased vtarget path is used.
            StopCoroutine("_HighlightZoom");
            StartCoroutine("_HighlightZoom", isZoom);
        }
        else
            HighlightZoomSingle(isZoom);
    }

    private void HighlightZoomSingle(bool isZoom)
    {
        // 현재 보고 있는 FOV 보다 클 경우 실행 하지 않음 (시네마틱 통한 하이라이트 때문에)
        if (_camera.fieldOfView > _camera.fieldOfView - 20.0f)
        {
            // Zooming in remembers the current FOV in _preFov and targets 30 at easing speed 5;
            // zooming out targets the remembered FOV, so the calls belong in that order.
            float targetValue = 30;
            if (isZoom)
            {
                _timeSpeed = 5.0f;    //줌인아웃스피드
                _preFov = _camera.fieldOfView;//30
                vtarget = targetValue;
            }
            else
                vtarget = _preFov;
        }
    }

    IEnumerator _HighlightZoom(bool isZoom)
    {
        var cam = Camera.main;
        // Changes Camera.main's FOV directly instead of vtarget. The step grows each frame by
        // targetValue * deltaTime * 5 and is added or subtracted in full. The loop ends once the
        // running total reaches the starting FOV minus 20, and does not run when the starting FOV
        // is 20 or less.
        var targetValue = cam.fieldOfView - 20;
        float zoommValue = 0;
        while (zoommValue < targetValue)
        {
            zoommValue += targetValue * Time.deltaTime * 5;
            cam.fieldOfView += isZoom ? -zoommValue : zoommValue;

            // Any value outside 30..50 is snapped to 30 when zooming in and to 50 when zooming
            // out.
            if (cam.fieldOfView < 30 || cam.fieldOfView > 50)
                cam.fieldOfView = isZoom? 30:50;
            yield return null;
        }
    }
    /// <summary>
    /// Preset: with frame 10, Shake runs 11 frames with offsets of at most 0.02 units.
    /// </summary>
    public void OnSlowTimeShake()
    {
        // 슬로우 모션때 너무 요란한가.
        StartCoroutine(Shake(10, 0.02f));
    }
    public void OnShake(int frame, float power, bool onlyUpDown = false)
    {
        StartCoroutine(Shake(frame, power, onlyUpDown));
    }
    IEnumerator Shake(int frame, float power, bool onlyUpDown = false)
    {
        int count = 0;
        // Offsets are taken from the position at the start; the loop runs frame + 1 times (count 0
        // to frame).
        Vector3 initPosition = transform.position;// 카메라에 부착되어 있으므로 transform.position을 사용
        while (frame >= count)
        {
            Vector3 rand = Random.insideUnitSphere;// 구 범위내 랜덤값 1
            // Zeroing y keeps the random offset in the horizontal plane.
            if (onlyUpDown)
                rand.y = 0; // 좌우,앞뒤 흔들림은 방지
            // The last offset is not undone here; SetTargetPosition moves the rig back onto the
            // avatar on the next Update while avatarT is set.
            transform.position = initPosition + (rand * power); // 카메라위치값 조정
            count++;
            yield return null;
        }
    }

    #region Cirtical
    //강제 카메라 연출 시작
    private void CreateCriticalMove()
    {
        // Called only from Start on the world map, so elsewhere cameraMoveAni stays null and
        // CriticalCamera returns early. Root motion lets the clip move this rig.
        cameraMoveAni = this.gameObject.AddComponent<Animator>(); //카메라 에니메이션 초기화
        cameraMoveAni.applyRootMotion = true; //애니에시션에 이동값 적용
        RuntimeAnimatorController controller = AssetBundleManager.instance.Load("Model/DirectCamera/DirectCameraTitle/Critical_Camera_Controller", false, false) as RuntimeAnimatorController;
        cameraMoveAni.runtimeAnimatorController = controller;
    }

    public void CriticalCamera()
    {
        if (!this.gameObject.activeInHierarchy)
        {
            return;                         //꺼진 오브젝트면 실행 시키지 않게 조치
        }
        if (cameraMoveAni == null)
        {
            return;                    //애니매이션 미 존재시 실행하지 않게 조치
        }
        //강제 카메라 연출 체크
        if (isCriticalMove)
        {
            return;
        }
        // The flag is raised before playing and cleared only by EndCriticalCamera, so overlapping
        // calls are ignored.
        isCriticalMove = true;
        cameraMoveAni.SetBool("OnCritical", isCriticalMove);
        cameraMoveAni.Play("Critical_Camera");
        StartCoroutine("EndCriticalCamera");
        //카메라 움직임 모션 시작
    }
    IEnumerator EndCriticalCamera()
    {
        // Waits one frame after Play so the state read is the one switched to.
        yield return null;
        AnimatorStateInfo ani = cameraMoveAni.GetCurrentAnimatorStateInfo(0);

        // Waits the state's length in scaled time, then returns the Animator to its Normal state.
        yield return new WaitForSeconds(ani.length);
        isCriticalMove = false;
        cameraMoveAni.SetBool("OnCritical", isCriticalMove);
        cameraMoveAni.Play("Normal");
    }
    #endregion

    public void EnabledDepthOfField(bool _enabled)
    {
        if (dof != null)
        {
            // Writes only when the state actually changes.
            if (dof.active != _enabled)
            {
                dof.active = _enabled;
            }
        }
    }

    public bool GetCurrentDepthOfField()
    {
        if (dof != null)
        {
            return dof.active;
        }
        // Reports false when no depth-of-field setting was found in Awake.
        return false;
    }
    #endregion
}
