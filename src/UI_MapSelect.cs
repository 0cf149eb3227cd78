/*
 * Empty MonoBehaviour with no fields or methods.
 */
using UnityEngine;
using RENNOTIA;

public class UI_MapSelect : MonoBehaviour
{

}
