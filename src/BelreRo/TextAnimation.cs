using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BelreRo
{
    /// <summary>
    /// Text animation this will controle indivuel unit animations for text.
    /// IMPORTANT: THIS DOES NOT EXECUTE THE ANIMATIONS.
    /// </summary>
    public class TextAnimation
    {
        #region Class Varibals
        /// <summary>
        /// The stringage 
        /// </summary>
        public String _Text;
        public SpriteFont Font;
        public Vector2 _Pos;
        public TextAnimationUnit[] _Text_Animation;
        #endregion

        #region Class functions
        /// <summary>
        /// This is the constractior for the multi unit text animation class.
        /// </summary>
        /// <param name="GameFont">SpriteFont used to render the text</param>
        /// <param name="text">Text</param>
        /// <param name="StartPos">Start drawing position</param>
        public TextAnimation(SpriteFont GameFont, String text, Vector2 StartPos)
        {
            _Pos = StartPos;

            _Text = text;
            Font = GameFont;

            // One unit per character. Empty text gives an empty array and renders nothing.
            _Text_Animation = new TextAnimationUnit[text.Length]; // this part requests that memory space for the different animation unit based on the legth of the text.

            for (int i = 0; i < text.Length; i++) // this part populates the unit array with default values.
            {
                // The offset is the width of the preceding text plus half the glyph size, and the
                // origin is that half size. The glyph therefore draws with its top left at _Pos
                // plus the prefix width. Prefix 20 wide, glyph 10x24: offset (25,12), origin
                // (5,12).
                _Text_Animation[i] = new TextAnimationUnit(text[i], new Vector2(Font.MeasureString(text.Substring(0, i)).X, 0) + (Font.MeasureString(text[i].ToString()) / 2), Font.MeasureString(text[i].ToString()) / 2);
           

                // Only a lowercase 'i' is nudged 2 pixels right.
                if (_Text_Animation[i]._T == 'i')
                    _Text_Animation[i]._Pos_Off_Set.X += 2;
            
            }
            
        }
        #endregion


        /// <summary>
        /// This holds the animation state of a single character of the text contained in the TextAnimation Class/Family.
        /// </summary>
        public struct TextAnimationUnit
        {
            // this is the character.
            public Char _T;
            // Position off set.
            public Vector2 _Pos_Off_Set;
            // text rotation.
            public float _Rot;
            // The center of the text.
            public Vector2 center;

            public  float Scale;
            public Color Colour;

            /// <summary>
            /// Default constactor.
            /// </summary>
            /// <param name="text">The character to be animated seperated for animation purpuses. </param>
            /// <param name="offset">Offset off the text from the center of the main text.</param>
            /// <param name="cent">Center of the text unit for rotation/scale </param>
            public TextAnimationUnit(char text, Vector2 offset, Vector2 cent)
            {
                _T = text;
                _Pos_Off_Set = offset;
                _Rot = 0f;
                center = cent;
                Scale = 1f;
                // Opaque white leaves the glyph colour as the font draws it.
                Colour = new Color(255, 255, 255, 255);


            }


        }
    }
}
