/*
 * Manages a character's demon-form visual effects. InitDemonFormEffect must run first: it clones
 * each configured prefab once, attaches the clone to its bone or to this object, and hides it. The
 * Enable methods then only toggle those clones. EnableDemonEffect switches the aura together with
 * the listed effects, while the change-start and change-end effects have their own switches.
 */
using System.Collections.Generic;
using UnityEngine;

public class DemonForm : MonoBehaviour
{
  public List<DemonFormEffect> listEffectInfo = new List<DemonFormEffect>();
  public DemonFormEffect auraEffectInfo = new DemonFormEffect();
  public DemonFormEffect changeStartEffectInfo = new DemonFormEffect();
  public DemonFormEffect changeEndEffectInfo = new DemonFormEffect();

  /// <summary>
  /// Call before any Enable method, since those only act on clones that already exist.
  /// </summary>
  public void InitDemonFormEffect()
  {
    this.SetDemonEffect(this.auraEffectInfo);
    this.SetDemonEffect(this.changeStartEffectInfo);
    this.SetDemonEffect(this.changeEndEffectInfo);
    for (int index = 0; index < this.listEffectInfo.Count; ++index)
      this.SetDemonEffect(this.listEffectInfo[index]);
  }

  /// <summary>
  /// Skips entries with no prefab. A clone that already exists is reused and only hidden, so
  /// repeated calls create no duplicates.
  /// </summary>
  public void SetDemonEffect(DemonFormEffect _effect)
  {
    if (_effect == null || _effect.effectObj_origin == null)
      return;
    if (_effect.cloneObj == null)
    {
      if (_effect != null)
        _effect.cloneObj = Object.Instantiate<UnityEngine.GameObject>(_effect.effectObj_origin);
      if (_effect.cloneObj != null)
      {
        if (_effect.attachBone != null)
          _effect.cloneObj.transform.parent = _effect.attachBone;
        else
          _effect.cloneObj.transform.parent = this.transform;
        // Copies the prefab's local pose so the clone keeps its authored offset relative to the
        // new parent.
        _effect.cloneObj.transform.localPosition = _effect.effectObj_origin.transform.localPosition;
        _effect.cloneObj.transform.localRotation = _effect.effectObj_origin.transform.localRotation;
        _effect.cloneObj.transform.localScale = _effect.effectObj_origin.transform.localScale;
      }
    }
    // Clones always start hidden and wait for an Enable call.
    _effect.cloneObj.SetActive(false);
  }

  /// <summary>
  /// The change-start and change-end effects are not touched here.
  /// </summary>
  public void EnableDemonEffect(bool isEnabled)
  {
    this.EnableDemonAura(isEnabled);
    for (int index = 0; index < this.listEffectInfo.Count; ++index)
    {
      if (!(this.listEffectInfo[index].cloneObj == null))
        this.listEffectInfo[index].cloneObj.SetActive(isEnabled);
    }
  }

  public void EnableDemonAura(bool isEnabled)
  {
    if (this.auraEffectInfo == null || !(this.auraEffectInfo.cloneObj != null))
      return;
    this.auraEffectInfo.cloneObj.SetActive(isEnabled);
  }

  public void EnableChangeStartEffect(bool isEnabled)
  {
    if (this.changeStartEffectInfo == null || !(this.changeStartEffectInfo.cloneObj != null))
      return;
    this.changeStartEffectInfo.cloneObj.SetActive(isEnabled);
  }

  public void EnableChangeEndEffect(bool isEnabled)
  {
    if (this.changeEndEffectInfo == null || !(this.changeEndEffectInfo.cloneObj != null))
      return;
    this.changeEndEffectInfo.cloneObj.SetActive(isEnabled);
  }
}
