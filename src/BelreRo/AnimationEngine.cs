/*
 * Keeps a list of text animations and a list of modifiers that change their per-character units,
 * advancing the modifiers each frame and drawing the text. A caller adds TextAnimation objects and
 * modifiers whose Parent points at them, and calls Update before Render. Update runs each modifier
 * in insertion order and drops finished ones. Render draws the unit state those modifiers leave
 * behind, and Remove takes an animation out together with its modifiers.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using BelreRo.Modifyers;


namespace BelreRo
{
    public class AnimationEngine
    {
        #region Varibals
        private  List<BelreRo.Modifyers.BaseModifyer> Modifyers = new List<BelreRo.Modifyers.BaseModifyer> { };
        private List<TextAnimation> Text_Animations = new List<TextAnimation> { };
        /// <summary>
        /// Nothing shown changes Shadow, so Render draws every character twice: first a black copy
        /// 3 pixels right and down, then the coloured one.
        /// </summary>
        private bool Shadow = true;

        #endregion

        #region Constactor
        public AnimationEngine()
        {

        }
        #endregion
        

        #region Interface

        #region Adders
        public void Add(TextAnimation ani)
        {
            Text_Animations.Add(ani);
        }

        public void Add(BelreRo.Modifyers.BaseModifyer Mod)
        {
            Modifyers.Add(Mod);
        }

        /// <summary>
        /// The search matches by reference, so only a registered animation moves, and only its
        /// first entry is updated. That entry is the same object as ani, so the new position also
        /// shows through the caller's reference.
        /// </summary>
        public void SetPos(TextAnimation ani ,Vector2 Pos)
        {
            for (int i = 0; i < Text_Animations.Count; i++)
            {
                if (Text_Animations[i] == ani)
                {
                    Text_Animations[i]._Pos = Pos;
                    return;
                }
            }
        }
        #endregion


        #region Unload Functions

        public void Remove(TextAnimation ani)
        {


            // Removing at i shifts the next modifier into i, and the for loop then skips it. The
            // outer loop repeats whole passes until one removes nothing, so every modifier whose
            // Parent is ani is gone before the animation itself is removed.
            bool Compleate = true;
            while (Compleate)
            {
                Compleate = false;
                for (int i = 0; i < Modifyers.Count; i++)
                {
                    if (Modifyers[i].Parent == ani)
                    {
                        Modifyers.Remove(Modifyers[i]);
                        Compleate = true;
                    }
                        

                }
            }
            Text_Animations.Remove(ani);
        }

        public void RemoveMods(TextAnimation ani)
        {


            bool Compleate = true;
            while (Compleate)
            {
                Compleate = false;
                for (int i = 0; i < Modifyers.Count; i++)
                {
                    if (Modifyers[i].Parent == ani)
                    {
                        Modifyers.Remove(Modifyers[i]);
                        Compleate = true;
                    }


                }
            }
            
        }

        public void ClearAllMods()
        {
            Modifyers.Clear();
        }

        public void ClearAllAni()
        {
            Text_Animations.Clear();
        }
        #endregion


        #region Drawing and updateing

        public void Update(float dt)
        {
            for (int i = 0; i < Modifyers.Count; i++)
            {
                Modifyers[i].Update(dt);

                // Only modifiers with Effect None finish; Loop and Reverse run until removed.
                // After a removal, the next modifier shifts into i, so i steps back to update it.
                if (Modifyers[i].LifeTime >= Modifyers[i].Duration && Modifyers[i].Effect == ModifyerEffects.None)
                {
                    // Compleate runs before removal so the modifier can set its final values, as
                    // ModifyerRotation does by snapping to EndRot.
                    Modifyers[i].Compleate();
                    Modifyers.Remove(Modifyers[i]);
                    i--;
                }
            }
        }


        public void Render(ref SpriteBatch sb)
        {

            foreach (TextAnimation ani in Text_Animations)
            {
                // Character i of _Text is drawn with unit i, which relies on the TextAnimation
                // constructor having made one unit per character. The position is the animation's
                // _Pos plus the unit offset, and center is the origin for rotation and scale.
                for (int i = 0; i < ani._Text.Length; i++)
                {
                    // shadow
                    if (Shadow)
                    {
                        sb.DrawString(ani.Font, ani._Text[i].ToString(), ani._Pos + ani._Text_Animation[i]._Pos_Off_Set + new Vector2(3, 3), Color.Black, ani._Text_Animation[i]._Rot, ani._Text_Animation[i].center, ani._Text_Animation[i].Scale, SpriteEffects.None, 0f);
                    }

                    sb.DrawString(ani.Font, ani._Text[i].ToString(), ani._Pos + ani._Text_Animation[i]._Pos_Off_Set, ani._Text_Animation[i].Colour, ani._Text_Animation[i]._Rot, ani._Text_Animation[i].center, ani._Text_Animation[i].Scale, SpriteEffects.None, 0f);
                
                }
            }

            
            
        }
        #endregion

        #endregion
    }
}
