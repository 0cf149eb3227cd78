// Stand-in for unity-webview's WebViewObject: a plain holder of the page address (logged, as Application.OpenURL logs it), visibility and margins; nothing is loaded or shown.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
    public string Url { get; private set; }
    public bool Visibility { get; private set; }
    public int MarginLeft { get; private set; }
    public int MarginTop { get; private set; }
    public int MarginRight { get; private set; }
    public int MarginBottom { get; private set; }

    /// <summary>
    /// No page is ever loaded, so no callback is kept or called.
    /// </summary>
    public void Init(Action<string> cb, bool ld, string ua, Action<string> err, Action<string> httpErr, Action<string> started, bool hooked)
    {
    }

    public void LoadURL(string url)
    {
        Url = url;
        Debug.Log("WebView: " + url);
    }

    public void SetVisibility(bool v)
    {
        Visibility = v;
    }

    public void SetMargins(int left, int top, int right, int bottom)
    {
        MarginLeft = left;
        MarginTop = top;
        MarginRight = right;
        MarginBottom = bottom;
    }
}
