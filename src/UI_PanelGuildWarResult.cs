/*
 * Declares an empty MonoBehaviour component with no fields or methods.
 */
using UnityEngine;
using RENNOTIA;
using MMO;

public class UI_PanelGuildWarResult : MonoBehaviour {

}
