/*
 * Builds a static x by y grid mesh once in Start and shows it with the given material; it has no
 * handles and is not rebuilt. Start sets min_size before Make, so the grid spans size starting at
 * base_pos.
 */
using System.Collections.Generic;
using UnityEngine;

public class Mesh_Maker_Base : MonoBehaviour  //スモークレンズ，メガネ
{
    public Material mat;

    Mesh mesh;

    public int x = 2;
    public int y = 2;

    private Vector2 size = new Vector2(6.48f, 7.4f);

    //UV座標計算用
    public float cut_x;
    public float cut_y;

    public Vector2 min_size;
    public Vector2 base_pos;

    public List<List<int>> List_2D_index = new List<List<int>>();
    public List<Vector3> Vertex_List = new List<Vector3>();//頂点リスト
    public List<Vector2> UV_List = new List<Vector2>();
    public List<int> Index_List = new List<int>();

    void Start()
    {
        base_pos.x = -3.24f;
        base_pos.y = -2.3f;

        mesh = new Mesh();
        // x and y must be at least 2; with 1, float division makes the spacing infinite.
        min_size.x = size.x / (x - 1);
        min_size.y = size.y / (y - 1);

        
        Make();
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


    }
    public void Set_Material(Material m)
    {
        mat = m;
        GetComponent<MeshRenderer>().material = mat;
    }
    /// <summary>
    /// Only reassigns the existing mesh and material; the geometry is not rebuilt.
    /// </summary>
    public void MeshUpdate()
    {
        if (mesh != null)
        {
            //代入しないと描画されない
            GetComponent<MeshFilter>().sharedMesh = mesh;

            GetComponent<MeshRenderer>().material = mat;
        }
    }

    /// <summary>
    /// Vertex a*y+b is column a, row b. With the default 2x2 the vertices are (-3.24,-2.3),
    /// (-3.24,5.1), (3.24,-2.3) and (3.24,5.1), and the triangles are (0,1,2) and (3,2,1).
    /// </summary>
    private void Make()
    {
        //ポリゴンを構成する配列の作成
        for (int a = 0; a < x; a++)
        {
            for (int b = 0; b < y; b++)
            {
                Vertex_List.Add(new Vector3(a * min_size.x + base_pos.x, b * min_size.y + base_pos.y, 0));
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

        for (int a = 0; a < x - 1; a++)
        {
            for (int b = 0; b < y - 1; b++)
            {
                Index_List.Add(b + a * y);
                Index_List.Add(b + a * y + 1);
                Index_List.Add(b + a * y + y);
            }
        }

        // Adds the opposite triangle of each cell, walking back from the last column.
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





    }









}
