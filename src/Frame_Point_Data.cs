/*
 * Stores preset positions for eight frame handles per frame layout. SetFrame copies one layout
 * into the current points and the handle RectTransforms and recolours UIPage's buttons. GetPoints
 * reads a current point back.
 */
using UnityEngine;

public class Frame_Point_Data : MonoBehaviour
{
    /// <summary>
    /// The row is the frame number and the column is the handle; Start fills rows 0 and 1.
    /// </summary>
    public Vector3[,] Points_B = new Vector3[6,8];
    private Vector3[] point = new Vector3[8];
    public UIPage UIPage;
    public RectTransform[] rectTransforms;
    // Start is called before the first frame update
    void Start()
    {
        Points_B[0,0] = new Vector3(416f,-147f,0);
        Points_B[0,1] = new Vector3(356f,-182f,0);
        Points_B[0,2] = new Vector3(351f,-238f,0);
        Points_B[0,3] = new Vector3(304f,-253f,0);
        Points_B[0,4] = new Vector3(325f,-286f,0);
        Points_B[0,5] = new Vector3(300f,-300f,0);
        Points_B[0,6] = new Vector3(277.6f,-329f,0);
        Points_B[0,7] = new Vector3(243f,-408f,0);

        Points_B[1,0] = new Vector3(359f,-147f,0);
        Points_B[1,1] = new Vector3(324f,-182,0);
        Points_B[1,2] = new Vector3(351f,-276,0);
        Points_B[1,3] = new Vector3(304f,-279,0);
        Points_B[1,4] = new Vector3(325f,-309,0);
        Points_B[1,5] = new Vector3(300f,-330f,0);
        Points_B[1,6] = new Vector3(271f,-365f,0);
        Points_B[1,7] = new Vector3(279f,-433f,0);

        // Layout 0 is the starting selection.
        for(int i = 0 ; i < 8 ; i++){
            point[i] = Points_B[0,i];
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public Vector3 GetPoints(int i){
        return point[i];
    }

    /// <summary>
    /// n is a row of Points_B from 0 to 5, and rectTransforms needs eight entries.
    /// </summary>
    public void SetFrame(int n){
        for(int i = 0 ; i < 8 ; i++){
            point[i] = Points_B[n,i];
            rectTransforms[i].transform.localPosition = Points_B[n,i];
        }
        UIPage.SetButtonColor(n);
    }
}
