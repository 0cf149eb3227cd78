/*
 * Button handlers that open either the character-management window with no category or sort
 * filter, or the skill window on its Active tab; each pair of handlers does the same thing under
 * two names.
 */
using UnityEngine;

public class UI_CommonGoToInvenSkill : MonoBehaviour
{

    public void OnClickedGoToInvenFromTowerOfOrdeal()
    {
        SupportManager.instance.OpenCharManagement(ItemCategory.NONE, ItemSortType.NONE);
    }
    public void OnClickedGoToInvenFromWayOfAsceticism()
    {
        SupportManager.instance.OpenCharManagement(ItemCategory.NONE, ItemSortType.NONE);
    }

    public void OnClickedGoToSkillFromTowerOfOrdeal()
    {
        UI_SkillManagement.instance.OpenSkillManagement(SKILLTAB.Active);
    }
    public void OnClickedGoToSkillFromWayOfAsceticism()
    {
        UI_SkillManagement.instance.OpenSkillManagement(SKILLTAB.Active);
    }
    
}
