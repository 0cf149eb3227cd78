/*
 * Holds a list of child objects, editable in the Inspector.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChildSample : MonoBehaviour {

    public List<GameObject> lst_childSample = new List<GameObject>();

}
