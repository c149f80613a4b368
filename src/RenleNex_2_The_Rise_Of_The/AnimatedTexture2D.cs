/*
 * Plays a horizontal sprite strip. The texture is split into equal-width frames laid left to
 * right, and each Draw call advances the current frame once enough time has passed, then draws
 * that frame's slice. Two timing schemes share curframe and lasttime: the float dt overload adds
 * up elapsed time, while the GameTime overloads store the total game time in milliseconds at which
 * the frame last changed. Only the dt overload honours Looped; the GameTime overloads always wrap
 * to frame 0. The DrawFrame overloads draw a given frame without touching animation state.
 */
using System;
using Microsoft.Xna;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace RenleNex_2_The_Rise_Of_The
{
    public class AnimatedTexture2D
    {
        /// <summary>
        /// Caps the frame count; the frame width is still computed from the uncapped count, so a
        /// longer strip plays only its first 30 slices.
        /// </summary>
        private const int maxframes = 30;

        private int numberofframes;

        public Texture2D sprite;

        private int width;
        private int curframe;
        /// <summary>
        /// Holds added-up time for the dt overload but a game-time stamp for the GameTime
        /// overloads, so its value only makes sense within one scheme.
        /// </summary>
        private double lasttime;
        private float delay;
        public int FrameWidth
        {
            get { return this.width; }
        }
        public int Width
        {
            get { return this.sprite.Width; }
        }
        public int Height
        {
            get { return this.sprite.Height; }
        }
        public bool animate = true;
        public bool Looped = true;

        public int getframe
        {
            get { return curframe; }
        }
        public float getdelay
        {
            get { return delay; }
        }


        public AnimatedTexture2D(Texture2D loadtexture, int numofframes, float framedelay)
        {
            sprite = loadtexture;
            // Integer division: a 100-pixel strip of 3 frames gives 33-pixel frames, leaving the
            // last pixel unused.
            width = loadtexture.Width / numofframes;
            numberofframes = numofframes;
            if (numberofframes > maxframes) numberofframes = maxframes;
            delay = framedelay;
        }

        public void Pause()
        {
            // Toggles rather than sets, so a second call resumes.
            animate = !animate;
        }
        public void ChangeDelay(float newdelay)
        {
            delay = newdelay;
            // Delay has a floor of 80 here, though the constructor accepts any value.
            if (delay < 80) delay = 80;
        }
        public void SetFrame(int theframenum)
        {
            // Clamped into 0 to numberofframes - 1, so 40 on a 10-frame strip becomes 9 and -2
            // becomes 0.
            curframe = theframenum;
            if (curframe >= numberofframes) curframe = numberofframes - 1;
            if (curframe < 0) curframe = 0;
        }

        public void Reset()
        {
            // For the GameTime overloads a lasttime of 0 makes the next Draw advance as soon as
            // total game time reaches delay.
            lasttime = 0;
            curframe = 0;
        }







        public void Draw(float dt, SpriteBatch spritebatch, Vector2 pos, Color col)
        {
            // Time adds up even while paused, so the first call after resuming advances a frame at
            // once; any surplus beyond delay is dropped by resetting to 0 instead of subtracting.
            lasttime += dt;
            if (animate)
            {
                if (lasttime >= delay)
                {
                    lasttime = 0;
                    curframe += 1;
                    // A non-looping animation stops on its last frame with animate cleared, and
                    // curframe stays there until SetFrame or Reset moves it.
                    if (curframe >= numberofframes)
                    {
                        if (Looped)
                            curframe = 0;
                        else
                        {
                            curframe = numberofframes - 1;
                            animate = false;
                        }
                    }
                }
            }
            // The destination is one frame wide and the full texture high; the source slice starts
            // at curframe * width.
            spritebatch.Draw(sprite, new Rectangle(Convert.ToInt32(pos.X), Convert.ToInt32(pos.Y), width, sprite.Height), new Rectangle(curframe * width, 0, width, sprite.Height), col);
        }

        /// <summary>
        /// renderframe is not clamped, so it has to be below the frame count to pick a slice inside
        /// the texture.
        /// </summary>
        public void DrawFrame(byte renderframe, ref SpriteBatch spritebatch, Vector2 pos, Color col)
        {
            spritebatch.Draw(sprite, new Rectangle(Convert.ToInt32(pos.X), Convert.ToInt32(pos.Y), width, sprite.Height), new Rectangle(renderframe * width, 0, width, sprite.Height), col);
        }
        public void DrawFrame(byte renderframe, ref SpriteBatch spritebatch, Vector2 pos, Color col, Vector2 center, float rotation)
        {
            spritebatch.Draw(sprite, new Rectangle(Convert.ToInt32(pos.X), Convert.ToInt32(pos.Y), width, sprite.Height), new Rectangle(renderframe * width, 0, width, sprite.Height), col, rotation, center, SpriteEffects.None, 0);
        }
        public void DrawFrame(byte renderframe, ref SpriteBatch spritebatch, Vector2 pos, Color col, Vector2 center, float rotation, SpriteEffects se)
        {
            spritebatch.Draw(sprite, new Rectangle(Convert.ToInt32(pos.X), Convert.ToInt32(pos.Y), width, sprite.Height), new Rectangle(renderframe * width, 0, width, sprite.Height), col, rotation, center, se, 0);
        }
        public void DrawFrame(byte renderframe, ref SpriteBatch spritebatch, Vector2 pos, Color col, float scale)
        {
            // This overload places by position and scales uniformly instead of drawing into a
            // destination rectangle.
            spritebatch.Draw(sprite, pos, new Rectangle(renderframe * width, 0, width,
                sprite.Height), col, 0, Vector2.Zero, scale, SpriteEffects.None, 0);
        }
        public void Draw(GameTime time, SpriteBatch spritebatch, Vector2 pos, Color col, Vector2 Scale)
        {
            if (animate)
            {
                // Advances only once delay milliseconds of game time have passed since the last
                // change; with delay 100 and a change at 1000, the next comes at a total time of
                // 1100 or later.
                if (lasttime + delay <= time.TotalGameTime.TotalMilliseconds)
                {
                    lasttime = time.TotalGameTime.TotalMilliseconds;
                    curframe += 1;
                    if (curframe >= numberofframes)
                        curframe = 0;
                }
            }
            // Scale stretches the destination per axis, so a 32-pixel frame at Scale.X 2 becomes
            // 64 pixels wide.
            spritebatch.Draw(sprite, new Rectangle(Convert.ToInt32(pos.X), Convert.ToInt32(pos.Y), Convert.ToInt32(width * Scale.X), Convert.ToInt32(sprite.Height * Scale.Y)), new Rectangle(curframe * width, 0, width, sprite.Height), col);
        }
        public void Draw(GameTime time, SpriteBatch spritebatch, Rectangle pos, Color col)
        {
            if (animate)
            {
                if (lasttime + delay <= time.TotalGameTime.TotalMilliseconds)
                {
                    lasttime = time.TotalGameTime.TotalMilliseconds;
                    curframe += 1;
                    if (curframe >= numberofframes)
                        curframe = 0;
                }
            }
            spritebatch.Draw(sprite, pos, new Rectangle(curframe * width, 0, width, sprite.Height), col);
        }
        public void Draw(GameTime time, SpriteBatch spritebatch, Vector2 pos, Color col, Vector2 Scale, float rotation, SpriteEffects se)
        {
            if (animate)
            {
                if (lasttime + delay <= time.TotalGameTime.TotalMilliseconds)
                {
                    lasttime = time.TotalGameTime.TotalMilliseconds;
                    curframe += 1;
                    if (curframe >= numberofframes)
                        curframe = 0;
                }
            }
            // The origin sprite.Width / (numberofframes * 2) is about half a frame's width in
            // integer math, so rotation turns about the frame centre; only Scale.X is used, as a
            // uniform scale.
            spritebatch.Draw(
                sprite,
                pos,
                new Rectangle(curframe * width, 0, width, sprite.Height),
                col,
                rotation, new Vector2((float)(sprite.Width / (numberofframes * 2)), (float)(sprite.Height / 2)),
                Scale.X,
                se, 0);

        }
        public void Draw(GameTime time, SpriteBatch spritebatch, Vector2 pos, Color col, float Scale, float rotation, SpriteEffects se)
        {
            if (animate)
            {
                if (lasttime + delay <= time.TotalGameTime.TotalMilliseconds)
                {
                    lasttime = time.TotalGameTime.TotalMilliseconds;
                    curframe += 1;
                    if (curframe >= numberofframes)
                        curframe = 0;
                }
            }
            // Position as well as size is multiplied by Scale, so pos (100, 50) at Scale 2 draws
            // at (200, 100).
            spritebatch.Draw(
                sprite,
                new Rectangle(Convert.ToInt32(pos.X * Scale), Convert.ToInt32(pos.Y * Scale), Convert.ToInt32(FrameWidth * Scale), Convert.ToInt32(sprite.Height * Scale)),
                new Rectangle(curframe * width, 0, width, sprite.Height),
                col,
                rotation,
                new Vector2((float)(sprite.Width / (numberofframes * 2)), (float)(sprite.Height / 2)), se, 0);
        }
        public void Draw(GameTime time, SpriteBatch spritebatch, Vector2 pos, Color col, float Scale, Vector2 Pivot, float rotation, SpriteEffects se)
        {
            if (animate)
            {
                if (lasttime + delay <= time.TotalGameTime.TotalMilliseconds)
                {
                    lasttime = time.TotalGameTime.TotalMilliseconds;
                    curframe += 1;
                    if (curframe >= numberofframes)
                        curframe = 0;
                }
            }
            // Pivot gives the origin directly; position and size scale as in the previous
            // overload, and Height is the texture height.
            spritebatch.Draw(
                sprite,
                new Rectangle(Convert.ToInt32(pos.X * Scale), Convert.ToInt32(pos.Y * Scale), Convert.ToInt32(width * Scale), Convert.ToInt32(Height * Scale)),
                new Rectangle(curframe * width, 0, width, sprite.Height),
                col,
                rotation,
                Pivot, se, 0);
        }
    }


}
