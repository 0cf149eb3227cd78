/*
 * Shows a countdown built from five child sprites named Sprite1 to Sprite5. Awake caches them,
 * hides them and deactivates the object. DisplayCount reactivates the object and runs a coroutine
 * that waits one second, then reveals the sprite for each number from the given count down to 1,
 * one per second, restarting that sprite's alpha and scale tweens.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_DungeonCount : MonoBehaviour
{
    public static UI_DungeonCount instance = null;

    UISprite[] sprite_count = new UISprite[5];

    private void Awake()
    {
        instance = this;
        
        // 카운트 초기화
        for (int i = 0; i < 5; ++i)
        {
            // Index i holds the child named Sprite(i+1), so a count of n uses index n-1.
            sprite_count[i] = transform.Find("Sprite" + (i + 1)).GetComponent<UISprite>();
            if ((bool)sprite_count[i])
            {
                sprite_count[i].gameObject.SetActive(false);
            }
        }

        // 다시 비활성화
        gameObject.SetActive(false);
    }

    public void Start()
    {
    }

    public void EventSetCount(int _count)
    {
        // _count must be 1 to 5; any other value falls outside the five-element array.
        sprite_count[_count - 1].gameObject.SetActive(true);
        sprite_count[_count - 1].GetComponent<TweenAlpha>().ResetToBeginning();
        sprite_count[_count - 1].GetComponent<TweenScale>().ResetToBeginning();
        sprite_count[_count - 1].GetComponent<TweenScale>().PlayForward();
    }

    public void DisplayCount(int _count)
    {
        gameObject.SetActive(true);
        StartCoroutine(Display(_count));
    }

    IEnumerator Display(int _count)
    {
        yield return new WaitForSeconds(1f);

        WaitForSeconds delay = new WaitForSeconds(1);
        // For example, a count of 3 shows Sprite3, Sprite2 and Sprite1 at 1, 2 and 3 seconds after
        // the call; sprites already shown are not hidden again.
        for (int i = _count; i >= 1; --i)
        {
            EventSetCount(i); 
            yield return delay;
        }
        yield return null;
    }
}
