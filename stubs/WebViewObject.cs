// Stand-in for the web-view plug-in's WebViewObject, written from its one caller (WebView.cs).
// It keeps what it is given and prints what a web view would show.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
    public bool initialized { get; private set; }
    public string url { get; private set; }
    public int[] margins { get; private set; }
    public bool visible { get; private set; }

    public void Init(object a0, object a1, object a2, object a3, object a4, object a5, bool b0, bool b1, string s0, int i0, bool b2, int i1, bool b3, bool b4)
    {
        initialized = true;
    }

    public void SetMargins(int left, int top, int right, int bottom, bool relative)
    {
        margins = new[] { left, top, right, bottom };
        Console.WriteLine($"web view margins: left {left}, top {top}, right {right}, bottom {bottom}");
    }

    public void LoadURL(string url)
    {
        this.url = url;
        Console.WriteLine("web view loads " + url);
    }

    public void SetVisibility(bool visible)
    {
        this.visible = visible;
        Console.WriteLine("web view visible: " + visible);
    }
}
