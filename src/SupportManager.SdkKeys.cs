using UnityEngine;
using LitJson;
using System.Xml;
using RENNOTIA;

public partial class SupportManager : MonoBehaviour
{
	// Quick SDK에서 Product key를 가져옵니다
    public int GetQuickSDKProductKey()
    {
        // Stays -1 when no string node is named "product_key", so callers must treat -1 as not
        // configured.
        int result = -1;
        string strPath = "NotBundle/quicksdk";
		
		// AssetBundle이 아닌 Assets/CommonAsset/NotBundle 폴더의 데이터를 가져오도록 처리합니다
        TextAsset t = AssetBundleManager.instance.Load(strPath, typeof(TextAsset), false, false) as TextAsset;

        XmlDocument xml_doc = new XmlDocument();
        // The file is read from the NotBundle folder, not an AssetBundle; if the load returns
        // null, t.text throws here.
        xml_doc.LoadXml(t.text);

        // 해당 문자를 찾개됩니다
        XmlNodeList nodes = xml_doc.SelectNodes("/resources/string");

        foreach (XmlNode node in nodes)
        {
            // A string node with no "name" attribute makes this indexer return null and the .Value
            // call throw.
            string sKeyStr = node.Attributes["name"].Value;
            
            if (sKeyStr == "product_key")
            {
                // int.Parse throws on a non-numeric value; only the first matching node is used.
                result = int.Parse(node.InnerText);
                break;
            }
        }
        
        return result;
    }
    

    /// <summary>
    /// 하우유니온 SDK App ID 가져옵니다.
    /// </summary>
    /// <returns></returns>
    public int GetSelviMexSdkAppID()
    {
        // Stays -1 when no string node is named "SelviMex_APPID", so callers must treat -1 as not
        // configured.
        int result = -1;
        string strPath = "NotBundle/selvimexsdk";
		
		// AssetBundle이 아닌 Assets/CommonAsset/NotBundle 폴더의 데이터를 가져오도록 처리합니다
        TextAsset t = AssetBundleManager.instance.Load(strPath, typeof(TextAsset), false, false) as TextAsset;

        XmlDocument xml_doc = new XmlDocument();
        xml_doc.LoadXml(t.text);

        // 해당 문자를 찾개됩니다
        XmlNodeList nodes = xml_doc.SelectNodes("/resources/string");

        foreach (XmlNode node in nodes)
        {
            string sKeyStr = node.Attributes["name"].Value;

            if (sKeyStr == "SelviMex_APPID")
            {
                // int.Parse throws on a non-numeric value; only the first matching node is used.
                result = int.Parse(node.InnerText);
                break;
            }
        }

		return result;
	}

	public enum SpecialEventBuffType
	{
		NONE = 0,
		DISCOUNT = 1,
		PURCHASELIMIT_INIT = 2,
		BONUS = 3,
	}
}
