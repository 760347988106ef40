using UnityEngine;

public class Active : MonoBehaviour
{
    bool My_Active = true;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Flips a local flag instead of reading activeSelf, so it assumes the object starts active.
    /// </summary>
    public void Chenge_Active(){
		My_Active = !My_Active;
        gameObject.SetActive(My_Active);
    }
}
