/*
 * Detects touches or left-mouse presses inside a screen rectangle and reports drag offsets,
 * per-frame drag deltas and the object under a release or click. TouchInRegion records in the
 * mouse field whether the latest hit came from a touch or from the mouse. TouchVectorInRegion,
 * TouchDeltaVectorInRegion and TouchObject branch on that field, so TouchInRegion should be called
 * before them. Each instance keeps its own drag origin in touchBeginPosition, so separate regions
 * track separate drags.
 */
using UnityEngine;
using Framework;

namespace Assets.FrameworkAssets.Classes.Android
{
    public class TouchRegion
    {
        /// <summary>
        /// Region whose y is measured down from the top of the screen; PositionInRect converts
        /// input positions to match.
        /// </summary>
        private Rect rect;
        private Vector2 touchBeginPosition;
        private Vector2 lastMousePosition;
        /// <summary>
        /// True when the last hit found by TouchInRegion came from the mouse rather than a touch;
        /// starts false.
        /// </summary>
        private bool mouse;


        public TouchRegion(Rect rect)
        {
            this.rect = rect;

            this.mouse = false;
        }


        public void SetRect(Rect rect)
        {
            this.rect = rect;
        }


        public void SetTouchBeginPosition(Vector2 position)
        {
            this.touchBeginPosition = position;
        }


        public bool TouchInRegion()
        {
            // Touches take priority: the mouse is checked only when there are no touches at all.
            if (Input.touchCount > 0)
            {
                foreach (Touch touch in Input.touches)
                {
                    if (PositionInRect(touch.position, rect))
                    {
                        this.mouse = false;

                        return true;
                    }
                }
            }
            else if (Input.GetMouseButton(0))
            {
                if (PositionInRect((Vector2)Input.mousePosition, rect))
                {
                    this.mouse = true;

                    return true;
                }
            }

            return false;
        }


        /// <summary>
        /// Assumes TouchInRegion is true.
        /// </summary>
        public Touch GetTouchInRegion()
        {
            // A default Touch is returned when no touch lies in the region. The loop does not stop
            // at a match, so with several touches in the region the last one wins.
            Touch touch = new Touch();

            if (Input.touchCount > 0)
            {
                foreach (Touch t in Input.touches)
                {
                    if (PositionInRect(t.position, rect))
                    {
                        touch = t;
                    }
                }
            }

            return touch;
        }


        /// <summary>
        /// Assumes TouchInRegion is true.
        /// </summary>
        public Vector2 TouchVectorInRegion()
        {
            Vector2 vector = new Vector2(0, 0);

            if (!mouse)
            {
                if (TouchInRegion())
                {
                    Touch touch = GetTouchInRegion();

                    // A touch that begins this frame resets the origin, so the vector is measured
                    // from where the finger went down, e.g. began at (100,200) and now at
                    // (130,180) gives (30,-20).
                    if (touch.phase == TouchPhase.Began)
                    {
                        touchBeginPosition = touch.position;
                    }

                    if (touch.position != touchBeginPosition)
                    {
                        vector = touch.position - touchBeginPosition;
                    }
                }
            }
            else
            {
                // Mouse path: the press frame sets the origin, and the offset from it is reported
                // while the button stays held; after release the result is zero.
                if (Input.GetMouseButtonDown(0))
                {
                    touchBeginPosition = Input.mousePosition.ToVector2();
                }

                if (Input.GetMouseButton(0))
                {
                    if (Input.mousePosition.ToVector2() != touchBeginPosition)
                    {
                        vector = Input.mousePosition.ToVector2() - touchBeginPosition;
                    }
                }
            }            

            return vector;
        }


        public Vector2 TouchDeltaVectorInRegion()
        {
            Vector2 vector = new Vector2(0, 0);

            if (!mouse)
            {
                if (TouchInRegion())
                {
                    // The touch path reports the per-frame deltaPosition of the touch found in the
                    // region.
                    vector = GetTouchInRegion().deltaPosition;
                }
            }
            else
            {
                // lastMousePosition is reset on press and updated every held frame, so the result
                // is movement since the previous call, e.g. (100,50) then (110,45) gives (10,-5).
                if (Input.GetMouseButtonDown(0))
                {
                    lastMousePosition = Input.mousePosition.ToVector2();
                }

                if (Input.GetMouseButton(0))
                {
                    if (Input.mousePosition.ToVector2() != lastMousePosition)
                    {
                        vector = Input.mousePosition.ToVector2() - lastMousePosition;
                    }

                    lastMousePosition = Input.mousePosition.ToVector2();
                }
            }
                    
            return vector;
        }


        public GameObject TouchObject()
        {
            if (!mouse)
            {
                if (TouchInRegion())
                {
                    Touch touch = GetTouchInRegion();
                    
                    // Touches select on release (Ended phase), while the mouse branch below
                    // selects on the press frame.
                    if (touch.phase == TouchPhase.Ended)
                    {
                        RaycastHit hit;
                        // Rays are cast from Camera.main and hit only colliders within 100 units.
                        Ray ray = Camera.main.ScreenPointToRay(touch.position);
                        
                        if (Physics.Raycast(ray, out hit, 100))
                        {
                            return hit.transform.gameObject;
                        }
                    }
                }             
            }
            else
            {
                if (Input.GetMouseButtonDown(0))
                {
                    RaycastHit hit;
                    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

                    if (Physics.Raycast(ray, out hit, 100))
                    {
                        return hit.transform.gameObject;
                    }
                }
            }

            //If no GameObject has been found, return null.
            return null;
        }


        /// <summary>
        /// Touch and mouse y run up from the bottom of the screen, so y is flipped before
        /// comparing; edges count as inside. With Screen.height 1080, a touch at y 1000 becomes 80,
        /// which lies inside a rect with y 0 and height 100.
        /// </summary>
        private static bool PositionInRect(Vector2 position, Rect rect)
        {
            if (position.x >= rect.x && position.x <= rect.x + rect.width 
                && Screen.height - position.y >= rect.y && Screen.height - position.y <= rect.y + rect.height)
            {
                return true;
            }

            return false;
        }

    }
}
