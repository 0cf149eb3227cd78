/*
 * Drives the lobby player character: each frame it reads keyboard axes or an on-screen joystick
 * and can rotate the input by the camera yaw. It then moves and turns a CharacterController and
 * sets the Animator's "Move" flag. It also wraps a NavController for automatic pathing:
 * Navgation_Add starts a route to one point, shows the guide FX and hides collision walls,
 * Navigation_Stop ends it, and joystick input cancels it. When the player is idle and the
 * NavController reports a pending auto-pilot return, a coroutine restarts quest path-finding after
 * a delay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using UniversalMobileJoystick;

public class PC_LobbyController : MonoBehaviour
{
    public string userID { get; set; }

    protected Animator animator;
    protected CharacterController controller;

    public float moveSpeed = 2.5f;
    public float rotationSpeed = 15;

    protected bool isMove;

    /// <summary>
    /// Resolved in Start and again lazily in GetDirection: first from the UI_Joystick singleton,
    /// otherwise from the scene object at "_UMJmanager/UMJStatic".
    /// </summary>
    public UMJ_Joystick moveStick { get; set; }

    protected NavController navController;

    protected Transform navigationFX;
    protected Transform changeEquipFX;

    public virtual void Awake()
    {
        animator = GetComponent<Animator>();
        controller = GetComponent<CharacterController>();
        navController = GetComponent<NavController>();
    }

    public virtual void Start()
    {
        if ( UI_Joystick.instance != null )
        {
            moveStick = UI_Joystick.instance.GetJoystick();
        }
        else
        {
            moveStick = GameObject.Find("_UMJmanager/UMJStatic").GetComponent<UMJ_Joystick>();
        }

        Transform RootBone = transform.Find("root_bone");
        if ( RootBone != null )
        {
            MeshRenderer mRenderer = RootBone.GetComponent<MeshRenderer>();
            if (mRenderer != null)
                mRenderer.enabled = false;
        }

        // Navigation 표시
        navigationFX = transform.Find("NavigationFX/FX_CH_GuideMarkBlue");
        if (navigationFX != null)
            navigationFX.gameObject.SetActive(false);

        // 전투력 상승 FX
        changeEquipFX = transform.Find("ChangeEquipFX/FX_CH_PowerUp");
        if (changeEquipFX != null)
        {
            changeEquipFX.gameObject.SetActive(false);
        }

        // 다른 캐릭터와 충돌하지 않도록
        controller.radius = 0.2f;
    }
     
    public virtual void OnDestroy()
    {
    }

    public virtual void Update()
    {
        MoveInput();
    }

    // 입력 방향에 따른 방향값 반환
    protected Vector2 GetDirection()
    {
        // Keyboard axes take priority over the joystick. The support check comes after reading
        // them, so in support mode even keyboard input yields zero.
        Vector2 _inputDir = Vector2.zero;
        _inputDir.x = Input.GetAxis("Horizontal");
        _inputDir.y = Input.GetAxis("Vertical");

        // NOTE: DEMO 버전 관련 튜토리얼 중 조이스틱 조작 불가
        if ( SupportManager.instance.IsSupport() == true )
            return Vector2.zero;

        if ( moveStick == null )
        {
            if ( UI_Joystick.instance != null )
            {
                moveStick = UI_Joystick.instance.GetJoystick();
            }
            else
            {
                moveStick = GameObject.Find("_UMJmanager/UMJStatic").GetComponent<UMJ_Joystick>();
            }
        }

        // In free-camera mode both input sources are rotated by the camera yaw; otherwise they are
        // returned as world X/Z directly.
        if (GlobalUtil.GetUseFreeCamera() == true)
        {
            if (_inputDir != Vector2.zero)
            {
                return GetInputDirection_ActionCamera(_inputDir);
            }
            else
            {
                // Joystick input is normalized, so stick tilt never changes speed; keyboard axes
                // pass through unnormalized here, and Move normalizes them later.
                _inputDir = moveStick.JSK_Direction.normalized;
                if (_inputDir != Vector2.zero)
                {
                    // 이동에 대한 자동이동 중지 추가
                    if (navController != null)
                    {
                        // Only joystick input cancels navigation, and the cancelling frame returns
                        // zero so the character does not also step manually that frame.
                        if (navController.isMoving == true)
                        {
                            navController.NavStop(eSTATUSPLAYER_AUTOPILOT.PALYERMANUAL_MOVE);
                            Display_NavigationFX(false);

                            return Vector2.zero;
                        }
                    }

                    return GetInputDirection_ActionCamera(_inputDir);
                }
            }
        }
        else
        {
            if (_inputDir != Vector2.zero)
            {
                return _inputDir;
            }
            else
            {
                _inputDir = moveStick.JSK_Direction.normalized;
                if (_inputDir != Vector2.zero)
                {
                    // 이동에 대한 자동이동 중지 추가
                    if (navController != null)
                    {
                        if (navController.isMoving == true)
                        {
                            navController.NavStop(eSTATUSPLAYER_AUTOPILOT.PALYERMANUAL_MOVE);
                            Display_NavigationFX(false);

                            return Vector2.zero;
                        }
                    }

                    return _inputDir;
                }
            }
        }

        // Reached only when neither source gave input, so auto-pilot resumption is checked on
        // every idle frame.
        RetureAutoPilot();

        return Vector2.zero;
    }

    // 카메라각 변화에 따른 입력각 변경
    private Vector2 GetInputDirection_ActionCamera( Vector2 _direction )
    {
        // Treats the input as X/Z on the ground and rotates it about Y by the camera yaw. Example:
        // yaw 90 with input (0,1) gives Euler(0,90,0)*(0,0,1) = (1,0,0), returned as (1,0).
        if ( _direction != Vector2.zero )
        {
            Quaternion turnAngle = Quaternion.Euler(0, MainCameraManager.instance.GetAngleY(), 0);
            Vector3 evalVector = new Vector3(_direction.x, 0, _direction.y);
            Vector3 newDirection = turnAngle * evalVector;

            _direction.x = newDirection.x;
            _direction.y = newDirection.z;

            return _direction;
        }

        return Vector2.zero;
    }

    // 입력 방향에 따른 이동 처리 ( PC_Player 에서는 자식에서 콜하는 구조 )
    protected virtual void MoveInput()
    {
        // GetDirection runs even during navigation, because it is what lets joystick input cancel
        // the route.
        Vector2 dir = GetDirection();

        // 네비게이션으로 이동중일때 처리
        if ( navController != null )
        {
            // While navigating, the animator stays in its move state and manual movement and
            // rotation are skipped.
            if ( navController.isMoving == true )
            {
                animator.SetBool("Move", true);
                return;
            }
        }

        // 입력이 없을 때 이동하지 않도록
        if (dir == Vector2.zero)
        {
            animator.SetBool("Move", false);
            return;
        }

        animator.SetBool("Move", true);

        // 이동처리
        Move(dir);

        // Quaternion.Lerp clamps its factor to 1. With rotationSpeed 15 at 60 fps the factor is
        // 0.25, so the body closes a quarter of the remaining turn each frame.
        Quaternion quaternion = LookDirection(dir);
        transform.rotation = Quaternion.Lerp(transform.rotation, quaternion, rotationSpeed * Time.deltaTime); 
    }

    // 이동
    public void Move(Vector2 direct)
    {
        Vector3 dir = new Vector3(direct.x, 0, direct.y);
        // Normalizing makes speed independent of input length: at moveSpeed 2.5 and 60 fps each
        // step is about 0.042 units. Gravity is added as a fixed per-frame drop, not an
        // accumulating fall speed.
        Vector3 moveForce = dir.normalized * moveSpeed * Time.deltaTime;
        moveForce += Physics.gravity * Time.deltaTime;

        controller.Move(moveForce);
    }

    // 향하는 방향을 전달한다.
    public Quaternion LookDirection( Vector3 dir )
    {
        // The input's y becomes the forward Z component, as in Move, and a Vector2 argument
        // converts implicitly to (x, y, 0). MoveInput calls this only with non-zero input, which
        // LookRotation needs.
        Vector3 _dir = new Vector3(dir.x, 0, dir.y); // 벡터 변환
        Quaternion quaternion = Quaternion.LookRotation(_dir, Vector3.up); // LookRotation를 이용해서 오브젝트의 방향(forward)을 변경한다.
        return quaternion;
    }

    /// 자동이동

    // 해당 좌표에 Navigation 연산을 걸고, Navagation 투사체 Prefab 을 움직임
    public void Navgation_Add( PointInfo _nextPoint )
    {
        if (navController == null)
            return;

        // Each new route resets the speed to moveSpeed, undoing any reduction set through
        // NavPlayer_Speed.
        NavPlayer_Speed(moveSpeed);

        // Existing points are released first, so the route holds only this point.
        navController.NavRelease();

        navController.AddPoint(_nextPoint);

        // The character and the guide marker snap to face the target at once instead of turning
        // over frames.
        Quaternion rotation = Quaternion.LookRotation(_nextPoint.position - this.transform.position, Vector3.up);
        this.transform.rotation = rotation;

        Display_NavigationFX(true);
        // navigationFX may be null here while Display_NavigationFX checks it; the guide marker is
        // rotated only when it exists.
        if (navigationFX != null)
            navigationFX.rotation = rotation;

        UI_AutoHunting.instance.Display(true, UI_AutoHunting.eUIAutoHunting.REMAINDISTANCE, navController, _nextPoint.quest_id, _nextPoint._dest_sub_type);            

        // 현재 맵에 연산된 벽 투명 처리(무조건)
        switch (GlobalUtil.GetApplicationLoaded_SceneType())
        {
            case E_SceneType.LOBBY:
            case E_SceneType.BASE:
            {
                if (WorldMapLobby.instance != null)
                {
                    WorldMapLobby.instance.Visible_CollisionWall(false);
                }
                break;
            }
        }
    }

    // Nav 메쉬 연산제거
    public bool Navigation_Stop(eSTATUSPLAYER_AUTOPILOT _eStatus = eSTATUSPLAYER_AUTOPILOT.NONE)
    {
        if ( navController == null )
            return false;

        // FX are hidden even when nothing is moving, so a false return still clears the guide
        // marker.
        Display_NavigationFX(false);

        // 퀘스트 자동으로 플레이 설정
        if (UI_WorldQuest_Manager.instance != null)
        {
            // Slot FX are reset only for the default status; a call with a specific stop reason
            // leaves them.
            if (_eStatus == eSTATUSPLAYER_AUTOPILOT.NONE)
                UI_WorldQuest_Manager.instance.Reset_SlotFX();
        }

        // Walls are re-shown and true is returned only when a route was actually running.
        if ( navController.isMoving == true)
        {
            navController.NavStop(_eStatus);

            // 현재 맵에 연산된 벽 투명 재처리(무조건)
            switch (GlobalUtil.GetApplicationLoaded_SceneType())
            {
                case E_SceneType.LOBBY:
                case E_SceneType.BASE:
                {
                    if (WorldMapLobby.instance != null)
                    {
                        WorldMapLobby.instance.Visible_CollisionWall(true);
                    }
                    break;
                }
            }

            return true;
        }

        return false;
    }

    // 캐의터의 Navigation 연산 상태를 판단
    public bool IsNavigation()
    {
        if ( navController == null )
            return false;

        return navController.isMoving;
    }

    // 캐릭터의 Navigation 속도를 설정
    // Navregion 몬스터가 있을시 감소되므로
    // 몬스터가 없을 때 속도를 큰 값으로 전달하여 재설정
    public void NavPlayer_Speed( float speed )
    {
        if ( navController == null )
            return;

        navController.SetMoveSpeed(speed);
    }

    public void Display_NavigationFX( bool bVisible )
    {
        if (navigationFX != null)
            navigationFX.gameObject.SetActive(bVisible);
    }

    public void Display_ChangeEquipFX(bool bVisible)
    {
        if (changeEquipFX != null)
            changeEquipFX.gameObject.SetActive(bVisible);
    }

    // 기지로 강제 귀환 시 자동 퀘스트 수행 처리
    public void RetureAutoPilot()
    {
        if (navController != null)
        {
            // The NavController's return flag is cleared right after the coroutine starts, so the
            // idle-frame calls from GetDirection launch it once per return.
            if (navController.isMoving == false && navController.IsReturnAutoPilot() == true)
            {
                if (NetworkData.UserInfo.instance != null && NetworkData.UserInfo.instance.IsAutoPilot() == true)
                {
                    if (QuestGuideManager.instance != null)
                    {
                        StartCoroutine(Call_Navigation_Auto());
                        navController.ResetReturnAutoPilot();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Waits the NavController's auto-pilot delay, then asks QuestGuideManager to path-find to the
    /// user's current quest.
    /// </summary>
    protected IEnumerator Call_Navigation_Auto()
    {
        float _delayTime = navController.GetDelayTime_AutoPilot();
        yield return new WaitForSeconds(_delayTime);

        QuestGuideManager.instance.Call_PathFind_Auto(NetworkData.UserInfo.instance.GetCurrentQuestID());

    }

    // ★ 보행 발소리 재생
    // 플레이어의 슈퍼 아머 보유에 따라 신호가 바뀔 수 있음.
    public virtual void AniEvent_PlayFootStepSound()
    {
        // Called from animation events; the area is found from the PlayerPrefs region code and
        // current position, and no sound plays outside a known area.
        TableDataFieldArea _FieldInfo = WorldMap_Area.GetFieldAreaInfo(PlayerPrefs.GetInt("RegionCode"), this.transform.position);
        if (_FieldInfo == null)
            return;

        // 3종 중 하나 : 오른발인지 왼발인지 몰라서...
        string _sndPath = _FieldInfo.stepSound[UnityEngine.Random.Range(0, 3)];
        // Random.Range with ints excludes the upper bound, so the index is 0, 1 or 2 and stepSound
        // needs at least three entries.
        if (string.IsNullOrEmpty(_sndPath) == true)
            return;

        float _fStepVol = 1.0f;
        // The 0.6 factor applies only when GameOption exists: SFX volume 0.5 gives 0.3, while
        // without options the step plays at 1.0.
        if (GameOption.instance != null)
            _fStepVol = GameOption.instance.GetSFXVolume() * 0.6f;

        SoundManager.instance.PlaySFX(SoundManager.instance.Load(_sndPath), _fStepVol);
    }
}
