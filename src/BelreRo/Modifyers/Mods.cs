/*
 * Three modifyers animate a TextAnimation over time: one moves the whole text position or one
 * unit's offset, one changes the scale of all units or of one, and one changes the colour of all
 * units or of one. Each constructor records the start value from the parent, the target and a
 * rate. It sets _Unit_To_Animate to -1 for whole-text mode, or to the unit index for one unit.
 * Update changes the parent only once Delay has reached StartTime, then passes dt on to the base
 * Update. Movement and scale add an eased step each frame, while colour sets its value outright
 * from LifeTime / Duration. Compleate writes the exact target value before calling the base
 * Compleate.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Content;

namespace BelreRo.Modifyers
{
    /// <summary>
    /// Moves the whole text (its _Pos) or one unit's offset from the parent's current position
    /// toward End_Pos. Each step follows a half sine over Duration, so the motion starts and ends
    /// slowly. Compleate snaps the text to End_Pos, or the unit to its start offset plus End_Pos - StartPos.
    /// </summary>
    public class ModifyerMovement : BaseModifyer
    {
        /// <summary>
        /// StartPos is the text position at construction. Together with EndPos it fixes the total
        /// displacement for both the text and the unit modes.
        /// </summary>
        Vector2 StartPos;
        Vector2 EndPos;
        Vector2 StartOffSet;
        /// <summary>
        /// Vel is the average velocity over Duration, so Life_Time must be non-zero because both
        /// constructors divide by it. Example: StartPos (0,0), EndPos (100,0) and Duration 2 give
        /// Vel (50,0).
        /// </summary>
        Vector2 Vel;
        /// <summary>
        /// This modifyer movement will proform all effects on the whole textanimation not including colour related effects
        /// </summary>
        public ModifyerMovement(TextAnimation BaseAnim, Vector2 End_Pos, float Start_Time, float Life_Time, ModifyerEffects Mod)
        {
            Parent = BaseAnim;
            EndPos = End_Pos;
            StartTime = Start_Time;
            StartPos = BaseAnim._Pos;
            Duration = Life_Time;
            Effect = Mod;
            _Unit_To_Animate = -1;
            Vel = ((EndPos - StartPos) / Duration) ;
        }

        /// <summary>
        /// This modifyer movement will proform all effects on only the specifed unit
        /// </summary>
        public ModifyerMovement(TextAnimation BaseAnim, Vector2 End_Pos, float Start_Time, float Life_Time, int unit, ModifyerEffects Mod)
        {
            Parent = BaseAnim;
            EndPos = End_Pos;
            StartTime = Start_Time;
            StartPos = BaseAnim._Pos;
            // The unit's starting offset is kept so Compleate can place the unit exactly at the
            // end.
            StartOffSet = BaseAnim._Text_Animation[unit]._Pos_Off_Set;
            Duration = Life_Time;
            Effect = Mod;
            _Unit_To_Animate = unit;
            // The displacement is still End_Pos minus the text's _Pos, so End_Pos is a target for
            // the text position. The unit's offset moves by that same amount, starting from
            // StartOffSet.
            Vel = ((EndPos - StartPos) / Duration);
        }

        public override void Update(float dt)
        {
            if (Delay >= StartTime)
            {
                // -1 selects the whole text. Any other value indexes _Text_Animation, so it must
                // be a valid unit index.
                if (_Unit_To_Animate == -1)
                {
                    switch (Effect)
                    {
                        default:
                            {
                                // Worked step with the Vel above: at LifeTime 1 of Duration 2, per
                                // is pi/2 and sin is 1. A 0.016 s frame then adds 50 * 0.016 *
                                // 1.5708, about 1.26 units. Near LifeTime 0 or 2 the sine, and so
                                // the step, is near zero.
                                if (LifeTime < Duration)
                                {
                                    per = (LifeTime / Duration) * MathHelper.Pi;
                                    // The step is scaled by dt; pi/2 makes the half sine sum to
                                    // about EndPos - StartPos over Duration, whatever the frame rate.
                                    Parent._Pos += Vel * ((float)System.Math.Sin(per)) * dt * MathHelper.PiOver2;
                                }
                             } break;
                        // Reverse keeps the same eased step but flips its sign while IsReversing
                        // is true, which moves the text back toward StartPos.
                        case ModifyerEffects.Reverse:
                             {
                                 if (IsReversing == true)
                                 {
                                     per = (LifeTime / Duration) * MathHelper.Pi;
                                     Parent._Pos += -Vel * ((float)System.Math.Sin(per)) * dt * MathHelper.PiOver2;
                                 }
                                 else
                                 {
                                     per = (LifeTime / Duration) * MathHelper.Pi;
                                     Parent._Pos += Vel * ((float)System.Math.Sin(per)) * dt * MathHelper.PiOver2;
                                 }
                             } break;
                    }
                }
                else
                {
                    // The easing is the same as above, but it is applied to the unit's
                    // _Pos_Off_Set, so the text position and the other units stay where they are.
                    switch (Effect)
                    {
                        default:
                            {
                                if (LifeTime < Duration)
                                {
                                    per = (LifeTime / Duration) * MathHelper.Pi;
                                    Parent._Text_Animation[_Unit_To_Animate]._Pos_Off_Set += Vel * ((float)System.Math.Sin(per)) * dt * MathHelper.PiOver2;
                                }
                             } break;
                        case ModifyerEffects.Reverse:
                             {
                                 if (IsReversing == true)
                                 {
                                     per = (LifeTime / Duration) * MathHelper.Pi;
                                     Parent._Text_Animation[_Unit_To_Animate]._Pos_Off_Set += -Vel* ((float)System.Math.Sin(per)) * dt * MathHelper.PiOver2;
                                 }
                                 else
                                 {
                                     per = (LifeTime / Duration) * MathHelper.Pi;
                                     Parent._Text_Animation[_Unit_To_Animate]._Pos_Off_Set += Vel * ((float)System.Math.Sin(per)) * dt * MathHelper.PiOver2;
                                 }
                             } break;                    
                    }
                }

            }
            // The base Update runs on every call, both before and after StartTime is reached.
            base.Update(dt);
        }


        public override void Compleate()
        {
            // The final value is set directly rather than left to the summed steps. Those steps
            // only approximately reach it, because each one samples the sine at a single point in
            // the frame.
            if (_Unit_To_Animate == -1)
            {
                per = (LifeTime / Duration) * MathHelper.Pi;
                Parent._Pos = EndPos;
            }
            else
            {
                per = (LifeTime / Duration) * MathHelper.Pi;
                // Example: StartOffSet (5,0), StartPos (0,0) and EndPos (100,0) leave the offset
                // at (105,0).
                Parent._Text_Animation[_Unit_To_Animate]._Pos_Off_Set = StartOffSet + EndPos - StartPos;   
            }

            base.Compleate();
        }
    }

    /// <summary>
    /// Changes the Scale of every unit, or of one unit, from its start value toward End_Scale,
    /// using the same half-sine easing as ModifyerMovement. Compleate sets the exact End_Scale.
    /// </summary>
    public class ModifyerScale : BaseModifyer
    {
        float StartScale;
        float EndScale;
        float ScaleSpeed;

        public ModifyerScale(TextAnimation BaseAnim, float End_Scale, float Start_Time, float Life_Time, ModifyerEffects Mod)
        {
            Parent = BaseAnim;
            StartTime = Start_Time;
            Duration = Life_Time;
            LifeTime = 0;
            // The start scale is read from unit 0, so ScaleSpeed assumes every unit shares unit
            // 0's scale. _Text_Animation must not be empty.
            StartScale = Parent._Text_Animation[0].Scale;
            EndScale = End_Scale;
            // Example: a start scale of 1, End_Scale 2 and Duration 0.5 give a ScaleSpeed of 2 per
            // second. The eased steps then add up to about 1 over the half second.
            ScaleSpeed = (EndScale - StartScale) / Duration;
            _Unit_To_Animate = -1;
            Effect = Mod;
        }

        public ModifyerScale(TextAnimation BaseAnim, float End_Scale, float Start_Time, float Life_Time, int unit, ModifyerEffects Mod)
        {
            Parent = BaseAnim;
            StartTime = Start_Time;
            Duration = Life_Time;
            LifeTime = 0;
            StartScale = Parent._Text_Animation[unit].Scale;
            EndScale = End_Scale;
            ScaleSpeed = (EndScale - StartScale) / Duration;
            _Unit_To_Animate = unit;
            Effect = Mod;
        }

        public override void Update(float dt)
        {
            // Both effect cases stop stepping once LifeTime reaches Duration.
            if (Delay >= StartTime && LifeTime < Duration)
            {
                switch (Effect)
                {
                    default:
                        {
                            if (_Unit_To_Animate == -1)
                            {
                                 per = (LifeTime / Duration) * MathHelper.Pi;
                                 // The loop runs over _Text.Length, so _Text_Animation needs at
                                 // least as many entries as _Text has elements.
                                 for (int i = 0; i < Parent._Text.Length; i++)
                                 {
                                     Parent._Text_Animation[i].Scale += ScaleSpeed * ((float)System.Math.Sin(per)) * dt * MathHelper.PiOver2;
                                 }                                
                            }
                            else
                            {
                                per = (LifeTime / Duration) * MathHelper.Pi;
                                Parent._Text_Animation[_Unit_To_Animate].Scale += ScaleSpeed * ((float)System.Math.Sin(per)) * dt * MathHelper.PiOver2;
                            }
                        } break;
                    // While IsReversing is true the step is subtracted, which runs the scale back
                    // toward StartScale.
                    case ModifyerEffects.Reverse:
                        {
                            if (_Unit_To_Animate == -1)
                            {
                                if (IsReversing == true)
                                {
                                    per = (LifeTime / Duration) * MathHelper.Pi;
                                    for (int i = 0; i < Parent._Text.Length; i++)
                                    {
                                        Parent._Text_Animation[i].Scale -= ScaleSpeed * ((float)System.Math.Sin(per)) * dt * MathHelper.PiOver2;
                                    }
                                }
                                else
                                {
                                    per = (LifeTime / Duration) * MathHelper.Pi;
                                    for (int i = 0; i < Parent._Text.Length; i++)
                                    {
                                        Parent._Text_Animation[i].Scale += ScaleSpeed * ((float)System.Math.Sin(per)) * dt * MathHelper.PiOver2;
                                    }
                                }
                            }
                            else
                            {
                                if (IsReversing == true)
                                {
                                    per = (LifeTime / Duration) * MathHelper.Pi;
                                    Parent._Text_Animation[_Unit_To_Animate].Scale -= ScaleSpeed * ((float)System.Math.Sin(per)) * dt * MathHelper.PiOver2;
                                }
                                else
                                {
                                    per = (LifeTime / Duration) * MathHelper.Pi;
                                    Parent._Text_Animation[_Unit_To_Animate].Scale += ScaleSpeed * ((float)System.Math.Sin(per)) * dt * MathHelper.PiOver2;
                                }
                            }
                        } break;
                }
             }
            base.Update(dt);
        }

      
        public override void Compleate()
        {
          if (_Unit_To_Animate == - 1)
            {
                per = (LifeTime / Duration) * MathHelper.Pi;
                // Every unit gets End_Scale, including units whose scale differed from unit 0's at
                // construction.
                for (int i = 0; i < Parent._Text.Length; i++)
                {
                    Parent._Text_Animation[i].Scale = EndScale;
                } 
            }
            else
            {
                per = (LifeTime / Duration) * MathHelper.Pi;
                Parent._Text_Animation[_Unit_To_Animate].Scale = EndScale;
            }

        
            base.Compleate();
        }

    }

    /// <summary>
    /// Fades the colour of all units from the first unit's colour, or of one unit from its own, to End_Color.
    /// The fade is linear, not eased.
    /// </summary>
    public class ModifyerColor : BaseModifyer
    {
        Color EndColor;
        Color StartColor;

        public ModifyerColor(TextAnimation BaseAnim, Color End_Color, float Start_Time, float Life_Time, ModifyerEffects Mod)
        {
            Parent = BaseAnim;
            StartTime = Start_Time;
            Duration = Life_Time;
            LifeTime = 0;
            StartColor = Parent._Text_Animation[0].Colour;
            EndColor = End_Color;
            _Unit_To_Animate = -1;
            Effect = Mod;
        }
        public ModifyerColor(TextAnimation BaseAnim, Color End_Color, float Start_Time, float Life_Time, int unit, ModifyerEffects Mod)
        {
            Parent = BaseAnim;
            StartTime = Start_Time;
            Duration = Life_Time;
            LifeTime = 0;
            // As with scale, the start colour comes from the animated unit.
            StartColor = Parent._Text_Animation[unit].Colour;
            EndColor = End_Color;
            _Unit_To_Animate = unit;
            Effect = Mod;
        }

        public override void Update(float dt)
        {
            // The <= test lets one frame run with per exactly 1 when LifeTime lands on Duration.
            if (Delay >= StartTime && LifeTime <= Duration)
            {
                
                // The switch has only a default case, so every Effect, Reverse included, gets the
                // same forward fade.
                switch (Effect)
                {


                    default:
                        {
                            if (_Unit_To_Animate == -1)
                            {
                                // Each frame sets the colour outright from LifeTime, so the result
                                // does not depend on dt or on earlier frames. For example,
                                // LifeTime 0.25 of Duration 1 gives per 0.25, a quarter of the way
                                // from StartColor to EndColor.
                                per = LifeTime / Duration;
                                for (int i = 0; i < Parent._Text.Length; i++)
                                {
                                    Parent._Text_Animation[i].Colour = Color.Lerp(StartColor, EndColor, per);
                                }
                            }
                            else
                            {
                                per = LifeTime / Duration;
                                Parent._Text_Animation[_Unit_To_Animate].Colour = Color.Lerp(StartColor, EndColor, per);
                            }
                        } break;
                }
            }

            base.Update(dt);
        }
        public override void Compleate()
        {
            if (_Unit_To_Animate == -1)
            {
                per = LifeTime / Duration;
                for (int i = 0; i < Parent._Text.Length; i++)
                {
                    Parent._Text_Animation[i].Colour = EndColor;
                }
            }
            else
            {
                per = LifeTime / Duration;
                Parent._Text_Animation[_Unit_To_Animate].Colour = EndColor;
            }

            base.Compleate();
        }
    }
}
