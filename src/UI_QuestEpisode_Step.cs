/*
 * Shows a row of quest-episode steps and animates moving from one step to the next. Initialize
 * must run first: it binds the child labels, transforms and tweens and builds six slot holders.
 * SetEpisode then fills and arranges the row, sets the border texts and starts ProcessAction.
 * ProcessAction checks the finished steps and highlights the next one, then chains into
 * ProcessEnd. ProcessEnd either hides the panel or, when the final step is reached, plays the
 * episode-end border. EnableSetting stops running coroutines, so calling SetEpisode again restarts
 * the animation from a clean state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class UI_QuestEpisode_Step : MonoBehaviour 
{
	//	Label
	UILabel				lbl_episode_title	= null;
	UILabel				lbl_episode_title_end	= null;
	UILabel				lbl_title			= null;
	UILabel				lbl_description		= null;

	//	Transform
	Transform			tran_border			= null;
	Transform			tran_border_end		= null;
	Transform			tran_step			= null;
	/// <summary>
	/// Anchor points for the step row, one per step count from 3 to 6; SetPrefab_Step moves
	/// tran_step onto the one that matches the count.
	/// </summary>
	Transform			tran_point_3		= null;
	Transform			tran_point_4		= null;
	Transform			tran_point_5		= null;
	Transform			tran_point_6		= null;

	//	Prefab
	public GameObject 	obj_slot 			= null;
	/// <summary>
	/// Prefabs copied into each of the six slot holders; if one is null, that part is not created
	/// for any holder.
	/// </summary>
	public GameObject 	obj_bridge 			= null;

	/// <summary>
	/// Always six entries after Initialize, index i matching step i; a bridge belongs to slot i and
	/// joins it to slot i+1.
	/// </summary>
	List<EpisodeSlot>	episodeSlot			= new List<EpisodeSlot>();

	TweenPosition		tween_deco_top		= null;
	TweenPosition		tween_deco_bottom	= null;
	TweenAlpha			tween_border		= null;
	TweenAlpha			tween_border_end	= null;

	GameObject			obj_reward			= null;

	/// <summary>
	/// Step counts SetPrefab_Step handles; any other _maxStep leaves all six slots and bridges
	/// showing.
	/// </summary>
	const	int			MIN_STEP			= 3;
	const	int			MAX_STEP			= 6;

	/// <summary>
	/// Horizontal spacing of the slot holders: holder i sits at x = i * 120, so holder 5 is at 600
	/// before the row is shifted to an anchor.
	/// </summary>
	const	float		SLOT_GAP			= 120.0f;
	const	float		TIME_BORDER_FADEIN	= 0.8f;
	const	float 		TIME_BORDER_FADEOUT	= 0.7f;
	const	float 		TIME_BORDER_KEEP	= 1.6f;
	const	float		TIME_SLOT_CHECK		= 0.7f;
	const	float		TIME_BRIDGE_NEXT	= 0.3f;
	const	float		TIME_SLOT_FX		= 0.3f;
	const	float		TIME_BORDER_END		= 1.6f;
	/// <summary>
	/// Set in EnableSetting to 0.8 + 0.7 + 1.6 = 3.1 seconds.
	/// </summary>
	float				time_border_all		= 0.0f;

	Transform			obj_completeFX		= null;
	Transform			obj_completeEnd		= null;
	/// <summary>
	/// Render queue value applied to both effect objects in EnableSetting.
	/// </summary>
	const int		_baseRenderQ_FX = 3600;

	void Awake()
	{
	}

	// Use this for initialization
	void Start () 
	{

	}

	/// <summary>
	/// Must run before any other public method, since every field used later is bound here; the
	/// child paths must exist or GetComponent throws on a null Find result.
	/// </summary>
	public void		Initialize()
	{
		//	binding
		lbl_episode_title			= transform.Find("Frame/Border/lbl_episode_text").GetComponent<UILabel>();
		lbl_episode_title_end		= transform.Find("Frame/Border_End/lbl_text").GetComponent<UILabel>();
		lbl_title					= transform.Find("Frame/Border/lbl_scenario_text").GetComponent<UILabel>();
		lbl_description				= transform.Find("Frame/Border/lbl_sub_text").GetComponent<UILabel>();

		tran_border					= transform.Find("Frame/Border").GetComponent<Transform>();
		tran_border_end				= transform.Find("Frame/Border_End").GetComponent<Transform>();
		tran_step					= transform.Find("Frame/Border/Step").GetComponent<Transform>();
		tran_point_3				= transform.Find("Frame/Tran_Point3").GetComponent<Transform>();
		tran_point_4				= transform.Find("Frame/Tran_Point4").GetComponent<Transform>();
		tran_point_5				= transform.Find("Frame/Tran_Point5").GetComponent<Transform>();
		tran_point_6				= transform.Find("Frame/Tran_Point6").GetComponent<Transform>();

		tween_border				= transform.Find("Frame/Border").GetComponent<TweenAlpha>();
		tween_border_end			= transform.Find("Frame/Border_End").GetComponent<TweenAlpha>();

		tween_deco_top				= transform.Find("Frame/Border/img_deco_top").GetComponent<TweenPosition>();
		tween_deco_bottom			= transform.Find("Frame/Border/img_deco_bottom").GetComponent<TweenPosition>();

		obj_completeFX				= transform.Find("Frame/FX_Complete/Fx_Ui_episode_step_frame").GetComponent<Transform>();
		obj_completeEnd				= transform.Find("Frame/FX_End/Fx_UI_episode_end").GetComponent<Transform>();

		// Init_QuestReward sets obj_reward only when the reward prefab loads, so the field is
		// cleared first.
		obj_reward					=	null;
		Init_QuestReward();

		// Holder objects take tran_step's layer so the UI camera renders them together with the
		// border.
		for ( int i = 0; i < MAX_STEP; i++ )
		{
			EpisodeSlot		_epSlot	= new EpisodeSlot();
			GameObject		_object	= new GameObject();
			_object.layer			= tran_step.gameObject.layer;
			_object.name			= i.ToString();
			_object.transform.parent= tran_step;
			_object.transform.localPosition		= new Vector3( i * SLOT_GAP, 0.0f, 0.0f );
			_object.transform.localRotation	= Quaternion.identity;
			_object.transform.localScale		= Vector3.one;
			_epSlot.tranSlot					= _object.transform;

			if ( obj_slot != null )
			{
				GameObject _objSlot					= GameObject.Instantiate( obj_slot ) as GameObject;
				// Setting parent keeps the world position, so the prefab's own local offset is
				// saved and put back relative to the holder.
				Vector3 _tempPos					= _objSlot.transform.localPosition;
				_objSlot.transform.parent			= _object.transform;
				_objSlot.transform.localPosition	= _tempPos;
				_objSlot.transform.localRotation	= Quaternion.identity;
				_objSlot.transform.localScale		= Vector3.one;
				_epSlot.slot						= _objSlot.GetComponent<UI_QuestEpisode_Slot>();
			}
			if ( obj_bridge != null )
			{
				GameObject _objBridge				= GameObject.Instantiate( obj_bridge ) as GameObject;
				Vector3 _tempPos					= _objBridge.transform.localPosition;
				_objBridge.transform.parent			= _object.transform;
				_objBridge.transform.localPosition	= _tempPos;
				_objBridge.transform.localRotation	= Quaternion.identity;
				_objBridge.transform.localScale		= Vector3.one;
				_epSlot.bridge						= _objBridge.GetComponent<UI_QuestEpisode_Bridge>();
			}

			episodeSlot.Add( _epSlot );
		}
	}

	void OnEnable()
	{
	}

	/// <summary>
	/// Drops the slot list; the child GameObjects go with this object's hierarchy.
	/// </summary>
	void OnDestroy()
	{
		episodeSlot.Clear();
		episodeSlot			= null;
	}

	public void		SetVisible( bool _visible )
	{
		gameObject.SetActive( _visible );
	}

	/// <summary>
	/// Returns the panel to its starting look: main border on, end border off, decoration tweens
	/// stopped, both effects hidden.
	/// </summary>
	public void		EnableSetting()
	{
		tran_border.gameObject.SetActive( true );
		tran_border_end.gameObject.SetActive( false );

		tween_deco_top.enabled			= false;
		tween_deco_bottom.enabled		= false;

		// Stops a previous ProcessAction or ProcessEnd so it cannot keep changing slots or hide
		// the panel during the new run.
		StopAllCoroutines();

		time_border_all			= TIME_BORDER_FADEIN + TIME_SLOT_CHECK + TIME_BORDER_KEEP;

		if ( obj_completeFX != null )
		{
			GlobalUtil.FX_BaseRenderQ(obj_completeFX, _baseRenderQ_FX);
		}

		if ( obj_completeEnd != null )
		{
			GlobalUtil.FX_BaseRenderQ(obj_completeEnd, _baseRenderQ_FX);
		}

		obj_completeFX.gameObject.SetActive( false );
		obj_completeEnd.gameObject.SetActive( false );
	}

	/// <summary>
	/// Does nothing unless the quest guide manager exists, the episode row is in the table and an
	/// episode list comes back for its group. _infoList must hold at least _maxStep entries,
	/// because SetPrefab_Step indexes it up to _maxStep - 1.
	/// </summary>
	public void		SetEpisode( int _episode_RefID, int _currentStep, int _maxStep, QuestInfo _qInfo = null )
	{
		if ( QuestGuideManager.instance == null )
		{
			return;
		}

		TableDataQuestEpisode _data		= TableManager.instance.tableDataQuestEpisode.GetData( _episode_RefID );
		if ( _data == null )
		{
			return;
		}
		
		// All episodes sharing the group id make up one row of steps.
		List<EpisodeInfo> _infoList			= QuestGuideManager.instance.GetEpisodeList( _data.episode_groupid );

		if ( _infoList != null )
		{
			EnableSetting();
			SetVisible( true );

			// Cleared before SetPrefab_Step moves the row onto the anchor for this step count.
			tran_step.localPosition				= Vector3.zero;

			// Every slot and bridge is reset and shown again, so hiding from an earlier call with
			// a smaller count does not carry over.
			for ( int i = 0; i < episodeSlot.Count; i++ )
			{
				episodeSlot[i].Reset();
				episodeSlot[i].SetVisible_Slot( true );
				episodeSlot[i].SetVisible_Bridge( true );
			}

			SetPrefab_Step( _infoList, _maxStep );
			SetBorder( _episode_RefID );


			// Unity will not start a coroutine on an inactive object; SetVisible(true) above
			// normally makes this true.
			if(this.gameObject.activeSelf == true)
			{
				StartCoroutine( ProcessAction( _currentStep, _maxStep ) );
			}		

			// The reward display is filled only when quest info is passed in.
			if ( _qInfo != null )
			{
				CreateUI_QuestReward( _qInfo );
			}
		}
	}

	/// <summary>
	/// Gives the first _maxStep slots their icons and hides what lies past them. The bridge on the
	/// last used slot is hidden as well, since nothing follows it. Example: _maxStep 4 keeps slots
	/// 0 to 3 and bridges 0 to 2.
	/// </summary>
	void	SetPrefab_Step( List<EpisodeInfo> _episodeInfoList, int _maxStep )
	{
		switch( _maxStep )
		{
		case 3:
			{
				for ( int i = 0; i < MIN_STEP; i++ )
				{
					episodeSlot[i].slot.SetIcon( _episodeInfoList[i].eQuestHudType );
				}

				SetPosition_Step( tran_point_3.localPosition );

				episodeSlot[3].SetVisible_Slot( false );
				episodeSlot[4].SetVisible_Slot( false );
				episodeSlot[5].SetVisible_Slot( false );

				episodeSlot[2].SetVisible_Bridge( false );
				episodeSlot[3].SetVisible_Bridge( false );
				episodeSlot[4].SetVisible_Bridge( false );
				episodeSlot[5].SetVisible_Bridge( false );
			}
			break;
		case 4:
			{
				for ( int i = 0; i < 4; i++ )
				{
					episodeSlot[i].slot.SetIcon( _episodeInfoList[i].eQuestHudType );
				}

				SetPosition_Step( tran_point_4.localPosition );

				episodeSlot[4].SetVisible_Slot( false );
				episodeSlot[5].SetVisible_Slot( false );

				episodeSlot[3].SetVisible_Bridge( false );
				episodeSlot[4].SetVisible_Bridge( false );
				episodeSlot[5].SetVisible_Bridge( false );
			}
			break;
		case 5:
			{
				for ( int i = 0; i < 5; i++ )
				{
					episodeSlot[i].slot.SetIcon( _episodeInfoList[i].eQuestHudType );
				}

				SetPosition_Step( tran_point_5.localPosition );
				episodeSlot[5].SetVisible_Slot( false );

				episodeSlot[4].SetVisible_Bridge( false );
				episodeSlot[5].SetVisible_Bridge( false );
			}
			break;
		case 6:
			{
				for ( int i = 0; i < 6; i++ )
				{
					episodeSlot[i].slot.SetIcon( _episodeInfoList[i].eQuestHudType );
				}

				SetPosition_Step( tran_point_6.localPosition );

				episodeSlot[5].SetVisible_Bridge( false );
			}
			break;
		// Other counts change no icons and leave the row at local zero.
		default:
			break;
		}
	}

	void	SetPosition_Step( Vector3 _localPos )
	{
		tran_step.localPosition	= _localPos;
	}

	/// <summary>
	/// Fills the main border texts from the episode table; the end-border label takes the localized
	/// episode title inserted into the clear-message text.
	/// </summary>
	void	SetBorder( int _episode_RefID )
	{
		TableDataQuestEpisode _data		= TableManager.instance.tableDataQuestEpisode.GetData( _episode_RefID );
		if ( _data == null )
		{
			return;
		}

		string temp = CommonMethod.GetQuestLocalText(_data.localize_episode_title);

		lbl_episode_title.text = temp;
		lbl_title.text = CommonMethod.GetQuestLocalText(_data.localize_contents_title);
		lbl_description.text = CommonMethod.GetQuestLocalText(_data.localize_description);
		string _episodeTitle = CommonMethod.GetLocalText("IDS_QuestEpisode_Clear", new string[] { temp });
		lbl_episode_title_end.text = _episodeTitle;
	}

	/// <summary>
	/// Steps are counted from 1 when checked: _currentStep 0 means nothing is done yet, and step N
	/// ticks slot N-1. Example with 3 of 4: slots 0 and 1 are checked at once, slot 2 is ticked
	/// after 0.8 s, its bridge turns NEXT 0.7 s later, slot 3 is highlighted after another 0.3 s,
	/// then the non-final ending runs.
	/// </summary>
	IEnumerator		ProcessAction( int _currentStep, int _maxStep )
	{
		// .. Start
		tween_border.enabled				= true;
		// The border fades in while the first wait runs.
		tween_border.PlayForward();

		obj_completeFX.gameObject.SetActive( true );


		// No completed step: after the fade-in only slot 0 is highlighted.
		if ( _currentStep == 0 )
		{
			yield return new WaitForSeconds( TIME_BORDER_FADEIN );
			episodeSlot[_currentStep].slot.Display_SelectFX( true );

			SoundManager.instance.PlaySFX( SoundManager.instance.Load( SoundDefine.FX.EPISODE_EFFECT ) );

			StartCoroutine( ProcessEnd( _currentStep, time_border_all + TIME_BORDER_FADEOUT, false ) );
		}
		else if ( _currentStep <= _maxStep )
		{
			// Index of the step just completed; the steps before it are marked done with no
			// animation.
			int _prevStep					= _currentStep - 1;

			//	이전 스탭 전부 체크.
			for ( int i = 0; i < _prevStep; i++ )
			{
				episodeSlot[i].slot.SetCheck( true );
				episodeSlot[i].bridge.SetStatus( eStatus_EpisodeBridge.COMPLETE );
			}

			//	채크
			yield return new WaitForSeconds( TIME_BORDER_FADEIN );
			// Only the step just completed gets the animated check and its effect.
			episodeSlot[_prevStep].slot.SetCheck( true, true );
			episodeSlot[_prevStep].slot.Display_CheckedFX( true );

			// The check sound is skipped on the final step, which ends with the episode-end effect
			// instead.
			if(_currentStep != _maxStep )
			SoundManager.instance.PlaySFX( SoundManager.instance.Load( SoundDefine.FX.EPISODE_CHECK ) );

			yield return new WaitForSeconds( TIME_SLOT_CHECK );
			// When the last step is done there is no next slot to highlight.
			if ( _currentStep < _maxStep )
			{
				//	다음 스탭 표시
				episodeSlot[_prevStep].bridge.SetStatus( eStatus_EpisodeBridge.NEXT );
				yield return new WaitForSeconds( TIME_BRIDGE_NEXT );

				episodeSlot[_currentStep].slot.Display_SelectFX( true );

				SoundManager.instance.PlaySFX( SoundManager.instance.Load( SoundDefine.FX.EPISODE_EFFECT ) );

				yield return new WaitForSeconds( TIME_SLOT_FX );
			}

			// Reaching _maxStep takes the episode-end path; any other step fades the panel out.
			if ( _currentStep == _maxStep )
			{
				StartCoroutine( ProcessEnd( _currentStep, 3.9f, true ) );
			}
			else
			{
				StartCoroutine( ProcessEnd( _currentStep, 2.3f, false ) );
			}
		}
		yield return null;
	}


	/// <summary>
	/// With _end set, the main border fades 0.56 s later, then the end border and its effect fade
	/// in, stay 1.6 s and fade back. Otherwise the border stays 1.6 s, the highlight and check
	/// effects are cleared, and the panel is hidden 0.7 s after the fade-out starts.
	/// </summary>
	IEnumerator		ProcessEnd( int _currentStep, float _delayTime, bool _end )
	{
		int _prevStep					= _currentStep - 1;

		// _prevStep is -1 when _currentStep is 0, so the checked-effect resets below are guarded.
		if ( _end )
		{
			yield return new WaitForSeconds( 0.56f );
			tween_border.PlayReverse();

			if ( _prevStep >= 0 )
			{
				episodeSlot[_prevStep].slot.Display_CheckedFX( false );
			}

			obj_completeFX.gameObject.SetActive( false );

			yield return new WaitForSeconds( TIME_BORDER_FADEOUT );

			// Turned on only after the main border has had TIME_BORDER_FADEOUT to fade.
			tran_border_end.gameObject.SetActive( true );
			obj_completeEnd.gameObject.SetActive( true );

			tween_border_end.enabled		= true;
			tween_border_end.PlayForward();
			
			yield return new WaitForSeconds( TIME_BORDER_END );
			tween_border_end.PlayReverse();
		}
		else
		{
			yield return new WaitForSeconds( TIME_BORDER_KEEP );
			episodeSlot[_currentStep].slot.Display_SelectFX( false );

			obj_completeFX.gameObject.SetActive( false );

			tween_border.PlayReverse();

			if ( _prevStep >= 0 )
			{
				episodeSlot[_prevStep].slot.Display_CheckedFX( false );
			}

			yield return new WaitForSeconds( TIME_BORDER_FADEOUT );

			// Deactivating the object also ends any coroutine still running on it.
			SetVisible( false );
		}

		yield return null;
	}

	/// <summary>
	/// Loads the reward display prefab once, from Initialize, and adds it as a child; on failure
	/// obj_reward stays null.
	/// </summary>
	void		Init_QuestReward()
	{
		GameObject kres = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/Quest/Display_QuestReward", true, false) as GameObject;
		if (kres == null)
			return;

		// NGUITools.AddChild parents the copy under this object and gives it this object's layer.
		obj_reward = NGUITools.AddChild(gameObject, kres as GameObject);
		if (obj_reward == null)
		{
			LogMgr.LogWarning(LogEnum.Default, "[Attach Error] Display_QuestReward.prefabs~~~~");
		}
	}

	/// <summary>
	/// Skipped when the prefab failed to load or no quest was given.
	/// </summary>
	void		CreateUI_QuestReward( QuestInfo _qInfo )
	{
		if ( obj_reward == null || _qInfo == null )
		{
			return;
		}

		UI_Quest_RewardDisplay reward_Display = obj_reward.GetComponent<UI_Quest_RewardDisplay>();
		if (reward_Display != null)
		{
			reward_Display.initUI(_qInfo);
		}

	}
}
