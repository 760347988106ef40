using UnityEngine;

public class Use_Frame_Data : MonoBehaviour
{
  public RectTransform[] rectTransforms;

  public Frame_Point_Data Frame_Point_Data;

    // Start is called before the first frame update
    void Start()
    {

    }



    // Update is called once per frame
    void Update()
    {

    }

    public void Set_Data()
    {
      // Expects at least 8 RectTransforms, one per stored point index 0 to 7.
      for (int i = 0; i < 8; i++)
      {
        rectTransforms[i].localPosition = Frame_Point_Data.GetPoints(i);

      }
    }
}
