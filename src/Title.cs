using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Title screen; a touch starts the fade to Menu once the first fade ends.
/// </summary>
public class Title : MonoBehaviour
{

    public Fade fade;

    bool STOP = true;
    bool END = false;
    private WebCamTexture PhoneCam;
    // Start is called before the first frame update
    void Start()
    {
        // Starting and stopping the camera once here opens the camera early.
        PhoneCam = new WebCamTexture();
        PhoneCam.Play();
        PhoneCam.Stop();

    }

    // Update is called once per frame
    void Update()
    {
        if (END) return;
        if (STOP)
        {
            // Input is ignored until the fade reports it has finished.
            if (!fade.GetState()) STOP = false;
            return;
        }

        if (Input.GetMouseButton(0))
        {
            fade.Fade_Start("Menu");
        }
    }

    void Set_Stop(bool f)
    {
        STOP = f;
    }

}
