/*
 * Animator state behaviour with empty Awake, enter and exit callbacks, so attaching it changes
 * nothing.
 */
using UnityEngine;

public class AniStateToIdel : StateMachineBehaviour
{
	private void Awake()
	{
	}

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
	}

	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
	}
}
