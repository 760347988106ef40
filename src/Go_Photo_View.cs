using UnityEngine;
using UnityEngine.SceneManagement;

public class Go_Photo_View : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Next()
    {
        // Loads at once, with no fade.
        SceneManager.LoadScene("Photo_View");
    }
}
