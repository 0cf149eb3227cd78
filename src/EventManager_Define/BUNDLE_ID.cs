namespace EventManager_Define
{
    /// <summary>
    /// Resource table ids of each job's main character (its profile sprites), as UI_UserInfo_mmo
    /// looks them up.
    /// </summary>
    public enum BUNDLE_ID
    {
        SWORD_MAIN = 10101001,
        ARROIR_MAIN = 10102001,
        BOW_MAIN = 10103001,
        SORCERER_MAIN = 10104001,
        ASSASSIN_MAIN = 10105001,
    }
}
