/*
 * Base response type whose only member is a list of alarm ids.
 */
using System.Collections.Generic;
using UnityEngine;

public class RES_BASE
{
    public List<int> Alarm {get; set;} // alarm list
}
