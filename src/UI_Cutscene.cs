/*
 * Cutscene overlay reached through the static instance. Start hides it. Each Activate re-enables
 * it, and OnEnable replays the background, boss and name tweens from the start. In raid mode Awake
 * disables the three tween components. SetBossName swaps the name sprite.
 */
using UnityEngine;
using MMO;

public class UI_Cutscene : MonoBehaviour
{
    public static UI_Cutscene instance;

    public TweenPosition twn_back;
    public TweenPosition twn_boss;
    public TweenPosition twn_name;

    public UISprite spt_name;

    void Awake()
    {
        // Set in Awake so other code can reach the overlay before Start deactivates it.
        instance = this;

        if( NetworkManager.instance.isRaidMode == true )
        {
            twn_back.enabled = false;
            twn_boss.enabled = false;
            twn_name.enabled = false;
        }
    }

    void Start()
    {
        Deactivate();
    }

    void OnEnable()
    {
        // OnEnable runs on every Activate, so each showing restarts the slide-in tweens.
        twn_back.ResetToBeginning();
        twn_back.PlayForward();

        twn_boss.ResetToBeginning();
        twn_boss.PlayForward();

        twn_name.ResetToBeginning();
        twn_name.PlayForward();
    }

    public void Activate()
    {
        gameObject.SetActive(true);
    }

    public void Deactivate()
    {
        gameObject.SetActive(false);
    }

    public void SetBossName( string spriteName )
    {
        if( spt_name == null )
            return;

        spt_name.spriteName = spriteName;
    }
}
