using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class CaptureTests : AppTest
{
    /// <summary>
    /// Entry i is the press that leaves page i + 1 for page i + 2, so ToPage(4) presses the first
    /// three; ToCheck also writes the _A photo.
    /// </summary>
    static readonly string[] STEPS = { "press Phone_Camera.ToCheck", "press Capture.SetP2toP3", "press Capture.SetP3toP4", "press Capture.SetP4toP5", "press Capture.SetP5toP6" };

    /// <summary>Loads Capture and goes forward to the page, each fade done.</summary>
    static void ToPage(int page)
    {
        Host.Load("Capture");
        Run("frames 40");
        for (int i = 0; i < page - 1; i++) Run(STEPS[i], "frames 70");
    }

    /// <summary>
    /// Holds the num of each active bit(Clone)'s Move_Vertex, which is each handle now visible, in
    /// the order of Player.objects.
    /// </summary>
    static int[] Shown() => Player.objects.Where(o => o.name == "bit(Clone)" && o.activeInHierarchy).Select(o => o.GetComponent<Move_Vertex>().num).ToArray();


    [Fact]
    public void Page1_shows_the_camera_flipped_once_when_mirrored_and_a_shot_freezes_and_saves()
    {
        // Makes the stub camera report a vertically mirrored feed. The view must then be flipped
        // by a y scale of -1 exactly once, not twice and so back to 1.
        WebCamTexture.deviceMirrored = true;
        ToPage(1);
        Run("frames 10");
        var view = Find<RawImage>("Phone_Camera");
        var camera = Assert.IsType<WebCamTexture>(view.texture);
        Assert.Equal(-1f, view.transform.localScale.y);

        // The first press pauses the feed and writes one stamped jpg, whose width of 640 matches
        // the camera frame; the second press resumes the feed.
        Run("press Phone_Camera.Photo_Action");
        Assert.False(camera.isPlaying);
        string shot = Assert.Single(Files());
        Assert.Matches(@"^\d{14}\.jpg$", shot);
        Assert.Equal(640, new WWW("file://" + Path.Combine(data, shot)).texture.width);
        Run("press Phone_Camera.Photo_Action");
        Assert.True(camera.isPlaying);
    }

    [Fact]
    public void ToCheck_saves_and_shows_the_A_photo_and_CameraRestart_deletes_it()
    {
        ToPage(2);
        Assert.False(Find("Page_1").activeSelf);
        Assert.Equal(1f, Find<UIPage>("Page_2").alpha);
        // ToCheck leaves exactly one file, the _A shot, and puts a still Texture2D of the 480-high
        // frame on the view in place of the live WebCamTexture.
        Assert.Matches(@"^\d{14}_A\.jpg$", Assert.Single(Files()));
        Assert.Equal(480, Assert.IsType<Texture2D>(Find<RawImage>("Phone_Camera").texture).height);
        Assert.Equal("Check the photo", Find<Text>("Guide_text").text);
        Assert.Equal(Find<TextData>("TextData").Getmes(1), Find<Text>("Guide_mes").text);

        // CameraRestart fades back to page 1, deletes the _A file and puts the live camera back on
        // the view.
        Run("press Phone_Camera.CameraRestart", "frames 70");
        Assert.True(Find("Page_1").activeSelf);
        Assert.False(Find("Page_2").activeSelf);
        Assert.Empty(Files());
        Assert.IsType<WebCamTexture>(Find<RawImage>("Phone_Camera").texture);
    }

    [Fact]
    public void Page3_chooses_the_frame_and_its_preset_and_goes_back_to_page_1()
    {
        ToPage(3);
        // Choosing Frame_2 and then preset 1 must show only Frame_2 and set Capture's private
        // Use_Frame, read here by reflection, to 2. It must also move the wires, Wire_8 to (279,
        // -433).
        Run("press Frame_2.Set_Frame", "press Frame_Point_Data.SetFrame 1");
        Assert.False(Find("Frame_1").activeSelf);
        Assert.True(Find("Frame_2").activeSelf);
        Assert.Equal(2, typeof(Capture).GetField("Use_Frame", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Find<Capture>("Capture")));
        Assert.Equal(new Vector3(279f, -433f, 0), Find<Transform>("Wire_8").localPosition);
        // In a page's Buttons a red channel of 1 marks the chosen button and 0.5 the other.
        Assert.Equal(new[] { 0.5f, 1f }, Find<UIPage>("Page_3").Buttons.Select(b => b.color.r));

        // CameraRestart_3_1 also returns to page 1 and removes the _A file saved on the way.
        Run("press Phone_Camera.CameraRestart_3_1", "frames 70");
        Assert.True(Find("Page_1").activeSelf);
        Assert.False(Find("Page_3").activeSelf);
        Assert.Empty(Files());
    }

    [Fact]
    public void Page4_places_the_handles_from_the_preset_and_a_handle_drags()
    {
        ToPage(4);
        var points = Find<Frame_Point_Data>("Frame_Point_Data");
        // Entering page 4 puts each wire at its preset point, Wire_3 at Points_B[0, 2]; the 30,
        // -20 drag then shows up unchanged in its local position.
        Assert.Equal(points.Points_B[0, 2], Find<Transform>("Wire_3").localPosition);

        Run("drag Wire_3 30 -20");
        Assert.Equal(points.Points_B[0, 2] + new Vector3(30, -20, 0), Find<Transform>("Wire_3").localPosition);
        Run("press Capture.SetP4toP3", "frames 70");
        Assert.True(Find("Page_3").activeSelf);
        Assert.False(Find("Page_4").activeSelf);
    }

    [Fact]
    public void Page5_warps_the_photo_and_a_dragged_handle_bends_its_neighbours_until_reset()
    {
        ToPage(5);
        var maker = Find<Mesh_Maker>("Mesh_Maker");
        // Page 5 textures the warp mesh with the 640-wide photo and builds 40 vertices, with one
        // bit(Clone) handle cloned per vertex.
        Assert.Equal(640, maker.GetComponent<MeshRenderer>().material.mainTexture.width);
        Assert.Equal(40, maker.GetComponent<MeshFilter>().sharedMesh.vertices.Length);
        Vector3 wire1 = Find<Transform>("Wire_1").localPosition;
        // Vertex 15 is Wire_1's UI position scaled to world units: 540 across maps to 3.24 and 620
        // up to 3.7, then the result is raised by 1. For example, Wire_1 at (270, 310) gives
        // (1.62, 2.85).
        Assert.Equal(wire1.x / 540f * 3.24f, maker.Vertex_List[15].x, 4);
        Assert.Equal(wire1.y / 620f * 3.7f + 1f, maker.Vertex_List[15].y, 4);
        Assert.Equal(40, Player.objects.Count(o => o.name == "bit(Clone)"));
        // The page opens showing handle 12 alone, the same as after ModeParallel; ModeSpin shows
        // handles 9 and 14 instead.
        Assert.Equal(new[] { 12 }, Shown());

        Run("press Mesh_Maker.ModeSpin");
        Assert.Equal(new[] { 9, 14 }, Shown());
        Assert.Equal(new[] { 1f, 0.5f }, Find<UIPage>("Page_5").Buttons.Select(b => b.color.r));
        Run("press Mesh_Maker.ModeParallel");
        Assert.Equal(new[] { 12 }, Shown());
        Assert.Equal(new[] { 0.5f, 1f }, Find<UIPage>("Page_5").Buttons.Select(b => b.color.r));

        Vector3[] before = maker.Vertex_List.ToArray();
        // The drag moves handle 13 by 96 pixels to the right. The stub camera gives 1920 / (2 × 5)
        // = 192 pixels per unit on the 1920-high screen that CHECK_SCREEN reports, so that is 0.5
        // world units, and y stays put.
        Vector3 handle = Find<Transform>("bit(Clone)", 13).position;
        Run("drag bit(Clone) 96 0");
        Assert.Equal(handle.x + 0.5f, Find<Transform>("bit(Clone)", 13).position.x, 4);
        Assert.Equal(handle.y, Find<Transform>("bit(Clone)", 13).position.y);
        // Only vertices 10 to 13 and 18 to 20 may change. Afterwards the mesh filter must hold the
        // same vertices as Vertex_List.
        int[] bent = Enumerable.Range(0, 40).Where(i => !before[i].Equals(maker.Vertex_List[i])).ToArray();
        Assert.Equal(new[] { 10, 11, 12, 13, 18, 19, 20 }, bent);
        Assert.True(maker.Vertex_List[10].x > before[10].x);
        Assert.Equal(maker.Vertex_List.ToArray(), maker.GetComponent<MeshFilter>().sharedMesh.vertices);

        // Position_Reset restores every vertex exactly. Leaving for page 3 destroys all 40 handles
        // and swaps the warp mesh back for the camera view.
        Run("press Mesh_Maker.Position_Reset");
        Assert.Equal(before, maker.Vertex_List.ToArray());
        Run("press Capture.SetP5toP3", "frames 70");
        Assert.DoesNotContain(Player.objects, o => o.name == "bit(Clone)");
        Assert.True(Find("Phone_Camera").activeSelf);
        Assert.False(Find("Target_Mesh").activeSelf);
    }

    [Fact]
    public void Page6_hides_the_handles_and_GoMenu_saves_the_B_photo_while_BackMenu_saves_nothing()
    {
        // Page 6 hides Bit_Base, and going back to page 5 shows it again.
        ToPage(6);
        Assert.False(Find("Bit_Base").activeSelf);
        Run("press Capture.SetP6toP5", "frames 70");
        Assert.True(Find("Bit_Base").activeSelf);

        // GoMenu replaces every scene with Menu and saves a _B file with the same stamp as the _A
        // file; the B picture is 1080 by 1240.
        Run("press Capture.GoMenu", "frames 40");
        Assert.Equal(new[] { "Menu" }, SceneManager.loaded);
        string[] files = Files();
        Assert.Equal(2, files.Length);
        Assert.Equal(files[0].Replace("_A", "_B"), files[1]);
        Texture2D saved = new WWW("file://" + Path.Combine(data, files[1])).texture;
        Assert.Equal((1080, 1240), (saved.width, saved.height));

        // The data folder is emptied by hand so that the BackMenu part starts with no files.
        // BackMenu from page 2 reaches Menu and leaves only the _A shot that ToCheck saved.
        foreach (string file in Directory.GetFiles(data)) File.Delete(file);
        ToPage(2);
        Run("press Capture.BackMenu", "frames 40");
        Assert.True(Loaded("Menu"));
        Assert.EndsWith("_A.jpg", Assert.Single(Files()));
    }

    [Fact]
    public void A_transition_asked_for_while_a_page_fades_is_refused_and_a_fade_that_lands_on_its_end_is_done()
    {
        ToPage(1);
        // Only 10 frames after ToCheck, SetP2toP3 arrives while page 2 is still fading in, so it
        // must be refused. Even after 70 more frames, page 2 stays and page 3 never opens.
        Run("press Phone_Camera.ToCheck", "frames 10", "press Capture.SetP2toP3", "frames 70");
        Assert.True(Find("Page_2").activeSelf);
        Assert.False(Find("Page_3").activeSelf);

        // Page_3 is set fully opaque and the fade is stepped in four exact 0.25-second frames, so,
        // as the test name says, it lands on its end; SetP3toP4 must then be accepted.
        Find<UIPage>("Page_3").alpha = 1f;
        Run("press Capture.SetP2toP3");
        for (int i = 0; i < 4; i++) Player.Frame(0.25f);
        Run("press Capture.SetP3toP4", "frames 70");
        Assert.True(Find("Page_4").activeSelf);
    }
}
