/*
 * Holds an integer index paired with a GameObject reference.
 */
using UnityEngine;

public class CListViewItem {
    public int      	m_Index; 
    public GameObject   m_GameObject;
}
