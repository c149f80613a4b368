using FarseerGames.FarseerPhysics.Mathematics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace RenleNex_2_The_Rise_Of_The
{
    /// <summary>
    /// A gravity field in level space. Its area is always kept in rect, whether it is a rectangle
    /// or a circle.
    /// </summary>
    public class GravityFieldClass
    {
        public float Strength;
        public bool RotateCam;
        public float TimeOfFlip;
        public Rectangle rect;// the field area
        public Vector2 gravity;//force
        public bool on;//is it on/off
        public bool RectField=true;// Whether the field is a square or a circle
        public bool Visible = true;// is visible on the map
        public bool Selected=false;// if selected in editor

        /// <summary>
        /// For circular fields the position is rect's top-left corner, not the centre of the
        /// rectangle.
        /// </summary>
        public Vector2 CirPos //circle perfered postion vector
        {
             get { return new Vector2(rect.X, rect.Y); }
        }

        /// <summary>
        ///  Gravity field for use in editor and game
        /// </summary>
        /// <param name="inrec">The field area</param>
        /// <param name="ingrav">The force to exert within the fild</param>
        /// <param name="inon">Whether field is on (still exerts)</param>
        public GravityFieldClass(Rectangle inrec, Vector2 ingrav, bool inon)
        {
            rect = inrec;
            gravity = ingrav;
            on = inon;
        }
    }
}
