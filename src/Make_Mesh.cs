/*
 * Make builds a flat grid mesh of x by y vertices spaced min_size apart and centred on the origin.
 * It also places one bit object per vertex under bit_base. SetVertex moves one vertex and drags
 * nearby interior vertices with it. Position_Reset restores the starting grid, though only the bit
 * objects are updated. Once Make has run, Update pushes the vertex list to the mesh every frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class Make_Mesh : MonoBehaviour
{
    /// <summary>
    /// Move_Vertices, Vertex_List and Vertex_List_back share indices: vertex i sits in column i / y
    /// and row i % y.
    /// </summary>
    List<Move_Vertex> Move_Vertices = new List<Move_Vertex>();
    public Material mat;
    public Mesh mesh;
    public GameObject bit;
    public GameObject bit_base;
    private bool Made;
    public int x = 109;
    public int y = 193;
    public float min_size = 1;

    /// <summary>
    /// List_2D_index[j][k] holds j*y+k.
    /// </summary>
    public List<List<int>> List_2D_index = new List<List<int>>();
    List<Vector3> Vertex_List = new List<Vector3>();
    List<Vector3> Vertex_List_back = new List<Vector3>();
    public List<Vector2> UV_List = new List<Vector2>();
    public List<int> Index_List = new List<int>();

    public float cut_x;
    public float cut_y;

    public Vector2 base_pos;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Before Make runs, the mesh and lists are empty.
        if(!Made)return;

        mesh.SetVertices(Vertex_List);
        GetComponent<MeshFilter>().sharedMesh = mesh;
    }
    public void SetVertex(int num,Vector3 vec){
        int x_num = 0;
        int y_num = 0;
        Vector3 diff = vec - Vertex_List[num];
        Vertex_List[num] = vec;
        // A full search of the grid finds the moved vertex's column and row: 109 by 193 means
        // 21037 checks per call.
        for(int j = 0 ; j < x ; j++){
            for(int k = 0 ; k < y ; k++){
                if(List_2D_index[j][k]==num){
                    x_num = j;
                    y_num = k;
                }
            }    
        }

        // Border columns and rows are skipped, so edge vertices move only when set directly.
        // Grid-step distances of 1, 2 and 3 get 75%, 50% and 25% of the move: shifting a vertex 10
        // units shifts its direct neighbours 7.5.
        for(int j = 1 ; j < x-1 ; j++){
            for(int k = 1 ; k < y-1 ; k++){
                if(Mathf.Abs(j - x_num) + Mathf.Abs(k - y_num) == 1)
                {
                    Vertex_List[List_2D_index[j][k]] += diff * 0.75f;
                    Move_Vertices[List_2D_index[j][k]].Set_Pos(Vertex_List[List_2D_index[j][k]]);
                }

                if (Mathf.Abs(j - x_num) + Mathf.Abs(k - y_num) == 2)
                {
                    Vertex_List[List_2D_index[j][k]] += diff * 0.5f;
                    Move_Vertices[List_2D_index[j][k]].Set_Pos(Vertex_List[List_2D_index[j][k]]);
                }

                if (Mathf.Abs(j - x_num) + Mathf.Abs(k - y_num) == 3)
                {
                    Vertex_List[List_2D_index[j][k]] += diff * 0.25f;
                    Move_Vertices[List_2D_index[j][k]].Set_Pos(Vertex_List[List_2D_index[j][k]]);
                }

            }
        }
    }

    public void Position_Reset()
    {
        for (int i = 0; i < Vertex_List.Count; i++)
        {
            Vertex_List[i] = Vertex_List_back[i];

            Move_Vertices[i].Set_Pos(Vertex_List[i]);
        }
    }

    public void Make(){

        // Make builds only once, and later calls return at once.
        if(Made)return;
        Made = true;

        mesh = new Mesh ();
        // This centres the grid: with x 109 and min_size 1, base_pos.x is -54, so the columns span
        // -54 to 54.
        base_pos.x = (x-1)/-2f*min_size;
        base_pos.y = (y-1)/-2f*min_size;
        for (int j = 0  ; j < x ; j++){
            for (int k = 0; k < y ; k++){
                Vertex_List.Add(new Vector3(j*min_size+base_pos.x,k*min_size+base_pos.y,0));
                Vertex_List_back.Add(new Vector3(j * min_size + base_pos.x, k * min_size + base_pos.y, 0));
            }
        }

        int num = 0;
        for(int j = 0 ; j < x ; j++){
            List_2D_index.Add(new List<int>());
            for(int k = 0 ; k < y ; k++){
                List_2D_index[j].Add(num);
                num++;
            }
        }


        for(int j = 0 ; j < x-1 ; j++){
            for(int k = 0 ; k < y-1 ; k++){
                // This adds each cell's lower triangle from column j to j+1. The next loop runs
                // from the far end and adds the opposite triangle, giving 2*(x-1)*(y-1) triangles
                // in all.
                Index_List.Add(k + j*y);
                Index_List.Add(k + j*y+1);
                Index_List.Add(k + j*y+y);
            }
        }

        for(int j = x ; j > 1 ; j--){
            for(int k = 1 ; k < y ; k++){
                Index_List.Add(j* y - k);
                Index_List.Add(j* y - k - 1);
                Index_List.Add(j* y - k - y);
            }
        }

        // UVs span 0 to 1 across the grid: with y 193, cut_y is 1/192.
        cut_x = 1f/(x-1);
        cut_y = 1f/(y-1);
        
        for (int j = 0 ; j < x; j++){
            for (int k = 0; k < y; k++){
                UV_List.Add(new Vector2(j*cut_x,k*cut_y));
            }
        }

        for(int i = 0 ; i < Vertex_List.Count ; i++){
            // The bits sit at z -0.01, just in front of the mesh plane.
            GameObject obj = Instantiate(bit, new Vector3(Vertex_List[i].x, Vertex_List[i].y ,-0.01f), Quaternion.Euler(-90,0,0));
            Move_Vertices.Add( obj.GetComponent<Move_Vertex>());
            obj.transform.parent = bit_base.transform;
        }

        mesh.SetVertices(Vertex_List);
        mesh.SetUVs(0 , UV_List);
        mesh.SetIndices(Index_List.ToArray(),MeshTopology.Triangles,0);

        GetComponent<MeshFilter>().sharedMesh = mesh;
        GetComponent<MeshRenderer>().material = mat;
    }

}
