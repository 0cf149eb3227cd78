/*
 * Shows one notice popup for each season flag equal to 1, PVE first and then FREE_BATTLE, one
 * after another. init queues the types, and NextView fills the three labels from localized text
 * and opens the popup with CloseEvent as its callback. CloseEvent either shows the next queued
 * type or, once the queue is empty, calls CommonMethod.CreateEventImplementNextBeginingNotice and
 * destroys this object.
 */
using Newtonsoft.Json;
using RENNOTIA;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_SeasonRewardPopuop : MonoBehaviour
{
	public UILabel Titlelabel;
	public UILabel Infolabel;
	public UILabel Buttonlabel;

	Queue<UI_SeasonRewardPopuop.Type> queueView;

	/// <summary>
	/// At least one flag must be 1, because NextView dequeues without checking the count.
	/// </summary>
	public void init(byte PVE, byte FREE_BATTLE)
	{
		queueView = new Queue<Type>();
		if (PVE.Equals((byte)1))
		{
			queueView.Enqueue(Type.PVE);
		}
		if (FREE_BATTLE.Equals((byte)1))
		{
			queueView.Enqueue(Type.FREE_BATTLE);
		}
		NextView();
	}

	void NextView()
	{
		
		Type type = queueView.Dequeue();
		if(type.Equals(Type.PVE))
		{
			PvePopupSetting();
		}
		else if (type.Equals(Type.FREE_BATTLE))
		{
			FreeBattlePopupSetting();
		}
	}

	void PvePopupSetting()
	{
		Titlelabel.text = CommonMethod.GetLocalText("IDS_Battle_PopUp_Title");
		Infolabel.text = CommonMethod.GetLocalText("IDS_Battle_PopUp_Desc");
		Buttonlabel.text = CommonMethod.GetLocalText("IDS_System_Button_Accept");
		SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.SEASON_REWARD_POPUP, new EventDelegate(CloseEvent));
	}
	void FreeBattlePopupSetting()
	{
		Titlelabel.text = CommonMethod.GetLocalText("IDS_FreeBattle_PopUp_Title");
		Infolabel.text = CommonMethod.GetLocalText("IDS_FreeBattle_PopUp_Desc");
		Buttonlabel.text = CommonMethod.GetLocalText("IDS_System_Button_Accept");
		SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.SEASON_REWARD_POPUP, new EventDelegate(CloseEvent));
	}

	public void CloseEvent()
	{
		if(queueView.Count > 0)
		{
			NextView();
		}
		else
		{
			CommonMethod.CreateEventImplementNextBeginingNotice();
			Destroy(gameObject);
		}
		
	}

	public void ButtonClickClose()
	{
		SupportManager.instance.CloseUI();
	}
	enum Type: int{
		PVE =0,
		FREE_BATTLE =1

	}
}
