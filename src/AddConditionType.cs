/*
 * Enumerates the condition kinds for an added effect: NONE, JOB and STATUS_ID.
 */
using UnityEngine;

public enum AddConditionType
{
    [Header("HP条件")]
    NONE,

    //◆追加効果を付与するコンディションのタイプ

    [Header("職業")]
    JOB,
    [Header("状態異常ID")]
    STATUS_ID,
};
