using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace RenleNex_2_The_Rise_Of_The
{
    /// <summary>
    /// This class creates a swamp drawer.
    /// </summary>
    public class Swamp
    {
        // only Main fog content of the class
        static Texture2D Texture;


        /// <summary>
        /// This is used to load the content later requires Texture to be loaded by the content manager.
        /// </summary>
        public static void LoadContent(ContentManager content)
        {
            // load content only if not yet
            if (Texture == null)
            {
                // The texture is loaded once; later calls reuse it.
                Texture = content.Load<Texture2D>("imgs\\backdrops\\fog");
            }

            // Leaves no fog until GenerateStartUpParticals runs again.
            Particals.Clear(); // clear particals, this will rewrite the content.
        }
        
        // this generates the stating fog
        public static void GenerateStartUpParticals(CameraClass cam)
        {
            DistanceCutOfPoint = 0;
            // The seed is taken before clearing, so after LoadContent it is always 0 and the fog
            // layout repeats.
            rd = new Random(Particals.Count); // test seed.
            Particals.Clear();

            // makes sure the fog is created from screen space.
            if (cam.CamaraBoundryLeft - border >= cam.CamaraBoundryRight + border)
            {
                // skips all the creating process.
                return;
            }
            else if (cam.pos.Y + 200 >= cam.CamaraBoundryDown)
            {

            }
            else
            {
                // creates particals
                while (Particals.Count < MaxParticals)
                {
                    // X spans the camera bounds widened by border on each side. Y runs from 200
                    // below the camera to the lower boundary.
                    Particals.Add(new Partical(new Vector2(rd.Next(cam.CamaraBoundryLeft - border, cam.CamaraBoundryRight + border), rd.Next((int)cam.pos.Y + 200, cam.CamaraBoundryDown)), Particals.Count));
                }
            }
        }

        // this class updates the fog
        public static void Update(float dt, Vector2 cam)
        {
            for (int i = 0; i < Particals.Count; i++)
            {
                // Vel is in [-0.5, 0.5) pixels per update and does not scale with dt.
                Particals[i].Pos.X += Particals[i].Vel; // makes it slowly move across the screen
            }
        }

        // draws the fog quads to the screen
        public static void PreDraw(ref SpriteBatch sb, Vector2 cam)
        {

        }

        




        public static void Draw(ref SpriteBatch sb, Vector2 cam)
        {
            for (int i = DistanceCutOfPoint; i < Particals.Count; i++)
            {
                // The camera is scaled by Distance before subtracting, which gives the parallax
                // offset.
                sb.Draw(Texture, (Particals[i].Pos - (cam * Particals[i].Distance)), null, Particals[i].Shade, 0, Vector2.Zero, Particals[i].Scale, SpriteEffects.None, 0f);
            }


            
        }



        // this is the class that creates and stores the particals.
        public class Partical
        {
            public Vector2 Pos; // position of the partical
            public Color Shade; // colour of the partical
            public float Vel; // speed of the partical
            public float Scale; // scale of the partical
            public float Distance;



            // constractor that takes, parameters to customize the fog.
            public Partical(Vector2 pos, int dist)
            {
                // dist below MaxParticals, as GenerateStartUpParticals passes, gives a Distance from
                // 1 up to 1.2.
                Distance = ((dist / (float)(MaxParticals) * 0.2f) + 1); // this adds a parallax.
                this.Pos = pos * Distance;

                // The upper bound is exclusive, so the shade is 0.70 to 0.99.
                float rayedchannle = (float)rd.Next(70, 100); // picks a random colour form 0.7 to 0.99
                rayedchannle *= 0.01f; // divise it by 100

                // gives it a grey shade.
                this.Shade = new Color(rayedchannle, rayedchannle, rayedchannle, 1);

                // sets the scale {only works on the null overrid}
                Scale = rd.Next(100,200) * 0.01f;

                // sets the speed its supposed to travle
                this.Vel = ((float)rd.NextDouble() - 0.5f);
                
            }

            

        }

        #region class varibals

        public static Random rd = new Random(); // random the vars

        public static int border = 200; // thid gives it a bit of space around the edge of the screen.
        public static int MaxParticals = 50; // this controls how many vapour particals will be shown.

        static int DistanceCutOfPoint = 0;


        // stores the particals.
        public static List<Partical> Particals = new List<Partical>();
        #endregion
    }

}
