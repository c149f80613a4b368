/*
 * Wraps one Farseer physics body and polygon geom as a level shape, builds a textured triangle
 * mesh and border sprites from its outline, and draws them both in play and in the level editor.
 * BuildPoligonTexture is the hub: the constructors, ChangeVerts, both ModifyVerts overloads,
 * UpdateBorder and, through ModifyVerts, Morph all call it. It refills the shared verts array (via
 * AddVertex) and the grasspoints list, which Render, EditorRender and DrawTopLayer later read.
 * Update drives rotating and two-point moving platforms. ObjectColEvent is hooked to the geom's
 * OnCollision by CreateRectangleObj, LinkCol and ChangeVerts. Morph interpolates between stored
 * vertex states.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Dynamics;
using System.Diagnostics;

namespace RenleNex_2_The_Rise_Of_The
{
    public class GameObjectsClass
    {
        #region Fields
        /// <summary>
        /// Axis-aligned box in world units, filled only by CreateBouncingBox; until that runs it
        /// stays all zeros.
        /// </summary>
        private Rectangle bouncingBox;
        /// <summary>
        /// Counts skipped Morph calls; when it reaches skipamount, the next call does the work and
        /// resets it to zero.
        /// </summary>
        private int currentskip = 0;
        private static Texture2D point;
        public float texturerotation = 0; //Use to rotate te texture.
        /// <summary>
        /// Triangle-fan vertices relative to center with Y flipped, three per polygon edge; rebuilt
        /// by BuildPoligonTexture and copied into a fresh array on every render.
        /// </summary>
        private VertexPositionColorTexture[] verts;
        /// <summary>
        /// Number of verts entries written since the last rebuild. Render and EditorRender draw
        /// nothing until it reaches 3.
        /// </summary>
        private int vertcounter = 0;
        private int vertstorender = 0;
        public float texturescale = 1; //Use to scale te texture.
        /// <summary>
        /// Centroid of the outline in the coordinates the points were given in; BuildPoligonTexture
        /// and AddVertex subtract it so the mesh sits around the body origin.
        /// </summary>
        public Vector2 center;
        public Body body;
        public Geom Col;
        public bool Selected;
        public List<PlatformDetail> PlatformDetails = new List<PlatformDetail>();
        private List<GrassPoint> grasspoints = new List<GrassPoint>();
        public bool IsSlow = false;
        public float speed = 15;
        public float WaitTimer = 2000;
        public float RotatingSpeed = 0;
        /// <summary>
        /// Index into the border sprite rectangles. With SmotheBorders, the neighbours of a
        /// second-texture edge get TopBorderId - 1 and TopBorderId + 1, so the default 1 yields ids
        /// 0 and 2.
        /// </summary>
        public byte TopBorderId = 1;
        /// <summary>
        /// Border id given to edges flagged secondtexture; these are moved to the front of
        /// grasspoints.
        /// </summary>
        public byte BottomBorderId = 3;
        public bool Hurt = false;
        public bool SmotheBorders = true;
        public Color Colour = Color.White;
        public bool IsForground = true;
        public bool _Is_Moving_Platform = false;
        public Vector2 _Moving_Pos_One;
        public Vector2 _Moving_Pos_Two;
        public bool _Is_Moving_To_End = true;
        /// <summary>
        /// Milliseconds accumulated while the platform sits on an end point; compared against
        /// WaitTimer in Update.
        /// </summary>
        public float _Moving_Wait_Timer = 0; //How long it waits.
        public bool leftborder = true;
        public bool rightborder = true;
        public bool topborder = true;
        public bool bottomborder = true;
        /// <summary>
        /// Edge indexes that get no border sprite; edge i runs from point i to point i + 1, and the
        /// last one wraps back to point 0.
        /// </summary>
        public List<int> RemoveBoarders = new List<int>();

        public static float[] boarderAngles = new float[] { MathHelper.Pi, 0f, MathHelper.PiOver2, 4.712389f };

        /// <summary>
        /// These editor morph fields are static, so every instance shares one set of values.
        /// </summary>
        public static float Editor_Morph_Duration = 0;
        public static float Editor_Morph_Total_Duration = 0;
        public static int Editor_First_Morph_State = -1;
        public static int Editor_Second_Morph_State = -1;
        public static int Editor_Morph_Id = 0;
        /// <summary>
        /// With 1, Morph does its work on every second call.
        /// </summary>
        private int skipamount = 1;

        /// <summary>
        /// Also selects the entry of Game1.PlatformTextures whose width scales the texture
        /// coordinates in AddVertex.
        /// </summary>
        public byte textureid;//this id points to a texture in a texture List for this shape.

        private List<MorphState> MorphingStates = new List<MorphState>();

        public Rectangle BouncingBox
        {
            get
            {
                return bouncingBox;
            }
        }
        #endregion

        #region
        /// <summary>
        /// Stores the detail at an offset from the body position so it follows the body. The sprite
        /// origin is the bottom-centre of its sheet rectangle. This overload does not range-check
        /// img.
        /// </summary>
        public void AddDetail(Vector2 pos, byte img, float angle)
        {
            PlatformDetails.Add(new PlatformDetail(pos - body.Position, img, angle, new Vector2(SpriteSheet.SpriteSheetHelper.Data.Details[img].Width * 0.5f, SpriteSheet.SpriteSheetHelper.Data.Details[img].Height)));
        }

        public void AddDetail(Vector2 pos, byte img, float angle, float size, byte shade)
        {
            // Ids outside the detail list are dropped without adding anything.
            if (img < SpriteSheet.SpriteSheetHelper.Data.Details.Count)
            {
                PlatformDetails.Add(new PlatformDetail(pos - body.Position, img, angle, new Vector2(SpriteSheet.SpriteSheetHelper.Data.Details[img].Width * 0.5f, SpriteSheet.SpriteSheetHelper.Data.Details[img].Height),size,shade));
            }
        }

        /// <summary>
        /// Loads the dot texture once into a static field shared by all instances; call it before
        /// any instance needs point.
        /// </summary>
        public static void loadcontent(ContentManager content)
        {
            point = content.Load<Texture2D>(@"imgs\gui\dot");
        }

        /// <summary>
        /// Toggles an edge index in or out of RemoveBoarders. The border sprites only change after
        /// BuildPoligonTexture runs again, for example through UpdateBorder.
        /// </summary>
        public void RemoveBoarder(int boardtoremove)
        {
            if (RemoveBoarders.Contains(boardtoremove))
            {
                RemoveBoarders.Remove(boardtoremove);
            }
            else
            {
                RemoveBoarders.Add(boardtoremove);
            }
        }

       /// <summary>
       /// Mutates the caller's list: it flips every Y and may reverse the order. Needs at least
       /// three points. Both the vertex positions and the border points come out relative to
       /// center. For example, the input point (x + cx, y + cy) becomes (x + cx, -y - cy), and
       /// subtracting (cx, -cy) leaves (x, -y).
       /// </summary>
       public  void BuildPoligonTexture (List<Vector2> points,Vector2 center)
        {
            // Resets the write cursor so AddVertex starts filling the new verts array at index 0.
            vertcounter = 0;

            for (int i = 0; i < points.Count ; i++)
            {
                // Flips Y into the upward-positive space the mesh uses; Render and DrawTopLayer
                // undo it by subtracting or negating Y.
                points[i] = new Vector2(points[i].X, points[i].Y * -1); 
            }

            int length = points.Count;

            Vector2 v0, v1, v2, v3 = Vector2.Zero;

            v0 = points[0];
            v1 = points[1];
            v2 = points[2];
            if (points.Count > 3)
            {
                v3 = points[3];
            }

            // Z of the 2D cross product of v0→v1 and v0→v2. Example after the flip: (0,0), (10,0),
            // (0,-10) gives 10·(-10) − 0·0 = -100.
            float cross = (v1.X - v0.X) * (v2.Y - v0.Y) - (v2.X - v0.X) * (v1.Y - v0.Y);
            float cross2 = 0;
            if (points.Count > 3)
            {
                 cross2 = (v2.X - v1.X) * (v3.Y - v1.Y) - (v3.X - v1.X) * (v2.Y - v1.Y);
            }
            // The list is reversed when either triple is non-negative. With exactly three points
            // cross2 stays 0, so a triangle is always reversed. RemoveBoarders indexes therefore
            // count along the order after any reversal.
            if (cross >= 0 || cross2 >= 0)
            {
                points.Reverse();
            }

            grasspoints.Clear();

            // One border point per edge between consecutive points; the wrap-around edge from the
            // last point to the first is handled after the loop.
            for (int i = 0; i < points.Count -1; i++)
            {
                if (!RemoveBoarders.Contains(i))
                {
                    grasspoints.Add(new GrassPoint(points[i] - new Vector2(center.X, -center.Y), points[i + 1] - new Vector2(center.X, -center.Y), this));
                    // Called after every add and given this object, so the list may be changed by
                    // the call before the next edge is added.
                    GrassPoint.FlushQueue(ref grasspoints, this);
                }
            }
            if (!RemoveBoarders.Contains(points.Count - 1))
            {
                grasspoints.Add(new GrassPoint(points[points.Count - 1] - new Vector2(center.X, -center.Y), points[0] - new Vector2(center.X, -center.Y), this));
                GrassPoint.FlushQueue(ref grasspoints, this);
            }

            List<GrassPoint> temvertslist = new List<GrassPoint>();

            // Walks backwards so RemoveAt(i) does not shift entries that are still to be visited.
            for (int i = grasspoints.Count - 1; i >= 0; i--)
            {
                // Handles second-texture edges that do not already carry BottomBorderId:
                // optionally recolours their neighbours, then pulls them out of the list to be
                // re-added later.
                if (grasspoints[i].secondtexture && grasspoints[i].id != BottomBorderId)
                 {

                     if (SmotheBorders)
                     {
                        if (i > 0)
                        {
                            grasspoints[i - 1].id = (byte)(TopBorderId - 1);
                        }
                        // At the last index the "next" neighbour wraps to entry 0, matching the
                        // closing edge of the outline.
                        if (i < grasspoints.Count - 1)
                            {
                                grasspoints[i + 1].id = (byte)(TopBorderId + 1);

                        }
                       else
                            {
                                grasspoints[0].id = (byte)(TopBorderId + 1);

                        }
                    }

                    if (grasspoints[i].Remove)
                    {
                        grasspoints.RemoveAt(i);
                    }
                    else
                    {
                        // A fresh point keeps position and rotation but takes BottomBorderId;
                        // flagged points are simply dropped.
                        temvertslist.Add(new GrassPoint(grasspoints[i].Pos, grasspoints[i].Rotation, BottomBorderId));
                        grasspoints.RemoveAt(i);
                    }
                 }
                else
                 {
                     if (grasspoints[i].Remove)
                     {
                         grasspoints.RemoveAt(i);
                     }
                 }
            }
            // Inserting each at index 0 restores ascending original order in front of the other
            // points, so DrawTopLayer draws these first.
            for (int i = 0; i < temvertslist.Count; i++)
            {
                grasspoints.Insert(0, new GrassPoint(temvertslist[i].Pos, temvertslist[i].Rotation, temvertslist[i].id));
            }

            // One triangle per edge: count − 1 edges in the loop plus the closing edge gives
            // exactly points.Count × 3 vertices. The array is reallocated even when no body
            // exists.
            verts = new VertexPositionColorTexture[points.Count * 3];
            // AddVertex reads body.Position, so without a body the array stays zeroed and
            // vertcounter stays 0. In the polygon constructor the body does not exist yet, so
            // nothing renders until a later rebuild.
            if (body != null)
            {
                for (int i = 0; i < points.Count - 1; i++)
                {
                    // Each triangle fans out from the centroid. Negating Y keeps it in the flipped
                    // space of the points.
                    AddVertex(new Vector2(center.X, -center.Y));
                    AddVertex(points[i]);
                    AddVertex(points[i + 1]);
                }
                AddVertex(new Vector2(center.X, -center.Y));
                AddVertex(points[points.Count - 1]);
                AddVertex(points[0]);
            }
         
        }

        public void UpdateInactivityControler (){
        }
        #endregion
        #region Constructor
        /// <summary>
        /// Polygon constructor. Unlike the rectangle constructor it sets no collision categories,
        /// handler or tag; LinkCol applies the categories and handler.
        /// </summary>
        public GameObjectsClass(Vector2[] points, int numberofpoints,float mass)
        {
            _Is_Moving_Platform = false;
            _Moving_Pos_One = Vector2.Zero;
            _Moving_Pos_Two = Vector2.Zero;

            Vertices tempvert = new Vertices();
            for (int i = 0; i < numberofpoints; i++)
            {
                tempvert.Add(points[i]);

            }
            // Only the first numberofpoints entries count towards the centroid, but the full array
            // is passed to BuildPoligonTexture.
            center = tempvert.GetCentroid();
            // ToList gives BuildPoligonTexture a copy to flip and reverse, leaving the caller's
            // array untouched.
            BuildPoligonTexture(points.ToList(), center);

            body = BodyFactory.Instance.CreatePolygonBody(Gloable.parent.physicsSimulator, tempvert,mass);
            Col = GeomFactory.Instance.CreatePolygonGeom(Gloable.parent.physicsSimulator, body, tempvert, 0);
            body.Rotation = 0;
            body.RotationalDragCoefficient = 1;
            

            // Lets the physics engine idle the body when it stops moving.
            body.IsAutoIdle = true;
            UpdateInactivityControler();
        }

        /// <summary>
        /// Works from local vertices plus the body position and ignores rotation. Width and Height
        /// first hold the maximum X and Y, then become extents. Example: local (-10,-5) and (10,5)
        /// at position (100,50) give X=90 and Y=45, maxima 110 and 55, so Width 20 and Height 10.
        /// </summary>
        public void CreateBouncingBox()
        {
            // Seeds the minimum with int.MaxValue and the maximum with int.MinValue so the first
            // vertex replaces both.
            bouncingBox.X = int.MaxValue;
            bouncingBox.Y = int.MaxValue;
            bouncingBox.Width = int.MinValue;
            bouncingBox.Height = int.MinValue;
            for (int i = 0; i < Col.LocalVertices.Count; i++)
            {
                if (bouncingBox.X > Col.LocalVertices[i].X + body.Position.X)
                {
                    bouncingBox.X = (int)(Col.LocalVertices[i].X + body.Position.X);
                }
                if (bouncingBox.Y > Col.LocalVertices[i].Y + body.Position.Y)
                {
                    bouncingBox.Y = (int)(Col.LocalVertices[i].Y + body.Position.Y);
                }
                if (bouncingBox.Width < Col.LocalVertices[i].X + body.Position.X)
                {
                    bouncingBox.Width = (int)(Col.LocalVertices[i].X + body.Position.X);
                }
                if (bouncingBox.Height < Col.LocalVertices[i].Y + body.Position.Y)
                {
                    bouncingBox.Height = (int)(Col.LocalVertices[i].Y + body.Position.Y);
                }
            }
            bouncingBox.Width -= bouncingBox.X;
            bouncingBox.Height -= bouncingBox.Y;
        }

        /// <summary>
        /// Rectangle constructor. Static bodies are tagged "platform" and dynamic ones "object";
        /// ObjectColEvent checks geom2.Tag, so another object with a tag can be pushed by an IsSlow
        /// object.
        /// </summary>
        public GameObjectsClass(Vector2 Pos, int mass, float inRotation, bool IsStatic, Texture2D sprite, bool on)
        {
            _Is_Moving_Platform = false;
            _Moving_Pos_One = Vector2.Zero;
            _Moving_Pos_Two = Vector2.Zero;
            CreateRectangleObj(Pos, mass, inRotation, IsStatic, sprite, on);
            // Recomputes inertia from the geom outline scaled by mass after CreateRectangleObj has
            // built the body.
            body.MomentOfInertia = Col.LocalVertices.GetMomentOfInertia() * body.Mass;
            if (IsStatic)
            {
                Col.Tag = "platform";
            }
            else
            {
                Col.Tag = "object";
            }
            UpdateInactivityControler();
        }

        public void CreateRectangleObj(Vector2 Pos,int mass,float inRotation,bool IsStatic,Texture2D sprite,bool on)
        {
            // Center is fixed at (128, 96) whatever the sprite size. The body and geom are sized
            // from the sprite's width and height.
            Vector2 v = new Vector2(256, 192);
            center = v / 2;

            body = BodyFactory.Instance.CreateRectangleBody(Gloable.parent.physicsSimulator, sprite.Width,sprite.Height, mass);
            Col = GeomFactory.Instance.CreateRectangleGeom(Gloable.parent.physicsSimulator, body, sprite.Width, sprite.Height, 0.0f);
            body.Position = Pos;
            body.Enabled = on;
            body.IsStatic = IsStatic;
            body.Rotation = inRotation;
            Col.FrictionCoefficient = 0.2f;
            body.RotationalDragCoefficient = 1;

            // Puts the geom in Cat11 and lets it hit every category except Cat12.
            Col.CollisionCategories = CollisionCategory.Cat11;
            Col.CollidesWith = CollisionCategory.All & ~CollisionCategory.Cat12;

            // Every call subscribes the handler again, so calling this or LinkCol on the same geom
            // more than once runs ObjectColEvent several times per contact.
            Col.OnCollision += new CollisionEventHandler(ObjectColEvent);
            body.IsAutoIdle = true;
        }

        /// <summary>
        /// Applies the same categories and collision handler as CreateRectangleObj. It is needed
        /// after the polygon constructor, which sets neither.
        /// </summary>
        public void LinkCol()
        {
            Col.CollisionCategories = CollisionCategory.Cat11;
            Col.CollidesWith = CollisionCategory.All & ~CollisionCategory.Cat12;
            Col.OnCollision += new CollisionEventHandler(ObjectColEvent);
        }

        /// <summary>
        /// Replaces the body and geom with new ones built from points. It keeps mass, enabled,
        /// collision response and static flags, and shifts the position so the shape stays in
        /// place. It also rebuilds the editor's vertex selection and temporary vertex list.
        /// </summary>
        public void ChangeVerts(Vector2[] points, int numberofpoints)
        {
            Vector2 tempvec = body.Position ;
            Vector2 oldcenter = center;
            float tempmass = body.Mass;
            bool enabled = body.Enabled;
            bool responce = Col.CollisionResponseEnabled;
            bool stati = body.IsStatic;

            Vertices tempvert = new Vertices();
            for (int i = 0; i < numberofpoints; i++)
            {
                tempvert.Add(points[i]);

            }

            // Selected indexes are turned into positions in the new vertex list. The loop stops at
            // the first index beyond the new count, so later selections are dropped.
            List<Vector2> oldsel = new List<Vector2>();
            for (int i = 0; i < Gloable.parent.poligonsSelected.Count; i++)
            {
                if (Gloable.parent.poligonsSelected[i] >= tempvert.Count)
                {
                    break;
                }
                oldsel.Add(tempvert[Gloable.parent.poligonsSelected[i]]);
            }

            Gloable.parent.poligonsSelected.Clear();
            Gloable.parent.ModifyingPoligonTempVerts.Clear();
            for (int i = 0; i < tempvert.Count; i++)
            {
                Gloable.parent.ModifyingPoligonTempVerts.Add(tempvert[i]);
            }

            //Build the collision point selection of an old seleciton is MADE
            for (int i = 0; i < Gloable.parent.ModifyingPoligonTempVerts.Count; i++)
            {
                // Reselects by position equality, so a duplicated position selects every vertex
                // that matches it.
                if (oldsel.Contains(Gloable.parent.ModifyingPoligonTempVerts[i]))
                {
                    Gloable.parent.poligonsSelected.Add(i);
                }
            }


            // Removes the old body and geom and flushes the simulator's pending lists at once,
            // before the replacements are created.
            Gloable.parent.physicsSimulator.Remove(body);
            Gloable.parent.physicsSimulator.Remove(Col);
            Gloable.parent.physicsSimulator.ProcessAddedAndRemoved();

            center = tempvert.GetCentroid();
            List<Vector2> normalverts = new List<Vector2>();
            for (int i = 0; i < numberofpoints; i++)
            {
                normalverts.Add(points[i]);
                
            }
            // Runs while body still refers to the old body, so AddVertex builds texture
            // coordinates from the old position and the unrounded centroid.
            BuildPoligonTexture(normalverts, center);
            if (body.IsStatic)
            {
                // Static shapes get a whole-number centroid; Convert.ToInt32 rounds to the nearest
                // integer, with .5 going to the even neighbour.
                center.X = Convert.ToInt32(center.X);
                center.Y = Convert.ToInt32(center.Y);
            }
            body = BodyFactory.Instance.CreatePolygonBody(Gloable.parent.physicsSimulator, tempvert, tempmass);
            Col = GeomFactory.Instance.CreatePolygonGeom(Gloable.parent.physicsSimulator, body, tempvert, 0);
            // Shifts by the centroid change. Example: old center (50,50), new center (60,50) and
            // old position (200,200) give (210,200).
            body.Position = tempvec + (center - oldcenter);
            body.Enabled = enabled;
            Col.CollisionResponseEnabled = responce;
            body.IsStatic = stati;
            body.Rotation = 0;
            body.RotationalDragCoefficient = 1;

            Col.CollisionCategories = CollisionCategory.Cat11;
            Col.CollidesWith = CollisionCategory.All & ~CollisionCategory.Cat12;
            Col.OnCollision += new CollisionEventHandler(ObjectColEvent);
            // Polygon shapes rebuilt here get friction 0.4, while CreateRectangleObj uses 0.2.
            Col.FrictionCoefficient = 0.4f;
            body.IsAutoIdle = true;
        }

        /// <summary>
        /// Moves each selected vertex of the existing geom by diff without recreating the body,
        /// refreshes inertia and shape, then rebuilds the mesh and borders.
        /// </summary>
        public void ModifyVerts(Vector2 diff, List<int> currentselection)
        {
            Stopwatch sw1 = new Stopwatch();
            sw1.Start();
            for (int i = 0; i < currentselection.Count; i++)
            {
                Col.ModifyVertices(diff, Vector2.Zero, currentselection[i]);
            }
            body.MomentOfInertia = Col.LocalVertices.GetMomentOfInertia() * body.Mass;
            Col.UpdateShape();

            sw1.Stop();

            // Keeps the last 120 timing samples in milliseconds; the oldest is dropped once the
            // queue passes 120.
            Game1.debugData.Enqueue(sw1.ElapsedMilliseconds);
            if (Game1.debugData.Count > 120)
            {
                Game1.debugData.Dequeue();
            }

            Vertices temp = new Vertices();
            for (int i = 0; i < Col.LocalVertices.Count; i++)
            {
                // Adds center back so the points are in the frame BuildPoligonTexture expects; it
                // subtracts center again.
                temp.Add(Col.LocalVertices[i] + center);
            }
            BuildPoligonTexture(temp, center);
        }

        /// <summary>
        /// Replaces all vertices at once. It also subtracts center from the caller's list in place,
        /// so the list no longer holds the original values afterwards.
        /// </summary>
        public void ModifyVerts(List<Vector2> points)
        {
            Stopwatch sw1 = new Stopwatch();
            sw1.Start();
            for (int i = 0; i < points.Count; i++)
            {
                points[i] -= center;
            }
            Col.ModifyVertices(points, Vector2.Zero);
            body.MomentOfInertia = Col.LocalVertices.GetMomentOfInertia() * body.Mass;
            Col.UpdateShape();

            sw1.Stop();

            Game1.debugData.Enqueue(sw1.ElapsedMilliseconds);
            if (Game1.debugData.Count > 120)
            {
                Game1.debugData.Dequeue();
            }
            // Publishes the running average of the queued timings as text.
            Game1.debugdata = Game1.debugData.Average().ToString();

            Vertices temp = new Vertices();
            for (int i = 0; i < Col.LocalVertices.Count; i++)
            {
                temp.Add(Col.LocalVertices[i] + center);
            }
            BuildPoligonTexture(temp,center);
        }

        /// <summary>
        /// Rectangle at the truncated position with the sprite's size.
        /// </summary>
        private Rectangle GetRect(Vector2 inpos, Texture2D sprite)
        {
            return new Rectangle((int)inpos.X, (int)inpos.Y, sprite.Width, sprite.Height); 
        }

        /// <summary>
        /// The contact is dropped when this platform moves and the other body is static, or when
        /// this body is static and the other has infinite mass. Reads list[0], so it relies on the
        /// contact list holding at least one contact.
        /// </summary>
        public bool ObjectColEvent(Geom geom1,Geom geom2 ,ContactList list)
        {
            if (_Is_Moving_Platform)
            {
                if (geom2.Body.IsStatic)
                {
                    return false;
                }
            }
            if (body.IsStatic)
            {
                if (geom2.Body.Mass == float.PositiveInfinity)
                {
                    return false;
                }
            }
            

            if (geom2.Tag != null)
            {
                // Angle of the first contact normal, in radians.
                float angle = (float)Math.Atan2(list[0].Normal.Y, list[0].Normal.X);
                if (IsSlow)
                {
                    // Pushes the other body along the contact normal with an impulse of 50 × its
                    // mass. Example: mass 2 at angle 0 gives (100, 0).
                    geom2.Body.ApplyImpulse(Vector2.Transform(new Vector2(50 * geom2.Body.Mass, 0), Matrix.CreateRotationZ(angle)));
                }
            }

            // Turns this geom's collision response back on for every contact that gets this far.
            geom1.CollisionResponseEnabled = true;
            if (Gloable.parent.GameMode || Gloable.parent.LevelEditorMode)
            {
                if (!geom1.Body.IsStatic)
                {
                    Vector2 a = list[0].Normal;
                    float tempangle = (float)Math.Atan2(a.Y, a.X);
                    if (geom1 > geom2)
                    {
                        if (tempangle == MathHelper.TwoPi)
                        {
                            tempangle = 0;
                        }
                        else
                        {
                            tempangle *= -1;
                        }
                    }
                    Vector2 tempvel = Vector2.Zero;
                    {
                        tempvel = new Vector2((float)(Math.Cos(tempangle) * geom1.Body.LinearVelocity.X), (float)(Math.Sin(tempangle) * geom1.Body.LinearVelocity.Y));
                        if (tempvel.X < 0.1f)
                        {
                            tempvel.X = 0;
                        }
                        if (tempvel.Y < 0.1f)
                        {
                            tempvel.Y = 0;
                        }
                        if (list[0].Separation < -0.05f)
                        {
                            if (tempvel.Length() > 15)
                            {

                                if (list[0].Separation < -0.15f)
                                {
                                    float part1volume = geom1.Body.LinearVelocity.Length() / 100;
                                    float part1pitch = (geom1.Body.Mass / 100) - 0.1f;
                                    if (part1pitch < -1)
                                    {
                                        part1pitch = -1;
                                    }
                                    if (part1pitch > 1)
                                    {
                                        part1pitch = 1;
                                    }

                                    float part2vol = 1;
                                    if (part2vol < 0) { part2vol = 0; }
                                    if (part2vol > 1) { part2vol = 1; }



                                    float part2pitch = 0;
                                    if (part2pitch < -1) { part2pitch = -1; }
                                    if (part2pitch > 1) { part2pitch = 1; }
                                    if (part1volume * part2vol > 1)
                                    {
                                        part1volume = 1;
                                        part2vol = 1;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Any contact not rejected above is kept.
            return true;
        }

        /// <summary>
        /// Must be called each frame with the frame's time, since the wait timer adds elapsed
        /// milliseconds.
        /// </summary>
        public void Update(ref GameTime time)
        {
            // A non-zero RotatingSpeed overwrites the angular velocity every frame; zero leaves
            // the physics free to rotate the body.
            if (RotatingSpeed != 0)
            {
                body.AngularVelocity = RotatingSpeed;
            }

            // Movement runs whenever both end points are non-zero, whatever _Is_Moving_Platform
            // says. A point at the origin counts as unset.
            if (_Moving_Pos_One != Vector2.Zero &&
                _Moving_Pos_Two != Vector2.Zero)
            {
                // Example: One (100,100) and Two (400,100) give the direction (1,0), which the
                // default speed turns into a velocity of (15,0).
                Vector2 toVec = _Moving_Pos_Two - _Moving_Pos_One;
                toVec.Normalize();

                toVec *= speed;
                if (_Is_Moving_To_End)
                {
                    // Arrival means the end point lies inside the geom. The body then stops and
                    // counts time until WaitTimer (2000 ms by default) is passed, then turns
                    // round.
                    if (Col.Collide(_Moving_Pos_Two))
                    {
                        body.LinearVelocity = Vector2.Zero;
                        _Moving_Wait_Timer += (float)time.ElapsedGameTime.TotalMilliseconds;

                        if (_Moving_Wait_Timer > WaitTimer)
                        {
                            _Is_Moving_To_End = false;
                            _Moving_Wait_Timer = 0;
                        }
                    }
                    else
                    {
                        body.LinearVelocity = toVec;
                    }
                }
                else
                {
                    if (Col.Collide(_Moving_Pos_One))
                    {
                        body.LinearVelocity = Vector2.Zero;
                        _Moving_Wait_Timer += (float)time.ElapsedGameTime.TotalMilliseconds;

                        if (_Moving_Wait_Timer > WaitTimer)
                        {
                            _Is_Moving_To_End = true;
                            _Moving_Wait_Timer = 0;
                        }
                    }
                    else
                    {
                        // The return trip uses the same direction reversed, so it runs from Two
                        // back to One.
                        body.LinearVelocity = -toVec;
                    }
                }
                
            }
        }

        /// <summary>
        /// Removes every detail sprite attached to this shape.
        /// </summary>
        public void ClearDetails()
        {
            PlatformDetails.Clear();
        }

        /// <summary>
        /// Draws the mesh from a fresh copy of verts each call, so the stored vertices stay
        /// relative to the body.
        /// </summary>
        public void Render(GraphicsDevice graphicsDevice)
        {
            if (Colour.A == 0)
            {
                return;
            }
            if (vertcounter >= 3)
            {
                // Number of triangles in the list, three vertices each.
                vertstorender = vertcounter / 3;
                VertexPositionColorTexture[] temp = new VertexPositionColorTexture[verts.Length];
                for (int i = 0; i < verts.Length; i++)
                {
                    // Rotates by the negative body angle because the mesh Y axis is flipped
                    // relative to the physics world.
                    Vector2 tempvec = Vector2.Transform(new Vector2(verts[i].Position.X, verts[i].Position.Y), Matrix.CreateRotationZ(-body.Rotation));
                    // Offset by the body's distance from the camera centre, in world units divided
                    // by Game1.scale; Y is subtracted to match the flipped mesh space.
                    temp[i].Position.X = tempvec.X + ((body.Position.X - Gloable.parent.camera.center.X) / Game1.scale);
                    temp[i].Position.Y = tempvec.Y - ((body.Position.Y - Gloable.parent.camera.center.Y) / Game1.scale) ;
                    temp[i].Position.Z = -0.1f;
                    temp[i].TextureCoordinate = verts[i].TextureCoordinate;
                    temp[i].Color = verts[i].Color;
                }

                graphicsDevice.DrawUserPrimitives(PrimitiveType.TriangleList, temp, 0, vertstorender);
                
            }
        }

        /// <summary>
        /// Each detail is drawn at the body position plus its offset rotated by the body angle,
        /// minus the camera position, with rotations added. Shade fills red, green and blue alike,
        /// giving a grey tint.
        /// </summary>
        public void DrawDetails(ref SpriteBatch sb,ref CameraClass cam)
        {
            for (int i = 0; i < PlatformDetails.Count; i++)
            {
                sb.Draw(SpriteSheet.SpriteSheetHelper.SSTexture, body.Position + Vector2.Transform(PlatformDetails[i].Pos, Matrix.CreateRotationZ(body.Rotation)) - cam.pos, SpriteSheet.SpriteSheetHelper.Data.Details[PlatformDetails[i].Id], new Color((int)PlatformDetails[i].Shade, (int)PlatformDetails[i].Shade, (int)PlatformDetails[i].Shade), PlatformDetails[i].Rotation + body.Rotation, PlatformDetails[i].Center, PlatformDetails[i].Scale, SpriteEffects.None, 0);
            }
        }

        public void DrawTopLayer(ref SpriteBatch sb, ref CameraClass cam)
        {
            // Static shapes place border sprites without rotating their offsets; dynamic shapes
            // rotate the offsets by the body angle. Both flip the stored Y back to world space.
            if (body.IsStatic)
            {
                for (int i = 0; i < grasspoints.Count; i++)
                {
                    // Clamps border ids above 3 to 3 and writes the clamp back into the point.
                    if (grasspoints[i].id > 3)
                    {
                        grasspoints[i].id = 3;
                    }

                    sb.Draw(SpriteSheet.SpriteSheetHelper.SSTexture, body.Position + new Vector2(grasspoints[i].Pos.X, grasspoints[i].Pos.Y * -1) - cam.pos, SpriteSheet.SpriteSheetHelper.Data.Boarders[grasspoints[i].id], Colour, grasspoints[i].Rotation + body.Rotation, GrassPoint.Center, 1, SpriteEffects.None, 0);
                }
            }
            else
            {
                for (int i = 0; i < grasspoints.Count; i++)
                {
                    sb.Draw(SpriteSheet.SpriteSheetHelper.SSTexture, body.Position + Vector2.Transform(new Vector2(grasspoints[i].Pos.X, grasspoints[i].Pos.Y * -1), Matrix.CreateRotationZ(body.Rotation)) - cam.pos, SpriteSheet.SpriteSheetHelper.Data.Boarders[grasspoints[i].id], Colour, grasspoints[i].Rotation + body.Rotation, GrassPoint.Center, 1, SpriteEffects.None, 0);

                }
            }
        }

        /// <summary>
        /// Same as Render, but the view offset is 640 and 360 divided by the editor zoom instead of
        /// the camera centre. Disabled bodies draw black.
        /// </summary>
        public void EditorRender(GraphicsDevice graphicsDevice)
        {
            if (Colour.A == 0)
            {
                return;
            }
            if (vertcounter >= 3)
            {
                vertstorender = vertcounter / 3;
                VertexPositionColorTexture[] temp = new VertexPositionColorTexture[verts.Length];
                for (int i = 0; i < verts.Length; i++)
                {
                    Vector2 tempvec = Vector2.Transform(new Vector2(verts[i].Position.X, verts[i].Position.Y), Matrix.CreateRotationZ(-body.Rotation));
                    temp[i].Position.X = tempvec.X + ((body.Position.X - (640 / Gloable.parent.LevelEditorZoom)) / Game1.scale);
                    temp[i].Position.Y = tempvec.Y - ((body.Position.Y - (360 / Gloable.parent.LevelEditorZoom)) / Game1.scale) ;
                    temp[i].Position.Z = -0.1f;
                    temp[i].TextureCoordinate = verts[i].TextureCoordinate;
                    if (body.Enabled)
                    {
                        temp[i].Color = verts[i].Color;
                    }
                    else 
                    {
                        temp[i].Color = Color.Black;
                    }
                }

                graphicsDevice.DrawUserPrimitives(PrimitiveType.TriangleList, temp, 0, vertstorender);
                // For moving platforms, also draws a half-intensity copy at each end point that is
                // set. Multiplying the colour by 0.5 scales alpha too.
                if (_Is_Moving_Platform)
                {
                    if (_Moving_Pos_One != Vector2.Zero)
                    {
                        vertstorender = vertcounter / 3;
                        temp = new VertexPositionColorTexture[verts.Length];
                        for (int i = 0; i < verts.Length; i++)
                        {
                            Vector2 tempvec = Vector2.Transform(new Vector2(verts[i].Position.X, verts[i].Position.Y), Matrix.CreateRotationZ(-body.Rotation));
                            temp[i].Position.X = tempvec.X + ((_Moving_Pos_One.X + center.X - (640 / Gloable.parent.LevelEditorZoom)) / Game1.scale);
                            temp[i].Position.Y = tempvec.Y - ((_Moving_Pos_One.Y - (360 / Gloable.parent.LevelEditorZoom)) / Game1.scale) ;
                            temp[i].Position.Z = -0.1f;
                            temp[i].TextureCoordinate = verts[i].TextureCoordinate;
                            temp[i].Color = verts[i].Color * 0.5f;
                        }
                        graphicsDevice.DrawUserPrimitives(PrimitiveType.TriangleList, temp, 0, vertstorender);
                    }
                    if (_Moving_Pos_Two != Vector2.Zero)
                    {
                        vertstorender = vertcounter / 3;
                        temp = new VertexPositionColorTexture[verts.Length];
                        for (int i = 0; i < verts.Length; i++)
                        {
                            Vector2 tempvec = Vector2.Transform(new Vector2(verts[i].Position.X, verts[i].Position.Y), Matrix.CreateRotationZ(-body.Rotation));
                            temp[i].Position.X = tempvec.X + ((_Moving_Pos_Two.X - (640 / Gloable.parent.LevelEditorZoom)) / Game1.scale);
                            temp[i].Position.Y = tempvec.Y - ((_Moving_Pos_Two.Y - (360 / Gloable.parent.LevelEditorZoom)) / Game1.scale);
                            temp[i].Position.Z = -0.1f;
                            temp[i].TextureCoordinate = verts[i].TextureCoordinate;
                            temp[i].Color = verts[i].Color * 0.5f;
                        }
                        graphicsDevice.DrawUserPrimitives(PrimitiveType.TriangleList, temp, 0, vertstorender);
                    }
                }
            }
        }

        public void DrawPoints (ref SpriteBatch sb , ref CameraClass cam)
        {
        }

        /// <summary>
        /// Writes one vertex at vertcounter and advances it. It needs verts to have room, body to
        /// be non-null and textureid to be a valid texture index.
        /// </summary>
        private void AddVertex(Vector2 vertex)
        {
            // Position relative to the centroid, with Y flipped, divided by Game1.scale, at the
            // same depth used in Render.
            verts[vertcounter].Position = new Vector3((vertex - new Vector2(center.X, -center.Y)) / Game1.scale, -0.1f);
            // UV follows the world position at build time: local offset plus body position with Y
            // flipped, divided by Game1.scale, texturescale and texture width/64, then rotated by
            // texturerotation. Example: a 128-pixel-wide texture halves the coordinates. A larger
            // texturescale stretches the texture.
            verts[vertcounter].TextureCoordinate = Vector2.Transform((((vertex + new Vector2(-center.X, center.Y)) - new Vector2(-body.Position.X, body.Position.Y)) / Game1.scale) / texturescale * 1 / ((float)Game1.PlatformTextures[textureid].Width / 64) , Matrix.CreateRotationZ(texturerotation));
            verts[vertcounter].Color = Colour;
            vertcounter++;
        }

        /// <summary>
        /// Rebuilds mesh and border sprites from the current geom vertices, picking up changes to
        /// RemoveBoarders, border ids or Colour.
        /// </summary>
        public void UpdateBorder()
        {
            Vertices temp = new Vertices();
            for (int i = 0; i < Col.LocalVertices.Count; i++)
            {
                temp.Add(Col.LocalVertices[i] + center);
            }
            BuildPoligonTexture(temp,center);
        }
        #endregion

        /// <summary>
        /// Returns a point 100 units from a vertex, along the averaged perpendicular of its two
        /// adjacent edges, with wrap-around at both ends of the list. Example: vertex (10,0),
        /// previous (0,0), next (10,10) gives edge angles 0 and π/2. The rotated (0,-10) vectors
        /// are (0,-10) and (10,0), the result direction is (-0.707,0.707), and the point returned
        /// is (-60.7,70.7).
        /// </summary>
        public static Vector2 CalculateNewTrianglePoint(int nearestpoint,GameObjectsClass platform)
        {
            List<Vector2> points = new List<Vector2>();
            List<float> angles = new List<float>();

            Vector2 center = platform.Col.WorldVertices[nearestpoint];

            if (nearestpoint > 0)
            {
                points.Add(platform.Col.WorldVertices[nearestpoint-1]);
            }
            else
            {
                points.Add(platform.Col.WorldVertices[platform.Col.WorldVertices.Count - 1]);
            }


            if (nearestpoint < platform.Col.WorldVertices.Count -1)
            {
                points.Add(platform.Col.WorldVertices[nearestpoint + 1]);
            }
            else
            {
                points.Add(platform.Col.WorldVertices[0]);
            }

            Vector2 prevedge = center - points[0];
            Vector2 nextedge = points[ 1] - center;
            angles.Add((float)Math.Atan2(prevedge.Y, prevedge.X));
            angles.Add((float)Math.Atan2(nextedge.Y, nextedge.X));

            
           Vector2 angleofnormal = (Vector2.Transform(new Vector2(0, -10), Matrix.CreateRotationZ(angles[0])) + Vector2.Transform(new Vector2(0, -10), Matrix.CreateRotationZ(angles[1])));
           Vector2 NewNormal = -(angleofnormal / 2);
           NewNormal.Normalize();

           return (100 * NewNormal) + platform.Col.WorldVertices[nearestpoint];
        }

        public List<MorphState> EditorMorphigStates
        {
            get
            {
                return MorphingStates;
            }
        }

        public void AddNewState(List<Vector2> points)
        {
            MorphingStates.Add(new MorphState(points));
        }

        /// <summary>
        /// Interpolates each point from state start to state end and applies the result with
        /// ModifyVerts. It needs at least two states, and state end must have at least as many
        /// points as start. Example: amount 0.25 between (0,0) and (100,40) gives (25,10).
        /// </summary>
        public void Morph(int start, int end, float amount)
        {
            if (currentskip < skipamount)
            {
                currentskip++;
                return;
            }
            currentskip = 0;
            // Clamps amount to the range 0 to 1, so values outside it hold the start or end shape.
            if (amount > 1.0f)
            {
                amount = 1.0f;
            }
            if (amount < 0.0f)
            {
                amount = 0.0f;
            }
            
            List<Vector2> tempverts = new List<Vector2>();
            if (MorphingStates.Count > 1)
            {
                for (int i = 0; i < MorphingStates[start].points.Count ; i++)
                {
                    tempverts.Add(MorphingStates[start].points[i] + ((MorphingStates[end].points[i] - MorphingStates[start].points[i]) * amount));
                }

                // ModifyVerts subtracts center from these points and rebuilds the mesh and
                // borders.
                ModifyVerts(tempverts);
            }
        }

        /// <summary>
        /// Throws if i is not a valid state index.
        /// </summary>
        public void RemoveState (int i)
        {
            MorphingStates.RemoveAt(i);
        }

        /// <summary>
        /// Moves the listed points of one state by moveamout and ignores indexes beyond that
        /// state's point count. Only an empty state list returns early; id must still be valid
        /// otherwise.
        /// </summary>
        public void ModifyState(int id, Vector2 moveamout, List<int> points)
        {
            if (MorphingStates.Count == 0)
            {
                return;
            }
            foreach (int item in points)
            {
                if (item < MorphingStates[id].points.Count)
                {
                    MorphingStates[id].points[item] = MorphingStates[id].points[item] + moveamout;
                }
            }
        }
    }

}
