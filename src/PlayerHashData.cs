/*
 * Holds integer Animator hashes for the player's states and parameters, so callers can compare and
 * set them without hashing strings each frame. Awake runs the base class's Awake first and then
 * fills the fields through Animator.StringToHash, and until then they read 0. Names written as
 * "Layer.State" or "Layer.SubMachine.State" hash like an AnimatorStateInfo full path. Bare names
 * such as "Speed" or "Stun" match parameter names or short state names.
 */
using UnityEngine;

public class PlayerHashData  : BaseHashData
{
	/// <summary>
	/// Attack state hashes; the B-attack fields below map to the Attack1_1 to Attack3_1 states of
	/// the same layer.
	/// </summary>
	public int stateAttack;
	public int stateAttack01;
	public int stateAttack02;
	public int stateAttack03;
    public int stateAttack04;
    public int stateAttack05;

    public int stateBAttack01;
	public int stateBAttack02;
	public int stateBAttack03;
	public int stateBackHold;
    public int stateDodge;
	public int stateRoll;
	public int stateSwap;
    public int stateJumpStart;
	public int stateJumpEnd;
	public int stateJumpAttack;
	public int stateGuard;
    public int stateGuardEnd;
    public int stateGuardHit;

    public int stateFlyWalk;
    public int stateDash;
    public int stateMove;

    
    public int stateDemonFormStart;
    public int stateDemonFormEnd;

	public int stateVictoryCeremony;
	public int stateVictoryIdle;
	// 넉다운 관련
	public int stateKnockDown;					// 넉다운
	public int stateKnockDownStart;				// 넉다운 시작
	public int stateKnockDownLoop;				// 넉다운 회복
	public int stateKnockDownEnd;				// 넉다운 종료
												// 기절관련
	public int stateKnockOut;					// 기절
	public int stateKnockOutStart;				// 기절 시작
	public int stateKnockOutLoop;				// 기절 유지
	public int stateKnockOutEnd;				// 기절 종료
												// 띄움관련
	public int stateKnockFloatair;				// 띄움
	public int stateKnockFloatairStart;			// 띄움 시작
	public int stateKnockFloatairLoop;			// 띄움 유지
	public int stateKnockFloatairEnd;			// 띄움 종료
	// 파라미터 부분0
	public int paramSpeed;
	public int paramCombo;
	public int paramBTypeCombo;
	public int paramGuard;
	public int paramJump;
	public int paramSwap;
	public int paramDamage;
	public int paramRoll;
	public int paramTagAttack;
	public int paramTagSwap;
	public int paramBoxopen;
    public int paramBowAttack;

    public int paramVictory;
	public int paramKnockDownState;

// 스턴상태 추가.
    public int stateStun;

    public int stateCatched;

// 탈것 추가.
    public int stateVehicle_Idle;
    public int stateVehicle_Move;

    public override void Awake()
	{
		base.Awake ();

		// 애니메이터의 각 상태와 파라메터를 해시값으로 얻어옵니다.
		stateAttack = Animator.StringToHash("Attack");
		stateAttack01 = Animator.StringToHash("Attack.Attack1");
		stateAttack02 = Animator.StringToHash("Attack.Attack2");
		stateAttack03 = Animator.StringToHash("Attack.Attack3");
        stateAttack04 = Animator.StringToHash("Attack.Attack4");

        stateBAttack01 = Animator.StringToHash("Attack.Attack1_1");
		stateBAttack02 = Animator.StringToHash("Attack.Attack2_1");
		stateBAttack03 = Animator.StringToHash("Attack.Attack3_1");
		stateBackHold = Animator.StringToHash("Attack.BackHold");
        // Base Layer states are hashed by full path, so they match fullPathHash rather than
        // shortNameHash.
        stateDodge = Animator.StringToHash("Base Layer.Dodge");
        stateRoll = Animator.StringToHash("Base Layer.Roll");
		stateSwap = Animator.StringToHash("Base Layer.Swap");
        stateFlyWalk = Animator.StringToHash("Base Layer.Fly_Walk");
        stateDash = Animator.StringToHash("Base Layer.Dash");
        stateMove = Animator.StringToHash("Base Layer.Move");

        // Jump, Guard, DemonForm and Victory states are hashed under their own layer names rather
        // than Base Layer.
        stateJumpStart= Animator.StringToHash("Jump.JumpStart");
		stateJumpEnd = Animator.StringToHash("Jump.JumpEnd");
		stateJumpAttack = Animator.StringToHash("Jump.JumpAttack");
		stateGuard = Animator.StringToHash("Guard.Guard");
        stateGuardHit = Animator.StringToHash("Guard.GuardHit");

        stateDemonFormStart = Animator.StringToHash("DemonForm.DemonForm_Start");
        stateDemonFormEnd = Animator.StringToHash("DemonForm.DemonForm_End");

        stateVictoryCeremony = Animator.StringToHash("Victory.VictoryCeremony");
		stateVictoryIdle = Animator.StringToHash("Victory.VictoryIdle");

		// Each reaction group hashes a sub-state machine entry plus its Start, Loop and End states
		// nested under it.
		stateKnockDown = Animator.StringToHash("Base Layer.Knock Down");
		stateKnockDownStart = Animator.StringToHash("Base Layer.Knock Down.KnockDown_Start");
		stateKnockDownLoop = Animator.StringToHash("Base Layer.Knock Down.KnockDown_Loop");
		stateKnockDownEnd = Animator.StringToHash("Base Layer.Knock Down.KnockDown_End");

		stateKnockOut = Animator.StringToHash("Base Layer.Knock Out");
		stateKnockOutStart = Animator.StringToHash("Base Layer.Knock Out.KnockOut_Start");
		stateKnockOutLoop = Animator.StringToHash("Base Layer.Knock Out.KnockOut_Loop");
		stateKnockOutEnd = Animator.StringToHash("Base Layer.Knock Out.KnockOut_End");

		stateKnockFloatair = Animator.StringToHash("Base Layer.Knock_Floatair");
		stateKnockFloatairStart	= Animator.StringToHash("Base Layer.Knock Floatair.KnockFloatair_Start");
		stateKnockFloatairLoop	= Animator.StringToHash("Base Layer.Knock Floatair.KnockFloatair_Loop");
		stateKnockFloatairEnd = Animator.StringToHash("Base Layer.Knock Floatair.KnockFloatair_End");

		// Parameter names are hashed bare, without any layer prefix.
		paramSpeed = Animator.StringToHash("Speed"); 
		paramCombo = Animator.StringToHash("Combo");
		paramBTypeCombo = Animator.StringToHash("BTypeCombo");
		paramGuard = Animator.StringToHash("GuardState");
		paramJump = Animator.StringToHash("JumpState");
		paramSwap = Animator.StringToHash("SwapState");
		paramDamage = Animator.StringToHash("DamageState");
		paramRoll = Animator.StringToHash("RollState");

        paramTagAttack = Animator.StringToHash("CharacterTag.TagAttack");
		paramTagSwap = Animator.StringToHash("CharacterTag.TagSwap");
		paramBoxopen = Animator.StringToHash("Base Layer.BoxOpen");
		paramVictory = Animator.StringToHash("VictoryState");
		paramKnockDownState = Animator.StringToHash("KnockDownState");

        // 스턴상태 추가.
        stateStun = Animator.StringToHash("Stun");
        stateCatched = Animator.StringToHash("Base Layer.Catched");

        stateVehicle_Idle = Animator.StringToHash("Base Layer.horseride_idle");
        stateVehicle_Move = Animator.StringToHash("Base Layer.horseride_move");

    }
}
