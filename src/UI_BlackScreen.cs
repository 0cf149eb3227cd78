/*
 * Exposes one UI panel through static members. Awake stores the most recent instance, enabled
 * shows or hides its object, and alpha reads or writes its UIPanel transparency.
 */
using UnityEngine;

public class UI_BlackScreen : MonoBehaviour {

    public static UI_BlackScreen instance;
    static UIPanel panel;

    static public bool enabled
    {
        get
        {
            return instance.gameObject.activeSelf;
        }
        set
        {
            // Setting enabled or alpha before any instance has run Awake does nothing.
            if (instance != null)
                instance.gameObject.SetActive(value);
        }
    }

    static public float alpha
    {
        get
        {
            if (panel == null && instance != null)
                panel = instance.GetComponent<UIPanel>();

            return instance.GetComponent<UIPanel>().alpha;
        }
        set
        {
            if (panel == null && instance != null)
                panel = instance.GetComponent<UIPanel>();

            if (instance != null)
                instance.GetComponent<UIPanel>().alpha = value;
        }
    }

    void Awake()
    {
        instance = this;
    }
}
