/*
 * Request under the GUILDWAR_ENEMY_ATTACK_RESULT command that reports the enemy ID, the destroyed
 * guard list, the DestroryTower and DestroryMerc counts, a score and the stage outcome.
 */
using System.Collections.Generic;
public class REQ_GUILDWAR_ENEMY_ATTACK_RESULT : REQ_BASE
{
    public string EnemyID;
    public List<int> DestroyGuard { get; set; }
    public int DestroryTower { get; set; }
    public int DestroryMerc { get; set; }
    public int score;
    public StageResult isSuccess;
    public REQ_GUILDWAR_ENEMY_ATTACK_RESULT()
    {
        cmd = WebCmd.GUILDWAR_ENEMY_ATTACK_RESULT;
    }
}
