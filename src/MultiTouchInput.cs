/*
 * While time is not paused, each frame checks whether any touch that began this frame lands inside
 * this object's 2D collider, and stores the result for GetIsTouched. DisableTouchable stops the
 * checks and clears the flag.
 */
using UnityEngine;

public class MultiTouchInput : MonoBehaviour
{
    bool isTouched = false;

    void Update ()
    {
        // With a timeScale of 0 the check is skipped, so isTouched keeps its last value while
        // paused.
        if(Time.timeScale == 0)
        {
            return;
        }

        MultiTouchIntput();
	}

    void ClickIntput()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Vector2 rayPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

            if (collider2D.OverlapPoint(rayPos))
            {
                isTouched = true;
                return;
            }
        }
        isTouched = false;
    }

    void MultiTouchIntput()
    {

        if (Input.touchCount > 0)
        {
            // Stops at the first touch that began inside the collider; touches in other phases
            // never count.
            for (int i = 0; i < Input.touchCount; ++i)
            {
                if (Input.touches[i].phase == TouchPhase.Began)
                {
                    Vector2 rayPos = Camera.main.ScreenToWorldPoint(Input.touches[i].position);

                    if (collider2D.OverlapPoint(rayPos))
                    {
                        isTouched = true;
                        return;
                    }
                }
            }
        }

        isTouched = false;
    }

    public bool GetIsTouched()
    {
        return isTouched;
    }
    public void DisableTouchable()
    {
        enabled = false;
        isTouched = false;
    }
}
