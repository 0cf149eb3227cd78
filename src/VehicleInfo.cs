/*
 * Plain value struct holding one vehicle's data: identifiers, display asset names, grade and level
 * values, unlock and upgrade item costs, status rates, speed and a status list.
 */
using System.Collections.Generic;

public struct VehicleInfo
{
	public int id;

	public ulong idx;

	public int groupId;

	public string name;

	public string spriteName;

	public string prefabName;

	public int grade;

	public int level;

	public int levelLimite;

	public bool summon;

	public bool isRide;

	public int unlockLevel;

	public uint unlockItemID;

	public int unlockItemCount;

	public int boardingStatusRate;

	public int unloadStatusRate;

	public uint upgradeItemID;

	public int upgradeItemCount;

	public int nextGradeID;

	public float moveSpeed;

	public List<VehicleStatusValue> lst_status;
}
