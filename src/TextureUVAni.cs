using UnityEngine;

public class TextureUVAni : MonoBehaviour {
    UITexture AniTexture;
    Rect _rect;
    public float speed = 0.5f;
	// Use this for initialization
	void Start () {
        AniTexture = GetComponent<UITexture>();
	}
	
	// Update is called once per frame
	void Update () {
        // Rect is a struct, so it is copied out, changed, and assigned back for the change to take
        // effect.
        _rect = AniTexture.uvRect;
        // Decreasing x by speed per second scrolls the texture to the right. The texture's wrap
        // mode decides whether it repeats.
        _rect.x -= speed * Time.deltaTime;
        AniTexture.uvRect = _rect;
	}
}
