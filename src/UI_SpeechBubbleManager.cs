/*
 * Keeps a growing pool of speech bubbles under this object, all instantiated from one prefab that
 * is loaded on first use. Callers take a key from AssignSpeechBubble, then fill and show that
 * bubble with RegistUseBubble. UnRegistUseBubble frees a bubble by deactivating its GameObject, so
 * a later assign can hand out the same key again.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_SpeechBubbleManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last manager to wake becomes the shared instance.
    /// </summary>
    public static UI_SpeechBubbleManager instance;

    GameObject resource_obj;

    public Dictionary<int, UI_SpeechBubble> dicBubblePool = new Dictionary<int, UI_SpeechBubble>();
    bool isInit = false;

    public void InitSpeechBubbleManager()
    {
        if(resource_obj == null)
            resource_obj = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/Chatting/UI_SpeechBubble", true, false) as GameObject;

        isInit = true;
    }

    void Awake()
    {
        instance = this;

        if (!isInit)
            InitSpeechBubbleManager();
    }


    public int AssignSpeechBubble()
    {
        if (!isInit)
            InitSpeechBubbleManager();

        int bubble_key = -1;

        // There is no break, so when several bubbles are free the last one enumerated is chosen;
        // null entries and active bubbles are skipped.
        foreach(KeyValuePair<int, UI_SpeechBubble> kvp in dicBubblePool)
        {
            if (kvp.Value == null)
                continue;

            if (kvp.Value.gameObject.activeSelf)
                continue;

            bubble_key = kvp.Key;
        }

        // Without the prefab no new bubble is made, and the result is either a free key or -1.
        if (resource_obj == null)
            return bubble_key;

        if (bubble_key < 0)
        {
            GameObject new_bubble_obj = GameObject.Instantiate(resource_obj) as GameObject;

            if (new_bubble_obj != null)
            {
                new_bubble_obj.transform.parent = transform;
                new_bubble_obj.transform.localScale = Vector3.one;

                UI_SpeechBubble bubble = new_bubble_obj.GetComponent<UI_SpeechBubble>();

                if (bubble != null)
                {
                    // Keys are added only here, each equal to the current count, so they run 0, 1,
                    // 2 with no gaps. The key stays -1 if instantiation or the component lookup
                    // fails.
                    bubble_key = dicBubblePool.Count;
                    dicBubblePool.Add(bubble_key, bubble);
                }
            }
        }

        return bubble_key;
    }

    public void RegistUseBubble(int _key, GameObject _obj, Transform _follow_target, string _text, Color _textColor, bool _modelPosition = false)
    {
        if (!isInit)
            InitSpeechBubbleManager();

        // An unknown key, including -1, yields null, and the call then does nothing.
        GameObject real_obj = GetSpeechBubble(_key);

        if (real_obj != null)
        {
            UI_SpeechBubble bubble = real_obj.GetComponent<UI_SpeechBubble>();

            if (bubble != null)
            {
                if (!_modelPosition)
                    bubble.InitSpeechBubble(_obj, _follow_target, _text, _textColor);
                else
                    bubble.InitSpeechBubble_Model(_obj, _follow_target, _text, _textColor);
            }
        }
    }

    public void UnRegistUseBubble(int _key)
    {
        if (!isInit)
            InitSpeechBubbleManager();

        if (dicBubblePool.ContainsKey(_key))
            dicBubblePool[_key].gameObject.SetActive(false);
    }

    public GameObject GetSpeechBubble(int _key)
    {
        GameObject bubble_obj = null;

        if (dicBubblePool.ContainsKey(_key))
        {
            bubble_obj = dicBubblePool[_key].gameObject;

            return bubble_obj;
        }

        return null;
    }
}
