/*
 * Checks single components outside their scenes by building bare GameObjects in the Empty scene
 * that the constructor loads. Each test sets the component's fields by hand and then steps frames
 * with Run or calls its methods directly. Make_Mesh is checked hardest, with a worked falloff
 * table for a moved vertex and a full reset afterwards.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Components that sit in no scene, put on objects of an empty one.</summary>
public class ComponentTests : AppTest
{
    public ComponentTests()
    {
        Host.Load("Empty");
    }

    [Fact]
    public void Chenge_Active_hides_its_object_and_shows_it_again()
    {
        // Each call flips activeSelf, so a second call brings the object back.
        var active = new GameObject("Panel").AddComponent<Active>();
        active.Chenge_Active();
        Assert.False(active.gameObject.activeSelf);
        active.Chenge_Active();
        Assert.True(active.gameObject.activeSelf);
    }

    [Fact]
    public void Go_Photo_View_loads_the_gallery_at_once()
    {
        // Next only queues the load, and the stub SceneManager applies it at the end of the frame,
        // so one frame is needed. As a Single load it replaces every scene.
        new GameObject("Next").AddComponent<Go_Photo_View>().Next();
        Run("frames 1");
        Assert.Equal(new[] { "Photo_View" }, SceneManager.loaded);
    }

    [Fact]
    public void Line_Render_draws_one_line_through_its_bits_in_order()
    {
        var beam = new GameObject("beam");
        beam.AddComponent<LineRenderer>();
        var line = new GameObject("Line").AddComponent<Line_Render>();
        line.beam = beam;
        line.bit = new[] { new Vector3(1, 2, 0), new Vector3(-3, 0, 1), new Vector3(5, 5, 5) }.Select(p =>
        {
            var bit = new GameObject("bit");
            bit.transform.position = p;
            return bit;
        }).ToArray();
        Run("frames 2");
        // The line is drawn on a clone found as beam(Clone), holding the three bit positions in
        // order. The beam object handed in keeps a positionCount of 0.
        var drawn = Find<LineRenderer>("beam(Clone)");
        Assert.Equal(line.bit.Select(b => b.transform.position), Enumerable.Range(0, drawn.positionCount).Select(drawn.GetPosition));
        Assert.Equal(0, beam.GetComponent<LineRenderer>().positionCount);
    }

    [Fact]
    public void UI_Mesh_Maker_fills_a_textured_grid()
    {
        var ui = new GameObject("Mesh").AddComponent<UI_Mesh_Maker>();
        ui.mesh_x = 3;
        ui.mesh_y = 4;
        Run("frames 1");
        // A 3 by 4 grid gives 12 vertices spanning -540 to 540 across and -670 to 670 up, counted
        // four rows per column.
        var vertices = ui.vertexHelper.vertices;
        Assert.Equal(12, vertices.Count);
        Assert.Equal(new Vector3(-540, -670, 0), vertices[0].position);
        Assert.Equal(new Vector3(540, 670, 0), vertices[11].position);
        // Vertex 5 = 1 × 4 + 1 is column 1, row 1. That puts it at x 0 and y -670 + 1340 / 3, with
        // uv (0.5, 1/3).
        Assert.Equal(new Vector3(0, -670 + 1340f / 3, 0), vertices[5].position);
        Assert.Equal(new Vector2(0.5f, 1f / 3), vertices[5].uv0);
        Assert.Equal(new Vector2(1, 1), vertices[11].uv0);
        // The grid has 2 × 3 cells, each made of two triangles of three indices, which gives 36
        // indices.
        Assert.Equal(2 * 2 * 3 * 3, ui.vertexHelper.indices.Count);
        Assert.All(ui.vertexHelper.indices, i => Assert.InRange(i, 0, 11));

        // Set_Sprite hands the sprite's texture to the graphic, and mainTexture then returns that
        // same instance.
        var texture = new Texture2D(2, 2, TextureFormat.RGB24, false);
        ui.Set_Sprite(new Sprite { texture = texture });
        Assert.Same(texture, ui.mainTexture);
    }

    [Fact]
    public void Make_Mesh_pulls_the_inner_neighbours_of_a_moved_vertex_by_falloff_until_reset()
    {
        var bit = new GameObject("bit");
        bit.AddComponent<Move_Vertex>();
        var grid = new GameObject("Grid");
        grid.AddComponent<MeshFilter>();
        grid.AddComponent<MeshRenderer>();
        var maker = grid.AddComponent<Make_Mesh>();
        (maker.x, maker.y, maker.bit, maker.bit_base) = (6, 5, bit, new GameObject("Bit_Base"));
        maker.Make();
        Run("frames 1");
        // Vertex 0 is the lower-left corner at (-2.5, -2) of the 6 by 5 grid, and one handle is
        // cloned per vertex.
        Vector3[] start = maker.mesh.vertices;
        Assert.Equal(30, start.Length);
        Assert.Equal(new Vector3(-2.5f, -2, 0), start[0]);
        Assert.Equal(30, Player.objects.Count(o => o.name == "bit(Clone)"));

        // vertex (1,1) goes 1 to the right; index = column * y + row
        maker.SetVertex(6, start[6] + new Vector3(1, 0, 0));
        Run("frames 1");
        float[] moved = maker.mesh.vertices.Select((v, i) => v.x - start[i].x).ToArray();
        // Each inner vertex moves by 1 − 0.25 × (column distance + row distance) from vertex 6,
        // down to 0 at distance 4. So vertex 7 moves 0.75, 12 moves 0.5, 21 (three columns away)
        // moves 0.25 and 18 (two and two) does not move. Column 0, row 0 and row 4 stay fixed.
        Assert.Equal(new[] { 0f, 0, 0, 0, 0, 0, 1, 0.75f, 0.5f, 0, 0, 0.75f, 0.5f, 0.25f, 0, 0, 0.5f, 0.25f, 0, 0, 0, 0.25f, 0, 0, 0, 0, 0, 0, 0, 0 }, moved);
        // The twelfth handle follows vertex 11 and its 0.75 move.
        Assert.Equal(start[11].x + 0.75f, Find<Transform>("bit(Clone)", 12).localPosition.x);

        // Position_Reset must put every vertex and every handle back on the start grid.
        maker.Position_Reset();
        Run("frames 1");
        Assert.Equal(start, maker.mesh.vertices);
        Assert.All(Player.objects.Where(o => o.name == "bit(Clone)").Select((o, i) => (o, i)),
            b => Assert.Equal((start[b.i].x, start[b.i].y), (b.o.transform.localPosition.x, b.o.transform.localPosition.y)));
    }
}
