/*
 * Enumerates how an added effect is applied: on dealing damage, after a count, or while tracking a
 * target.
 */
using UnityEngine;

public enum AddConditionTypeMethod
{
    [Header("未実装")]
    NONE,

    //◆追加効果を付与する方法の列挙

    [Header("ダメージ与えたら")]
    DAMAGE,     //    ダメージ与えたら
    [Header("カウント経過で")]
    COUNT,      //    ターン経過したら
    [Header("相手を追跡し続ける")]
    LIFE_TIME,  //    相手を追跡し続ける
};
