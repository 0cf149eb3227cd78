/*
 * Applies one delayed area hit. SetData arms the component. After 0.2 seconds Update hits every
 * target the child UnitWeaponArea returns for a 180-degree arc, then disarms until SetData is
 * called again.
 */
using UnityEngine;

public class Charge_Shot : MonoBehaviour
{
	private Hit_Data hitData;

	private float delaytime;

	private bool datasetOK;

	private float Maxdelaytime = 0.2f;

	private void Awake()
	{
		if (GlobalUtil.GetCheckWorldmap())
		{
			Object.Destroy(this);
		}
	}

	private void Update()
	{
		if (!datasetOK)
		{
			return;
		}
		delaytime += Time.deltaTime;
		if (delaytime >= Maxdelaytime)
		{
			UnitWeaponArea componentInChildren = base.gameObject.GetComponentInChildren<UnitWeaponArea>();
			GameObject[] targets = componentInChildren.GetTargets(180f);
			for (int i = 0; i < targets.Length; i++)
			{
				// A target with no parent receives the message itself, and any other target's
				// parent receives it.
				if (targets[i].transform.parent == null)
				{
					targets[i].transform.SendMessage("Hit", hitData, SendMessageOptions.DontRequireReceiver);
				}
				else
				{
					targets[i].transform.parent.SendMessage("Hit", hitData, SendMessageOptions.DontRequireReceiver);
				}
			}
			// The weapon area's target list is cleared so the next shot does not hit the same
			// units again.
			componentInChildren.lst_target.Clear();
			datasetOK = false;
		}
	}

	public void SetData(GameObject _obj, UnitData _unitdata)
	{
		hitData = new Hit_Data(_unitdata, _obj, 0);
		delaytime = 0f;
		datasetOK = true;
	}
}
