/*
 * Shows a large preview image of one skill in a popup. InitPriview looks up the skill's table row
 * and loads its preview texture, and OnClick_ClosePopup hides the popup again.
 */
using UnityEngine;
using RENNOTIA;

public class UI_SkillPreview : MonoBehaviour {

    public UITexture img_priview;


    public UI_SkillPreview() { }

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    public void InitPriview(int _id) {
        SetImage(_id);
    }

    private void SetImage(int _id) {
        TableDataSkillInfo data = TableManager.instance.tableDataSkillInfo.GetData(_id);
        // An unknown ID leaves the previous texture in place.
        if (data == null) {
            return;
        }

        img_priview.mainTexture = AssetBundleManager.instance.Load(data.preview_path, typeof(Texture)) as Texture;
    }

    public void OnClick_ClosePopup() {
        gameObject.SetActive(false);
    }
}
