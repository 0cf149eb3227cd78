/*
 * Holds a unit's combat stats and orb drop list, fills them from table rows, and rolls damage and
 * drops from them. Subclasses call StatusInitialize to zero the float stats, then one of the
 * UpdateStatusData overloads. The item overload adds scaled values, while the monster and base
 * item overloads overwrite only the fields they set. The orb methods read lst_dropOrb, which the
 * monster overload replaces with the table row's list.
 */
using System.Collections.Generic;
using UnityEngine;

public class StatusInfo
{
	public string unitName;

	/// <summary>
	/// The monster overload replaces this with the table's own list object, so a change made
	/// through either reference shows in both.
	/// </summary>
	public List<DropOrbInfo> lst_dropOrb = new List<DropOrbInfo>();

	public float healthPoint { get; private set; }

	public float staminaPoint { get; private set; }

	public float manaPoint { get; private set; }

	public int levelLimit { get; protected set; }

	public float minAttackDamage { get; private set; }

	public float maxAttackDamage { get; private set; }

	public float criticalChance { get; private set; }

	public float minCriticalDamage { get; private set; }

	public float maxCriticalDamage { get; private set; }

	public float attackSpeed { get; private set; }

	public float moveSpeed { get; private set; }

	public float defencePoint { get; private set; }

	public float resistFire { get; private set; }

	public float resistIce { get; private set; }

	public float resistLightning { get; private set; }

	public float resistPoison { get; private set; }

	public float fireAttack { get; private set; }

	public float IceAttack { get; private set; }

	public float lightningAttack { get; private set; }

	public float posionAttack { get; private set; }

	public int attribute { get; private set; }

	/// <summary>
	/// Zeroes every float stat; unitName, levelLimit, attribute and lst_dropOrb keep their values.
	/// </summary>
	protected void StatusInitialize()
	{
		healthPoint = 0f;
		staminaPoint = 0f;
		manaPoint = 0f;
		minAttackDamage = 0f;
		maxAttackDamage = 0f;
		criticalChance = 0f;
		minCriticalDamage = 0f;
		maxCriticalDamage = 0f;
		attackSpeed = 0f;
		moveSpeed = 0f;
		defencePoint = 0f;
		resistFire = 0f;
		resistIce = 0f;
		resistLightning = 0f;
		resistPoison = 0f;
		fireAttack = 0f;
		IceAttack = 0f;
		lightningAttack = 0f;
		posionAttack = 0f;
	}

	/// <summary>
	/// Adds each item stat times count, so results build up over calls; for example healthPoint 10
	/// with count 3 adds 30. Elemental attack stats are left as they are.
	/// </summary>
	protected void UpdateStatusData(TableDataItemInfo info, int count)
	{
		healthPoint += info.healthPoint * (float)count;
		staminaPoint += info.staminaPoint * (float)count;
		manaPoint += info.manaPoint * (float)count;
		minAttackDamage += info.minAttackPower * (float)count;
		maxAttackDamage += info.maxAttackPower * (float)count;
		criticalChance += info.criticalChance * (float)count;
		minCriticalDamage += info.minCriticalPower * (float)count;
		maxCriticalDamage += info.maxCriticalPower * (float)count;
		defencePoint += info.defencePoint * (float)count;
		moveSpeed += info.moveSpeed * (float)count;
		attackSpeed += info.attackSpeed * (float)count;
		resistFire += info.resistFire * (float)count;
		resistIce += info.resistIce * (float)count;
		resistLightning += info.resistLightning * (float)count;
		resistPoison += info.resistPoison * (float)count;
	}

	/// <summary>
	/// Sets a fixed damage range of 30 to 50; nothing is read from info.
	/// </summary>
	protected void UpdateStatusData(TableDataBaseItem info)
	{
		minAttackDamage = 30f;
		maxAttackDamage = 50f;
	}

	/// <summary>
	/// Overwrites only damage range, health, defence, drop list and attribute; speed, critical and
	/// resist values keep whatever they held.
	/// </summary>
	protected void UpdateStatusData(TableDataMonsterInfo info)
	{
		minAttackDamage = info.minAttackDamage;
		maxAttackDamage = info.maxAttackDamage;
		healthPoint = info.healthPoint;
		defencePoint = info.defencePoint;
		lst_dropOrb = info.lst_orbInfo;
		attribute = info.attribute;
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            LogMgr.Log(LogEnum.Default, "속성 : {0}", info.attribute);
            LogMgr.Log(LogEnum.Default, "레벨 : {0}", info.level);
            LogMgr.Log(LogEnum.Default, "체력 : {0}", info.healthPoint);
            LogMgr.Log(LogEnum.Default, "방어력 : {0}", info.defencePoint);
            LogMgr.Log(LogEnum.Default, "최소 공격력 : {0}", info.minAttackDamage);
            LogMgr.Log(LogEnum.Default, "최대 공격력 : {0}", info.maxAttackDamage);
            LogMgr.Log(LogEnum.Default, "공격 속도 : {0}", info.attackSpeed);
            LogMgr.Log(LogEnum.Default, "이동 속도 : {0}", info.moveSpeed);
            LogMgr.Log(LogEnum.Default, "최소 크리티컬 : {0}", info.minCriticalDamage);
            LogMgr.Log(LogEnum.Default, "최대 크리티컬 : {0}", info.maxCriticalDamage);
            LogMgr.Log(LogEnum.Default, "크리티컬 확률 : {0}", info.criticalChance);
            LogMgr.Log(LogEnum.Default, "====================================");
        }
	}

	public float GetBaseDamage()
	{
		// Float Random.Range includes both ends, so min 30 and max 50 can return exactly 50.
		return UnityEngine.Random.Range(minAttackDamage, maxAttackDamage);
	}

	public float GetCriticalDamage()
	{
		return UnityEngine.Random.Range(minCriticalDamage, maxCriticalDamage);
	}

	/// <summary>
	/// Every orb with a nonzero chance gets its own roll, and one of the orbs that passed is then
	/// picked uniformly. If none pass, 0 (the Orb table's None row) is returned.
	/// </summary>
	public int GetOrbIndex()
	{
		List<int> list = new List<int>();
		for (int i = 0; i < lst_dropOrb.Count; i++)
		{
			if (lst_dropOrb[i].chance != 0f && GetOrbDrop(i))
			{
				list.Add(lst_dropOrb[i].id);
			}
		}
		// Integer Random.Range excludes the upper bound, so with two passing orbs index is 0 or 1;
		// with none it is 0 and goes unused.
		int index = UnityEngine.Random.Range(0, list.Count);
		return (list.Count > 0) ? list[index] : 0;
	}

	public int GetOrbMount(int typeIndex)
	{
		// Returns the power of the first orb whose id matches, or 0 when no orb has that id.
		return lst_dropOrb.Find((DropOrbInfo x) => x.id == typeIndex)?.power ?? 0;
	}

	public DropOrbInfo GetOrbInfo(int typeIndex)
	{
		return lst_dropOrb.Find((DropOrbInfo x) => x.id == typeIndex);
	}

	private bool GetOrbDrop(int index)
	{
		float chance = lst_dropOrb[index].chance;
		// The integer roll is 0 to 9 and passes when it is at most chance: chance 3 passes on 0
		// through 3, a 40 percent rate, and chance 9 or more always passes.
		if (UnityEngine.Random.Range(0, 10) > chance)
		{
			return false;
		}
		return true;
	}
}
