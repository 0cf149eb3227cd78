/*
 * Result sequence step that shows one text value in a child label named "LabelValue", found
 * through an NGUIContainer. It ends itself once visibleTime has passed. SetData builds the
 * container if Awake has not run yet, then writes the text.
 */
using UnityEngine;

public class UI_ResultOneInfo : UI_Sequence
{
	#region Inspector_public
	
	public float visibleTime;
	
	#endregion
	
	#region Private_Variable

	private NGUIContainer ui_container;
	#endregion
	
	#region Unity_Standard_Function
	void Awake()
	{
		ui_container = new NGUIContainer( transform );
		if( ui_container != null )
			ui_container.GetNGUI<UILabel>( "LabelValue" );
	}

	
	#endregion
	
	public override void Activate()
	{
		
		if( currentSequenceComplete == true )
			return;
	}
	
	public override void SetData( string value_  )
	{
		if( ui_container == null )
			ui_container = new NGUIContainer( transform );

		((UILabel)ui_container.GetNGUI<UILabel>( "LabelValue" )).text = value_;
	}
	
	#region Util_Function
	public override void SetSequenceTime( float waitTime, float orderTime )
	{
		completedWait = waitTime;
		if ( visibleTime <= 0 )			// 인스펙터에 default 설정시 defalut 설정 시간을 반영.
			visibleTime = orderTime;
	}
	
	public override void SequenceUpdate ()
	{
		// No input or animation is awaited; the step ends on the first frame after visibleTime.
		currentTime += Time.deltaTime;
		if ( currentTime > visibleTime )
		{
			Deacitvate();
			return;
		}
	}
	#endregion
	
}
