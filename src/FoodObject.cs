/*
 * Pickup gadget: the first tagged object to enter gets the gadget's Hp amount through the "AddHP"
 * message. The pickup then hides itself and plays the food sound.
 */
using LitJson;
using System;
using UnityEngine;

public class FoodObject : GadgetObject
{
  public override void Awake()
  {
  }

  public override void Update()
  {
    if (this.lsTriggerEnter.Count <= 0)
      return;
    // Hiding the object stops further processing, so each pickup heals once.
    this.gameObject.SetActive(false);
    this.lsTriggerEnter[0].SendMessage("AddHP", (object) this.gadgetstatus.Hp, SendMessageOptions.DontRequireReceiver);
    SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.Food, false), 0.0f);
    this.lsTriggerEnter.Clear();
  }

  /// <summary>
  /// Changes the tag that the base class trigger checks compare against.
  /// </summary>
  private void SetTargetName(string name)
  {
    this.TargetName = name;
  }
}
