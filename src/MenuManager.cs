/*
 * Locks the menu until the scene fade-in ends. Each Go method then starts a fade to its scene, and
 * END makes the first choice final.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour
{
    public Fade fade;
    private bool STOP = true;
    private bool END = false;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(END){
            return;
        }
        if(STOP)
        {
			// When the fade-in ends, the buttons are released.
			if(!fade.GetState())
            {
				STOP  = false;
				return;
			}
            return ;
        }
    }

    public void GoPhoto()
    {
        if(STOP  || END) return;
        fade.Fade_Start("Capture");
        END = true;
    }

    public void GoData()
    {
        if(STOP  || END) return;
        fade.Fade_Start("Photo_View");
        END = true;
    }

    public void GoConfig()
    {
        if(STOP || END) return;
        fade.Fade_Start("Config");
        END = true;
    }
}
