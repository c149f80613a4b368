/*
 * Keeps its own copy of a list of 2D points, so later changes to the source list leave it
 * unchanged.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace RenleNex_2_The_Rise_Of_The
{
    public class MorphState : Object
    {
        public List<Vector2> points = new List<Vector2>();

        public MorphState(List<Vector2> p)
        {
            foreach (Vector2 sp in p)
            {
                points.Add(sp);
            }
        }
    }
}
