/*
 * Draws a UI graphic as a textured grid mesh of mesh_x by mesh_y vertices spread over a fixed 1080
 * by 1340 area. On each redraw, OnPopulateMesh calls make_Vertex to rebuild the position, UV and
 * index lists, adds the vertices, then joins each grid cell into two triangles. The texture comes
 * from the assigned sprite when one is set.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_Mesh_Maker : Graphic
{
	//分割数
	public  int mesh_x = 3;        //横
	public  int mesh_y = 3;        //縦

  public float cut_x ;
   public float cut_y ;

	/// <summary>
	/// Total size of the grid; base_pos is its lower-left corner, so the default grid is centred on
	/// the origin.
	/// </summary>
	Vector2 SIZE = new Vector2(1080.0f,1340.0f);
  public Vector2 base_pos = new Vector2(-540.0f,-670.0f);

   private List<Vector3> Vertex_List = new List<Vector3>();        //頂点座標リスト
   private List<Vector3> Vertex_List_back = new List<Vector3>();        //頂点座標リスト（裏面）
   private List<Vector2> UV_List = new List<Vector2>();        //UV座標リスト
   private List<int> Index_List = new List<int>();        //頂点接続リスト



   [SerializeField]
   private Sprite sprite;        //画像

/// <summary>
/// メッシュの描画
/// </summary>
  protected override void OnPopulateMesh (VertexHelper vh)
   {
       vh.Clear ();

       // Must run before the index loops because it also clears Index_List; without it, triangles
       // from earlier redraws would pile up.
       make_Vertex();

       // Vertex k is column k / mesh_y and row k % mesh_y, matching the column-major order
       // make_Vertex uses. White opaque colour leaves the texture untinted.
       for (int i = 0; i<(mesh_x * mesh_y); i++)
       {
           UIVertex uiVertex = new UIVertex ();
           uiVertex.position = Vertex_List[i];
           uiVertex.color = new Color32 (255, 255, 255, 255);
           uiVertex.uv0 = UV_List[i];

           vh.AddVert (uiVertex);
       }


         // First triangle of each cell: its corner, the vertex one row up and the vertex one
         // column right.
         for (int i = 0; i < (mesh_x - 1); i++)
         {
          for (int j = 0; j < (mesh_y - 1); j++)
          {


                    Index_List.Add(j + i * mesh_y);
                    Index_List.Add(j + i * mesh_y + 1);
                    Index_List.Add(j + i * mesh_y + mesh_y);


          }
         }

        // Second triangle of each cell, walking the columns from right to left: the vertex one row
        // down and the vertex one column left. With 3 by 3, 9 vertices give 8 triangles and 24
        // indices.
        for (int i = mesh_x; i >1 ; i-- )
        {
          for (int j = 1; j < mesh_y ; j++)
          {
            Index_List.Add(i * mesh_y - j);
            Index_List.Add(i * mesh_y - j - 1);
            Index_List.Add(i * mesh_y - j - mesh_y);
          }
        }

        Debug.Log(Index_List.Count);
        Debug.Log(Vertex_List.Count);

        for (int i = 0; i < Index_List.Count; i += 3) {
            vh.AddTriangle(Index_List[i], Index_List[i + 1], Index_List[i + 2]);
        }
   }


   public override Texture mainTexture
   {
       get
       {
           if(sprite != null) return sprite.texture;
           return base.mainTexture;
       }
   }



   private const float VertexUpdateDuration = 5.0f;        //ベースの更新時間
   private float _time=0.0f;

   void Update()
   {
       _time += Time.deltaTime;
       if(_time > VertexUpdateDuration )
       {
         _time = 0.0f;
       }
   }

   /// <summary>
   /// メッシュ作成
   /// </summary>
   void make_Vertex()
   {
     Vertex_List.Clear();
     Vertex_List_back.Clear();
     Index_List.Clear();
     UV_List.Clear();


     Vector2 Size;

     // Spacing between vertices; mesh_x and mesh_y must be at least 2. With 3, the spacing is 540
     // by 670, so x runs -540, 0, 540.
     Size.x = SIZE.x / (mesh_x -1);
     Size.y = SIZE.y / (mesh_y -1);

     // UV step, so the UVs run from 0 to 1 across the grid (0, 0.5, 1 for 3).
     cut_x = 1.0f / (mesh_x-1);
     cut_y = 1.0f / (mesh_y-1);

     for(int i = 0;i< mesh_x;i++ )
     {
       for(int j = 0;j< mesh_y;j++ )
       {
          Vertex_List.Add(new Vector3( i * Size.x + base_pos.x,j * Size.y + base_pos.y));

        Vertex_List_back.Add(new Vector3(i * Size.x + base_pos.x, j * Size.y + base_pos.y, 0.0f));
        UV_List.Add(new Vector2(i* cut_x, j * cut_y));


       }
     }



   }




    /// <summary>
    /// 描画画像登録
    /// </summary>
    public void Set_Sprite(Sprite scr)
    {
        this.sprite = scr;

    }


}
