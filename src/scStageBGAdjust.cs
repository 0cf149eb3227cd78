using UnityEngine;

/// <summary>
/// Picks the axis the background follows from the screen's aspect ratio, once in Awake.
/// </summary>
public class scStageBGAdjust : MonoBehaviour
{
	private UISprite Sprite;

	// Use this for initialization
	void Awake ()
	{
		Sprite = this.GetComponent<UISprite>();

		// A screen wider than the sprite fits to width; for example a 16:9 screen (1.78) against a
		// 4:3 sprite (1.33) picks width. Otherwise it fits to height.
		if( (float)Screen.width / (float)Screen.height > Sprite.aspectRatio ){
			Sprite.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
		}else{
			Sprite.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
		}
	}
	
	// Use this for initialization
	void Start ()
	{
	
	}

	// Update is called once per frame
	void Update ()
	{

	}
}
