using UnityEngine;
using UnityEngine.EventSystems;

public class Drug_2D : MonoBehaviour , IBeginDragHandler, IDragHandler
{
    public Vector2 startPos;
    public Vector2 mouseStartPos;

    /// <summary>
    /// Records the start points so each drag frame moves by the total pointer offset, without
    /// adding up rounding drift.
    /// </summary>
    public void OnBeginDrag(PointerEventData eventData){
        startPos = transform.position;
        mouseStartPos = eventData.position;
    }

    public void OnDrag(PointerEventData eventData){
        transform.position = startPos + (eventData.position - mouseStartPos);
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }


}
