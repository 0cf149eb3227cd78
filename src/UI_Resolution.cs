/*
 * Scales this object's transform on the axes chosen by resolution_type, by how far the screen's
 * aspect ratio departs from 16:9. It recomputes every frame, so window resizes are followed.
 */
using UnityEngine;

public class UI_Resolution : MonoBehaviour
{
    public enum ResolutionType
    {
        None,
        Width,
        Height,
        Entire
    }

    public ResolutionType resolution_type;

    /// <summary>
    /// Screen aspect divided by 16:9, shared by all instances; for example 1920x1080 gives 1 and
    /// 1024x768 gives 0.75.
    /// </summary>
    public static float rate = 1f;

    private static bool init;

    private static float _x = 1f;

    private static float _y = 1f;

    /// <summary>
    /// Init sets only rate and init, so x and y return the last assigned value, which is 1 by
    /// default.
    /// </summary>
    public static float x
    {
        get
        {
            if (!init)
            {
                Init();
            }
            return _x;
        }
        set
        {
            _x = value;
        }
    }

    public static float y
    {
        get
        {
            if (!init)
            {
                Init();
            }
            return _y;
        }
        set
        {
            _y = value;
        }
    }

    private static void Init()
    {
        float baseAspect = 16f / 9f;
        float screenAspect = (float)Screen.width / (float)Screen.height;
        rate = screenAspect / baseAspect;
        init = true;
    }

    private void Start()
    {
        Init();
        float x = 1f;
        float y = 1f;
        // On screens narrower than 16:9, unselected axes shrink to rate and selected axes stay at
        // 1; for example Width at rate 0.75 gives (1, 0.75). On wider screens, selected axes
        // stretch to rate and the others stay at 1.
        if (rate < 1f)
        {
            x = ((resolution_type != ResolutionType.Width && resolution_type != ResolutionType.Entire) ? rate : 1f);
            y = ((resolution_type != ResolutionType.Height && resolution_type != ResolutionType.Entire) ? rate : 1f);
        }
        else
        {
            x = ((resolution_type != ResolutionType.Width && resolution_type != ResolutionType.Entire) ? 1f : rate);
            y = ((resolution_type != ResolutionType.Height && resolution_type != ResolutionType.Entire) ? 1f : rate);
        }
        base.transform.localScale = new Vector3(x, y, 1f);
    }

    private void Update()
    {
        Init();
        float x = 1f;
        float y = 1f;
        if (rate < 1f)
        {
            x = ((resolution_type != ResolutionType.Width && resolution_type != ResolutionType.Entire) ? rate : 1f);
            y = ((resolution_type != ResolutionType.Height && resolution_type != ResolutionType.Entire) ? rate : 1f);
        }
        else
        {
            x = ((resolution_type != ResolutionType.Width && resolution_type != ResolutionType.Entire) ? 1f : rate);
            y = ((resolution_type != ResolutionType.Height && resolution_type != ResolutionType.Entire) ? 1f : rate);
        }
        base.transform.localScale = new Vector3(x, y, 1f);
    }
}
