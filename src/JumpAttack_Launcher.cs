/*
 * Declares a component whose Start and Update are both empty.
 */
using UnityEngine;

public class JumpAttack_Launcher : MonoBehaviour
{
    public JumpAttack_Launcher()
    {
        
    }

    void Start()
    {
    
    }

    void Update()
    {
      
    }
}
