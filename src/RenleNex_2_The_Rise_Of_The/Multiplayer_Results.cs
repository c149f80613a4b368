/*
 * Value type holding five integers for wins, losses, draws, experience gained and credits gained.
 * Because it is a struct, assigning it or passing it by value copies all five fields, so changes
 * to a copy leave the original unchanged.
 */
using System.ComponentModel.Design;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using Spine;

namespace RenleNex_2_The_Rise_Of_The
{
    public struct Multiplayer_Results
    {
        public int Win;
        public int Lost;
        public int Drawn;
        public int ExpGain;
        public int CreditsGained;
    }
}
