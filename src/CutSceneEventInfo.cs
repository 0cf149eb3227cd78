/// <summary>An event cutscene of the stage (a monster's appearance) that CutSceneEventManager plays, by its kind.</summary>
[System.Serializable]
public class CutSceneEventInfo
{
	public E_EVENT_CUT_SCENE_TYPE type;
	public CutSceneEvent cutScene;
}
