/*
 * Drives one episode slot icon, together with the EpisodeSlot holder that pairs it with its
 * bridge. Each OnEnable looks up the children by path, hides the check mark and both effects,
 * gives the two effect objects a render queue base, and resets the stored HUD type. SetIcon swaps
 * the icon sprite by HUD type, and SetCheck shows or hides the check mark, optionally with a scale
 * animation. EpisodeSlot lets callers reset or show a slot and its bridge together.
 */
using UnityEngine;

public class UI_QuestEpisode_Slot : MonoBehaviour
{
	private UISprite spt_icon;
	private UISprite spt_check;
	private TweenScale tweenScale_check;
	private Transform obj_selectFX;
	private Transform obj_checkedFX_scenario;

	/// <summary>
	/// Render queue base handed to GlobalUtil.FX_BaseRenderQ for both effect objects.
	/// </summary>
	private const int _baseRenderQ_FX = 3600;

	private eQuestHudType _eHudType;
	

	void OnEnable()
	{
		InitWidget();

		// The checks skip an effect object that was not found.
		if(obj_selectFX != null)
		{
			GlobalUtil.FX_BaseRenderQ(obj_selectFX,_baseRenderQ_FX);
		}
		if(obj_checkedFX_scenario != null)
		{
			GlobalUtil.FX_BaseRenderQ(obj_checkedFX_scenario,_baseRenderQ_FX);
		}

		_eHudType = eQuestHudType.NONE;
	}

	#region PRIVATE_FUNCTION
	private void InitWidget()
	{
		spt_icon = transform.Find("spt_icon").GetComponent<UISprite>();
		spt_check = transform.Find("spt_check").GetComponent<UISprite>();
		tweenScale_check = transform.Find("spt_check").GetComponent<TweenScale>();

		obj_selectFX = transform.Find("FX_Select/Fx_UI_episode_next").GetComponent<UnityEngine.Transform>();
		obj_checkedFX_scenario = transform.Find("FX_Checked/Fx_UI_episode_clear_check").GetComponent<UnityEngine.Transform>();

		Reset();
	}
	#endregion

	#region PUBLIC_FUNCTION
	public void Reset()
	{
		spt_check.gameObject.SetActive(false);
		obj_selectFX.gameObject.SetActive(false);
		obj_checkedFX_scenario.gameObject.SetActive(false);
	}

	public void SetVisible(bool _visible)
	{
		this.gameObject.SetActive(_visible);
	}

	public void Display_SelectFX(bool _visible)
	{		
		obj_selectFX.gameObject.SetActive(_visible);
	}

	public void Display_CheckedFX(bool _visible)
	{
		switch(_eHudType)
		{
		case eQuestHudType.HUD_MISSION_MAIN:
		{
			obj_checkedFX_scenario.gameObject.SetActive(_visible);
			break;
		}
		}
	}

	/// <summary>
	/// Only EVENT, MISSION_MAIN and EPIC change the name, passing "1", "2" or "3" to
	/// CommonMethod.ChangeSpriteName_Last. Any other type writes the current name back unchanged.
	/// </summary>
	public void SetIcon(eQuestHudType _eHudType)
	{
		if(spt_icon == null)
			return;

		string name_sprite = spt_icon.spriteName;

		switch(_eHudType)
		{
		case eQuestHudType.HUD_EVENT:
		{
			name_sprite = CommonMethod.ChangeSpriteName_Last(spt_icon.spriteName, "1");
			break;
		}
		case eQuestHudType.HUD_MISSION_MAIN:
		{
			name_sprite = CommonMethod.ChangeSpriteName_Last(spt_icon.spriteName, "2");
			break;
		}
		case eQuestHudType.HUD_EPIC:
		{
			name_sprite = CommonMethod.ChangeSpriteName_Last(spt_icon.spriteName, "3");
			break;
		}
		}

		spt_icon.spriteName = name_sprite;
	}

	/// <summary>
	/// Without _play the check mark is shown or hidden and the tween is turned off where it stands.
	/// With _play the tween restarts from its beginning and plays forward.
	/// </summary>
	public void SetCheck(bool _check, bool _play = false)
	{
		if(spt_check == null || tweenScale_check == null)
			return;

		if(_play == false)
		{
			spt_check.gameObject.SetActive(_check);
			tweenScale_check.enabled = false;
		}
		else
		{
			spt_check.gameObject.SetActive(_check);
			tweenScale_check.enabled = true;
			tweenScale_check.ResetToBeginning();
			tweenScale_check.PlayForward();	
		}
	}
	#endregion
}

/// <summary>
/// Reset and both SetVisible methods call slot and bridge directly, so an instance from the empty
/// constructor must have them assigned before use.
/// </summary>
public class EpisodeSlot
{
	public Transform tranSlot;

	public UI_QuestEpisode_Slot slot;
	public UI_QuestEpisode_Bridge bridge;

	public EpisodeSlot()
	{
		tranSlot = null;
		slot = null;
		bridge = null;
	}

	public EpisodeSlot(Transform _tranSlot, UI_QuestEpisode_Slot _slot, UI_QuestEpisode_Bridge _bridge)
	{
		tranSlot = _tranSlot;
		slot = _slot;
		bridge = _bridge;
	}

	public void Reset()
	{
		slot.Reset();
		bridge.Reset();
	}

	public void SetVisible_Slot(bool _Visible)
	{
		slot.SetVisible(_Visible);
	}
	
	public void SetVisible_Bridge(bool _Visible)
	{
		bridge.SetVisible(_Visible);
	}
}
