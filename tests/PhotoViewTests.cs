/*
 * Checks the Photo_View gallery against photo pairs that the tests write into the data folder.
 * Pair writes a blank _A jpg, and optionally a _B jpg, under a 14-digit stamp, with sizes that
 * differ by 8 pixels so a test can tell which file a view shows. Open writes pairs 1 to n and
 * loads the scene. Blocks collects the list entries the scene clones, and Width reads the width of
 * the texture a Photo_View shows.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PhotoViewTests : AppTest
{
    /// <summary>Writes pair k: its before is 8 + k pixels wide, its after 16 + k.</summary>
    void Pair(int k, bool after = true)
    {
        // The stamp reads as year, month, day, hour, minute and second. Pair k falls on day k at
        // hour 10 + k and minute 30, so pair 1 shows 11:30.
        string name = Path.Combine(data, "2026120" + k + "1" + k + "3000");
        File.WriteAllBytes(name + "_A.jpg", new Texture2D(8 + k, 4, TextureFormat.RGB24, false).EncodeToJPG());
        if (after) File.WriteAllBytes(name + "_B.jpg", new Texture2D(16 + k, 4, TextureFormat.RGB24, false).EncodeToJPG());
    }

    void Open(int pairs)
    {
        for (int k = 1; k <= pairs; k++) Pair(k);
        Host.Load("Photo_View");
        Run("frames 40");
    }

    static GameObject[] Blocks() => Player.objects.Where(o => o.name == "Block(Clone)").ToArray();

    static float Width(Photo_View picture) => picture.Image.texture.width;

    [Fact]
    public void The_list_has_a_dated_block_a_pair_and_drops_an_A_without_its_B()
    {
        // Pair 5 gets only an _A, so no block may appear for it. Nine files are written and the
        // test expects eight afterwards.
        Pair(5, after: false);
        Open(4);
        // The four blocks stand 720 apart, from 590 down to -1570, and the scrollbar shows with a
        // size of 1/3.
        Assert.Equal(new[] { 590f, -130f, -850f, -1570f }, Blocks().Select(b => b.transform.localPosition.y).OrderByDescending(y => y));
        Assert.Equal(new[] { "Date:2026/12/01 11:30", "Date:2026/12/02 12:30", "Date:2026/12/03 13:30", "Date:2026/12/04 14:30" },
            Blocks().Select(b => b.GetComponent<View_Block>().Date.text).OrderBy(t => t));
        // Each after picture is 8 pixels wider than its before (16 + k against 8 + k), which shows
        // that a block holds one pair.
        Assert.All(Blocks(), b => Assert.Equal(Width(b.GetComponent<View_Block>().Befor) + 8, Width(b.GetComponent<View_Block>().After)));
        Assert.Equal(8, Files().Length);
        Assert.True(Find("scrool").activeSelf);
        Assert.Equal(1f / 3, Find<Scrollbar>("scrool").size);

        // Deleting the files of days 3 and 4 and reloading leaves two blocks, and the scrollbar
        // hides.
        foreach (string file in Directory.GetFiles(data).Where(f => f.Contains("20261203") || f.Contains("20261204"))) File.Delete(file);
        Host.Load("Photo_View");
        Run("frames 5");
        Assert.Equal(2, Blocks().Length);
        Assert.False(Find("scrool").activeSelf);
    }

    [Fact]
    public void A_clicked_block_shows_its_pair_until_PickClose_and_GoMenu_goes_to_the_menu()
    {
        Open(3);
        // The test expects the click on Block(Clone) 2 to open the same block as Blocks()[1], so
        // both widths must match the picked view.
        View_Block block = Blocks()[1].GetComponent<View_Block>();
        Run("click Block(Clone) 2");
        var pick = Find<Pick_Image>("Image_Base");
        Assert.True(pick.gameObject.activeSelf);
        Assert.False(Find("Photo_Base").activeSelf);
        Assert.Equal(Width(block.Befor), Width(pick.Befor));
        Assert.Equal(Width(block.After), Width(pick.After));
        // While a pair is open, VERTICAL is false and the list is hidden; PickClose restores both.
        Assert.False(Find<Input_Check>("Input_Check").VERTICAL);

        Run("press ViewManager.PickClose");
        Assert.False(pick.gameObject.activeSelf);
        Assert.True(Find("Photo_Base").activeSelf);
        Assert.True(Find<Input_Check>("Input_Check").VERTICAL);
        Run("press ViewManager.GoMenu", "frames 40");
        Assert.Equal(new[] { "Menu" }, SceneManager.loaded);
    }

    [Fact]
    public void Vertical_swipes_scroll_within_the_limit_and_a_flick_flips_the_open_pair()
    {
        Open(4);
        // A 700-pixel upward swipe scrolls the list by 700 of its 970 range, so the scrollbar
        // reads 700 / 970. A second swipe stops at the 970 limit, and a 1200-pixel downward swipe
        // returns the list to 0.
        Run("swipe 540 600 540 1300", "frames 120");
        Assert.Equal(700, Find<Transform>("Photo_Base").localPosition.y, 0);
        Assert.Equal(700f / 970, Find<Scrollbar>("scrool").value, 2);
        Run("swipe 540 600 540 1300", "frames 120");
        Assert.Equal(970, Find<Transform>("Photo_Base").localPosition.y, 0);
        Run("swipe 540 1500 540 300", "frames 120");
        Assert.Equal(0, Find<Transform>("Photo_Base").localPosition.y, 0);
        Run("press Input_Check.LimitCut", "press Input_Check.LimitCut", "swipe 540 600 540 1300", "frames 120");
        Assert.Equal(0, Find<Transform>("Photo_Base").localPosition.y, 0);

        // With pair 1 open, a 600-pixel leftward swipe moves the picked view to -1200, and a
        // vertical swipe leaves the list unscrolled. Swiping right brings the view back to 0.
        Run("click Block(Clone) 1", "swipe 900 900 300 900", "frames 120");
        Assert.Equal(-1200, Find<Transform>("Image_Base").localPosition.x, 0);
        Run("swipe 540 600 540 1300", "frames 120");
        Assert.Equal(0, Find<Transform>("Photo_Base").localPosition.y, 0);
        Run("swipe 300 900 900 900", "frames 120");
        Assert.Equal(0, Find<Transform>("Image_Base").localPosition.x, 0);
    }

    [Fact]
    public void A_swipe_takes_the_larger_axis_once_moved_and_keeps_its_range_when_lifted()
    {
        Host.Load("Empty");
        var swipe = new GameObject("Swipe").AddComponent<View_Swipe>();
        // Move presses at a point and runs one frame, so Move calls made in a row form one drag
        // from the first point.
        void Move(float x, float y, View_Swipe.SwipeDirection expected)
        {
            Input.Press(new Vector2(x, y));
            Host.Frames(1);
            Assert.Equal(expected, swipe.GetNowSwipe());
        }
        Move(100, 100, View_Swipe.SwipeDirection.NONE);
        // A move of (10, 5) from the start is too small to count.
        Move(110, 105, View_Swipe.SwipeDirection.NONE);
        // The move is (-30, 40) from the start, and y is the larger axis, so the swipe is UP.
        Move(70, 140, View_Swipe.SwipeDirection.UP);
        // The move is now (-300, 40), which favours x, but the direction already chosen stays UP
        // while the press is held.
        Move(-200, 140, View_Swipe.SwipeDirection.UP);
        Input.Release();
        Host.Frames(1);
        Assert.Equal(View_Swipe.SwipeDirection.NONE, swipe.GetNowSwipe());
        // The range is the last point minus the first, (-200 - 100, 140 - 100). It is kept after
        // the release and one more frame.
        Assert.Equal(new Vector2(-300, 40), swipe.GetSwipeRangeVec());
        Host.Frames(1);
        Assert.Equal(new Vector2(-300, 40), swipe.GetSwipeRangeVec());

        // In editor mode a move of (-30, -10) already counts as LEFT, and a new press followed by
        // a (0, -50) move gives DOWN.
        Application.isEditor = true;
        Move(500, 500, View_Swipe.SwipeDirection.NONE);
        Move(470, 490, View_Swipe.SwipeDirection.LEFT);
        Input.Release();
        Host.Frames(1);
        Move(500, 500, View_Swipe.SwipeDirection.NONE);
        Move(500, 450, View_Swipe.SwipeDirection.DOWN);
        Input.Release();
        Host.Frames(1);
    }
}
