using UnityEngine;

public class Pick_Image : MonoBehaviour
{
    public Photo_View Befor;
    public Photo_View After;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Loads the before ("_A") and after ("_B") images for name; each busy-waits on the main thread
    /// until loaded.
    /// </summary>
    public void SetImage(string name)
    {
        WWW www = new WWW("file://"+name+"_A.jpg");
        while(true)
        {
            if (www.isDone) break;
        }
        Texture tex = www.texture;
        Befor.Set_Texture(tex);

        www = new WWW("file://" + name + "_B.jpg");
        while (true)
        {
            if (www.isDone) break;
        }
        tex = www.texture;
        After.Set_Texture(tex);
    }
}
