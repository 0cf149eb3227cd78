/*
 * Plays the star-appear sound each time the object is enabled.
 */
using UnityEngine;

public class UI_ResultStar : MonoBehaviour {

	void OnEnable()
	{
		SoundManager.instance.PlaySFX( SoundManager.instance.Load(SoundDefine.FX.STAGECLEAR_APPEAR_STAR ), 0 );
		
	}
	
	void Start () {
	
	}
	

	void Update () {
	
	}
}
