using UnityEngine;

public class Change_Frame : MonoBehaviour
{
    public Capture capture;
    public GameObject obj_ON;
    public GameObject[] obj_OFF;
    public int frame_No;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Turns its own frame object on and the others off, then reports its frame number to Capture.
    /// </summary>
    public void Set_Frame(){
        obj_ON.SetActive(true);
        for(int i = 0 ; i < obj_OFF.Length; i++){
            obj_OFF[i].SetActive(false);
        }

        capture.Set_Use_Frame(frame_No);
    }
}
