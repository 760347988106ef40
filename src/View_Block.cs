/*
 * Shows one before/after photo pair and its timestamp. Clicking it opens the enlarged image
 * through ViewManager.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;
public class View_Block : MonoBehaviour
{
    private string filename ;
    public Text Date;

    public Photo_View Befor;
    public Photo_View After;
    GameObject Image_Base;
    ViewManager viewManager;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }



    /// <summary>
    /// name is a path without suffix. Only the _B file is checked for existence. Each load spins
    /// until the request is done, blocking the caller.
    /// </summary>
    public bool Set_filename(string name)
    {
      filename = name;

      if(!System.IO.File.Exists(filename + "_B.jpg"))
      {
          return false;
      }


      WWW www = new WWW("file://" + filename +"_A.jpg");
   while (true)
   {
       if (www.isDone) break;
       //ロード中の処理
   }
      Texture tex = www.texture;
      Befor.Set_Texture(tex);

      www = new WWW("file://" + filename +"_B.jpg");
   while (true)
   {
       if (www.isDone) break;
       //ロード中の処理
   }
      tex = www.texture;
      After.Set_Texture(tex);

      // The first 12 characters of the file name are read as year (4), month, day, hour and minute
      // (2 each). A shorter name makes Substring throw.
      string name_ = Path.GetFileName(filename);

      string Year = name_.Substring(0, 4);
      string Month = name_.Substring(4, 2);
      string Day = name_.Substring(6, 2);
      string Hour = name_.Substring(8, 2);
      string Minute = name_.Substring(10, 2);

      Date.text = "Date:" + Year + "/" + Month + "/" + Day + " " + Hour + ":" + Minute;

return true;
    }


    public void SetImage_Base(GameObject obj)
    {
      Image_Base = obj;
    }


    public void SetManager(ViewManager scr)
    {
      viewManager = scr;
    }


    /// <summary>
    /// SetImage_Base and SetManager must be called before this.
    /// </summary>
    public void PickOpen()
    {

      Image_Base.GetComponent<Pick_Image>().SetImage( this.filename);
      viewManager.PickOpen();
    }
}
