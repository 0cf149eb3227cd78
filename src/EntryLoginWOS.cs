/*
 * Login step used in the editors, with the base login behavior unchanged.
 */
using UnityEngine;

using RENNOTIA;
using Network;
using Newtonsoft.Json;
using UnityEngine.Rendering.PostProcessing;

public class EntryLoginWOS : EntryLoginBase
{
}
