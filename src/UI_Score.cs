/*
 * Shows zero to three star sprites from a star count delivered through an EventManager event.
 * Awake finds each "Star{i}/Star" child and hides it.
 */
using UnityEngine;

public class UI_Score : MonoBehaviour
{
	public void Awake()
	{
		for (int i = 0; i < 3; i++)
		{
			this.sprite_star[i] = base.transform.Find("Star" + i + "/Star").GetComponent<UISprite>();
			if (this.sprite_star[i])
			{
				this.sprite_star[i].gameObject.SetActive(false);
			}
		}
	}

	public void Start()
	{
	}

	public void EventSetScore(EventManager.EventParam event_param_)
	{
		// param must be a boxed int. Star i shows when i+1 ≤ count, so a count of 2 shows the
		// first two stars.
		int starCount = (int)event_param_.param;
		for (int i = 0; i < 3; i++)
		{
			if (this.sprite_star[i])
			{
				this.sprite_star[i].gameObject.SetActive(i + 1 <= starCount);
			}
		}
	}

	private UISprite[] sprite_star = new UISprite[3];
}
