/*
 * Static helpers used across the game: text formatting for times, yes/no flags and large numbers,
 * a frame-rate counter, full-screen fade and flash overlays, and a menu button type. The fade and
 * flash run on static state. A call such as FadeToColor or TriggerFlash sets that state, and the
 * matching Draw call, made once per frame inside an open SpriteBatch, both draws the overlay and
 * advances it. FadeText must be assigned before either overlay is drawn. Both CalFps overloads
 * share one frame and time accumulator.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace RenleNex_2_The_Rise_Of_The
{
    public class BelreRo
    {
        /// <summary>
        /// Frames and seconds counted since the last FPS reading; both CalFps overloads add to
        /// these.
        /// </summary>
        static int frames = 0;
        static float sec = 0;
        /// <summary>
        /// Formats as minutes:seconds:milliseconds, with seconds padded to two digits and
        /// milliseconds to three. Minutes is the TimeSpan's minute component, so whole hours are
        /// dropped. Example: 1 min 5 s 7 ms gives "1:05:007".
        /// </summary>
        public static string Timespan_To_String(TimeSpan time)
        {
            string millisec = time.Milliseconds.ToString();
            // Left-pads to three digits: "7" becomes "007" and "45" becomes "045".
            if (millisec.Length == 1)
            {
                millisec = "00" + millisec;
            }
            if (millisec.Length == 2)
            {
                millisec = "0" + millisec;
            }
            if (time.Seconds < 10)
            {
                return time.Minutes.ToString() + ":0" + time.Seconds.ToString() + ":" + millisec;
            }
            else
            {
                return time.Minutes.ToString() + ":" + time.Seconds.ToString() + ":" + millisec;
            }
        }
        /// <summary>
        /// Gives the same output as the by-value overload; the ref parameter is only read.
        /// </summary>
        public static string Timespan_To_String(ref TimeSpan time)
        {
            string millisec = time.Milliseconds.ToString();
            if (millisec.Length == 1)
            {
                millisec = "00" + millisec;
            }
            if (millisec.Length == 2)
            {
                millisec = "0" + millisec;
            }
            if (time.Seconds < 10)
            {
                return time.Minutes.ToString() + ":0" + time.Seconds.ToString() + ":" + millisec;
            }
            else
            {
                return time.Minutes.ToString() + ":" + time.Seconds.ToString() + ":" + millisec;
            }
        }

        /// <summary>
        /// Takes a duration in milliseconds, so 65007f formats as "1:05:007".
        /// </summary>
        public static string Timespan_To_String(float f)
        {
            TimeSpan time = TimeSpan.FromMilliseconds(f);
            string millisec = time.Milliseconds.ToString();
            if (millisec.Length == 1)
            {
                millisec = "00" + millisec;
            }
            if (millisec.Length == 2)
            {
                millisec = "0" + millisec;
            }
            if (time.Seconds < 10)
            {
                return time.Minutes.ToString() + ":0" + time.Seconds.ToString() + ":" + millisec;
            }
            else
            {
                return time.Minutes.ToString() + ":" + time.Seconds.ToString() + ":" + millisec;
            }
        }

        public static string Bool_To_YesNo(bool input)
        {
            if (input)
            {
                return "Yes";
            }
            else
            {
                return "No";
            }
        }

        public static string Bool_To_YesNo(ref bool input)
        {
            if (input)
            {
                return "Yes";
            }
            else
            {
                return "No";
            }
        }

        static string Fps = "";
        public static float FpsIntervel = 1.0f;

        /// <summary>
        /// Counts a frame and adds its elapsed time. Once more than FpsIntervel seconds have built
        /// up, the text is refreshed to frames divided by the interval and the count restarts.
        /// Between readings the previous text is returned, which is empty before the first reading.
        /// Example: 61 frames of 1/60 s with the interval at 1 give "Fps: 61".
        /// </summary>
        public static string CalFps(ref GameTime Time)
        {
            frames++;
            sec += (float)Time.ElapsedGameTime.TotalSeconds;
            if (sec > FpsIntervel)
            {
                // Subtracting the interval instead of zeroing carries the overshoot into the next
                // reading.
                sec -= FpsIntervel;
                Fps = "Fps: " + (frames / FpsIntervel).ToString();
                frames = 0;
            }
            return Fps;
        }

        /// <summary>
        /// Counts the same way as the GameTime overload, but returns the rate as a number when a
        /// reading completes and -1 on every other frame.
        /// </summary>
        public static float CalFps(float dt)
        {
            frames++;
            sec += dt;
            float Fps = 0;
            if (sec > FpsIntervel)
            {
                sec -= FpsIntervel;
                Fps = frames / FpsIntervel;
                frames = 0;
                return Fps;
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// Current overlay strength, drawn as FadeColor/254 of ColorFade; 0 hides the overlay and
        /// 255 is the clamped full value.
        /// </summary>
        public static int FadeColor = 0;
        /// <summary>
        /// Step direction applied on each draw: 1 fades in, -1 fades out, 0 holds.
        /// </summary>
        static int Fade = 0;

        public static Color ColorFade = Color.Black;

        static public Texture2D FadeText;

        /// <summary>
        /// Starts a fade from clear toward ColorFade; at 4 per draw it reaches 255 after 64 draws.
        /// </summary>
        public static void FadeToColor()
        {
            FadeColor = 1;
            Fade = 1;
        }

        public static void FadeToColor(Color col)
        {
            FadeColor = 1;
            Fade = 1;
            ColorFade = col;
        }

        public static void FadeFromColor()
        {
            // 254 over 254 is full strength; from here 4 is taken off per draw until the value
            // reaches 0 after 64 draws.
            FadeColor = 254;
            Fade = -1;
        }

        /// <summary>
        /// Hides the overlay at once; Fade keeps its value but has no effect while FadeColor is 0.
        /// </summary>
        public static void ClearFade()
        {
            FadeColor = 0;
        }

        /// <summary>
        /// Draws over a fixed 1280x800 area, then steps FadeColor and clamps it. A finished fade-in
        /// stays at 255 and draws fully opaque on every call until ClearFade or FadeFromColor; a
        /// finished fade-out stops drawing.
        /// </summary>
        public static void DrawFade(ref SpriteBatch sb, ref Rectangle view)
        {
            if (FadeColor > 0 && FadeColor <= 255)
            {
                sb.Draw(FadeText, new Rectangle(0, 0, 1280, 800), ColorFade * ((float)FadeColor / 254));

                FadeColor += (Fade * 4);
                if (FadeColor <= 0)//Fade out
                {
                    Fade = 0;
                    FadeColor = 0;
                }
                if (FadeColor >= 255)
                {
                    FadeColor = 255;
                    Fade = 0;

                }

            }
        }

        /// <summary>
        /// Number of draws the flash has left.
        /// </summary>
        static byte lenghtofflash = 0;
        static Color flashcol;

        public static void TriggerFlash(byte length, Color col)
        {
            lenghtofflash = length;
            flashcol = col;
        }

        /// <summary>
        /// Draws the flash colour over the full 1280x800 area once per call and counts down, so
        /// TriggerFlash(10, c) shows it for ten calls.
        /// </summary>
        public static void DrawFlash(ref SpriteBatch sb, ref Rectangle view)
        {
            if (lenghtofflash > 0)
            {
                lenghtofflash--;

                sb.Draw(FadeText, new Rectangle(0, 0, 1280, 800), flashcol);
            }

        }

        public static void ClearFlash()
        {
            lenghtofflash = 0;
        }

        /// <summary>
        /// A menu button tied to one tab id. Only the button whose id matches the selected id
        /// reacts to Enter and is drawn at full opacity.
        /// </summary>
        public class ButtonClass
        {
            bool _Clicked;
            byte _Tab_Id;
            public string _Text = "";
            int _Width;
            int _Height;
            Game1 _Parent;
            Texture2D _Button_Texture;
            Vector2 _Pos;
            public ButtonClass(string text, byte id, Vector2 thepos, int wth, int hght, Texture2D tex, Game1 theparent)
            {
                _Text = text;
                _Tab_Id = id;
                _Width = wth;
                _Height = hght;
                _Button_Texture = tex;
                _Parent = theparent;
                _Pos = thepos;
            }
            public void Update(byte id)
            {
                if (_Tab_Id == id)
                {
                    // Edge check: Enter must be down now and up in the previous keyboard state, so
                    // holding the key registers one click.
                    if (_Parent.kb.IsKeyDown(Keys.Enter) && _Parent.lastkb.IsKeyUp(Keys.Enter))
                    {
                        _Clicked = true;
                    }
                }
            }
            public void Draw(ref SpriteBatch sb, byte id)
            {
                if (_Tab_Id == id)
                {
                    sb.Draw(_Button_Texture, _Pos, Color.White);
                    sb.DrawString(_Parent.FontPack.DebugFontExtraLarge, _Text, _Pos + new Vector2(40, 20), Color.White);
                }
                else
                {
                    // Unselected buttons are drawn with alpha 128.
                    sb.Draw(_Button_Texture, _Pos, new Color(255, 255, 255, 128));
                    sb.DrawString(_Parent.FontPack.DebugFontExtraLarge, _Text, _Pos + new Vector2(40, 20), new Color(255, 255, 255, 128));
                }
            }
            /// <summary>
            /// Reads and clears the latched click, so each press is reported once.
            /// </summary>
            public bool Clicked()
            {
                if (_Clicked)
                {
                    _Clicked = false;
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Inserts a comma every three digits from the right. The (i-3)/3 term counts the commas
        /// already inserted, which all sit to the right of the new one. Example: 1234567 first
        /// becomes "1234,567", then gets a comma at index 8-6-1=1 to give "1,234,567".
        /// </summary>
        public static string AddCommasToNumber(int number)
        {
            string sop = "";
            string num = number.ToString();
            sop = num;
            for(int i= 3;i<num.Length;i+=3)
            {
                sop = sop.Insert(sop.Length - i -((i-3)/3), ",");
            }


            return sop;
        }
    }
}
