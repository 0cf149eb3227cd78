using UnityEngine;

/// <summary>
/// An event cutscene: its object is shown from the start of the scene (an animation's first
/// key) to its end, when CutsceneEventFinished is raised.
/// </summary>
public class CutSceneEvent : MonoBehaviour
{
	public event VoidVoidDelegate CutsceneEventFinished;

	public void Play()
	{
		gameObject.SetActive(true);
	}

	public void End()
	{
		gameObject.SetActive(false);
		if (CutsceneEventFinished != null)
		{
			CutsceneEventFinished();
		}
	}
}
