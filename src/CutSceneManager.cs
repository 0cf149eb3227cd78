using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The stage's cutscenes (wired in the scene): plays them by kind, and keeps the colliders of the
/// flying character's path, which are hidden while it flies.
/// </summary>
public class CutSceneManager : MonoBehaviour
{
	public static CutSceneManager instance;

	public List<CutSceneInfo> lst_cutScene = new List<CutSceneInfo>();
	public List<Transform> lst_flyCol = new List<Transform>();

	GameObject triggerObject;
	bool isPlaying;

	void Awake()
	{
		instance = this;
	}

	void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}

	/// <summary>The character whose entering a cutscene's trigger starts it.</summary>
	public void SetTriggerObject(GameObject _character)
	{
		triggerObject = _character;
	}

	public CutSceneInfo GetCutSceneInfo(E_EVENT_CUT_SCENE_TYPE _type)
	{
		return lst_cutScene.Find(x => x.type == _type);
	}

	public void PlayCutScene(E_EVENT_CUT_SCENE_TYPE _type)
	{
		CutSceneInfo info = GetCutSceneInfo(_type);
		if (info == null || info.cutScene == null)
		{
			return;
		}
		isPlaying = true;
		info.cutScene.CutsceneFinished += OnCutsceneFinished;
		info.cutScene.Play();
	}

	public bool IsPlaying()
	{
		return isPlaying;
	}

	public List<Transform> GetFlyCol()
	{
		return lst_flyCol;
	}

	public void SetFlyColHide(bool _hide)
	{
		for (int i = 0; i < lst_flyCol.Count; i++)
		{
			lst_flyCol[i].gameObject.SetActive(!_hide);
		}
	}

	void OnCutsceneFinished(object sender, CinemaDirector.CutsceneEventArgs e)
	{
		isPlaying = false;
		((CinemaDirector.Cutscene)sender).CutsceneFinished -= OnCutsceneFinished;
	}
}
