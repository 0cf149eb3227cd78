using System.IO;
using System.Runtime.CompilerServices;
using RENNOTIA;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class PrefabTests
    {
        // A prefab file (Data/Prefab) loads through the asset bundle manager's fall-back to Resources as an
        // inactive asset; its copy is a live object with its children and fields pointing inside the copy.
        [Fact]
        public void APrefabLoadsAsAnAssetAndInstantiatesWithItsChildrenAndFields()
        {
            string other = Application.dataPath;
            EngineLoop.Reset();
            try
            {
                Application.dataPath = DataFolder();
                new GameObject("AssetBundleManager").AddComponent<AssetBundleManager>();
                GameObject prefab = (GameObject)AssetBundleManager.instance.Load("Prefabs/ETC/UI_Equipment", typeof(GameObject));
                Assert.False(prefab.activeInHierarchy);
                Assert.Same(prefab, AssetBundleManager.instance.Load("Prefabs/ETC/UI_Equipment"));

                GameObject copy = Object.Instantiate(prefab);
                UI_UnitDetailEquipment slot = copy.GetComponent<UI_UnitDetailEquipment>();
                slot.Activate(3, 12);
                Assert.Same(GameObject.Find("UI_Equipment(Clone)/Level").GetComponent<UILabel>(), slot.lbl_level);
                Assert.Same(copy.transform.Find("Icon").GetComponent<UISprite>(), slot.spt_EquipmentImage);
                Assert.Equal("12", slot.lbl_level.text);
                Assert.Equal("0", prefab.GetComponent<UI_UnitDetailEquipment>().lbl_level.text);
            }
            finally
            {
                EngineLoop.Reset();
                Application.dataPath = other;
            }
        }

        static string DataFolder([CallerFilePath] string source = "")
        {
            return Path.Combine(Path.GetDirectoryName(source), "Data", "Prefab");
        }
    }
}
