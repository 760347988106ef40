// The scenes, built as the engine would load them: the objects that the scripts' fields need,
// wired as the fields say.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Host calls this for each loaded scene. A Config_ sub-screen gets its Close object before the
    /// switch, so Config_User_Data and Config_Subscription still have one, and an unknown Config_
    /// name gets it along with the message below.
    /// </summary>
    public static void Build(string name)
    {
        // Each sub-screen of Config has its Close button.
        if (name.StartsWith("Config_")) Add<Scene_Close>("Close").Target_name = name;
        switch (name)
        {
            case "Title":
                // Player runs Start and Update in the order objects were created, so making the
                // Fade first puts its calls ahead of the scene's scripts each frame.
                Fade fade = MakeFade();
                Add<Title>("Title").fade = fade;
                break;
            case "Menu":
                fade = MakeFade();
                Add<MenuManager>("MenuManager").fade = fade;
                break;
            case "Capture":
                Capture(MakeFade());
                break;
            case "Photo_View":
                PhotoView(MakeFade());
                break;
            case "Config":
                fade = MakeFade();
                Add<Config>("Config").fade = fade;
                break;
            case "Config_Help":
            case "Config_Rule":
                // The WebViewObject sits on the same object as WebView, which is how Show finds
                // it; the URL suffix depends on which of the two scenes loaded.
                var web = Add<WebView>("WebView");
                web.webViewObject = web.gameObject.AddComponent<WebViewObject>();
                web.url = "https://example.com/" + (name == "Config_Help" ? "help" : "rules");
                break;
            case "Config_Policy":
                // Host.Set writes the field through reflection, which reaches non-public fields as
                // scene serialization would.
                Host.Set(Add<WebOpen>("WebOpen"), "url", "https://example.com/policy");
                break;
            case "Config_Inquiry":
                var mail = Add<MailOpen>("MailOpen");
                Host.Set(mail, "SEND_ADRESS", "support@example.com");
                Host.Set(mail, "VER", "1.0.0");
                mail.title_text = "Inquiry";
                mail.top_text = "Please write your question here.";
                mail.caution_text = "Please leave the lines below as they are.";
                break;
            case "Config_ver":
                var check = Add<CHECK_SCREEN>("CHECK_SCREEN");
                check.text = check.gameObject.AddComponent<Text>();
                break;
            case "Config_User_Data":
            case "Config_Subscription":
                break;
            default:
                Console.WriteLine("no scene is built for " + name);
                break;
        }
    }

    /// <summary>
    /// One entry per Capture page, in page order; index 0 fills the guide at the start.
    /// </summary>
    static readonly string[] TOPS = { "Take a photo", "Check the photo", "Choose a frame", "Fit the outline", "Shape the frame", "Save" };
    static readonly string[] MESSAGES =
    {
        "Face the camera and press the shutter.", "Go on with this photo, or take it again.", "Pick the frame to try on.",
        "Drag the points onto the outline.", "Drag the point to bend the frame.", "Save the before and after pair.",
    };

    /// <summary>Pages 2 to 6 and Target_Mesh start hidden; page 4 holds the eight outline handles.</summary>
    static void Capture(Fade fade)
    {
        var capture = Add<Capture>("Capture");
        capture.fade = fade;
        // Phone_Camera's object doubles as Camera_View, and its one RawImage is both
        // Capture.CameraImage and Phone_Camera.View, so both scripts use the same image.
        capture.Phone_Camera = Add<Phone_Camera>("Phone_Camera");
        capture.Phone_Camera.capture = capture;
        capture.Camera_View = capture.Phone_Camera.gameObject;
        capture.CameraImage = capture.Phone_Camera.View = capture.Camera_View.AddComponent<RawImage>();
        var pages = new UIPage[6];
        for (int i = 0; i < 6; i++)
        {
            UIPage page = pages[i] = Add<UIPage>("Page_" + (i + 1));
            // Each page sits at (540, 960), the centre of the stub's default 1080 by 1920 screen.
            page.transform.position = new Vector3(540, 960, 0);
            page.capture = capture;
            page.Page_Num = i + 1;
            page.objects = new[] { page.gameObject };
            // Only page 1 starts visible: its Image alpha and page alpha are 1 and it is active,
            // while the others are 0 and inactive.
            page.gameObject.AddComponent<Image>().color = new Color(1, 1, 1, i == 0 ? 1 : 0);
            page.texts = new Text[0];
            // Pages 3 and 5 (i of 2 and 4) get two button images as children; the others get an
            // empty array, not null.
            page.Buttons = i == 2 || i == 4 ? new[] { Add<Image>("Button_1", page.transform), Add<Image>("Button_2", page.transform) } : new Image[0];
            page.alpha = i == 0 ? 1 : 0;
            page.gameObject.SetActive(i == 0);
        }
        (capture.Page_1, capture.Page_2, capture.Page_3, capture.Page_4, capture.Page_5, capture.Page_6) = (pages[0], pages[1], pages[2], pages[3], pages[4], pages[5]);
        capture.textData = Add<TextData>("TextData");
        capture.textData.top = TOPS;
        capture.textData.mes = MESSAGES;
        capture.Guide_text = Add<Text>("Guide_text");
        capture.Guide_text.text = TOPS[0];
        capture.Guide_mes = Add<Text>("Guide_mes");
        capture.Guide_mes.text = MESSAGES[0];

        var frames = new[] { Add<Change_Frame>("Frame_1"), Add<Change_Frame>("Frame_2") };
        for (int i = 0; i < 2; i++)
        {
            frames[i].capture = capture;
            frames[i].frame_No = i + 1;
            frames[i].obj_ON = frames[i].gameObject;
            // Each frame's OFF list holds the other frame, so turning one on can hide the other.
            frames[i].obj_OFF = new[] { frames[1 - i].gameObject };
        }
        frames[1].gameObject.SetActive(false);

        var wires = new RectTransform[8];
        // The cast holds because every GameObject here gets a RectTransform as its transform. The
        // handles are children of page 4, so they are active in hierarchy only while it is, and
        // this one array is shared with Frame_Point_Data and Use_Frame_Data, so a handle seen by
        // one is seen by the other.
        for (int i = 0; i < 8; i++) wires[i] = (RectTransform)Make("Wire_" + (i + 1), pages[3].transform).AddComponent<Drug_2D>().transform;
        capture.Wire_Frames = Array.ConvertAll(wires, w => w.gameObject);
        var points = Add<Frame_Point_Data>("Frame_Point_Data");
        // Frame_Point_Data is tied to page 3, while Mesh_Maker below is tied to page 5.
        points.UIPage = pages[2];
        points.rectTransforms = wires;
        capture.Use_Frame_Data = Add<Use_Frame_Data>("Use_Frame_Data");
        capture.Use_Frame_Data.Frame_Point_Data = points;
        capture.Use_Frame_Data.rectTransforms = wires;

        capture.Target_Mesh = Make("Target_Mesh");
        capture.Mesh_Maker = MeshObject<Mesh_Maker>("Mesh_Maker", capture.Target_Mesh);
        capture.Mesh_Maker.UIPage = pages[4];
        capture.Mesh_Maker_Base = MeshObject<Mesh_Maker_Base>("Mesh_Maker_Base", capture.Target_Mesh);
        // Hiding Target_Mesh after its two children are made leaves them inactive in hierarchy
        // too, so neither runs Start or Update until it is shown.
        capture.Target_Mesh.SetActive(false);
        // Capture and Mesh_Maker share this one Bit_Base object.
        capture.Bit_Base = capture.Mesh_Maker.bit_base = Make("Bit_Base");
        // The bit template is made with no scene, so it never runs; only clones made while a scene
        // is current join Player.objects.
        capture.Mesh_Maker.bit = Prefab(() =>
        {
            GameObject bit = Make("bit");
            bit.AddComponent<Move_Vertex>();
            bit.AddComponent<Drug_Move>();
            return bit;
        });

        capture.MainCamera = Add<Camera>("MainCamera");
        // Both cameras sit at z -10; PhotoCamera starts disabled, and its Aspect_Keeper gets a
        // 1080 by 1240 aspect through non-public fields.
        capture.MainCamera.transform.position = new Vector3(0, 0, -10);
        capture.PhotoCamera = Add<Camera>("PhotoCamera");
        capture.PhotoCamera.transform.position = new Vector3(0, 0, -10);
        capture.PhotoCamera.enabled = false;
        capture.Aspect_Keeper = capture.PhotoCamera.gameObject.AddComponent<Aspect_Keeper>();
        Host.Set(capture.Aspect_Keeper, "targetCamera", capture.PhotoCamera);
        Host.Set(capture.Aspect_Keeper, "aspect", new Vector2(1080, 1240));
        capture.Photo_mat = new Material();
    }

    /// <summary>The list scrolls inside Photo_Base; a picked pair shows in Image_Base, before at x 0 and after at x 1200.</summary>
    static void PhotoView(Fade fade)
    {
        var view = Add<ViewManager>("ViewManager");
        view.fade = fade;
        var read = Add<Photo_Read>("Photo_Read");
        GameObject check = Make("Input_Check");
        var swipe = check.AddComponent<View_Swipe>();
        // One Input_Check, on the same object as View_Swipe, is shared by ViewManager and
        // Photo_Read; the two base objects are shared the same way and their transforms handed to
        // Input_Check.
        var input = view.Input_Check = read.Input_Check = check.AddComponent<Input_Check>();
        input.view_Swipe = swipe;
        view.Photo_Base = read.canvas = Make("Photo_Base");
        input.Photo_Base = (RectTransform)view.Photo_Base.transform;
        view.Image_Base = read.Image_Base = Make("Image_Base");
        input.Image_Base = (RectTransform)view.Image_Base.transform;
        var pick = view.Image_Base.AddComponent<Pick_Image>();
        pick.Befor = Picture("Befor", view.Image_Base.transform);
        pick.After = Picture("After", view.Image_Base.transform);
        pick.After.transform.localPosition = new Vector3(1200, 0, 0);
        view.Image_Base.SetActive(false);
        input.bar = Add<Scrollbar>("scrool");
        view.scrool = input.bar.gameObject;
        view.CloseBuuton = Make("CloseBuuton");
        view.Guide_Buck_View = Make("Guide_Buck_View");
        view.Guide_text_View = Make("Guide_text_View");
        foreach (var go in new[] { view.CloseBuuton, view.Guide_Buck_View, view.Guide_text_View }) go.SetActive(false);
        read.viewManager = view;
        // The block template has Date, Befor and After children and a View_Click pointing at the
        // block; Instantiate remaps that reference, so each clone's View_Click points at its own
        // block.
        read.Block = Prefab(() =>
        {
            var block = Add<View_Block>("Block");
            block.Date = Add<Text>("Date", block.transform);
            block.Befor = Picture("Befor", block.transform);
            block.After = Picture("After", block.transform);
            block.gameObject.AddComponent<View_Click>().View_Block = block;
            return block.gameObject;
        });
    }

    /// <summary>
    /// A Photo_View with its RawImage on the same object.
    /// </summary>
    static Photo_View Picture(string name, Transform parent)
    {
        var picture = Add<Photo_View>(name, parent);
        picture.Image = picture.gameObject.AddComponent<RawImage>();
        return picture;
    }

    static T MeshObject<T>(string name, GameObject parent) where T : Component
    {
        GameObject go = Make(name, parent.transform);
        go.AddComponent<MeshFilter>();
        go.AddComponent<MeshRenderer>();
        return go.AddComponent<T>();
    }

    /// <summary>An object made outside every scene, to be cloned.</summary>
    static GameObject Prefab(Func<GameObject> make)
    {
        // GameObject's constructor reads Player.scene and skips Player.objects when it is null, so
        // everything made inside make stays out of the frame loop; the current scene is put back
        // afterwards.
        string scene = Player.scene;
        Player.scene = null;
        GameObject prefab = make();
        Player.scene = scene;
        return prefab;
    }

    static GameObject Make(string name, Transform parent = null)
    {
        var go = new GameObject(name);
        // Transform.parent keeps the world position, so a new child stays at the world origin:
        // Button_1 under a page at (540, 960) gets local (-540, -960). That is why After's
        // localPosition is set only after parenting.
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
