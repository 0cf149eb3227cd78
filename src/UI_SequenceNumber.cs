/*
 * Reveals a number digit by digit on a row of spinning reels, lowest digit first. SetData splits
 * the number into arr_numbers and counts its digits, Activate loads each digit into its reel and
 * starts one, and SequenceUpdate, once completedWait has passed, ticks one reel at a time and
 * starts the next when it ends.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_SequenceNumber : UI_Sequence
{
	public List<UI_TextNumberSpin> lst_spin = new List<UI_TextNumberSpin>();

	private long	number			= 0;
	/// <summary>
	/// Holds seven digits at first, lowest first; GetNumberCount grows this array for a number above
	/// 9,999,999.
	/// </summary>
	private long[]	arr_numbers		= new long[7];

	private int		spinIndex		= 0;
	private int		textCount		= 0;

	public override void SetSequenceTime(float waitTime, float orderTime)
	{
		this.completedWait = waitTime;

		for(int i = 0; i < this.lst_spin.Count; i++)
		{
			this.lst_spin[i].playTime = orderTime;
		}
	}

	public override void SetData(long data, bool isClear)
	{
		base.SetData(data, isClear);
		this.number	= data;

		// E.g. 305 gives arr_numbers 5, 0, 3 and textCount 3; 0 gives a count of 0, so no reel is
		// loaded.
		this.textCount = GetNumberCount(this.number);
	}

	public override void Activate()
	{
		base.Activate();
		for(int i = 0; i < this.lst_spin.Count; i++)
        {
			if (i>= textCount)
				break;

			this.lst_spin[i].SetNumber(this.arr_numbers[i]);
		}

		if(this.lst_spin.Count > 0)
		{
			this.lst_spin[spinIndex].SpinStart();
		}
	}

	public override void Deacitvate()
	{
		base.Deacitvate();
	}

	public override void Skip()
	{
		base.Skip();
		for(int i = 0 ; i < this.textCount && i < this.lst_spin.Count; i++)
        {
			this.lst_spin[i].SkipSetNumber(this.arr_numbers[i]);
		}
	}

	public override void SequenceUpdate()
	{
		currentTime += Time.deltaTime;
		if(currentTime >= completedWait)
		{
			// With no reels the sequence completes as soon as the wait ends.
			if(lst_spin.Count <= 0)
			{ 
				
				currentSequenceComplete = true;
				return; 
			}

			this.lst_spin[spinIndex].UpdateUI();
			if (this.lst_spin[spinIndex].isEnd)
			{
				this.lst_spin[spinIndex].enabled = false;
				this.spinIndex++;

				// The chain stops at the fewer of reels and digits: 3 digits on 7 reels completes
				// after the third reel.
				if (this.spinIndex >= this.lst_spin.Count || this.spinIndex >= this.textCount)
				{
					this.currentSequenceComplete = true;
					if (this.spinIndex == 1) // 숫자 한자릿수일 경우 res 비 되는 문제 있어서 추가
						this.lst_spin[0].SkipSetNumber(this.arr_numbers[0]);
					return;
				}

				this.lst_spin[spinIndex].SpinStart();
			}
		}
	}

	private int GetNumberCount(long number)
    {
		int count = 0;
		int index = 0;
        while (number!=0)
        {
			if (index >= this.arr_numbers.Length)
				System.Array.Resize(ref this.arr_numbers, index + 1);
			this.arr_numbers[index] = number % 10;
			number = number / 10;
			count++;
			index++;
		}
		
		return count;
	}
}
