/*
 * Holds a level's name, its race mode and four integers named Platinum through Bronze.
 */
namespace RenleNex_2_The_Rise_Of_The
{
    public struct LevelInfo
    {
        public string Name;
        public int Platinum;
        public int Gold;
        public int Silver;
        public int Bronze;
        public RaceType Mode;
    }
}
