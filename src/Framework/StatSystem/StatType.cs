/*
 * Hands out stat identifiers from a counter inside the static constructor, so each Id gets the
 * next integer in allocation order starting at zero. Declaration order does not matter: WalkSpeed
 * is 0, RunSpeed 1, JumpHeight 2, MaxJumpCount 3 and Example 4, and UseSpeed is 5 even though it
 * is declared first.
 */
using UnityEngine;

namespace Framework.StatSystem
{
    public static class StatType
    {
        public struct Id
        {
            private int value;

            internal Id(int value)
            {
                this.value = value;
            }

            public override string ToString()
            {
                // Gives the bare number, for example "3" for MaxJumpCount.
                return string.Empty + value;
            }
        }

        /// <summary>
        /// The field initializer runs before the static constructor body, so counting starts at
        /// zero.
        /// </summary>
        private static int id = 0;

        static StatType()
        {
            //Walk
            WalkSpeed = Allocate();
            //Run
            RunSpeed = Allocate();
            //Jump
            JumpHeight = Allocate();
            MaxJumpCount = Allocate();
            Example = Allocate();
            UseSpeed = Allocate();
        }

        private static Id Allocate()
        {
            return new Id(id++);
        }

        public static readonly Id UseSpeed;
        //Walk
        public static readonly Id WalkSpeed;
        //Run
        public static readonly Id RunSpeed;
        //Jump
        public static readonly Id JumpHeight;
        public static readonly Id MaxJumpCount;
        public static readonly Id Example;
    }
}
