/// <summary>A cutscene of the stage that CutSceneManager plays, by its kind.</summary>
[System.Serializable]
public class CutSceneInfo
{
	public E_EVENT_CUT_SCENE_TYPE type;
	public CinemaDirector.Cutscene cutScene;
}
