/*
 * Gathers the next spawn point from each child SpawnPositionGroup, so every GetPositions call
 * advances the rotation of every group by one.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpawnPosition : MonoBehaviour {
    SpawnPositionGroup[] arr_group;

    private void Awake() {
        arr_group = GetComponentsInChildren<SpawnPositionGroup>();
    }

    public Transform[] GetPositions() {
        List<Transform> lst_pos = new List<Transform>();

        System.Array.ForEach(arr_group, (group) => {
            lst_pos.Add(group.GetPosition());
        });

        return lst_pos.ToArray();
    }
}
