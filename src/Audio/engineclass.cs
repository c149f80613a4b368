/*
 * Drives a looping engine sound from a rev value. LoadContent creates two looped instances from
 * the same asset, one pitched down for idle, plus a gear-change effect. Start stores the gear band
 * limits and starts playback, and Update, called each frame, sets the pitch and volumes. All state
 * is static and shared, so LoadContent must run before Start, Resume, Kill or Update use the
 * instances. Update rescales revs within the current gear's band to a 0 to 1 pitch, and raises the
 * idle loop only near zero revs, first muting it during an optional rev wait and then fading it
 * in.
 */
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace Audio
{
    public class engineclass
    {
        public static SoundEffectInstance enginesound;
        /// <summary>
        /// While this is 0 or more it counts up and the idle loop is held silent; -1 means no wait
        /// is running.
        /// </summary>
        static float revtimer = -1;
        static float revtriggerval = 0.9f;
        public static SoundEffectInstance idlesound;
        public static SoundEffectInstance rev1sound;
        public static SoundEffectInstance gearsound;
        public static SoundEffectInstance extrasound;

        /// <summary>
        /// fadeINtimer ramps from 0 to 1 while the idle loop fades in, with -1 meaning no fade;
        /// fadeVOL is the factor applied to idle volume at the end of each Update.
        /// </summary>
        static float fadeINtimer = -1;
        static float fadeVOL = 0f;

        public static void LoadContent(ContentManager Content, string path)
        {
            // Stopping the previous instances first keeps a reload from leaving old loops playing.
            if (enginesound != null)
                enginesound.Stop();
            if (idlesound != null)
                idlesound.Stop();

            enginesound = Content.Load<SoundEffect>(path).CreateInstance();
            enginesound.IsLooped = true;         

            idlesound = Content.Load<SoundEffect>(path).CreateInstance();
            idlesound.IsLooped = true;
            idlesound.Pitch = -0.16f;

           

            gearsound = Content.Load<SoundEffect>("Audio\\Effects\\Engine\\gearchange").CreateInstance();
            gearsound.Pitch = -0.8f;
            gearsound.Volume = 1f;
        }
        private static float gear1 = 0.2f;
        private static float gear2 = 0.5f;
        private static int OldGear = 1;

        public static void Start(bool rflag, float g1, float g2)
        {
            // With g1 0.2 and g2 0.5 the factors are 5, about 3.33 and 2, the reciprocals of the
            // three band widths; g1 must be above 0, g2 above g1 and below 1 for all three to be
            // finite.
            gear1 = g1;
            gear1VAL = 1f / g1;
            gear2 = g2;
            gear2VAL = 1f / (g2-g1);
            gear3VAL = 1f / (1 - g2);

            enginesound.Play();
            idlesound.Play();
            fadeVOL = 1;
            if (rflag)
            {
                rev1sound.Play();
                fadeVOL = 0;
                revtimer = 0;
                fadeINtimer = 0;
            }
        }
        public static void Resume()
        {
            enginesound.Play();
            idlesound.Play();
        }
        public static void Kill()
        {
            enginesound.Stop();
            idlesound.Stop();
        }

        static float gear1VAL = 0; // 1/g1
        static float gear2VAL = 0; // 1/(g2 -g1)
        static float gear3VAL = 0; // 1/(1 - g2)
        
        public static void Update(float currentREVS, float dt, int cgear)
        {
            float val = 0;

            if (cgear == 0)
            {
                val = currentREVS * gear1VAL;
            }
            else if (cgear == 1)
            {
                // For example, in cgear 1 with revs 0.35 and the bands above, (0.35 - 0.2) * 3.33
                // gives a pitch of 0.5.
                val = (currentREVS - gear1) * gear2VAL;
            }
            else
            {
                val = (currentREVS - gear2) * gear3VAL;
            }

            if (cgear > OldGear)
            {
                OldGear = cgear;
            }
            if (cgear < OldGear)
            {
                OldGear = cgear;
            }
                

            // Revs outside the current band give values outside 0 to 1, so they are clamped before
            // becoming the pitch.
            if (val < 0) val = 0;
            if (val > 1) val = 1;

            enginesound.Pitch = val;

            if (currentREVS >= 0.05f)
                enginesound.Volume = 0.4f;
            enginesound.Volume = 0.4f;

            // For example, revs 0.01 gives an idle volume of 0.55; from 0.02 up the idle loop is
            // silent.
            if (currentREVS < 0.02f)
                idlesound.Volume = 0.7f - currentREVS * 15f;
            else
                idlesound.Volume = 0;

            if (revtimer >= 0)
            {
                revtimer += dt;

                // The wait shortens as pitch rises: 0.9 at val 0, down to 0.72 at val 1.
                if (revtimer > revtriggerval * (1f - val / 5f))
                {
                    revtimer = -1;
                    fadeINtimer = 0;
                }

                fadeVOL = 0;
            }
            else if (fadeINtimer >= 0)
            {
                fadeINtimer += dt;

                fadeVOL = fadeINtimer;

                if (fadeINtimer >= 1f)
                {
                    fadeINtimer = -1f;
                    fadeVOL = 1f;
                }

            }


            // Applied last so the mute and the fade scale whatever idle volume was set above.
            idlesound.Volume *= fadeVOL;
        }
    }
}
