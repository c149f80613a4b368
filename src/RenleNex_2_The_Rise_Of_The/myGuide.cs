/*
 * Shows a modal text-entry box over the screen, driven by keyboard states the caller supplies.
 * BeginGetKeyboardInput opens it with a title, a description, starting text and a callback. While
 * it is open, each Update turns newly pressed digits, letters, space and backspace into edits of
 * the text. Enter closes it and hands the text to the callback, and Escape closes it and hands
 * over null. All state is static, so only one request can be open at a time, and Draw shows the
 * overlay only while it is open.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace RenleNex_2_The_Rise_Of_The
{
    public class myGuide
    {
        /// <summary>
        /// True between BeginGetKeyboardInput and Enter or Escape; isVisible reports it.
        /// </summary>
        static bool GetInput = false;

        public static ReturnedInput EndKeyboardInput;

        static Texture2D WhiteTextBox;
        static SpriteFont font;
        static KeyboardState kb, lastkb;
        static string text;
        static string Title;
        static string Description;
        static Vector2 InputPos;
        static Vector2 TitlePos;
        static Vector2 DesciptionPos;

        private static void GetKey()
        {
            if (kb.IsKeyDown(Keys.Escape) && lastkb.IsKeyUp(Keys.Escape))
            {
                // The callback runs before the box is marked closed, so a callback that calls
                // BeginGetKeyboardInput again gets the in-use exception.
                myGuide.EndKeyboardInput(null);
                GetInput = false;
            }

            if (kb.IsKeyDown(Keys.Enter) && lastkb.IsKeyUp(Keys.Enter))
            {
                myGuide.EndKeyboardInput(text);
                GetInput = false;
            }

            // Each key adds once, on the frame it goes down, and holding it does not repeat.
            // Letters are always lowercase because Shift is not read. Keys that go down in the
            // same frame are added in check order, so A and 1 together give "1a".
            if (kb.IsKeyDown(Keys.D0) && lastkb.IsKeyUp(Keys.D0))
            {
                text += '0';
            }

            if (kb.IsKeyDown(Keys.D1) && lastkb.IsKeyUp(Keys.D1))
            {
                text += '1';
            }

            if (kb.IsKeyDown(Keys.D2) && lastkb.IsKeyUp(Keys.D2))
            {
                text += '2';
            }

            if (kb.IsKeyDown(Keys.D3) && lastkb.IsKeyUp(Keys.D3))
            {
                text += '3';
            }

            if (kb.IsKeyDown(Keys.D4) && lastkb.IsKeyUp(Keys.D4))
            {
                text += '4';
            }

            if (kb.IsKeyDown(Keys.D5) && lastkb.IsKeyUp(Keys.D5))
            {
                text += '5';
            }

            if (kb.IsKeyDown(Keys.D6) && lastkb.IsKeyUp(Keys.D6))
            {
                text += '6';
            }

            if (kb.IsKeyDown(Keys.D7) && lastkb.IsKeyUp(Keys.D7))
            {
                text += '7';
            }

            if (kb.IsKeyDown(Keys.D8) && lastkb.IsKeyUp(Keys.D8))
            {
                text += '8';
            }

            if (kb.IsKeyDown(Keys.D9) && lastkb.IsKeyUp(Keys.D9))
            {
                text += '9';
            }

            if (kb.IsKeyDown(Keys.A) && lastkb.IsKeyUp(Keys.A))
            {
                text += 'a';
            }

            if (kb.IsKeyDown(Keys.B) && lastkb.IsKeyUp(Keys.B))
            {
                text += 'b';
            }

            if (kb.IsKeyDown(Keys.C) && lastkb.IsKeyUp(Keys.C))
            {
                text += 'c';
            }

            if (kb.IsKeyDown(Keys.D) && lastkb.IsKeyUp(Keys.D))
            {
                text += 'd';
            }

            if (kb.IsKeyDown(Keys.E) && lastkb.IsKeyUp(Keys.E))
            {
                text += 'e';
            }

            if (kb.IsKeyDown(Keys.F) && lastkb.IsKeyUp(Keys.F))
            {
                text += 'f';
            }

            if (kb.IsKeyDown(Keys.G) && lastkb.IsKeyUp(Keys.G))
            {
                text += 'g';
            }

            if (kb.IsKeyDown(Keys.H) && lastkb.IsKeyUp(Keys.H))
            {
                text += 'h';
            }

            if (kb.IsKeyDown(Keys.I) && lastkb.IsKeyUp(Keys.I))
            {
                text += 'i';
            }

            if (kb.IsKeyDown(Keys.J) && lastkb.IsKeyUp(Keys.J))
            {
                text += 'j';
            }

            if (kb.IsKeyDown(Keys.K) && lastkb.IsKeyUp(Keys.K))
            {
                text += 'k';
            }

            if (kb.IsKeyDown(Keys.L) && lastkb.IsKeyUp(Keys.L))
            {
                text += 'l';
            }

            if (kb.IsKeyDown(Keys.M) && lastkb.IsKeyUp(Keys.M))
            {
                text += 'm';
            }

            if (kb.IsKeyDown(Keys.N) && lastkb.IsKeyUp(Keys.N))
            {
                text += 'n';
            }

            if (kb.IsKeyDown(Keys.O) && lastkb.IsKeyUp(Keys.O))
            {
                text += 'o';
            }

            if (kb.IsKeyDown(Keys.P) && lastkb.IsKeyUp(Keys.P))
            {
                text += 'p';
            }

            if (kb.IsKeyDown(Keys.Q) && lastkb.IsKeyUp(Keys.Q))
            {
                text += 'q';
            }

            if (kb.IsKeyDown(Keys.R) && lastkb.IsKeyUp(Keys.R))
            {
                text += 'r';
            }

            if (kb.IsKeyDown(Keys.S) && lastkb.IsKeyUp(Keys.S))
            {
                text += 's';
            }

            if (kb.IsKeyDown(Keys.T) && lastkb.IsKeyUp(Keys.T))
            {
                text += 't';
            }

            if (kb.IsKeyDown(Keys.U) && lastkb.IsKeyUp(Keys.U))
            {
                text += 'u';
            }

            if (kb.IsKeyDown(Keys.V) && lastkb.IsKeyUp(Keys.V))
            {
                text += 'v';
            }

            if (kb.IsKeyDown(Keys.W) && lastkb.IsKeyUp(Keys.W))
            {
                text += 'w';
            }

            if (kb.IsKeyDown(Keys.X) && lastkb.IsKeyUp(Keys.X))
            {
                text += 'x';
            }

            if (kb.IsKeyDown(Keys.Y) && lastkb.IsKeyUp(Keys.Y))
            {
                text += 'y';
            }

            if (kb.IsKeyDown(Keys.Z) && lastkb.IsKeyUp(Keys.Z))
            {
                text += 'z';
            }

            if (kb.IsKeyDown(Keys.Space) && lastkb.IsKeyUp(Keys.Space))
            {
                text += ' ';
            }

            if (kb.IsKeyDown(Keys.Back) && lastkb.IsKeyUp(Keys.Back))
            {
                // The length check keeps backspace on empty text from calling Substring with a
                // length of -1.
                if (text.Length > 0)
                    text = text.Substring(0, text.Length - 1);
            }

        }

        public static bool isVisible
        {
            get
            {
                return GetInput;
            }
        }

        /// <summary>
        /// Throws InvalidOperationException while a request is open; otherwise it stores the
        /// callback and labels and starts editing from starttext.
        /// </summary>
        public static void BeginGetKeyboardInput(string title, string description, ReturnedInput output, string starttext)
        {
            if (GetInput)
            {
                throw new System.InvalidOperationException("Keyboard Input Currently In Use");
            }
            else
            {
                GetInput = true;
                text = starttext;
                EndKeyboardInput = output;
                Title = title;
                Description = description;
            }
        }

        /// <summary>
        /// Presses are found by comparing ikb with lkb, so the caller must pass this frame's state
        /// and the last frame's. If both are the same state, nothing registers.
        /// </summary>
        public static void Update(KeyboardState ikb, KeyboardState lkb)
        {
            kb = ikb;
            lastkb = lkb;

            if (GetInput)
                GetKey();
        }

        /// <summary>
        /// Must run before Draw, which uses this texture and font. The title, description and input
        /// box are stacked 50 pixels apart at x 200.
        /// </summary>
        public static void LoadContent(ContentManager content)
        {
            WhiteTextBox = content.Load<Texture2D>(@"imgs\gui\whitetextbox");
            font = content.Load<SpriteFont>(@"fonts\kootenay");
            InputPos = new Vector2(200, 400);
            TitlePos = new Vector2(200, 300);
            DesciptionPos = new Vector2(200, 350);
        }
        

        public static void Draw(ref SpriteBatch sb)
        {
            if (GetInput)
            {
                // The white texture is stretched over 1280 by 720 and tinted black at 0.8 to dim
                // everything behind the box.
                sb.Draw(WhiteTextBox, new Rectangle(0, 0, 1280, 720), Color.Black * 0.8f);
                sb.DrawString(font, Title, TitlePos, Color.White);
                sb.DrawString(font, Description, DesciptionPos, Color.White);
                sb.Draw(WhiteTextBox, new Rectangle((int)InputPos.X, (int)InputPos.Y, 650, 50), Color.White);
                sb.DrawString(font, text, new Vector2(InputPos.X + 10, InputPos.Y + 5), Color.Black);
                // The cursor follows the text's measured width: text 120 pixels wide puts it at x
                // 200 + 10 + 120 = 330.
                sb.DrawString(font, "_", new Vector2(InputPos.X + 10 + font.MeasureString(text).X, InputPos.Y + 5), Color.Black);
            }
        }

        /// <summary>
        /// Receives the entered text on Enter, or null on Escape.
        /// </summary>
        public delegate void ReturnedInput(string input);

    }
}
