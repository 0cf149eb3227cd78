/*
 * Base for the character-management sub panels: Initialize stores the character status and level
 * cap that subclasses read, and characterID reads the stored status, so it needs Initialize first.
 */
using UnityEngine;

public class UI_CharacterManaged_Abstract : MonoBehaviour {
    protected CharacterStatus status;

    protected int characterID
    {
        get
        {
            return status.ID;
        }
    }

    protected int maxLevel;

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public virtual void Initialize(CharacterStatus _status, int _maxLevel)
    {
        this.maxLevel = _maxLevel;
        this.status = _status;
    }

    public void OnClickImprovement()
    {
    }
}
