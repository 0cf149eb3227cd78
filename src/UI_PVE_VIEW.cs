/*
 * Moves the PVE map camera sideways when the player holds and drags inside a screen region,
 * sliding it along the line between two limit points. SetMoveLimit sets the limits and slope, and
 * SetPossibleMove(true) enables dragging. Start converts the touch-region rates into pixel bounds
 * once.
 */
using UnityEngine;

public class UI_PVE_VIEW : MonoBehaviour 
{
	public float touch_rate_left = 0.35f;
	public float touch_rate_right = 1f;
	public float touch_rate_top = 0.2f;
	public float touch_rate_bottom = 1f;

	public float cameraSpeed = 2f;

	private float curPos_x;
	private Vector3 vecRigthLimit;
	private Vector3 vecLeftLimit;

	private float clickLimit_left;
	private float clickLimit_right;
	private float clickLimit_top;
	private float clickLimit_bottom;
	private bool isMove;
	private float rate;

	private float maxPressTime = 0.1f;
	private float curPressTime;

	// Use this for initialization
	void Start () {
		// With the default rates on a 1920x1080 screen, x must lie in 672..1920 and y in 0..864,
		// because the top and bottom rates are measured down from the top edge.
		clickLimit_left = touch_rate_left * Screen.width;
		clickLimit_right = touch_rate_right * Screen.width;
		clickLimit_top = Screen.height - touch_rate_top * Screen.height;
		clickLimit_bottom = Screen.height - touch_rate_bottom * Screen.height;
	}
	
	// Update is called once per frame
	void Update () {
		if ( !isMove )
			return;
        
		if( Input.GetMouseButton(0) ) {
            // 터치시 카메라 이동을 막고 싶은 영역 
            if (clickLimit_left > Input.mousePosition.x || clickLimit_right < Input.mousePosition.x)
                return;
            if (clickLimit_bottom > Input.mousePosition.y || clickLimit_top < Input.mousePosition.y)
                return;

            // 0.1초동안 눌려야만 카메라가 움직인다.
            if (curPressTime < maxPressTime) {
                // The timer advances only while the press is inside the region, and the reset on
                // button release below restarts it at zero for each new hold.
                curPressTime += Time.deltaTime;
                return;
            }

            if (Input.GetAxis("Mouse X") > 0 || Input.GetAxis("Mouse X") < 0) {
                // Mouse movement is inverted, so dragging right moves the camera left. A step that
                // would take x outside the limits is dropped rather than clamped, and y changes by
                // rate times the x step so the camera stays on the limit line.
                curPos_x = Input.GetAxisRaw("Mouse X") * Time.deltaTime * cameraSpeed * -1;
                if( ( curPos_x + transform.position.x ) >= vecLeftLimit.x ) {
                    if( ( curPos_x + transform.position.x ) <= vecRigthLimit.x ) {
                        transform.position += new Vector3(curPos_x, curPos_x * rate, 0);
                    }
                }
            }
        }

        if (Input.GetMouseButtonUp(0)) {
            curPressTime = 0;
        }
	}

	#region 외부호출
	// 카메라 플래그 변경
	public void SetCameraFlag(CameraClearFlags _flag)
	{
		gameObject.GetComponent<Camera>().clearFlags = _flag;
	}

	// 카메라 초기 셋팅
	public void SetCameraPos(Vector3 _pos)
	{
		transform.position = new Vector3(_pos.x, _pos.y, transform.position.z);
	}

	// 카메라 방향 초기셋팅
	public void SetCameraRot(Quaternion _rot)
	{
		transform.rotation = _rot;
	}

	// 카메라 이동 가능 유무
	public void SetPossibleMove(bool _isMove)
	{
		isMove = _isMove;
	}

	// 카메라 이동 셋팅
	public void SetMoveLimit(Vector3 _left, Vector3 _right)
	{
		SetMoveLimit_Left(_left);
		SetMoveLimit_Right(_right);
		// The slope of the line between the limits. Left (0,0) and right (10,2) give a rate of
		// 0.2, so an x step of -0.05 moves y by -0.01.
		rate = (_right.y - _left.y) / (_right.x - _left.x);
	}
	#endregion
	
    #region Private Method

	// 카메라 이동 한계선 셋팅 LEFT
	private void SetMoveLimit_Left(Vector3 _left)
	{
		vecLeftLimit = _left;
		// Both limits get the same y offset, so the slope computed in SetMoveLimit from the raw
		// points still holds between the shifted limits.
		vecLeftLimit.y += 0.73f;

		// A camera already beyond this limit is snapped onto the limit point, keeping its z.
		if (transform.position.x < vecLeftLimit.x)
			transform.position = new Vector3(vecLeftLimit.x, vecLeftLimit.y, transform.position.z);
	}

	// 카메라 이동 한계선 셋팅 RIGHT
	private void SetMoveLimit_Right(Vector3 _right)
	{
		vecRigthLimit = _right;
		vecRigthLimit.y += 0.73f;

		// The same snapping applies on the right side, using the shifted right limit.
		if (transform.position.x > vecRigthLimit.x)
			transform.position = new Vector3(vecRigthLimit.x, vecRigthLimit.y, transform.position.z);
	}
	#endregion
}
