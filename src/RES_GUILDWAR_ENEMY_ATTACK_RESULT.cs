/*
 * Response holding a success flag, star and destroy counts and the reward items. RewardItem starts
 * as an empty list.
 */
using System.Collections.Generic;
[System.Serializable]
public class RES_GUILDWAR_ENEMY_ATTACK_RESULT : RES_BASE
{
    public bool isSuccess;
    public int Star { get; set; }
    public int Destroy { get; set; }
    public List<BaseItem> RewardItem { get; set; }
    public RES_GUILDWAR_ENEMY_ATTACK_RESULT()
    {
        RewardItem = new List<BaseItem>();
    }
}
