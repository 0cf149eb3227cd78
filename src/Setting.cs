/*
 * Keeps one shared Setting component, found in the scene or created on demand, holding a
 * music-mute flag and a swap cooldown.
 */
using UnityEngine;

public class Setting : MonoBehaviour {

	//**********************
	//싱글톤
	//**********************
	private static Setting instance_;
	
	public static Setting instance{
		get{
			if(instance_ == null){
				instance_ = FindObjectOfType<Setting>();
				if(instance_ == null){
					var obj = new GameObject();
					obj.name = "Setting";
					
					instance_ = obj.AddComponent<Setting>();
				}
			}
			return instance_;
		}
	}

	public bool muteMusic = false;
	public float swapCoolTime;

	void Awake () {
		if(this != instance){
			// Removes only this duplicate component; its GameObject stays.
			Destroy(this);
			return;
		}
		
		DontDestroyOnLoad(this);

	}
}
