/*
 * Shows a gained EXP or PK-gold amount as a colored label on this object and animates it in up to
 * three steps. SetWealthPoint activates the object and writes the text. Each ActionStart call then
 * runs the step stored under animationSequence in dic_expAnimation, and each step advances that
 * counter. The first call also starts EndShowTime, which resets and hides everything after three
 * seconds unless Third_Exp_Line stops it first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UI_WorldMap_FieldDrop_Exp : MonoBehaviour {

	///////////////////////////////////////////////////////////////////////////
	// Field Drop Get Exp
	///////////////////////////////////////////////////////////////////////////
	UILabel lbl_Exp;

	/// <summary>
	/// Index of the next step to run: 0 fades in, 1 lifts, 2 lifts again and fades out. EndShowTime
	/// and EndSequence put it back to 0.
	/// </summary>
	public int animationSequence;
	public bool setExpData;
	///////////////////////////////////////////////////////////////////////////
	// Field Drop Get Exp Animation
	///////////////////////////////////////////////////////////////////////////

	Dictionary<int , VoidVoidDelegate> dic_expAnimation = new Dictionary<int, VoidVoidDelegate>();	// 애니메이션
	public Vector3[] expPosition = { new Vector3(-36, -20, 0),		// 첫줄 Exp
									 new Vector3(-36, 0, 0),			// 두줄 Exp
									 new Vector3(-36, 20, 0) };	

	private void Awake()
    {
        lbl_Exp = GetComponent<UILabel>();		

		// These keys must match the values the steps assign to animationSequence, because
		// ActionStart and Next use it as the dictionary key directly.
		dic_expAnimation.Add(0, First_Exp_Line);
		dic_expAnimation.Add(1, Second_Exp_Line);
		dic_expAnimation.Add(2, Third_Exp_Line);

		setExpData = false;

		// The tweens are disabled so they don't play on their own; each step sets them up and
		// replays them.
		UITweener[] myTweens = GetComponentsInChildren<UITweener>();
		
		for (int i = 0; i < myTweens.Length; i++) {
			myTweens[i].enabled = false;
		}

		lbl_Exp.alpha = 0;

        gameObject.SetActive(false);
    }

	//////////////////////////////////////////////////////////////////////////
	// EXP/Pk Gold Set
	//////////////////////////////////////////////////////////////////////////
	public void SetWealthPoint(WorldMap_DropWealth _data)
    {
        gameObject.SetActive(true);
        // Any other wealth type still activates the object but keeps the previous text.
        if (_data.wealth_type == WealthType.EXP)
        {
            SetExpPoint(_data.value);
        }
        else if (_data.wealth_type == WealthType.PKGold)
        {
            SetPKGold(_data.value);
        }
    }

	/////////////////////
	// 경험치 이펙트 시작
	/////////////////////
	public void ActionStart()
    {
		// Later calls made while a sequence is running only advance it. For example, a third call
		// runs Third_Exp_Line because the first two calls left the counter at 2.
		if(animationSequence > 0)
		{
			Next ();
			return;
		}

		setExpData = false;
        // Started by name so that Third_Exp_Line can stop it with StopCoroutine using the same
        // name.
        StartCoroutine("EndShowTime");
 		dic_expAnimation[animationSequence].Invoke();
	}
	public void Next()
    {
		dic_expAnimation[animationSequence].Invoke();
	}

	public void DeacitiveInfo()
    {
		if(lbl_Exp != null)
			lbl_Exp.text = string.Empty;
	}

	/////////////////////////////////////////////////////
	// Exp 정보 표현
	/////////////////////////////////////////////////////	
	void SetExpPoint(long _getExp)
    {
		// The text in square brackets is a label color tag and the rest is a numeric format, so
		// 12345 shows as EXP +12,345, with the current culture's group separator.
		lbl_Exp.text = _getExp.ToString("[7AFF87FF]EXP +#,###");
		setExpData = true;
	}

	void SetPKGold(long _getPkGold)
    {
		//[FF4B4BFF]PK 골드 획득 +10

		string pkGoldMsg = "[FF4B4BFF]" + CommonMethod.GetLocalText("IDS_PkGold_Gain") + " ";
		// Only positive amounts get a plus sign. A negative amount keeps its minus sign, and zero
		// formats to no digits because "#,###" has no required digit.
		if(_getPkGold > 0)
			pkGoldMsg += _getPkGold.ToString("+#,###");
		else
			pkGoldMsg += _getPkGold.ToString("#,###");

		lbl_Exp.text = pkGoldMsg;
		setExpData = true;
	}

	////////////////////////////////////////////////////////
	// Exp 이펙트 일시 정지
	////////////////////////////////////////////////////////
	public IEnumerator EndShowTime()
    {
		yield return new WaitForSeconds(3);

		TweenAlpha tween_Alpha = lbl_Exp.GetComponent<TweenAlpha>();
		tween_Alpha.duration = 0.1f;
		tween_Alpha.from = 1.0f;
		tween_Alpha.to	= 0.0f;

		tween_Alpha.ResetToBeginning();
		tween_Alpha.PlayForward ();

		// This only runs if the sequence never reached the third step. Resetting here lets the
		// next ActionStart begin again from the fade-in.
		animationSequence = 0;
		setExpData = false;
		this.gameObject.SetActive(false);
    }

	///////////////////////////////////////////////////////////////////////////
	// 이펙트 수행 연결문 초기화 (반복)
	///////////////////////////////////////////////////////////////////////////
	public void EndSequence()
    {
		animationSequence = 0;
		setExpData = false;
	}

	///////////////////////////////////////////////////////////////////////////
	// 첫 이펙트	
	///////////////////////////////////////////////////////////////////////////
	public void First_Exp_Line ()
    {
		lbl_Exp.transform.localPosition = expPosition[0];
		lbl_Exp.alpha = 0;

		TweenAlpha tween_Alpha = lbl_Exp.GetComponent<TweenAlpha>();
		tween_Alpha.duration = 0.1f;
		tween_Alpha.from = 0.0f;
		tween_Alpha.to	= 1.0f;

		tween_Alpha.ResetToBeginning();
		tween_Alpha.PlayForward ();

		animationSequence = 1;
	}

	///////////////////////////////////////////////////////////////////////////
	// 두번째 이펙트
	///////////////////////////////////////////////////////////////////////////
	public void Second_Exp_Line ()
    {
		lbl_Exp.transform.localPosition = expPosition[0];
		TweenPosition tween_Position = lbl_Exp.GetComponent<TweenPosition>();

		tween_Position.duration = 0.1f;
		tween_Position.from = expPosition[0];
		tween_Position.to	= expPosition[1];

		tween_Position.ResetToBeginning();
		tween_Position.PlayForward ();

		animationSequence = 2;
	}

	/////////////////////////////////////////////////////////////////////////////
	// 세번째 이펙트	
	/////////////////////////////////////////////////////////////////////////////
	public void Third_Exp_Line ()
    {
		// Exp Effect 끝낸다
		StopCoroutine("EndShowTime");

		lbl_Exp.transform.localPosition = expPosition[1];
		TweenPosition tween_Position = lbl_Exp.GetComponent<TweenPosition>();

		tween_Position.duration = 0.1f;
		tween_Position.from = expPosition[1];
		tween_Position.to	= expPosition[2];

		tween_Position.ResetToBeginning();
		tween_Position.PlayForward ();

		TweenAlpha tween_Alpha = lbl_Exp.GetComponent<TweenAlpha>();
		tween_Alpha.duration = 0.1f;
		tween_Alpha.from = 1.0f;
		tween_Alpha.to	= 0.0f;

		tween_Alpha.ResetToBeginning();
		tween_Alpha.PlayForward ();

		// The counter stays at 2 until EndSequence runs after the 0.1-second tween, so calls made
		// before then repeat this step.
		Invoke("EndSequence", 0.1f);
	}
}
