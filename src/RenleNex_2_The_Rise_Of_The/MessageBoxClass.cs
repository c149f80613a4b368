/*
 * Shows a single modal message box that the game draws over its screen and closes with the
 * keyboard or a gamepad. A NewMsg or NewMsgConfirm overload loads up to four text lines and opens
 * the box. Update is then called once per frame with the controlling player. It compares the
 * current and previous keyboard and pad states, so only a fresh press of Enter/A (or Back/B in a
 * confirm box) counts. Draw renders the open box. Callers read Confirm and Cancel after the box
 * closes.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Input;

namespace RenleNex_2_The_Rise_Of_The
{
    public class MessageBoxClass
    {
        /// <summary>
        /// Set true by every NewMsg/NewMsgConfirm overload, and cleared by Update when the box
        /// closes; Update and Draw do nothing while it is false.
        /// </summary>
        public bool Is_Showing_Msg;
        Rectangle Location;
        Texture2D Icon;
        /// <summary>
        /// Neither texture is loaded by the constructor, so both must be assigned before Draw is
        /// called while a box is open.
        /// </summary>
        public Texture2D ConfirmIcon;
        public Texture2D ContinuIcon;
        KeyboardState kb;
        KeyboardState lastkb;
        /// <summary>
        /// The previous frame's pad state is kept here so Update can detect the frame on which a
        /// button goes from released to pressed.
        /// </summary>
        public GamePadState pad;
        public GamePadState lastpad;
        public String Title;
        String Description;
        String Description1;
        String Description2;
        bool ConfirmBox;
        /// <summary>
        /// Makes the first Update after opening only record input states, so a key already held
        /// when the box opened is not read as a new press.
        /// </summary>
        bool firstupdate;
        /// <summary>
        /// Update clears these only while the box is showing, so after a confirm box closes the
        /// result stays readable until the next box is opened.
        /// </summary>
        public bool Confirm;
        public bool Cancel;
        bool ReadyForInput;
        /// <summary>
        /// Set when a plain box is dismissed, so the box stays open until Enter and A are both
        /// released and the held key does not reach the game behind it.
        /// </summary>
        bool Waiting_to_close_box;
        public MessageBoxClass(ContentManager Content)
        {

        }

        /// <summary>
        /// Opens a plain box that one press of Enter or A dismisses; the unused description lines
        /// are set to null so Draw skips them.
        /// </summary>
        public void NewMsg(String title, String description)
        {
            Title = title;
            Description = description;
            Description1 = null;
            Description2 = null;
            Is_Showing_Msg = true;
            ConfirmBox = false;
            firstupdate = true;
            Cancel = false;
            Confirm = false;
        }
        public void NewMsg(String title, String description,String description1)
        {
            Title = title;
            Description = description;
            Description1 = description1;
            Description2 = null;
            Is_Showing_Msg = true;
            ConfirmBox = false;
            firstupdate = true;
            Cancel = false;
            Confirm = false;
        }
        public void NewMsg(String title, String description, String description1,String description2)
        {
            Title = title;
            Description = description;
            Description1 = description1;
            Description2 = description2;
            Is_Showing_Msg = true;
            ConfirmBox = false;
            firstupdate = true;
            Cancel = false;
            Confirm = false;
        }

        /// <summary>
        /// Opens a box that ends in Confirm on Enter/A or Cancel on Back/B.
        /// </summary>
        public void NewMsgConfirm(String title, String description)
        {
            Title = title;
            Description = description;
            Description1 = null;
            Description2 = null;
            Is_Showing_Msg = true;
            ConfirmBox = true;
            firstupdate = true;
            Cancel = false;
            Confirm = false;
        }
        public void NewMsgConfirm(String title, String description, String description1)
        {
            Title = title;
            Description = description;
            Description1 = description1;
            Description2 = null;
            Is_Showing_Msg = true;
            ConfirmBox = true;
            firstupdate = true;
            Cancel = false;
            Confirm = false;
        }
        public void NewMsgConfirm(String title, String description, String description1,String description2)
        {
            Cancel = false;
            Confirm = false;
            Title = title;
            Description = description;
            Description1 = description1;
            Description2 = description2;
            Is_Showing_Msg = true;
            ConfirmBox = true;
            firstupdate = true;
        }
        /// <summary>
        /// Must run every frame while the box is open, because the press checks depend on lastkb
        /// and lastpad holding the previous frame's state.
        /// </summary>
        public void Update(PlayerIndex Contorler)
        {
            if (Is_Showing_Msg)
            {
                // Cleared each frame so that Confirm and Cancel are only raised on the frame the
                // choice is made.
                ReadyForInput = false;

                Confirm = false;
                Cancel = false;
                kb = Keyboard.GetState();
                pad = GamePad.GetState(Contorler);
                if (!firstupdate)
                {
                    // The box closes only once both Enter and A are up.
                    if (Waiting_to_close_box)
                    {
                        if (kb.IsKeyUp(Keys.Enter))
                        {
                            if (pad.Buttons.A == ButtonState.Released)
                            {
                                Waiting_to_close_box = false;
                                Is_Showing_Msg = false;
                            }
                        }
                    }
                    else
                    {
                        // Input is accepted only if Enter and A were both up last frame, so a
                        // press that started before the box was ready is ignored.
                        if (lastkb.IsKeyUp(Keys.Enter))
                        {
                            if (lastpad.Buttons.A == ButtonState.Released)
                            {
                                ReadyForInput = true;
                            }
                        }
                        if (ReadyForInput)
                        {
                            if (!ConfirmBox)
                            {
                                // Matches a key-down edge, for example Enter up last frame and
                                // down this frame.
                                if ((kb.IsKeyDown(Keys.Enter) && lastkb.IsKeyUp(Keys.Enter))
                                    || (pad.Buttons.A == ButtonState.Pressed && lastpad.Buttons.A == ButtonState.Released))
                                {
                                    ReadyForInput = false;
                                    Waiting_to_close_box = true;
                                }
                            }
                            else
                            {
                                if ((kb.IsKeyDown(Keys.Enter) && lastkb.IsKeyUp(Keys.Enter))
                                   || (pad.Buttons.A == ButtonState.Pressed && lastpad.Buttons.A == ButtonState.Released))
                                {
                                    Confirm = true;
                                    Is_Showing_Msg = false;
                                    ReadyForInput = false;
                                }
                                // Checked independently of the Enter test, so pressing Enter and
                                // Back on the same frame sets both Confirm and Cancel.
                                if ((kb.IsKeyDown(Keys.Back) && lastkb.IsKeyUp(Keys.Back))
                                    || (pad.Buttons.B == ButtonState.Pressed && lastpad.Buttons.B == ButtonState.Released))
                                {
                                    Cancel = true;
                                    Is_Showing_Msg = false;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // On the first frame no press is tested, but the states below are still stored
                    // as the baseline.
                    firstupdate = false;
                }
                // Runs on every frame in which the box is open, including the first one.
                lastkb = kb;
                lastpad = pad;
            }
        }
        /// <summary>
        /// Draws nothing unless a box is open; fonts and the sprite batch come from the caller, who
        /// must have begun the batch.
        /// </summary>
        public void Draw(ref SpriteBatch sb,SpriteFont font,SpriteFont font2)
        {
            if (Is_Showing_Msg)
            {
                
                if (!ConfirmBox)
                {
                    // The texture origin (280, 270) is placed at (640, 360), so its top-left
                    // corner lands at (360, 90). The title is drawn at y 220 and the description
                    // lines at y 300, 340 and 380, with any null line skipped.
                    sb.Draw(ConfirmIcon, new Vector2(640, 360), null, Color.White, 0f, new Vector2(280, 270), 1f, SpriteEffects.None, 0);
                    sb.DrawString(font, Title, new Vector2(440, 220), Color.White);
                    if (Description != null) { sb.DrawString(font2, Description, new Vector2(440, 300), Color.White);}
                    if (Description1 != null) { sb.DrawString(font2, Description1, new Vector2(440, 340), Color.White); }
                    if (Description2 != null) { sb.DrawString(font2, Description2, new Vector2(440, 380), Color.White); }
                }
                else
                {
                    // A confirm box uses ContinuIcon where a plain box uses ConfirmIcon; the text
                    // layout is the same for both.
                    sb.Draw(ContinuIcon, new Vector2(640, 360), null, Color.White, 0f, new Vector2(280, 270), 1f, SpriteEffects.None, 0);
                    sb.DrawString(font, Title, new Vector2(440, 220), Color.White);
                    if (Description != null) { sb.DrawString(font2, Description, new Vector2(440, 300), Color.White); }
                    if (Description1 != null) { sb.DrawString(font2, Description1, new Vector2(440, 340), Color.White); }
                    if (Description2 != null) { sb.DrawString(font2, Description2, new Vector2(440, 380), Color.White); }
                }
            }
        }
    }
}
