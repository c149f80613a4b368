using Microsoft.Xna.Framework;
namespace RenleNex_2_The_Rise_Of_The {

    /// <summary>
    /// One movement target for a platform: where to go, what rotation to reach, how fast, and how
    /// long to wait first.
    /// </summary>
    public class MovingPlatformList
    {
        /// <summary>The Vircter2 point for the destanation of the platform</summary>
        public Vector2 _End_Pos;
        public float _End_Rot;
        public float _Speed;
        /// <summary>The amount of time in (milileconds) to wait before moving to destanation</summary>
        public float _WaitTime;
    }
}
