using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds and queries a map from material item index to the indexes of the items that material can
/// craft, and prunes a player's craftable list as materials are used.
/// </summary>
public class MaterialItemMakeItemListData : MonoBehaviour {
    /// <summary>
    /// 재료 아이템에 인덱스에 따른 만들 수 있는 아이템 리스트를 가지는 딕셔너리 초기화
    /// </summary>
    public static void InitDictionaryData(ref Dictionary<int, List<int>> makeItemDic)
    {
        // Fills only an empty dictionary, so a second call on a filled one leaves it unchanged and
        // adds no rows from a reloaded table.
        if (makeItemDic.Count <= 0)
        {
            // 재료 아이템 딕셔너리 초기화
            List<TableDataNormal_MakeItem<int>> makeItemList = TableManager.instance.tableDataNormalMakeItem.GetAllList();

            if (makeItemList != null)
            {
                for (int periodIndex = 0; periodIndex < makeItemList.Count; ++periodIndex)
                {
                    // Each make-item row always has four material slots; all four are read, so
                    // Material_idx must hold at least four entries.
                    for (int materialIndex = 0; materialIndex < 4; ++materialIndex)
                    {
                        int makeItemIndex = makeItemList[periodIndex].two_key;
                        int materialItemIndex = makeItemList[periodIndex].Material_idx[materialIndex];
                        
                        // A slot index of 0 is also stored as a key, so rows with unused slots all
                        // collect under material 0.
                        if (!makeItemDic.ContainsKey(materialItemIndex))
                        {
                            // 하나의 재료 아이템 인덱스를 가지는 리스트에 재료 아이템 인덱스에 따라 만들 수 있는 아이템의 인덱스를 담은 리스트 생성
                            List<int> makeItemListTemp = new List<int>();
                            makeItemListTemp.Add(makeItemIndex);

                            // 딕셔너리에 재료 아이템 인덱스와 리스트 담아준다
                            makeItemDic.Add(materialItemIndex, makeItemListTemp);
                        }
                        else
                        {
                            // 재료 아이템 인덱스에 만들 수 있는 아이템 리스트에 비교해 없으면 추가
                            if (!makeItemDic[materialItemIndex].Contains(makeItemIndex))
                                makeItemDic[materialItemIndex].Add(makeItemIndex);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 재료 아이템에 따른 만들 수 있는 아이템 리스트 정렬
    /// </summary>
    public static void SortDictionaryList(ref Dictionary<int, List<int>> makeItemDic)
    {
        // 딕셔너리
        var enumDictionary = makeItemDic.GetEnumerator();

        // Sorts every value list in place; no keys are added or removed, so enumerating while
        // sorting is allowed.
        while (enumDictionary.MoveNext())
        {
            List<int> valueList = enumDictionary.Current.Value;

            // 리스트 정렬 만드는 쉬운 아이템부터 1 ~ 3 재료 아이템이 순서대로 정렬
            valueList.Sort(
                (int a, int b) =>
                {
                    // 만들 수 있는 아이템 데이터 가져온다
                    TableDataNormal_MakeItem<int> makeItemDataA = TableManager.instance.tableDataNormalMakeItem.GetDataTwoKey(a);
                    // Both lookups assume every index in the lists has a table row; a missing row
                    // makes the comparison fail.
                    TableDataNormal_MakeItem<int> makeItemDataB = TableManager.instance.tableDataNormalMakeItem.GetDataTwoKey(b);

                    // 1. 필요 수량에 따른 정렬
                    if (makeItemDataA.Material_value[0] < makeItemDataB.Material_value[0])
                        return -1;

                    // First key: the amount needed of the first material, smaller first. For
                    // example, 3 sorts before 5.
                    if (makeItemDataA.Material_value[0] > makeItemDataB.Material_value[0])
                        return 1;

                    // 2. 필요 재료 아이템의 종류에 따른 정렬
                    int checkMaterialCountA = 0;
                    int checkMaterialCountB = 0;

                    // Second key: how many of the four slots hold a nonzero material. For example,
                    // slots 12, 7, 0, 0 count as 2.
                    for (int i = 0; i < 4; ++i)
                    {
                        if (makeItemDataA.Material_idx[i] != 0)
                            checkMaterialCountA += 1;

                        if (makeItemDataB.Material_idx[i] != 0)
                            checkMaterialCountB += 1;
                    }

                    if (checkMaterialCountA < checkMaterialCountB)
                        return -1;

                    else if (checkMaterialCountA > checkMaterialCountB)
                        return 1;

                    // Equal on both keys; List.Sort is not stable, so the relative order of such
                    // items may change.
                    return 0;
                });
        }
    }

    /// <summary>
    /// 재료 아이템 인덱스에 따른 만들 수 있는 아이템을 리스트에 담아준다
    /// </summary>
    /// <param name="itemIndex">아이템 종류에 따른 인덱스</param>
    /// <param name="makeItemDic">딕셔너리 데이터</param>
    /// <param name="canMakeItemList">리스트 데이터</param>
    public static void CanMakeItemListDataSetting(int itemIndex, Dictionary<int, List<int>> makeItemDic, ref List<int> canMakeItemList)
    {
        // A material with no entry leaves canMakeItemList untouched.
        if (makeItemDic.ContainsKey(itemIndex))
        {
            for (int i = 0; i < makeItemDic[itemIndex].Count; ++i)
            {
                int makeItemIndex = makeItemDic[itemIndex][i];
                TableDataNormal_MakeItem<int> makeItemData = TableManager.instance.tableDataNormalMakeItem.GetDataTwoKey(makeItemIndex);

                // 다 만들 수 있는 수량이라면
                bool isCanMake = true;

                // An item can be made only if the player holds at least the required amount of
                // every slot, unused slots included.
                for (int materialIndex = 0; materialIndex < 4; ++materialIndex)
                {
                    int materialAmount = GameItem.instance.GetItemAmount_UniqueID(makeItemData.Material_idx[materialIndex]);

                    if (materialAmount < makeItemData.Material_value[materialIndex])
                    {
                        isCanMake = false;
                        break;
                    }
                }

                // 만들 수 있으면 리스트에 해당 인덱스 추가
                if (isCanMake)
                {
                    // List<int>.Find returns 0 when nothing matches, so 0 means "not yet in the
                    // list" here, and an item index of 0 would always be added again.
                    if (canMakeItemList.Find((int itemIdx) =>
                    {
                        return itemIdx == makeItemIndex;
                    }) == 0)
                    {
                        // Adding only when absent keeps each craftable index in the list at most
                        // once.
                        canMakeItemList.Add(makeItemIndex);
                    }
                }
                else
                {
                    // 만들 수 없으면 해당 인덱스 제거
                    if (canMakeItemList.Find((int itemIdx) =>
                    {
                        return itemIdx == makeItemIndex;
                    }) != 0)
                    {
                        // Remove drops only the first match; the add check above keeps duplicates
                        // out, so one is enough.
                        canMakeItemList.Remove(makeItemIndex);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 아이템 제작이 가능한지 판별
    /// </summary>
    /// <returns>제작 가능 여부</returns>
    public static bool CheckRemoveItem(int itemIndex, List<int> canMakeItemList)
    {
        // Rechecks every listed item after a material amount has dropped; itemIndex is not read.
        if (canMakeItemList.Count > 0) // 리스트에 아이템이 있으면
        {
            // 아이템이 감소되고 있으므로 아이템 리스트에 있는 아이템과 감소된 아이템을 판별해 불가능 아이템이 되면 리스트에서 제거
            for (int i = 0; i < canMakeItemList.Count; ++i)
            {
                int makeItemIndex = canMakeItemList[i];
                TableDataNormal_MakeItem<int> makeItemData = TableManager.instance.tableDataNormalMakeItem.GetDataTwoKey(canMakeItemList[i]);

                for (int materialIndex = 0; materialIndex < 4; ++materialIndex)
                {
                    int materialAmountCount = GameItem.instance.GetItemAmount_UniqueID(makeItemData.Material_idx[materialIndex]);

                    if (materialAmountCount < makeItemData.Material_value[materialIndex])
                    {
                        // Removing shifts later items down by one, so i is stepped back to recheck
                        // the item that moved into this slot.
                        canMakeItemList.Remove(makeItemIndex);
                        --i;
                        break;
                    }
                }
            }
        }

        // True while at least one item can still be made; an empty list gives false.
        return canMakeItemList.Count > 0 ? true : false;
    }
}
