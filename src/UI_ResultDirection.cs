/*
 * Fades out the in-game HUD over half a second once a direction event starts, giving the panels
 * and the three joystick GUITextures the same alpha. Awake resolves the panels by child path and
 * leaves any missing one null. The joystick textures are looked up without that check.
 * EventStartDirection resets the timer and installs DirectionUpdate as the per-frame delegate,
 * which Update calls until it clears itself.
 */
using UnityEngine;

public class UI_ResultDirection : MonoBehaviour {

	GUITexture textrue_stick;
	GUITexture textrue_stickbg;
	GUITexture textrue_stickzone;
	UIPanel user_info;
	UIPanel buttons_topleft;
	UIPanel monster_info;
	UIPanel buttons_bottomright;
	UIPanel button_shinmu;

	delegate void update_func();

	/// <summary>
	/// Per-frame step run by Update; null means no fade is in progress.
	/// </summary>
	update_func direction_update;
	/// <summary>
	/// Fade length in seconds; remain_time counts down from this value.
	/// </summary>
	private float direction_time = 0.5f;
	private float remain_time	 = 0.5f;
	
	public void Awake () {

		Transform trans = null;
		if( (trans = transform.Find("UI/UserInfo")) != null )
			user_info = trans.GetComponent<UIPanel>();
		if( (trans = transform.Find("UI/Buttons_TopLeft")) != null )
			buttons_topleft = trans.GetComponent<UIPanel>();
		if( (trans = transform.Find("UI/MonsterInfo")) != null )
			monster_info = trans.GetComponent<UIPanel>();
		if( (trans = transform.Find("UI/Buttons_BottomRight")) != null )
			buttons_bottomright = trans.GetComponent<UIPanel>();
		if( (trans = transform.Find("UI/Button_Shinmu")) != null )
			button_shinmu = trans.GetComponent<UIPanel>();

		textrue_stick = transform.Find("_UMJmanager/UMJStatic/UMJJoystick").GetComponent<UnityEngine.GUITexture>();
		textrue_stickbg = transform.Find("_UMJmanager/UMJStatic/UMJJoystickBackgr").GetComponent<UnityEngine.GUITexture>();
		textrue_stickzone = transform.Find("_UMJmanager/UMJStatic/UMJTouchZone").GetComponent<UnityEngine.GUITexture>();

	}

	public void Start () {
	
	}
	
	public void Update () {

		if( direction_update == null )
			return;

		//delegate 사용하는 방법.
		direction_update();
	}

	public void	EventStartDirection( EventManager.EventParam event_param_ )
	{
		// Starting again mid-fade jumps back to full alpha.
		remain_time = direction_time;
		direction_update = DirectionUpdate;
	}

	public void	DirectionUpdate()
	{

		// Fraction of the fade left, from 1 at the start toward 0. For example, 0.2 s left of 0.5
		// gives alpha 0.4. The decrement comes after, so the last value written is from the frame
		// before the timer reaches zero.
		float timeCut = remain_time/direction_time;

		if(user_info)
			user_info.alpha = timeCut;
		if(buttons_topleft)
			buttons_topleft.alpha = timeCut;
		if(monster_info)
			monster_info.alpha = timeCut;
		if(buttons_bottomright)
			buttons_bottomright.alpha = timeCut;
		if(button_shinmu)
			button_shinmu.alpha = timeCut;
		// Only alpha changes; the RGB channels are copied from the current color.
		if(textrue_stick)
			textrue_stick.color = new Color( textrue_stick.color.r, textrue_stick.color.g, textrue_stick.color.b, timeCut );
		if(textrue_stickbg)
			textrue_stickbg.color = new Color( textrue_stickbg.color.r, textrue_stickbg.color.g, textrue_stickbg.color.b, timeCut );
		if(textrue_stickzone)
			textrue_stickzone.color = new Color( textrue_stickzone.color.r, textrue_stickzone.color.g, textrue_stickzone.color.b, timeCut );

		remain_time -= Time.deltaTime;
		if( remain_time <= 0.0f )
		{
			// Clearing the delegate makes Update return early from the next frame on.
			direction_update = null;
		}
	}
	
}
