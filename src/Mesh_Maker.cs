/*
 * Builds a 40-vertex textured mesh from eight outline points and spawns one handle object per
 * vertex. Make reads PinPoints, so Set_PinPoints has to run before Start; otherwise every point is
 * zero. Make turns the points into five rows of eight vertices, plus their UVs and triangles, and
 * Start uploads them to the MeshFilter. Dragging a handle goes through Move_Vertex into SetVertex,
 * which nudges a fixed group of vertices, and Update re-uploads Vertex_List every frame so those
 * edits show. Position_Reset restores the copy in Vertex_List_back, and ModeSpin and ModeParallel
 * switch which handles are visible.
 */
using System.Collections.Generic;
using UnityEngine;

public class Mesh_Maker : MonoBehaviour  //ヘルメット不透明
{

    public UIPage UIPage;

    public Material mat;
    Mesh mesh;

    /// <summary>
    /// One Move_Vertex per vertex, in Vertex_List order; SetVertex and Position_Reset index it by
    /// vertex number.
    /// </summary>
    private List<Move_Vertex> Move_Vertices = new List<Move_Vertex>();


    public GameObject bit;
    public GameObject bit_base;

    public int x = 2;
    public int y = 2;

    private Vector2 size = new Vector2(6.48f, 7.4f);

    //UV座標計算用
    public float cut_x;
    public float cut_y;

    public Vector2 min_size;
    public Vector2 base_pos;

    /// <summary>
    /// Pixel extent of the space PinPoints use. Make divides by half of this and multiplies by half
    /// of size: x=540 becomes 3.24, and y=620 becomes 3.7 + 1 = 4.7.
    /// </summary>
    private Vector2 size_2D = new Vector2(1080, 1240);
    public List<List<int>> List_2D_index = new List<List<int>>();
    public List<Vector3> Vertex_List = new List<Vector3>();//頂点リスト
    List<Vector3> Vertex_List_back = new List<Vector3>();//頂点リスト
    public List<Vector2> UV_List = new List<Vector2>();
    public List<int> Index_List = new List<int>();

    /// <summary>
    /// Eight outline points in size_2D units; each point becomes one column of the mesh.
    /// </summary>
    Vector3[] PinPoints = new Vector3[8];//外周の点
    /// <summary>
    /// Handles created by Make, for bit_break and the mode switches.
    /// </summary>
    List<GameObject> bits = new List<GameObject>();

    void Start()
    {
        //--------------
        base_pos.x = -3.24f;
        base_pos.y = -3.0f;
        //--------------

        mesh = new Mesh();
        Make();

        min_size.x = size.x / (x - 1);
        min_size.y = size.y / (y - 1);
        //メッシュにいろんなの代入
        mesh.SetVertices(Vertex_List);
        mesh.SetUVs(0, UV_List);
        mesh.SetIndices(Index_List.ToArray(), MeshTopology.Triangles, 0);

        //代入しないと描画されない
        GetComponent<MeshFilter>().sharedMesh = mesh;

        GetComponent<MeshRenderer>().material = mat;
    }
    void Update()
    {
        // Only positions are re-sent, which relies on the vertex count staying what Start
        // uploaded.
        mesh.SetVertices(Vertex_List);
        GetComponent<MeshFilter>().sharedMesh = mesh;


    }


    /// <summary>
    /// The dragged vertex moves 0.2% of the way toward the handle per call, and vertices 10, 11 and
    /// 13 (row 1) and 18, 19 and 20 (row 2) move by 1.1 or 0.9 times that step. Example: a handle
    /// at (1,2,0) and a vertex at (0,2,0) give dif (0.002,0,0), so vertex 10 shifts 0.0022 in x.
    /// </summary>
    public void SetVertex(int num, Vector3 vec)
    {
        Vector3 dif = vec - Vertex_List[num];

        dif *= 0.002f;
        Vertex_List[num] += dif;
        Vertex_List[10] += dif * 1.1f;
        Vertex_List[11] += dif * 1.1f;
        Vertex_List[13] += dif * 0.9f;
        Vertex_List[18] += dif * 1.1f;
        Vertex_List[19] += dif * 1.1f;
        Vertex_List[20] += dif * 0.9f;

        Vertex_List[10] = new Vector3(Vertex_List[10].x, Vertex_List[10].y, 0.0f);
        Vertex_List[11] = new Vector3(Vertex_List[11].x, Vertex_List[11].y, 0.0f);
        Vertex_List[13] = new Vector3(Vertex_List[13].x, Vertex_List[13].y, 0.0f);
        Vertex_List[18] = new Vector3(Vertex_List[18].x, Vertex_List[18].y, 0.0f);
        Vertex_List[19] = new Vector3(Vertex_List[19].x, Vertex_List[19].y, 0.0f);
        Vertex_List[20] = new Vector3(Vertex_List[20].x, Vertex_List[20].y, 0.0f);

        // The followers' handles are moved to match; the dragged vertex's own handle is not
        // repositioned here.
        Move_Vertices[10].Set_Pos(Vertex_List[10]);
        Move_Vertices[11].Set_Pos(Vertex_List[11]);
        Move_Vertices[13].Set_Pos(Vertex_List[13]);
        Move_Vertices[18].Set_Pos(Vertex_List[18]);
        Move_Vertices[19].Set_Pos(Vertex_List[19]);
        Move_Vertices[20].Set_Pos(Vertex_List[20]);


    }

    public void MeshUpdate()
    {
        if (mesh != null)
        {
            // Rebuilds from the current PinPoints, dropping drag edits, and instantiates a fresh
            // set of handles; older handles stay in bits until bit_break.
            Make();
            mesh.SetVertices(Vertex_List);
            mesh.SetUVs(0, UV_List);
            mesh.SetIndices(Index_List.ToArray(), MeshTopology.Triangles, 0);

            //代入しないと描画されない
            GetComponent<MeshFilter>().sharedMesh = mesh;

            GetComponent<MeshRenderer>().material = mat;
        }

        
    }

    /// <summary>
    /// Vertex_List_back and Move_Vertices must hold at least as many entries as Vertex_List, as
    /// Make leaves them (40 each).
    /// </summary>
    public void Position_Reset()
    {
        for (int a = 0; a < Vertex_List.Count; a++)
        {
            Vertex_List[a] = Vertex_List_back[a];
            Move_Vertices[a].Set_Pos(Vertex_List[a]);
        }
    }

    public void Set_Material(Material m)
    {
        mat = m;
        GetComponent<MeshRenderer>().material = mat;
    }

    /// <summary>
    /// The argument needs at least eight entries; the points take effect at the next Make.
    /// </summary>
    public void Set_PinPoints(Vector3[] vector3s)
    {
        for (int a = 0; a < 8; a++)
        {
            PinPoints[a] = vector3s[a];
        }
    }

    private void Make()
    {
        Vector3 Vtmp = new Vector3(0, 0, 0);
        Vector2 Utmp = new Vector2(0, 0);
        //クリア
        Move_Vertices.Clear();
        Vertex_List.Clear();
        Vertex_List_back.Clear();
        List_2D_index.Clear();
        UV_List.Clear();
        Index_List.Clear();


        // Row 0 has x fixed at 0. Every row walks the points from 7 down to 0, so vertex row*8+k
        // comes from point 7-k.
        for (int a = 7; a >= 0; a--)
        {
            Vtmp.y = PinPoints[a].y / (size_2D.y / 2)* (size.y / 2)+1f;
            Vertex_List.Add(new Vector3(0, Vtmp.y, 0));
        }

        for (int a = 7; a >= 0; a--)
        {
            Vtmp.x = PinPoints[a].x / (size_2D.x / 2) * (size.x / 2);
            Vtmp.y = PinPoints[a].y / (size_2D.y / 2) * (size.y / 2)+1f;
            Vertex_List.Add(Vtmp);
        }

        float SIZE = 2.916f;

        // Rows 2 and 3 lie 1/3 and 2/3 of the way from the point to SIZE in x; a point at x=0
        // gives 0.972 and 1.944.
        for (int a = 1; a < 3; a++)
        {
            for (int b = 7; b >= 0; b--)
            {
                Vtmp.x = PinPoints[b].x / (size_2D.x / 2) * (size.x / 2) + (SIZE - (PinPoints[b].x / (size_2D.x / 2) * (size.x / 2))) * a / 3;
                Vtmp.y = PinPoints[b].y / (size_2D.y / 2) * (size.y / 2)+1f;
                Vertex_List.Add(Vtmp);
            }
        }

        for (int a = 7; a >= 0; a--)
        {
            Vtmp.y = PinPoints[a].y / (size_2D.y / 2) * (size.y / 2) + 1f;
            Vertex_List.Add(new Vector3(SIZE, Vtmp.y, 0));
        }
        Vertex_List_back.AddRange(Vertex_List);




        // Position is normalized over size with the +1 y offset removed, then the axes are swapped
        // and flipped. Vertex (0,1) gives (0.5,0.5) and UV (0.5,0.5); vertex (3.24,4.7) gives
        // (1,1) and UV (0,1).
        for (int a = 0; a < Vertex_List.Count; a++)
        {
            Utmp.x = (Vertex_List[a].x + (size.x / 2)) / size.x;
            Utmp.y = (Vertex_List[a].y - 1f + (size.y / 2)) / size.y;
            UV_List.Add(new Vector2(1f - Utmp.y, Utmp.x));
        }

        int num = 0;
        for (int a = 0; a < 5; a++)
        {
            List_2D_index.Add(new List<int>());
            for (int b = 0; b < 8; b++)
            {

                List_2D_index[a].Add(num);
                num++;
            }
        }

       // First triangle of each quad between row a and row a+1: (b, b+1, b+8) shifted by 8a, which
       // gives 28 triangles.
       for (int a=0;a<4;a++)
        {
            for (int b = 0; b < 7; b++)
            {
                Index_List.Add(b + a * 8);
                Index_List.Add(b + a * 8 + 1);
                Index_List.Add(b + a * 8 + 8);
            }
        }

        // Opposite triangle of each quad, walked from the top: a=5, b=1 gives (39,38,31), which
        // pairs with (30,31,38) from the loop above.
        for (int a = 5; a > 1; a--)
        {
            for (int b = 1; b < 8; b++)
            {
                Index_List.Add((a) * 8 - b);
                Index_List.Add((a) * 8 - b - 1);
                Index_List.Add((a) * 8 - b - 8);
            }
        }

        for (int a = 0; a < 5; a++)
        {
            for (int b = 0; b < 8; b++)
            {
                //動かすオブジェクトの生成
                int int_num = a * 8 + b;
                GameObject obj = Instantiate(bit, new Vector3(Vertex_List[int_num].x, Vertex_List[int_num].y, -0.01f), Quaternion.Euler(-90, 0, 0));
                obj.GetComponent<Move_Vertex>().Set_Maker(this, int_num);
                Move_Vertices.Add(obj.GetComponent<Move_Vertex>());
                bits.Add(obj);

                //見えなくする
                obj.transform.parent = bit_base.transform;
                obj.transform.localScale = new Vector3(0.02f, 0.02f, 0.02f);
                // All handles start hidden except vertex 12 (row 1, column 4); handles 9 and 14
                // get SetModeS.
                obj.SetActive(false);
                bits.Add(obj);

                if(a==1 &&b==4)
                {
                    obj.SetActive(true);
                }

                if (a == 1 && b == 6)
                {
                    obj.GetComponent<Drug_Move>().SetModeS();

                }

                if (a == 1 && b == 1)
                {
                    obj.GetComponent<Drug_Move>().SetModeS();

                }


            }
        }
    }

    /// <summary>
    /// Move_Vertices still references the destroyed handles until the next Make clears it.
    /// </summary>
    public void bit_break()
    {
        for(int a=0;a<bits.Count;a++)
        {
            Destroy(bits[a]);
        }
        bits.Clear();
    }

    /// <summary>
    /// Builds an x by y grid instead, with vertex a*y+b at base_pos plus (a,b) times min_size; its
    /// handles are not added to bits.
    /// </summary>
    private void Make_old()
    {
        //ポリゴンを構成する配列の作成
        for (int a = 0; a < x; a++)
        {
            for (int b = 0; b < y; b++)
            {
                Vertex_List.Add(new Vector3(a * min_size.x + base_pos.x, b * min_size.y + base_pos.y, 0));
                Vertex_List_back.Add(new Vector3(a * min_size.x + base_pos.x, b * min_size.y + base_pos.y, 0));
            }
        }

        //リストの初期化
        int num = 0;
        for (int a = 0; a < x; a++)
        {
            //スペースの生成
            List_2D_index.Add(new List<int>());
            for (int b = 0; b < y; b++)
            {

                List_2D_index[a].Add(num);
                num++;
            }
        }

        //順番に注意，ポリゴンを構成する配列 どこれと続いているかを格納する配列
        for (int a = 0; a < x - 1; a++)
        {
            for (int b = 0; b < y - 1; b++)
            {
                Index_List.Add(b + a * y);
                Index_List.Add(b + a * y + 1);
                Index_List.Add(b + a * y + y);
            }
        }

        for (int a = x; a > 1; a--)
        {
            for (int b = 1; b < y; b++)
            {
                Index_List.Add((a) * y - b);
                Index_List.Add((a) * y - b - 1);
                Index_List.Add((a) * y - b - y);
            }
        }


        //UV配列の作成
        cut_x = 1f / (y - 1);
        cut_y = 1f / (x - 1);
        for (int a = 0; a < x; a++)
        {
            for (int b = 0; b < y; b++)
            {
                UV_List.Add(new Vector2(1f - (b * cut_x), a * cut_y));
            }
        }


        for (int a = 0; a < x; a++)
        {
            for (int b = 0; b < y; b++)
            {
                //動かすオブジェクトの生成
                int int_num = a * y + b;
                GameObject obj = Instantiate(bit, new Vector3(Vertex_List[int_num].x, Vertex_List[int_num].y, -0.01f), Quaternion.Euler(-90, 0, 0));
                obj.GetComponent<Move_Vertex>().Set_Maker(this, int_num);
                Move_Vertices.Add(obj.GetComponent<Move_Vertex>());

                //見えなくする
                obj.transform.parent = bit_base.transform;
                obj.SetActive(false);
                if (a == 10 && b == 10)
                {
                    obj.SetActive(true);
                }
                if (a == 14 && b == 14)
                {
                    obj.SetActive(true);
                }
                if (a == 14 && b == 6)
                {
                    obj.SetActive(true);
                }






            }
        }
    }

    /// <summary>
    /// Shows handles 14 and 9, hides 12, and highlights button 0.
    /// </summary>
    public void ModeSpin()
    {
        for (int a = 0; a < bits.Count; a++)
        {

            if (bits[a].GetComponent<Move_Vertex>().num == 14)
            {
                bits[a].SetActive(true);
            }
            if (bits[a].GetComponent<Move_Vertex>().num == 9)
            {
                bits[a].SetActive(true);
            }
            if (bits[a].GetComponent<Move_Vertex>().num == 12)
            {
                bits[a].SetActive(false);
            }





        }

        UIPage.SetButtonColor(0);
    }

    /// <summary>
    /// Restores the handle visibility Make leaves (only 12 shown) and highlights button 1.
    /// </summary>
    public void ModeParallel()
    {
        for (int a = 0; a < bits.Count; a++)
        {

            if (bits[a].GetComponent<Move_Vertex>().num == 14)
            {
                bits[a].SetActive(false);
            }
            if (bits[a].GetComponent<Move_Vertex>().num == 9)
            {
                bits[a].SetActive(false);
            }
            if (bits[a].GetComponent<Move_Vertex>().num == 12)
            {
                bits[a].SetActive(true);
            }
        }
        UIPage.SetButtonColor(1);
    }















}
