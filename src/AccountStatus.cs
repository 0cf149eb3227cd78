/*
 * Enumerates account states, with NONE first, then normal, unregistered, sanctioned and sleeping
 * users.
 */
using UnityEngine;

//アカウントのステータス
public enum AccountStatus
{
    NONE,

    [Header("一般ユーザー")]
    NORMAL_USER,

    [Header("UNREGISTEDユーザー")]
    UNREGIST_USER,

    [Header("永久処分")]
    EVERLASTRING_SANCTION,

    [Header("期限あり処分")]
    PERIOD_SANCTION,

    [Header("スリープユーザー")]
    SLEEP_USER,
};
