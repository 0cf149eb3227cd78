/*
 * Runs the same half-second HUD fade as UI_ResultDirection, but for the three MMO-layout panels
 * found by fixed child paths in Awake. EventStartDirection logs an error, resets the timer and
 * installs DirectionUpdate as the per-frame delegate. That step lowers the panels' alpha from 1
 * toward 0 and clears itself when the time is used up.
 */
using UnityEngine;

public class UI_ResultDirection_mmo : MonoBehaviour {
	
	UIPanel monster_info;
	UIPanel buttons_bottomright;
	UIPanel button_shinmu;
	
	delegate void update_func();
	
	update_func direction_update;
	private float direction_time = 0.5f;
	private float remain_time	 = 0.5f;
	
	public void Awake () {
		monster_info = transform.Find("UI/Field/MonsterInfo_MMO").GetComponent<UIPanel>();
		buttons_bottomright = transform.Find("UI/Common/Bottom_Right/UI_InGameAction").GetComponent<UIPanel>();
		button_shinmu = transform.Find("UI/Common/Bottom_Right/UI_InGameShinmu").GetComponent<UIPanel>();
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
		LogMgr.LogError(LogEnum.Default, "What!!!!! Revert Code");
		remain_time = direction_time;
		direction_update = DirectionUpdate;
	}
	
	public void	DirectionUpdate()
	{

		// Remaining fraction of the fade, e.g. 0.25 s left of 0.5 gives alpha 0.5.
		float timeCut = remain_time/direction_time;
		
		if(monster_info)
			monster_info.alpha = timeCut;
		if(buttons_bottomright)
			buttons_bottomright.alpha = timeCut;
		if(button_shinmu)
			button_shinmu.alpha = timeCut;
		
		remain_time -= Time.deltaTime;
		if( remain_time <= 0.0f )
		{
			direction_update = null;
		}
	}
	
}
