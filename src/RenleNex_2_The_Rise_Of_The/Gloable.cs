/*
 * Holds a static reference to the Game1 instance and converts single hexadecimal digits. ToHex
 * maps 0–15 to '0'–'9' and 'A'–'F' and returns "0" for any larger byte. HexToInt reverses this for
 * digits and uppercase 'A'–'F' and returns 0 for any other character.
 */
using System;

namespace RenleNex_2_The_Rise_Of_The{
    public class Gloable{
       public static Game1 parent;
        public static void SetParent(Game1 gparent)
        {
            parent = gparent;
        }
        public static string ToHex(byte b)
        {
            if (b<10)
                return b.ToString();
            else
            switch (b)
                {
                    case 10: return "A"; 
                    case 11: return "B";
                    case 12: return "C";
                    case 13: return "D";
                    case 14: return "E";
                    case 15: return "F";

                }

            return "0";
        }
        public static int HexToInt(char b)
        {
            try
            {
                // A non-digit character makes Convert throw; the exception is swallowed so the
                // letter cases below are checked instead.
                int i = Convert.ToInt32(b.ToString());
                if (i < 10) return i;

            }
            catch {

            }
            switch (b)
            {
                case 'A': return 10;
                case 'B': return 11;
                case 'C': return 12;
                case 'D': return 13;
                case 'E': return 14;
                case 'F': return 15;

            }

            return 0;
        }


}
}
