/*
 * Keeps the scene camera trailing a followed avatar transform and lets the player pinch to zoom.
 * Each Update first lets CheckSwapEvent run any active scripted swap move and skip following.
 * Otherwise it places the camera at the avatar plus startPoint, a forward zoom offset and a chat
 * offset, lowered by _HighPivot. CameraZoomTouch turns two-finger pinches into a target field of
 * view (vtarget) and a target pivot (htarget), and eases toward both every frame; Targetlook
 * re-aims when the pivot moves. Start chooses startPoint and single mode from whether a world map
 * field manager exists and whether the active scene is named PVE, and SetCameraTarget repeats that
 * setup on the world map.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UniversalMobileJoystick;
using LitJson;


/*! @brief 카메라 매니저 */
public class CameraManager : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake, so it holds whichever CameraManager woke last.
	/// </summary>
	public static CameraManager instance;	// 싱글턴 인스턴스

	/// <summary>
	/// Follow target; while it is null, Update and OnEnable do nothing.
	/// </summary>
	[HideInInspector] public Transform avatarT;				/*!< 아바타 위치 */

	/// <summary>
	/// Offset from the avatar to the camera, chosen per mode in Start and read by Update, OnEnable,
	/// SetCameraTarget and SwapEventFinish.
	/// </summary>
	[HideInInspector] public Vector3 startPoint;				/*!< 시작지점 */
	/// <summary>
	/// Saved by SwapEventCameraUp and put back by SwapEventFinish.
	/// </summary>
	private Quaternion originRot;
	/// <summary>
	/// The swap methods set only one of these three flags at a time, and CheckSwapEvent tests Up
	/// first, then Down, then Rotation.
	/// </summary>
	private bool isSwapEventUp;
	private bool isSwapEventDown;
	private bool isSwapEventRotation;
	/// <summary>
	/// Seconds since the current swap move began: scaled time for Up and Down, real time for
	/// Rotation.
	/// </summary>
	private float accumulateTime;

	/// <summary>
	/// The rotation move sets timeScale to 0, which makes Time.deltaTime zero, so its frame time is
	/// measured from realtimeSinceStartup instead.
	/// </summary>
	private float realdeltaTime = 0f;
	private float realStartTime = 0f;

	private Vector3 rotationTargetPos;
	/// <summary>
	/// Awake places the camera at the start point plus this offset, and single mode reuses it as
	/// startPoint.
	/// </summary>
	private Vector3 distanceBetweenCamAndStartPos = new Vector3(0, 4.5f, -3.5f);

	/// <summary>
	/// Length of the forward offset that GetZoomPoint adds every frame.
	/// </summary>
	public float defaultZoomPower;
	public float zoomPower;

	public bool isOpenChat { get; set; }
	public void SetChatMovePos(bool _isOpend)
	{
		isOpenChat = _isOpend;
	}

	/// <summary>
	/// With chat open this shifts the camera along negative world X; for example, if
	/// GetChangeCameraDis returns 50, addX is 0.5 and posX is -(1 + 0.5) = -1.5.
	/// </summary>
	public Vector3 GetChatMovePos ()
	{
		if(isOpenChat)
		{
			float addX = GameOption.instance.GetChangeCameraDis(GameOption.instance.GetCameraFOV()) * 0.01f;
			float posX = (-1f) * (addX * 2f + 0.5f);
			return new Vector3(posX, 0f, 0f);
		}
		return Vector3.zero;
	}

	/*! @brief 기본시작 */
	private void Awake ()
	{
		instance = this;

		// Replaces the field defaults of 28 and 60 before any zoom code reads the bounds.
		_minFOV = GameOption.instance.minFOV;
		_maxFOV = GameOption.instance.maxFOV;

		// Needs an object tagged StartPoint in the scene.
		GameObject _obj = GameObject.FindGameObjectWithTag("StartPoint");
		this.transform.position = _obj.transform.position + distanceBetweenCamAndStartPos;

		// The critical-move Animator exists only on the world map, so CriticalCamera returns early
		// everywhere else.
		if(GlobalUtil.GetCheckWorldmap() == true)
		{
			CreateCriticalMove();
		}

	}

	/*! @brief 활성화 호출 */
	private void Start ()
	{
		if (CharacterManager.instance != null)
		{
			avatarT = CharacterManager.instance.GetCurrentCharacter().transform;
		}

     // Three setups: with no field manager and a scene not named PVE, single mode with pinch zoom;
     // with no field manager in PVE, a fixed offset and no pinch zoom; on the world map, a fixed
     // offset until SetCameraTarget switches single mode on.
     if(WorldMap_FieldManager.instance == null)
     {
        #region VS

		 startPoint = (distanceBetweenCamAndStartPos);
		 if (!SceneManager.GetActiveScene().name.Equals("PVE", StringComparison.OrdinalIgnoreCase))
		 {
			LookAtAvatarT();
			// Tries the full in-game UI path first, then a shorter one; if neither is found,
			// _joystick stays null and CameraZoomTouch returns before doing anything.
			GameObject _moveObj = GameObject.Find("InGameManager(Clone)/UI_InGame/_UMJmanager/UMJStatic");
			if (_moveObj != null)
			{
			    _joystick = _moveObj.GetComponent<UMJ_Joystick>();
			}
			else
			{
			    _moveObj = GameObject.Find("_UMJmanager/UMJStatic");
			    if (_moveObj != null)
			    {
				    _joystick = _moveObj.GetComponent<UMJ_Joystick>();
			    }
			}

			if (GameOption.instance != null)
			{
				// Takes the saved FOV option; without GameOption the field default of 35 is kept.
				_baseFOV = GameOption.instance.GetCameraFOV();
			}

			_camera = Camera.main;
			_camera.fieldOfView = _baseFOV;

			_CurrFOV = _camera.fieldOfView;
			// Targetlook later restores the y and z of this angle, so only pitch changes when the
			// pivot moves.
			_firstAngle = this._camera.transform.eulerAngles;

			// Starting the targets at the current FOV keeps the first eased frames from changing
			// anything.
			vtarget = _CurrFOV;
			IsSingle = true;
			_preFov = _baseFOV;
		 }
		 else
		 {
			 GameObject _moveObj = GameObject.Find("InGameManager(Clone)/UI_InGame/_UMJmanager/UMJStatic");
			 if (_moveObj != null)
			 {
				 _joystick = _moveObj.GetComponent<UMJ_Joystick>();
			 }
			 else
			 {
				 _moveObj = GameObject.Find("_UMJmanager/UMJStatic");
				 if (_moveObj != null)
				 {
					 _joystick = _moveObj.GetComponent<UMJ_Joystick>();
				 }
			 }
			 startPoint = (new Vector3(0, 3.5f, -4));
			 IsSingle = false;
		 }

        #endregion
     }
     else
     {
        startPoint = (new Vector3(0, 4.5f, -3.5f));
		IsSingle = false;
     }

		UI_BlackScreen.enabled = false;

		// Applies the saved HDR option to the Camera on this object.
		SetHDR(GameOption.instance.isHDR);
	}


	private void OnEnable()
	{
		if (avatarT == null)
		{
			return;
		}

		// Snaps to the follow offset on re-enable; this is skipped until a target is known.
		this.transform.position = avatarT.position + startPoint;
	}

	/*! @brief 업데이트 마다 갱신 */
	void Update()
	{
		#region 단일

		if (avatarT == null) //not avatar
		{
			return;
		}


		// While a swap flag is set, following and zoom are paused for the frame.
		if (CheckSwapEvent())
		{
			return;
		}

		Vector3 targetPos = avatarT.position;
		// For example, an avatar at (2,0,5) with startPoint (0,4.5,-3.5), no zoom power and chat
		// closed gives (2,4.5,1.5).
		targetPos += (startPoint + GetZoomPoint() + GetChatMovePos());
		CameraZoomTouch();
		// CameraZoomTouch runs first, so this frame's eased pivot is subtracted. The position lerp
		// that follows uses deltaTime*1000, which Lerp clamps to 1 at normal frame times (0.016 s
		// gives 16), so the camera lands on the target.
		targetPos.y -= _HighPivot;



		//카메라의 위치를 변경
		transform.position = Vector3.Lerp(transform.position, targetPos, Time.deltaTime * 1000);
		// Re-aims after the move, and only in single mode.
		Targetlook();

		#endregion
	}

	/*! @brief 카메라 플레이어 대상 위치 값 */
	public void SetCameraChangeAvatar(Transform target)
	{
		// Changes only the target; the camera eases over on the next Update.
		avatarT = target;
	}

	/*! @brief 카메라 대상 위치 값 */
	public void SetCameraTarget(Transform target)
	{
		avatarT = target;
		// Outside the world map only the target changes; on the world map the camera is centered
		// on the player and single mode with pinch zoom is set up.
		if(WorldMap_FieldManager.instance != null)
		{
			//WorldMap에서 Player를 중앙에 놓고 시작
			transform.position = avatarT.position + startPoint;

			// Aims half a unit above the target's pivot.
			Vector3 Aim = new Vector3(avatarT.gameObject.transform.position.x, avatarT.gameObject.transform.position.y + 0.5f, avatarT.gameObject.transform.position.z);
			this.transform.LookAt(Aim);

			 GameObject _moveObj = GameObject.Find("InGameManager(Clone)/UI_InGame/_UMJmanager/UMJStatic");
			 if (_moveObj != null)
			 {
				 _joystick = _moveObj.GetComponent<UMJ_Joystick>();
			 }
			 else
			 {
				 _moveObj = GameObject.Find("_UMJmanager/UMJStatic");
				 if (_moveObj != null)
				 {
					 _joystick = _moveObj.GetComponent<UMJ_Joystick>();
				 }
			 }
			_camera = Camera.main;

			if (GameOption.instance != null)
			{
				_baseFOV = GameOption.instance.GetCameraFOV();
			}
			_camera.fieldOfView = _baseFOV;

			_CurrFOV = _camera.fieldOfView;
			_firstAngle = this._camera.transform.eulerAngles;

			vtarget = _CurrFOV;
			IsSingle = true;
			_preFov = _baseFOV;
		}
	}

	public Camera GetMainCamera ()
	{
		// Null until Start's single-mode path or SetCameraTarget's world map path assigns it.
		return _camera;
	}

	public void OnSlowTimeShake ()
	{
		// Runs 11 frames of 0.02 jitter.
		StartCoroutine(Shake(10, 0.02f));
	}

	// frame 동안 power만큼 카메라 떨림
	public void OnShake (int frame, float power, bool onlyUpDown = false)
	{
		StartCoroutine(Shake(frame, power, onlyUpDown));
	}

	/// <summary>
	/// The loop runs frame+1 times because count starts at 0 and the test is &gt;=; for example, 10
	/// gives 11 frames. The last offset stays until Update moves the camera again.
	/// </summary>
	IEnumerator Shake(int frame, float power, bool onlyUpDown=false)
	{
		int count = 0;
		Vector3 initPosition = this.transform.position;
		while (frame >= count)
		{
			Vector3 rand = UnityEngine.Random.insideUnitSphere;
			if (onlyUpDown)
			{
				// Zeroing y leaves the jitter in the X and Z axes.
				rand.y = 0;
			}
			this.transform.position = initPosition + rand * power;

			count = count + 1;

			yield return null;
		}
	}

	/*! @brief 카메라 스왑 */
	public void Swap(GameObject character)
	{
		// Registers the new character with the cut scene manager when one exists.
		avatarT = character.transform;

		if (CutSceneManager.instance != null)
		{
			CutSceneManager.instance.SetTriggerObject(character);
		}
	}

	public void SwapEventCameraUp(GameObject character)
	{
		isSwapEventDown = false;
		isSwapEventRotation = false;
		originRot = this.transform.rotation;
		accumulateTime = 0.0f;
		// Places the camera 4 units in front of the character and 2 above it, looking back at the
		// character.
		Vector3 pos = character.transform.position + (character.transform.forward * 4);
		pos.y = character.transform.position.y + 2;
		this.transform.position = pos;
		this.transform.LookAt(character.transform);
		isSwapEventUp = true;
	}

	/// <summary>
	/// Tilts from the camera's current position without moving it.
	/// </summary>
	public void SwapEventCameraDown(GameObject character)
	{
		isSwapEventUp = false;
		isSwapEventRotation = false;
		accumulateTime = 0.0f;
		isSwapEventDown = true;
	}

	public void SwapEventCameraRotation(GameObject character)
	{
		isSwapEventUp = false;
		isSwapEventDown = false;

		// Pauses game time; CheckSwapEvent restores timeScale to 1 after 2 real seconds.
		Time.timeScale = 0f;

		realStartTime = Time.realtimeSinceStartup;
		realdeltaTime = 0f;

		accumulateTime = 0.0f;
		rotationTargetPos = character.transform.position;
		isSwapEventRotation = true;
	}

	public void SwapEventFinish(GameObject character)
	{
		Vector3 pos = character.transform.position;
		pos += startPoint;
		this.transform.position = pos;
		this.transform.rotation = originRot;
		// Clears only the rotation flag.
		isSwapEventRotation = false;
	}

	private bool CheckSwapEvent()
	{
		if (isSwapEventUp == true)
		{
			accumulateTime += Time.deltaTime;
			// Pitch is -15 times the elapsed time, so it reaches -5 degrees after about 0.33 s
			// (t=0.2 gives -3); after that the camera is held and still not followed.
			float angle = -5f * accumulateTime * 3f;
			if (angle < -5f)
			{
				return true;
			}

			Vector3 rotEuler = this.transform.rotation.eulerAngles;
			rotEuler.x = angle;
			this.transform.rotation = Quaternion.Euler(rotEuler);
			return true;
		}
		else if (isSwapEventDown == true)
		{
			accumulateTime += Time.deltaTime;
			// Pitch is 60 times the elapsed time, reaching 20 degrees after about 0.33 s.
			float angle = 20f * accumulateTime * 3f;
			if (angle > 20f)
			{
				return true;
			}

			Vector3 rotEuler = this.transform.rotation.eulerAngles;
			rotEuler.x = angle;
			this.transform.rotation = Quaternion.Euler(rotEuler);
			return true;
		}
		else if (isSwapEventRotation == true)
		{
			realdeltaTime = Time.realtimeSinceStartup - realStartTime;
			realStartTime = Time.realtimeSinceStartup;

			accumulateTime += realdeltaTime;
			// After 2 s timeScale returns to 1, and true is still returned until SwapEventFinish
			// clears the flag.
			if (accumulateTime > 2f)
			{
				Time.timeScale = 1f;
				return true;
			}

			// Orbits at 180 degrees per real second, about one full turn in the 2 s.
			this.transform.RotateAround(rotationTargetPos, Vector3.up, 180 * realdeltaTime);
			return true;
		}

		return false;
	}

	#region 자연스러운 Zoom 처리부분

	public bool zoomIn { get; set; }

	public void ZoomOut()
	{
		this.zoomIn = false;
	}
	public void ZoomIn()
	{
		this.zoomIn = true;
	}


	/*! @brief 카메라 줌 위치 변경 */
	private Vector3 GetZoomPoint()
	{
		float power = defaultZoomPower;

		return this.transform.forward * power;
	}

	public void ZoomUpdate()
	{
		// Finds the nearest active monster; zoomIn is set when it is closer than 5 units and
		// cleared when there is none.
		GameObject[] objList = GlobalUtil.GetActiveMonster();
		if(objList.Length <= 0)
		{
			this.zoomIn = false;
			return;
		}

		float distance = 0;
		for (int i = 0; i < objList.Length; i++)
		{
			// Needs avatarT to be set.
			float distanceToplayer = Vector3.Distance(this.avatarT.position, objList[i].transform.position);
			if (i == 0)
			{
				distance = distanceToplayer;
			}
			else
			{
				if (distanceToplayer <= distance)
				{
					distance = distanceToplayer;
				}
			}
		}

		//특수기 맞고 있을때 Zoom in 상태로 유지하는 범위
		if (distance >= 5f)
		{
			this.zoomIn = false;
		}
		else
		{
			this.zoomIn = true;
		}
	}

	#endregion

	#region 하이라이트

	public void HighlightZoom(bool isZoom)
	{
		// In single mode only the targets change, and CameraZoomTouch eases toward them. Otherwise
		// a coroutine is started by name so the previous run can be stopped by name first.
		if( IsSingle)
		{
			HighlightZoomSingle(isZoom);
		}
		else
		{
			StopCoroutine("_HighlightZoom");
			StartCoroutine("_HighlightZoom", isZoom);
		}
	}
	private void HighlightZoomSingle(bool isZoom)
	{
		if (_camera.fieldOfView > _camera.fieldOfView - 20)
		{
			float zoomOutFov = 30;
			if (isZoom)
			{
				_timeSpeed = 5;
				// Remembers the FOV so that zooming back out returns to it.
				_preFov = _camera.fieldOfView;
				vtarget = zoomOutFov;;
			}
			else
		  	{
				vtarget = _preFov;
			}
		}
	}


	/*! @brief 줌인(당기기), 줌아웃(줌을 원래대로) */
	private IEnumerator _HighlightZoom(bool isZoom)
	{
		Camera cam = Camera.main;
		// For example, FOV 50 gives a target of 30. zoomValue grows by 5*deltaTime of that target
		// each frame, so the loop lasts about 0.2 s, and FOV moves by the running zoomValue. At
		// FOV 20 or below, the loop does not run.
		float targetValue = cam.fieldOfView - 20;
		float zoomValue = 0f;

		while (zoomValue < targetValue)
		{
			zoomValue += targetValue * Time.deltaTime * 5;
			cam.fieldOfView += (isZoom) ? -zoomValue : zoomValue;

			// Any value outside 30 to 50 snaps to 30 when zooming in and to 50 when zooming out.
			if (cam.fieldOfView < 30 || cam.fieldOfView > 50)
			{
				cam.fieldOfView = (isZoom) ? 30 : 50;
			}

			yield return null;
		}
	}

	#endregion

	#region 단일

	/*! @brief 캐릭터 와이드뷰 */
	private UMJ_Joystick _joystick;
	/// <summary>
	/// Set in Start or SetCameraTarget, then used by all the zoom code.
	/// </summary>
	private Camera _camera;
	/// <summary>
	/// FOV snapshot used in the pivot formula.
	/// </summary>
	private float _CurrFOV = 0;
	private float _minFOV = 28;
	private float _baseFOV = 35;
	private float _maxFOV = 60;
	/// <summary>
	/// FOV to restore after a highlight zoom.
	/// </summary>
	private float _preFov = 35;
	/// <summary>
	/// Eased downward offset subtracted from the camera's y.
	/// </summary>
	private float _HighPivot = 0;
	/// <summary>
	/// Pivot value Targetlook last acted on.
	/// </summary>
	private float _AnglePivot = 0;
	/// <summary>
	/// Finger positions at the start of the current pinch step.
	/// </summary>
	private Vector3[] FirstTouch = new Vector3[2];
	private float[] FirstDis = new float[2];
	private Vector3 _firstAngle;

	/// <summary>
	/// Rate used to ease toward the FOV and pivot targets.
	/// </summary>
	private float _timeSpeed = 5;
	/// <summary>
	/// FOV target.
	/// </summary>
	private float vtarget = 0;
	/// <summary>
	/// Pivot target, twice targetPivot.
	/// </summary>
	private float htarget = 0;
	private float targetPivot = 0;

	void CameraZoomTouch()
	{
		if(isOpenChat)
			return;

		if (!IsSingle)
		{
			return;
  		}

		if (_joystick == null) return;
		// Pinching is read only while the joystick is not held.
		if (!_joystick.TouchDown)
		{
			if (UnityEngine.Input.touchCount > 1)
			{
				float Distance = Vector2.Distance(UnityEngine.Input.GetTouch(0).position, UnityEngine.Input.GetTouch(1).position);
				// When the second finger touches down, its position and the first finger's are
				// recorded as the pinch reference.
				if (UnityEngine.Input.GetTouch(1).phase.Equals(TouchPhase.Began))
				{
					FirstTouch[0] = UnityEngine.Input.GetTouch(0).position;
					FirstTouch[1] = UnityEngine.Input.GetTouch(1).position;
					initTouchDist = Distance;
				}
				float dis0 = Vector2.Distance(FirstTouch[0], UnityEngine.Input.GetTouch(0).position);
				float dis1 = Vector2.Distance(FirstTouch[1], UnityEngine.Input.GetTouch(1).position);

				_CurrFOV = _camera.fieldOfView;

				// A step counts only when a finger has moved more than 10 pixels since the last
				// step.
				if ((dis0 > 10 && UnityEngine.Input.GetTouch(0).phase.Equals(TouchPhase.Moved))
					|| (dis1 > 10 && UnityEngine.Input.GetTouch(1).phase.Equals(TouchPhase.Moved)))
				{
					_timeSpeed = 5;

					// Spreading the fingers zooms in by 5 degrees.
					if (Distance > initTouchDist)
					{

						if (_camera.fieldOfView > _minFOV)
						{
							vtarget = _camera.fieldOfView - 5.0f;

							if (_camera.fieldOfView <= _baseFOV)
							{
								if ((_baseFOV - _minFOV) != 0)
								{
									// For example, with min 28, base 35 and FOV 30, targetPivot is
									// 1-(2/7), about 0.71, and htarget is about 1.43. FOV at the
									// minimum gives 2, and FOV at the base gives 0.
									targetPivot = 1.0f - ((_CurrFOV - _minFOV) / (_baseFOV - _minFOV));
								}
								else
								{
									targetPivot = 0.5f;
								}
								htarget = targetPivot * 2.0f;
							}

						 }

					}
					else if (Distance < initTouchDist)
					{
						if (_camera.fieldOfView < _maxFOV)
						{
							vtarget = _camera.fieldOfView + 5.0f;

							if (_camera.fieldOfView < _baseFOV)
							{
								if ((_baseFOV - _minFOV) != 0)
								{
									targetPivot = 1.0f - ((_CurrFOV - _minFOV) / (_baseFOV - _minFOV));
								}
								else
								{
									targetPivot = 0.5f;
								}
								htarget = targetPivot * 2.0f;
							}
						}
					}

					if (vtarget > _maxFOV)
					{
						vtarget = _maxFOV;
					}
					else if (vtarget < _minFOV)
					{
						vtarget = _minFOV;
					}

					// The reference moves each step, so the next step measures only new motion.
					FirstTouch[0] = UnityEngine.Input.GetTouch(0).position;
					FirstTouch[1] = UnityEngine.Input.GetTouch(1).position;

					if (FirstDis[0] < dis0)
					{
						FirstDis[0] = dis0;
					}


					if (FirstDis[1] < dis1)
					{
						FirstDis[1] = dis1;
					}
				}
			}

			if (UnityEngine.Input.touchCount > 1)
			{
				// Lifting the second finger saves the current FOV to the options.
				if (UnityEngine.Input.GetTouch(1).phase.Equals(TouchPhase.Ended))
				{

					FirstDis[1] = 0;
					if (GameOption.instance != null)
					{
						GameOption.instance.SetCameraFOV(_camera.fieldOfView);
					}
				}
			}


			if (UnityEngine.Input.touchCount > 0)
			{
				if (UnityEngine.Input.GetTouch(0).phase.Equals(TouchPhase.Ended))
				{
					FirstDis[0] = 0;
				}
			}

		}

		// Easing runs every frame; for example, a rate of 5 at 0.016 s closes 8% of the gap.
		_camera.fieldOfView = Mathf.Lerp(_camera.fieldOfView, vtarget, Time.deltaTime * _timeSpeed);
		_HighPivot = Mathf.Lerp(_HighPivot, htarget, Time.deltaTime * _timeSpeed);

		if (_camera.fieldOfView > _maxFOV)
		{
			_camera.fieldOfView = _maxFOV;
		}
		else if (_camera.fieldOfView < _minFOV)
		{
			_camera.fieldOfView = _minFOV;
		}

	}

	private void Targetlook()
	{
		if (!IsSingle)
		{
			return;
		}

		// Re-aims only when the pivot changed since the last frame, then keeps the new pitch and
		// restores the saved yaw and roll.
		if (!_AnglePivot.Equals(_HighPivot))
		{
			LookAtAvatarT();
			this.transform.eulerAngles = new Vector3(this.transform.eulerAngles.x, _firstAngle.y, _firstAngle.z);
		}

		_AnglePivot = _HighPivot;
	}

	public void LookAtAvatarT()
	{
		// Falls back to the current character when there is no target.
		if (avatarT == null)
		{
			if (CharacterManager.instance != null)
			{
				avatarT = CharacterManager.instance.GetCurrentCharacter().transform;
			}
		}

		if (avatarT == null)
		{
			return;
		}

		Vector3 Aim = new Vector3(avatarT.gameObject.transform.position.x, avatarT.gameObject.transform.position.y + 0.5f, avatarT.gameObject.transform.position.z);
		this.transform.LookAt(Aim);
	}

	private bool IsSingle = false;
	private float initTouchDist = 0f;

	private IEnumerator _HighlightZoomSingle(bool isZoom)
	{
		// Eases toward _minFOV when zooming in, or back toward _preFov otherwise, in 10-degree
		// target steps. The pivot follows the same formula, and the ceiling is _baseFOV while chat
		// is open.
		float targetValue = _camera.fieldOfView - _minFOV;
		float zoomValue = 0f;
		if (isZoom)
		{
			_preFov = _camera.fieldOfView;
			targetValue = _camera.fieldOfView - _minFOV;
		}
		else
		{
			targetValue = _preFov - _minFOV;
		}

		while (zoomValue < targetValue)
		{
			_CurrFOV = _camera.fieldOfView;
			zoomValue += targetValue * Time.deltaTime * 5;
			if (isZoom)
			{
				vtarget = _camera.fieldOfView - 10;

				if ((_baseFOV - _minFOV) != 0)
				{
					targetPivot = 1.0f - ((_CurrFOV - _minFOV) / (_baseFOV - _minFOV));
				}
				else
				{
					targetPivot = 0.5f;
				}
				htarget = targetPivot * 2.0f;


				if (_camera.fieldOfView < _minFOV)
				{
					_camera.fieldOfView = _minFOV;
					vtarget = _minFOV;
				}
			}
			else
			{
				vtarget = _camera.fieldOfView + 10;
				if ((_baseFOV - _minFOV) != 0)
				{
					targetPivot = 1.0f - ((_CurrFOV - _minFOV) / (_baseFOV - _minFOV));
				}
				else
				{
					targetPivot = 0.5f;
				}
				htarget = targetPivot * 2.0f;

				if (_camera.fieldOfView > _preFov)
				{
					_camera.fieldOfView = _preFov;
					vtarget = _preFov;
				}
			}

			if(isOpenChat)
			{
				if (vtarget > _baseFOV)
				{
					vtarget = _baseFOV;
				}
				else if (vtarget < _minFOV)
				{
					vtarget = _minFOV;
				}
			}
			else
			{
				if (vtarget > _maxFOV)
				{
					vtarget = _maxFOV;
				}
				else if (vtarget < _minFOV)
				{
					vtarget = _minFOV;
				}
			}

			_camera.fieldOfView = Mathf.Lerp(_camera.fieldOfView, vtarget, Time.deltaTime * 10);
			_HighPivot = Mathf.Lerp(_HighPivot, htarget, Time.deltaTime * 10);

			yield return null;
		}
	}

	public void SetCameraView(float _FOV)
	{
		vtarget = _FOV;
		_CurrFOV = _FOV;
		// An FOV above base gives htarget 0, so the camera is not lowered.
		if (_FOV <= _baseFOV)
		{
			if ((_baseFOV - _minFOV) != 0)
			{
				targetPivot = 1.0f - ((_CurrFOV - _minFOV) / (_baseFOV - _minFOV));
			}
			else
			{
				targetPivot = 0.5f;
			}
			htarget = targetPivot * 2.0f;
		}
		else
		{
			htarget = 0;
		}
	}


	private Animator cameraMoveAni;
	private void CreateCriticalMove ()
	{
		// Adds an Animator at runtime with root motion, so the clip moves this transform.
		cameraMoveAni = this.gameObject.AddComponent<Animator>();
		cameraMoveAni.applyRootMotion = true;
		RuntimeAnimatorController _runtime = RENNOTIA.AssetBundleManager.instance.Load ("Model/DirectCamera/DirectCameraTitle/Critical_Camera_Controller", false) as RuntimeAnimatorController;
		cameraMoveAni.runtimeAnimatorController = _runtime;
	}

	private bool isCriticalMove = false;
	public void CriticalCamera ()
	{
		if (this.gameObject.activeInHierarchy == false)
			return;

		if (cameraMoveAni == null)
		{
			return;
		}

		// Blocks overlapping runs; EndCriticalCamera clears the flag.
		if (isCriticalMove == true)
		{
			return;
		}

		isCriticalMove = true;
		cameraMoveAni.SetBool("OnCritical", isCriticalMove);
		cameraMoveAni.Play("Critical_Camera");
		StartCoroutine("EndCriticalCamera");
	}

	IEnumerator EndCriticalCamera ()
	{
		// Waits one frame after Play so the state read is the one switched to.
		yield return null;
		AnimatorStateInfo ani = cameraMoveAni.GetCurrentAnimatorStateInfo(0);
		// WaitForSeconds counts scaled time, so the wait does not advance while timeScale is 0.
		yield return new WaitForSeconds(ani.length);
		isCriticalMove = false;
		cameraMoveAni.SetBool("OnCritical", isCriticalMove);
		cameraMoveAni.Play("Normal");
	}

	public void JoysticReset()
	{
		if (_joystick != null)
		{
			_joystick.ResetJoystickPosition();
		}
	}

	public void SetHDR(bool _isHDR)
	{
		// Reads the Camera on this object; the local variable hides the _camera field.
		Camera _camera = GetComponent<Camera>();

		if (_camera != null)
		{
			_camera.allowHDR = _isHDR;
		}
	}


	#endregion

}
