using UnityEngine;
using UnityEngine.AI;

//! : 사용하지 않은거
public class OnTriggerIntoAdventure : MonoBehaviour
{
}
