/*
 * Controls a photo viewer screen. Input is ignored until the opening fade ends. GoMenu starts a
 * fade to the menu once and then locks the screen. PickOpen and PickClose swap between the
 * scrolling photo list and a single enlarged image, and they turn vertical input off or back on to
 * match.
 */
using UnityEngine;

public class ViewManager : MonoBehaviour
{
  public Fade fade ;

  public GameObject Image_Base;
  public GameObject Photo_Base;
  public GameObject CloseBuuton;
  public GameObject Guide_Buck_View;
  public GameObject Guide_text_View;
  public GameObject scrool;

  public Input_Check Input_Check;






   /// <summary>
   /// STOP blocks GoMenu while the fade is still running; END stays set after GoMenu, so Update and
   /// further calls do nothing.
   /// </summary>
   bool STOP = true;
   bool END = false;


    // Update is called once per frame
    void Update()
    {
        if( END)
        {
          return;
        }

        if( STOP)
        {

        // STOP is cleared once the fade is no longer running.
        if(!fade.GetState())
        {
          STOP =false;
        }
        return ;
        }



    }

    // Start is called before the first frame update
    void Start()
    {

    }


    public void GoMenu()
    {
       if( STOP || END) return;

       fade.Fade_Start("Menu");
       // Setting END here ensures a second press cannot start another fade.
       END = true;
    }



    public void PickOpen()
    {
      Photo_Base.SetActive(false);
       Image_Base.SetActive(true);
       CloseBuuton.SetActive(true);
       Guide_Buck_View.SetActive(true);
       Guide_text_View.SetActive(true);
       scrool.SetActive(false);

       Input_Check.SetVertical(false);
    }

    public void PickClose()
    {
      Photo_Base.SetActive(true);
       Image_Base.SetActive(false);
       CloseBuuton.SetActive(false);
       Guide_Buck_View.SetActive(false);
       Guide_text_View.SetActive(false);
       scrool.SetActive(true);
       Input_Check.SetVertical(true);
    }


}
