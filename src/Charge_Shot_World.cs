/*
 * This world-map counterpart of Charge_Shot removes itself everywhere else. Once SetData arms it,
 * Update only advances a delay timer.
 */
using UnityEngine;

public class Charge_Shot_World : MonoBehaviour
{
	private float delaytime;

	private bool datasetOK;

	private float Maxdelaytime = 0.2f;

	private void Awake()
	{
		if (!GlobalUtil.GetCheckWorldmap())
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
	}

	public void SetData(GameObject _obj, UnitData _unitdata)
	{
		delaytime = 0f;
		datasetOK = true;
	}
}
