/*
 * A draggable handle that sends its world x and y to the Mesh_Maker that made it, and that maker
 * also places it.
 */
using UnityEngine;

public class Move_Vertex : MonoBehaviour
{

    private Mesh_Maker Mesh_Maker;
    public int num;
    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Runs each frame of a drag; Set_Maker must have been called first.
    /// </summary>
    private void OnMouseDrag()
    {
        Mesh_Maker.SetVertex(num, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, 0.0f));
    }

    public void Set_Maker(Mesh_Maker scr,int n)
    {
        num = n;
        Mesh_Maker = scr;
    }

    public void Set_Pos(Vector3 pos)
    {
        gameObject.transform.localPosition = pos;
    }
}
