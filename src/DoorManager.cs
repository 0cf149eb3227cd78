#define ENABLE_LOGS

using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class DoorEventInfo {
    public E_DOOR_EVENT_TRIGGER e_doorTrigger;

    public GameObject obj_animatorDoor;    // 문 애니메이션 오브젝트
    public string animationSound;           // 애니메이션 출력시 나는 소리

    public GameObject obj_wallEffect;      // 벽 오픈 이펙트

    public GameObject obj_showupEffect;
    public string effectSound;              // 이펙트 출력시 나는 소리
}

/// <summary>
/// Scene singleton that finds a door event by its trigger type.
/// </summary>
public class DoorManager : MonoBehaviour {
    public static DoorManager instance = null;

    public List<DoorEventInfo> lst_doorEventInfo;

    private void Awake() {
        instance = this;
    }

    // Update is called once per frame
    void Update() {

    }

    private void OnDestroy() {
    }

    public DoorEventInfo GetDoorEventInfo(E_DOOR_EVENT_TRIGGER e_doorEventTrigger) {
        // Returns the first entry with a matching trigger, or null if none matches.
        return lst_doorEventInfo.Find( (info) => {
            if(info.e_doorTrigger == e_doorEventTrigger) {
                return true;
            }
            return false;
        });
    }

    
}
