/*
 * Carries a player's next state, direction, new position and cool time on top of the base object
 * state.
 */
using UnityEngine;

public class WorldMap_PlayerState : WorldMap_ObjectState
{
    public E_PC_State nextState;
    public Vector2 dir;
    public Vector2 newPos;
    public float coolTime;

    public override string Log()
    {
        // The log text includes the inherited ID, target and position but leaves out newPos and
        // coolTime.
        return string.Format("ObjectId : {0}, targetObject : {1}, currentPosition : {2}, nextState : {3}, direction : {4}", objectID, targetObject, curPos, nextState, dir);
    }
}
