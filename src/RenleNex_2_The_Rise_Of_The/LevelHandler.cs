/*
 * Static level state: StartLevel zeroes the speedrun time and score, and leaves CurrentLevel and
 * TimeRemaing unchanged.
 */
using System;
using System.IO.IsolatedStorage;

namespace RenleNex_2_The_Rise_Of_The
{
    public class LevelHandler
    {
        public static LevelInfo CurrentLevel;
        public static float TimeRemaing = 30;

        public static TimeSpan CurrentSpeedRun;
        public static int CurrentScore;

        public static void StartLevel()
        {
            CurrentSpeedRun = new TimeSpan(0);
            CurrentScore = 0;
        }
    }
}
