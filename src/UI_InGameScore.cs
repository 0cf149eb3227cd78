/*
 * Shows up to three star sprites for an integer score sent with UI_SET_SCORE.
 */
using UnityEngine;

public class UI_InGameScore : MonoBehaviour
{ 
	private NGUIContainer ui_container;

	/// <summary>
	/// The order matters: the star at index i is shown only when the score is at least i+1.
	/// </summary>
	private string[] SPT_STAR = new string[3] { "Star0/Star", "Star1/Star", "Star2/Star" };

	public void	Awake()
	{
		ui_container = new NGUIContainer(transform);

		for( int i=0;i< SPT_STAR.Length;++i )
		{
			ui_container.GetNGUI<UISprite>( SPT_STAR[i] );
		}

		EventManager.EventObject event_object = EventManager.instance.CreateEventObject( (int)EventManager.eGameEvent.GE_IN_GAME_UI, (int)InGameManager.InGameEvent.UI_SET_SCORE, gameObject );
		event_object.SetEventFunc( typeof(InGameManager).GetHashCode(), (int)InGameManager.InGameState.INIT, EventSetScore, true );
	}

	public void EventSetScore( EventManager.EventParam event_param_ )
	{	
		// The unboxing needs an int param. A score of 2 shows Star0 and Star1 and hides Star2; 0
		// hides all three; 3 or more shows all three.
		int	score = (int)event_param_.param;

		for( int i=0;i< SPT_STAR.Length;++i )
		{
			ui_container.GetNGUI<UISprite>( SPT_STAR[i] ).gameObject.SetActive( i+1 <= score );
		}
	}
}
