/*
 * Each frame fits the target camera's viewport to the aspect set in the inspector, narrowing it or
 * shortening it to match the screen; Apply runs the same calculation on demand.
 */
using UnityEngine;

public class Aspect_Keeper : MonoBehaviour
{
    [SerializeField]
    private Camera targetCamera;
    [SerializeField]
    private Vector2 aspect;
    [SerializeField]
    private float Y;
    [SerializeField]
    private float H = 1;
    
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        var dstAspect = (float)Screen.width / Screen.height;
        // r is the wanted aspect over the screen aspect: for aspect 9:16 on a 1080x1920 screen r
        // is 1, so the else branch keeps height H and y at Y.
        var r = aspect.x / aspect.y / dstAspect;

        var rect = new Rect(0, Y, 1f, H);

        // r below 1 means the screen is wider than wanted, so the viewport narrows and is centred
        // horizontally.
        if (r < 1)
        {
            rect.width = r;
            rect.x = .5f - rect.width * .5f;
        }
        else
        {
            rect.height = H / r;
            rect.y = 0.5f - (0.5f - Y) / r;
        }

        targetCamera.rect = rect;
    }

    public void Apply()
    {
        var dstAspect = (float)Screen.width / Screen.height;
        var r = aspect.x / aspect.y / dstAspect;

        var rect = new Rect(0, Y, 1f, H);

        if (r < 1)
        {
            rect.width = r;
            rect.x = .5f - rect.width * .5f;
        }
        else
        {
            rect.height = H / r;
            rect.y = 0.5f - (0.5f - Y) / r;
        }

        targetCamera.rect = rect;
    }
}
