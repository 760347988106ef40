// The scenes, built as the engine would load them: the objects that the scripts' fields need,
// wired as the fields say.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static void Build(string name)
    {
        switch (name)
        {
            case "Title":
                Fade fade = MakeFade();
                Add<Title>("Title").fade = fade;
                break;
            case "Menu":
                fade = MakeFade();
                Add<MenuManager>("MenuManager").fade = fade;
                break;
            default:
                Console.WriteLine("no scene is built for " + name);
                break;
        }
    }

    static GameObject Make(string name, Transform parent = null)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        return go;
    }

    static T Add<T>(string name, Transform parent = null) where T : Component
    {
        return Make(name, parent).AddComponent<T>();
    }

    /// <summary>A half-second fade over a black overlay, made before the scene's other objects.</summary>
    static Fade MakeFade()
    {
        var fade = Add<Fade>("Fade");
        fade.fade = Add<Image>("Overlay", fade.transform);
        fade.fade.color = new Color(0, 0, 0, 1);
        fade.speed = 0.5f;
        return fade;
    }
}
