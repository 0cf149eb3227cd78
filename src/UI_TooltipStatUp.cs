/*
 * Stat-gain tooltip. InitTooltip_StatUp sets the name and value labels and plays the fade forward.
 * ResetTween disables the tween and rewinds it, so the next call starts the fade from the
 * beginning.
 */
using UnityEngine;

public class UI_TooltipStatUp : MonoBehaviour
{
	public UILabel			lb_name;
	public UILabel			lb_value;
	public TweenAlpha		tweenAlpha;


	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	public void InitTooltip_StatUp( string _name, int _value )
	{
		if( lb_name != null )
			lb_name.text = _name;

		if( lb_value != null )
			lb_value.text = _value.ToString();

		if( tweenAlpha != null )
		{
			tweenAlpha.enabled = true;
			tweenAlpha.PlayForward();
		}
	}

	public void ResetTween()
	{
		if( tweenAlpha != null )
		{
			tweenAlpha.enabled = false;
			tweenAlpha.ResetToBeginning();
		}
	}
}
