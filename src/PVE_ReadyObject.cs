/*
 * Plain data holder that pairs a nickname and model ID with a model GameObject and a
 * UI_PVE_EnemyInfo, and has no behaviour.
 */
using UnityEngine;

public class PVE_ReadyObject
{
    public string nick;
    public int modelId;

    public GameObject modelObject;
    public UI_PVE_EnemyInfo enemyInfo;
}
