/*
 * Moves a skill projectile along a line outside the world map; when hitCount is above 1, Update
 * and trigger handling go to the LineMoveSkill base. For other hitCount values, Update ages and
 * moves it, and OnTriggerEnter records each tag-matching collider once in lst_targets. OneHit runs
 * only when hitCount is 1; it sends one skill hit and plays a hit sound.
 */
using System;
using UnityEngine;

public class LineMoveProjectile : LineMoveSkill {
    #region virtual

    protected override void Awake()
    {
        if (GlobalUtil.GetCheckWorldmap() == true)
            enabled = false;
    }

    protected override void Update()
    {
        if (hitCount > 1) {
            base.Update();
            return;
        }

        curTime += Time.deltaTime;

        // Release runs once aliveTime is positive and reached, but Move still runs below in the
        // same frame. An aliveTime of 0 never expires in this branch.
        if (aliveTime > 0f && curTime >= aliveTime) {
            EffectManager.instance.Release(effectType, this.gameObject);
        }
        
        Move();
    }

    public override void OnTriggerEnter(Collider col) {
        if (enabled == false)
            return;

        if (hitCount > 1) {
            base.OnTriggerEnter(col);
            return;
        }

        // Tags are lowercased before comparing, so targetTag matches only if it is stored in
        // lowercase. Colliders tagged "gadget" are accepted as well.
        if (col.tag.ToLower().CompareTo(targetTag) != 0 &&
            col.tag.ToLower().CompareTo("gadget") != 0) // 유닛도 아니고 가젯도 아니면
            return;

        if (!lst_targets.Contains(col.gameObject)) // 이미 목록에 저장돼있지 않다면
        {
            lst_targets.Add(col.gameObject);

		    if (hitCount == 1)
                OneHit(col.gameObject);
        }
    }

    public override void OnTriggerExit(Collider col) {
        if (enabled == false)
            return;

        if ( hitCount > 1 )
        {
            base.OnTriggerExit(col);
            return;
        }
    }

    #endregion

    protected void OneHit(GameObject _target) {
        if ( GlobalUtil.GetCheckWorldmap() == true )
            return;
        
        bool playsfx    = false;

        Hit_Data hit_data = new Hit_Data( unitData, this.gameObject, skillId, false );
        
        // A hit on a child named BodyCollider is sent to its parent transform.
        if ( _target.transform.name == "BodyCollider" )
        {
            SkillHitSend( _target.transform.parent, hit_data, false );
        }
        else
        {
            SkillHitSend( _target.transform, hit_data, false );    
        }

        playsfx = true;

        if ( playsfx )
            SoundManager.instance.PlaySFX( SoundManager.instance.LoadFromGroup( "Hit" ), 0.0f );
    }
}
