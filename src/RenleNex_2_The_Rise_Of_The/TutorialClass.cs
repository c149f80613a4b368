/*
 * Builds a fixed table of tutorial text in the constructor: each NewTutorial call starts a row,
 * and each AddLine fills the next cell of that row. The first call keeps row 0, because
 * TutorialNumber and LineNumber are both still 0; each later call moves to the next row. The seven
 * calls fill rows 0 to 6 and leave TutorialNumber at 6.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Controllers;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.DebugViews;
using FarseerGames.FarseerPhysics.Mathematics;
using FarseerGames.FarseerPhysics.Factories;

namespace RenleNex_2_The_Rise_Of_The
{
    public class TutorialClass
    {
        /// <summary>
        /// A row holds at most 10 cells, the heading plus nine lines. Writing more cells, or more
        /// than 10 rows, throws IndexOutOfRangeException.
        /// </summary>
        const int MaxTutorials = 10;
        byte LineNumber;
        /// <summary>
        /// The Turotial being displayed
        /// </summary>
        public byte TutorialNumber;


        /// <summary>
        /// The Tutorials get words added to them here.
        /// </summary>
        public string[,] Text = new string[MaxTutorials, 10];

        void NewTutorial(string heading)
        {
            if (TutorialNumber == 0 && LineNumber == 0)
            { } else
            TutorialNumber++;
            LineNumber = 0;
            // Every tutorial here passes an empty heading, so cell 0 is empty and the lines start
            // at cell 1. Unused cells stay null.
            Text[TutorialNumber, LineNumber] = heading.ToUpper();
            LineNumber++;
        }
        void AddLine(string line)
        {
            Text[TutorialNumber, LineNumber] = line;
            LineNumber++;
        }

        public TutorialClass()
        {
            NewTutorial("");
            AddLine("Hint");
            AddLine("Try changing gravity around the soldiers");
            AddLine("to stun them!");
            NewTutorial("");
            AddLine("[Dr Rove] Ahead of you is a Gravity Field. ");
            AddLine("[Dr Rove] That is why there is a box on the ceiling.");
            AddLine("[Dr Rove] You have the abilty to see the Gravitron particles.");
            AddLine("[Dr Rove] Just Press the B button and the direction the particles.");
            // This continues the previous line's sentence, because one sentence can span two
            // cells.
            AddLine("flow in is the direction of the gravity field.");

            NewTutorial("");
            AddLine("[Dr Rove] Do you see that glowing token? ");
            AddLine("[Dr Rove] Collect enough of these to upgrade your abiltiys.");
            NewTutorial("");
            AddLine("[Dr Rove] Can't get past? ");
            AddLine("[Dr Rove] Try using your gravity bending to lift" );
            AddLine("it up out of the way.");
            NewTutorial("");
            AddLine("Due to quarantine protocols, Teleporters");
            AddLine("with bio filters will be used throughout" );
            AddLine("this facility.");
            NewTutorial("");
            AddLine("[Dr Rove] If you get stuck try using your");
            AddLine("abilities to pull the box down.");
            AddLine("You will then be able to get to the next ledge");
            NewTutorial("");
            AddLine("Get as high as you can in 20 seconds");
        }
    }

}
