/*
 * Waits arrow_launcher_time after Fire, then fetches one normal arrow from EffectManager at its
 * own position and rotation. It sets that arrow up as an Arrow on field maps, or as an Arrow_World
 * with stored target data on the world map. SetPower and SetTargetInfo must run before the launch
 * to reach the arrow.
 */
using System.Collections.Generic;
using UnityEngine;

public class ArrowLauncher : MonoBehaviour {
	public float arrow_launcher_time;
	private float accumulate_time;
	/// <summary>
	/// Starts false, so one arrow launches even if Fire is never called.
	/// </summary>
	private bool launched;

	private UnitData unitData;
    private int hp = 0;
    private int damage = 0;
    private int elementDamage;

    private int damageType;
    private uint objectID;
    private int actionType =0;
    private Vector3 destPos = Vector3.zero;

    // Update is called once per frame
    void Update () {
		if(!launched)
        {
			// If Fetch returns null, launched stays false and the launch is retried next frame.
			if((accumulate_time += Time.deltaTime) >= arrow_launcher_time)
            {
				GameObject arrow = EffectManager.instance.Fetch(EffectType.ARCHER_NORMAL_ARROW, transform.position, transform.rotation);
                if (null != arrow)
                {
                    if (!GlobalUtil.GetCheckWorldmap())
                    {
                        Arrow oArrow = arrow.GetComponent<Arrow>();
                        oArrow.SetAttacker(gameObject, EffectType.ARCHER_NORMAL_ARROW);
                        oArrow.SetPower(unitData);
                        oArrow.SetDirection();
                    }
                    else
                    {
                        Arrow_World oArrow = arrow.GetComponent<Arrow_World>();
                        oArrow.SetAttacker(gameObject, EffectType.ARCHER_NORMAL_ARROW);
                        // Target info must come before SetDirection, because Arrow_World aims at
                        // the transform that SetTargetInfo resolves. The int element-damage
                        // overload is the one called, so isCatapult is false.
                        oArrow.SetTargetInfo(objectID, hp, damageType, damage, actionType, destPos, elementDamage);
                        oArrow.SetPower(unitData);
                        oArrow.SetDirection();
                    }
                    launched = true;
				}
			}
		}
	}

	public void Fire() {
		accumulate_time = 0f;
		launched = false;
	}

	public void SetPower(UnitData data) {
		unitData = data;
	}

    /// <summary>
    /// This overload ignores _target and leaves objectID, damageType, actionType and destPos as
    /// they were.
    /// </summary>
    public void SetTargetInfo(Transform _target, int _hp, int _damage, int _elementDamage)
    {
        this.hp = _hp;
        this.damage = _damage;
        this.elementDamage = _elementDamage;
    }

    /// <summary>
    /// The element damage list is summed into the int field that the arrow receives.
    /// </summary>
    public void SetTargetInfo(uint _objectId, int _hp, int _damageType, int _damage, int _actionType, Vector3 _dest, List<int> _elementDamage)
    {
        this.objectID = _objectId;
        this.hp = _hp;
        this.damageType = _damageType;
        this.damage = _damage;
        this.actionType = _actionType;
        this.destPos = _dest;
        // For example, [3, 4] gives 7, and a null list gives 0.
        int totalElementDamage = 0;
        if (_elementDamage != null)
        {
            foreach (int value in _elementDamage)
                totalElementDamage += value;
        }
        this.elementDamage = totalElementDamage;
    }
}
