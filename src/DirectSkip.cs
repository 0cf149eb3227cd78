/*
 * Arms a skip one second after StartSkip; the next SkipClick then runs the close action for the
 * stored type (only LEVELUP here) and disarms until StartSkip runs again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DirectSkip : MonoBehaviour {
	bool Skip_st;
	SKIPTYPE _skiptype;

	public void StartSkip(SKIPTYPE _type)
	{
		_skiptype = _type;
		StartCoroutine("Skipst");
	}

	IEnumerator Skipst()
	{
		yield return new WaitForSeconds(1f);
		Skip_st = true;
	}


	public void SkipClick()
	{
		if (Skip_st == true)
		{
			switch (_skiptype)
			{
				case SKIPTYPE.LEVELUP:
					CommonMethod.CreateEventClosePopupLevelUpSimple();
					break;
			}
			Skip_st = false;
		}
	}
}
