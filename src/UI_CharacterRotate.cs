/*
 * Lets the user spin a character around its up axis by dragging the mouse and, once zoom is
 * enabled, move a camera with touch gestures. Update runs rotation and then zoom every frame.
 * Rotation only runs after ActiveRotate and a press on this object's collider. Zoom needs
 * CharacterZoomInit to supply the camera before it runs. Touch gestures set target height and
 * depth values that the camera eases toward, clamped to bounds derived from how far in it has
 * moved.
 */
using UnityEngine;

public class UI_CharacterRotate : MonoBehaviour
{
	
	private bool dragging = false;
	private float curPressTime = 0.0f;
	public float rotationSpeed = 10f;
	public float lerpSpeed = 1f;
	
	Vector3 speed = new Vector3();
	private Vector3 avgSpeed = new Vector3();
	
	/// <summary>
	/// A drag must be held this many seconds before rotation starts, so a quick tap does not spin
	/// the character.
	/// </summary>
	private float maxPressTime = 0.2f;

	private bool isRotate;

	public void ActiveRotate()
	{
		isRotate = true;
	}
	
	public void DeactiveRotate()
	{
		isRotate = false;
	}

	void OnMouseDown()
	{
		if(isRotate == false) return;

		curPressTime = 0f;
		dragging = true;
		LogMgr.Log (LogEnum.Default, "Touch Rotate Object");
	}
	
	void Update()
	{
		CharacterRotation ();
		CharacterZoom ();
	}
	 
	private void CharacterRotation()
	{
		if(isRotate == false) return;
		
		if (Input.GetMouseButton(0) && dragging)
		{
			if (curPressTime < maxPressTime)
			{
				curPressTime += Time.deltaTime;
				return;
			}
			
			speed = new Vector3(-Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"), 0);
			avgSpeed = Vector3.Lerp(avgSpeed, speed, Time.deltaTime * 2);
		}
		else
		{
			// Releasing the button zeroes speed on that frame, so rotation stops at once rather
			// than easing out.
			if (dragging)
			{
				curPressTime = 0f;
				speed = Vector3.zero;
				dragging = false;
			}
			float lerp = Time.deltaTime * lerpSpeed;
			speed = Vector3.Lerp(speed, Vector3.zero, lerp);
		}

		// Only the horizontal mouse axis is used. Its sign is flipped in speed, and the amount is
		// not scaled by frame time.
		transform.Rotate(transform.up * speed.x * rotationSpeed, Space.World);
	}

	#region Zoom Code
	
	private Vector3 BasicCameraPosition = new Vector3 (0.92f, 0.7f, -4.23f);
	private float MaxX = 0.92f;
	private float MinX = 0.3f;
	private float MaxY = 1.3f;
	private float MinY = 0.3f;
	private float MaxZ = -1.5f;
	private float MinZ = -4.23f;

	private bool isZoom =	false;
	private Camera CharacterCamera;
	private float CurrRange;
	private Vector3[] FirstTouch = new Vector3[2];
	private float[] FirstDis = new float[2];
	private float initTouchDist;
	private float ztarget, htarget, vtarget;
	private float _timeSpeed  = 5.0f;
	
	public void SetIsZoom (bool value)
	{
		isZoom = value;
	}

	/// <summary>
	/// Places the camera at its base position and resets the targets to match it, so the first zoom
	/// frame does not jump. It must run before SetIsZoom(true), or CharacterZoom will use a null
	/// camera.
	/// </summary>
	public void CharacterZoomInit(Camera _camera)
	{
		CharacterCamera = _camera;
		CharacterCamera.gameObject.transform.localPosition = BasicCameraPosition;

		MaxX = BasicCameraPosition.x;
		MinZ = BasicCameraPosition.z;
		ztarget = MinZ;
		htarget = BasicCameraPosition.y;
		vtarget = MaxX;

		isZoom = true;
	}
	
	private void CharacterZoom ()
	{
		if (isZoom == false)
			return;
		
		if (Input.touchCount.Equals (1)) {
			// These distances are taken before FirstTouch is refreshed, so on a Began frame they
			// are measured from the previous touch's start.
			float ydis = Mathf.Abs (FirstTouch [0].y - Input.GetTouch (0).position.y);
			float xdis = Mathf.Abs (FirstTouch [0].x - Input.GetTouch (0).position.x);
			
			if (Input.GetTouch (0).phase.Equals (TouchPhase.Began)) {
				FirstTouch [0] = Input.GetTouch (0).position;
			}
			
			// A mostly vertical swipe of more than 10 pixels moves the height target 0.25 from the
			// current height. Dragging down raises the camera, and dragging up lowers it.
			if ((ydis > xdis) && (ydis > 10f)) {
				if (Input.GetTouch (0).phase.Equals (TouchPhase.Moved)) {
					if (FirstTouch [0].y > Input.GetTouch (0).position.y) {
						htarget = CharacterCamera.gameObject.transform.localPosition.y + 0.25f;
					} else if (FirstTouch [0].y < Input.GetTouch (0).position.y) {
						htarget = CharacterCamera.gameObject.transform.localPosition.y - 0.25f;
					}
				}
			}
		}//end of if(Input.touchCount.Equals(1))
		else if (Input.touchCount.Equals (2)) {
			float dis = Vector2.Distance (Input.GetTouch (0).position, Input.GetTouch (1).position);
			
			if (Input.GetTouch (1).phase.Equals (TouchPhase.Began)) {
				FirstTouch [0] = Input.GetTouch (0).position;
				FirstTouch [1] = Input.GetTouch (1).position;
				initTouchDist = dis;
			}
			
			float currDis0 = Vector2.Distance (FirstTouch [0], Input.GetTouch (0).position);
			float currDis1 = Vector2.Distance (FirstTouch [1], Input.GetTouch (1).position);
			if (((currDis0 > 10f) && (Input.GetTouch (0).phase.Equals (TouchPhase.Moved))) || ((currDis1 > 10f) && (Input.GetTouch (1).phase.Equals (TouchPhase.Moved)))) {
				// Spreading the fingers steps the depth target 0.25 toward MaxZ (closer), and
				// pinching steps it toward MinZ.
				if (dis > initTouchDist) {
					if (CharacterCamera.gameObject.transform.localPosition.z < MaxZ)
						ztarget = CharacterCamera.gameObject.transform.localPosition.z + 0.25f;
				} else if (dis < initTouchDist) {
					if (CharacterCamera.gameObject.transform.localPosition.z > MinZ)
						ztarget = CharacterCamera.gameObject.transform.localPosition.z - 0.25f;
				}
				
				// The reference points are reset after each step, so each later move is judged
				// from the last one.
				FirstTouch [0] = Input.GetTouch (0).position;
				FirstTouch [1] = Input.GetTouch (1).position;
				
				if (FirstDis [0] < currDis0) {
					FirstDis [0] = currDis0;
				}
				if (FirstDis [1] < currDis1) {
					FirstDis [1] = currDis1;
				}
			}
		}//end of else if(Input.touchCount.Equals(2))
		
		if (Input.touchCount > 1) {
			if (Input.GetTouch (1).phase.Equals (TouchPhase.Ended)) {
				FirstDis [1] = 0.0f;
			}
		}
		if (Input.touchCount > 0) {
			if (Input.GetTouch (0).phase.Equals (TouchPhase.Ended)) {
				FirstDis [0] = 0.0f;
			}
		}
		
		float y = Mathf.Lerp (CharacterCamera.transform.localPosition.y, htarget, Time.deltaTime * _timeSpeed);
		float z = Mathf.Lerp (CharacterCamera.transform.localPosition.z, ztarget, Time.deltaTime * _timeSpeed);
		
		// The value is 0 at MinZ (-4.23, farthest) and 1 at MaxZ (-1.5). For example, z = -2.865
		// gives 0.5.
		CurrRange = 1f - Mathf.Abs ((z - MaxZ) / (MinZ - MaxZ));
		
		// x slides from 0.92 when far to 0.3 when nearest.
		vtarget = BasicCameraPosition.x - ((MaxX - MinX) * CurrRange);
		
		// When far, both bounds equal the base height of 0.7, so height is locked. When nearest,
		// the band opens to 0.3 to 1.3.
		float upBounds = BasicCameraPosition.y + (MaxY - BasicCameraPosition.y) * CurrRange;
		float dnBounds = BasicCameraPosition.y - (BasicCameraPosition.y - MinY) * CurrRange;
		float x = vtarget;
		
		// Each clamp also writes back to its target, so later easing does not keep pulling past
		// the bound.
		if (y > upBounds) {
			y = htarget = upBounds;
		} else if (y < dnBounds) {
			y = htarget = dnBounds;
		}
		
		if (x > MaxX) {
			x = vtarget = MaxX;
		} else if (x < MinX) {
			x = vtarget = MinX;
		}
		
		if (z > MaxZ) {
			z = ztarget = MaxZ;
		} else if (z < MinZ) {
			z = ztarget = MinZ;
		}
		
		CharacterCamera.transform.localPosition = new Vector3 (x, y, z);
	}
	
	#endregion
}
