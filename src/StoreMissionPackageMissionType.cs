/// <summary>
/// Mission package kinds of the store by packageType (m_nPackageType): the numbers of
/// StoreData.MissionType, which the mission store lists 3 to 7 filter on.
/// </summary>
public enum StoreMissionPackageMissionType
{
    STORE_MISSION_TYPE_DAILY = 3,
    STORE_MISSION_TYPE_WEEK = 4,
    STORE_MISSION_TYPE_MONTH = 5,
    STORE_MISSION_TYPE_SPECIAL_EVENT = 6,
}
