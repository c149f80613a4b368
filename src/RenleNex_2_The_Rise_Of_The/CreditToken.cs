#region Using Statements
using System;
using System.Linq;


using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Input.Touch;

using MonoGame.Framework;
#endregion


//This is the file that handles the credits tokens in the game. The credits tokens are kust 
//the gold counters which can be seen in the game. These handle the collection of and the saving of
//credits
namespace RenleNex_2_The_Rise_Of_The
{
    /// <summary>
    /// Credit Token is one gold credit in the game. E.g. the little one and the big 500 one
    /// </summary>
    public class CreditToken
    {
        /// <summary>
        /// Only 1, 2, 5, 125, 250 and 500 are given sprite rows. Any other value falls back to row
        /// 0.
        /// </summary>
        public int Value;
        public bool Collected;
        /// <summary>
        /// The row index in the sprite sheet: 0 for 1, up to 5 for 500.
        /// </summary>
        public float Ypos;//the y position top along in the sprite sheet for this creditt token
        public Vector2 Pos;
        private Vector2 LastPos;
        public bool Selected;

        /// <summary>
        /// this just makes the next version of this credit for the level editor
        /// </summary>
        public void Next()
        {
            
            int ypos = 0;
          // Cycles 1→2→5→125→250→500→1. Any value outside this cycle leaves Value unchanged and
          // sets the row to 0.
          switch (Value)
            {
                case 1:
              Value=2;
              ypos = 1;
              break;
                 case 2:
               Value = 5;
              ypos = 2;
              break;
                 case 5:
               Value = 125;
              ypos = 3;
              break;
                 case 125:
               Value = 250;
              ypos = 4;
              break;
                 case 250:
               Value = 500;
              ypos = 5;
              break;
                 case 500:
               Value = 1;
              ypos = 0;
              break;
            }
            Ypos = ypos;


        }
        /// <summary>
        /// constuctor
        /// </summary>
        /// <param name="value">this is the value of 1,2,5,125,250,500</param>
        /// <param name="pos">the postion</param>
        public CreditToken(int value, Vector2 pos)
        {
            Pos = pos;
            LastPos = pos;
            Value = value;
            Collected = false;
            int ypos = 0;
            switch (value)
            {
                case 2:
                    ypos = 1;
                    break;
                case 5:
                    ypos = 2;
                    break;
                case 125:
                    ypos = 3;
                    break;
                case 250:
                    ypos = 4;
                    break;
                case 500:
                    ypos = 5;
                    break;
            }
            Ypos = ypos;
        }
        /// <summary>
        /// Puts the token back at its build position and sets the collected flag from a snapshot.
        /// </summary>
        public void Restor(bool col)
        {
            Pos = LastPos;
            Collected = col;
        }
        /// <summary>
        /// this will be used for when the user trys to save some new data but dont want it to screw with the game or saves
        /// </summary>
        /// <returns></returns>
        public CreditToken DeepCopy()
        {
            // The constructor sets LastPos to the current Pos, so a copy restores to where the
            // original is now, not to the original's build position.
            return new CreditToken(Value, Pos)
            {
                Ypos = Ypos,
                Collected = Collected,
                Selected=Selected

            };
        }
        /// <summary>
        /// this is a collection function for when the plyaer wants to collect it
        /// </summary>
        /// <param name="pos"></param>
        /// <returns></returns>
        public bool Collide(Vector2 pos)
        {
            // The hit box is 100x50, anchored at the top-left of the token's position. The point
            // is truncated to integers before the test.
            Rectangle A = new Rectangle((int)Pos.X, (int)Pos.Y, 100, 50);
            Point B = new Point((int)pos.X, (int)pos.Y); // nb these are integers, not floats
            if (A.Contains(B))
            {
                return true;
            }
            return false;
        }
    }

   
}
