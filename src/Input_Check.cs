/*
 * Each frame turns View_Swipe's swipe state into two eased scroll positions. The vertical one
 * moves Photo_Base within 0 to Limit and is mirrored on the scrollbar. The horizontal one moves
 * Image_Base within -1200 to 0. While a vertical swipe runs, its distance is added to the offset
 * left by earlier swipes. On release the distance is queued, and it joins the offset once the
 * swipe state changes. SetLimit sizes the vertical range from an item count.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Input_Check : MonoBehaviour
{
    public RectTransform Photo_Base;
    public RectTransform Image_Base;
    public View_Swipe view_Swipe;
    public Scrollbar bar;
    public bool VERTICAL = true;
    private float Limit;
    /// <summary>
    /// Target values are where the view should be, and Now values ease toward them.
    /// </summary>
    float Target_Move_V;
    float Now_Move_V;
    float offset_V;
    float reserve_offset_V;
    bool reserve_V;

    float Target_Move_H;
    float Now_Move_H;
    float offset_H;
    float reserve_offset_H;
    bool reserve_H;

    Touch touch;

    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (VERTICAL){
            if(view_Swipe.GetNowSwipe() == View_Swipe.SwipeDirection.DOWN || view_Swipe.GetNowSwipe() == View_Swipe.SwipeDirection.UP)
            {
                
                // The swipe distance counts from where the last swipe left off, held in offset_V.
                Target_Move_V = view_Swipe.GetSwipeRangeVec().y + offset_V;
                
            }
            else{
                if(reserve_V)
                {
                    // The queued release distance is added only once the swipe is no longer
                    // vertical, so it is not counted twice.
                    offset_V += reserve_offset_V;
                    reserve_V = false;
                }
            }
            
            // Clamping also moves the offset to the edge, so the next swipe starts from there.
            if(Target_Move_V < 0){
                Target_Move_V = 0;
                offset_V = 0;
            }

            if(Target_Move_V > Limit){
                Target_Move_V = Limit;
                offset_V = Limit;
            }


            // The editor reads a mouse release; a device reads the end of the first touch.
            if (Application.isEditor)
            {
                if (Input.GetMouseButtonUp(0))
                {
                    reserve_offset_V = view_Swipe.GetSwipeRangeVec().y ;
                    reserve_V = true;
                }
                
            }
            else
            {
                if (Input.touchCount > 0)
                {
                    touch = Input.touches[0];
                    if (touch.phase == TouchPhase.Ended)
                    {
                        reserve_offset_V = view_Swipe.GetSwipeRangeVec().y;
                        reserve_V = true;
                    }
                }
            }
        }

        

        if (view_Swipe.GetNowSwipe() == View_Swipe.SwipeDirection.LEFT || view_Swipe.GetNowSwipe() == View_Swipe.SwipeDirection.RIGHT)
        {
            float vec = view_Swipe.GetSwipeRangeVec().x;
            Target_Move_H = vec + offset_H;
            // A horizontal swipe past -400 snaps to -1200 and one past 400 snaps to 0, and each
            // snap also sets the offset.
            if (vec < -400f)
            {
                Target_Move_H = -1200;
                offset_H = -1200;
            }
            if (vec > 400f)
            {
                Target_Move_H = 0;
                offset_H = 0;
            }

            if (Target_Move_H > 0)
            {
                Target_Move_H = 0;
            }

            if (Target_Move_H < -1200)
            {
                Target_Move_H = -1200;
            }
        }
        else
        {
            if (reserve_H)
            {
                reserve_H = false;
            }
        }

        if (Application.isEditor)
        {
            if (Input.GetMouseButtonUp(0))
            {

            }

        }
        else
        {
            if (Input.touchCount > 0)
            {
                touch = Input.touches[0];
                if (touch.phase == TouchPhase.Ended)
                {

                }
            }
        }
        // In vertical mode the horizontal position is held at 0.
        if (VERTICAL) Target_Move_H = 0;

        
        if (Now_Move_V != Target_Move_V)
        {
            // Each frame closes 10% of the remaining gap: moving from 0 toward 720 steps 72, then
            // 64.8.
            float sa = Target_Move_V - Now_Move_V;
            Now_Move_V += sa * 0.1f;
            Photo_Base.localPosition = new Vector3(0, Now_Move_V, 0);

            bar.value = Now_Move_V / Limit;
        }

        if(Now_Move_H != Target_Move_H)
        {
            float sa = Target_Move_H - Now_Move_H;
            Now_Move_H += sa * 0.1f;
            if (VERTICAL) Now_Move_H = 0;
            Image_Base.localPosition = new Vector3(Now_Move_H, 20, 0);
        }
    }

    public void SetVertical(bool f)
    {
        VERTICAL = f;
    }

    public void SetLimit(int num)
    {
        // With two or fewer items there is no scroll range and the bar is hidden.
        if (num <= 2)
        {
            Limit = 0;
            bar.gameObject.SetActive(false);
            return;
        }

        // Three items give 250 and five give 1690, with a bar size of 0.25.
        Limit = 720 * (num - 3) + 250;
        bar.size = 1f / (num - 1);

    }

    public void LimitCut()
    {
        // Each cut removes one item's height of 720, down to no scroll range at all.
        if (Limit > 0) Limit = Mathf.Max(Limit - 720, 0);
    }
}
