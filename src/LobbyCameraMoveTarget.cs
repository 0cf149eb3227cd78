/*
 * A box trigger that sends TargetViewEnter or TargetViewExit, with targetPos as the argument, to
 * the main camera's GameObject through SendMessage when an object tagged "Player" enters or
 * leaves. The camera is cached once in Awake.
 */
using UnityEngine;

/// <summary>
/// 3d 정면샷 트리거
/// WorldMapLobby
/// 테이블 잇음.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class LobbyCameraMoveTarget : MonoBehaviour
{
    public Transform targetPos;
    private Camera cam;

    void Awake()
    {
        cam = Camera.main;
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.tag != "Player")
        {
            return;
        }

        cam.SendMessage("TargetViewEnter", targetPos);
    }

    void OnTriggerExit(Collider col)
    {
        if (col.tag != "Player")
        {
            return;
        }

        cam.SendMessage("TargetViewExit", targetPos);
    }
}
