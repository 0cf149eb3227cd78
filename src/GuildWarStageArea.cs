/*
 * Plays the stage area's event only after the living party has reached it. Start records each
 * active character that has a UnitController and is alive, and each matching trigger entry crosses
 * its object off that list. Once no listed character is still alive, the event plays with the last
 * entrant as its target. A FLYWALK event is held back while the current character is in Shimu or
 * demon form.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class GuildWarStageArea : StageArea {
    /// <summary>
    /// Characters not yet inside the area; entries are removed on entry and never re-added.
    /// </summary>
    List<GameObject> active_game_object = new List<GameObject>();

    override protected void Start() {
        base.Start();

        Dictionary<string, GameObject> active_list = CharacterManager.instance.GetActiveCharacters();
        Dictionary<string, GameObject>.Enumerator enu = active_list.GetEnumerator();
        
        UnitController unit_controller = null;
        while(enu.MoveNext() == true) {

            unit_controller = enu.Current.Value.GetComponent<UnitController>();
            if(unit_controller == null ||
                unit_controller.IsDie == true) {

            }
            else {


                active_game_object.Add(enu.Current.Value);
            }
        }
    }

    /// <summary>
    /// Returns true when every still-listed character is dead or lacks a UnitController; an empty
    /// list also returns true. E.g. three members, two entered and one dead: the count stays 0, so
    /// true.
    /// </summary>
    bool CheckAllCharacterIntoTrigger() {
        int remain_alive_char_count = 0;

        for(int i=0; i<active_game_object.Count;++i) {
            //unit 체크

            UnitController unit_controller = active_game_object[i].GetComponent<UnitController>();
            if( unit_controller == null ) {
                continue;
            }

            // 살아있는지 체크
            if( unit_controller.IsDie == false) {
                remain_alive_char_count += 1;
            }
        }

        if(remain_alive_char_count > 0) {
            return false;
        }

        return true;
    }

    override protected void OnTriggerEnter(Collider col) {
        // The tag is compared ignoring case against the stage manager's tag.
        if(col.tag.ToLower() != stageMgr.tag.ToString().ToLower()) {
            return;
        }

        // Removal happens before the FLYWALK checks, so an entry that is held back there still
        // counts as arrived.
        active_game_object.Remove( col.gameObject );

        if(CheckAllCharacterIntoTrigger() == false) {
            return;
        }

        if(startEvent.GetEventType() == E_EVENT_TYPE.FLYWALK) {
            // 시무 변경상태
            if(CharacterManager.instance.IsCurrentChracterShimu()) {
                return;
            }

            // 데몬폼 변경상태
            if(CharacterManager.instance.IsCurrentCharacterDemonform()) {
                return;
            }
        }

        targetObject = col.gameObject;
        PlayEvent();
    }
}
