/*
 * Holds inspector-assigned party, enemy and drop item lists plus three grade star objects.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_StageInfoWindow : MonoBehaviour
{
    public List<UI_PlayerPartyInfo> lst_PlayerInfoList = new List<UI_PlayerPartyInfo>();
    public List<UI_SummonInfo> lst_enemyInfoList = new List<UI_SummonInfo>();
    public List<UI_DropItemInfo> lst_ItemInfoList = new List<UI_DropItemInfo>();
    public GameObject[] gradeStars = new GameObject[3];

    void Awake()
    {

    }

    public void Initialize(int index, int clearGrade)
    {
    }

    private void UpdateClearGrade(int grade)
    {
        for (int i = 0; i < gradeStars.Length; i++)
        {
            // Star i is shown when grade exceeds i, so grade 2 shows the first two stars and grade
            // 0 shows none.
            gradeStars[i].gameObject.SetActive(grade > i);
        }
    }

}
