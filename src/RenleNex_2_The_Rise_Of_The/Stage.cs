/*
 * Holds a stage's level ids in the order they were added, plus a count of unlocked levels.
 * AddLevel takes a race mode but keeps only the id.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using RenleNex_2_The_Rise_Of_The;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;

namespace RenleNex_2_The_Rise_Of_The
{
    public class Stage
    {
        public List<int> LevelIds = new List<int>();
        
        public int NumberOfLevelsUnlocked;

        public void AddLevel(RaceType mode, int id)
        {
            LevelIds.Add(id);            
        }
    }
}
