/*
 * Moves one obtained-item slot sideways with a TweenPosition. InitGetItemSlot adds the tween only
 * when not skipping, so skipped slots never move. Each StartMoveGetItemSlot plays one step, and
 * the finish callback EndMoveGetItemSlot re-aims the next step from the new position.
 */
using UnityEngine;

public class UI_ResultGetItemSlot : MonoBehaviour 
{

#region Inspector_public
#endregion
	
#region Private_Variable

	private float moveValue;
	private TweenPosition tweenPos = null;

#endregion

#region Util_Function

	public void InitGetItemSlot( float _moveValue, float _moveDuration, bool _isSkip = false)
	{
		moveValue = _moveValue;
		
		if( _isSkip == false )
		{
			tweenPos = gameObject.AddComponent<TweenPosition>();
			tweenPos.duration = _moveDuration;
			tweenPos.eventReceiver = gameObject;
			// The finish callback is resolved by name on this object.
			tweenPos.callWhenFinished = "EndMoveGetItemSlot";
			
			SetTweenNextPos();
		}
	}

	public void StartMoveGetItemSlot()
	{
		MoveTween();
	}

	public void EndMoveGetItemSlot()
	{
		SetTweenNextPos();
		
		if( tweenPos != null )
			tweenPos.enabled = false;
		
	}
	public void StopTweenPos()
	{
		if( tweenPos != null )
			tweenPos.enabled = false;
	}
	private void SetTweenNextPos()
	{
		if( tweenPos != null )
		{
			Vector3 nowPos = this.transform.localPosition;
			
			// The start is 142 past the current x and the end is the current x plus moveValue,
			// with y and z at 0. For example, at x 0 with moveValue 50 the tween runs from 142 to
			// 50.
			tweenPos.from = new Vector3( nowPos.x + 142, 0, 0 );
			tweenPos.to = new Vector3( nowPos.x + moveValue, 0, 0 );
			
			tweenPos.ResetToBeginning();
			// Rewound and left disabled until MoveTween enables and plays it.
			tweenPos.enabled = false;
		}
	}
	private void MoveTween()
	{
		if( tweenPos != null )
		{
			tweenPos.enabled = true;
			tweenPos.PlayForward();
		}
	}
#endregion
}
