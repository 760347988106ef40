using UnityEngine;
using UnityEngine.UI;
public class CHECK_SCREEN : MonoBehaviour
{
    public Text text;
    // Start is called before the first frame update
    void Start()
    {
		// Shows the screen size in pixels, for checking the layout on a device.
		text.text = "w:"+Screen.width.ToString()+"h:"+Screen.height.ToString();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
