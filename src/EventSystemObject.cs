/*
 * Keeps one instance alive across scene loads, exposes its log flag to EventManager, and
 * dispatches EventManager's queued events by calling its Update every frame.
 */
using UnityEngine;

public class EventSystemObject : MonoBehaviour
{
	public bool log;

    public static EventSystemObject instance;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            Destroy(this);
        }
    }

	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
        EventManager.instance.Update();
	}
}
