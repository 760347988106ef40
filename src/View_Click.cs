using UnityEngine;
using UnityEngine.EventSystems;

public class View_Click : MonoBehaviour ,IPointerClickHandler
{
public View_Block View_Block;


    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


   /// <summary>
   /// Fires only if this object receives raycasts from an EventSystem.
   /// </summary>
   public void OnPointerClick(PointerEventData pointerData)
   {
    View_Block.PickOpen();
   }
}
