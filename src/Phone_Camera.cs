/*
 * Shows the default camera on a RawImage and saves frames as JPG files under
 * Application.persistentDataPath. Update waits until the camera reports a real size, then flips
 * the view once if the feed is mirrored. It records that in REVERSE so that later texture swaps
 * can apply the flip again. The page-change methods call Capture and pause or resume the camera
 * only when Capture returns true.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.IO;
public class Phone_Camera : MonoBehaviour
{

    public Capture capture;
    public RawImage View;
    public Text text;
    public Text text_x;
    public Text text_y;

    private WebCamTexture PhoneCam;

    private bool STOP=false;
    private Texture2D tex;
    public Text deb1;
    public Text deb2;
    private Texture2D tex_buf;
    // Start is called before the first frame update

    private bool CHECKED = false;
    private string time = "";
    private bool REVERSE = false;
    void Start()
    {
        PhoneCam = new WebCamTexture();
        PhoneCam.requestedFPS = 30;
        View.texture = PhoneCam;
        PhoneCam.Play();
        STOP = false;
    }

    // Update is called once per frame
    void Update()
    {
        if(CHECKED)
        {
            return;
        }
        // The texture reports a small placeholder size until frames arrive, so the mirror check
        // waits for a width above 16, and CHECKED keeps it to one run.
        if(PhoneCam.width>16)
        {
            if(PhoneCam.videoVerticallyMirrored)
            {
                Vector3 vector = View.GetComponent<RectTransform>().localScale;
                vector.y = -1.0f;
                View.GetComponent<RectTransform>().localScale = vector;
                REVERSE = true;

            }
            CHECKED = true;
        }
    }

    /// <summary>
    /// Toggles between live and frozen: the press that pauses also saves the frozen frame, and the
    /// next press resumes.
    /// </summary>
    public void Photo_Action()
    {
        if (STOP)
        {
            PhoneCam.Play();
        }
        else
        {
            PhoneCam.Pause();

            tex = new Texture2D(PhoneCam.width, PhoneCam.height, TextureFormat.ARGB32, false);
            tex.SetPixels(PhoneCam.GetPixels());
            tex.Apply();

            byte[] bytes = tex.EncodeToJPG();

            Destroy(tex);


            // Zero-padded year, month, day, hour, minute and second, 14 digits in all; two saves
            // in the same second get the same name.
            time = DateTime.Now.Year.ToString("D4");
            time += DateTime.Now.Month.ToString("D2");
            time += DateTime.Now.Day.ToString("D2");
            time += DateTime.Now.Hour.ToString("D2");
            time += DateTime.Now.Minute.ToString("D2");
            time += DateTime.Now.Second.ToString("D2");


            File.WriteAllBytes(Application.persistentDataPath + "/" + time + ".jpg", bytes);




















        }
        STOP = !STOP;
    }


public void ToCheck()
    {
        if(capture.SetP1toP2())
        {
            PhoneCam.Pause();
        }
    }


    public void CameraRestart()
    {
        if(capture.SetP2toP1())
        {
            PhoneCam.Play();
            // The texture shown in place of the camera is destroyed before the live feed is put
            // back.
            Destroy(View.texture);
            View.texture = PhoneCam;

            if(REVERSE)
            {
                SetReverse(true);
            }

        }
    }

    public void CameraRestart_3_1()
    {
        if (capture.SetP3toP1())
        {
            PhoneCam.Play();
        }
    }

    public void SetCameraImage()
    {
        Destroy(View.texture);
        View.texture = PhoneCam;

        if (REVERSE)
        {
            SetReverse(true);
        }
    }

    /// <summary>
    /// Saves the current frame as timestamp_A.jpg and returns the path without the "_A.jpg" part,
    /// the same base name Photo_Read rebuilds from file names.
    /// </summary>
    public string Save_A()
    {
        tex = new Texture2D(PhoneCam.width, PhoneCam.height, TextureFormat.ARGB32, false);
        tex.SetPixels(PhoneCam.GetPixels());
        tex.Apply();

        byte[] bytes = tex.EncodeToJPG();

        Destroy(tex);


        time = DateTime.Now.Year.ToString("D4");
        time += DateTime.Now.Month.ToString("D2");
        time += DateTime.Now.Day.ToString("D2");
        time += DateTime.Now.Hour.ToString("D2");
        time += DateTime.Now.Minute.ToString("D2");
        time += DateTime.Now.Second.ToString("D2");


        File.WriteAllBytes(Application.persistentDataPath  + "/" + time + "_A.jpg", bytes);


        return Application.persistentDataPath + "/" + time;
    }

    /// <summary>
    /// Changes only the y scale, to -1 or 1, keeping x and z.
    /// </summary>
    public void SetReverse(bool INV)
    {
        Vector3 vector;
        if (INV)
        {
            vector = View.GetComponent<RectTransform>().localScale;
            vector.y = -1.0f;
            View.GetComponent<RectTransform>().localScale = vector;
        }
        else
        {
            vector = View.GetComponent<RectTransform>().localScale;
            vector.y = 1.0f;
            View.GetComponent<RectTransform>().localScale = vector;
        }
    }
}
