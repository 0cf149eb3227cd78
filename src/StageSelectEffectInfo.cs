/*
 * Serializable pair that maps a stage-select effect type to its Transform.
 */
using System;
using UnityEngine;

[Serializable]
public struct StageSelectEffectInfo
{
	public E_UIStageSelectEffect type;

	public Transform effect;
}
