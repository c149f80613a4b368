/*
 * Holds the game's textures in public fields so drawing code can reach them through one object.
 * The constructor loads the finish flag animation, the flames, the forest background, the timer
 * and the three medal textures from the parent game's ContentManager. The other texture fields are
 * not set here. KeyTextures is filled only by LoadKeys, which maps each listed key to its keyboard
 * image.
 */
using System.Collections.Generic;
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
using BelreRo;

namespace RenleNex_2_The_Rise_Of_The
{
    public class TextureList
    {
        const int MaxTextures = 1;
       public Texture2D Player;
       public Texture2D Textures;
       public Texture2D TokenTexture;
       public Texture2D Level_Editor_Tile_Selected;
       public Texture2D Gui_Point_Mode;
        public Texture2D Level_Editor_Gui_Hurt;
        public Texture2D Texture_Level_Editor_Arrow;
       public Texture2D Texture_level_Editor_Is_Start;
       public Texture2D Texture_level_Editor_Is_End;
      public Texture2D Texture_level_Joint;
        public Texture2D Camera_Bonds_Ver;
        public Texture2D Camera_Bonds_Hor;
        public Texture2D Camera_bb;
        public Texture2D Camera_lb;
        public Texture2D Camera_rb;
        public Texture2D Camera_ub ;
        public Texture2D Shader_Texture_Night_Mask ;
        public Texture2D Gui_Timer;
        public Texture2D Gui_Logo;
        public Texture2D Gui_In_game_Menu_Box;
        public Texture2D Gui_Coin_Texture;
        /// <summary>
        /// Fixed at three entries, all filled by the constructor.
        /// </summary>
        public Texture2D[] Medals = new Texture2D[3];
        public Texture2D Background;
        /// <summary>
        /// Flames and FinishFlag are static, so each new TextureList reloads them and replaces the
        /// values every instance sees.
        /// </summary>
        public static Texture2D Flames;
        public static AnimatedTexture2D FinishFlag;

        private void LoadKey(Microsoft.Xna.Framework.Content.ContentManager Content, Keys key, string path)
        {
            // Dictionary.Add throws if the key is already present, so LoadKeys can run only once
            // per instance.
            KeyTextures.Add(key, Content.Load<Texture2D>("imgs\\gui\\windows\\kb\\" + path));
        }
        private void LoadKeys(Microsoft.Xna.Framework.Content.ContentManager content)
        {
            // Each key maps to a texture in imgs\gui\windows\kb, for example Keys.Escape to "esc".
            LoadKey(content, Keys.A, "a");
            LoadKey(content, Keys.S, "s");
            LoadKey(content, Keys.W, "w");
            LoadKey(content, Keys.D, "d");
            LoadKey(content, Keys.R, "r");
            LoadKey(content, Keys.Enter, "enter");
            LoadKey(content, Keys.Up , "up");
            LoadKey(content, Keys.Down, "down");
            LoadKey(content, Keys.Left, "left");
            LoadKey(content, Keys.Right , "right");
            LoadKey(content, Keys.Escape, "esc");
            LoadKey(content, Keys.Space , "space");
            LoadKey(content, Keys.LeftShift, "shift");
        }

        public Dictionary<Keys, Texture2D> KeyTextures = new Dictionary<Keys,Texture2D>();

        public TextureList(Game1 parent)
        {
            FinishFlag = new AnimatedTexture2D(parent.Content.Load<Texture2D>("imgs\\backdrops\\flag"), 7, 0.2f);
            FinishFlag.Looped = true;
            Flames = parent.Content.Load<Texture2D>("imgs\\Vehicles\\flames");
            Background = parent.Content.Load<Texture2D>("pallet\\forest\\bg_00");
            Gui_Timer = parent.Content.Load<Texture2D>("imgs\\gui\\TImer");
            // The medals are indexed gold, silver, bronze, following the asset names.
            Medals[0] = parent.Content.Load<Texture2D>("imgs\\gui\\goldmedal");
            Medals[1] = parent.Content.Load<Texture2D>("imgs\\gui\\silvermedal");
            Medals[2] = parent.Content.Load<Texture2D>("imgs\\gui\\bronzemedal");
        }
    }
}
