/*
 * Fades a page's Images and Text labels in or out by moving one shared alpha each frame, and marks
 * which Button is selected. Set_IN activates the object and starts a fade in. Set_OUT starts a
 * fade out that ends by deactivating the object. Both fades report completion through
 * Capture.ClearActive with Page_Num.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIPage : MonoBehaviour
{
    public Capture capture;
    public GameObject[] objects;
    public Text[] texts;
    public Image[] Buttons;
    /// <summary>
    /// The Image of each entry in objects, in the same order; each object must carry an Image.
    /// </summary>
    List<Image> images = new List<Image>();



    /// <summary>
    /// Seconds for a full fade: alpha changes by deltaTime/speed per frame, so with speed 0.5 a
    /// fade from 0 to 1 takes half a second.
    /// </summary>
    public float speed = 1f;
    public float alpha = 1f;




    public bool IN;
    public bool OUT;

    public int Page_Num;

    // Start is called before the first frame update
    void Start()
    {
        for(int a=0;a<objects.Length;a++)
        {
            images.Add(objects[a].GetComponent<Image>());
        }


    }

    // Update is called once per frame
    void Update()
    {
        // IN is checked first, so when both flags are set the fade out waits until the fade in
        // ends.
        if (IN)
        {

            // Set_IN does not reset alpha, so fading in starts from wherever alpha is now; at 1 it ends
            // on the next frame.
            if (alpha <= 1f)
            {
                alpha += (1 / speed) * Time.deltaTime;
                if (alpha >= 1f)
                {
                    // Alpha is clamped and written once more so the page ends fully opaque before
                    // IN clears and Capture is told.
                    alpha = 1f;
                    for (int a = 0; a < objects.Length; a++)
                    {
                        Color color = images[a].color;
                        color.a = alpha;
                        images[a].color = color;
                    }
                    for (int a = 0; a < texts.Length; a++)
                    {
                        // Labels are forced to dark gray at this alpha, replacing any other text
                        // color.
                        texts[a].color = new Color(0.2f, 0.2f, 0.2f, alpha);

                    }

                    IN = false;
                    capture.ClearActive(Page_Num);
                }
                else
                {
                    for (int a = 0; a < objects.Length; a++)
                    {
                        Color color = images[a].color;
                        color.a = alpha;
                        images[a].color = color;
                    }
                    for (int a = 0; a < texts.Length; a++)
                    {
                        texts[a].color = new Color(0.2f, 0.2f, 0.2f, alpha);

                    }
                }
            }

        }
        else
        {
            if (OUT)
            {
                // Set_OUT does not reset alpha either; from 1 with speed 1 the fade out takes one
                // second.
                if (alpha >= 0f)
                {
                    alpha -= (1 / speed) * Time.deltaTime;
                    if (alpha <= 0f)
                    {
                        alpha = 0f;
                        for (int a = 0; a < objects.Length; a++)
                        {
                            Color color = images[a].color;
                            color.a = alpha;
                            images[a].color = color;
                        }
                        for (int a = 0; a < texts.Length; a++)
                        {
                            texts[a].color = new Color(0.2f, 0.2f, 0.2f, alpha);

                        }

                        OUT = false;
                        // Deactivating the object stops Update until Set_IN turns it on again.
                        gameObject.SetActive(false);
                        capture.ClearActive(Page_Num);
                    }
                    else
                    {
                        for (int a = 0; a < objects.Length; a++)
                        {
                            Color color = images[a].color;
                            color.a = alpha;
                            images[a].color = color;
                        }
                        for (int a = 0; a < texts.Length; a++)
                        {
                            texts[a].color = new Color(0.2f, 0.2f, 0.2f, alpha);

                        }
                    }
                }
            }
        }
    }

    public void Set_IN()
    {
        gameObject.SetActive(true);


        IN = true;

        

    }

    /// <summary>
    /// Always returns true.
    /// </summary>
    public bool Set_OUT()
    {
        OUT = true;
        return true;

    }

    /// <summary>
    /// Button num turns white and every other button half gray; num must be a valid index into
    /// Buttons.
    /// </summary>
    public void SetButtonColor(int num)
    {
        Buttons[num].color = new Color(1, 1, 1, 1);
        for(int a=0;a<Buttons.Length;a++)
        {
            if (a != num) Buttons[a].color = new Color(0.5f, 0.5f, 0.5f, 1);
        }
    }



}
