using System;
using System.Linq;

namespace BelreRo.Modifyers
{
    /// <summary>
    /// This is the base modifying class that is a base for the other modifyers.
    /// </summary>
    public class BaseModifyer
    {
        public TextAnimation Parent;

        public float LifeTime;

        public ModifyerEffects Effect;


        public bool IsReversing;

        // How long until the modifyer should start updating.
        public float StartTime;

        // How long the modifyer should run after start time.
        public float Duration;


        // unit to animate
        public int _Unit_To_Animate;

        // delay performer.
        public float Delay;


        // performance optimizer


        public float per;

        public BaseModifyer()
        {
            LifeTime = 0;
        }

        /// <summary>
        /// This function advances the life time of each and every modifyer.
        /// </summary>
        /// <param name="dt">Delta time</param>
        public virtual void Update(float dt)
        {
            // Delay accumulates until it reaches StartTime; only then does LifeTime move. Delay is
            // never reset, so the wait happens once.
            if (Delay >= StartTime)
            {
                if (Effect == ModifyerEffects.Reverse)
                {
                    //start
                    if (LifeTime > Duration)
                    {
                        IsReversing = true;
                    }

                    if ( LifeTime < 0)
                        IsReversing = false;


                    //Reverse
                    if (IsReversing)
                    {
                        LifeTime -= dt;
                    }
                    else
                    {
                        LifeTime += dt;
                    }

                }
                else
                {
                    LifeTime += dt;
                    if (Effect == ModifyerEffects.Loop)
                    {
                        if (LifeTime > Duration)
                        {
                            // Subtracting keeps the overshoot: with Duration 1, a LifeTime of 1.1
                            // becomes 0.1.
                            LifeTime -= Duration;
                        }
                    }
                }
            }
            else
            {
                Delay += dt;
            }

        }


        /// <summary>
        /// this is what compleates the Modifyer.
        /// </summary>
        public virtual void Compleate()
        {

        }
    }

    /// <summary>
    /// None runs a modifyer once and lets the engine remove it; Loop and Reverse run until removed.
    /// </summary>
    public enum ModifyerEffects { None, Reverse, Loop }
}
