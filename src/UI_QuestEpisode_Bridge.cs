/*
 * Shows the connector between two episode slots in one of three states: nothing, only the spt_pre
 * sprite for COMPLETE, or only the spt_next texture for NEXT. Children are looked up again and
 * hidden on every enable, so re-enabling clears the last status.
 */
using UnityEngine;


public class UI_QuestEpisode_Bridge : MonoBehaviour
{
	private UISprite spt_pre;
	private UITexture spt_next;

	void OnEnable()
	{
		InitWidget();
	}

	#region PRIVATE_FUNCTION
	private void InitWidget()
	{
		spt_pre = transform.Find("spt_pre").GetComponent<UISprite>();
		spt_next = transform.Find("spt_next").GetComponent<UITexture>();

		Reset();
	}
	#endregion

	#region PUBLIC_FUNCTION
	public void Reset()
	{
		spt_pre.gameObject.SetActive(false);
		spt_next.gameObject.SetActive(false);
	}

	public void SetVisible(bool _visible)
	{
		this.gameObject.SetActive(_visible);
	}

	public void SetStatus(eStatus_EpisodeBridge _eStatus)
	{
		switch(_eStatus)
		{
		case eStatus_EpisodeBridge.NONE:
		{	
			spt_pre.gameObject.SetActive(false);
			spt_next.gameObject.SetActive(false);
			break;
		}
		case eStatus_EpisodeBridge.COMPLETE:
		{
			spt_pre.gameObject.SetActive(true);
			spt_next.gameObject.SetActive(false);
			break;
		}
		case eStatus_EpisodeBridge.NEXT:
		{
			spt_pre.gameObject.SetActive(false);
			spt_next.gameObject.SetActive(true);
			break;
		}
		// Any other status leaves both images as they were.
		default:
			break;
		}
	}
	#endregion
}
