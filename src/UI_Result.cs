/*
 * Shows the end-of-stage result popup in one of two looks, stage clear or defeat. Each look swaps
 * the sprites, the blue button's click handler and the sound. The popup scales in with a
 * TweenScale over a black screen. Deactivate plays the tween in reverse, and the tween's finish
 * callback _Deactive hides the object and the black screen afterwards. Exit and replay both return
 * to the lobby instead when raid mode is on.
 */
using UnityEngine;

public class UI_Result : MonoBehaviour {

	#region Inspector_Public

	public GameObject resultPageObject;
	public UISprite	spt_MainBG;
	public UISprite	spt_MainText;
	public UISprite spt_BlueButtonText;
	public UIButton	btn_BlueButton;

	#endregion //Inspector_Public

	#region common Value
	[HideInInspector]
	public int addGold;
	[HideInInspector]
	public int addExp;
	#endregion

	#region Private_Variable
	private TweenScale twn_scale;
	#endregion //Private_Variable
	
	#region Unity_Standard_Function


	void Awake()
	{
		twn_scale = this.GetComponent<TweenScale>();
		// Tween callbacks are sent to this object, so callWhenFinished names such as "_Deactive"
		// resolve to methods here.
		twn_scale.eventReceiver = this.gameObject;

		this.gameObject.SetActive( false );
	}
	
	#endregion //Unity_Standard_Function

	#region Public_Action

	public void Activate( E_UIResultMessage messageType )
	{

		this.gameObject.SetActive( true );
		UI_BlackScreen.enabled = true;
		// Cleared so that a "_Deactive" left over from an earlier Deactivate does not fire at the
		// end of this forward play and hide the popup again.
		twn_scale.callWhenFinished = null;
		twn_scale.PlayForward();

		switch( messageType )
		{
		    case E_UIResultMessage.STAGE_CLEAR:
		    {
                spt_MainBG.spriteName		= "stage_clear_back";
			    spt_MainText.spriteName		= "stage_clear_text";
			    spt_BlueButtonText.spriteName	= "button_text_restart";
			    // onClick is assigned rather than added, so the blue button runs only the handler
			    // of the most recent result type.
			    UIEventListener.Get(btn_BlueButton.gameObject).onClick = OnClickButtonReplay;

			    SoundManager.instance.PlayConnection( SoundDefine.ConnectionName.MISSION_CLEAR, false );
                }break;
		    case E_UIResultMessage.DEFEATED:
		    {
                spt_MainBG.spriteName		= "defeated_back";
			    spt_MainText.spriteName		= "defeated_text";
			    spt_BlueButtonText.spriteName	= "button_text_revival";
			    UIEventListener.Get(btn_BlueButton.gameObject).onClick = OnClickButtonRevival;

			    SoundManager.instance.PlayConnection( SoundDefine.ConnectionName.MISSION_FAIL, false );
		    }break;

		}
	}

	public void Deactivate()
	{
		// Hiding is deferred until the reverse tween finishes, when _Deactive turns off the object
		// and the black screen.
		twn_scale.callWhenFinished = "_Deactive";
		twn_scale.PlayReverse();
	}
	
	#endregion //Public_Action

	#region UI_Button_Callback

	public void OnClickButtonExit()
	{
		// In raid mode the flag is reset and the lobby is loaded instead of the stage select
		// scene.
		if( NetworkManager.instance.isRaidMode == true )
		{
			NetworkManager.instance.isRaidMode = false;
			CommonMethod.LoadLevel( "Lobby", true );
			return;
		}

		CommonMethod.LoadLevel( "StageSelectTemp4", true );
	}

	public void OnClickButtonRevival( GameObject btn )
	{
		Deactivate();

		CharacterManager.instance.Revival();
        SoundManager.instance.PlayConnection( SoundDefine.ConnectionName.BGM, true );
    
    }

    public void OnClickButtonReplay( GameObject btn )
	{

		if( NetworkManager.instance.isRaidMode == true )
		{
			NetworkManager.instance.isRaidMode = false;
			CommonMethod.LoadLevel( "Lobby", true );
			return;
		}
        
        // Outside raid mode, replay reloads whichever scene is currently open.
        CommonMethod.LoadLevel( CommonMethod.GetCurrentSceneName(), false );
	}

    #endregion //UI_Button_Callback

    #region Private_Action

    private void _Deactive()
    {
        this.gameObject.SetActive( false );
		UI_BlackScreen.enabled = false;
    }
	#endregion //Private_Action
}
