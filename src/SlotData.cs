/*
 * Holds one slot's transform, crew info, index, status and result; Set clears everything through
 * Init first, so the index stays MAX unless the given value casts below 4.
 */
using UnityEngine;

public class SlotData
{
	public void Init()
	{
		this.status = eSLOT_STATUS.WAIT;
		this.index = eSLOT_INDEX.MAX;
		this.result = eSLOT_RESULT.NONE;
		this.obj_slot = null;
		this.info = null;
	}

	public void Set(eSLOT_INDEX _index, Transform _object, CrewInfo_Simple _info)
	{
		this.Init();
		if ((int)_index < 4)
		{
			this.index = _index;
		}
		this.obj_slot = _object;
		this.info = _info;
	}

	public Transform obj_slot;

	public eSLOT_INDEX index;

	public eSLOT_STATUS status;

	public eSLOT_RESULT result;

	public CrewInfo_Simple info;
}
