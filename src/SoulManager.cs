/*
 * Keeps a pool of Soul objects per orb type and launches batches of them from a world position
 * toward a target when gauges grow. Start picks the current character as target, and a coroutine
 * creates soulCount inactive souls per prefab, registering each list under OrbType 1 + prefab
 * index. The Active overloads take either an index and amount or a server gauge packet. Packet
 * versions first update the local hero's stored gauges and UI, then hand off to _Active, which
 * splits the amount across free souls. Types with no pool are credited straight to the target.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class SoulManager : MonoBehaviour 
{
	public static SoulManager instance = null;
	Transform targetT;

	public List<GameObject> 		lst_prefabs;
	public int 						soulCount = 0;
	public float 					soulMoveSpeed = 0f;
	/// <summary>
	/// The custom comparer hashes the enum as its int value.
	/// </summary>
	private Dictionary<OrbType, List<Soul>> dic_Soul = new Dictionary<OrbType, List<Soul>>(new StateCompare());

	void Awake () 
	{
		instance = this;
	}
	// Use this for initialization
	void Start () 
	{
		if (CharacterManager.instance != null)
			targetT = CharacterManager.instance.GetCurrentCharacter ().transform;
		
		StartCoroutine ("_CreatePrfeabObject");
	}

	IEnumerator _CreatePrfeabObject() {
		for (int i = 0; i < lst_prefabs.Count; i++) 
		{
			List<Soul> saveSoul = new List<Soul> ();

			for (int x = 0; x < soulCount; x++) {
				GameObject obj = (GameObject)GameObject.Instantiate (lst_prefabs [i]);
				// Prefab i becomes OrbType (1 + i), so the order of lst_prefabs must follow the
				// enum starting at 1.
				obj.name = string.Format ("Soul_Num_{0}_{1}", (OrbType)(1 + i), x);
				obj.transform.parent = this.transform;

				Soul soul = obj.GetComponent<Soul> ();
				soul.moveSpeed = soulMoveSpeed;

				saveSoul.Add (soul);
				obj.gameObject.SetActive (false);
				// One soul every 0.2 s: with soulCount 10 and 3 prefabs the pools take 6 s to
				// fill.
				yield return new WaitForSeconds (0.2f);
			}
			// A type enters the dictionary only after its whole list exists, so earlier requests
			// for it take the no-pool branch in _Active.
			dic_Soul.Add ((OrbType)(1 + i), saveSoul);
		}
		yield return null;
	}

	public void Active(Vector3 pos, int orbIndex, int mount) {
		// orbIndex is 1-based here; subtracting 1 and adding it back in _Active gives the same
		// OrbType.
		StartCoroutine (_Active (pos, orbIndex - 1, mount));
	}

	public void Active( Transform _target, Vector3 _pos, int _orbIndex, int _mount ) {
		targetT = _target;

		StartCoroutine (_Active (_pos, _orbIndex - 1, _mount));
	}

	public void Active( MMO.Receive_HeroTransformGauge transformGauge ) {
		WorldMap_PC_Controller _hero = WorldMap_FieldManager.instance.GetLocalPlayerController();
		if( null == _hero ) {
			return;
		}

		Vector3 _pos = GetWorldStartPos( transformGauge.objectID );
		// madden is the change between the server gauge and the locally stored one; zero means
		// nothing to show.
		int madden = transformGauge.currentGauge - _hero.unitData.demonformGauge_amount;

		if( madden == 0 ) {
			return;
		}

		_hero.unitData.demonformGauge_amount = transformGauge.currentGauge;
		if( null != UI_Shinmu.instance ) {
			UI_Shinmu.instance.AccumCharge( _hero.unitData.demonformGauge_amount );
		}

		// Souls fly only for GET updates; other types still update the stored gauge and the UI.
		if( transformGauge.type == (int)MMO.CommonGauge.Type.GET ) {
			Active( _hero.transform, _pos, (int)OrbType.SHINMU, madden );
		}
	}

	public void Active( MMO.Receive_SkillGauge _skillGauge ) {
		WorldMap_PC_Controller _hero = WorldMap_FieldManager.instance.GetLocalPlayerController();
		if( null == _hero ) {
			return;
		}

		Vector3 _pos = GetWorldStartPos( _skillGauge.objectID );
		int[] madden = new int[3];

		for( int i = 0 ; i < _skillGauge.lst_gauge.Count ; ++i ) {
			// Gauge entries map by index to special_skillAmount, buttons SKILL1 + i and orb types
			// SKILL_A + i; unchanged entries are skipped.
			if( _hero.unitData.special_skillAmount[i] == _skillGauge.lst_gauge[i].gauge ) {
				continue;
			}



			_hero.unitData.special_skillAmount[i] = _skillGauge.lst_gauge[i].gauge;

			UI_Buttons.instance.AccumSkillSpecialCharge( (E_BUTTONS)( E_BUTTONS.SKILL1 + i ), _skillGauge.lst_gauge[i].gauge, _skillGauge.lst_gauge[i].maxGauge, true );

			if( _skillGauge.type == (int)MMO.CommonGauge.Type.GET ) {
				Active( _hero.transform, _pos, (int)OrbType.SKILL_A + i, madden[i] );
			}

			// The special-skill light is on exactly when the gauge equals its maximum.
			UI_Buttons.instance.EnableSpecialSkillLight( (E_BUTTONS)( E_BUTTONS.SKILL1 + i ), _skillGauge.lst_gauge[i].gauge == _skillGauge.lst_gauge[i].maxGauge );
		}
	}

	public IEnumerator _Active(Vector3 pos, int orbIndex, int mount) 
	{
		 OrbType tempType = (OrbType)(1 + orbIndex);

        // With no pool for this type, the target's UnitData is credited at once with no visuals; a
        // target without UnitData gets nothing.
        if (!dic_Soul.ContainsKey(tempType))
        {
            UnitData unitData = targetT.GetComponent<UnitData>();
            if (null == unitData)
            {
                yield break;
            }
            unitData.CatchOrb(tempType, mount);
            yield break;
        }

        List<Soul> soulList = dic_Soul[tempType];

		int activeCount = 0;
		// Each soul carries 300 while more than 600 remain, and the next free soul takes the rest.
		// For mount 1000: 300 (700 left), 300 (400 left), then 400.
		int oneOrbAmount = 300;
		int count = mount / oneOrbAmount;
		int remainAmount = mount;

		WaitForSeconds delay = new WaitForSeconds(0.2f);

		for( int i = 0 ; i < soulList.Count ; i++ ) {	
			Soul soul = soulList[i];

			// Souls already in flight are skipped.
			if( soul.gameObject.activeSelf ) {
				continue;
			}

			if( remainAmount > oneOrbAmount * 2 ) {
				soul.SetSoul( targetT, pos, tempType, oneOrbAmount );
				remainAmount -= oneOrbAmount;
			}
			else {
				soul.SetSoul( targetT, pos, tempType, remainAmount );
				yield break;
			}
			activeCount++;

			if( activeCount >= count ) {
				yield break;
			}

			yield return delay;
		}
	}

	/// <summary>
	/// Prefers the controller's gadget position, then its target monster, and falls back to the
	/// controller's own position with a warning.
	/// </summary>
	public Vector3 GetWorldStartPos( WorldMap_PC_Controller _con ) {
		Transform _root = _con.transform;
		WorldMap_Gaget_Controller _gadget = _con.gadgetController;
		Vector3 _pos = Vector3.zero;

		if( null == _gadget ) {
			Transform _monster = _con.target;

			if( null == _monster ) {
				LogMgr.LogWarning(LogEnum.Default, "Not Found Target Monster");
				_pos = _root.position;
			}
			else {
				_pos = _monster.position;
			}
		}
		else {
			_pos = _gadget.transform.position;
		}

		return _pos;
	}

	/// <summary>
	/// Looks up the ID as a monster first, then as an active gadget, and returns the world origin
	/// if neither exists.
	/// </summary>
	public Vector3 GetWorldStartPos( uint _objectID ) {
		Transform _monster = WorldMap_FieldManager.instance.GetMonster( _objectID );

		if( null != _monster ) {
			return _monster.position;
		}

		WorldMap_Gaget_Controller _gadget = WorldMap_FieldManager.instance.GetActivateGadget( _objectID );
		if( null != _gadget ) {
			return _gadget.transform.position;
		}

		return Vector3.zero;
	}

	/// <summary>
	/// Only later launches use the new target; souls already flying keep the one they were given.
	/// </summary>
	public void Swap( GameObject character ) {
		targetT = character.transform;
	}

	private class StateCompare : IEqualityComparer<OrbType>
	{
		public StateCompare() { }

		public bool Equals(OrbType x, OrbType y)
		{
			return x == y;
		}

		// If Equals() returns true for a pair of objects
		// then GetHashCode() must return the same value for these objects. 
		public int GetHashCode(OrbType obj)
		{
			return (int)obj;
		}
	}
}
