/*
 * While the mouse drags this object's collider, the object follows the pointer in world space. It
 * moves only horizontally by default and only vertically after SetModeS.
 */
using UnityEngine;
using UnityEngine.UI;
public class Drug_Move : MonoBehaviour
{
    private bool Mode_H = true; 
    private bool Mode_S = false;
    void OnMouseDrag()
    {
        // 選択物の現在位置を画面座標に変換
        Vector3 objectWindowPos = Camera.main.WorldToScreenPoint(this.transform.position);

        // マウスのスクリーン座標をxとyに代入し、ワールド座標に変換
        Vector3 mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, objectWindowPos.z);
        // The object's own screen depth is reused, so the pointer maps onto the plane the object
        // sits in.
        Vector3 objectWorldPos = Camera.main.ScreenToWorldPoint(mousePos);
        
        if (Mode_H)
        {
            objectWorldPos.y = this.transform.position.y;
        }

        if (Mode_S)
        {
            objectWorldPos.x = this.transform.position.x;
        }

        // z is restored so dragging never changes depth.
        objectWorldPos.z = this.transform.position.z;
        //オブジェクトの座標に代入
        transform.position = objectWorldPos;
    }

    public void SetModeS() { 
        Mode_S = true;
        Mode_H = false;
    }

}
