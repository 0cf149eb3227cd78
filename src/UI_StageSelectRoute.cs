/*
 * Shows the path between two stage markers by switching a UV animation and three tweeners indexed
 * as arrow, route and cloud. Awake hides everything; SetRoute picks a static look from the stage
 * flags, and PlayDirection replays tweens from their start.
 */
using UnityEngine;

public class UI_StageSelectRoute : MonoBehaviour {

	public TextureUVAni uvAni;
	/// <summary>
	/// Needs at least three entries, matching the ARROW, ROUTE and CLOUD indices.
	/// </summary>
	public UITweener[] tweeners;

	const int ARROW		= 0;
	const int ROUTE		= 1;
	const int CLOUD		= 2;

	void Awake()
	{
		Deactivate();
	}

	/// <summary>
	/// Current stage cleared with the next neither cleared nor locked shows route and arrow; any
	/// locked next stage hides all; every other case, such as current not cleared, shows route and
	/// cloud.
	/// </summary>
	public void SetRoute (bool nextStageClear, bool curStageClear, bool next_stage_lock)
	{
		if (curStageClear && !nextStageClear && !next_stage_lock) {
			MoveRoute();
		}
		else if(next_stage_lock) {
			Close();
		}
		else {
			Clear();
		}
	}

	public void Deactivate ()
	{
		uvAni.enabled = false;

		for(int i = 0; i < tweeners.Length; i++) {
			tweeners[i].enabled = false;
			tweeners[i].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Not cleared plays nothing; cleared plays the route plus the arrow while playing, or plus the
	/// cloud otherwise.
	/// </summary>
	public void PlayDirection(bool clear, bool isPlaying)
	{
		if (clear && isPlaying) {
			Play(ROUTE);
			Play(ARROW);
		}
		else if (clear) {
			Play(ROUTE);
			Play(CLOUD);
		}
	}

	public void StartUVAnimation()
	{
		uvAni.enabled = true;
	}

	void Play (int index)
	{
		tweeners[index].gameObject.SetActive(true);
		tweeners[index].enabled = true;
		tweeners[index].ResetToBeginning();
		tweeners[index].PlayForward();
	}

	void ReversePlay (int index)
	{
		tweeners[index].gameObject.SetActive(true);
		tweeners[index].enabled = true;
		tweeners[index].ResetToBeginning();
		tweeners[index].PlayReverse();
	}

	void Clear ()
	{
		Deactivate();
		tweeners[ROUTE].enabled 	= true;
		tweeners[ROUTE].gameObject.SetActive(true);
		tweeners[CLOUD].enabled 	= true;
		tweeners[CLOUD].gameObject.SetActive(true);
	}

	void MoveRoute ()
	{
		Deactivate();
		uvAni.enabled = false;
		tweeners[ROUTE].enabled 	= true;
		tweeners[ROUTE].gameObject.SetActive(true);
		tweeners[ARROW].enabled 	= true;
		tweeners[ARROW].gameObject.SetActive(true);
	}

	void Close ()
	{
		Deactivate();
	}
}
