/*
 * Opens a web page in a web view whose margins are worked out for a 1080 by 1920 layout centred on
 * the screen.
 */
using UnityEngine;

public class WebView : MonoBehaviour
{
	public WebViewObject webViewObject;
	public string url;
    // Start is called before the first frame update
    void Start()
    {

Vector2 obj_size = new Vector2(1080.0f,1920.0f);

                        float scr_x = Screen.width;
                        float scr_y = Screen.height;

                        //left
                        int left_offset =200;
                        // Half of the extra screen width plus a fixed offset. On a 1080 by 1920
                        // screen this gives left 200, up 100 and bottom 500.
                        int left = left_offset + (int)((scr_x - obj_size.x)/2.0f);


												//up
												int up_offset =100;
                        int up = up_offset + (int)((scr_y - obj_size.y)/2.0f);

												//bottom
                        int bottom_offset =500;
                        int bottom = bottom_offset + (int)((scr_y - obj_size.y)/2.0f);


			  webViewObject.Init(null, null, null, null, null, null, false, true, "", 0, true, 0, true, false);
				// The left value is used for the right margin too, so the page stays horizontally
				// centred.
				webViewObject.SetMargins(left, up, left, bottom, false);
				webViewObject.LoadURL(url);
				webViewObject.SetVisibility(true);



    }

    // Update is called once per frame
    void Update()
    {

    }
}
