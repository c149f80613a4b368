using Microsoft.Xna.Framework;

//this just records the position of the coin that the user collected so I can show it was collected in the level
//selection
namespace RenleNex_2_The_Rise_Of_The
{
    /// <summary>
    /// CoinClass is a class containing the position of a coin and whethther it was collected
    /// </summary>
    public class CoinClass
    {
        /// <summary>
        /// position of the coin
        /// </summary>
        public Vector2 Pos;

        /// <summary>
        /// has this coin been collected yet
        /// </summary>
        public bool Collected;

        /// <summary>
        /// constuctor assumes coin not collected to begin with
        /// </summary>
        /// <param name="setpos"></param>
        public CoinClass(Vector2 setpos)
        {
            // A new coin always begins uncollected; only its position and this flag are tracked.
            Collected = false;
            Pos = setpos;
        }
    }
}
