/*
 * Base class for trigger-driven gadgets. OnTriggerEnter and OnTriggerExit queue colliders whose
 * tag equals TargetName, and subclasses drain the lists in their Update overrides. It also holds
 * the data shared with other scripts: the gadget info sent to players, the status values and the
 * hit and die flags.
 */
using LitJson;
using System.Collections.Generic;
using UnityEngine;

public class GadgetObject : MonoBehaviour
{
  /// <summary>
  /// Tag compared by CompareTag; only colliders with this tag are queued.
  /// </summary>
  public string TargetName = "Player";
  public GadgetInfo gadgetInfo;
  public Gadgetstatus gadgetstatus;
  /// <summary>
  /// Checked by GadgetController and GadgetState_Idle before a hit is processed; it is cleared when
  /// the gadget dies.
  /// </summary>
  public bool isHit;
  public bool isDie;
  public List<GameObject> lsTriggerEnter = new List<GameObject>();
  public List<GameObject> lsTriggerExit = new List<GameObject>();

  public virtual void Awake()
  {
  }

  public void Start()
  {
  }

  public virtual void Update()
  {
  }

  public void OnTriggerEnter(Collider col)
  {
    if (!col.CompareTag(this.TargetName))
      return;
    this.lsTriggerEnter.Add(col.gameObject);
  }

  public void OnTriggerExit(Collider col)
  {
    if (!col.CompareTag(this.TargetName))
      return;
    // An object that leaves before being processed is dropped from the enter list, so it is never
    // handled as an entry.
    this.lsTriggerEnter.Remove(col.gameObject);
    this.lsTriggerExit.Add(col.gameObject);
  }
}
