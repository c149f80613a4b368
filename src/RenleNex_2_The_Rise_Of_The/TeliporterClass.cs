/*
 * Stores a teleporter's rectangle and link code and acts on that link. A nonnegative code moves a
 * position, or the bodies of Cat10 physics shapes, by the offset between this teleporter and the
 * one at that index in the global list. Some negative codes load a level or the start point
 * instead.
 */
using System;
using Microsoft.Xna.Framework;

namespace RenleNex_2_The_Rise_Of_The
{
    public class TeliporterClass
    {
        #region Varibals
        public Boolean Selected = false;
        /// <summary>
        /// -1 matches no branch of either Teleport overload, so an unlinked teleporter does
        /// nothing. SetLinkTo stores any value, and checks happen only when Teleport runs.
        /// </summary>
        public int LinkToTeliporter = -1;

        public Rectangle Rect;
        #endregion


        public TeliporterClass(Rectangle inrectangle)
        {
            Rect = inrectangle;
        }

        public void SetLinkTo(int id)
        {
            LinkToTeliporter = id;
        }


        public void Teleport(ref Vector2 pos)
        {
            if (LinkToTeliporter == -3)
            {
                Gloable.parent.LevelSavingLoading.Load(Gloable.parent._currentfilepath + "a", false);
            }
            else if (LinkToTeliporter == -2)
            {
                Gloable.parent.GameMode = false;
                CheckPoint.LoadStartPoint();
            }
            else
            {
                if (LinkToTeliporter >= 0)
                {
                    // The index must be below TeleporterPointer and the slot must be non-null. The
                    // offset is the difference of the two rectangles' top-left corners, so pos
                    // keeps its place relative to the teleporter: own Rect at (100, 50) and target
                    // at (400, 20) give pos += (300, -30).
                    if (LinkToTeliporter < Gloable.parent.TeleporterPointer)
                    {
                        if (Gloable.parent.GameTeleporters[LinkToTeliporter] != null)
                        {
                            Vector2 newpos = Vector2.Zero;
                            newpos.X = Gloable.parent.GameTeleporters[LinkToTeliporter].Rect.X - Rect.X;
                            newpos.Y = Gloable.parent.GameTeleporters[LinkToTeliporter].Rect.Y - Rect.Y;
                            pos += newpos;
                        }

                    }
                }
            }
        }


        /// <summary>
        /// Here -2 does nothing, while -4 and -5 act as -2 does in the ref overload.
        /// </summary>
        public void Teleport()
        {
            if (LinkToTeliporter == -5)
            {
                Gloable.parent.GameMode = false;
                CheckPoint.LoadStartPoint();
            }
            else if (LinkToTeliporter == -4)
            {
                Gloable.parent.GameMode = false;
                CheckPoint.LoadStartPoint();
            }
            else if (LinkToTeliporter == -3)
            {
                Gloable.parent.LevelSavingLoading.Load(Gloable.parent._currentfilepath + "a", false);
            }
            else if (LinkToTeliporter == -2)
            {
                
            }
            else
            {
                if (LinkToTeliporter >= 0)
                {
                    if (LinkToTeliporter < Gloable.parent.TeleporterPointer)
                    {
                        if (Gloable.parent.GameTeleporters[LinkToTeliporter] != null)
                        {
                            // The nested call repeats the same checks and, since the link is
                            // nonnegative, only adds the offset to this zero vector.
                            Vector2 Movement = Vector2.Zero;
                            // The bike, its wheels and the rider (all Cat10) shift as the ref overload shifts a point.
                            Teleport(ref Movement);
                            foreach (FarseerGames.FarseerPhysics.Collisions.Geom g in Gloable.parent.physicsSimulator.GeomList)
                                if (g.CollisionCategories == FarseerGames.FarseerPhysics.Collisions.CollisionCategory.Cat10) g.Body.Position += Movement;
                        }

                    }
                }
            }
        }
    }
}
