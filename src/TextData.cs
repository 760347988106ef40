using UnityEngine;

/// <summary>
/// Holds titles and messages by index; n must be within range.
/// </summary>
public class TextData : MonoBehaviour
{
    public string[] top;
    public string[] mes;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public string GetTop(int n)
    {
        return top[n];
    }

    public string Getmes(int n)
    {
        return mes[n];
    }
}
