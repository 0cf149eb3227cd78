/*
 * Shows one text bubble that tracks a character. An InitSpeechBubble call links the child sprite
 * and label, wraps and colours the text, sizes the background to fit it and replays its fade-in
 * tween. Update then moves the bubble onto the follow target each frame. In model mode it instead
 * projects the target through the main camera into the UI camera's space. The bubble hides itself
 * once the character object becomes inactive.
 */
using System.Text;

using UnityEngine;
using RENNOTIA;
public class UI_SpeechBubble : MonoBehaviour
{
    UISprite bg_text_slot;
    UILabel lb_message;

    /// <summary>
    /// Set by InitObjectLink and checked so that public methods called before Awake still resolve
    /// the child references first.
    /// </summary>
    bool isInit;

    public bool isActivate { get; private set; }

    public string message_text;

    GameObject char_obj;

    Transform follow_target;

    /// <summary>
    /// When true (model mode), Update projects the target between cameras and follows it even while
    /// isActivate is false. When false, it copies the target's world position only while the bubble
    /// is shown.
    /// </summary>
    bool ignoreUpdate;

    void Awake()
    {
        if (!isInit)
            InitObjectLink();

    }

    void Update()
    {
        if (char_obj != null)
        {
            // An inactive character hides the bubble and skips positioning for that frame.
            if (!char_obj.activeSelf)
            {
                ShowBubble(false);
                return;
            }
        }

        if (!ignoreUpdate)
        {
            if (follow_target != null && isActivate)
            {
                transform.position = follow_target.position;
            }
        }
        else
        {
            if (follow_target != null)
            {
                Vector3 _position = follow_target.position;
                // Lifts the anchor half a unit above the target before projecting, so the bubble
                // sits over it.
                _position.y += 0.5f;
                transform.position = UI_Camera.GetCurrentCamera().ScreenToWorldPoint(Camera.main.WorldToScreenPoint(_position));
            }
        }
    }

    public void InitSpeechBubble(string _text, Color _color)
    {
        if (!isInit)
            InitObjectLink();

        if (!gameObject.activeSelf)
            gameObject.SetActive(true);

        if (bg_text_slot == null)
            InitObjectLink();

        ShowBubble(true);

        if (bg_text_slot != null)
        {
            SetMessage(_text, _color, LINE_MAX);

            if (bg_text_slot)
            {
                TweenAlpha tween_alpha = bg_text_slot.GetComponent<TweenAlpha>();

                if (tween_alpha != null)
                {
                    tween_alpha.ResetToBeginning();
                    tween_alpha.PlayForward();
                }                
            }
        }
    }

    /// <summary>
    /// Visible characters per line, passed to SetMessage by both InitSpeechBubble overloads.
    /// </summary>
    int LINE_MAX = 20;

    public void InitSpeechBubble(GameObject _obj, Transform _follow_target, string _text, Color _color)
    {
        if (!isInit)
            InitObjectLink();

        char_obj = _obj;
        follow_target = _follow_target;

        if (!gameObject.activeSelf)
            gameObject.SetActive(true);

        if (bg_text_slot == null)
            InitObjectLink();
        ShowBubble(true);
        if (bg_text_slot != null)
        {
            // Sets the default background sprite; InitSpeechBubble_Model overwrites it afterwards.
            bg_text_slot.spriteName = "chat_text_bg_02";

            SetMessage(_text, _color, LINE_MAX);

            if (bg_text_slot)
            {
                TweenAlpha tween_alpha = bg_text_slot.GetComponent<TweenAlpha>();

                if (tween_alpha != null)
                {
                    tween_alpha.ResetToBeginning();
                    tween_alpha.PlayForward();
                }
            }
        }

        // Clears model mode, so a bubble reused from the pool goes back to plain world-position
        // following.
        ignoreUpdate = false;
    }

    public void InitSpeechBubble_Model(GameObject _obj, Transform _follow_target, string _text, Color _color)
    {
        InitSpeechBubble(_obj, _follow_target, _text, _color);
        bg_text_slot.spriteName = "chat_text_bg_08";
        // Set after the base call because that call clears the flag.
        ignoreUpdate = true;
    }
    
    public void ShowBubble(bool _isShow)
    {
        if (!isInit)
            InitObjectLink();

        if (bg_text_slot != null)
            bg_text_slot.gameObject.SetActive(_isShow);

        isActivate = _isShow;
    }

    void InitObjectLink()
    {
        // Requires a child named SpeechBubble that has a child lb_text; both paths are relative to
        // this transform.
        bg_text_slot = transform.Find("SpeechBubble").GetComponent<UISprite>();
        lb_message = transform.Find("SpeechBubble/lb_text").GetComponent<UILabel>();

        isInit = true;
    }

    /// <summary>
    /// Counts characters outside square-bracket colour tags so tags do not take up line width.
    /// enter_count rises once per character read outside tags, so the break check follows the
    /// visible characters.
    /// </summary>
    void SetMessage(string _text, Color _color, int _max_line)
    {
        bool is_cross_flag = false;
        int enter_count = 0;

        StringBuilder sb = new StringBuilder();

        for (int s = 0; s < _text.Length; s++)
        {
            if (_text[s] == '[') //서식문자 확인용
                is_cross_flag = true;

            if (!is_cross_flag)
            {
                // Example with a limit of 20: a newline goes in before the 21st and 41st visible
                // characters (enter_count 20 and 40). The enter_count > 1 test stops a newline
                // from being added before the first character.
                int new_str = (enter_count % _max_line);

                if (new_str == 0 && enter_count > 1)
                {
                    sb.Append("\n");
                }

                enter_count += 1;
            }

            // Cleared only after the count check, so the closing bracket is not counted either;
            // for "[ff0000]Hi" only H and i are counted.
            if (_text[s] == ']' && is_cross_flag)
            {
                // 서식 끝난거 확인
                is_cross_flag = false;
            }

            sb.Append(_text[s]);
        }

        message_text = sb.ToString();

        if (lb_message == null)
            InitObjectLink();

        if (lb_message != null)
        {
            lb_message.text = message_text;
            lb_message.color = _color;

            lb_message.AssumeNaturalSize();

            int message_width = lb_message.width;
            int message_height = lb_message.height;

            if (bg_text_slot != null)
            {
                // Pads the background around the label's natural size, so a 100x20 label gets a
                // 130x60 background.
                bg_text_slot.width = message_width + 30;
                bg_text_slot.height = message_height + 40;
            }
        }
    }

    public void EndAlpha()
    {
        // Hides only the sprite; the bubble's GameObject stays active, so the manager does not
        // treat it as free.
        ShowBubble(false);
    }
}
