/*
 * Inspector-serialized entry pairing an effect prefab with an optional bone to attach its runtime
 * clone to.
 */
using System;
using UnityEngine;

[Serializable]
public class DemonFormEffect
{
  public Transform attachBone;
  public UnityEngine.GameObject effectObj_origin;

  /// <summary>
  /// Runtime clone created by DemonForm.SetDemonEffect; it is a property rather than a field, so it
  /// is not serialized.
  /// </summary>
  public UnityEngine.GameObject cloneObj { get; set; }
}
