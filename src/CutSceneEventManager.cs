using System.Collections.Generic;
using UnityEngine;

/// <summary>The stage's event cutscenes (wired in the scene), started and ended by the animation events of the monsters.</summary>
public class CutSceneEventManager : MonoBehaviour
{
	public static CutSceneEventManager instance;

	public List<CutSceneEventInfo> lst_cutScene = new List<CutSceneEventInfo>();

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

	public CutSceneEventInfo GetCutSceneInfo(E_EVENT_CUT_SCENE_TYPE _type)
	{
		return lst_cutScene.Find(x => x.type == _type);
	}

	public void PlayCutScene(E_EVENT_CUT_SCENE_TYPE _type)
	{
		CutSceneEventInfo info = GetCutSceneInfo(_type);
		if (info != null && info.cutScene != null)
		{
			info.cutScene.Play();
		}
	}

	public void EndCutScene(E_EVENT_CUT_SCENE_TYPE _type)
	{
		CutSceneEventInfo info = GetCutSceneInfo(_type);
		if (info != null && info.cutScene != null)
		{
			info.cutScene.End();
		}
	}
}
