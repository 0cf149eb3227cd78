/*
 * Marks the player as dead. In PVE it refreshes that unit's HP on the score UI, and in story
 * stages it releases the sub character when the dead unit is auto-controlled. UpdateCustom only
 * reports progress of the Die animation and sets no next state.
 */
using UnityEngine;

/// <summary>
/// 사망
/// </summary>
public class PC_State_Die : PC_AbstractState
{
    public override void ActivateState()
    {
        base.ActivateState();

        con.IsDie = true;

        // PVE에서 죽은 캐릭터는 체력 표기해야됨....          
        if (Main.stageType == E_StageEventType.PVE)
        {
            // Pushes the dead unit's final HP and max HP to the PVE score board, keyed by unit id
            // and side.
            UI_PVE_BattleScore.instance.SetHP_PVE(unitData.unitId, con.isEnemy, unitData.hp, unitData.maxHp);
        }

        if (Main.stageType == E_StageEventType.STORY && con.isAutoChar)
        {
            CharacterManager.instance.ReleaseSubCharacter();
        }
    }

    public override void DeactivateState()
    {
        base.DeactivateState();
    }

    public override void UpdateCustom()
    {
        var animInfo = animator.GetCurrentAnimatorStateInfo(0);
        CheckPlayingAniMotion(animInfo.IsName("Base Layer.Die"), animInfo.normalizedTime);
    }
}
