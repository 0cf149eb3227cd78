/*
 * Holds per-button data: a comparer that matches E_BUTTONS values directly and hashes them by
 * their integer value, plus a record pairing a button with its maximum and last cool time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIButtonStatesComparer : IEqualityComparer<E_BUTTONS>
{
	
	public bool Equals( E_BUTTONS x, E_BUTTONS y)
	{
		return x == y;
		
	}
	
	public int GetHashCode( E_BUTTONS obj)
	{
		return (int)obj;
	}
}

public class ButtonCoolTimeInfo
{

	public E_BUTTONS buttonID;
	public float maxCoolTime;
	public float lastCoolTime;
	public System.DateTime curTime;


	public ButtonCoolTimeInfo(E_BUTTONS _button, float _max, float _last)
	{
		buttonID = _button;
		maxCoolTime = _max;
		lastCoolTime = _last;
	}
}
