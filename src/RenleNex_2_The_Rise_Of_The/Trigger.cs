/*
 * A timed event owned by a region. Once activated, it counts elapsed time on every Update and,
 * once Delay has passed, acts according to Type on game objects, gravity fields, the camera,
 * checkpoints, the rider or level completion. Some types clear Activated after acting; others stay
 * active and act again on each later update for as long as their region keeps updating them.
 * CompleateLevel stops play at the finish, settles scores and the speed-run time, and in the level
 * editor records the result and returns to the start point.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;

namespace RenleNex_2_The_Rise_Of_The
{
    public class Trigger
    {
        /// <summary>
        /// Names of the Type values; 8 ends the level at the owning region.
        /// </summary>
        public static class EventTypes
        {
            public const int segmentEndSwitch = 8;
        }

        /// <summary>
        /// Selects the action taken in Update; see the cases there.
        /// </summary>
        public int Type;
        public float Delay;
        public float Duration;
        public bool Activated;
        /// <summary>
        /// Time since activation, including the delay.
        /// </summary>
        public float elapesdTime;
        public string Name;
        public int RefId;
        public int Extra1;
        public int Extra2;
        /// <summary>
        /// Index of the owning region in GameRegions, used by types 6 and 8; CompleateLevel treats
        /// -1 specially.
        /// </summary>
        public int parentId;

        public Trigger(int type, string name, float delay, float duration, int id, int parent)
        {
            Type = type;
            Duration = duration;
            Activated = false;
            elapesdTime = 0.0f;
            Name = name;
            RefId = id;
            Delay = delay;
            Extra1 = 0;
            Extra2 = 0;
            parentId = parent;
        }

        public void Reset()
        {
            elapesdTime = 0;
            Activated = false;
        }

        public void Actiavte()
        {
            Activated = true;
        }

        /// <summary>
        /// Elapsed time grows only while the trigger is active, and no action runs until it reaches
        /// Delay. Types 0, 1, 8, 9, 10, 11 and unknown types leave Activated set, so they repeat on
        /// every update after the delay.
        /// </summary>
        public void Update(ref float dt)
        {
            if (!Activated)
            {
                return;
            } elapesdTime += dt;
            if (elapesdTime < Delay) return;

            switch (Type)
            {
                case (0):
                    {
                        // RefId indexes GameObjects for types 0 to 2.
                        Gloable.parent.GameObjects[RefId].body.Enabled = true;
                        break;
                    }
                    
                case (1):
                    {
                        Gloable.parent.GameObjects[RefId].body.Enabled = false;
                        break;
                    }

                case (2):
                    {
                        // Fraction of Duration that has passed since the delay ended, passed to
                        // Morph along with Extra1 and Extra2. Example: Delay 1, Duration 2 and
                        // elapsed 2 give 0.5. The call that ends the morph can pass a value just
                        // over 1.
                        float per = (elapesdTime - Delay) / Duration;
                        Gloable.parent.GameObjects[RefId].Morph(Extra1, Extra2, per);

                        if (elapesdTime - Delay > Duration)
                        {
                            Activated = false;
                        }
                        
                        break;
                    }

                case (4):
                    {
                        // A one-off shake using Duration and Extra1 as its arguments.
                        Gloable.parent.camera.ShakeCam(Duration, Extra1);
                        Activated = false;
                        break;
                    }

                case (6):
                    {
                        Activated = false;
                        // Places the checkpoint at the owning region's bottom-left corner.
                        CheckPoint.CreateCheckPoint(new Vector2(Gloable.parent.GameRegions[parentId].Rect.X, Gloable.parent.GameRegions[parentId].Rect.Y + Gloable.parent.GameRegions[parentId].Rect.Height));
                        break;
                    }

                case (7):
                    {
                        Activated = false;
                        // Plays the pause menu's "down" animation and throws the rider off the
                        // bike, once.
                        Menu.SpinePauseMenu.SetAnimation("down", false);
                        Gloable.parent.Player1.Body.KnockRiderOffBike();
                        break;
                    }

                case (EventTypes.segmentEndSwitch):
                    {
                        CompleateLevel(parentId);
                        break;
                    }

                case (9):
                    {
                        // RefId must be below gravityfieldpointer and the slot must be non-null;
                        // otherwise nothing happens.
                        if (RefId >= Gloable.parent.gravityfieldpointer)
                        {
                            break;
                        }

                        if (Gloable.parent.GameGravityFields[RefId] != null)
                            Gloable.parent.GameGravityFields[RefId].on = true;
                        break;
                    }

                case (10):
                    {
                        if (RefId >= Gloable.parent.gravityfieldpointer)
                        {
                            break;
                        }

                        if (Gloable.parent.GameGravityFields[RefId] != null)
                            Gloable.parent.GameGravityFields[RefId].on = false;
                        break;
                    }

                case (11):
                    {
                        // Extra1 picks the camera boundary (0 up, 1 down, 2 left, 3 right) and
                        // Extra2 is its new value; any other Extra1 does nothing.
                        switch (Extra1)
                        {
                            case (0):
                                {
                                    Gloable.parent.camera.CamaraBoundryUp = Extra2;

                                    break;
                                }

                            case (1):
                                {
                                    Gloable.parent.camera.CamaraBoundryDown = Extra2;
                                    break;
                                }

                            case (2):
                                {
                                    Gloable.parent.camera.CamaraBoundryLeft = Extra2;
                                    break;
                                }

                            case (3):
                                {
                                    Gloable.parent.camera.CamaraBoundryRight = Extra2;
                                    break;
                                }

                            default:
                                {
                                    break;
                                }
                        }
                        break;
                    }
                default:
                    {
                        //Trigger type not found
                        break;
                    }
            }
        
        }

        /// <summary>
        /// Ends the level only if the rider is on the bike with a non-static torso; otherwise
        /// nothing happens beyond the -1 reset below. Gameplay stops by disabling physics and the
        /// in-game menu.
        /// </summary>
        public static void CompleateLevel(int parentId)
        {
            // -1 means there is no owning region; all scores are reset before the completion
            // check.
            if (parentId == -1)
            {
                for (int i = 0; i < Gloable.parent.Player1.Scores.Length; i++)
                {
                    Gloable.parent.Player1.Scores[i].Reset();
                }
            }

            if (Gloable.parent.Player1.Body.Rider.OnBike
                    && !Gloable.parent.Player1.Body.Rider._Torso_Body.IsStatic)
            {
                Gloable.parent.CompletedLevel = true;
                //Finish the trick
                for (int i = 0; i < Gloable.parent.Player1.Scores.Length; i++)
                {
                    Gloable.parent.Player1.Scores[i].Compleate();
                }

                Gloable.parent.InGameMenu = false;
                Gloable.parent.physicsSimulator.Enabled = false;
                // Speed runs take off the time spent past the finish line.
                if (Gloable.parent.Mode == RaceType.SpeedRun)
                {
                    Vector2 pos = Gloable.parent.Player1.Body.Frame_body.Position;
                    Vector2 vel = Gloable.parent.Player1.Body.Frame_body.LinearVelocity;
                    if (vel.X > 0)
                    {
                        // When moving right, offset is the distance past the region's left edge.
                        // Example: offset 10, vel.X 200 and a 16 ms frame take 10/200*16 = 0.8 ms
                        // off the time.
                        float offset = pos.X - Gloable.parent.GameRegions[parentId].Rect.X;
                        float ofsetperses = offset / vel.X;
                        float msoffset = (float)Gloable.parent.GloableTimeSpan.ElapsedGameTime.TotalMilliseconds;
                        LevelHandler.CurrentSpeedRun = LevelHandler.CurrentSpeedRun.Subtract(TimeSpan.FromMilliseconds(msoffset * ofsetperses));
                    }
                    else
                    {
                        // Moving left or stopped: offset is measured back from the region's right
                        // edge, divided by |vel.X| and scaled by the frame's milliseconds, as above.
                        // A stopped bike takes nothing off.
                        float offset = Gloable.parent.GameRegions[parentId].Rect.X + Gloable.parent.GameRegions[parentId].Rect.Width - pos.X;
                        float msperpix = vel.X == 0 ? 0 : (float)Gloable.parent.GloableTimeSpan.ElapsedGameTime.TotalMilliseconds / Math.Abs(vel.X);
                        LevelHandler.CurrentSpeedRun = LevelHandler.CurrentSpeedRun.Subtract(TimeSpan.FromMilliseconds(msperpix * offset));
                    }

                    if (Gloable.parent.LevelEditorMode)
                    {
                        Gloable.parent.Editor_Last5SpeedRuns.Add((float)LevelHandler.CurrentSpeedRun.TotalMilliseconds);
                    }
                }
                else
                {
                    // Other modes end the first four score entries, so Scores needs at least four.
                    for (int i = 0; i < 4; i++)
                    {
                        Gloable.parent.Player1.Scores[i].End();
                    }

                    if (Gloable.parent.LevelEditorMode)
                    {
                        Gloable.parent.Editor_Last5SpeedRuns.Add((float)LevelHandler.CurrentScore);
                    }
                }
                if (Gloable.parent.LevelEditorMode)
                {
                    // Drops the oldest result so at most five are kept.
                    if (Gloable.parent.Editor_Last5SpeedRuns.Count > 5)
                    {
                        Gloable.parent.Editor_Last5SpeedRuns.RemoveAt(0);
                    }

                    // In the editor the run ends at once: the game leaves game mode and returns to
                    // the start point for the next test.
                    Gloable.parent.GameMode = false;
                    Gloable.parent.CompletedLevel = false;
                    CheckPoint.LoadStartPoint();
                }

                // Setting the previous input equal to the current input means a key already held
                // at the finish is not read as a new press, because presses are detected as down
                // now and up before.
                Gloable.parent.lastkb = Gloable.parent.kb;
                Gloable.parent.LastPad1 = Gloable.parent.Pad1;
                BelreRo.ClearFade();

                // The completion menu is skipped in multiplayer.
                if (!Multiplayer.Active)
                {
                    Menu.OnCompleateLevel();
                }

                GhostHandler.End();
            }
        }
    }
}
