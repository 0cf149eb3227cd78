/*
 * Result-screen sequence step that shows the battle outcome title and the reached tier with its
 * two buff lines. SetData turns the tier id and the isClear code into tierId and battleState.
 * Activate then turns on exactly one of the win, draw and lose titles and fills the labels from
 * the rank tier and status tables. SequenceUpdate counts frame time and calls Deacitvate once
 * completedWait is reached.
 */
using UnityEngine;

public class UI_Sequence_PVE_ResultInfo : UI_Sequence {

	public UISprite icon_tier;
	public UILabel	lb_tierName;
	public UILabel	lb_option_1;
	public UILabel	lb_option_2;

	public GameObject title_win;
	public GameObject title_draw;
	public GameObject title_lose;

	int tierId;
	PVE_Battle_State battleState;

	public override void SetSequenceTime (float waitTime, float orderTime)
	{
		completedWait = waitTime;
	}

	public override void SetData (long id, int isClear, int combatType)
	{
		base.SetData (id, isClear, combatType);

		tierId = (int)id;

		// isClear codes are 0 for win, 2 for draw and 1 for lose; any other value leaves
		// battleState as it was.
		if(isClear == 0)// WIN
		{
			battleState = PVE_Battle_State.WIN;
		}
		else if(isClear == 2)// DRAW
		{
			battleState = PVE_Battle_State.DRAW;
		}
		else if(isClear == 1)// LOSE
		{
			battleState = PVE_Battle_State.LOSE;
		}
	}

	public override void Activate ()
	{
		base.Activate ();

		if (battleState == PVE_Battle_State.WIN) 
		{
			if(title_win != null)
			{
				title_win.SetActive(true);
			}
			if(title_draw != null)
			{
				title_draw.SetActive(false);
			}
			if(title_lose != null)
			{
				title_lose.SetActive(false);
			}
		}
		else if(battleState == PVE_Battle_State.DRAW)
		{
			if(title_win != null)
			{
				title_win.SetActive(false);
			}
			if(title_draw != null)
			{
				title_draw.SetActive(true);
			}
			if(title_lose != null)
			{
				title_lose.SetActive(false);
			}
		}
		else if(battleState == PVE_Battle_State.LOSE)
		{
			if(title_win != null)
			{
				title_win.SetActive(false);
			}
			if(title_draw != null)
			{
				title_draw.SetActive(false);
			}
			if(title_lose != null)
			{
				title_lose.SetActive(true);
			}
		}

		TableDataRankTier data = TableManager.instance.tableDataRankTier.GetData(tierId);
		// A missing tier row stops here, after the title has been set but before any label text
		// changes.
		if(data == null) return;

		if (lb_tierName != null) 
		{
			lb_tierName.text = CommonMethod.GetLocalText(data.name_kor);
		}

		// Reads the first two entries of rank_buff_id and rank_buff_value, so a tier row needs at
		// least two of each. Each value is scaled by 0.01 into a percent, e.g. 550 becomes 5.5%,
		// and wrapped in NGUI colour tags.
		TableDataStatusID data2 = TableManager.instance.tableDataStatusID.GetData(data.rank_buff_id[0]);
		if(data2 != null)
		{
			if(lb_option_1 != null)
			{
				lb_option_1.text = "[FFFFFF]" + CommonMethod.GetLocalText(data2.name_kor) + " [7FFA2D]" + (data.rank_buff_value[0] * 0.01f) + "%[FFFFFF]" + CommonMethod.GetLocalText("IDS_Status_Inc");
			}
		}

		data2 = TableManager.instance.tableDataStatusID.GetData(data.rank_buff_id[1]);
		if(data2 != null)
		{
			if(lb_option_2 != null)
			{
				lb_option_2.text = "[FFFFFF]" + CommonMethod.GetLocalText(data2.name_kor) + " [7FFA2D]" + (data.rank_buff_value[1] * 0.01f) + "%[FFFFFF]" + CommonMethod.GetLocalText("IDS_Status_Inc");
			}
		}

	}

	public override void Deacitvate ()
	{
		base.Deacitvate ();
	}

	public override void Skip ()
	{
		base.Skip ();
	}

	public override void SequenceUpdate ()
	{
		currentTime += Time.deltaTime;
		if (currentTime >= completedWait)
		{
			Deacitvate ();
			return;
		}
	}
}
