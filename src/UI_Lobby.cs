using UnityEngine;

public class UI_Lobby : MonoBehaviour {

	public UI_Lobby()
	{

	}

	void Awake ()
	{
	}

	/// <summary>
	/// Loads the stage select scene by its scene name.
	/// </summary>
	public void OnClickEnterMap ()
	{
		CommonMethod.LoadLevel("StageSelectTemp4");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
