/*
 * A tooltip component that runs its one-time setup in Awake and calls EndTooltip in Start;
 * SetTooltip, EndTooltip, OnDestroy and InitObjectLink contain no logic beyond InitObjectLink
 * setting isInit.
 */
using UnityEngine;

public class UI_Dungeon_Tooltip : MonoBehaviour
{
    private bool isInit;

    private void Awake()
    {
        if (isInit == false)
        {
            InitObjectLink();
        }
    }

    private void Start()
    {
        EndTooltip();
    }

    private void OnDestroy()
    {

    }

    public void SetTooltip(int _indunId)
    {
    }

    public void EndTooltip()
    {
    }

    private void InitObjectLink()
    {
        isInit = true;
    }
}
