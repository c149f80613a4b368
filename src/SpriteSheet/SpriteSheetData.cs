using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;


namespace SpriteSheet
{
    /// <summary>
    /// A struct whose fields are Lists, so copies share the same list objects.
    /// </summary>
    public struct SpriteSheetData
    {
        /// <summary>
        /// Images that make a car
        /// </summary>
        public List<Rectangle> parts;
        /// <summary>
        /// Section 0 of images that can be used as borders
        /// </summary>
        public List<Rectangle> Boarders;
        /// <summary>
        /// Section 1 of images that can be used as borders
        /// </summary>
        public List<Rectangle> Details;

        public List<Vector2> Center;
        /// <summary>
        /// Static, so one value is shared by every SpriteSheetData, unlike Center.
        /// </summary>
        public static Vector2 BoarderCenter = new Vector2(32, 25);
    }

}
