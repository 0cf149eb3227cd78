/*
 * Draws a horizontal gauge from three sprites: Gauge fixes the full width, SpriteValue is sized to
 * the unfilled share, and the optional SpriteActiveValue shows an amount about to be added.
 * SetValue and Calculate show a plain ratio with a percent or src/dest label. SetAddValue previews
 * a gain, splitting it into whole bars passed and the part left over. It also stores src and dest
 * for SetLabel_AddNum and AddExpGauge, so it must run before them.
 */
using UnityEngine;
using UnityEngine.Assertions;
using System.Collections;
using System.Collections.Generic;
using RENNOTIA;

public class UI_Gaugebar : MonoBehaviour
{
	UISprite			sprite_gauge;
	UISprite			sprite_value;
	UILabel				label_value;
	/// <summary>
	/// Full bar width, captured once in Awake; all fill sizes are fractions of it.
	/// </summary>
	float				width;

	public float value;

	UISprite sprite_activeValue;

	int srcAmount;
	int destAmount;

	void Awake()
	{
		sprite_gauge	= transform.Find("Gauge").GetComponent<UISprite>();
		sprite_value	= transform.Find("SpriteValue").GetComponent<UISprite>();
		label_value		= transform.Find("LabelValue").GetComponent<UILabel>();
		width			= sprite_gauge.width;

		// SpriteValue starts at x = width / 2 with zero width, so no unfilled part is drawn yet.
		sprite_value.transform.localPosition	= new Vector3(width * 0.5f, 0, 0);
		sprite_value.width						= 0;

		Transform sprite_activeValue_trans = transform.Find("SpriteActiveValue");
		if(sprite_activeValue_trans != null)
		{
			sprite_activeValue = sprite_activeValue_trans.GetComponent<UISprite>();
			sprite_activeValue_trans.gameObject.SetActive(false);
		}
	}

	public void Calculate(float value_)
	{
		// 입력 값이 잘못됐을 경우
		if(value_ > 1){ value_ = 1; }
		else if(value_ < 0){ value_ = 0; }

		// SpriteValue marks the unfilled share: with width 200 and value 0.25 it gets 200 * 0.75 =
		// 150.
		value_ = 1 - value_;

		sprite_value.width = (int)(width * value_);
	}

	/// <summary>
	/// The label shows the caller's ratio truncated to a whole percent, e.g. 0.456 gives 45%; the
	/// clamp in Calculate does not change it.
	/// </summary>
	public void SetValue(float value_, bool visible_ = true)
	{
		Calculate(value_);
		
		VisibleText(visible_);

		//display
		if(label_value)
			label_value.text = ((int)(value_ * 100)).ToString() + "%";
	}

	public void SetValue(int src, int dest, bool visible_ = true)
	{
		// src is cast before dividing, so 3 of 4 gives 0.75 rather than integer 0.
		Calculate((float)src/dest);

		VisibleText(visible_);

		if(label_value)
			label_value.text = src.ToString() + "/" + dest.ToString();
	}

	void VisibleText(bool visible_)
	{
		if(label_value)
			label_value.gameObject.SetActive(visible_);
	}

	/// <summary>
	/// Hides the gain preview and zeroes its width; SetAddValue also uses this for negative gains.
	/// </summary>
	public void ClearAddLabel()
	{
		if(sprite_activeValue)
		{
			sprite_activeValue.width = 0;
			sprite_activeValue.gameObject.SetActive(false);
		}
	}

	public void SetLabel(int src, int dest)
	{
		if(label_value)
			label_value.text = src.ToString() + "/" + dest.ToString();
	}
	//  기존 값 + 증가될 값 표시
	public void SetLabel_AddNum(int addValue)
	{
		// Relies on srcAmount and destAmount stored by SetAddValue; 40/100 plus 25 shows 65/100.
		if(label_value)
			label_value.text = (srcAmount + addValue).ToString() + "/" + destAmount.ToString();
	}
	
	/// <summary>
	/// Re-shows the sprites that SetAddValue may have hidden.
	/// </summary>
	public void InitGaugeBar()
	{
		if(sprite_gauge != null)
		{
			sprite_gauge.gameObject.SetActive(true);
		}

		if(sprite_value != null)
		{
			sprite_value.gameObject.SetActive(true);
		}

		if(sprite_activeValue != null)
		{
			sprite_activeValue.gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// Example without level-up: 30, 100, 50 gives current fill 0.3, gain 0.5 drawn from 0.3, and
	/// 0.2 unfilled. Example with level-up: 80, 100, 50 gives a ratio of 1.3 and one level passed;
	/// the gain of 0.3 is drawn from the left edge, 0.7 is unfilled, and Gauge is hidden.
	/// </summary>
	public void SetAddValue(int src, int dest, int changeValue)
	{
		if(sprite_activeValue == null){ return; }
		
		srcAmount = src;
		destAmount = dest;
		
		if(changeValue >= 0)
		{
			float orgFillSize = (float)src / (float)dest;
			// 입력 값이 잘못됐을 경우
			if(orgFillSize > 1){ orgFillSize = 1; }
			else if(orgFillSize < 0){ orgFillSize = 0; }
			
			float changeValueFillSize = (float)(changeValue+src) / (float)dest;
			
			float normalValueFillSize = 0f;
			int levelUpCount = 0;
			if(changeValueFillSize > 1)
			{
				levelUpCount = (int)changeValueFillSize;
				// Remainder after whole bars, e.g. 2.4 % 2 = 0.4.
				changeValueFillSize = changeValueFillSize % (int)changeValueFillSize;
				normalValueFillSize = 1f - changeValueFillSize;
			}

			else if(changeValueFillSize == 1f)
			{
				levelUpCount = 0;
				normalValueFillSize = 0f;
				// Exactly one full bar: if there was already some fill, the gained part is drawn
				// from the current fill to the end of the bar.
				if(orgFillSize > 0f)
				{
					changeValueFillSize = 1f - orgFillSize;
					normalValueFillSize = 0f;
				}
				else
				{
					changeValueFillSize -= orgFillSize;
				}
			}
			else
			{
				levelUpCount = 0;
				changeValueFillSize -= orgFillSize;
				normalValueFillSize = 1f - (orgFillSize + changeValueFillSize);
			}

			float tempPosX = 0f;
			if(levelUpCount > 0)
			{
				tempPosX = (sprite_gauge.width * -0.5f);
			}
			else
			{
				tempPosX = (sprite_gauge.width * -0.5f) + (sprite_gauge.width * orgFillSize);
			}
		
			sprite_activeValue.gameObject.SetActive(true);
			sprite_activeValue.transform.localPosition = new Vector3(tempPosX, 0, 0);
			sprite_activeValue.width = (int)(width * (changeValueFillSize));
			sprite_value.width = (int)(width * (normalValueFillSize));

			if(levelUpCount > 0)
			{
				sprite_gauge.gameObject.SetActive(false);
			}
			else
			{
				sprite_gauge.gameObject.SetActive(true);
			}

			// No current fill hides Gauge; SpriteValue is hidden only when both the current fill
			// and the gain are zero.
			if(orgFillSize <= 0)
			{
				sprite_gauge.gameObject.SetActive(false);
			}

			if((orgFillSize + changeValueFillSize) == 0){
				sprite_value.gameObject.SetActive(false);
			}
			else
			{
				sprite_value.gameObject.SetActive(true);
			}
		}
		else
		{		
			ClearAddLabel();
		}
	}

	/// <summary>
	/// Shows the gain sprite across the full width from the left edge and labels the bar MAX.
	/// </summary>
	public void SetAddValueMaxLavel()
	{
		float tempPosX = 0f;

		tempPosX = (sprite_gauge.width * -0.5f);
		
		sprite_activeValue.gameObject.SetActive(true);
		sprite_activeValue.transform.localPosition = new Vector3(tempPosX, 0, 0);
		sprite_activeValue.width = (int)(width * (1f));
		if(label_value)
			label_value.text = "MAX";
	}

	/// <summary>
	/// Grows SpriteActiveValue by Time.deltaTime of the width each frame, so a full bar takes about
	/// one second. The first target is the rest of the current bar, 1 - srcRate. Each time a target
	/// is reached the rate restarts at 0 and curCount goes up; the next target is a full bar while
	/// curCount is below IncreseNum, else restRate. At the first reset the sprite moves to srcRate
	/// and the label shows 0 of destAmount.
	/// </summary>
	IEnumerator AddExpGauge(float srcRate, float IncreseNum, float restRate)
	{
		float curCount = 0;
		float changeRate = 0f;
		float destRate = 1f - srcRate;
		bool isFirst = true;
		
		while(curCount <= IncreseNum)
		{
			if(changeRate >= destRate)
			{
				changeRate = 0f;
				if(curCount < IncreseNum)
				{
					destRate = 1f;
				}
				else
				{
					destRate = restRate;
				}
				curCount += 1f;
				if(isFirst)
				{
					float tempPosX = (sprite_gauge.width * -0.5f)
						+ (sprite_gauge.width * srcRate);
					sprite_activeValue.transform.localPosition = new Vector3(tempPosX, 0, 0);
					isFirst = false;

					SetValue(0, destAmount, true);
				}
			}

			sprite_activeValue.width = (int)(width * (changeRate));
			changeRate += Time.deltaTime;
			
			yield return null;
		}
	}
}
