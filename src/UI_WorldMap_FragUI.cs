/*
 * Shows a marker over a world point and follows that point on screen each frame. DisplayFragmentUI
 * stores the point, activates the object and replays the fade on obj_plus. While the marker is
 * shown, Update reprojects it through the main and UI cameras. NofityTweenAlpha_Off hides it and
 * stops tracking.
 */
using UnityEngine;

// 파편을 획득했을때 캐릭터위에 표현
public class UI_WorldMap_FragUI : MonoBehaviour
{
	public static UI_WorldMap_FragUI instance;

	public GameObject	obj_plus;
	TweenAlpha			tweenLabel_alpha;

	bool				bDisplay = false;
	Vector3				UIPosition;

    private void Awake()
    {
        instance = this;
        gameObject.SetActive(false);
    }

    private void Update()
    {
        if (bDisplay && UI_Camera.GetCurrentCamera(obj_plus.transform))
        {
            obj_plus.transform.position = UI_Camera.GetCurrentCamera(obj_plus.transform).ScreenToWorldPoint(Camera.main.WorldToScreenPoint(UIPosition));
        }
    }

	// UI 등장
	public void DisplayFragmentUI(Vector3 _uiPosition)
    {
		bDisplay = true;
		tweenLabel_alpha = obj_plus.GetComponent<TweenAlpha>();
		gameObject.SetActive(true);
		tweenLabel_alpha.ResetToBeginning();
		tweenLabel_alpha.PlayForward ();

        // Raises the point by 0.1 world units.
        _uiPosition.y += 0.1f;
		UIPosition = _uiPosition;
	}

	// UI 사라짐
	public void NofityTweenAlpha_Off()
    {
        gameObject.SetActive(false);
        UIPosition = Vector3.zero;
		bDisplay = false;
	}
}
