/*
 * Times a stage and grades it with stars. Awake registers the instance and reads three grade
 * thresholds from the story result table or the seal table for the four class stage types.
 * StartPlayTime starts a wall-clock timer. Update, in normal mode only, refreshes the mm:ss label
 * and lowers the grade as thresholds pass. curScore runs from 0 to 2, and curScore+1 stars are
 * shown.
 */
using System;
using UnityEngine;

public class UI_StageScore : MonoBehaviour
{
	private void Awake()
	{
		UI_StageScore.instance = this;
		// Stages missing from the table, and other stage types, keep thresholds of 0.
		if (TableManager.instance.stageEventBaseData.CheckStage(Main.stageId))
		{
			StageEventInfo stageEventData = TableManager.instance.stageEventBaseData.GetStageEventData(Main.stageId);
			switch (stageEventData.stageType)
			{
			case E_StageEventType.STORY:
			{
				TableDataStageResult data = TableManager.instance.tableDataStageResult.GetData(Main.stageId);
				this.clear_grade_01 = data.clear_grade_1;
				this.clear_grade_02 = data.clear_grade_2;
				this.clear_grade_03 = data.clear_grade_3;
				break;
			}
			case E_StageEventType.WARRIOR:
			case E_StageEventType.MACHO:
			case E_StageEventType.ARCHER:
			case E_StageEventType.SORCERER:
			{
				TableDataStageResultSeal sealResult = TableManager.instance.tableDataStageResultSeal.GetData(Main.stageId);
				this.clear_grade_01 = sealResult.clear_grade_01;
				this.clear_grade_02 = sealResult.clear_grade_02;
				this.clear_grade_03 = sealResult.clear_grade_03;
				break;
			}
			}
		}
	}

	private void Start()
	{
		this.InitStageScore();
		this.SetScore((int)this.curTime);
	}

	private void Update()
	{
		if (this.isPlayTime)
		{
			if (Main.mode_type == eStageModeType.Normal)
			{
				// DateTime.Now is wall-clock time, so Time.timeScale does not pause this timer.
				this.curTime = DateTime.Now.Subtract(this.startTime).TotalSeconds;
				this.SetScore((int)this.curTime);
				// Once the grade reaches 0 it is no longer rechecked, so the grade only falls.
				if (this.curScore > 0)
				{
					this.SetStar((int)this.curTime);
				}
			}
		}
	}

	public void InitStageScore()
	{
		this.curTime = 0.0;
		// Starts at the top grade, which shows all three stars.
		this.curScore = 2;
		this.isPlayTime = false;
	}

	public void StartPlayTime(bool _isStart)
	{
		// Guild stages never start the timer.
		if (Main.stageType == E_StageEventType.GUILD)
		{
			return;
		}
		this.startTime = DateTime.Now;
		this.curTime = 0.0;
		this.isPlayTime = _isStart;
	}

	public void StopPlayTime()
	{
		this.isPlayTime = false;
	}

	/// <summary>
	/// For example, 125 s gives 2 minutes and 5 seconds, shown as "02:05". Zero or a negative value
	/// shows "00:00".
	/// </summary>
	public void SetScore(int _data)
	{
		if (_data <= 0)
		{
			if (this.lb_time != null)
			{
				this.lb_time.text = "00:00";
			}
			return;
		}
		int seconds = _data % 60;
		int minutes = _data / 60;
		this.number[0] = minutes / 10;
		this.number[1] = minutes % 10;
		this.number[2] = seconds / 10;
		this.number[3] = seconds % 10;
		if (this.lb_time != null)
		{
			this.lb_time.text = this.number[0].ToString() + this.number[1].ToString() + ":" + this.number[2].ToString() + this.number[3].ToString();
		}
	}

	private void SetStar(int _data)
	{
		// With grade_02 at 120 and grade_03 at 60, 90 s gives 1 and 130 s gives 0. Times at or
		// below grade_03 leave the grade unchanged.
		if (_data > this.clear_grade_03 && _data <= this.clear_grade_02)
		{
			this.curScore = 1;
		}
		else if (_data > this.clear_grade_02)
		{
			this.curScore = 0;
		}
		this.SetStar();
	}

	/// <summary>
	/// Longer times score higher here. With grade_01 at 30 and grade_02 at 60, a time of 45 gives 1
	/// and 60 gives 2.
	/// </summary>
	public void SetStarDefenceAndTimeAttack(int time_)
	{
		if (time_ < this.clear_grade_01)
		{
			this.curScore = 0;
		}
		else if (time_ < this.clear_grade_02)
		{
			this.curScore = 1;
		}
		else
		{
			this.curScore = 2;
		}
		this.SetStar();
	}

	/// <summary>
	/// Star i shows when i ≤ curScore, so a curScore of 1 shows two stars.
	/// </summary>
	private void SetStar()
	{
		for (int i = 0; i < this.sprite_star.Length; i++)
		{
			if (i > this.curScore)
			{
				this.sprite_star[i].gameObject.SetActive(false);
			}
			else
			{
				this.sprite_star[i].gameObject.SetActive(true);
			}
		}
	}

	public int GetScore()
	{
		return this.curScore;
	}

	public static UI_StageScore instance;

	public UILabel lb_time;

	public UISprite[] sprite_star = new UISprite[3];

	private int[] number = new int[4];

	private bool isPlayTime;

	private double curTime;

	private int curScore;

	private int clear_grade_01;

	private int clear_grade_02;

	private int clear_grade_03;

	private DateTime startTime;
}
