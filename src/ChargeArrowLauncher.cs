/*
 * Launches one charge-attack arrow arrow_launcher_time after Fire, configured through SendMessage
 * so it reaches any component with matching methods. Fire is private, so outside code reaches it
 * through Unity messaging such as SendMessage.
 */
using UnityEngine;

public class ChargeArrowLauncher : MonoBehaviour {
	public float arrow_launcher_time;
	private float accumulate_time;
	private bool launched;

	private UnitData unitData;

    // Update is called once per frame
    void Update()
    {
        if (!launched)
        {
            // A null Fetch leaves launched false, so the launch is retried next frame.
            if ((accumulate_time += Time.deltaTime) >= arrow_launcher_time)
            {
                GameObject arrow = EffectManager.instance.Fetch(EffectType.ARCHER_CHARGE_ATTACK, transform.position, transform.rotation);
                if (null != arrow)
                {
                    arrow.SendMessage("SetAttacker", gameObject, SendMessageOptions.DontRequireReceiver);
                    arrow.SendMessage("SetPower", unitData, SendMessageOptions.DontRequireReceiver);
                    arrow.SendMessage("SetDirection", SendMessageOptions.DontRequireReceiver);
                    launched = true;
                }
            }
        }
    }

	private void Fire() {
		accumulate_time = 0f;
		launched = false;
	}

	public void SetPower(UnitData data) {
		unitData = data;
	}
}
