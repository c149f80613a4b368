/*
 * Tracks one kind of trick score (air time, speed, wheelie or flip) during play. Update is called
 * each frame with the elapsed time and reads the first player's body and ground contacts from
 * Gloable.parent. While the trick lasts it builds CurrentScore, and when the trick ends it banks
 * that score into LevelHandler.CurrentScore and keeps it in TotalScore. TimeToDisplayScore is set
 * to 2 seconds whenever points are added and counts down otherwise. End and Compleate bank any
 * running score and clear the state, while Reset clears it without banking.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace RenleNex_2_The_Rise_Of_The
{
    public class ScoreToAdd
    {
        ScoreType Type;
        public int TotalScore = 0;
        public int CurrentScore = 0;
        public float TimeToDisplayScore = 0;
        /// <summary>
        /// Seconds the current trick has lasted, except for flips, where it counts the flips in the
        /// current run.
        /// </summary>
        float CurrentTime = 0;
        /// <summary>
        /// Fractional wheelie score, rounded into CurrentScore.
        /// </summary>
        float currentamount = 0;
        public string Name="";
        public ScoreToAdd(ScoreType type)
        {
            Type = type;
            if (type == ScoreType.Air)
                Name = "Air ";
            if (type == ScoreType.Flip)
                Name = "Flip ";
            if (type == ScoreType.Speed)
                Name = "Speed ";
            if (type == ScoreType.Wheely)
                Name = "Wheely ";
        }
        public void End()
        {
            CurrentTime = 0;
            TimeToDisplayScore = 0;
            TotalScore = 0;
            LevelHandler.CurrentScore += CurrentScore;
            CurrentScore = 0;
            currentamount = 0;
        }
        public void Reset()
        {
            CurrentTime = 0;
            CurrentScore = 0;
            currentamount = 0;
            TotalScore = 0;
            TimeToDisplayScore = 0;
        }
        public void Compleate()
        {
            LevelHandler.CurrentScore += CurrentScore;
            CurrentTime = 0;
            CurrentScore = 0;
            currentamount = 0;
            TotalScore = 0;
            TimeToDisplayScore = 0;
        }
        public void Update(float dt)
        {
            // No scoring happens while the frame body is static.
            if (Gloable.parent.Player1.Body.Frame_body.IsStatic)
                return;
            switch (Type)
            {

                case ScoreType.Air:
                    if (Gloable.parent.Player1.AirGrounded)
                    {
                        // On landing with no pending score the display timer runs down; otherwise
                        // the score is banked and kept in TotalScore.
                        if(CurrentScore==0)
                        {
                            TimeToDisplayScore -= dt;
                            CurrentTime = 0;
                        }
                        else
                        {
                            TotalScore=CurrentScore;
                            LevelHandler.CurrentScore += CurrentScore;
                            CurrentScore = 0;
                            CurrentTime = 0;
                        }
                    }
                    else
                    {

                        CurrentTime += dt;
                        // After the first second, each frame adds CurrentTime rounded to the
                        // nearest whole number (Convert.ToInt32 rounds halves to even): at 1.2 s a
                        // frame adds 1, and at 1.6 s it adds 2.
                        if (CurrentTime > 1)
                        {
                            TimeToDisplayScore = 2f;
                            CurrentScore+=Convert.ToInt32(CurrentTime);

                        }

                    }
                    break;
                case ScoreType.Speed:
                    // A squared velocity length above 15000 means a length above about 122.5.
                    if (Gloable.parent.Player1.Body.Frame_body.LinearVelocity.LengthSquared() > 15000)
                    {
                        CurrentTime += dt;
                    }
                    else
                    {
                        CurrentTime = 0;
                        TimeToDisplayScore -= dt;
                        if (CurrentScore != 0)
                        {
                            TotalScore = CurrentScore;
                            LevelHandler.CurrentScore += CurrentScore;
                            CurrentScore = 0;
                        }
                    }
                    if (CurrentTime > 1f)
                    {
                        // Each frame after the first second adds CurrentTime/10 + 1, rounded: 1 at
                        // 2 s, 2 at 5 s (1.5 rounds to 2), and 2 at 15 s (2.5 rounds to 2).
                        CurrentScore += Convert.ToInt32(CurrentTime * 0.1f + 1);
                        TimeToDisplayScore = 2f;
                    }
                    break;

                case ScoreType.Wheely:
                    // Counts as a wheelie when the frame is off the ground with only the left
                    // wheel down, or when only the right wheel is down, whatever the frame does.
                    if ((!Gloable.parent.Player1.FrameGround && Gloable.parent.Player1.LeftWheelGround && !Gloable.parent.Player1.RightWheelGround)
                        || (Gloable.parent.Player1.RightWheelGround && !Gloable.parent.Player1.LeftWheelGround))
                    {
                        CurrentTime += dt;
                        if (CurrentTime > 1f)
                        {
                            TimeToDisplayScore = 2f;
                            // currentamount grows by a fifth of the elapsed trick time each frame,
                            // and CurrentScore is set, not added, to its rounded value.
                            currentamount += CurrentTime * 0.2f;
                            CurrentScore = Convert.ToInt32(currentamount);
                        }
                    }
                    else
                    {
                        CurrentTime = 0;

                        if (TimeToDisplayScore > 0)
                            TimeToDisplayScore -= dt;
                        if (CurrentScore != 0)
                        {

                            LevelHandler.CurrentScore += CurrentScore;
                            // Unlike the other types, TotalScore adds up across wheelies instead
                            // of holding only the last one.
                            TotalScore += CurrentScore;
                            CurrentScore = 0;
                            currentamount = 0;
                        }

                    }
                    break;

                 case ScoreType.Flip:
                    // A full turn beyond lastGroundRot counts as a flip. CurrentTime counts the
                    // flips in this run, so they score 20, 40, 60 and so on, and lastGroundRot
                    // moves up so the next turn is measured from here.
                    if (MathHelper.Distance(Gloable.parent.Player1.Body.Frame_body.TotalRotation, Gloable.parent.Player1.lastGroundRot) > MathHelper.Pi * 2)
                    {
                        CurrentTime++;
                        CurrentScore += Convert.ToInt32(20f * CurrentTime);
                        Gloable.parent.Player1.lastGroundRot = Gloable.parent.Player1.Body.Frame_body.TotalRotation;
                        TimeToDisplayScore = 2f;
                    }
                    if (Gloable.parent.Player1.LeftWheelGround && Gloable.parent.Player1.RightWheelGround)
                    {
                        // On landing with both wheels down, a leftover turn of more than
                        // three-quarters of pi radians (135 degrees) still counts as one more flip
                        // before the run is banked.
                        if (MathHelper.Distance(Gloable.parent.Player1.Body.Frame_body.TotalRotation, Gloable.parent.Player1.lastGroundRot) > 2.35619449f)
                        {
                            TimeToDisplayScore = 2f;
                            CurrentTime++;
                            CurrentScore += Convert.ToInt32(20f * CurrentTime);
                            Gloable.parent.Player1.lastGroundRot = Gloable.parent.Player1.Body.Frame_body.TotalRotation;
                        }
                        TimeToDisplayScore -= dt;
                        CurrentTime = 0;
                        if(CurrentScore != 0)
                        {

                            TotalScore = CurrentScore;
                            LevelHandler.CurrentScore += CurrentScore;
                            CurrentScore = 0;
                        }
                    }
                    break;
                 
            }
        }
    }
}
