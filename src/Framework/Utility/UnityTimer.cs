/*
 * Count-up timer driven by frames: Advance adds Unity's smoothed frame time and latches complete
 * once the count reaches end. It stays complete until Reset or SetComplete clears it.
 */
using UnityEngine;

namespace Framework.Utility
{
    [System.Serializable]
    public class UnityTimer
    {
        /// <summary>
        /// Public, serialized text of current/end, rebuilt on each Advance.
        /// </summary>
        public string time;
        float end;
        float current;
        bool complete;

        public UnityTimer(float end) : this(end, false)
        {
        }

        public UnityTimer(float end, bool startComplete)
        {
            this.end = end;

            // Starting complete sets current to end, so a new timer reads as already expired.
            if (startComplete)
            {
                complete = true;
                current = end;
            }
            else
            {
                complete = false;
                current = 0;
            }
        }

        public void SetEnd(float end)
        {
            // Changing end does not update complete until the next Advance.
            this.end = end;
        }

        public void SetComplete(bool complete)
        {
            this.complete = complete;
        }

        public void Advance()
        {
            current += Time.smoothDeltaTime;
            time = (current + "/" + end);

            if (current >= end)
            {
                complete = true;
            }
        }

        public bool IsComplete()
        {
            return complete;
        }

        public float GetCurrent()
        {
            return current;
        }

        public float GetEnd()
        {
            return end;
        }

        public void Reset()
        {
            complete = false;
            current = (0);
        }
    }
}
