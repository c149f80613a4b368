/*
 * Runs the pause/failure menu, the level-up reward screen and the morph tutorial as per-frame
 * update and draw pairs that share static state on Menu. UpdateInGameMenu reads clicks, touches
 * and the back button into InGameOptSelected. It acts on that choice once the menu is shown and no
 * message box answer is pending, then fades out through HideMenu and animator. Only when animator
 * reaches zero does it reload the level or leave it. DrawInGameMenu and DrawLevelUp read the same
 * animator values to place and fade their parts, so the draw calls depend on the matching update
 * having run. The Spine bone helpers pin text and sprites to bones of SpinePauseMenu.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

namespace RenleNex_2_The_Rise_Of_The
{
    public partial class Menu
    {

        /// <summary>
        /// Called every frame while the in-game menu is up. Failed switches the menu to its
        /// level-failed form, where the back button leaves the level instead of resuming. The
        /// method has two phases: while HideMenu is false it reads input and grows animator, and
        /// while HideMenu is true it shrinks animator and then performs the chosen action.
        /// </summary>
        public static void UpdateInGameMenu(float dt, Boolean Failed)
        {
            // The booster sound is paused and the engine sound stopped every frame the menu is
            // open, so neither keeps playing behind it. Resume, Retry and CheckPoint restart the
            // engine sound when chosen, so it is left playing while the menu fades out.
            SpinePauseMenu.Update();
            SoundSystem.EffectsSystemClass.BoostEffect.Pause();
            if (!HideMenu)
                Audio.engineclass.Kill();
            if (!Failed)
            {
                Gloable.parent.physicsSimulator.Enabled = false;
                Gloable.parent.gameMouse.update(ref C);
            }

            if (InGameOptSelected != InGameMenuIdentifyer.None)
            {
                // A choice is only acted on once the menu is fully shown and no message box answer
                // is pending. WaitingOnIAsyncResultForIGM set to 1 blocks this switch until the
                // answer's callback or the hide step resets it to 0.
                if (!HideMenu && WaitingOnIAsyncResultForIGM == 0)
                {
                    switch (InGameOptSelected)
                    {
                        case InGameMenuIdentifyer.Resume:
                            {
                                CloseInGameMenu();
                                Audio.engineclass.Resume();
                                break;
                            }
                        case InGameMenuIdentifyer.Retry:
                            {
                                if (Multiplayer.Active)
                                {
                                    // In multiplayer, retries are free while the session has
                                    // attempts left. After that each retry costs RetryCost credits
                                    // and needs a confirming message box.
                                    if (Multiplayer.Session.AttemptsRemaing <= 0)
                                    {
                                        // A balance equal to RetryCost can pay, as the draw
                                        // code greys the label only when credits are below it.
                                        if (Gloable.parent.Player1.Stats.Credits >= RetryCost)
                                        {
                                            // Set only once the box opens. While another system
                                            // dialog is visible this branch returns every frame
                                            // with the selection unchanged, and asks once it is
                                            // gone.
                                            if (!Guide.IsVisible)
                                            {
                                                WaitingOnIAsyncResultForIGM = 1;
                                                List<string> options = new List<string>();
                                                options.Add("No");
                                                options.Add("Yes");

                                                Guide.BeginShowMessageBox("Are you sure?",
                                                "Are you sure?, Do you want to spend " + RetryCost + " to retry this level?",
                                                options, 0, Microsoft.Xna.Framework.GamerServices.MessageBoxIcon.None, AskForPaidRestart, null);
                                            }
                                            // Returning here skips the fade and the click handling
                                            // for this frame and keeps Retry selected. The switch
                                            // is entered again on the next frame once
                                            // WaitingOnIAsyncResultForIGM is back to 0.
                                            return;
                                        }
                                        else
                                        {
                                            // The selection is cleared before closing. At the end
                                            // of the fade, None matches neither the Retry nor the
                                            // CheckPoint branch, so the menu just goes back to the
                                            // game without reloading the level.
                                            InGameOptSelected = InGameMenuIdentifyer.None;
                                            CloseInGameMenu();
                                        }
                                    }
                                    else
                                    {
                                        // A free attempt is still available, so the menu closes
                                        // without asking and an attempt is used up.
                                        CloseInGameMenu();
                                        Audio.engineclass.Resume();
                                        SubtrackMultiplayerAttempt();
                                    }
                                }
                                else
                                {
                                    CloseInGameMenu();
                                    Audio.engineclass.Resume();
                                    SubtrackMultiplayerAttempt();
                                }
                                break;
                            }
                        case InGameMenuIdentifyer.CheckPoint:
                            {
                                CloseInGameMenu();
                                Audio.engineclass.Resume();
                                break;
                            }
                        case InGameMenuIdentifyer.LevelSelect:
                            {
                                CloseInGameMenu();
                                SoundSystem.MusicSystem.ChangePlayList("Menu");
                                // The result depends on whether any attempt scored: best equal to
                                // 0 records a quit and adds a loss, otherwise the best attempt is
                                // submitted. The plate_03 label in DrawInGameMenu tests the same
                                // value and shows "Forfeit" or "Submit Best Attempt".
                                if (Multiplayer.Active)
                                {
                                    if (Multiplayer.Session.best == 0)
                                    {
                                        Multiplayer.Session.Result = Result_Type.Quit;
                                        Gloable.parent.Player1.Stats.Lost++;
                                    }
                                    else
                                    {
                                        Multiplayer.Session.Result = Result_Type.Compleate;
                                        Multiplayer.SendRequest(Request_Type.Create);
                                    }
                                    // The menu stack is moved to the session result screen, and
                                    // SaveSoon asks for the changed stats to be saved later.
                                    PopPreviousMenu();
                                    ChangeMenu(MenuIdentifyer.SessionCompleate);
                                    SaveSoon = true;
                                }
                                break;
                            }
                    }
                }
            }
            // Fade-out phase. While HideMenu is set the switch above is skipped, so the chosen
            // option stays in InGameOptSelected until this phase uses it.
            if (HideMenu)
            {
                if (animator > 0)
                {
                    // animator keeps growing while the menu is shown, by 2 per second, so after 5
                    // seconds it would be 10. Clamping it to 1 first makes every fade last at most
                    // a third of a second at 3 per second.
                    if (animator > 1)
                    {
                        animator = 1;
                    }
                    animator -= dt * 3;
                }
                else
                {
                    // The fade is done. Retry reloads the start point and CheckPoint reloads the
                    // saved checkpoint before going back to the game. Every choice other than
                    // LevelSelect, None included, reaches TransistionToGame in the else below.
                    HideMenu = false;
                    Gloable.parent.InGameMenu = false;
                    if (InGameOptSelected == InGameMenuIdentifyer.Retry)
                    {

                        CheckPoint.LoadStartPoint();
                        AdHandler.TransistionToGame();
                    }
                    else if (InGameOptSelected == InGameMenuIdentifyer.CheckPoint)
                    {
                        CheckPoint.LoadCheckPoint();
                        AdHandler.TransistionToGame();
                    }
                    if (InGameOptSelected == InGameMenuIdentifyer.LevelSelect)
                    {
                        Gloable.parent.GameMode = false;
                        AdHandler.TransitionToMainMenu();
                        // In level editor mode the start point is reloaded even when leaving, so
                        // the level is reset at its beginning.
                        if (Gloable.parent.LevelEditorMode)
                        {
                            CheckPoint.LoadStartPoint();
                        }
                    }
                    else
                    {
                        AdHandler.TransistionToGame();
                    }
                    // Both are reset so the next opening of the menu starts with no choice and an
                    // unblocked switch, even if a message box callback never cleared the wait
                    // flag.
                    WaitingOnIAsyncResultForIGM = 0;
                    InGameOptSelected = InGameMenuIdentifyer.None;
                }
            }
            else
            {
                // The HUD settings view and the normal menu share this input block. Only one of
                // them reads input in a given frame.
                if (!HUD.ShowingHUDOptions)
                {
                    if (Gloable.parent.gameMouse.Clicked_Left())
                    {
                        Point temp = new Point((int)Gloable.parent.gameMouse.pos.X, (int)Gloable.parent.gameMouse.pos.Y);
                        // A 150 by 150 hit box in the top-left corner, where DrawInGameMenu draws
                        // the settings icon at (10, 10).
                        Rectangle MRect = new Rectangle(0, 0, 150, 150);
                        if (MRect.Contains(temp))
                        {
                            HUD.ShowingHUDOptions = true;
                            AdHandler.HideAllAds();
                            // The slider fills are set from the stored values when the view opens.
                            // For the offset, 1..100 maps to 0..1: an offset of 50 gives 49 / 99,
                            // about 0.495.
                            HUDScalePer = (Gloable.parent.Player1.Stats.HUDScale - .5f) / 1.5f;
                            HUDOffsetPer = (Gloable.parent.Player1.Stats.HUDOffset - 1) / 99f;
                        }
                    }
                }
                else
                {
                    // The sliders read the first touch point on every frame it is held, not just
                    // on a click, so dragging moves the value continuously. The touch position is
                    // multiplied by GameMouse.xscale and yscale before it is tested against the
                    // rectangles.
                    if (Gloable.parent.gameMouse.TouchPoints.Count > 0)
                    {
                        Microsoft.Xna.Framework.Input.Touch.TouchLocation TL = Gloable.parent.gameMouse.TouchPoints[0];
                        Point temp = new Point ((int)(TL.Position.X*GameMouse.xscale),(int)(Gloable.parent.gameMouse.TouchPoints[0].Position.Y*GameMouse.yscale));
                        // The hit bars span x 340..1240, but the drawn tracks span 380..1180. A
                        // touch in the outer 40 pixels on either side clamps to the end of the
                        // slider.
                        Rectangle MRect = new Rectangle(340, 150, 900, 70);
                        Rectangle MRect2 = new Rectangle(340, 350, 900, 70);
                        if (MRect.Contains(temp))
                        {
                            // Track position to fraction, then to a scale between 0.5 and 1.5. A
                            // touch at x = 780 gives 400 / 800 = 0.5 and a scale of 1.0. A touch
                            // at x = 360 gives a negative fraction, which is clamped to 0 and
                            // gives a scale of 0.5.
                            HUDScalePer = (temp.X - 380) / 800.0f;
                            HUDScalePer = MathHelper.Clamp(HUDScalePer, 0, 1);

                            Gloable.parent.Player1.Stats.HUDScale = MathHelper.Lerp(.5f, 1.5f, HUDScalePer);

                            HUD.SetScale(Gloable.parent.Player1.Stats.HUDScale);
                        }
                        if (MRect2.Contains(temp))
                        {
                            HUDOffsetPer = (temp.X - 380) / 800.0f;
                            HUDOffsetPer = MathHelper.Clamp(HUDOffsetPer, 0, 1);
                            // A touch at x = 780 gives 0.5, and Lerp(1, 100, 0.5) = 50.5, which
                            // the cast truncates to 50. The stored offset stays within 1..100.
                            Gloable.parent.Player1.Stats.HUDOffset = (int)MathHelper.Lerp(1, 100, HUDOffsetPer);

                            // HUD.SetScale is also called after an offset change, with the current
                            // scale.
                            HUD.SetScale(Gloable.parent.Player1.Stats.HUDScale);
                        }
                    }
                }
                // animator only grows in this phase and has no upper bound here. The fade step
                // clamps it back to 1.
                animator += dt * 2;

                // In the HUD view, back closes the view and saves. Otherwise back resumes the
                // game, or leaves the level when Failed is set, because a failed level cannot be
                // resumed.
                if (BackButton.IsPressed)
                {
                    if (HUD.ShowingHUDOptions)
                    {
                        HUD.ShowingHUDOptions = false;
                        AdHandler.TransitionToMenu();
                        Save();
                        // Returning stops the same frame from also reading a click on the menu
                        // plates underneath.
                        return;
                    }
                    else
                    {
                        if (Failed)
                        {
                            InGameOptSelected = InGameMenuIdentifyer.LevelSelect;
                        }
                        else
                        {
                            InGameOptSelected = InGameMenuIdentifyer.Resume;
                        }
                    }
                }

                if (!HUD.ShowingHUDOptions)
                {
                    if (Gloable.parent.gameMouse.Clicked_Left())
                    {
                        Point temp = new Point((int)Gloable.parent.gameMouse.pos.X, (int)Gloable.parent.gameMouse.pos.Y);
                        // Three stacked 600 by 120 hit boxes, at y 100..220, 300..420 and
                        // 500..620, for the Retry, Continue and level-select plates.
                        Rectangle MRect = new Rectangle(340, 100, 600, 120);
                        Rectangle MRect2 = new Rectangle(340, 300, 600, 120);
                        Rectangle MRect3 = new Rectangle(340, 500, 600, 120);
                        if (MRect.Contains(temp))
                        {
                            // Single-player restarts ask first when a checkpoint exists, because
                            // restarting throws that checkpoint's progress away. The callback only
                            // sets Retry. The switch above then handles it on a later frame.
                            if (CheckPoint.HaveCheckpoint)
                            {
                                if (!Multiplayer.Active)
                                {
                                    Guide.BeginShowMessageBox("Are you sure?",
                                "A Checkpoint is available, are you sure you want to restart the level from the beginning?",
                                new string[] { "No", "Yes" }, 0, Microsoft.Xna.Framework.GamerServices.MessageBoxIcon.None, new AsyncCallback((r) =>
                                {
                                    // EndShowMessageBox returns null when the box is dismissed.
                                    // Index 1 is "Yes" in the button array, so only that answer
                                    // selects Retry.
                                    int? rr = Guide.EndShowMessageBox(r);

                                    if (rr.HasValue)
                                    {
                                        if (rr.Value == 1 && rr.HasValue)
                                        {
                                            InGameOptSelected = InGameMenuIdentifyer.Retry;
                                        }
                                    }
                                }), null);

                                }
                                else
                                {
                                    InGameOptSelected = InGameMenuIdentifyer.Retry;
                                }
                            }
                            else
                            {
                                InGameOptSelected = InGameMenuIdentifyer.Retry;
                            }
                        }
                        // Continue is ignored without a checkpoint, which matches the grey label
                        // drawn for plate_02.
                        if (MRect2.Contains(temp))
                        {
                            if (CheckPoint.HaveCheckpoint)
                            {
                                InGameOptSelected = InGameMenuIdentifyer.CheckPoint;
                            }
                        }
                        if (MRect3.Contains(temp))
                        {
                            InGameOptSelected = InGameMenuIdentifyer.LevelSelect;
                        }
                    }
                }
            }
        }

        
        /// <summary>
        /// Shorter overloads that pass through to the full version with no offset and, here, no
        /// extra rotation.
        /// </summary>
        public static void DrawTextToSpineBone(ref SpriteBatch sb, string bonename, string text, Color c, float scale, SpineMenu menu)
        {
            DrawTextToSpineBone(ref sb, bonename, text, c, Vector2.Zero, 0, scale, menu);
        }
        public static void DrawTextToSpineBone(ref SpriteBatch sb, string bonename, string text, Color c, Vector2 moffset, float scale, SpineMenu menu)
        {
            DrawTextToSpineBone(ref sb, bonename, text, c, moffset, 0, scale, menu);
        }
        /// <summary>
        /// Draws text centred on its measured size in GameFontLarge, at the position and rotation
        /// of a bone of the given SpineMenu.
        /// </summary>
        public static void DrawTextToSpineBone(ref SpriteBatch sb, string bonename, string text, Color c, Vector2 moffset, float rotoff, float Scale, SpineMenu menu)
        {
            Vector2 origin = Gloable.parent.FontPack.GameFontLarge.MeasureString(text) * .5f;
            Spine.Bone b = menu.GetBone(bonename);
            // Bone world coordinates are taken relative to the centre of a 1280 by 720 screen, so
            // 640 and 360 are added.
            Vector2 pos = new Vector2(b.WorldX + 640,b.WorldY+360);
            Vector2 s = new Vector2(b.WorldScaleY,b.WorldScaleX)*Scale;
            
            // The bone's world rotation in degrees is turned into radians with its sign flipped.
            float rot = b.WorldRotation * -0.017453292f;
            // The -WorldX term cancels the bone's X in pos. With no rotation, WorldX 100, WorldY
            // -50 and moffset (0, 28), pos is (740, 310) and offset is (-100, 28), so the text
            // lands at (640, 338): horizontally centred, with the bone setting only the height.
            Vector2 offset = new Vector2(-b.WorldX+moffset.X,  moffset.Y);
            offset = Vector2.Transform(offset, Matrix.CreateRotationZ(rot));

            sb.DrawString(Gloable.parent.FontPack.GameFontLarge, text, pos+offset , c, rot + rotoff, origin,s , SpriteEffects.None, 0);
        }
        /// <summary>
        /// Same placement as the text version, but for a source rectangle of a texture, centred on
        /// that rectangle. Here the bone's X and Y scales are applied in their own order.
        /// </summary>
        private static void DrawSpriteToSpineBone(ref SpriteBatch sb, string bonename, Texture2D sprite, Rectangle area, Color c, Vector2 moffset, float rotoff, float Scale, SpineMenu menu)
        {
            Vector2 origin = new Vector2(area.Width * .5f, area.Height * .5f);
            Spine.Bone b = menu.GetBone(bonename);
            Vector2 pos = new Vector2(b.WorldX + 640, b.WorldY + 360);
            Vector2 s = new Vector2(b.WorldScaleX,b.WorldScaleY) * Scale;

            float rot = b.WorldRotation * -0.017453292f;
            Vector2 offset = new Vector2(-b.WorldX + moffset.X, moffset.Y);
            offset = Vector2.Transform(offset, Matrix.CreateRotationZ(rot));

            sb.Draw(sprite, pos + offset, area, c, rot + rotoff, origin, s, SpriteEffects.None, 0);
        }

        /// <summary>
        /// Draws the menu with the same animator value that the update phase changes, so the
        /// fade-in and fade-out follow it.
        /// </summary>
        public static void DrawInGameMenu(ref SpriteBatch sb, Boolean Failed)
        {
            // Dims the game behind the menu with ClampLerp(0, .5f, animator * 2), reaching
            // half-opaque black at most.
            sb.Draw(Gloable.parent.dottexture, new Rectangle(0, 0, 1280, 720), Color.Black * ClampLerp(0, .5f, animator * 2));
            if (!HUD.ShowingHUDOptions)
            {
                SpinePauseMenu.Draw(ref sb);

                DrawWallet(ref sb);

                float waveanim = ClampLerp(-600, 0, 2 * (animator - 1));
                if (Failed)
                {
                    DrawTextToSpineBone(ref sb, "title", "Level Failed", Color.White, 1f, SpinePauseMenu);
                }
                else
                {
                    DrawTextToSpineBone(ref sb, "title", "Paused", Color.White, 1f, SpinePauseMenu);
                }

                Color c = Color.Black;
                String Temp;
                
                // The Retry label follows the same rules as the Retry case in the update: free
                // with a remaining count, or a price once attempts are used up.
                if (Multiplayer.Active)
                {
                    if (Multiplayer.Session.AttemptsRemaing > 0)
                    {
                        Temp = "Retry";
                        DrawTextToSpineBone(ref sb, "plate_01", Temp, Color.Black, new Vector2(0, 14), .8f, SpinePauseMenu);
                        Temp = Multiplayer.Session.AttemptsRemaing.ToString() + " Attempts Remaining";
                        DrawTextToSpineBone(ref sb, "plate_01", Temp, Color.Black, new Vector2(0, 54), .6f, SpinePauseMenu);
                    }
                    else
                    {
                        // Grey only below RetryCost, matching the >= test that lets an equal
                        // balance pay.
                        if (Gloable.parent.Player1.Stats.Credits < RetryCost)
                        {
                            c = Color.Gray;
                        }
                        DrawTextToSpineBone(ref sb, "plate_01", "Retry for " + RetryCost, c, new Vector2(0, 28), .8f, SpinePauseMenu);
                    }
                }
                else
                {
                    DrawTextToSpineBone(ref sb, "plate_01", "Retry", Color.Black, new Vector2(0, 28), .8f, SpinePauseMenu);
                }

                c = Color.Black;
                // Continue is greyed without a checkpoint, because the update ignores that plate
                // in that case.
                if (!CheckPoint.HaveCheckpoint)
                {
                    c = Color.Gray;
                }
                DrawTextToSpineBone(ref sb, "plate_02", "Continue", c, new Vector2(0, 28), .8f, SpinePauseMenu);
                if (Multiplayer.Active)
                {
                    if (Multiplayer.Session.best != 0)
                    {
                        DrawTextToSpineBone(ref sb, "plate_03", "Submit Best Attempt", Color.Black, new Vector2(0, 28), .8f, SpinePauseMenu);
                    }
                    else
                    {
                        DrawTextToSpineBone(ref sb, "plate_03", "Forfeit", Color.Black, new Vector2(0, 28), .8f, SpinePauseMenu);
                    }
                }
                else
                {
                    DrawTextToSpineBone(ref sb, "plate_03", "Level Select", Color.Black, new Vector2(0, 28), .8f, SpinePauseMenu);
                }

                // The settings icon fades in at half the rate of animator and marks the 150 by 150
                // hit box that opens the HUD view.
                sb.Draw(TextureSettings, new Vector2(10, 10), Color.White * ClampLerp(0, 1, animator*.5f));
            }
            else
            {
                // HUD view: the HUD is drawn as a preview behind two slider tracks from x 380 to
                // 1180, with their values printed at the centre.
                HUD.Draw(ref sb,(float) 0.01);
                sb.DrawString(Gloable.parent.FontPack.GameFontLarge, "HUD Settings", new Vector2(640, 40), Color.White, 0, Gloable.parent.FontPack.GameFontLarge.MeasureString("HUD Settings") * .5f, 1, SpriteEffects.None, 0);
                sb.DrawString(Gloable.parent.FontPack.GameFont, "HUD Size:", new Vector2(100, 160), Color.White);
                sb.Draw(Gloable.parent.dottexture, new Rectangle(380, 150, 800, 70), Color.Black * .7f);
                // The fill follows the stored fraction: HUDScalePer 0.5 gives a 395-pixel bar
                // starting at x 385.
                sb.Draw(Gloable.parent.dottexture, new Rectangle(385, 155, Convert.ToInt32(790 * HUDScalePer), 60), Color.CornflowerBlue * .5f);
                // The scale is shown as a percentage: 1.25 prints as 125.
                String Temp = Convert.ToInt32(Gloable.parent.Player1.Stats.HUDScale * 100).ToString();
                sb.DrawString(Gloable.parent.FontPack.GameFont, Temp, new Vector2(780, 185), Color.White, 0, Gloable.parent.FontPack.GameFont.MeasureString(Temp) * .5f, 1, SpriteEffects.None, 0);

                sb.DrawString(Gloable.parent.FontPack.GameFont, "HUD Position:", new Vector2(100, 360), Color.White);
                sb.Draw(Gloable.parent.dottexture, new Rectangle(380, 350, 800, 70), Color.Black * .7f);
                sb.Draw(Gloable.parent.dottexture, new Rectangle(385, 355, Convert.ToInt32(790 * HUDOffsetPer), 60), Color.CornflowerBlue * .5f);
                Temp = Gloable.parent.Player1.Stats.HUDOffset.ToString();
                sb.DrawString(Gloable.parent.FontPack.GameFont, Temp, new Vector2(780, 385), Color.White, 0, Gloable.parent.FontPack.GameFont.MeasureString(Temp) * .5f, 1, SpriteEffects.None, 0);

            }
        }
        /// <summary>
        /// The R key replays the intro animation. Closing it pays the lvl*100 credits it shows only
        /// once the fade-out finishes. ShowLevelUpSound is then set, so the level-up sound plays at
        /// the start of the next update that runs.
        /// </summary>
        static void UpdateLevelUp(float dt)
        {
            if (Gloable.parent.kb.IsKeyDown(Keys.R))
            {
                lvlUpAnimator = 0;
            }

            if (ShowLevelUpSound)
            {
                ShowLevelUpSound = false;
                SoundSystem.EffectsSystemClass.LevelUp.Play();
            }
            // Flasher rises by dt and wraps from above 1 down by 2, so it cycles within about
            // -1..1 every two seconds. For example, 1.05 becomes -0.95.
            Flasher += dt;
            if (Flasher > 1)
            {
                Flasher -= 2;
            }
            if (HideLevelUpMenu)
            {
                lvlUpAnimator -= dt * 3;
                if (lvlUpAnimator < 0)
                {
                    ShowLevelUpScreen = false;
                    Gloable.parent.Player1.Stats.Credits += Gloable.parent.Player1.Stats.lvl * 100;
                    ShowLevelUpSound = true;
                    HideLevelUpMenu = false;
                }
            }
            else
            {
                // While shown, lvlUpAnimator grows by 1 per second without bound. The R key sets
                // it back to 0 to replay the intro.
                lvlUpAnimator += dt;
            }
            // The click is tested during the fade as well. A second click on Continue puts
            // lvlUpAnimator back to 1 and restarts the exit.
            if (Gloable.parent.gameMouse.Clicked_Left())
            {
                Point temp = new Point((int)Gloable.parent.gameMouse.pos.X, (int)Gloable.parent.gameMouse.pos.Y);
                // The Continue hit box is 450..800 across and 511..611 down. Setting
                // lvlUpAnimator to 1 first makes the exit take a third of a second however long
                // the screen was shown.
                Rectangle MRect = new Rectangle(450, 361+150, 350, 100);

                if (MRect.Contains(temp))
                {
                    HideLevelUpMenu = true;
                    lvlUpAnimator = 1;
                }
            }
        }
        static void DrawLevelUp(ref SpriteBatch sb)
        {
            Int32 Width = Convert.ToInt32(300 * ClampLerp(0, 1, lvlUpAnimator * 2));
            // The slide-in fraction reaches 1 after a third of a second of lvlUpAnimator and
            // drives every moving part below.
            float animation = MathHelper.Clamp(lvlUpAnimator * 3, 0, 1);

            Int32 height = 125;
            
            sb.Draw(Gloable.parent.dottexture, new Rectangle(0, 0, 1280, 720), Color.Black * .8f * animation);
            if (NewVehicle)
            {
                height += 25;
            }
            if (NewUpgrade)
            {
                height += 25;
            }

            Int32 Height = Convert.ToInt32(height *  ClampLerp(0, 1, lvlUpAnimator * 2));
            Rectangle BoxInner = new Rectangle(640-(Width/2),360-(Height/2),Width,Height);
            Int32 Offset = Convert.ToInt32(20 * ClampLerp(0, 1, lvlUpAnimator * 2));

            float textanimation = ClampLerp(0, 1, lvlUpAnimator * 2);
            // The two suitcase halves slide in from off screen. The top is anchored at its bottom
            // centre and ends at y 430, and the bottom ends at y 619.
            sb.Draw(SutCaseTop, new Vector2(640, MathHelper.Lerp(-200, 430, animation)), null, Color.White, 0, new Vector2(SutCaseTop.Width * .5f, SutCaseTop.Height), 1.4f, SpriteEffects.None, 0);
            sb.Draw(SutCaseBottom, new Vector2(640, MathHelper.Lerp(720+200, 720-101, animation)), null, Color.White, 0, new Vector2(SutCaseBottom.Width * .5f, SutCaseBottom.Height), 1.4f, SpriteEffects.None, 0);

            String Temp = "You have leveled up";
            // Each line of text is drawn twice, black and 2 pixels down-right first, then in
            // colour, to give a drop shadow.
            sb.DrawString(Gloable.parent.FontPack.GameFont, Temp, new Vector2(642, MathHelper.Lerp(-322, 312, animation)), Color.Black,0, Gloable.parent.FontPack.GameFont.MeasureString(Temp) * .5f,1,SpriteEffects.None,0);
            sb.DrawString(Gloable.parent.FontPack.GameFont, Temp, new Vector2(640, MathHelper.Lerp(-320, 310, animation)), Color.White, 0, Gloable.parent.FontPack.GameFont.MeasureString(Temp) * .5f, 1, SpriteEffects.None, 0);

            // Shows lvl * 100, the same amount UpdateLevelUp adds to Credits once the screen
            // closes.
            Temp = (Gloable.parent.Player1.Stats.lvl * 100).ToString();
            sb.DrawString(Gloable.parent.FontPack.GameFont, Temp, new Vector2(652, MathHelper.Lerp(-282, 362, animation)), Color.Black, 0, Gloable.parent.FontPack.GameFont.MeasureString(Temp) * .5f, 1, SpriteEffects.None, 0);
            sb.DrawString(Gloable.parent.FontPack.GameFont, Temp, new Vector2(650, MathHelper.Lerp(-280, 360, animation)), Color.Yellow, 0, Gloable.parent.FontPack.GameFont.MeasureString(Temp) * .5f, 1, SpriteEffects.None, 0);

            sb.Draw(CreditIcon, new Vector2(582, MathHelper.Lerp(-292, 342, animation)), Color.Black);
            sb.Draw(CreditIcon, new Vector2(580, MathHelper.Lerp(-290, 340, animation)), Color.White);
            // When both flags are set, the vehicle message takes precedence. With neither set, the
            // text is not drawn.
            if (NewVehicle)
            {
                Temp = "New Vehicles Available";
            }
            else if (NewUpgrade)
            {
                Temp = "New Upgrades Available";
            }
            if (NewUpgrade || NewVehicle)
            {
                sb.DrawString(Gloable.parent.FontPack.GameFont, Temp, new Vector2(642, MathHelper.Lerp(789, 487, animation)), Color.Black, 0, Gloable.parent.FontPack.GameFont.MeasureString(Temp) * .5f, 1, SpriteEffects.None, 0);
                sb.DrawString(Gloable.parent.FontPack.GameFont, Temp, new Vector2(640, MathHelper.Lerp(787,485, animation)), Color.GreenYellow, 0, Gloable.parent.FontPack.GameFont.MeasureString(Temp) * .5f, 1, SpriteEffects.None, 0);
            }

            // The Continue button grows from nothing starting at 0.4 seconds and reaches full size
            // at about 0.73 seconds. For example, lvlUpAnimator 0.55 gives a scale of 0.45.
            float textanim = MathHelper.Clamp((lvlUpAnimator - .4f) * 3.0f, 0, 1);
            sb.Draw(Button, new Vector2(640, MathHelper.Lerp(852, 550, animation)), null, Color.GreenYellow, 0, new Vector2(Button.Width * .5f, Button.Height * .5f), textanim, SpriteEffects.None, 0);
            sb.DrawString(Gloable.parent.FontPack.GameFont, "Continue", new Vector2(642, MathHelper.Lerp(852+2, 552, animation)), Color.Black, 0, Gloable.parent.FontPack.GameFont.MeasureString("Continue") * .5f, textanim, SpriteEffects.None, 0);
            sb.DrawString(Gloable.parent.FontPack.GameFont, "Continue", new Vector2(640, MathHelper.Lerp(852, 550, animation)), Color.White, 0, Gloable.parent.FontPack.GameFont.MeasureString("Continue") * .5f, textanim, SpriteEffects.None, 0);

        }


        /// <summary>
        /// Advances the morph tutorial's animation clock and the shared Flasher cycle each frame
        /// until the player shakes the device or holds M.
        /// </summary>
        public static void UpdateMorphTutorial(float dt)
        {
            MorphingAnimation += dt;
            Flasher += dt;

            if (Flasher > 1)
            {
                Flasher -= 2;
            }
            // Either input ends the tutorial by clearing ShowingMorphTutorial. Nothing else in
            // this method closes it.
            if (Motion.Accelerometer.HaveShook() || Gloable.parent.kb.IsKeyDown(Keys.M))
            {
                Gloable.parent.ShowingMorphTutorial = false;
            }
        }
    }
}
