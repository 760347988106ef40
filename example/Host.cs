// The host: plays the engine's part for the app's scripts. It builds each scene when it loads
// (Scenes), runs frames and delivers the input that commands describe.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public static class Host
{
    /// <summary>
    /// Seconds per simulated frame; Frames passes this as Time.deltaTime, so 60 frames advance one
    /// second.
    /// </summary>
    const float FRAME = 1f / 60f;

    /// <summary>
    /// A static constructor runs before Host is first used, so this handler is in place before
    /// Program's first Load, and every loaded scene, additive or not, gets its objects from
    /// Scenes.Build.
    /// </summary>
    static Host()
    {
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            Console.WriteLine("scene " + scene.name + " loaded" + (mode == LoadSceneMode.Additive ? " over the others" : ""));
            Scenes.Build(scene.name);
        };
    }

    /// <summary>Loads a scene in place of every loaded one.</summary>
    public static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        // Player.Frame ends by calling SceneManager.Apply, which carries out loads asked for
        // during the frame; a frame of length 0 lets this load happen without moving time on.
        Player.Frame(0);
    }

    public static void Frames(int n)
    {
        for (int i = 0; i < n; i++) Player.Frame(FRAME);
    }

    /// <summary>Runs one command line; a wrong one prints one line and changes nothing else.</summary>
    public static void Run(string line)
    {
        // Text after '#' is a comment and runs of spaces count as one, so "tap 100 200 # ok" gives
        // tap, 100, 200; a blank or comment-only line does nothing.
        string[] w = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        // A missing word, a number that does not parse, or an ArgumentException from Active or
        // Press all reach the catch below, which prints the words and the message.
        try
        {
            switch (w[0])
            {
                case "frames":
                    Frames(int.Parse(w[1]));
                    Console.WriteLine("ran " + w[1] + " frames");
                    break;
                case "tap":
                    // The touch is Began for one frame, then Release marks it Ended for the next,
                    // after which Input.EndFrame clears it, so scripts see the down and the up in
                    // separate frames.
                    Input.Press(Point(w, 1));
                    Frames(1);
                    Input.Release();
                    Frames(1);
                    Console.WriteLine("tapped at " + Point(w, 1));
                    break;
                case "swipe":
                    // Words are x1 y1 x2 y2, and Stroke takes the start and the offset: "swipe 100
                    // 500 100 200" moves 300 down the y axis in ten steps.
                    Stroke(Point(w, 1), Point(w, 3) - Point(w, 1), null);
                    Console.WriteLine("swiped from " + Point(w, 1) + " to " + Point(w, 3));
                    break;
                case "press":
                    Press(w[1], w.Length > 2 ? w[2] : null);
                    break;
                case "click":
                    // The optional third word picks the k-th active object of that name, counting
                    // from 1 in creation order; every IPointerClickHandler on it gets the object's
                    // own position.
                    GameObject clicked = Active(w[1], w.Length > 2 ? int.Parse(w[2]) : 1);
                    foreach (var h in clicked.GetComponents<IPointerClickHandler>()) h.OnPointerClick(new PointerEventData { position = clicked.transform.position });
                    Console.WriteLine("clicked " + w[1]);
                    break;
                case "drag":
                    // drag NAME DX DY [K]: words 2 and 3 are the offset, word 4 the optional
                    // index.
                    Drag(Active(w[1], w.Length > 4 ? int.Parse(w[4]) : 1), Point(w, 2));
                    break;
                case "show":
                    Show();
                    break;
                default:
                    Console.WriteLine("unknown command: " + w[0]);
                    break;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("cannot run '" + string.Join(" ", w) + "': " + e.Message);
        }
    }

    static Vector2 Point(string[] w, int i)
    {
        return new Vector2(float.Parse(w[i]), float.Parse(w[i + 1]));
    }

    /// <summary>A touch put down at from, moved by `by` over 10 frames, then lifted.</summary>
    static void Stroke(Vector2 from, Vector2 by, Action<Vector2, int> each)
    {
        // Eleven presses, i from 0 to 10, the first Began and the rest Moved, each followed by one
        // frame: from (100, 200) by (50, 0) visits x 100, 105, ... 150. The callback runs before
        // each frame, so handlers act on the position that frame sees.
        for (int i = 0; i <= 10; i++)
        {
            var p = new Vector2(from.x + by.x * i / 10f, from.y + by.y * i / 10f);
            Input.Press(p);
            each?.Invoke(p, i);
            Frames(1);
        }
        Input.Release();
        Frames(1);
    }

    static GameObject Active(string name, int k)
    {
        // ElementAtOrDefault gives null past the end and for k of 0 or less, which becomes the
        // exception below.
        return Player.objects.Where(o => o.name == name && o.activeInHierarchy).ElementAtOrDefault(k - 1)
            ?? throw new ArgumentException("no active object " + name + " number " + k);
    }

    /// <summary>
    /// A UI object gets OnBeginDrag and OnDrag; any other gets OnMouseDrag each frame, as the
    /// engine sends it while the mouse holds the object.
    /// </summary>
    static void Drag(GameObject go, Vector2 by)
    {
        var begins = go.GetComponents<IBeginDragHandler>();
        var drags = go.GetComponents<IDragHandler>();
        // Objects with any begin-drag or drag handler take the UI path, which uses the transform's
        // position as the screen point; others start at their screen point through Camera.main.
        if (begins.Length + drags.Length > 0)
        {
            Stroke(go.transform.position, by, (p, i) =>
            {
                var data = new PointerEventData { position = p };
                if (i == 0) foreach (var h in begins) h.OnBeginDrag(data);
                else foreach (var h in drags) h.OnDrag(data);
            });
        }
        else
        {
            Stroke(Camera.main.WorldToScreenPoint(go.transform.position), by, (p, i) =>
            {
                foreach (var c in go.GetComponents<Component>())
                {
                    // DoNotWrapExceptions lets a script's own exception reach Run's catch with its
                    // message, not wrapped in a TargetInvocationException.
                    c.GetType().GetMethod("OnMouseDrag", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                        ?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
                }
            });
        }
        Console.WriteLine("dragged " + go.name + " to " + go.transform.position);
    }

    /// <summary>What a button's onClick does: the public method on the loaded object's component.</summary>
    static void Press(string target, string arg)
    {
        // target is Object.Method. Every object of that name is searched, active or not, and the
        // first component with a public method of that name wins; it must take one parameter when
        // arg is given and none otherwise.
        string[] parts = target.Split('.');
        var named = Player.objects.Where(o => o.name == parts[0]).ToList();
        if (named.Count == 0) throw new ArgumentException(parts[0] + " is not loaded");
        var found = named.SelectMany(o => o.GetComponents<Component>())
            .Select(c => (c, m: c.GetType().GetMethods().FirstOrDefault(m => m.Name == parts[1] && m.GetParameters().Length == (arg == null ? 0 : 1))))
            .FirstOrDefault(x => x.m != null);
        if (found.m == null) throw new ArgumentException(parts[0] + " has no method " + parts[1]);
        // The argument word is converted to the parameter's type, so "2" becomes 2 for an int
        // parameter; a type Convert cannot reach throws, and Run prints it.
        object[] args = arg == null ? null : new[] { Convert.ChangeType(arg, found.m.GetParameters()[0].ParameterType) };
        object result = found.m.Invoke(found.c, BindingFlags.DoNotWrapExceptions, null, args, null);
        Console.WriteLine("pressed " + target + (found.m.ReturnType == typeof(void) ? "" : " -> " + result));
    }

    static void Show()
    {
        Console.WriteLine("scenes: " + string.Join(", ", SceneManager.loaded));
        foreach (var o in Player.objects.Where(o => o.activeInHierarchy))
        {
            foreach (var t in o.GetComponents<UnityEngine.UI.Text>()) Console.WriteLine("text " + o.name + ": " + t.text);
        }
        Console.WriteLine("files: " + string.Join(", ", Directory.GetFiles(Application.persistentDataPath).Select(Path.GetFileName).OrderBy(f => f)));
        Console.WriteLine("last URL: " + Application.openedURL);
        // Web views are listed from every object, including inactive ones.
        foreach (var v in Player.objects.SelectMany(o => o.GetComponents<WebViewObject>()))
        {
            Console.WriteLine("web view: " + v.url + ", margins " + string.Join(" ", v.margins ?? new int[0]) + ", visible " + v.visible);
        }
    }

    /// <summary>Sets a component's field, private ones too, as the engine fills serialized fields.</summary>
    public static void Set(object component, string field, object value)
    {
        // With these flags GetField finds public fields and non-public ones declared on the
        // component's own class, but not private fields of a base class; a name it does not find
        // gives null, so SetValue throws.
        component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, value);
    }
}
