/*
 * Tracks pooled effect objects until their particle duration runs out and then hands each back to
 * EffectManager. Each Add overload records the object's type, its duration from
 * GlobalUtil.GetParticleSystemDuration and a zero timer, and differs only in how it places the
 * object. Update must be called every frame to advance the timers. Release returns everything at
 * once, for example on teardown.
 */
using System.Collections.Generic;
using UnityEngine;

public class EffectObjectList
{
  /// <summary>
  /// Holds EffectObjectInfo values, which are structs, so edits go through a copy that must be
  /// written back.
  /// </summary>
  private List<EffectObjectInfo> lst_effect = new List<EffectObjectInfo>();
  /// <summary>
  /// Entries due for removal, collected during the loop and removed after it so the list is not
  /// changed while being indexed.
  /// </summary>
  private List<EffectObjectInfo> lst_destroy = new List<EffectObjectInfo>();

  public void Update()
  {
    if (this.lst_effect.Count == 0)
      return;
    int index1 = 0;
    for (int index2 = this.lst_effect.Count; index1 < index2; ++index1)
    {
      EffectObjectInfo lstEffect = this.lst_effect[index1];
      lstEffect.curTime += Time.deltaTime;
      // An effect lasting 1.5 s is released on the first frame its timer reaches 1.5 or more.
      if ((double) lstEffect.curTime >= (double) lstEffect.waitTime)
      {
        EffectManager.instance.Release(this.lst_effect[index1].type, this.lst_effect[index1].obj);
        this.lst_destroy.Add(lstEffect);
      }
      // Writes the updated struct copy back; without this the timer would never advance.
      this.lst_effect[index1] = lstEffect;
    }
    for (int index2 = 0; index2 < this.lst_destroy.Count; ++index2)
      this.lst_effect.Remove(this.lst_destroy[index2]);
    this.lst_destroy.Clear();
  }

  /// <summary>
  /// Puts the object at the world origin with no rotation.
  /// </summary>
  public void Add(EffectType effectType, UnityEngine.GameObject effectObj)
  {
    EffectObjectInfo effectObjectInfo;
    effectObjectInfo.type = effectType;
    effectObjectInfo.obj = effectObj;
    effectObjectInfo.waitTime = GlobalUtil.GetParticleSystemDuration(effectObj);
    effectObjectInfo.curTime = 0.0f;
    Transform transform = effectObj.transform;
    transform.position = Vector3.zero;
    transform.rotation = Quaternion.identity;
    this.lst_effect.Add(effectObjectInfo);
  }

  /// <summary>
  /// Leaves the object's transform exactly as the caller set it.
  /// </summary>
  public void AddTransformZero(EffectType effectType, UnityEngine.GameObject effectObj)
  {
    EffectObjectInfo effectObjectInfo;
    effectObjectInfo.type = effectType;
    effectObjectInfo.obj = effectObj;
    effectObjectInfo.waitTime = GlobalUtil.GetParticleSystemDuration(effectObj);
    effectObjectInfo.curTime = 0.0f;
    this.lst_effect.Add(effectObjectInfo);
  }

  public void Add(EffectType effectType, UnityEngine.GameObject effectObj, Vector3 effectPos, Quaternion effectRot)
  {
    EffectObjectInfo effectObjectInfo;
    effectObjectInfo.type = effectType;
    effectObjectInfo.obj = effectObj;
    effectObjectInfo.waitTime = GlobalUtil.GetParticleSystemDuration(effectObj);
    effectObjectInfo.curTime = 0.0f;
    Transform transform = effectObj.transform;
    transform.position = effectPos;
    transform.rotation = effectRot;
    this.lst_effect.Add(effectObjectInfo);
  }

  /// <summary>
  /// Sets only position and keeps the object's current rotation.
  /// </summary>
  public void Add(EffectType effectType, UnityEngine.GameObject effectObj, Vector3 effectPos)
  {
    EffectObjectInfo effectObjectInfo;
    effectObjectInfo.type = effectType;
    effectObjectInfo.obj = effectObj;
    effectObjectInfo.waitTime = GlobalUtil.GetParticleSystemDuration(effectObj);
    effectObjectInfo.curTime = 0.0f;
    effectObj.transform.position = effectPos;
    this.lst_effect.Add(effectObjectInfo);
  }

  /// <summary>
  /// Returns every tracked object at once, whatever its timer, and empties the list.
  /// </summary>
  public void Release()
  {
    for (int index = 0; index < this.lst_effect.Count; ++index)
      EffectManager.instance.Release(this.lst_effect[index].type, this.lst_effect[index].obj);
    this.lst_effect.Clear();
  }
}
