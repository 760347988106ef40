using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Unloads the scene named Target_name.
/// </summary>
public class Scene_Close : MonoBehaviour
{

    public string Target_name;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Close()
    {
        // The name must be a loaded scene.
        SceneManager.UnloadSceneAsync(Target_name);
    }

    
}
