/*
 * Mounts and rides a child object named test_horse through two states. VEHICLE_IDLE shifts the
 * character up and its controller center down by unitData.vehicle_height, and shows the horse.
 * VEHICLE_MOVE starts the horse's Move animation and drives the speed values. The nextmove and
 * nextidle flags mark a switch between the two vehicle states, so that DeactivateState keeps the
 * mount instead of undoing the offset and hiding the horse.
 */
using UnityEngine;

public class PC_State_Vehicle_Idle : PC_AbstractState
{
    /// <summary>
    /// Set before leaving for VEHICLE_MOVE, or when no horse is found, so DeactivateState skips the
    /// dismount.
    /// </summary>
    bool		nextmove	= false;
    Vector3		_controllercenter;

    public PC_State_Vehicle_Idle() 
    {
       
    }


    public override void ActivateState()
    {
        base.ActivateState();
        nextmove = false;
        //==== find child vehicle
        Transform _vehicle	= transform.Find("test_horse");
        if(_vehicle == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "============== VEHICLE NO SETTING ==========");
            nextmove = true;
            stateMgr.SetState(E_PC_State.IDLE);
            return;
        }
        
        //==== controller center, character central setting
        if(stateMgr.preState != E_PC_State.VEHICLE_MOVE)
        {
            this._controllercenter              = unitCon.center;
            unitCon.center                      = new Vector3(_controllercenter.x, _controllercenter.y - unitData.vehicle_height, _controllercenter.z);
            transform.position                  = new Vector3(transform.position.x, transform.position.y + unitData.vehicle_height, transform.position.z);
            
            //==== vehicle setting
            _vehicle.gameObject.SetActive(true);
            _vehicle.position                   = new Vector3(_vehicle.position.x, _vehicle.position.y - unitData.vehicle_height, _vehicle.position.z);
        }
        
        
        Animator _animator      = _vehicle.GetComponent<Animator>();
        _animator.enabled       = true;
        int hash                = Animator.StringToHash("Move");
        _animator.SetBool(hash, false);

    }

    public override void DeactivateState()
    {

        base.DeactivateState();

        // An AI-controlled character with no input action stays mounted.
        if (con.IsControll_AI && con.isInputAction == false)
            nextmove = true;

        //==== 편법 해결..
        if (!nextmove)
        {
            nextmove = false;

            unitCon.center              = new Vector3(unitCon.center.x, unitCon.center.y + unitData.vehicle_height, unitCon.center.z);
            transform.position          = new Vector3(transform.position.x, transform.position.y - unitData.vehicle_height, transform.position.z);
            Transform _vehicle          = transform.Find("test_horse");
            Animator _animator          = _vehicle.GetComponent<Animator>();
            _vehicle.localPosition      = new Vector3(0, 0, 0);
            _animator.enabled           = false;
            _vehicle.gameObject.SetActive(false);
        }

    }


    public override void UpdateCustom()
    {
        base.UpdateCustom();

        AnimatorStateInfo currAnimState = animator.GetCurrentAnimatorStateInfo(0);

        CheckPlayingAniMotion(currAnimState.IsName("Base Layer.horseride_idle"), currAnimState.normalizedTime);

        // 이동 입력이 존재할 시
        if (con.MoveInput())
        {
            nextmove = true;
            stateMgr.SetState(E_PC_State.VEHICLE_MOVE);
            return;
        }
    }
}







public class PC_State_Vehicle_Move : PC_AbstractState
{
    bool nextidle = false;
    Vector3 _controllercenter;
    Transform _vehicle;

    public PC_State_Vehicle_Move() 
    {
       
    }

    public override void ActivateState()
    {
        base.ActivateState();
        //==== find child vehicle
        _vehicle = transform.Find("test_horse");
        if (_vehicle == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "============== VEHICLE NO SETTING ==========");
            stateMgr.SetState(E_PC_State.IDLE);
            return;
        }

        Animator _animator = _vehicle.GetComponent<Animator>();
        int hash = Animator.StringToHash("Move");
        _animator.SetBool(hash, true);

        nextidle = false;

    }


    public override void DeactivateState()
    {
        base.DeactivateState();

        // Leaving for any state other than VEHICLE_IDLE dismounts, reversing the height offset
        // that was applied on entry to VEHICLE_IDLE.
        if (!nextidle)
        {
            nextidle = false;

            unitCon.center = new Vector3(unitCon.center.x, unitCon.center.y + unitData.vehicle_height, unitCon.center.z);
            transform.position = new Vector3(transform.position.x, transform.position.y - unitData.vehicle_height, transform.position.z);
            Transform _vehicle = transform.Find("test_horse");
            Animator _animator = _vehicle.GetComponent<Animator>();
            _vehicle.localPosition = new Vector3(0, 0, 0);
            _animator.enabled = false;
            _vehicle.gameObject.SetActive(false);
        }
    }



    public override void UpdateCustom()
    {
        base.UpdateCustom();

        AnimatorStateInfo currAnimState = animator.GetCurrentAnimatorStateInfo(0);

        CheckPlayingAniMotion(currAnimState.IsName("Base Layer.horseride_move"), currAnimState.normalizedTime);

        // 이동 입력이 없다면
        if (!con.MoveInput() && !con.IsControll_AI)
        {

            nextidle = true;
            stateMgr.SetState(E_PC_State.VEHICLE_IDLE);
            return;
        }
        else
        {
            // The animator speed is eased toward 0, and any nonzero result is replaced by
            // walkSpeed, which also becomes moveSpeed. For example, 3 with deltaTime 0.02 lerps to
            // 2.4 and becomes walkSpeed, while 0 stays 0.
            float currentSpeed = Mathf.Lerp(animator.GetFloat(hashData.paramSpeed), 0.0f, Time.deltaTime * 10);

			if(currentSpeed != 0)
			{
				float speed = unitData.walkSpeed;
					
				unitData.moveSpeed = speed;
				currentSpeed = speed;
			}

            animator.SetFloat(hashData.paramSpeed, currentSpeed);




            //==== vehicle speed
            Animator _animator = _vehicle.GetComponent<Animator>();
            // The horse's float is keyed by the hash of Base Layer.testVehicle_Move and receives
            // the rider's moveSpeed.
            int hash = Animator.StringToHash("Base Layer.testVehicle_Move");
            _animator.SetFloat(hash, unitData.moveSpeed);
        }



    }

}
