/*
 * Turns one character unit toward EndRot, or every unit when _Unit_To_Animate is -1, starting from
 * its rotation at construction, in steps shaped by a sine of how far LifeTime is through Duration.
 * Update adds the step for the current LifeTime, then lets BaseModifyer.Update advance LifeTime,
 * Delay and the reversing flag, so the two share that state each frame. With Effect None the
 * engine calls Compleate once LifeTime reaches Duration, which sets the final rotation exactly.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;

namespace BelreRo.Modifyers
{
    /// <summary>
    /// Rotation modifyer
    /// Start_Time is typ set to 0, if the modifyers are being stacked.
    /// Life_Time is used to specify how long the modifyer itself should run (the rotation)
    /// </summary>
    public class ModifyerRotation : BelreRo.Modifyers.BaseModifyer
    {
        float StartRot;
        float EndRot;
        /// <summary>
        /// Rot_Speed times the π/2 factor in Update cancels the 2·Duration/π area under the sine,
        /// so one full pass adds End_Rotation minus StartRot. Example: 0 to π over 2 seconds gives
        /// Rot_Speed π/2; at LifeTime 1, per is π/2, and a 0.016 s frame adds π/2·1·0.016·π/2 ≈
        /// 0.039 radians.
        /// </summary>
        float Rot_Speed;
        

        // Links a rotation modifyer to a tex unit
        public ModifyerRotation(TextAnimation BaseAnim, float End_Rotation, float Start_Time, float Life_Time, ModifyerEffects Mod)
        {
            Parent = BaseAnim;

            // StartRot is read from unit 0 for the whole text.
            StartRot = Parent._Text_Animation[0]._Rot;

            EndRot = End_Rotation;

            StartTime = Start_Time;
            Duration = Life_Time;
            LifeTime = 0;

            // StartRot is taken now, not when StartTime passes, so rotation changes made in
            // between do not alter the size of the turn. An empty text has no unit 0, and the
            // whole-text constructor throws there.
            Rot_Speed = (End_Rotation - StartRot) / Duration;

            _Unit_To_Animate = -1; Effect = Mod;

        }

        public ModifyerRotation(TextAnimation BaseAnim, float End_Rotation, float Start_Time, float Life_Time, int unit, ModifyerEffects Mod)
        {
            Parent = BaseAnim;

            StartRot = Parent._Text_Animation[unit]._Rot;

            EndRot = End_Rotation;

            StartTime = Start_Time;
            Duration = Life_Time;
            LifeTime = 0;

            Rot_Speed = (End_Rotation - StartRot) / Duration;

            _Unit_To_Animate = unit;
            Effect = Mod;
        }

        public override void Update(float dt)
        {
            
            if (Delay >= StartTime)
            {
                if (Effect == ModifyerEffects.Reverse)
                {
                    // While reversing, base.Update walks LifeTime back from above Duration to
                    // below 0, and the same sine steps are subtracted. A Reverse modifier
                    // therefore swings the rotation back and forth between StartRot and EndRot.
                    if (IsReversing)
                    {
                        if (_Unit_To_Animate == -1)
                        {
                            for (int i = 0; i < Parent._Text.Length; i++)
                            {
                                // per maps LifeTime 0..Duration onto 0..π, so each step rises and
                                // falls as an ease-in-out. Steps are scaled by dt.
                                per = (LifeTime / Duration) * MathHelper.Pi;
                                Parent._Text_Animation[i]._Rot += -Rot_Speed * (float)(Math.Sin(per)) * dt * MathHelper.PiOver2;
                            }
                        }
                        else
                        {
                            per = (LifeTime / Duration) * MathHelper.Pi;
                            Parent._Text_Animation[_Unit_To_Animate]._Rot += -Rot_Speed * (float)(Math.Sin(per)) * dt * MathHelper.PiOver2;
                        }
                    }
                    else
                    {
                        if (_Unit_To_Animate == -1)
                        {
                            for (int i = 0; i < Parent._Text.Length; i++)
                            {
                                per = (LifeTime / Duration) * MathHelper.Pi;
                                Parent._Text_Animation[i]._Rot += Rot_Speed * (float)(Math.Sin(per)) * dt * MathHelper.PiOver2;
                            }
                        }
                        else
                        {
                            per = (LifeTime / Duration) * MathHelper.Pi;
                            Parent._Text_Animation[_Unit_To_Animate]._Rot += Rot_Speed * (float)(Math.Sin(per)) * dt * MathHelper.PiOver2;
                        }
                    }
                }
                else if (LifeTime < Duration || Effect == ModifyerEffects.Loop)
                {
                    // For Loop, base.Update wraps LifeTime by subtracting Duration, so each cycle
                    // adds another full End_Rotation minus StartRot instead of starting over. For
                    // None, steps stop once LifeTime reaches Duration.
                    if (_Unit_To_Animate == -1)
                    {
                        for (int i = 0; i < Parent._Text.Length; i++)
                        {
                            per = (LifeTime / Duration) * MathHelper.Pi;
                            Parent._Text_Animation[i]._Rot += Rot_Speed * (float)(Math.Sin(per)) * dt * MathHelper.PiOver2;
                        }
                    }
                    else
                    {
                        per = (LifeTime / Duration) * MathHelper.Pi;
                        Parent._Text_Animation[_Unit_To_Animate]._Rot += Rot_Speed * (float)(Math.Sin(per)) * dt * MathHelper.PiOver2;
                    }
                }


            }
            

            // This is called after the step, so per uses LifeTime as it was at the start of the
            // frame. During the delay, only Delay advances.
            base.Update(dt);
        }




        public override void Compleate()
        {
            if (_Unit_To_Animate == -1)
            {
                for (int i = 0; i < Parent._Text.Length; i++)
                {
                    per = (LifeTime / Duration) * MathHelper.Pi;
                    // Setting rather than adding removes the drift that frame-sized steps leave,
                    // and a whole-text modifier puts every unit at the same EndRot.
                    Parent._Text_Animation[i]._Rot = EndRot;
                }
            }
            else
            {
                per = (LifeTime / Duration) * MathHelper.Pi;
                Parent._Text_Animation[_Unit_To_Animate]._Rot = EndRot;
            }


            

            base.Compleate();
        }
    }

}
