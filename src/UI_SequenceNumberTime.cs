/*
 * Shows a clear time as mm:ss on spinning digit reels. SetData splits the seconds into four
 * digits, lowest first, and marks the two spare reels with -1; SequenceUpdate spins one reel at a
 * time after completedWait and completes when every reel has ended.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_SequenceNumberTime : UI_Sequence
{
	public List<UI_TextNumberSpin> lst_spin = new List<UI_TextNumberSpin>();

	private int		clearTime = 0;
	private int[]	number		= new int[6];


	private int index = 0;
    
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
        this.clearTime = (int)data;

        int sec = clearTime % 60;
		int min = clearTime / 60;

		// E.g. 754 seconds is 12:34, giving 4, 3, 2, 1, -1, -1.
		this.number[0]	= sec % 10;
		this.number[1]	= sec / 10;

		this.number[2]	= min % 10;
		this.number[3]	= min / 10;

		this.number[4]	= -1;
		this.number[5]	= -1;
    }

	public override void Activate()
	{
		// On a failed stage every reel shows 0 at once and the sequence ends without spinning.
		if (!isStageClear)
		{
			for(int i = 0 ; i < this.lst_spin.Count; i++)
            {
				this.lst_spin[i].SkipSetNumber(0);
			}

			this.Deacitvate();

			return; 
		}

		for(int i = 0 ; i < lst_spin.Count; i++)
        {
			this.lst_spin[i].SetNumber(this.number[i]);
		}

		index = 0;
		this.lst_spin[index].SpinStart();
    }

	public override void Skip()
	{
		base.Skip();
		// Loops over all six entries, so lst_spin needs at least six reels.
		for(int i = 0; i < number.Length; i++)
        {
			this.lst_spin[i].SkipSetNumber(this.number[i]);
		}
	}

	public override void SequenceUpdate()
	{
		currentTime += Time.deltaTime;
		if (currentTime >= completedWait)
		{
			this.lst_spin[index].UpdateUI();
			if(this.lst_spin[index].isEnd)
            {
				this.lst_spin[index].enabled = false;
				index++;

				if(index >= lst_spin.Count)
                {
					currentSequenceComplete = true;
					return;
                }

				this.lst_spin[index].SpinStart();
			}
		}
	}
}
