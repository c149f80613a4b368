/*
 * Loads three debug fonts and two game fonts from the content manager once, in the constructor,
 * and keeps them in public fields for drawing code.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace RenleNex_2_The_Rise_Of_The
{
    public class FontClass
    {
        public SpriteFont DebugFont;
        public SpriteFont DebugFontLarge;
        public SpriteFont DebugFontExtraLarge;

        public SpriteFont GameFont;
        public SpriteFont GameFontLarge;

        public FontClass(ContentManager Content)
        {
            // Each asset name is joined to the fonts folder with a backslash, so the fonts must
            // sit under fonts in the content.
            DebugFont = Content.Load<SpriteFont>("fonts\\" + "Kootenay");
            DebugFontLarge = Content.Load<SpriteFont>("fonts\\" + "KootenayLarge");
            DebugFontExtraLarge = Content.Load<SpriteFont>("fonts\\" + "KootenayExtraLarge");

            GameFont = Content.Load<SpriteFont>("fonts\\" + "GameFont");
            GameFontLarge = Content.Load<SpriteFont>("fonts\\" + "GameFontLarge");
        }
    }
}
