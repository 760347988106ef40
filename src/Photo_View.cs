using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows one texture in a RawImage.
/// </summary>
public class Photo_View : MonoBehaviour//写真を表示する
{

    public RawImage Image;
    

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    public void Set_Texture(Texture tex)
    {
        Image.texture = tex;
    }
}
