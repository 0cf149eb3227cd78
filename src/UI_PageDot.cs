/*
 * Marks the current page by moving the selection marker onto its dot and hiding that dot, while
 * the previously current dot is shown again.
 */
using UnityEngine;

public class UI_PageDot : MonoBehaviour
{
    public Transform trs_selectDot;
    public Transform[] arr_dots;
    private int currentStageNumber = 0;

    public void UpdateDotState( int stageNumber )
    {
        trs_selectDot.localPosition = arr_dots[stageNumber].transform.localPosition;

        // Showing the old dot before hiding the new one keeps the dot hidden when the same index
        // is passed twice.
        arr_dots[currentStageNumber].gameObject.SetActive( true );    
        arr_dots[stageNumber].gameObject.SetActive( false );

        currentStageNumber = stageNumber;
    }
}
