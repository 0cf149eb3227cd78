/*
 * Holds a world-map object's ID, transform, position and skill ID for subclasses.
 */
using RENNOTIA;
using UnityEngine;

public class WorldMap_ObjectState 
{ 
	public virtual string Log()
	{
		return null;
	}
    public uint objectID;
    public Transform targetObject;
    public Vector3 curPos;
    public int skillID;
}
