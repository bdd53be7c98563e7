/*
 * Static helpers that test whether a touch or a held left mouse button lies in a screen rectangle,
 * and that measure how far a drag has moved from its start. Touches are checked first, and the
 * mouse is used only when there are no touches. A single static touchBeginPosition is shared by
 * every caller and by both TouchVectorFromStart overloads, so only one drag origin is tracked at a
 * time.
 */
using UnityEngine;

namespace Framework.Android
{
    public class AndroidTouch
    {
        private static Vector2 touchBeginPosition;


        public AndroidTouch()
        {
        }


        public static bool IsTouchInRect(Rect rect)
        {
            if (Input.touchCount > 0)
            {
                foreach (Touch touch in Input.touches)
                {
                    if (PositionInRect(touch.position, rect))
                    {
                        return true;
                    }
                }
            }
            else if (Input.GetMouseButton(0))
            {
                if (PositionInRect((Vector2)Input.mousePosition, rect))
                {
                    return true;
                }
            }

            return false;
        }


        /// <summary>
        /// Returns the first touch in the rect, a default Touch when only the mouse is in it, or
        /// null when neither is. Callers can tell the mouse case apart only by touchCount being
        /// zero.
        /// </summary>
        public static Touch? GetTouchInRect(Rect rect)
        {
            if (Input.touchCount > 0)
            {
                foreach (Touch touch in Input.touches)
                {
                    if (PositionInRect(touch.position, rect))
                    {
                        return touch;
                    }
                }
            }
            else if (Input.GetMouseButton(0))
            {
                if (PositionInRect((Vector2)Input.mousePosition, rect))
                {
                    return new Touch();
                }
            }

            return null;
        }


        /// <summary>
        /// Uses the same y flip as TouchRegion: the rect's y runs down from the screen top, while
        /// input y runs up from the bottom. Edges are inclusive.
        /// </summary>
        private static bool PositionInRect(Vector2 position, Rect rect)
        {
            if (position.x >= rect.x && position.x  <= rect.x + rect.width 
                && Screen.height - position.y >= rect.y && Screen.height - position.y <= rect.y + rect.height)
            {
                return true;
            }

            return false;
        }


        public static Vector2 TouchVectorFromStart()
        {
            Vector2 vector = new Vector2(0, 0);

            // Uses touch 0 wherever it is, with no rect test; the origin resets when that touch
            // begins.
            if (Input.touchCount > 0)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    touchBeginPosition = Input.GetTouch(0).position;
                }

                if (Input.GetTouch(0).position != touchBeginPosition)
                {
                    vector = Input.GetTouch(0).position - touchBeginPosition;
                }
            }
            else
            {
                // Without touches, the press frame sets the origin and the offset is reported
                // while the button is held; otherwise the result is zero.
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


        /// <summary>
        /// Works like the overload above but follows the given touch, e.g. one returned by
        /// GetTouchInRect. A null touch yields zero while touches exist.
        /// </summary>
        public static Vector2 TouchVectorFromStart(Touch? touch)
        {
            Vector2 vector = new Vector2(0, 0);

            if (Input.touchCount > 0)
            {
                if (touch.HasValue && touch.Value.phase == TouchPhase.Began)
                {
                    touchBeginPosition = touch.Value.position;
                }

                if (touch.HasValue && touch.Value.position != touchBeginPosition)
                {
                    vector = touch.Value.position - touchBeginPosition;
                }
            }
            else
            {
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
    }
}
