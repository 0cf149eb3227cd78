/*
 * Cross-fades two background textures, the children TextureDefenceBG and TextureAnnihilationBG,
 * whenever the asceticism page fires its Init event in state Main. The first Init switches them
 * almost at once, and later ones fade over half a second.
 */
using UnityEngine;

public class UI_WayOfAsceticismBG : MonoBehaviour
{
    private bool init = false;
    private TweenAlpha[] tween_alpha;

    void Awake()
    {
        tween_alpha = new TweenAlpha[2];

        // 방어 배경 팔파 컴포넌트
        tween_alpha[0] = transform.Find("TextureDefenceBG").GetComponent<TweenAlpha>();

        // 섬멸 배경 알파 컴포넌트
        tween_alpha[1] = transform.Find("TextureAnnihilationBG").GetComponent<TweenAlpha>();
    }

    void Start()
    {
        RegisterEvent();
    }

    private void RegisterEvent()
    {
        EventManager.EventObject eobj = EventManager.instance.CreateEventObject(EventManager.eEventType.WayOfAsceticism, (int)UI_WayOfAsceticismManager.WayOfAsceticismEvent.Init, gameObject);
        eobj.SetEventFunc(typeof(UI_WayOfAsceticismManager).GetHashCode(), (int)UI_WayOfAsceticismManager.WayOfAsceticismState.Main, EventInit, true);
    }

    private void SetBG(float time_)
    {
        for (int i = 0; i < 2; ++i)
        {
            tween_alpha[i].duration = time_;
            // The tween whose index equals the selected type's integer value minus one plays
            // forward, and the other plays in reverse. A value of 1 plays index 0 forward and
            // index 1 backward.
            tween_alpha[i].Play((int)WayOfAsceticismData.GetSelectedType() - 1 == i ? true : false);
        }
    }

    void EventInit(EventManager.EventParam param_)
    {
        // 시간대를 진입하고 첫 로딩시~
        if (init == false)
        {
            SetBG(0.01f);
            init = true;
        }
        // 타입 바꿀시~
        else
        {
            SetBG(0.5f);
        }     
    }

    void EventSwap(EventManager.EventParam param_)
    {
        SetBG(1.0f);
    }
}
