using UnityEngine;

/// <summary>
/// Holds the icon sprite for one stage reward entry; the icon is assigned from outside.
/// </summary>
public class UI_StageRewardItem : MonoBehaviour
{
	public UISprite itemIcon;

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}
}
