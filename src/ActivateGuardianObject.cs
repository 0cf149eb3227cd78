/*
 * Runs a timed activation on a guardian gadget that the player enters. Update passes the first
 * entering object this gadget's info through the "InGadget" message and undoes everything once
 * something exits. Activate shows an effect and starts the Play coroutine, which fills a
 * world-anchored UI slider. When the slider is full, Complete notifies the target, turns off this
 * guardian's collider and checks every sibling guardian under the same parent. Deactivate stops
 * Play by name, so Play must always be started by name for the stop to reach it.
 */
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ActivateGuardianObject : GadgetObject
{
  /// <summary>
  /// Shared parent of all guardians in the group; Complete scans its children to see whether the
  /// whole group is done.
  /// </summary>
  private Transform parent;
  private Animator animator;
  /// <summary>
  /// Stays enabled until this guardian completes, so an enabled collider is the group's "not yet
  /// done" flag.
  /// </summary>
  private CapsuleCollider col;
  public UISlider slider;
  public float activateTime = 5f;
  public GameObject activateEffect;
  public GameObject completeEffect;
  private float slideValue;

  public override void Awake()
  {
    this.parent = this.transform.parent;
    this.animator = this.gameObject.GetComponent<Animator>();
    this.col = this.GetComponent<CapsuleCollider>();
    this.gadgetInfo.target = this.gameObject;
    this.gadgetInfo.type = E_GadgetType.GUARDIANWAKEUP;
    // Slider gain per second: with activateTime 5 the slider rises 0.2 per second and fills in 5
    // seconds.
    this.slideValue = 1f / this.activateTime;
  }

  public override void Update()
  {
    // Only the first queued entrant is notified; the list is then cleared so each entry sends one
    // message.
    if (this.lsTriggerEnter.Count > 0)
    {
      this.lsTriggerEnter[0].SendMessage("InGadget", (object) this.gadgetInfo, SendMessageOptions.DontRequireReceiver);
      this.lsTriggerEnter.Clear();
    }
    if (this.lsTriggerExit.Count <= 0)
      return;
    this.lsTriggerExit[0].SendMessage("OutGadget", SendMessageOptions.DontRequireReceiver);
    this.lsTriggerExit.Clear();
    // Leaving the trigger cancels any activation in progress.
    this.Deactivate();
  }

  public void Activate(GameObject obj)
  {
    // Reparenting under the UI root puts the slider in UI space, so scale and rotation are reset
    // right after.
    if (UIManager.instance != null)
      this.slider.transform.parent = UIManager.instance.transform;
    this.slider.transform.localScale = Vector3.one;
    this.slider.transform.rotation = Quaternion.identity;
    this.activateEffect.SetActive(true);
    // Started by name so that Deactivate's StopCoroutine("Play") can stop it.
    this.StartCoroutine("Play", obj);
  }

  public void Deactivate()
  {
    this.StopCoroutine("Play");
    this.slider.gameObject.SetActive(false);
    this.activateEffect.SetActive(false);
    this.completeEffect.SetActive(false);
  }

  private void Complete(GameObject targetObj)
  {
    targetObj.SendMessage("EndActivateGadget", SendMessageOptions.DontRequireReceiver);
    this.activateEffect.SetActive(false);
    this.completeEffect.SetActive(true);
    this.col.enabled = false;
    this.animator.SetInteger("State", 2);
    bool allCollidersOff = true;
    // Includes this guardian, whose collider was just turned off above.
    ActivateGuardianObject[] guardians = this.parent.GetComponentsInChildren<ActivateGuardianObject>();
    for (int index = 0; index < guardians.Length; ++index)
    {
      allCollidersOff &= !guardians[index].col.enabled;
      // Any guardian still enabled means the group is unfinished, so WakeUp does not start.
      if (!allCollidersOff)
        return;
    }
    this.StartCoroutine("WakeUp");
  }

  private IEnumerator Play(GameObject obj)
  {
    yield return new WaitForSeconds(0.25f);
    this.slider.gameObject.SetActive(true);
    // Projects the guardian's world position to the screen, then back into the UI camera's world
    // space, so the slider sits over the guardian.
    Vector3 uiPos = UICamera.mainCamera.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(this.transform.position));
    uiPos.y += 0.7f;
    this.slider.transform.position = uiPos;
    this.slider.value = 0.0f;
    while (1f > this.slider.value)
    {
      // With slideValue 0.2 and a 60 fps frame (deltaTime about 0.0167), each frame adds about
      // 0.0033.
      this.slider.value += this.slideValue * Time.deltaTime;
      yield return null;
    }
    this.Complete(obj);
    this.slider.gameObject.SetActive(false);
    yield return null;
  }

  private IEnumerator WakeUp()
  {
    yield return new WaitForSeconds(2f);
  }
}
