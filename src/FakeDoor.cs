/*
 * Opens and closes an invisible wall around a trigger volume. When the local player enters inside
 * a safe zone, every collider in WallCollider is disabled and hidden, and on exit they are all
 * restored. Start calls Init, which turns the walls on and makes this object's own collider a
 * trigger. Both trigger handlers sort the entering collider with PlayerCheck and check for a safe
 * zone using safe-zone table rows that match the "RegionCode" stored in PlayerPrefs. Other players
 * moving through the door are moved to the "Enemy" layer and back to "Player".
 */
using System.Collections.Generic;
using UnityEngine;

public class FakeDoor : MonoBehaviour
{
    public Collider[] WallCollider;
    private string playerTag = "Player";

    void Start()
    {
        Init();
    }
    /// <summary>
    /// Resets the door to closed: all walls active and enabled. This object must carry a Collider,
    /// which is switched to a trigger so that the enter and exit callbacks fire.
    /// </summary>
    public void Init()
    {
        if(WallCollider == null) return;

        for(int i = 0; i < WallCollider.Length; i++)
        {
            WallCollider[i].enabled = true;
            WallCollider[i].transform.gameObject.SetActive(true);
        }
        transform.GetComponent<Collider>().isTrigger = true;
    }
    enum CharPlayerType
    {
        PLAYER,
        OTHER,
        NONE
    };
    /// <summary>
    /// Anything not tagged playerTag is NONE. Only the FIELD scene type splits local from remote
    /// characters: a missing controller gives NONE, and a controller whose objectID is not the
    /// local player gives OTHER. In every other scene type, any tagged collider counts as PLAYER.
    /// </summary>
    CharPlayerType PlayerCheck(Collider col, WorldMap_PC_Controller target)
    {
        if(col.gameObject.CompareTag(playerTag) == false) return CharPlayerType.NONE;

        E_SceneType SceneType = GlobalUtil.GetApplicationLoaded_SceneType(null);
        switch(SceneType)
        {
            case E_SceneType.FIELD:
                {
                    if(target != null)
                    {
                        if(!WorldMap_FieldManager.instance.CheckLocalPlayer(target.objectID))
                        {
                            return CharPlayerType.OTHER;
                        }
                    }
                    else
                    {
                        return CharPlayerType.NONE;
                    }
                }
                break;
        }

        return CharPlayerType.PLAYER;
        
    }
    public void OnTriggerEnter(Collider col)
    {
        if(WallCollider == null) return;

        CharPlayerType charPlayerType = CharPlayerType.NONE;
        bool isSafe = false;
        Vector3 playerPos = Vector3.zero;
        WorldMap_PC_Controller target = col.gameObject.GetComponent<WorldMap_PC_Controller>();
        if(target != null)
        {
            playerPos = target.transform.position;
            charPlayerType = PlayerCheck(col, target);
            isSafe = CheckSafeZoneInstantly(target);
        }
        else 
        {
            // This branch handles colliders without a WorldMap_PC_Controller that carry one of the
            // three PC controller components. They count as PLAYER and as safe with no table
            // lookup, so they always open the door.
            if(col.gameObject.GetComponent<PC_WarriorController>() != null
                    || col.gameObject.GetComponent<PC_BowController>() != null
                    || col.gameObject.GetComponent<PC_SinmuController>() != null)
            {
                var wwM = col.gameObject.GetComponent<PlayerUnitController2>();
                playerPos = wwM.transform.position;
                charPlayerType = CharPlayerType.PLAYER;
                isSafe = true;
            }
        }

        // The walls drop only for a PLAYER who is also in a safe zone. A PLAYER outside a safe
        // zone leaves them up.
        if(isSafe && charPlayerType.Equals(CharPlayerType.PLAYER))
        {
            for(int i = 0; i < WallCollider.Length; i++)
            {
                WallCollider[i].enabled = false;
                WallCollider[i].transform.gameObject.SetActive(false);
            }
        }
        else if(charPlayerType.Equals(CharPlayerType.OTHER) && GlobalUtil.IsSafeZone(100002, playerPos))
        {
            // A remote player is recolored as an enemy only when its position lies in the zone
            // that IsSafeZone checks with the fixed code 100002.
            col.gameObject.layer = LayerMask.NameToLayer("Enemy");
        }
        
    }

    public bool CheckSafeZoneInstantly(WorldMap_PC_Controller worldMapPCController)
    {
        // The region comes from PlayerPrefs and not from the controller, so the result depends on
        // which region was last stored.
        int regionCode = PlayerPrefs.GetInt("RegionCode");
        List<TableDataSafeZone> safeZoneList = new List<TableDataSafeZone>();

        // Table rows are fetched by one-based id: a count of 3 reads ids 1, 2 and 3. Missing rows
        // are skipped.
        for (int i = 0; i < TableManager.instance.tableDataSafeZone.GetCount(); i++)
        {
            TableDataSafeZone tableDataSafeZone = TableManager.instance.tableDataSafeZone.GetData(i + 1);

            if (tableDataSafeZone == null)
                continue;

            if (regionCode == tableDataSafeZone.regionCode)
            {
                safeZoneList.Add(tableDataSafeZone);
            }
        }

        bool isSafe = GlobalUtil.IsSafeZone(safeZoneList, worldMapPCController.transform.position);

        return isSafe;
    }

    public void OnTriggerExit(Collider col)
    {
        if(WallCollider == null) return;

        CharPlayerType charPlayerType = CharPlayerType.NONE;
        bool isSafe = false;
        Vector3 playerPos = Vector3.zero;
        WorldMap_PC_Controller target = col.gameObject.GetComponent<WorldMap_PC_Controller>();
        if(target != null)
        {
            playerPos = target.transform.position;
            charPlayerType = PlayerCheck(col, target);
            isSafe = CheckSafeZoneInstantly(target);
        }
        else 
        {
            if(col.gameObject.GetComponent<PC_WarriorController>() != null
                    || col.gameObject.GetComponent<PC_BowController>() != null
                    || col.gameObject.GetComponent<PC_SinmuController>() != null)
            {
                var wwM = col.gameObject.GetComponent<PlayerUnitController2>();
                playerPos = wwM.transform.position;
                charPlayerType = CharPlayerType.PLAYER;
                isSafe = true;
            }
        }   

        if(charPlayerType.Equals(CharPlayerType.PLAYER))
        {
            // FakeDoorClose is raised only when a player leaves outside a safe zone while the door
            // is open. The first wall's enabled flag stands in for the door's state, so this must
            // run before the loop re-enables the walls.
            if(isSafe == false && WallCollider.Length > 0 && WallCollider[0].enabled == false)
            {
                if(UI_WorldMap.instance != null)
                {   
                    UI_WorldMap.instance.PvpUI().FakeDoorClose();  
                }
            }

            // A leaving player always closes the walls, whether or not they stand in a safe zone.
            for(int i = 0; i < WallCollider.Length; i++)
            {
                WallCollider[i].enabled = true;
                WallCollider[i].transform.gameObject.SetActive(true);
            }
        }
        else if(charPlayerType.Equals(CharPlayerType.OTHER))
        {
            // Puts back the layer that OnTriggerEnter may have changed. It runs for every OTHER
            // exit, even when no change was made.
            col.gameObject.layer = LayerMask.NameToLayer("Player");
            
        }
        
    }

    /// <summary>
    /// Runs the same region filter as CheckSafeZoneInstantly for any position, but skips no rows,
    /// and writes the result to the log.
    /// </summary>
    void SaftyCheck(Vector3 pos)
    {
        int regionCode = PlayerPrefs.GetInt("RegionCode");
        List<TableDataSafeZone> safeZoneList = new List<TableDataSafeZone>();
        int SafeZoneCount = TableManager.instance.tableDataSafeZone.GetCount();
        TableDataSafeZone tableDataSafeZone = null;
        for(int i = 0; i < SafeZoneCount; i++)
        {
            tableDataSafeZone = TableManager.instance.tableDataSafeZone.GetData(i + 1);
            if(regionCode == tableDataSafeZone.regionCode)
            {
                safeZoneList.Add(tableDataSafeZone);
            }
        }

        bool isSafe = GlobalUtil.IsSafeZone(safeZoneList, pos);
        LogMgr.Log(LogEnum.Default, isSafe);
    }
}
