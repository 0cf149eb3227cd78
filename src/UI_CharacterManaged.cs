/*
 * Hosts the character-management screen: a scene-wide instance reference set in Awake, the
 * character status it shows, and three sub panels for level, status and skill upgrades. Initialize
 * stores the status, looks up the character's base table row by status ID and gives each sub panel
 * the same status and that row's level cap; OnChange repeats this with the stored status.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelUpInfo
{
    /// <summary>
    /// 아이템 id
    /// </summary>
	public string	id;
    public List<ValueInfo> itemValueInfo;
    public int goldCost;
	public ItemType type;
    /// <summary>
    /// Keeps the given list reference itself, so later changes to that list show through here.
    /// </summary>
    public LevelUpInfo(string id, int goldCost, List<ValueInfo> itemValue, ItemType itemType)
    {
        this.id = id;
        this.goldCost = goldCost;
        this.itemValueInfo = itemValue;
		this.type = itemType;
    }
}

public class UI_CharacterManaged : MonoBehaviour {
	/// <summary>
	/// Assigned in Awake, so if several instances awake, the last one is the one referenced.
	/// </summary>
	public static UI_CharacterManaged instance;
    public UI_CharacterManaged_LevelUp ui_LevelUp;
    public UI_CharacterManaged_StatusUp ui_StatusUp;
    public UI_CharacterManaged_SkillUp ui_SkillUp;

    public CharacterStatus status { get; set; }
    
    void Awake()
    {
		instance = this;
    }

    // Use this for initialization
    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void Initialize(CharacterStatus status)
    {
        // A null status is rejected before anything is stored, so the previous status and sub
        // panels stay as they were; the warning is only logged in the Windows editor.
        if(status == null)
        {
            if (Application.platform == RuntimePlatform.WindowsEditor)
            {
                LogMgr.LogWarning(LogEnum.Default,
                    "[UI_CharacterManaged : Initialize] Character Status Is Null");
            }

            return;
        }

        this.status = status;

        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            LogMgr.LogWarning(LogEnum.Default,
                "[UI_CharacterManaged : Initialize] Initialize Character Managed!!!!");
        }

        TableDataBaseCharacter table = TableManager.instance.tableBaseCharacter.GetData(status.ID);
        ui_LevelUp.Initialize(status, table.limiteLevel);
        ui_StatusUp.Initialize(status, table.limiteLevel);
        ui_SkillUp.Initialize(status, table.limiteLevel);
    }

    /// <summary>
    /// 캐릭터가 변경 되었을 때
    /// </summary>
    public void OnChange()
    {
        // Before the first successful Initialize there is nothing to refresh, so this returns.
        if (status == null) return;

        Initialize(status);
    }
}
