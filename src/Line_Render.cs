using UnityEngine;

public class Line_Render : MonoBehaviour
{
    public GameObject beam;
    private GameObject Line;

    private LineRenderer LineRenderer;

    public GameObject[] bit;
    // Start is called before the first frame update
    void Start()
    {
        // A single line is drawn once through the bit positions at start. It does not follow them
        // when they move later.
        Line = Instantiate(beam, new Vector3(0,0,0), Quaternion.identity);
        LineRenderer = Line.GetComponent<LineRenderer>();

        LineRenderer.positionCount = bit.Length;

        for(int i = 0 ; i < bit.Length ; i++){
            LineRenderer.SetPosition(i, bit[i].transform.position);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
