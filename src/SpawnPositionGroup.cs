/*
 * Hands out its child transforms as spawn points in round-robin order.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpawnPositionGroup : MonoBehaviour {
    public List<Transform> lst_pos { get; set; }

    private int index = 0;

    private void Awake() {
        lst_pos = new List<Transform>();

        // GetComponentsInChildren lists this object's own transform first, hence the loop starting
        // at 1.
        Transform[] arr_pos = GetComponentsInChildren<Transform>();

        if (arr_pos != null) {
            // 0번은 Group 좌표이므로 패스
            for (int i = 1; i < arr_pos.Length; i++) {
                lst_pos.Add(arr_pos[i]);
            }
        }
    }

    public Transform GetPosition() {
        // The index advances before reading, so the first call returns the second point; with
        // three points the order is 1, 2, 0, 1 and so on.
        if(index >= lst_pos.Count-1) {
            index = 0;
        }
        else {
            ++index;
        }

        return lst_pos[index];
    }
}
