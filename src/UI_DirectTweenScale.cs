/*
 * Plays a scale tween from scale_from each time the object is enabled, and when it finishes either
 * marks a panel dirty or nudges the object's z briefly so it redraws. InitTween finds or adds the
 * TweenScale and routes its finish callback to SetPanelDirty.
 */
using UnityEngine;
using System.Collections;

public class UI_DirectTweenScale : MonoBehaviour
{
	TweenScale tweenScaleSc = null;

	public UIPanel useDirty_panel;
	public Vector3 scale_from = new Vector3(0, 0, 0.1f);
	public float duration = 0.15f;

	void Awake()
	{
		// Starts disabled; each later enabling replays the tween from the beginning if one is
		// cached.
		this.enabled = false;
	}

	void OnEnable()
	{
		if( tweenScaleSc ){
			tweenScaleSc.ResetToBeginning();
			tweenScaleSc.PlayForward();
		}
	}
	
	void InitTween()
	{
		if (tweenScaleSc == null){
			tweenScaleSc = gameObject.GetComponent<TweenScale>();
			if (tweenScaleSc == null){
				tweenScaleSc = gameObject.AddComponent<TweenScale>();
				// from and duration are applied only to a newly added tween; an existing one keeps
				// its own values.
				tweenScaleSc.from = scale_from;
				tweenScaleSc.duration = duration;
			}
			tweenScaleSc.eventReceiver = gameObject;
			tweenScaleSc.callWhenFinished = "SetPanelDirty";

			if(transform.GetComponent<UI_Resolution>() != null){
				// With UI_Resolution present, the end scale comes from its x and y with z 0;
				// otherwise it is 1.
				tweenScaleSc.to = new Vector3(UI_Resolution.x, UI_Resolution.y, 0);
			}else{
				tweenScaleSc.to = Vector3.one;
			}
		}
	}
	
	// tween animation finished message receiver
	void SetPanelDirty()
	{
		if ( useDirty_panel != null ){
			useDirty_panel.SetDirty ();
		}else{
			StartCoroutine( _SetResetPos() );
		}
	}
	
	IEnumerator _SetResetPos()
	{
		Vector3 tempPos = transform.localPosition;
		// z is set to 0.1, then back to 0 after 0.01 s.
		tempPos.Set ( transform.localPosition.x, transform.localPosition.y, 0.1f );
		transform.localPosition = tempPos;
		
		yield return new WaitForSeconds (0.01f);
		
		tempPos = transform.localPosition;
		tempPos.Set ( transform.localPosition.x, transform.localPosition.y, 0 );
		transform.localPosition = tempPos;
	}
}
