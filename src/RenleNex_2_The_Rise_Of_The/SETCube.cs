/*
 * Declares enumerations for upgrades, vehicles, race modes, score kinds, request and result kinds,
 * sort direction, ad sizes and tutorial screens. None of them sets explicit values, so each
 * member's number is its position counting from zero.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using Spine;

namespace RenleNex_2_The_Rise_Of_The
{
    /// <summary>
    /// Casting to int gives the declaration position: Brakes is 2. Inserting or reordering members
    /// shifts every later value.
    /// </summary>
    public enum UpgradeType { Boost, Gravity, Brakes, Tyres, Steering, Acceleration, Speed }
    public enum VehicleType { MotorBike, QuadBike, Buggie, DuelBike, SportBikes }
    public enum RaceType { ScoreRush, SpeedRun, Ball, LongJump, Rotator, Hill_Climb }

    public enum ScoreType { Air, Speed, Wheely, Flip }

    public enum Request_Type { Find, Check, Result, Create }
    public enum Result_Type { Draw, Win, Lost, Compleate, Ready, Quit }
    public enum SortOrder { Accending, Descending }

    public enum AdScaleValue { Small, Medium, Large}

    public enum TutorialShowing
    {
        /// <summary>
        /// None is the last member, so its value is 5.
        /// </summary>
        BallSpd, Rotator, BallDist, LongJump, HillClimb, None
    }
}
