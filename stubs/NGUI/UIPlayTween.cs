// Stand-in for NGUI's UIPlayTween: plays the tweens of a target object (and its children) of one group.
using UnityEngine;

public class UIPlayTween : MonoBehaviour
{
	public GameObject tweenTarget;
	public int tweenGroup;
	public bool includeChildren;
	public bool resetOnPlay;

	public void Play(bool forward)
	{
		GameObject go = (object)tweenTarget != null ? tweenTarget : gameObject;
		if (!go.activeInHierarchy)
			go.SetActive(true);
		UITweener[] tweens = includeChildren ? go.GetComponentsInChildren<UITweener>(true) : go.GetComponents<UITweener>();
		for (int i = 0; i < tweens.Length; i++)
		{
			UITweener tw = tweens[i];
			if (tw.tweenGroup != tweenGroup)
				continue;
			if (resetOnPlay)
			{
				tw.Play(forward);
				tw.ResetToBeginning();
			}
			else
			{
				tw.Play(forward);
			}
		}
	}
}
