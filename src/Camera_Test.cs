/*
 * Follows a unit with this camera, either at an offset taken in Init or at a target view
 * transform. In field scenes it adds pinch zoom, which changes field of view and lowers the camera
 * by a pivot height. Start reads the option limits, marks the scene as a field unless it is a
 * private or guild lobby, and calls Init. Update then moves the camera, runs CameraZoomTouch and
 * then Targetlook. vtarget and htarget are shared by the pinch code, the highlight coroutine and
 * SetCameraView, and are eased toward every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UniversalMobileJoystick;

public class Camera_Test : MonoBehaviour
{
    public bool isOpenChat { get; set; }

    [SerializeField]
    public Transform unit;
    public bool staticCameraPosition;
    /// <summary>
    /// Offset from the unit that Init places the camera at when staticCameraPosition is set.
    /// </summary>
    Vector3 distanceBetweenCamAndStartPos = new Vector3(0f, 4.5f, -3.5f);

    
    Vector3 relativePos;     //유지할 포지션
    Quaternion relativeRot;  //유지할 회전

    private bool isTargetView;
    private Transform targetView;
    private Vector3 beforePos;

    /// <summary>
    /// True in every scene except private and guild lobbies. Zoom, look and the FOV setup run only
    /// when it is true, and rotation smoothing only when it is false.
    /// </summary>
    private bool IsFieldLobby;

	// 필드에서 카메라 줌 기능 사용
    private float initTouchDist;

	float _minFOV = 20f;
	float _maxFOV = 60f;
	/// <summary>
	/// Starting FOV, replaced by the saved option value in Init. The pivot is zero at this FOV and
	/// grows as the FOV falls toward _minFOV.
	/// </summary>
	float _baseFOV = 35f;

	UMJ_Joystick _joystick;
	Camera _camera;
	/// <summary>
	/// Touch positions at pinch start, reset to the current positions after each counted step, so
	/// distances measure movement since the last step.
	/// </summary>
	Vector3[] FirstTouch = new Vector3[2];
	float[] FirstDis = new float[2];
	
	float _CurrFOV = 0;
	float _preFov = 0;

	/// <summary>
	/// Height the camera is lowered by, eased toward htarget. Targetlook re-aims whenever it
	/// changes.
	/// </summary>
	float _HighPivot = 0;
	float _AnglePivot = 0;
	Vector3 _firstAngle;

	/// <summary>
	/// vtarget is the FOV eased toward each frame. htarget is twice targetPivot, so a pivot of 0.5
	/// gives 1.
	/// </summary>
	float vtarget = 0;
	float htarget = 0;
	float targetPivot = 0;
    
    void Start()
    {
		_minFOV = GameOption.instance.minFOV;
		_maxFOV = GameOption.instance.maxFOV;

        if (GlobalUtil.GetApplicationLoaded_SceneType() != E_SceneType.PRIVATELOBBY &&
            GlobalUtil.GetApplicationLoaded_SceneType() != E_SceneType.GUILDLOBBY)
            IsFieldLobby = true;
        else
            IsFieldLobby = false;

        if (unit != null)
        {
            if (UI_WorldMap.instance != null)
                UI_WorldMap.instance.Initialize();

            Init(unit);

            isOpenChat = false;
        }

		// HDR follows the saved option and is applied to the Camera on this object.
		SetHDR(GameOption.instance.isHDR);
	}

    // Update is called once per frame
    void Update()
    {
        if (unit == null)
            return;
        
        // In target view, the chat shift is applied by moving targetView temporarily and restoring
        // its local position after reading its world position. The shift is therefore in the
        // target's parent space.
        if (isTargetView)
        {
            beforePos = targetView.localPosition;
            targetView.localPosition += GetChatMovePos(isTargetView);
            Vector3 mPoint = targetView.position;

			CameraZoomTouch();
			mPoint.y -= _HighPivot;

			// 채팅창 같이 열었을때 시점 문제 해결
            this.transform.position = Vector3.Lerp(this.transform.position, mPoint, Time.deltaTime * 1000f);
            // Rotation eases toward the target only outside field scenes; in field scenes
            // Targetlook aims the camera instead.
            if (IsFieldLobby == false)
            {
                this.transform.rotation = Quaternion.Lerp(this.transform.rotation, targetView.rotation, Time.deltaTime * 5f);
            }

            targetView.localPosition = beforePos;
        }
        else
        {
            // 이동 : relativePos = 회전되지 않는 위치
            Vector3 calPoint = unit.position + relativePos + GetChatMovePos(isTargetView);

			CameraZoomTouch();
			// Lowering by the pivot height adds to the FOV change when zooming in.
			calPoint.y -= _HighPivot;

			// 채팅창 같이 열었을때 시점 문제 해결
            this.transform.position = Vector3.Lerp(this.transform.position, calPoint, Time.deltaTime * 1000f);
            if (IsFieldLobby == false)
            {
                this.transform.rotation = Quaternion.Lerp(this.transform.rotation, relativeRot, Time.deltaTime * 5f);
            }            
        }

		Targetlook();
    }

    void TargetViewEnter (Transform target)
    {
        isTargetView = true;
        targetView = target;
    }

    void TargetViewExit()
    {
        isTargetView = false;
    }

    /// <summary>
    /// Records the offset and rotation kept while following. In field scenes it also aims 0.5 above
    /// the unit, finds the joystick by scene path, and sets Camera.main's FOV from the option.
    /// </summary>
    public void  Init(Transform target)
    {
        unit = target;
        LogMgr.Log(LogEnum.Default, unit.transform.position - this.transform.position);
        if (staticCameraPosition)
        {
            this.transform.position = unit.transform.position + distanceBetweenCamAndStartPos;
        }

        // relativePos is in world axes, so the offset never rotates with the unit.
        relativePos = this.transform.position - unit.position;
        relativeRot = this.transform.rotation;

		if (IsFieldLobby == true)
		{
			Vector3 cPoint = new Vector3(unit.transform.position.x, unit.transform.position.y + 0.5f, unit.transform.position.z);
			this.transform.LookAt(cPoint);

			// CameraZoomTouch does nothing while _joystick stays null, so a missing controller
			// disables pinch zoom.
			GameObject controller = GameObject.Find("InGameManager(Clone)/UI_InGame/_UMJmanager/UMJStatic");
            if ( controller != null)
                _joystick = controller.GetComponent<UMJ_Joystick>();
            else
            {
                // 튜토리얼 같은 필드 대응 로비에 컨트롤러가 있을경우
                controller = GameObject.Find("_UMJmanager/UMJStatic");
                if( controller != null)
                    _joystick = controller.GetComponent<UMJ_Joystick>();
            }
				
			_camera = Camera.main;

			if (GameOption.instance != null)
				_baseFOV = GameOption.instance.GetCameraFOV ();

			_camera.fieldOfView = _baseFOV;
			_CurrFOV = _camera.fieldOfView;
			// Yaw and roll saved here are restored by Targetlook after each LookAt, so only pitch
			// changes.
			_firstAngle = _camera.transform.eulerAngles;

			vtarget = _CurrFOV;
			_preFov = _baseFOV;
		}
    }

    // 채팅창을 열때 채팅창 포지션의 방해를 받지 않도록 수정
    public void SetChatMovePos(bool _isOpend)
    {
        this.isOpenChat = _isOpend;
    }
    
    /// <summary>
    /// On the world map, the shift grows with the option's camera distance for the current FOV. For
    /// example, a distance of 50 gives calc 0.5 and an x shift of -1.5. Elsewhere the shift is -0.5
    /// in target view and -1 otherwise, and only that case reads the parameter.
    /// </summary>
    public Vector3 GetChatMovePos(bool _isTargetView)
    {
        if (isOpenChat)
        {
            if(GlobalUtil.GetCheckWorldmap())
            {
                float calc = GameOption.instance.GetChangeCameraDis(GameOption.instance.GetCameraFOV()) * 0.01f;
                float moveValue = -1 * (calc * 2 + 0.5f);

                return new Vector3(moveValue, 0, 0);
			}
			else
			{
				if (_isTargetView == true)
					return new Vector3(-0.5f, 0, 0f);
				else
					return new Vector3(-1f, 0, 0f);
			}
        }

        return Vector3.zero;
    }

	//2차 수정사항
	void CameraZoomTouch()
	{
        // Zoom is frozen while chat is open, outside field scenes, or without a joystick. The FOV
        // lerp at the end is then skipped too.
        if (isOpenChat)
            return;

		if (unit == null)
			return;

		if (IsFieldLobby == false)
			return;

		if (_joystick == null)
			return;

		// Pinching is read only while the joystick is not held.
		if (_joystick.TouchDown == false)
		{
			if(Input.touchCount > 1)
			{
				float dist = Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);

				// The second finger landing starts a pinch, storing the start positions and
				// distance.
				if(Input.GetTouch(1).phase.Equals(TouchPhase.Began))
				{
					FirstTouch[0] = Input.GetTouch(0).position;
					FirstTouch[1] = Input.GetTouch(1).position;

                    initTouchDist = dist;
				}

				float Dis0 = Vector2.Distance(FirstTouch[0], Input.GetTouch(0).position);
				float Dis1 = Vector2.Distance(FirstTouch[1], Input.GetTouch(1).position);
				
				_CurrFOV = _camera.fieldOfView;

				// A step counts only once a finger has moved more than 10 pixels since the last
				// step. Each counted step moves vtarget by 5 from the current FOV.
				if( (Dis0 > 10f && Input.GetTouch(0).phase.Equals(TouchPhase.Moved)) || (Dis1 > 10f && Input.GetTouch(1).phase.Equals(TouchPhase.Moved)) )
				{
                    // Spreading the fingers zooms in. The pivot is set only at or below the base
                    // FOV, so zooming in from above base leaves htarget as it was.
                    if (dist > initTouchDist)
					{
						if(_camera.fieldOfView > _minFOV)
						{
							vtarget = _camera.fieldOfView - 5f;
							
							if( _camera.fieldOfView <= _baseFOV )
							{
							
								// Pivot goes from 0 at base FOV to 1 at min FOV, taken from the FOV
								// stepped to. With min 20 and base 35 at FOV 27.5 it is 0.5, so
								// htarget is 1. The zero check avoids dividing by zero when base
								// equals min.
								if( (_baseFOV - _minFOV) != 0f)
									targetPivot = Mathf.Clamp01(1f - ((vtarget - _minFOV) / (_baseFOV-_minFOV)));
								else
									targetPivot = 0.5f;

								htarget = targetPivot*2f;
							}
						}
					}
					else if (dist < initTouchDist)
					{
						if(_camera.fieldOfView < _maxFOV)
						{
							vtarget = _camera.fieldOfView + 5f;

							// Pinching in below the base FOV recomputes the pivot from the new
							// target; at or above base it resets htarget to 0. For example, with
							// min 20 and base 35, an FOV of 30 gives vtarget 35, a pivot of 0 and
							// htarget 0.
							if( _camera.fieldOfView < _baseFOV )
							{
								if( (_baseFOV - _minFOV) != 0f)
									targetPivot = Mathf.Clamp01(1f - ((vtarget - _minFOV) / (_baseFOV-_minFOV)));
								else
									targetPivot = 0.5f;

								htarget = targetPivot*2f;
							}
							else
							{
								htarget = 0;
							}
						}
					}

					if(vtarget > _maxFOV)
						vtarget = _maxFOV;
					else if(vtarget < _minFOV)
						vtarget = _minFOV;

					FirstTouch[0] = Input.GetTouch(0).position;
					FirstTouch[1] = Input.GetTouch(1).position;

                    // Keeps the largest step distances; they are reset to zero when fingers lift.
                    if (FirstDis[0] < Dis0)
                    {
                        FirstDis[0] = Dis0;
					}

                    if (FirstDis[1] < Dis1)
                    {
                        FirstDis[1] = Dis1;
					}
				}
			}

			if(Input.touchCount > 1)
			{
				if(Input.GetTouch(1).phase.Equals(TouchPhase.Ended) || Input.GetTouch(0).phase.Equals(TouchPhase.Ended))
				{
					FirstDis[1] = 0f;
					if( GameOption.instance != null)
					{
						// The FOV is saved when either finger lifts, which is the end of the
						// pinch.
						GameOption.instance.SetCameraFOV(vtarget);
					}
				}
			}
			if (Input.touchCount > 0)
			{
				if(Input.GetTouch(0).phase.Equals(TouchPhase.Ended))
				{
					FirstDis[0] = 0f;
				}
			}
		}

		// Eases the FOV and pivot toward their targets by deltaTime*10, about 0.17 at 60 frames
		// per second, then clamps the FOV to the limits.
		_camera.fieldOfView = Mathf.Lerp(_camera.fieldOfView, vtarget, Time.deltaTime*10f);
		_HighPivot = Mathf.Lerp(_HighPivot, htarget, Time.deltaTime*10f);

		if( _camera.fieldOfView > _maxFOV)
			_camera.fieldOfView = _maxFOV;
		else if(_camera.fieldOfView < _minFOV)
			_camera.fieldOfView = _minFOV;
	}

	//2차 수정사항
	void Targetlook()
	{
		if (unit == null)
			return;

		if (IsFieldLobby == false)
			return;

		// Re-aims only when the pivot changed since the last frame. It looks 0.5 above the unit
		// and keeps only the new pitch.
		if(!_AnglePivot.Equals(_HighPivot))
		{
			Vector3 lookPoint = new Vector3(unit.transform.position.x, unit.transform.position.y + 0.5f, unit.transform.position.z);
			
			this.transform.LookAt(lookPoint);

			this.transform.eulerAngles = new Vector3(transform.eulerAngles.x, _firstAngle.y, _firstAngle.z);
		}

		_AnglePivot = _HighPivot;
	}

	//2차 수정사항
	public void HighlightZoom(bool isZoom)
	{
        if (IsFieldLobby == true)
        {
            // Stops a running zoom first, so only one highlight zoom runs at a time. StopCoroutine
            // by name only stops coroutines that were started by name.
            this.StopCoroutine("_HighlightZoomSingle");
            this.StartCoroutine("_HighlightZoomSingle", isZoom);
        }
		
    }

	IEnumerator _HighlightZoomSingle(bool isZoom)
	{
		// Loops until zoomValue passes targetValue: the gap from the FOV to _minFOV when zooming
		// in, or from the saved FOV when zooming out. Each frame adds targetValue*deltaTime*5, so
		// the loop lasts about 0.2 seconds whatever the gap. A gap of zero or less ends it at
		// once.
		float targetValue = _camera.fieldOfView - _minFOV;
		float zoomValue = 0f;

		if (isZoom == true)
        {
			// Zooming in saves the current FOV so that zooming out can return to it.
			_preFov = _camera.fieldOfView;
			targetValue = (_camera.fieldOfView-_minFOV);
		}
        else
        {
			targetValue = (_preFov-_minFOV);
		}

		while(zoomValue < targetValue)
		{
			_CurrFOV = _camera.fieldOfView;
			zoomValue = zoomValue + (targetValue * Time.deltaTime *5f);

			if(isZoom == true)
			{
				// Each frame the target is 10 below the current FOV, and the pivot comes from the
				// current FOV without clamping.
				vtarget = _camera.fieldOfView - 10f;

				if( (_baseFOV - _minFOV) != 0f)
					targetPivot = 1f - ((_CurrFOV - _minFOV) / (_baseFOV-_minFOV));
				else
					targetPivot = 0.5f;

				htarget = targetPivot*2f;

				if(_camera.fieldOfView < _minFOV)
				{
					_camera.fieldOfView = _minFOV;
					vtarget = _minFOV;
				}
			}
			else
			{
				vtarget = _camera.fieldOfView + 10f;

				if( (_baseFOV - _minFOV) != 0f)
					targetPivot = 1f - ((_CurrFOV - _minFOV) / (_baseFOV-_minFOV));
				else
					targetPivot = 0.5f;

				htarget = targetPivot*2f;

				// Zooming out stops at the saved FOV.
				if(_camera.fieldOfView > _preFov)
				{
					_camera.fieldOfView = _preFov;
					vtarget = _preFov;
				}
			}

            // With chat open, the target stays between _minFOV and _baseFOV; otherwise it stays
            // within the option limits.
            if (isOpenChat)
            {
                if (vtarget > _baseFOV)
                    vtarget = _baseFOV;
                else if (vtarget < _minFOV)
                    vtarget = _minFOV;
            }
            else if (vtarget > _maxFOV)
            {
                vtarget = _maxFOV;
            }
            else if (vtarget < _minFOV)
            {
                vtarget = _minFOV;
            }

            // Update may ease the same values again in the same frame through CameraZoomTouch.
            _camera.fieldOfView = Mathf.Lerp(_camera.fieldOfView, vtarget, Time.deltaTime*10f);
			_HighPivot = Mathf.Lerp(_HighPivot, htarget, Time.deltaTime*10f);

			yield return null;
		}
	}

	//QA 빌드용 데이터 처리
	void zoomTest()
	{
		// Keypad 1 and 2 step the FOV target down or up by 5 like a pinch. The pivot comes from
		// the current FOV rather than the target, without clamping.
		_CurrFOV = _camera.fieldOfView;

		if (Input.GetKey(KeyCode.Keypad1))
		{
			if(_camera.fieldOfView > _minFOV)
			{
				vtarget = _camera.fieldOfView - 5f;

				if( _camera.fieldOfView <= _baseFOV )
				{
					if( (_baseFOV - _minFOV) != 0f)
						targetPivot = 1f - ((_CurrFOV - _minFOV) / (_baseFOV-_minFOV));
					else
						targetPivot = 0.5f;

					htarget = targetPivot*2f;
				}
			}

			if(vtarget > _maxFOV)
				vtarget = _maxFOV;
			else if(vtarget < _minFOV)
				vtarget = _minFOV;
		}
		else if (Input.GetKey(KeyCode.Keypad2))
		{
			if(_camera.fieldOfView < _maxFOV)
			{
				vtarget = _camera.fieldOfView + 5f;

				if( _camera.fieldOfView < _baseFOV )
				{
					if( (_baseFOV - _minFOV) != 0f)
						targetPivot = 1f - ((_CurrFOV - _minFOV) / (_baseFOV-_minFOV));
					else
						targetPivot = 0.5f;

					htarget = targetPivot*2f;
				}
				else
				{
					htarget = 0;
				}
			}

			if(vtarget > _maxFOV)
				vtarget = _maxFOV;
			else if(vtarget < _minFOV)
				vtarget = _minFOV;
		}

		_camera.fieldOfView = Mathf.Lerp(_camera.fieldOfView, vtarget, Time.deltaTime*10f);
		_HighPivot = Mathf.Lerp(_HighPivot, htarget, Time.deltaTime*10f);
		
		if( _camera.fieldOfView > _maxFOV)
			_camera.fieldOfView = _maxFOV;
		else if(_camera.fieldOfView < _minFOV)
			_camera.fieldOfView = _minFOV;

	}

	//QA 빌드용 FOV Value Custom
	public void SetCameraView(float _FOV)
	{
		// Sets the targets directly from the given FOV without clamping. At or below the base FOV
		// the pivot follows it, so min 20, base 35 and an FOV of 20 give htarget 2. Above base,
		// htarget is 0.
		vtarget =_FOV;
		_CurrFOV = _FOV;

		if( _FOV <= _baseFOV )
		{
			if( (_baseFOV - _minFOV) != 0f)
				targetPivot = 1f - ((_CurrFOV - _minFOV) / (_baseFOV-_minFOV));
			else
				targetPivot = 0.5f;

			htarget = targetPivot*2f;
		}
		else
		{
			htarget = 0;
		}
	}

	public void SetHDR(bool _isHDR)
	{
		// Reads this object's own Camera, which may differ from the Camera.main used for zoom.
		// Without a Camera, nothing changes.
		Camera currCamera = this.GetComponent<Camera>();

		if(currCamera != null)
			currCamera.allowHDR = _isHDR;
	}
}
