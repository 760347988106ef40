using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Drives a full-screen black image that starts opaque, fades to clear, then hides itself.
/// Fade_Start shows it again and fades it to opaque, then loads the named scene. Scene scripts poll
/// GetState to hold input while either fade runs.
/// </summary>
public class Fade : MonoBehaviour
{
    public Image fade;
    private float alpha = 1;
	public float speed = 1;
    bool Fade_In  = true;
	bool Fade_Out  = false;
    string Next_Scene;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (Fade_In){
            if (alpha > 0){
                // speed is the fade length in seconds: speed 2 at 60 fps lowers alpha by about
                // 0.0083 per frame.
                alpha -= 1f / speed * Time.deltaTime;
                if (alpha < 0){
                    alpha = 0;

                    fade.color = new Color(0, 0, 0, alpha);
                    Fade_In = false;
                    fade.gameObject.SetActive(false);
                return;
                }
                fade.color = new Color(0, 0, 0, alpha);
            }
        }
        else if (Fade_Out){
            if (alpha < 1){
				alpha += 1f/speed * Time.deltaTime;
                // The next scene loads only after alpha passes 1, so the screen is fully black
                // first.
                if (alpha > 1){
					alpha = 1;
					Fade_Out = false;
                    SceneManager.LoadScene( Next_Scene );
                }
                fade.color = new Color(0, 0, 0, alpha);
            }
        }

    }

    public void Fade_Start(string next)
    {
        // If this is called during the fade-in, the fade-out waits for it, because Update checks
        // Fade_In first.
        Fade_Out = true;
        Next_Scene = next;
        fade.gameObject.SetActive(true);
    }
    /// <summary>
    /// Returns true while either fade runs.
    /// </summary>
    public bool GetState(){
        return Fade_In|Fade_Out;
    }
}
