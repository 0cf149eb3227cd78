/*
 * Keeps a list of targets this weapon area may hit, chosen by a PK mode. Every collider that
 * enters goes into lst_allTarget, and the current mode delegate decides whether to add it to the
 * inherited lst_target. Enemies are added as their parent object and players as the collider's own
 * object. SetAttackMode swaps the delegate, clears lst_target and rebuilds it from the colliders
 * still inside. UpdateTargets_World re-applies the mode, then drops destroyed, inactive, dying or
 * allied entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class WorldMap_UnitweaponArea : UnitWeaponArea
{
    /// <summary>
    /// Each mode handler takes one collider and adds it to lst_target or removes it from lst_target
    /// according to that mode's rules.
    /// </summary>
    protected delegate void PKTriggerMode(Collider _col);

    /// <summary>
    /// Awake sets this field to normal mode, so OnTriggerEnter and UpdateTargetList have a handler
    /// before any SetAttackMode call.
    /// </summary>
    protected WorldMap_UnitweaponArea.PKTriggerMode mode;

    /// <summary>
    /// Holds every collider currently inside the area, whether or not it is a target, so a mode
    /// change can rescan them without waiting for new trigger events.
    /// </summary>
    protected List<Collider> lst_allTarget = new List<Collider>();

    protected override void Awake()
    {
        base.Awake();

        this.mode = new WorldMap_UnitweaponArea.PKTriggerMode(this.Trigger_NormalMode);
    }

    public void Initialize(int _pkState, bool _isLocal)
    {
        base.gameObject.layer = LayerMask.NameToLayer("Player_WeaponArea");

        SetAttackMode(_pkState);
    }

    /// <summary>
    /// Values 0 to 4 select normal, counter-attack, friendly, murderer and party mode. Any other
    /// value keeps the current handler, but the list is still cleared and rebuilt with it.
    /// </summary>
    public void SetAttackMode(int _mode)
    {
        switch (_mode)
        {
            case 0:
                {
                    this.mode = new WorldMap_UnitweaponArea.PKTriggerMode(this.Trigger_NormalMode);
                }
                break;
            case 1:
                {
                    this.mode = new WorldMap_UnitweaponArea.PKTriggerMode(this.Trigger_CounterAttackMode);
                }
                break;
            case 2: // Friendly
                {
                    this.mode = new WorldMap_UnitweaponArea.PKTriggerMode(this.Trigger_FriendlyMode);
                }
                break;
            case 3: // Murderer
                {
                    this.mode = new WorldMap_UnitweaponArea.PKTriggerMode(this.Trigger_MurdererMode);
                }
                break;
            case 4: // Party
                {
                    this.mode = new WorldMap_UnitweaponArea.PKTriggerMode(this.Trigger_PartyMode);
                }
                break;
        }

        // Clearing first stops targets that were valid only under the old mode from staying
        // listed, because some handlers never remove entries.
        this.lst_target.Clear();
        this.UpdateTargetList();
    }

    protected override void OnTriggerEnter(Collider col)
    {
        // Skips the unit that carries this weapon area, so it never targets itself.
        if (col.transform.Equals(transform.parent))
        {
            return;
        }

        // Checking first keeps each collider listed once even if it enters again before it exits.
        if (!lst_allTarget.Contains(col))
        {
            lst_allTarget.Add(col);
        }

        mode(col);
    }

    protected override void OnTriggerExit(Collider col)
    {
        // Enemies are stored by their parent object and players by the collider's own object, so
        // both forms are checked on exit. The parent check runs first and is skipped when the
        // collider has no parent.
        if (col.transform.parent != null && lst_target.Contains(col.transform.parent.gameObject))
        {
            lst_target.Remove(col.transform.parent.gameObject);
        }
        else if (lst_target.Contains(col.gameObject))
        {
            lst_target.Remove(col.gameObject);
        }

        // Removing the collider here stops a later rescan from adding it back after it has left
        // the area.
        if (lst_allTarget.Contains(col))
        {
            lst_allTarget.Remove(col);
        }
    }

    /// <summary>
    /// 외부에서 타겟 업데이트를 요청하고자 할때
    /// </summary>
    public void UpdateTargetList()
    {
        // Entries whose collider has been destroyed compare equal to null through Unity's
        // overloaded equality and are skipped. They stay in the list until they exit.
        for (int index = 0; index < lst_allTarget.Count; index += 1)
        {
            if (lst_allTarget[index] == null) { continue; }

            mode(lst_allTarget[index]);
        }
    }

    private void Trigger_NormalMode(Collider _col)
    {
        // A collider counts as an enemy if either its tag or its layer is "Enemy". The handler
        // only adds and never removes.
        if (_col.tag != "Enemy" && _col.gameObject.layer != LayerMask.NameToLayer("Enemy"))
        {
            return;
        }

        if (!lst_target.Contains(_col.transform.parent.gameObject))
        {
            lst_target.Add(_col.transform.parent.gameObject);
        }
    }

    private void Trigger_CounterAttackMode(Collider _col)
    {
        // Every other mode starts with the normal check, so enemies are targeted in all modes and
        // the player rules are applied on top.
        Trigger_NormalMode(_col);

        if (CheckPlayer(_col.transform) == true)
        {
            // A player inside the safe zone is removed even if it was listed earlier, so moving
            // into the zone clears it on the next rescan.
            if (WorldMap_FieldManager.instance.InTheSafeZone(_col.gameObject))
            {
                if (lst_target.Contains(_col.gameObject))
                {
                    lst_target.Remove(_col.gameObject);
                }

                return;
            }

            // Only players whose pkState is 1 or 2 become counter-attack targets.
            if (CheckCounterAttackTarget(_col.transform) == true && lst_target.Contains(_col.gameObject) == false)
            {
                lst_target.Add(_col.gameObject);
            }
        }
    }

    private void Trigger_FriendlyMode(Collider _col)
    {
        Trigger_NormalMode(_col);

        if (CheckPlayer(_col.transform) == true)
        {
            if (WorldMap_FieldManager.instance.InTheSafeZone(_col.gameObject))
            {
                if (lst_target.Contains(_col.gameObject))
                {
                    lst_target.Remove(_col.gameObject);
                }

                return;
            }

            // Players outside both the local party and the local player's guild are added. Party
            // or guild members are removed, so a rescan drops them if they join later.
            if (CheckParty(_col.transform) == false && CheckMyGuild(_col.transform) == false)
            {
                if (!lst_target.Contains(_col.gameObject))
                {
                    lst_target.Add(_col.gameObject);
                }
            }
            else
            {
                if (lst_target.Contains(_col.gameObject))
                {
                    lst_target.Remove(_col.gameObject);
                }
            }
        }
    }

    private void Trigger_MurdererMode(Collider _col)
    {
        Trigger_NormalMode(_col);

        // Murderer mode adds every player and does no safe-zone check.
        if (CheckPlayer(_col.transform) == true)
        {
            if (lst_target.Contains(_col.gameObject) == false)
            {
                lst_target.Add(_col.gameObject);
            }
        }
    }

    private void Trigger_PartyMode(Collider _col)
    {
        Trigger_NormalMode(_col);

        if (CheckPlayer(_col.transform) == true)
        {
            // Only players outside the local party are added.
            if (CheckParty(_col.transform) == false)
            {
                if (lst_target.Contains(_col.gameObject) == false)
                {
                    lst_target.Add(_col.gameObject);
                }
            }
        }
    }

    private bool CheckPlayer(Transform _transform)
    {
        // Both the tag and the layer must be "Player". A match on only one of them returns false.
        if (_transform.tag == "Player" && _transform.gameObject.layer == LayerMask.NameToLayer("Player"))
        {
            return true;
        }

        return false;
    }

    private bool CheckParty(Transform _transform)
    {
        // The controller is looked up on the transform first and then on its ancestors, because
        // the collider may sit on a child object.
        WorldMap_PC_Controller Player = _transform.GetComponent<WorldMap_PC_Controller>();
        if (Player == null)
        {
            Player = _transform.GetComponentInParent<WorldMap_PC_Controller>();
        }

        // Compares objectID against each party member entry. An empty party gives false.
        int mCount = UI_Party_mmo.instance.memberInfo.Count;

        for (int i = 0; i < mCount; i++)
        {
            if (UI_Party_mmo.instance.memberInfo[i].objectID == Player.objectID)
            {
                return true;
            }
        }

        return false;
    }

    private bool CheckMyGuild(Transform _transform)
    {
        WorldMap_PC_Controller Target_Player = _transform.GetComponent<WorldMap_PC_Controller>();
        if (Target_Player == null)
        {
            Target_Player = _transform.GetComponentInParent<WorldMap_PC_Controller>();
        }

        WorldMap_PC_Controller Player = WorldMap_FieldManager.instance.GetLocalPlayerController();

        if (Player.CheckMyGuild(Target_Player.guildName) == true)
        {
            return true;
        }

        return false;
    }

    private bool CheckCounterAttackTarget(Transform _transform)
    {
        WorldMap_PC_Controller Player = _transform.GetComponent<WorldMap_PC_Controller>();
        if (Player == null)
        {
            Player = _transform.GetComponentInParent<WorldMap_PC_Controller>();

            // Returns false when neither the transform nor any ancestor has a controller.
            if (Player == null)
            {
                return false;
            }
        }

        if (Player.pkState == 1 || Player.pkState == 2)
        {
            return true;
        }

        return false;
    }

    public override void UpdateTargets_World()
    {
        UpdateTargetList();

        // Index removals are deferred, because removing entries during the scan would shift later
        // entries and skip them.
        List<int> lst_removeIndexList = new List<int>();

        for (int index = 0; index < this.lst_target.Count; index++)
        {
            // Destroyed Object
            if (this.lst_target[index] == null)
            {
                lst_removeIndexList.Add(index);

                continue;
            }

            if (lst_target[index].activeInHierarchy == true)
            {
                bool flag_Dying = WorldMap_FieldManager.instance.TargetObjectDie(lst_target[index].transform);
                if (flag_Dying == true)
                {
                    this.lst_destroy.Add(this.lst_target[index]);
                }
                else
                {
                    bool flag_CheckAlliance = WorldMap_FieldManager.instance.TargetObjectAlliance(lst_target[index].transform);
                    if (flag_CheckAlliance == true)
                    {
                        this.lst_destroy.Add(this.lst_target[index]);
                    }
                }
            }
            else
            {
                this.lst_destroy.Add(this.lst_target[index]);
            }
        }

        // Removes from the highest index down, so earlier removals do not shift indices still
        // waiting. With nulls at 1 and 3, removing 1 first would move the old entry 3 to index 2.
        for (int index = lst_removeIndexList.Count - 1; index >= 0; index--)
        {
            lst_target.RemoveAt(lst_removeIndexList[index]);
        }

        // Inactive, dying and allied objects are removed by value after the null entries are gone,
        // so the stored indices were not disturbed.
        for (int index = 0; index < this.lst_destroy.Count; index++)
        {
            this.lst_target.Remove(this.lst_destroy[index]);
        }

        // Clearing lst_destroy stops the entries from this pass from being removed again on the
        // next call.
        this.lst_destroy.Clear();
    }
}
