/*
 * Lays out, animates and draws the on-screen driving controls for a 1280×720 screen, plus
 * keyboard-help overlays. LoadContent loads the six control textures and stores their unscaled
 * rectangles in the Origin fields. SetScale then settles HudScale, and CalculateHUDPostions
 * resizes every control from those originals and derives larger click rectangles, so LoadContent
 * must run first. Draw turns the public Is* flags, which nothing here sets, into per-control
 * opacity that rises toward full while a flag is set and falls back to half when it is cleared.
 * All state is static and shared.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace RenleNex_2_The_Rise_Of_The
{
    public class HUD
    {
        public float ScreenYOffset = 20;
        static public Rectangle SteerArea;
        // Location/size steering control

        static public Rectangle AccArea;
        // Location/size acc control image

        static public Rectangle BrakeArea;
        // Location/size brake control image

        static public Rectangle ReversArea;
        // Location/size revese control image

        static public Rectangle BoostArea;
        // Location/size boost control image

        static public Rectangle AccAreaClick;
        // collusion area

        static public Rectangle BrakeAreaClick;
        // collusion area

        static public Rectangle ReversAreaClick;
        // collusion area

        static public Rectangle BoostAreaClick;
        // collusion area

        static public Rectangle SteerAreaClick;
        // collusion area

        static public Rectangle ResetArea;
        // collusion area

        static Texture2D Boost;
        static Texture2D Acc;
        static Texture2D Reverse;
        static Texture2D Brake;
        static Texture2D Steer;
        static Texture2D Reset;
        /// <summary>
        /// Stays at -1 until SetScale runs. CalculateHUDPostions multiplies every size by it, so it
        /// must be set before positions are computed.
        /// </summary>
        static public float HudScale = -1f;
        // how big the hud is

        static public Rectangle OriginSteerArea;
        // Location/size steering control images for scalling


        static public Rectangle OriginAccArea;
        // Location/size acc control images for scalling


        static public Rectangle OriginBrakeArea;
        // Location/size brake control images for scalling

        static public Rectangle OriginReversArea;
        // Location/size revese control images for scalling

        static public Rectangle OriginBoostArea;
        // Location/size boost control images for scalling

        static public bool IsBoosting=false;
        static public bool IsAcc=false;
        static public bool IsReversing=false;
        static public bool IsBrakeing=false;
        static public bool IsSteering=false;
        /// <summary>
        /// Opacity of each control. Draw keeps steer, accelerate, brake and reverse between about
        /// 0.5 and 1, and boost is held at 0.1 while boost power is at or below 1.
        /// </summary>
        static float steeringfade=0.5f;
        static float accfade=0.5f;
        static float brakefade=0.5f;
        static float reversefade=0.5f;
        static float boostfade=0.1f;
        static public bool ShowingHUDOptions=false;
        /// <summary>
        /// Phase of the blinking prompt in DrawKeys, kept within (-1, 1].
        /// </summary>
        static float flasher = 0f;

        /// <summary>
        /// Places each control at fixed unscaled positions on the 1280×720 layout and copies those
        /// rectangles into the Origin fields, of which CalculateHUDPostions reads only the sizes.
        /// The steer hit area starts at the left edge, is 200 px wider than the image and extends
        /// 50 px above and below it.
        /// </summary>
        public static void LoadContent( Microsoft.Xna.Framework.Content.ContentManager Content)
        {
            Steer = Content.Load<Texture2D>(@"imgs\gui\HUD\steering");
            SteerArea = new Rectangle(50, 400, Steer.Width, Steer.Height);
            OriginSteerArea = SteerArea;
            SteerAreaClick = SteerArea;
            SteerAreaClick.X = 0;
            SteerAreaClick.Width += 200;
            SteerAreaClick.Y -= 50;
            SteerAreaClick.Height += 100;



            Acc = Content.Load<Texture2D>(@"imgs\gui\HUD\drive");
            AccArea = new Rectangle(1090, 600, Acc.Width, Acc.Height);

            AccAreaClick = AccArea;
            // The accelerate hit area reaches the bottom-right corner: 1280 - 1090 = 190 wide and
            // 720 - 600 = 120 tall. Brake, reverse and boost hit areas are first set by
            // CalculateHUDPostions.
            AccAreaClick.Width = 1280 - AccAreaClick.X;
            AccAreaClick.Height = 720 - AccAreaClick.Y;

            OriginAccArea = AccArea;

            Brake = Content.Load<Texture2D>(@"imgs\gui\HUD\brake");
            BrakeArea = new Rectangle(930, 600, Brake.Width, Brake.Height);
            OriginBrakeArea = BrakeArea;

            Reverse = Content.Load<Texture2D>(@"imgs\gui\HUD\reverse");
            ReversArea = new Rectangle(930, 530, Reverse.Width, Reverse.Height);
            OriginReversArea = ReversArea;

            Boost = Content.Load<Texture2D>(@"imgs\gui\HUD\boost");
            BoostArea = new Rectangle(1090, 530, Boost.Width, Boost.Height);
            OriginBoostArea = BoostArea;

            Reset = Content.Load<Texture2D>(@"imgs\gui\HUD\reset");
            ResetArea = new Rectangle(0, 0, 150, 130);
        }


        /// <summary>
        /// A stored HUDScale of 0 means no scale has been saved yet. In that case the incoming
        /// scale, with values above 1.5 reduced to 1.5, becomes both HudScale and the saved stat.
        /// Later calls reuse the stat and ignore their argument, and positions are recomputed
        /// either way.
        /// </summary>
        static public void SetScale(float scale)
        {
            if (Gloable.parent.Player1.Stats.HUDScale == 0)
            {
                //cap it between 1 and 1.5
                if (scale > 1.5f)
                {
                    scale = 1.5f;
                }              

                HudScale = scale;
                Gloable.parent.Player1.Stats.HUDScale = scale;
            }
            else
            {
                HudScale = Gloable.parent.Player1.Stats.HUDScale;
            }
            CalculateHUDPostions();
        }

        public static void CalculateHUDPostions()
        {
            int ScreenHeight = 720;
            int allignmenty = ScreenHeight - Gloable.parent.Player1.Stats.HUDOffset;
            SteerArea.Width = Convert.ToInt32(OriginSteerArea.Width * HudScale);
            SteerArea.Height = Convert.ToInt32(OriginSteerArea.Height * HudScale);
            SteerArea.Y = allignmenty - SteerArea.Height;
            SteerArea.X = (int)(50 * HudScale);
            SteerAreaClick = SteerArea;
            SteerAreaClick.X = 0;
            SteerAreaClick.Width += 200;
            // The steering hit area covers the whole lower half of the screen from the left edge,
            // 200 px wider than the image.
            SteerAreaClick.Y = ScreenHeight / 2;
            SteerAreaClick.Height = ScreenHeight / 2;

            const int ScreenWidth = 1280;
            int allignmentx = (int)(ScreenWidth - (50 * HudScale));

            AccArea.Width = Convert.ToInt32(OriginAccArea.Width * HudScale);
            AccArea.Height = Convert.ToInt32(OriginAccArea.Height * HudScale);
            AccArea.X = allignmentx - AccArea.Width;
            AccArea.Y = allignmenty - AccArea.Height;
            AccAreaClick = AccArea;
            // The accelerate hit area starts at y 300, 60 px above mid-screen, so its 420 px
            // height reaches the bottom edge, and it extends to the right edge.
            AccAreaClick.Y = (ScreenHeight / 2) - 60;
            AccAreaClick.Width = ScreenWidth - AccArea.X;
            AccAreaClick.Height = 420;

            BrakeArea.Width = Convert.ToInt32(OriginBrakeArea.Width * HudScale);
            BrakeArea.Height = Convert.ToInt32(OriginBrakeArea.Height * HudScale);
            // Brake sits left of accelerate with a gap of 20×scale and shares its bottom line. Its
            // hit area extends down to the screen bottom.
            BrakeArea.X = (int)(AccArea.X - (20 * HudScale) - BrakeArea.Width);
            BrakeArea.Y = allignmenty - BrakeArea.Height;
            BrakeAreaClick = BrakeArea;
            BrakeAreaClick.Height = ScreenHeight - BrakeAreaClick.Y;

            BoostArea.Width = Convert.ToInt32(OriginBoostArea.Width * HudScale); ;
            BoostArea.Height = Convert.ToInt32(OriginBoostArea.Height * HudScale);
            BoostArea.X = allignmentx - BoostArea.Width;
            // Boost sits above accelerate with the same 20×scale gap, and its hit area extends to
            // the right edge.
            BoostArea.Y = (int)(AccArea.Y - (20 * HudScale) - BoostArea.Height);
            BoostAreaClick = BoostArea;
            BoostAreaClick.Width = ScreenWidth - BoostAreaClick.X;

            ReversArea.Width = Convert.ToInt32(OriginReversArea.Width * HudScale);
            ReversArea.Height = Convert.ToInt32(OriginReversArea.Height * HudScale);
            // Because this subtracts brake's width from the same point, reverse gets brake's x,
            // and it gets boost's y; its hit area is just its image.
            ReversArea.X = (int)(AccArea.X - (20*HudScale) - BrakeArea.Width);
            ReversArea.Y = (int)(AccArea.Y - (20 * HudScale) - BoostArea.Height);
            ReversAreaClick = ReversArea;
            
        }

        /// <summary>
        /// Updates each control's fade from its flag and dt before drawing, so opacity changes by
        /// one unit per second. A fade can pass its 1 or 0.5 bound by up to one frame's dt.
        /// </summary>
        public static void Draw(ref SpriteBatch sb, float dt)
        {
            //draw fade
            if (Gloable.parent.Player1.BoostPower <= 1)
            {
                // While boost power is at or below 1 the boost icon stays at 0.1. Once power
                // exceeds 1 it jumps to at least 0.49 and then rises and falls like the other
                // controls.
                boostfade = 0.1f;
            }
            else
            {
                if (boostfade < 0.49f)
                {
                    boostfade = 0.49f;
                }
                if (IsBoosting)
                {
                    if (boostfade < 1)
                    {
                        boostfade += dt;
                    }
                }
                else
                {
                    if (boostfade > 0.5f)
                    {
                        boostfade -= dt;
                    }
                }
            }
            if (IsAcc)
            {
                if (accfade < 1)
                {
                    accfade += dt;
                }
            }
            else
            {
                if (accfade > 0.5f)
                {
                    accfade -= dt;
                }
            }
            if (IsBrakeing)
            {
                if (brakefade < 1)
                {
                    brakefade += dt;
                }
            }
            else
            {
                if (brakefade > 0.5f)
                {
                    brakefade -= dt;
                }
            }
            if (IsReversing)
            {
                if (reversefade < 1)
                {
                    reversefade += dt;
                }
            }
            else
            {
                if (reversefade > 0.5f)
                {
                    reversefade -= dt;
                }
            }
            if (IsSteering)
            {
                if (steeringfade < 1)
                {
                    steeringfade += dt;
                }
            }
            else
            {
                if (steeringfade > 0.5f)
                {
                    steeringfade -= dt;
                }
            }
            sb.Draw(Steer, new Rectangle(SteerArea.X, SteerArea.Y, SteerArea.Width, SteerArea.Height), Color.White*steeringfade);
            sb.Draw(Acc, AccArea, Color.White * accfade);
            sb.Draw(Boost, BoostArea, Color.White * boostfade);

            if (Gloable.parent.Player1.BoostCoolDown > 0)
            {
                // The red overlay skips the top (1 - boosttimer/BoostCoolDown) of the texture and
                // stretches the remaining bottom strip over the whole boost area. Example: texture
                // height 100 and a ratio of 0.3 give clipy 70, so rows 70 to 99 are drawn red.
                int clipy = Boost.Height - Convert.ToInt32(Gloable.parent.Player1.boosttimer / (Gloable.parent.Player1.BoostCoolDown) * Boost.Height);
                sb.Draw(Boost, BoostArea, new Rectangle(0, clipy, Boost.Width, Boost.Height - clipy), Color.Red * boostfade);
            }

            sb.Draw(Brake, BrakeArea, Color.White * brakefade);
            sb.Draw(Reverse, ReversArea, Color.White * reversefade);

            // The reset button shows while the player's body is not static or a checkpoint exists,
            // and it is drawn at x 50 rather than at ResetArea's x.
            if (!Gloable.parent.Player1.Body.Frame_body.IsStatic || CheckPoint.HaveCheckpoint)
            {
                sb.Draw(Reset, new Vector2(50, ResetArea.Y), Color.White);
            }
        }

        /// <summary>
        /// Draws a keyboard style button
        /// </summary>
        /// <param name="sb">being used spritebatch to draw with</param>
        /// <param name="pos">position of button</param>
        /// <param name="text">text displayed in button</param>
        public static void DrawKey(ref SpriteBatch sb, Vector2 pos, string text)
        {
            // Draws a grey 80×80 square. Using half the text's measured size as its origin centres
            // the text on pos + (40, 40), the middle of the square.
            sb.Draw(Gloable.parent.dottexture, new Rectangle(Convert.ToInt32(pos.X), Convert.ToInt32(pos.Y), 80, 80), new Color(100, 100, 100));
            Vector2 len = Gloable.parent.FontPack.GameFont.MeasureString(text) * 0.5f;
            sb.DrawString(Gloable.parent.FontPack.GameFont, text, pos + new Vector2(40, 40), Color.White, 0f, len, 1f, SpriteEffects.None, 0f);
        }

        /// <summary>
        /// Draws a keyboard style button
        /// </summary>
        /// <param name="sb">being used spritebatch to draw with</param>
        /// <param name="pos">position of button</param>
        /// <param name="text">text displayed in button</param>
        /// <param name="width">specifies width of the button</param>
        public static void DrawKey(ref SpriteBatch sb, Vector2 pos, string text, int width)
        {
            // Same key as the square one but width pixels wide, with the text centred at width /
            // 2.
            sb.Draw(Gloable.parent.dottexture, new Rectangle(Convert.ToInt32(pos.X), Convert.ToInt32(pos.Y), width, 80), new Color(100, 100, 100));
            Vector2 len = Gloable.parent.FontPack.GameFont.MeasureString(text) * 0.5f;
            sb.DrawString(Gloable.parent.FontPack.GameFont, text, pos + new Vector2(width * 0.5f, 40), Color.White, 0f, len, 1f, SpriteEffects.None, 0f);
        }

        /// <summary>
        /// Draws a keyboard style button
        /// </summary>
        /// <param name="sb">being used spritebatch to draw with</param>
        /// <param name="pos">position of button</param>
        /// <param name="text">text displayed in button</param>
        /// <param name="scale">specifies how big the button is</param>
        public static void DrawKey(ref SpriteBatch sb, Vector2 pos, string text, float scale)
        {
            // Scales both the square and the text, so the text centre moves to 40×scale.
            sb.Draw(Gloable.parent.dottexture, new Rectangle(Convert.ToInt32(pos.X), Convert.ToInt32(pos.Y), (int)(80 * scale), (int)(80 * scale)), new Color(100, 100, 100));
            Vector2 len = Gloable.parent.FontPack.GameFont.MeasureString(text) * 0.5f;
            sb.DrawString(Gloable.parent.FontPack.GameFont, text, pos + (new Vector2(40, 40) * scale), Color.White, 0f, len, scale, SpriteEffects.None, 0f);
        }


        /// <summary>
        /// Draws the keyboard controls image and text
        /// </summary>
        /// <param name="sb">being used spritebatch to draw with</param>
        /// <param name="dt">previous frame time used for fade out effect</param>
        /// 
        public static void DrawKeys(ref SpriteBatch sb, float dt)
        {
            // flasher rises by dt and wraps from just over 1 to just over -1, so the prompt's
            // opacity, flasher², fades from full to zero and back over each 2 s cycle. Example:
            // 1.01 becomes -0.99, which gives opacity about 0.98, and opacity reaches 0 about a
            // second later.
            flasher+=(dt);
            if (flasher > 1f)
            {
                flasher -= 2f;
            }
            //background plate
            sb.Draw(Gloable.parent.dottexture, new Rectangle(0, 200, 1280, 370), Color.Black * 0.4f);
            //title
            sb.DrawString(Gloable.parent.FontPack.GameFont, "Keyboard Controles", new Vector2(643, 253), Color.Black, 0f, Gloable.parent.FontPack.GameFont.MeasureString("Keyboard Controles") * 0.5f, 1f, SpriteEffects.None, 0f);
            // The black string before this is the same text offset 3 px down and right and drawn
            // first, so this white copy sits on a drop shadow; the prompt lines below use the same
            // trick.
            sb.DrawString(Gloable.parent.FontPack.GameFont, "Keyboard Controles", new Vector2(640, 250), Color.White, 0f, Gloable.parent.FontPack.GameFont.MeasureString("Keyboard Controles") * 0.5f, 1f, SpriteEffects.None, 0f);
            //accelerate
            DrawKey(ref sb, new Vector2(100, 305), "W");
            // Keys are spaced 333 px apart across the screen, and each label is roughly centred
            // under its key.
            sb.DrawString(Gloable.parent.FontPack.GameFont, "Accelerate", new Vector2(140, 420), Color.White, 0f, Gloable.parent.FontPack.GameFont.MeasureString("Accelerate") * 0.5f, 1f, SpriteEffects.None, 0f);
            //Brake
            DrawKey(ref sb, new Vector2(433, 305), "S");
            sb.DrawString(Gloable.parent.FontPack.GameFont, "Brake", new Vector2(473, 420), Color.White, 0f, Gloable.parent.FontPack.GameFont.MeasureString("Brake") * 0.5f, 1f, SpriteEffects.None, 0f);
            //Steer left
            DrawKey(ref sb, new Vector2(766, 305), "A");
            sb.DrawString(Gloable.parent.FontPack.GameFont, "Steer Left", new Vector2(800, 420), Color.White, 0f, Gloable.parent.FontPack.GameFont.MeasureString("Steer Left") * 0.5f, 1f, SpriteEffects.None, 0f);
            //Steer right
            DrawKey(ref sb, new Vector2(1099, 305), "D");
            sb.DrawString(Gloable.parent.FontPack.GameFont, "Steer Right", new Vector2(1130, 420), Color.White, 0f, Gloable.parent.FontPack.GameFont.MeasureString("Steer Right") * 0.5f, 1f, SpriteEffects.None, 0f);
            //continue
            sb.DrawString(Gloable.parent.FontPack.GameFont, "Click anywhere to continue", new Vector2(642, 492), Color.Black*(flasher*flasher), 0f, Gloable.parent.FontPack.GameFont.MeasureString("Click anywhere to continue") * 0.5f, 1f, SpriteEffects.None, 0f);
            sb.DrawString(Gloable.parent.FontPack.GameFont, "Click anywhere to continue", new Vector2(640, 490), Color.White * (flasher * flasher), 0f, Gloable.parent.FontPack.GameFont.MeasureString("Click anywhere to continue") * 0.5f, 1f, SpriteEffects.None, 0f);
        }

        
        /// <summary>
        /// Draws the keyboard boost controls image and text
        /// </summary>
        /// <param name="sb">being used spritebatch to draw with</param>
        /// 
        public static void DrawBoostTutoiral(ref SpriteBatch sb)
        {
            // Translucent band behind the boost hint.
            sb.Draw(Gloable.parent.dottexture, new Rectangle(0, 250, 1280, 200), Color.Black * 0.2f);
            // A 280 px Space key at x 500 is centred on x 640, the same centre as the Boost label
            // below it.
            DrawKey(ref sb, new Vector2(500, 255), "Space",280);
            sb.DrawString(Gloable.parent.FontPack.GameFont, "Boost", new Vector2(640, 370), Color.White, 0f, Gloable.parent.FontPack.GameFont.MeasureString("Boost") * 0.5f, 1f, SpriteEffects.None, 0f);
        }
    }
}
