/*
 * Returns a spawn position from the first child SpawnArea whose target is inside it, or null when
 * no area is occupied.
 */
using UnityEngine;

public class SpawnAreaManager : MonoBehaviour {
    SpawnArea[] arr_area;

    private void Awake()
    {
        arr_area = GetComponentsInChildren<SpawnArea>();
    }

    public Transform GetPosition()
    {
        foreach (SpawnArea area in arr_area)
        {
            if (area.CheckArea())
                return area.positionGroup.GetPosition();
        }

        return null;
    }
}
