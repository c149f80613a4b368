using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;

namespace RenleNex_2_The_Rise_Of_The
{
    public partial class Menu
    {
        /// <summary>
        /// Lerp with the amount clamped to 0..1, so an animator that runs past 1 holds the end
        /// value. Example: ClampLerp(-700, 0, 1.4f) gives 0.
        /// </summary>
        public static float ClampLerp(float from, float to, float amount)
        {
            return MathHelper.Lerp(from, to, MathHelper.Clamp(amount, 0, 1));
        }

        /// <summary>
        /// Starts the pause menu's hide step. UpdateInGameMenu fades the menu out and only then
        /// carries out InGameOptSelected.
        /// </summary>
        static void CloseInGameMenu()
        {
            HideMenu = true;
        }

        /// <summary>
        /// A free retry uses up one multiplayer attempt; offline there is nothing to count.
        /// </summary>
        static void SubtrackMultiplayerAttempt()
        {
            if (Multiplayer.Active && Multiplayer.Session.AttemptsRemaing > 0)
            {
                Multiplayer.Session.AttemptsRemaing--;
            }
        }

        /// <summary>
        /// Callback of the "spend RetryCost to retry?" box, buttons No(0) and Yes(1). Yes pays, makes
        /// the next retry cost ten times as much (past 20,000 it is 50,000, as on the multiplayer
        /// finish screen) and restarts the run: from the pause menu through its hide step (the
        /// selection is Retry), from the HUD at once. No or a dismissed box clears the selection.
        /// Either way the pause menu stops waiting for the answer.
        /// </summary>
        public static void AskForPaidRestart(IAsyncResult r)
        {
            int? result = Guide.EndShowMessageBox(r);
            if (result.HasValue && result.Value == 1)
            {
                Gloable.parent.Player1.Stats.Credits -= RetryCost;
                RetryCost *= 10;
                if (RetryCost > 20000)
                    RetryCost = 50000;
                if (InGameOptSelected == InGameMenuIdentifyer.Retry)
                {
                    CloseInGameMenu();
                }
                else
                {
                    CheckPoint.LoadStartPoint();
                }
            }
            else
            {
                InGameOptSelected = InGameMenuIdentifyer.None;
            }
            WaitingOnIAsyncResultForIGM = 0;
        }

        static bool IsTimedMode()
        {
            return IsTimedMode(Gloable.parent.Mode);
        }

        /// <summary>
        /// Speed runs and the Rotator keep their results in milliseconds, shown as times.
        /// </summary>
        internal static bool IsTimedMode(RaceType mode)
        {
            return mode == RaceType.SpeedRun || mode == RaceType.Rotator;
        }

        /// <summary>
        /// The run's result as its board keeps it: milliseconds for the timed modes, the score in
        /// Score Rush, the distance or height (gamevar) in the other games.
        /// </summary>
        static float RunResult()
        {
            if (IsTimedMode())
            {
                return (float)LevelHandler.CurrentSpeedRun.TotalMilliseconds;
            }
            if (Gloable.parent.Mode == RaceType.ScoreRush)
            {
                return LevelHandler.CurrentScore;
            }
            return Gloable.parent.gamevar;
        }

        /// <summary>
        /// The current level's board: world*20 + stage*5 + level.
        /// </summary>
        static int BoardId()
        {
            return CurrentWorld * 20 + CurrentStage * 5 + CurrentLevel;
        }

        static string ResultToString(float result)
        {
            if (IsTimedMode())
            {
                return BelreRo.Timespan_To_String(result);
            }
            return result.ToString();
        }

        /// <summary>
        /// Called by Trigger.CompleateLevel when a single-player run reaches the finish. Once per
        /// run (CheckMedal, cleared by LoadLevel and Retry) it works out the medal, banks the run's
        /// credits and exp, unlocks the stage's next level and puts the result on the level's
        /// board; SaveSoon then stores the profile. A test drive earns nothing.
        /// </summary>
        public static void OnCompleateLevel()
        {
            SpineLevelComplete.SetAnimation("show", false);
            animator = 0f;
            if (CheckMedal)
            {
                return;
            }
            CheckMedal = true;
            CurrentMedal = 4;
            ExpEarned = 0;
            SentResults = false;
            ShowLeaderboard = false;
            CreditsThisRun = "0";
            if (Gloable.parent.isTestDrive)
            {
                return;
            }

            // Medals run 0 Bronze to 3 Platinum; each one reached is kept and the best is shown.
            // Targets of timed modes are seconds: lower is better in a speed run, higher
            // everywhere else.
            LevelStats level = LevelStatsHandler.CurrentLevel;
            bool lowerIsBetter = Gloable.parent.Mode == RaceType.SpeedRun;
            float result = RunResult();
            float target = IsTimedMode() ? result / 1000f : result;
            for (int i = 0; i < 4; i++)
            {
                if (lowerIsBetter ? target <= level.MedalsTimes[i] : target >= level.MedalsTimes[i])
                {
                    CurrentMedal = i;
                    level.Medals[i] = true;
                }
            }

            Gloable.parent.Player1.Stats.Credits += Gloable.parent.Player1.CreditsThisRun;
            CreditsThisRun = Gloable.parent.Player1.CreditsThisRun.ToString();

            // 50 for finishing and 100 per medal step, e.g. 350 for gold; an exp boost doubles it.
            ExpEarned = 50;
            if (CurrentMedal < 4)
            {
                ExpEarned += (CurrentMedal + 1) * 100;
            }
            if (Gloable.parent.Player1.Stats.DoubleExp > 0)
            {
                ExpEarned *= 2;
                Gloable.parent.Player1.Stats.DoubleExp--;
            }
            Gloable.parent.Player1.Stats.Exp += ExpEarned;
            LeveledUp = Gloable.parent.Player1.Stats.CheckExp();
            if (LeveledUp)
            {
                // UpdateLevelUp pays the level-up credits when the screen closes.
                ShowLevelUpScreen = true;
                lvlUpAnimator = 0;
                int lvl = Gloable.parent.Player1.Stats.lvl;
                NewVehicle = VehicleHandler.Vehicles.Exists(v => v.LvlRequired == lvl);
                NewUpgrade = false;
                foreach (int v in Gloable.parent.Player1.Stats.VehiclesOwned)
                {
                    foreach (UpgradeTier u in UpgradeHandler.Upgrades)
                    {
                        NewUpgrade |= u.Tiers.Exists(t => VehicleHandler.Vehicles[v].LvlRequired + t.LvlRequired == lvl);
                    }
                }
            }

            // NumberOfLevelsUnlocked is the highest playable level, so finishing the last one
            // (5) opens the next stage.
            Stage stage;
            if (CurrentWorld == 100)
            {
                stage = LevelStatsHandler.TheGames.Stages[0];
            }
            else
            {
                stage = LevelStatsHandler.Worlds[CurrentWorld].Stages[CurrentStage];
            }
            if (stage.NumberOfLevelsUnlocked <= CurrentLevel)
            {
                stage.NumberOfLevelsUnlocked = CurrentLevel + 1;
            }

            int boardId = BoardId();
            SortOrder order = lowerIsBetter ? SortOrder.Accending : SortOrder.Descending;
            // A player who never answered the name prompt is listed under the profile's gamertag.
            float? best = LeaderBoards.SubmitScore(boardId, Gloable.parent.Player1.Stats.Name ?? ProfileOne.gamertag, result, order);
            NewPersonalBest = !best.HasValue || (lowerIsBetter ? result < best.Value : result > best.Value);
            PersonalBestScore = NewPersonalBest ? result : best.Value;
            SentResults = true;
            LeaderBoards.ResetBoardPos();
            LeaderBoards.GrapScoresFromLeaderboard(boardId, order);
            ShowLeaderboard = true;

            SaveSoon = true;
        }

        /// <summary>
        /// Runs every frame the level-complete screen is up. The level-up screen, when shown,
        /// takes the taps first. Retry (280,620,240,80) restarts the level, Continue
        /// (770,620,240,80) goes back to the menu the race was started from.
        /// </summary>
        public static void UpdateCompleateLevel(float dt)
        {
            SpineLevelComplete.Update();
            SoundSystem.EffectsSystemClass.BoostEffect.Pause();
            Audio.engineclass.Kill();
            Gloable.parent.IsMouseVisible = true;
            Gloable.parent.gameMouse.update(ref C);
            LeaderBoards.Update(ref dt);
            animator += dt;
            if (ShowLevelUpScreen)
            {
                UpdateLevelUp(dt);
            }
            else if (Gloable.parent.gameMouse.Clicked_Left())
            {
                Point pos = new Point((int)Gloable.parent.gameMouse.pos.X, (int)Gloable.parent.gameMouse.pos.Y);
                if (new Rectangle(280, 620, 240, 80).Contains(pos))
                {
                    Gloable.parent.CompletedLevel = false;
                    CheckMedal = false;
                    CheckPoint.LoadStartPoint();
                }
                if (new Rectangle(770, 620, 240, 80).Contains(pos))
                {
                    Gloable.parent.CompletedLevel = false;
                    Gloable.parent.GameMode = false;
                    SoundSystem.MusicSystem.ChangePlayList("Menu");
                    AdHandler.TransitionToMainMenu();
                }
            }
            Gloable.parent.gameMouse.GetLastState();
        }

        public static void DrawCompleateLevel(ref SpriteBatch sb)
        {
            float time = ClampLerp(0f, 1f, animator);
            sb.Draw(Gloable.parent.dottexture, new Rectangle(0, 0, 1280, 720), Color.Black * (time * 0.6f));
            SpineLevelComplete.Draw(ref sb);
            DrawTextToSpineBone(ref sb, "banner", "Level Completed!", Color.White, Vector2.Zero, (float)Math.PI / 2, 1f, SpineLevelComplete);

            string s = (IsTimedMode() ? "Time: " : "Score: ") + ResultToString(RunResult());
            DrawTextToSpineBone(ref sb, "panel_top", s, Color.Black, new Vector2(202, 0), -(float)Math.PI / 2, 0.7f, SpineLevelComplete);
            DrawTextToSpineBone(ref sb, "panel_top", s, Color.White, new Vector2(200, 2), -(float)Math.PI / 2, 0.7f, SpineLevelComplete);
            if (SentResults)
            {
                s = NewPersonalBest ? "New Personal Best!" : "Best: " + ResultToString(PersonalBestScore);
                DrawTextToSpineBone(ref sb, "panel_top", s, Color.Black * 0.8f, new Vector2(300, 2), -(float)Math.PI / 2, 0.7f, SpineLevelComplete);
            }
            // Medal sprite rows run from Platinum at the top, as on the level select.
            if (CurrentMedal < 4)
            {
                DrawSpriteToSpineBone(ref sb, "panel_top", Medals, new Rectangle(0, 308 * (3 - CurrentMedal), 281, 308), Color.White, new Vector2(420, 0), -(float)Math.PI / 2, 0.3f, SpineLevelComplete);
            }
            s = "Credits +" + CreditsThisRun + "   Exp +" + ExpEarned;
            DrawTextToSpineBone(ref sb, "button_retry", "Retry", Color.Black, new Vector2(-250, 0), (float)Math.PI / 2, 0.55f, SpineLevelComplete);
            DrawTextToSpineBone(ref sb, "panel_bottom", s, Color.White, new Vector2(160, 0), (float)Math.PI / 2, 0.65f, SpineLevelComplete);
            DrawTextToSpineBone(ref sb, "button_continue", "Continue", Color.White, new Vector2(240, 0), (float)Math.PI / 2, 0.55f, SpineLevelComplete);

            if (ShowLeaderboard)
            {
                // The best two runs of the level, between the banner and the result. The board
                // draws with its own batch, so this one is paused around it.
                sb.End();
                LeaderBoards.DrawBoardText(new Rectangle(390, 120, 700, 110), Gloable.parent.FontPack.GameFont, BoardId(), Color.White);
                sb.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, Gloable.parent.ScalingMatrix);
            }
            if (ShowLevelUpScreen)
            {
                DrawLevelUp(ref sb);
            }
        }
    }
}
