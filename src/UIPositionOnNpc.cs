using UnityEngine;

/// <summary>
/// Npc 트리거 처리
/// WorldMapLobby
/// 관리 대상 없으므로 테이블 X
/// Prefab : NPC_Management 참조
/// </summary>
public class UIPositionOnNpc : MonoBehaviour
{
    void Awake()
    {
    }

    // Update is called once per frame
    void Update()
    {
         
    }

    /// <summary>
    /// The trigger handlers are empty, so entering the collider has no effect.
    /// </summary>
    void OnTriggerEnter(Collider col)
    {
    }

    void OnTriggerExit(Collider col)
    {
    }
}
