/*
 * Event payload holding two equipment items, one labelled before a combine and one after.
 */
using UnityEngine;

public class EventParamCombineResult : EventManager.EventParam
{
	public BaseEquipItem before = new BaseEquipItem();
	public BaseEquipItem after = new BaseEquipItem();
}
