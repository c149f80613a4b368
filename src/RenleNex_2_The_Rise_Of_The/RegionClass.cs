/*
 * A rectangular level region that fires its list of triggers when the player's bike frame enters
 * it. It then keeps updating those triggers each frame until none of them is still active. Regions
 * update only while the frame is moving and the rider is on the bike. Morph-type regions also set
 * the static InMorphRegion flag and show the morph tutorial the first time. Reset returns the
 * region and its triggers to their starting state for a replay.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;

namespace RenleNex_2_The_Rise_Of_The
{
    public class RegionClass
    {
        /// <summary>
        /// Shared animation template; it must be set before any region is built, since each
        /// instance takes its texture.
        /// </summary>
        public static AnimatedTexture2D Sprite;
        public AnimatedTexture2D sprite;
        public bool IsCheckpoint;
        public static bool InMorphRegion;

        public static byte Editor_Test_Type;

        public bool Selected;
        private bool Finished;
        private bool Activated;

        public static bool Editor_Test = false;

        /// <summary>
        /// 0 is a normal region; any other value is treated as a morph region.
        /// </summary>
        public byte Type; // Normal or Morph
        public Rectangle Rect;
        public List<Trigger> Triggers;

        public void Reset()
        {
            Activated = false;
            sprite.Reset();
            sprite.animate = false;

            for (int i = 0; i < Triggers.Count; i++)
            {
                Triggers[i].Reset();
            }

            Finished = false;
        }

        public RegionClass(Vector2 pos)
        {
            Type = 0;
            // A 100x100 box centred on pos.
            Rect = new Rectangle((int)pos.X - 50, (int)pos.Y - 50, 100, 100);
            Triggers = new List<Trigger>();
            sprite = new AnimatedTexture2D(Sprite.sprite, 5, 0.1f);
            sprite.animate = false;
            sprite.Looped = false;
        }

        public void Update(ref float dt)
        {
            
            // A static frame body or a rider off the bike pauses the region entirely, including
            // its running triggers.
            if (!Gloable.parent.Player1.Body.Frame_body.IsStatic && Gloable.parent.Player1.Body.Rider.OnBike)
            {
                // After activation the region only drives its triggers. Finished turns true on the
                // first update in which no trigger is still active, and from then on the region
                // does nothing until Reset.
                if (Activated)
                {
                    //Confirm the Trigger has finished
                    if (Finished)
                    {
                        return;
                    }
                    Finished = true;
                    for (int i = 0; i < Triggers.Count; i++)
                    {
                        Triggers[i].Update(ref dt);

                        if (Triggers[i].Activated)
                        {
                            Finished = false;
                        }
                    }
                    return;
                }

                // The frame position is truncated to whole units for Contains. Triggers activated
                // here start updating on the next call.
                Point pos = new Point((int)Gloable.parent.Player1.Body.Frame_body.Position.X, (int)Gloable.parent.Player1.Body.Frame_body.Position.Y);
                if (Rect.Contains(pos))
                {
                    if (Type == 0)
                    {
                        Activated = true;
                        for (int i = 0; i < Triggers.Count; i++)
                        {
                            Triggers[i].Actiavte();

                            // A type 6 trigger creates a checkpoint, so the region's sprite
                            // animation is started with it.
                            if (Triggers[i].Type == 6)
                            {
                                sprite.animate = true;
                            }
                        }
                    }
                    else // This region is morph point
                    {
                        // The tutorial flag lives in player stats, so the tutorial shows once per
                        // profile.
                        if (!Gloable.parent.Player1.Stats.ShowenMorphTutorial)
                        {
                            Gloable.parent.Player1.Stats.ShowenMorphTutorial = true;
                            Gloable.parent.ShowingMorphTutorial = true;
                        }
                        InMorphRegion = true;
                        Activated = true;
                        for (int i = 0; i < Triggers.Count; i++)
                        {
                            Triggers[i].Actiavte();
                        }
                    }
                }
            }
        }

    }
}
