/*
 * Request carrying an enemy ID under the GUILDWAR_ENEMY_ATTACK_START command.
 */
using UnityEngine;

public class REQ_GUILDWAR_ENEMY_ATTACK_START : REQ_BASE
{
    public string EnemyID;

    public REQ_GUILDWAR_ENEMY_ATTACK_START()
    {
        cmd = WebCmd.GUILDWAR_ENEMY_ATTACK_START;
    }
}
