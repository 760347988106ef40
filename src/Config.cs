/*
 * Holds input until the fade-in ends. GoMenu then fades to the Menu scene once. Each Add_ method
 * loads a named settings scene additively over this one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Config : MonoBehaviour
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
        if(STOP){
			// Fade's GetState goes false when the fade-in finishes, and from then on the buttons
			// respond.
			if(!fade.GetState()){
				STOP  = false;
				return;
			}
            return ;
        }
    }

    public void GoMenu()
    {
        // After the first accepted press END stays true, so a second fade is never started.
        if(STOP || END) return;

        fade.Fade_Start("Menu");
        END = true;
    }

    public void Add_User_data(){
        // Additive mode keeps this scene loaded underneath the added one.
        SceneManager.LoadScene("Config_User_Data" , LoadSceneMode.Additive);
	}
    public void Add_Subscription(){
        SceneManager.LoadScene("Config_Subscription" , LoadSceneMode.Additive);
	}
    public void Add_Help(){
        SceneManager.LoadScene("Config_Help" , LoadSceneMode.Additive);
	}
    public void Add_Ver(){
        SceneManager.LoadScene("Config_ver" , LoadSceneMode.Additive);
	}
    public void Add_Rule(){
        SceneManager.LoadScene("Config_Rule" , LoadSceneMode.Additive);
	}
    public void Add_Policy(){
        SceneManager.LoadScene("Config_Policy" , LoadSceneMode.Additive);
	}
    public void Add_Inquiry(){
        SceneManager.LoadScene("Config_Inquiry" , LoadSceneMode.Additive);
	}
}
