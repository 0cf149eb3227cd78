/*
 * Keeps this object's UIPanel clip region 1280 wide and 720 divided by the screen's aspect
 * relative to 16:9, refreshed every frame; 4:3 gives 960 and 16:9 gives 720.
 */
using UnityEngine;

public class UI_ResolutionPanel : MonoBehaviour
{
    private NGUIContainer ui_container;

    private void Awake()
    {
        ui_container = new NGUIContainer(base.transform);
        ui_container.GetNGUI<UIPanel>(base.transform.name);
    }

    private void Start()
    {
        ui_container.GetNGUI<UIPanel>(base.transform.name).baseClipRegion = new Vector4(0f, 0f, 1280f, 720f / ((float)Screen.width / (float)Screen.height / (16f / 9f)));
    }

    private void Update()
    {
        ui_container.GetNGUI<UIPanel>(base.transform.name).baseClipRegion = new Vector4(0f, 0f, 1280f, 720f / ((float)Screen.width / (float)Screen.height / (16f / 9f)));
    }
}
