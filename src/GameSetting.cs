/*
 * A ScriptableObject asset, loaded from Resources, that holds per-build connection and
 * presentation settings. The selected connectServerID indexes two parallel URL tables to give the
 * game server address and the asset bundle base address, with an optional sub-path appended to the
 * latter. Two further switches report whether asset bundles are checked and used.
 */
using UnityEngine;

/// <summary>
/// Developer, Test and Shiping  value
/// Server URL
/// AssetBundle URL
/// </summary>
[CreateAssetMenu(fileName = "GameSettingData", menuName = "ScriptableObject/GameSetting", order = 1)]
public class GameSetting : ScriptableObject
{
    /// <summary>
    /// Each value's integer position indexes serverUrlList and assetBundleUrlList, so a new entry
    /// must go at the same position in the enum and in both arrays.
    /// </summary>
    public enum CONNECT_SERVER_ID
    {
        DEV_CLIENT,
        DEV_KOREA,
        DEV_SERVER,
        AMAZON_SINGAPORE,
        NAVER_KOREA,
        MAIN_CHINA,
        RENBETIA_CHINA,
        DRANETEC_VIETNAM,
        ELVOTEC_CHINA,
        SOLDEVIK_KOREA,
        BT_CHINA,
    }

    public enum LOGO_TYPE
    {
        LT_FOUR_GODS,
        LT_NEW_WORLD_GODS,
        LT_BAI_JIANG_LU
    }

#region ServerURL
    /// <summary>
    /// Marked SerializeField, so once the asset exists the values saved in it override these
    /// initializers; editing this list in code does not change an existing asset.
    /// </summary>
    [SerializeField] private string[] serverUrlList = 
    {
        "http://192.168.150.250:42151",               // 1.DEV_CLIENT
        "http://203.0.113.26:40151",                  // 2.DEV_KOREA (감마)
        "http://203.0.113.26:41151",                  // 3.DEV_SERVER (엡실론)
        "http://game-sg.example:40151",               // 4.AMAZON_SINGAPORE
        "http://203.0.113.26:41151",                  // 5.NAVER_KOREA
        "http://203.0.113.127:40151",                 // 6.MAIN_CHINA
        "http://203.0.113.94:40151",                  // 7.RENBETIA_CHINA
        "http://203.0.113.242:40151",                 // 8.DRANETEC_VIETNAM
        "http://203.0.113.222:40151",                 // 9.ELVOTEC_CHINA
        "http://203.0.113.190:40151",                 // 10.SOLDEVIK_KOREA
        "http://203.0.113.73:40151",                  // 11.BT_CHINA
    };
#endregion

#region Asset URL
    [SerializeField] private string[] assetBundleUrlList = 
    {
        "http://203.0.113.26:15000",                  // 1.DEV_CLIENT
        "http://203.0.113.26:15000",                  // 2.DEV_KOREA (감마)
        "http://203.0.113.26:15000",                  // 3.DEV_SERVER (엡실론)
        "http://203.0.113.26:15000",                  // 4.AMAZON_SINGAPORE
        "http://cdn-kr.example",                      // 5.NAVER_KOREA
        "http://cdn-main.example",                    // 6.MAIN_CHINA
        "http://cdn-cn1.example",                     // 7.RENBETIA_CHINA
        "http://203.0.113.26:15000",                  // 8.DRANETEC_VIETNAM
        "http://cdn-cn2.example",                     // 9.ELVOTEC_CHINA
        "http://203.0.113.26:15000",                  // 10.SOLDEVIK_KOREA
        "http://cdn-cn3.example/xsjds",               // 11.BT_CHINA
    };
#endregion

    /// <summary>
    /// Default for a newly created asset; the value saved on the asset takes over after that.
    /// </summary>
    public CONNECT_SERVER_ID connectServerID = CONNECT_SERVER_ID.NAVER_KOREA;
    public LOGO_TYPE logoType;
    public e_Game_language language;
    public string assetbundleUrlSubPath = string.Empty;
    public string patchConfigUrl = "http://203.0.113.10:15000/AssetBundles/Service/PatchConfig.Json";
    public bool showLogo = true;
    public bool useDevLogin = true;
    public bool useServerUserID = false;

    /// <summary>
    /// Private and not marked SerializeField, so Unity does not save them with the asset; both
    /// start true and only code can change them.
    /// </summary>
    private bool checkAssetBundle = true;
    private bool useAssetBundle = true;

    public static GameSetting GetInstance()
    {
        // Reads the asset from a Resources folder path on each call; Resources.Load returns null
        // when no asset of this type is at that path.
        GameSetting obj = Resources.Load<GameSetting>("NotBundle/GameSettingData");
        return obj;
    }

    public string GetConnectAssetbundleURL()
    {
        // An enum value outside the array's range throws IndexOutOfRangeException.
        string url = assetBundleUrlList[(int)connectServerID];
        // Example: with sub-path "Android" the result is the base address followed by "/Android";
        // an empty sub-path leaves the base address unchanged.
        if (assetbundleUrlSubPath != string.Empty)
        {
            url += "/" + assetbundleUrlSubPath;
        }
        return url;
    }

    public string GetConnectServerURL()
    {
        string url = serverUrlList[(int)connectServerID];
        return url;
    }
    public bool CheckAssetBundle()
    {
        return checkAssetBundle;
    }

    public bool UseAssetBundle()
    {
        return useAssetBundle;
    }
}
