/*
 * Declares a callback type that takes a single GameObject and returns nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public delegate void ButtonAttackAction(GameObject obj);
