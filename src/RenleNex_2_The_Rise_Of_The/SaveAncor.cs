using Microsoft.Xna.Framework;

namespace RenleNex_2_The_Rise_Of_The
{
    /// <summary>
    /// Save data for an anchor. layerId refers to a layer by id. The constructor takes shade last,
    /// after id and lid, unlike the field order.
    /// </summary>
    public struct SaveAncor
    {
        public Vector2 Pos;
        public int width;
        public int height;
        public float Shade;
        public int Id;
        public int layerId;

        /// <summary>
        /// Creats a struct that holds information regading an anchor to be saved to a file
        /// </summary>
        /// <param name="pos">position or default rotation center</param>
        /// <param name="wdt">width</param>
        /// <param name="hgt">height</param>
        /// <param name="id">id for the sc</param>
        /// <param name="lid">layer its on</param>
        /// <param name="shade">shade (lightness or darkness)</param>
        public SaveAncor(Vector2 pos, int wdt, int hgt, int id, int lid, float shade)
        {
            Pos = pos;
            width = wdt;
            height = hgt;
            Id = id;
            layerId = lid;
            Shade = shade;
        }
    }
}
