/*
 * Caches the Animator full-path hashes of the four Base Layer states, so state scripts can compare
 * them with AnimatorStateInfo.fullPathHash without hashing again.
 */
using UnityEngine;

public class SealStoneHashData : BaseHashData 
{
	public int normal_idle;
	public int normal_hit;
	public int broken_idle;
	public int broken_hit;

	public override void Awake()
	{
		base.Awake();
		
		normal_idle = Animator.StringToHash("Base Layer.NormalIdle");
		normal_hit = Animator.StringToHash("Base Layer.NormalHit");
		broken_idle = Animator.StringToHash("Base Layer.BrokenIdle");
		broken_hit = Animator.StringToHash("Base Layer.BrokenHit");
	}
}
