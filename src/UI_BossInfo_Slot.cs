/*
 * Fills one row of the boss schedule list. SetSlot looks up the dungeon's localized data by the
 * entry's indun_id and writes the boss sprite, the dungeon name and the open-to-close time range
 * into child widgets found once in Awake.
 */
using UnityEngine;

public class UI_BossInfo_Slot : MonoBehaviour
{
	private void Awake()
	{
		if (!this.isInit)
		{
			this.InitObjectLink();
		}
	}

	private void InitObjectLink()
	{
		this.spt_img = base.transform.Find("thumbnail").GetComponent<UISprite>();
		this.lb_name = base.transform.Find("bg_name/lb_name").GetComponent<UILabel>();
		this.lb_time = base.transform.Find("bg_time/lb_time").GetComponent<UILabel>();
		this.isInit = true;
	}

	public void SetSlot(TableDataWorld_BossRaidLotation _data)
	{
		TableDataWorld_BossRaidLocalize data = TableManager.instance.tableDataWorldRaidLocal.GetData((int)_data.indun_id);
		if (this.spt_img != null)
		{
			CommonMethod.SetSprite(this.spt_img, data.dungeon_boss_sprite_path);
		}
		if (this.lb_name != null)
		{
			this.lb_name.text = CommonMethod.GetLocalText(data.dungeon_name);
		}
		if (this.lb_time != null)
		{
			// Times are stored as HHMM integers: dividing by 100 gives the hours and the remainder
			// the minutes, so an open time of 930 and a close time of 1800 render as "09:30 ~
			// 18:00".
			this.lb_time.text = string.Format("{0:00}:{1:00} ~ {2:00}:{3:00}", new object[]
			{
				_data.open_time / 100,
				_data.open_time % 100,
				_data.close_time / 100,
				_data.close_time % 100
			});
		}
	}

	private UISprite spt_img;

	private UILabel lb_name;

	private UILabel lb_time;

	private bool isInit;
}
