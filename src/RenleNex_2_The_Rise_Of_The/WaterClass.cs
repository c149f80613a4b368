/*
 * Simulates a rectangle of water whose surface is a row of springs, each holding the water height
 * at one point along the top. OnChangeWidth sizes the springs and vertex arrays from Area and must
 * rerun whenever the width changes. In play, Update steps the springs and pushes buoyancy and drag
 * onto the dynamic objects listed by CatchDynamicBodys and onto the player's frame and wheels.
 * Splash kicks the surface and spreads the wave to neighbouring springs. PreRenderWaves fills a
 * triangle strip from the spring heights and RenderWaves draws it, while the editor uses
 * EditorUpdate, EditorRenderWaves and Draw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Mathematics;

namespace RenleNex_2_The_Rise_Of_The
{   
    public class Spring
    {
        /// <summary>
        /// K pulls each spring back toward Area.Height, and Dampening removes that fraction of
        /// velocity per step. Spread is the fraction of a height difference passed to each
        /// neighbour.
        /// </summary>
        public const float K = 0.035f;
        public const float Dampening = 0.02f;
        public const float Spread = 0.25f;
        /// <summary>
        /// Water height at this spring, measured up from the bottom of Area; at rest it equals
        /// Area.Height.
        /// </summary>
        public float CurrentLenght;
        public float Velocity = 0f;

        public Spring(float lenght)
        {
            CurrentLenght = lenght;
        }
    }

    public class WaterClass
    {
        private Vector2 LastMouse = Vector2.Zero;

        private const float TargetSpringSeperation = 40f;

        public Rectangle Area;
        public Spring[] Springs;
        public Vector2 Direction;
        public bool Selected = false;
        /// <summary>
        /// Indices into Gloable.parent.GameObjects. The list is static, so every water body shares
        /// it, and CatchDynamicBodys refills it.
        /// </summary>
        public static List<int> DynamicList = new List<int>();

        /// <summary>
        /// Actual gap between springs, set by OnChangeWidth so that the width divides evenly.
        /// </summary>
        private float SpringSeperation = 20f; 


        //drawing stuff
        private VertexPositionColor[] WavePoligons;
        private VertexPositionColor[] WavePoligonsB;
        private Color TopColour = (new Color(188, 164, 79)) * 0.7f;
        private Color BottomColour = (new Color(113, 109, 62)) * 0.9f;

        private Color TopColourB = (new Color(188, 164, 79))*0.7f;
        private Color BottomColourB = (new Color(113, 109, 62))*0.9f;

        /// <summary>
        /// Spring count including the extra spring at the right edge; it is the loop bound for the
        /// spring steps.
        /// </summary>
        int numberofsprings;

        public WaterClass(Rectangle area)
        {
            Area = area;
            OnChangeWidth();
        }

        /// <summary>
        /// The value o is converted to an int and applied to every selected water body. The height
        /// branch also calls OnChangeWidth, which rebuilds the springs at the new height and so
        /// flattens any waves.
        /// </summary>
        public static void onSliderChange(object o, string id)
        {
            if (id == "sld:width")
            {
                for (int a = 0; a < Gloable.parent.Water.Count; a++)
                {
                    if (Gloable.parent.Water[a].Selected)
                    {
                        Gloable.parent.Water[a].Area.Width = Convert.ToInt32(o);
                        Gloable.parent.Water[a].OnChangeWidth();
                    }
                }
            }
            if (id == "sld:height")
            {
                for (int a = 0; a < Gloable.parent.Water.Count; a++)
                {
                    if (Gloable.parent.Water[a].Selected)
                    {
                        Gloable.parent.Water[a].Area.Height = Convert.ToInt32(o);
                        Gloable.parent.Water[a].OnChangeWidth();
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the list of indices of non-null, non-static objects. It must rerun when objects
        /// are added, removed or change static state, because Update reads GameObjects through
        /// these indices.
        /// </summary>
        public static void CatchDynamicBodys()
        {
            DynamicList.Clear();
            for (int a = 0; a < Gloable.parent.GameObjects.Length; a++)
            {
                if (Gloable.parent.GameObjects[a] != null && !Gloable.parent.GameObjects[a].body.IsStatic)
                {
                    DynamicList.Add(a);
                }
            }
        }

        /// <summary>
        /// Direction is (0, -gravity.Y): the same magnitude as vertical gravity with the opposite
        /// sign. Until this runs, Direction is zero, so the buoyant forces in Update are zero.
        /// </summary>
        public void CalculateWaterProperties()
        {
            Direction.X = 0f;
            Direction.Y = -Gloable.parent.physicsSimulator.Gravity.Y;
        }

        public void Update(float dt)
        {
            // Hooke step per spring. For example, with Area.Height 100, length 110 and velocity 0,
            // velocity becomes -0.35, damping makes it -0.343, and the length drops to 109.657.
            for (int a = 0; a < numberofsprings; a++)
            {
                Springs[a].Velocity += -Spring.K * (Springs[a].CurrentLenght - Area.Height);
                Springs[a].Velocity -= Spring.Dampening * Springs[a].Velocity;
                Springs[a].CurrentLenght += Springs[a].Velocity;
            }

            Point p = new Point();

            for (int a = 0; a < DynamicList.Count; a++)
            {
                GameObjectsClass obj = Gloable.parent.GameObjects[DynamicList[a]];

                // A null entry ends Update at once, skipping the remaining objects and the player
                // forces.
                if (obj == null)
                {
                    return;
                }

                // Each submerged vertex gets an upward push of Direction × Mass × depth, split
                // over the vertex count + 1. Depth is 0.02 per pixel below the top, so 50 px deep
                // gives 1. It also gets drag of 0.1 × velocity × Mass with the same split, and it
                // slows rotation by 0.1% per vertex. A vertex within 15 px of the top also
                // splashes.
                foreach (Vector2 v in obj.Col.WorldVertices)
                {
                    p.X = (int)v.X;
                    p.Y = (int)v.Y;
                    
                    //check if in water
                    if (Area.Contains(p))
                    {
                        //calculate Depth underwater                        
                        float depth = ((v.Y - Area.Y) * 0.02f); 

                        //add buoyant force
                         obj.body.ApplyForceAtWorldPoint(Direction * obj.body.Mass * depth / ((float)obj.Col.WorldVertices.Count + 1), new Vector2(p.X,p.Y));

                        //Quad damping factor
                        obj.body.ApplyForceAtWorldPoint(obj.body.LinearVelocity * -obj.body.Mass * 0.1f / ((float)obj.Col.WorldVertices.Count + 1), new Vector2(p.X, p.Y));

                        //angular damping
                         obj.body.AngularVelocity *=0.999f;

                        //add splash
                        if (p.Y < Area.Y + 15)
                        {
                            // The impact is the object's full vertical speed; Splash caps it at
                            // 200.
                            Splash(p.X, obj.body.LinearVelocity.Y * 1f);
                        }
                    }
                }
            }




            // The frame tests only its centre position and gets a fixed push of 0.9 × Direction ×
            // Mass, with no depth term.
            Geom g = Gloable.parent.Player1.Body.Frame_Collision_Detector;
            Body B = Gloable.parent.Player1.Body.Frame_body;

            // A static frame skips all three player parts, wheels included.
            if (!B.IsStatic)
            {
                if (Area.Contains(new Point((int)B.Position.X, (int)B.Position.Y)))
                {
                    B.ApplyForce(Direction * B.Mass * 0.9f);
                    B.ApplyForce(B.LinearVelocity * -B.Mass * 0.1f);
                }

                g = Gloable.parent.Player1.Body.Wheel1_Collision_Detector;
                B = Gloable.parent.Player1.Body.Wheel1_body;
                foreach (Vector2 v in g.WorldVertices)
                {
                    p.X = (int)v.X;
                    p.Y = (int)v.Y;
                    if (Area.Contains(p))
                    {
                        // Wheels use the same per-vertex split with a fixed 0.9 factor, and they
                        // splash within 5 px of the top at half their vertical speed.
                        B.ApplyForceAtWorldPoint(Direction * B.Mass * 0.9f / ((float)g.WorldVertices.Count + 1), new Vector2(p.X, p.Y));
                        B.ApplyForceAtWorldPoint(B.LinearVelocity * -B.Mass * 0.1f / ((float)g.WorldVertices.Count + 1), new Vector2(p.X, p.Y));

                        if (p.Y < Area.Y + 5)
                        {
                            Splash(p.X, B.LinearVelocity.Y * 0.5f);
                        }
                    }
                }

                g = Gloable.parent.Player1.Body.Wheel2_Collision_Detector;
                B = Gloable.parent.Player1.Body.Wheel2_body;
                foreach (Vector2 v in g.WorldVertices)
                {
                    p.X = (int)v.X;
                    p.Y = (int)v.Y;
                    if (Area.Contains(p))
                    {
                        B.ApplyForceAtWorldPoint(Direction * B.Mass * 0.9f / ((float)g.WorldVertices.Count + 1), new Vector2(p.X, p.Y));
                        B.ApplyForceAtWorldPoint(B.LinearVelocity * -B.Mass * 0.1f / ((float)g.WorldVertices.Count + 1), new Vector2(p.X, p.Y));



                        if (p.Y < Area.Y + 5)
                        {
                            Splash(p.X, B.LinearVelocity.Y * 0.5f);
                        }
                    }
                }
            }



            
        }

        /// <summary>
        /// Only an upper cap is applied. A downward hit (positive impact) sets the spring's
        /// velocity negative, which lowers its height.
        /// </summary>
        public void Splash(float pos, float impact)
        {
            if (impact > 200f)
            {
                impact = 200f;
            }

            //convert pos to sping
            int SpringId = Convert.ToInt32((pos - Area.X) / SpringSeperation);


            // Convert.ToInt32 rounds to the nearest spring: with Area.X 100 and a 40 gap, pos 180
            // gives 2.
            if (SpringId >= 0 && SpringId < Springs.Length)
            {
                // A spring id outside the array only skips this kick; the spreading below still
                // runs.
                Springs[SpringId].Velocity = -impact;
            }

            //spread weves
            float[] lS = new float[Springs.Length] , rS = new float[Springs.Length];

            // One spreading pass. For example, with heights 100, 110 and 100, the middle spring
            // gives 2.5 to each neighbour and takes 2.5 back from each, ending at 102.5, 105 and
            // 102.5.
            for (int a = 0; a < 1; a++)
            {
                //Pre calculate forces
                for (int i = 0; i < Springs.Length; i++)
                {
                    // All differences are taken from heights before any height changes, which is
                    // why the shifts are stored in lS and rS and applied in a second loop.
                    // Velocities are nudged here.
                    if (i > 0)
                    {
                        lS[i] = Spring.Spread * (Springs[i].CurrentLenght - Springs[i - 1].CurrentLenght);
                        Springs[i - 1].Velocity += lS[i];
                    }
                    if (i < Springs.Length - 1)
                    {
                        rS[i] = Spring.Spread * (Springs[i].CurrentLenght - Springs[i + 1].CurrentLenght);
                        Springs[i + 1].Velocity += rS[i];
                    }
                }

                //Update Forec
                for (int i = 0; i < Springs.Length; i++)
                {
                    // Applies the stored shifts, moving each neighbour by Spread of its
                    // difference.
                    if (i > 0)
                    {
                        Springs[i - 1].CurrentLenght += lS[i];
                    }
                    if (i < Springs.Length - 1)
                    {
                        Springs[i + 1].CurrentLenght += rS[i];
                    }
                }
            }
        }

        public void EditorUpdate(float dt)
        {
            //update sprigs
            Point p = new Point((int)(Gloable.parent.gameMouse.RealGamePos.X), (int)(Gloable.parent.gameMouse.RealGamePos.Y));

            // Splashes only on the frame the mouse enters the area. The impact is 10 times the
            // vertical mouse move since the last frame, so a 20 px move gives 200, the cap.
            if (Area.Contains(p) && !Area.Contains(new Point((int)LastMouse.X,(int)LastMouse.Y)))
            {
                Splash(p.X, MathHelper.Distance(Gloable.parent.gameMouse.RealGamePos.Y, LastMouse.Y) * 10f);
            }

            // Stored after the test so that the next frame compares against this position.
            LastMouse = Gloable.parent.gameMouse.RealGamePos;

            for (int a = 0; a < numberofsprings; a++)
            {
                if (Springs[a].Velocity != 0f)
                {
                    Springs[a].Velocity += -Spring.K * (Springs[a].CurrentLenght - Area.Height);
                    Springs[a].Velocity -= Spring.Dampening * Springs[a].Velocity;
                    Springs[a].CurrentLenght += Springs[a].Velocity;
                }
            }

            // Unlike in play, spreading here runs every frame rather than only on a splash.
            float[] lS = new float[Springs.Length], rS = new float[Springs.Length];

            for (int a = 0; a < 1; a++)
            {
                //Pre calculate forces
                for (int i = 0; i < Springs.Length; i++)
                {
                    if (i > 0)
                    {
                        lS[i] = Spring.Spread * (Springs[i].CurrentLenght - Springs[i - 1].CurrentLenght);
                        Springs[i - 1].Velocity += lS[i];
                    }
                    if (i < Springs.Length - 1)
                    {
                        rS[i] = Spring.Spread * (Springs[i].CurrentLenght - Springs[i + 1].CurrentLenght);
                        Springs[i + 1].Velocity += rS[i];
                    }
                }

                //Update Forec
                for (int i = 0; i < Springs.Length; i++)
                {
                    if (i > 0)
                    {
                        Springs[i - 1].CurrentLenght += lS[i];
                    }
                    if (i < Springs.Length - 1)
                    {
                        Springs[i + 1].CurrentLenght += rS[i];
                    }
                }
            }
        }

        /// <summary>
        /// The area is drawn at half alpha, red when selected and blue otherwise, shifted by the
        /// camera position.
        /// </summary>
        public void Draw(ref SpriteBatch sb)
        {
            if (Selected)
            {
                sb.Draw(Gloable.parent.dottexture, new Rectangle(Convert.ToInt32(Area.X - Gloable.parent.camera.pos.X), Convert.ToInt32(Area.Y - Gloable.parent.camera.pos.Y), Area.Width, Area.Height), Color.Red * 0.5f);
            }
            else 
            {
                sb.Draw(Gloable.parent.dottexture, new Rectangle(Convert.ToInt32(Area.X - Gloable.parent.camera.pos.X), Convert.ToInt32(Area.Y - Gloable.parent.camera.pos.Y), Area.Width, Area.Height), Color.Blue * 0.5f);
            }                                
        }

        public void GDraw(ref SpriteBatch sb)
        {
            sb.Draw(Gloable.parent.dottexture, new Rectangle(Convert.ToInt32(Area.X - Gloable.parent.camera.pos.X), Convert.ToInt32(Area.Y - Gloable.parent.camera.pos.Y), Area.Width, Area.Height), Color.LightBlue);
        }
        
        //adds spring
        public void OnChangeWidth()
        {
            // Width 200 gives 5 gaps of 40; width 230 gives 5 gaps of 46; below 40 the width is one
            // gap.
            numberofsprings = Math.Max(1, (int)(Area.Width / TargetSpringSeperation));

            SpringSeperation = (float)Area.Width / (float)numberofsprings;
            
            // There is one spring more than there are gaps, so springs sit on both edges; width
            // 200 yields 6 springs at offsets 0 to 200.
            numberofsprings++;
            
            Springs = new Spring[numberofsprings];

            for (int a = 0; a < Springs.Length; a++)
            {
                Springs[a] = new Spring(Area.Height);
            }

            // Two vertices per spring for the triangle strip: one at the bottom edge and one at
            // the surface.
            WavePoligons = new VertexPositionColor[numberofsprings * 2];
            WavePoligonsB = new VertexPositionColor[numberofsprings * 2];
        }

        //Changes the height of the water
        public void onChangeHeight()
        {
            // Resets every spring to Area.Height without reallocating, which flattens any waves;
            // the spring count stays as OnChangeWidth set it.
            for (int a = 0; a < Springs.Length; a++)
            {
                Springs[a].CurrentLenght = Area.Height;
            }
        }

        /// <summary>
        /// Offsets by 640 and 360 divided by LevelEditorZoom rather than by the camera centre, and
        /// draws straight away.
        /// </summary>
        public void EditorRenderWaves()
        {
            #region Bottom Waves
            { 
                int ii = 0;
                for (int i = 0; i < numberofsprings; i++)
                {
                    WavePoligons[ii].Position.X = ((Area.X + (i) * SpringSeperation) - 640f / Gloable.parent.LevelEditorZoom) / Game1.scale;
                    WavePoligons[ii].Position.Y = -(Area.Y + Area.Height - 360f / Gloable.parent.LevelEditorZoom) / Game1.scale; ;
                    WavePoligons[ii].Position.Z = -0.1f;
                    WavePoligons[ii].Color = BottomColour;
                    
                    ii++;

                    WavePoligons[ii].Position.X = ((Area.X + (i) * SpringSeperation) - 640f / Gloable.parent.LevelEditorZoom) / Game1.scale;
                    // The top vertex sits CurrentLenght above the bottom edge, so the spring
                    // heights shape the strip.
                    WavePoligons[ii].Position.Y = -((Area.Y + Area.Height - Springs[i].CurrentLenght) - 360f / Gloable.parent.LevelEditorZoom) / Game1.scale; ;
                    WavePoligons[ii].Position.Z = -0.1f;
                    WavePoligons[ii].Color = TopColour;  

                    ii++;
                }

                // A strip of 2n vertices forms 2n - 2 triangles, so 6 springs give 12 vertices and
                // 10 triangles.
                Gloable.parent.GraphicsDevice.DrawUserPrimitives(PrimitiveType.TriangleStrip, WavePoligons, 0, (Springs.Length * 2) - 2);    
            }
            #endregion
        }

        /// <summary>
        /// Draws whatever vertices were last written, so PreRenderWaves must run before it each
        /// frame for the surface to follow the springs and the camera.
        /// </summary>
        public void RenderWaves()
        {               
            Gloable.parent.GraphicsDevice.DrawUserPrimitives(PrimitiveType.TriangleStrip, WavePoligons, 0, (Springs.Length*2) - 2);            
        }

        /// <summary>
        /// Same vertex layout as EditorRenderWaves, but positioned relative to the camera centre,
        /// and it only fills the array.
        /// </summary>
        public void PreRenderWaves()
        {
            #region Bottom Waves
            {
                int ii = 0;
                for (int i = 0; i < numberofsprings; i++)
                {
                    WavePoligons[ii].Position.X = (Area.X + (i) * SpringSeperation - Gloable.parent.camera.center.X) / Game1.scale;
                    WavePoligons[ii].Position.Y = -(Area.Y + Area.Height - Gloable.parent.camera.center.Y) / Game1.scale;
                    WavePoligons[ii].Position.Z = -0.1f;
                    WavePoligons[ii].Color = BottomColour;
                    ii++;

                    WavePoligons[ii].Position.X = (Area.X + (i) * SpringSeperation - Gloable.parent.camera.center.X) / Game1.scale;
                    WavePoligons[ii].Position.Y = -((Area.Y + Area.Height - Springs[i].CurrentLenght) - Gloable.parent.camera.center.Y) / Game1.scale;
                    WavePoligons[ii].Position.Z = -0.1f;
                    WavePoligons[ii].Color = TopColour;
                    ii ++;
                }
            }
            #endregion
        }
    }
}
