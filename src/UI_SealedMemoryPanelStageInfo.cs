/*
 * Fills the stage-info panel (title, illustration, main and sub description) from the currently
 * selected sealed-memory theme. Start resolves the widgets and then subscribes one handler to both
 * the memory-init and panel-update events. The panel is therefore redrawn the same way whether the
 * screen opens or the selection changes.
 */
using UnityEngine;

public class UI_SealedMemoryPanelStageInfo : MonoBehaviour
{
    private UILabel label_title;
    private UISprite sprite_theme;
    private UILabel label_main_desc;
    private UILabel label_sub_desc;
    private NGUIContainer _container;

    void Start()
    {
        // Widgets are resolved before subscribing, so the fields are already assigned whenever
        // EventInit runs.
        Initialize();
        RegisterEvent();
    }
    void Initialize()
    {
        label_title = transform.Find("SpriteFrame/LabelTitle").GetComponent<UILabel>();
        sprite_theme = transform.Find("SpriteFrame/SpriteStageIllustration").GetComponent<UISprite>();
        label_main_desc = transform.Find("SpriteFrame/LabelMainDesc").GetComponent<UILabel>();
        label_sub_desc = transform.Find("SpriteFrame/LabelSubDesc").GetComponent<UILabel>();

        // The container lookups below reassign the same four fields, so EventInit uses the widgets
        // found by name through the container.
        _container = new NGUIContainer(transform);
        label_title = _container.GetNGUI<UILabel>("LabelTitle");
        sprite_theme = _container.GetNGUI<UISprite>("SpriteStageIllustration");
        label_main_desc = _container.GetNGUI<UILabel>("LabelMainDesc");
        label_sub_desc = _container.GetNGUI<UILabel>("LabelSubDesc");
    }
    void RegisterEvent()
    {
        EventManager.EventObject object_event = EventManager.instance.CreateEventObject
            (EventManager.EventType.SealedMemory, (int)EventManager.EventType_SealedMemory.EVENT_MEMORY_INIT, this.gameObject);
        object_event.SetEventFunc(UI_SealedMemoryManager.instance.GetHashCode(), 0, EventInit, true);
        object_event = EventManager.instance.CreateEventObject
            (EventManager.EventType.SealedMemory, (int)EventManager.EventType_SealedMemory.EVENT_MEMORY_PANEL_UPDATE, this.gameObject);
        object_event.SetEventFunc(UI_SealedMemoryManager.instance.GetHashCode(), 0, EventInit, true);
    }
    void EventInit(EventManager.EventParam param_)
    {
        SealedMemoryData.SealedMemoryTheme theme = SealedMemoryData.GetSelectedTheme();
        // With no selected theme the handler returns early, and the widgets keep whatever they
        // showed before.
        if (theme == null)
            return;

        // Each widget is tested with Unity's implicit bool, so a missing or destroyed widget is
        // skipped rather than throwing.
        if (label_title)
            label_title.text = CommonMethod.GetLocalText(theme.title);
        if (sprite_theme)
            CommonMethod.SetSprite(sprite_theme, theme.path_sprite);
        if (label_main_desc)
            label_main_desc.text = CommonMethod.GetLocalText(theme.main_desc);
        if (label_sub_desc)
            label_sub_desc.text = "-" + CommonMethod.GetLocalText(theme.sub_desc) + "-";
    }
}
