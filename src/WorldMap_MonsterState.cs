/*
 * Extends the shared object state with a monster's next state, destination, walk/run flag and
 * delay flag, and includes some of these in its log string.
 */
using MMO;
using UnityEngine;
using UnityEngine.AI;

public class WorldMap_MonsterState : WorldMap_ObjectState
{
    public E_MonsterState nextState;

    public Vector3 destnation;
    public byte moveType; // 0:walk, 1:run
    public bool delay;

    public override string Log()
    {
        return string.Format("ObjectID : {0}, targetObject : {1}, currentPosition : {2}, nextState : {3}, destination : {4}", objectID, targetObject, curPos, nextState, destnation);
    }
}
