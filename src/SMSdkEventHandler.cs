/*
 * An empty Unity component with only a parameterless constructor and no behaviour.
 */
using UnityEngine;
    
public class SMSdkEventHandler : MonoBehaviour
{


    public SMSdkEventHandler()
    {
    }
}
