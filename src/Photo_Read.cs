/*
 * Shows each saved *_A.jpg in the persistent data folder as a block on the canvas, and deletes
 * files whose block rejects them. Each kept block sits 720 units below the one before, starting at
 * y=590 (590, then -130, then -850). The number kept goes to Input_Check.SetLimit.
 */
using UnityEngine;
using System.IO;
using UnityEngine.UI;

public class Photo_Read : MonoBehaviour
{
    public Text text;
    public GameObject Block;
    public GameObject canvas;
    public GameObject Image_Base;
    public ViewManager viewManager;
    public Input_Check Input_Check;

    private Vector2 Base_pos;

    private float pos_y = 590f;


    [System.Obsolete]
    void Start()
    {
        string[] fileEntries = Directory.GetFiles(Application.persistentDataPath, "*_A.jpg");
        int count = fileEntries.Length;
        for (int a = 0; a < fileEntries.Length; a++)
        {
            
            string name = fileEntries[a].Remove(fileEntries[a].Length - "_A.jpg".Length);

            GameObject obj = Instantiate(Block, new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0));
            obj.transform.parent = canvas.transform;
            Vector3 vector3 = new Vector3(-20, pos_y, 0.0f);
            obj.GetComponent<RectTransform>().localPosition = vector3;
            obj.GetComponent<RectTransform>().localScale = new Vector3(0.85f, 0.85f, 0.85f);


            // A rejected entry has its file deleted and leaves pos_y unchanged, so the next block
            // takes its slot.
            if (!obj.GetComponent<View_Block>().Set_filename(name))
            {
                File.Delete(name+"_A.jpg");
                Destroy(obj);
                count--;
            }
            else
            {
                obj.GetComponent<View_Block>().SetImage_Base(Image_Base);
                obj.GetComponent<View_Block>().SetManager(viewManager);

                pos_y -= 720f;
            }
            
            

        }
        Input_Check.SetLimit(count);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
