/*
 * Handles the visual and audio feedback for a destructible gadget. Awake caches the shared hash
 * data, the animator, the GadgetObject and a skinned mesh, and stores the mesh's normal emission
 * colour. Start makes a hit-effect instance attached to this object and hides it. Hit flashes the
 * mesh white for 0.2 s, plays a sound and, when all effects are enabled in the options, replays
 * the hit effect. Die runs a hit and then hides the object after 2 s.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GadgetController : MonoBehaviour
{
  public GadgetObject m_Gadgetobject;
  public Color normalColor;
  private GameObject m_EffectHitObj;

  public GadgetHashData hashData { get; set; }

  public Animator animator { get; protected set; }

  public SkinnedMeshRenderer skinnedRender { get; private set; }

  private void Awake()
  {
    // Looks the hash data up by scene object name; when that object is missing, hashData stays
    // null.
    GameObject hashDataObj = GameObject.Find("HashData");
    if (hashDataObj != null)
      this.hashData = hashDataObj.GetComponent<GadgetHashData>();
    this.animator = this.gameObject.GetComponent<Animator>();
    this.m_Gadgetobject = this.gameObject.GetComponent<GadgetObject>();
    // Keeps the last skinned mesh renderer found in the children.
    foreach (SkinnedMeshRenderer skinnedMesh in this.GetComponentsInChildren<SkinnedMeshRenderer>())
      this.skinnedRender = skinnedMesh;
    if (!(this.skinnedRender != null))
      return;
    // Saved so the white hit flash can be undone later.
    this.normalColor = this.skinnedRender.materials[0].GetColor("_Emit");
  }

  private void Start()
  {
    this.m_EffectHitObj = UnityEngine.Object.Instantiate<GameObject>(EffectManager.instance.GetEffect(EffectType.MONSTER_HIT), this.transform.position, Quaternion.identity);
    this.m_EffectHitObj.transform.parent = this.transform;
    this.m_EffectHitObj.SetActive(false);
  }

  private void OnEnable()
  {
  }

  private void OnDisable()
  {
  }

  private void Update()
  {
  }

  public void Die()
  {
    // Gives the death a hit flash, though only while the gadget's isHit flag is still true.
    this.Hit(new Hit_Data());
    SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.GADGET_WOODBARRICADES_DIE, false), 0.0f);
    this.StartCoroutine(this._Die());
  }

  private IEnumerator _Die()
  {
    yield return new WaitForSeconds(2f);
    this.gameObject.SetActive(false);
  }

  public void Hit(Hit_Data hitData)
  {
    // Gadgets with isHit off ignore hits completely, with no sound or flash.
    if (!this.m_Gadgetobject.isHit)
      return;
    SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.GADGET_WOODBARRICADES_HIT, false), 0.0f);
    // The effect does not restart while it is still showing from an earlier hit.
    if (!this.m_EffectHitObj.activeInHierarchy && this.IsEffectVisible())
      this.SetHitEffect();
    this.StartCoroutine(this._Hit());
  }

  public void KnockDownHit()
  {
    this.Hit(new Hit_Data());
  }

  public bool IsEffectVisible()
  {
    // Effects show only when the option is ALL; any other draw setting hides them.
    if (GameOption.instance.GetEffectDrawType() == (int)EffectDrawType.ALL)
      return true;
    return false;
  }

  public void SetHitEffect()
  {
    this.m_EffectHitObj.SetActive(true);
    Animator hitAnimator = this.m_EffectHitObj.GetComponentInChildren<Animator>();
    if (hitAnimator != null)
    {
      AnimatorStateInfo currentAnimatorStateInfo = hitAnimator.GetCurrentAnimatorStateInfo(0);
      // Replays the animator's current state from its start.
      hitAnimator.Play(currentAnimatorStateInfo.fullPathHash);
    }
    Animation hitAnimation = this.m_EffectHitObj.GetComponentInChildren<Animation>();
    if (hitAnimation != null)
      hitAnimation.Play();
    ParticleSystem[] particleSystems = this.m_EffectHitObj.GetComponentsInChildren<ParticleSystem>();
    if (particleSystems == null)
      return;
    for (int index = 0; index < particleSystems.Length; ++index)
      particleSystems[index].Play();
  }

  /// <summary>
  /// White flash for 0.2 s, after which the saved colour comes back and the hit effect hides.
  /// </summary>
  private IEnumerator _Hit()
  {
    this.SkinnedMeshColorChange(Color.white);
    yield return new WaitForSeconds(0.2f);
    this.SkinnedMeshColorChange(this.normalColor);
    this.m_EffectHitObj.SetActive(false);
  }

  protected void SkinnedMeshColorChange(Color color)
  {
    if (this.skinnedRender == null)
      return;
    // Renderer.materials gives this renderer its own material instances, so the colour change does
    // not touch other objects that share the material.
    this.skinnedRender.materials[0].SetColor("_Emit", color);
  }
}
