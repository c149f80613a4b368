/*
 * Drives the game's menu system as static state: Initialize registers each screen in Menus under a
 * MenuIdentifyer, wiring its update and draw delegates and sending every item click to OnClick.
 * OnClick dispatches on the clicked item's label text, picks world, stage, level and vehicle, and
 * moves between screens. Most moves go through ChangeMenu, which only starts a timed slide;
 * UpdateMenuTranistion must be called each frame to advance it and finally swap CurrentMenu.
 * PreviousMenus is a history of screens, pushed when a move completes and popped by PreviousMenu
 * for back navigation. Save and Load persist the player profile through the parent game object.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Media;

namespace RenleNex_2_The_Rise_Of_The
{
    public partial class Menu
    {
        #region Constants
        /// <summary>
        /// Spacing of one entry in the vehicle and upgrade carousels; an entry at index i is
        /// centred with offset 530 - i * 350, so index 2 gives 530 - 700 = -170.
        /// </summary>
        const int menuBikeWidth = 350;
        /// <summary>
        /// UpdateMenuTranistion advances its timer by dt * 5, so a transition ends after 0.4
        /// seconds of summed dt: timer 0 to 1 slides the menu out and 1 to 2 slides it back in.
        /// </summary>
        const float TranistionDuration = 2f;
        #endregion

        #region Textures
        static Texture2D splash;
        static Texture2D Medals;
        /// <summary>
        /// Created in Initialize with a 1280x720 view rectangle and the boot-up screen size.
        /// </summary>
        public static CameraClass C;
        static Texture2D MenuSide;
        static Texture2D Logo;
        static Texture2D Wallet;
        public static Texture2D Divider;
        static Texture2D MainMenu;
        static Texture2D StageSelect;
        public static Texture2D VehicleSelect;
        static Texture2D XMarksTheSpot;
        static Texture2D UpgradeIcon;
        public static Texture2D BeltAnimation;
        public static Texture2D Leaderboards;
        static Texture2D HelloTexture;
        public static Texture2D CreditIcon;
        static Texture2D UnlockIcon;

        static Texture2D MenuPausedChain;
        static Texture2D MenuPausedPlate;
        static Texture2D MenuPausedTitle;

        static Texture2D SutCaseTop;
        static Texture2D SutCaseBottom;
        #endregion

        #region Level Info
        /// <summary>
        /// Index into LevelStatsHandler.Worlds, or 100 after "The Games" is clicked; the Start Race
        /// and Leaderboards branches test for 100 before they index Worlds.
        /// </summary>
        static int CurrentWorld;
        public static int Current_World
        { get { return CurrentWorld; } }
        /// <summary>
        /// Zero-based; a "Stage N" click stores N - 1.
        /// </summary>
        static int CurrentStage;
        public static int Current_Stage
        { get { return CurrentStage; } }
        /// <summary>
        /// Reset to 0 whenever a stage or "The Games" is chosen.
        /// </summary>
        static int CurrentLevel;
        public static int Current_Level
        { get { return CurrentLevel; } }
        #endregion

        #region Bike Star Ratings
        /// <summary>
        /// Read by the vehicle select screen and refreshed by CalculateStarRatings, which OnClick
        /// calls each time it moves the carousel.
        /// </summary>
        static float StarRatingAcc;
        static float StarRatingTop;
        static float StarRatingGrip;
        static float StarRatingHandling;
        static float StarRatingBoost;

        static float UStarRatingAcc;
        static float UStarRatingTop;
        static float UStarRatingGrip;
        static float UStarRatingHandling;
        static float UStarRatingBoost;

        static Texture2D TextureStar;
        #endregion

        #region animation Variables
        static float BeltAnimationFrame;
        static bool showUpgradeTutorial;
        #endregion

        #region Extras
        static float Flasher;
        #endregion

        #region Transitions
        /// <summary>
        /// Destination of the running transition; it becomes CurrentMenu only when
        /// UpdateMenuTranistion sees the timer reach TranistionDuration.
        /// </summary>
        static MenuIdentifyer TheNewMenu;
        /// <summary>
        /// Wobble angle left after a slide ends; it grows while the timer counts back down and then
        /// decays by a factor of 0.8 per call.
        /// </summary>
        static float TranistionRot;
        static float TransitionRotSpeed;
        static bool TransitionRotLeft;
        #endregion

        #region Buttons
        public static Texture2D Button;
        #endregion

        #region Spine Stuff

        static SpineMenu SpineMainMenu;
        static SpineMenu SplashScreen;
        public static SpineMenu SpinePauseMenu;
        static SpineMenu SpineMapMenu;
        public static SpineMenu SpineLevelComplete;

        #endregion

        #region Panel Bar
        static Texture2D PanelBar;
        #endregion

        static float _DpiScale;
        public static float DpiScale
        { get { return _DpiScale; } }

        static string AndroidUserName;

        #region UPgrade Stuff
        static Texture2D LevelSelectedIndicator;
        #endregion

        #region Options
        static Texture2D TextureSettings;
        #endregion

        #region Background tasks
        static float counterdt;
        public static int count;
        #endregion

        #region Extra Settings
        public static string[] SpecialLines;
        static string CreditsThisRun;
        static float PersonalBestScore;
        #endregion

        #region HUD Size
        static float HUDScalePer;
        static float HUDOffsetPer;
        #endregion

        #region AsyncCallback
        static AsyncCallback ar;
        static AsyncCallback at;
        static AsyncCallback au;
        #endregion

        /// <summary>
        /// Writes the profile to "profile.sav" and returns the saver's success flag.
        /// </summary>
        public static bool Save()
        {
            bool Result = Gloable.parent.ProflieSaving.Save("profile.sav");

            return Result;
        }

        /// <summary>
        /// Ghost data is loaded right after the profile. Video mode and HUD scale from the profile
        /// are applied only when CheatCatch is set; a HUDScale of 0 or less keeps the current HUD
        /// scale.
        /// </summary>
        public static void Load()
        {
            Gloable.parent.ProflieSaving.Load("profile.sav");
            GhostHandler.Load();

            if (Gloable.parent.Player1.Stats.CheatCatch)
            {
                Gloable.parent.SetVideoMode(Gloable.parent.Player1.Stats.VideoMode);
                if (Gloable.parent.Player1.Stats.HUDScale > 0)
                {
                    HUD.SetScale(Gloable.parent.Player1.Stats.HUDScale);
                }
            }
        }

        /// <summary>
        /// Sets CurrentMenu at once, with no slide, no history push and no ad change, unlike
        /// ChangeMenu.
        /// </summary>
        public static void OverrideMenu(MenuIdentifyer newmenu)
        {
            CurrentMenu = newmenu;
        }

        /// <summary>
        /// Returns true while a transition is running and false otherwise. With dt = 0.016 the
        /// timer gains 0.08 per call; at timer 0.5 the offset is Lerp(-20, -500, 0.5) = -260, and
        /// at timer 1.5 it is Lerp(-500, 0, 0.5) = -250.
        /// </summary>
        public static bool UpdateMenuTranistion(float dt)
        {
            if (IsChanginMenu)
            {
                TranistionTimer += dt * 5f;

                if (TranistionTimer < 1)
                {
                    MenuOffset = MathHelper.Lerp(-20, -500, TranistionTimer);
                }
                else
                {
                    MenuOffset = MathHelper.Lerp(-500, 0, TranistionTimer - 1);
                }

                // Completion resets the rotation fields, but the timer stays at 2 or above, so the
                // else branch below plays the settle wobble afterwards.
                if (TranistionTimer >= TranistionDuration)
                {
                    IsChanginMenu = false;
                    MenuOffset = 0;
                    TransitionRotSpeed = 0.1f;
                    TranistionRot = 0;
                    TransitionRotLeft = false;

                    // A back move must not push the screen being left, or PreviousMenu would keep
                    // growing the history instead of unwinding it.
                    if (!TransitionToLastMenu)
                    {
                        PreviousMenus.Push(CurrentMenu);
                    }

                    TransitionToLastMenu = false;
                    CurrentMenu = TheNewMenu;
                    return false;
                }
                return true;
            }
            else
            {
                // Settle phase: starting from 2, the timer falls by 0.7 per second of dt, about
                // 2.9 seconds. Meanwhile the offset is pulled down by timer * 4 per call and held
                // within -20 to 0. Once the timer reaches 0, only the rotation decay runs.
                if(TranistionTimer <= 0)
                    TranistionRot *= 0.8f;
                else
                {
                    TranistionRot += (float)Math.Cos( TranistionTimer * 15)*0.05f*TranistionTimer/2f;
                    TranistionTimer -= dt * 0.7f;
                    MenuOffset -= TranistionTimer * 4;
                    MenuOffset = MathHelper.Clamp(MenuOffset, -20, 0);
                }

                return false;
            }            
        }

        /// <summary>
        /// SessionCompleate skips the slide: it pushes and switches at once, so the screen shows
        /// the moment a session ends. All other targets only arm the slide. Their history push
        /// happens later, in UpdateMenuTranistion.
        /// </summary>
        public static void ChangeMenu(MenuIdentifyer newmenu)
        {
            if (newmenu == MenuIdentifyer.SessionCompleate)
            {
                PreviousMenus.Push(CurrentMenu);
                CurrentMenu = newmenu;
            }
            else
            {
                // Ads are hidden as soon as the slide toward the leaderboard starts, not when it
                // finishes.
                if (newmenu == MenuIdentifyer.Leaderboards)
                {
                    AdHandler.HideAllAds();
                }

                TheNewMenu = newmenu;
                IsChanginMenu = true;
                TranistionTimer = 0f;                
            }
        }

        /// <summary>
        /// Discards the newest history entry without moving to it.
        /// </summary>
        public static void PopPreviousMenu()
        {
            PreviousMenus.Pop();
        }

        /// <summary>
        /// Starts a slide back to the newest history entry. TransitionToLastMenu tells
        /// UpdateMenuTranistion not to push the screen being left.
        /// </summary>
        public static void PreviousMenu()
        {
            TheNewMenu = PreviousMenus.Pop();
            IsChanginMenu = true;
            TranistionTimer = 0f;

            TransitionToLastMenu = true;

            // Returning to any screen except Shop or Vehicle switches ads back to main-menu mode.
            if(TheNewMenu != MenuIdentifyer.Shop && TheNewMenu != MenuIdentifyer.Vehicle)
            {
                AdHandler.TransitionToMainMenu();
            }
        }

        /// <summary>
        /// Asks whether to buy a world for credits: 10000 for any world except 3, which costs
        /// 25000. The answer is handled in the message box callback, after this method has
        /// returned.
        /// </summary>
        private static void AskToUnlockAllLevels(int world)
        {
            string wo = world.ToString();
            string price = "10000";

            if (world == 3)
            { price = "25000"; }

            string title = "Unlock World " + wo + "?";
            string message = "Do You Wish To Spend " + price + " To Unlock World " + wo + "?";

            List<string> buttons = new List<string>();
            buttons.Add("Yes");
            buttons.Add("No");

            Guide.BeginShowMessageBox(title, message, buttons, 0, MessageBoxIcon.None,
            (result) =>
            {
                // The result is the index of the pressed button, or null if the box was dismissed;
                // 0 is "Yes".
                int? yes = Guide.EndShowMessageBox(result);

                if (yes.HasValue)
                {
                    if (yes == 0)
                    {
                        // Career item index is world number minus one, so world 2 is item 1.
                        // SaveSoon marks the profile to be written later rather than saving here.
                        if (world == 2 && Gloable.parent.Player1.Stats.Credits >= 10000)
                        {
                            Gloable.parent.Player1.Stats.Credits -= 10000;
                            Gloable.parent.Player1.Stats.UnlockedWorld2 = true;
                            Menus[MenuIdentifyer.Career].items[1].Locked = false;
                            SaveSoon = true;
                            return;
                        }
                        else if (world == 3)
                        {
                            // World 3 can be bought only after world 2; otherwise an error box
                            // replaces the purchase prompt and the credits check is skipped.
                            if (Gloable.parent.Player1.Stats.UnlockedWorld2)
                            {
                                if (Gloable.parent.Player1.Stats.Credits >= 25000)
                                {
                                    Gloable.parent.Player1.Stats.Credits -= 25000;
                                    Gloable.parent.Player1.Stats.UnlockedWorld3 = true;
                                    Menus[MenuIdentifyer.Career].items[2].Locked = false;
                                    SaveSoon = true;
                                    return;
                                }
                            }
                            else
                            {
                                string title2 = "Cannot Unlock World 3";
                                string message2 = "You must first unlock World 2 before you can unlock world 3";

                                List<string> buttons2 = new List<string>();
                                buttons2.Add("Ok");

                                Guide.BeginShowMessageBox(title2, message2, buttons2, 0, MessageBoxIcon.Error, null, null);

                                return;
                            }
                        }

                        // Reached after "Yes" when world 2 or world 3 cannot be afforded, and for
                        // any world number other than 2 or 3.
                        string title3 = "Not Enough Credits";
                        string message3 = "You do not have enough credits to unlock all levels.";

                        List<string> buttons3 = new List<string>();
                        buttons3.Add("Ok");

                        Guide.BeginShowMessageBox(title3, message3, buttons3, 0, MessageBoxIcon.Error, null, null);
                    }
                }
            }, null);
        }

        /// <summary>
        /// Hooked to the Career menu's OnLockedClick in Initialize; labels other than "World 2" and
        /// "World 3" do nothing.
        /// </summary>
        static void OnLockedClick(string id)
        {
            if (id == "World 2")
            {
                AskToUnlockAllLevels(2);
            }
            if (id == "World 3")
            {
                AskToUnlockAllLevels(3);
            }

        }

        #region OnClick
        /// <summary>
        /// Shared click handler for every menu. It matches on exact label text, and the branches
        /// are separate ifs, so several can run for one click. Only "Blog", "Continue" and a
        /// test-drive "Start Race" leave early.
        /// </summary>
        static void OnClick(string id)
        {
            // All clicks are ignored while a multiplayer session is searching for a match.
            if (Multiplayer.Session.Searching)
                return;

            if (id == "Blog")
            {
                Old_School_Racer_2_Android.Activity1.ShowWebsite();
                return;
            }

            // Snapshot used at the end to tell whether a branch set CurrentMenu directly,
            // bypassing ChangeMenu.
            MenuIdentifyer former = CurrentMenu;

            if (id == "Customize")
            {
                // The Guide.IsVisible check keeps a second message box from being opened while one
                // is already shown.
                if (!Guide.IsVisible)
                {
                    string title = "Coming Soon!";
                    string message = "Customization options are coming soon.";

                    List<string> buttons = new List<string>();
                    buttons.Add("Ok");

                    Guide.BeginShowMessageBox(title, message, buttons, 0, MessageBoxIcon.Warning, null, null);
                }
            }

            #region Options

            if (id == "Instructions")
            {
                ShowMultiplayerHelp = true;
            }

            if (id == "Credits")
            {
                OptionShowing = 3;
            }

            if (id == "Help")
            {
                OptionShowing = 2;
            }

            if (id == "Notifications")
            {
                OptionShowing = 1;
            }

            // Must match the "Audio &\n Visual" label added in Initialize, embedded newline
            // included.
            if (id == "Audio &\n Visual")
            {
                OptionShowing = 0;
            }
            #endregion

            #region Shop and Credits
            // Ads are hidden before the slide to the shop starts, and the first shop tab is
            // preselected.
            if (id == "Shop")
            {
                AdHandler.HideAllAds();
                ChangeMenu(MenuIdentifyer.Shop);
                ShopHandler.SelectShop(0);
            }

            if (id == "Items")
            {
                ShopHandler.SelectShop(0);
            }

            if (id == "Consumables")
            {
                ShopHandler.SelectShop(1);
            }

            if (id == "Get Coins")
            {
                ShopHandler.SelectShop(3);
            }

            #endregion

            #region Play Click Sound
            // "Start Race" plays the race sound in its own branch instead of the click sound.
            if (id != "Start Race")
            {
                SoundSystem.EffectsSystemClass.MenuClick.Play(0.5f, 0, 0);
            }
            #endregion

            #region Start Up Launch Background tasks
            if (LauchBackgroundTasks)
            {
                LauchBackgroundTasks = false;
            }
            #endregion

            #region Multiplayer Check Results
            // A results check is sent only when the server reports ready, and animator is reset to
            // 0 first; otherwise the player is told to wait.
            if (id == "Check Results")
            {
                ShowMultiplayerHelp = false;
                if (ServerReadyStatus.IsReady)
                {
                    animator = 0;
                    Multiplayer.SendRequest(Request_Type.Check);
                }

                else
                {
                    if (!Guide.IsVisible)
                    {

                        string title = "Server Working";
                        string message = "The server is current proccessing a request. Please wait a few seconds";

                        List<string> buttons = new List<string>();
                        buttons.Add("Ok");

                        Guide.BeginShowMessageBox(title, message, buttons, 0, MessageBoxIcon.None, null, null);
                    }
                }

            }
            #endregion

            #region Continue Button
            // Returns at once, so the history push at the end of this method never runs for this
            // button.
            if (id == "Continue")
            {
                PreviousMenu();
                return;
            }
            #endregion

            #region Multiplayer Ranking Match
            // Creates a new network session, sends a find request, and switches CurrentMenu to
            // Session directly without a slide. The push at the end of this method records the
            // screen the click came from.
            if (id == "Ranking Match")
            {
                if (ServerReadyStatus.IsReady)
                {
                    ShowMultiplayerHelp = false;
                    FindMatch = true;
                    Multiplayer.Session = new Network_Session(true);
                    Multiplayer.SendRequest(Request_Type.Find);
                    CurrentMenu = MenuIdentifyer.Session;
                }
                else
                {

                    string title = "Server Working";
                    string message = "The server is current proccessing a request. Please wait a few seconds";

                    List<string> buttons = new List<string>();
                    buttons.Add("Ok");

                    Guide.BeginShowMessageBox(title, message, buttons, 0, MessageBoxIcon.None, null, null);
                }
            }
            #endregion

            #region Multiplayer menu stuff
            // The slide to the multiplayer screen starts even if the server is busy; only the
            // check request and the animator value depend on readiness.
            if (id == "Multiplayer")
            {
                ShowMultiplayerHelp = false;
                ChangeMenu(MenuIdentifyer.Multiplayer);
                if (ServerReadyStatus.IsReady)
                {
                    animator = 1000000f;
                    Multiplayer.SendRequest(Request_Type.Check);
                }

            }

            // From the multiplayer screen this opens the online ranking after a refresh. From
            // anywhere else it opens the board for the selected level.
            if (id == "Leaderboards")
            {
                ShowMultiplayerHelp = false;
                if (CurrentMenu == MenuIdentifyer.Multiplayer)
                {
                    if (ServerReadyStatus.IsReady)
                    {
                        ChangeMenu(MenuIdentifyer.Leaderboards);
                        Multiplayer.RefreshLeaderboard();
                    }
                    else
                    {
                        if (!Guide.IsVisible)
                        {
                            string title = "Server Working";
                            string message = "The server is current proccessing a request. Please wait a few seconds";

                            List<string> buttons = new List<string>();
                            buttons.Add("Ok");

                            Guide.BeginShowMessageBox(title, message, buttons, 0, MessageBoxIcon.None, null, null);
                        }
                    }
                }
                else
                {
                    // Descending suits score boards. Speed runs, and Speed Ball of "The Games"
                    // (level index 3, a speed run), rank lower times first, so they use ascending
                    // order; the other games rank times, distances or heights higher first.
                    SortOrder STyle = SortOrder.Descending;
                    // For "The Games", level indices 3 and 5 and above sort ascending, and 0, 1, 2
                    // and 4 stay descending.
                    if (CurrentWorld == 100)
                    {
                        if (Current_Level > 2 && Current_Level != 4)
                            STyle = SortOrder.Accending;
                    }
                    else
                    {
                        // For career worlds the sort order follows the selected level's race mode.
                        if (LevelStatsHandler.Levels[LevelStatsHandler.Worlds[CurrentWorld].Stages[Current_Stage].LevelIds[Current_Level]].Mode == RaceType.SpeedRun)
                        {
                            STyle = SortOrder.Accending;
                        }
                    }
                    ChangeMenu(MenuIdentifyer.Leaderboards);
                    LeaderBoards.ResetBoardPos();
                    // Board number is world * 20 + stage * 5 + level; world 1, stage 2, level 3
                    // gives 20 + 10 + 3 = 33, and level 1 of "The Games" gives 2001.
                    LeaderBoards.GrapScoresFromLeaderboard(Current_World * 20 + Current_Stage * 5 + Current_Level, STyle);
                }
            }
            #endregion

            #region Ugrades
            // On first entry into upgrade selection the carousel resets to slot 0 at offset 530.
            // Every click selects upgrade slot 0.
            if (id == "Upgrades")
            {
                if (!SelectUpgrade)
                {
                    menuBikeOffset = 530;
                    current_Upgrade = 0;
                    menuBikeTargetOffset = menuBikeOffset;
                }
                SelectUpgrade = true;
                UpgradeSelected = 0;

                int index = -1;
                // Looks up the list position of the upgrade type installed in slot 0. If the slot
                // is empty or the type is not found, index stays -1, the carousel is left where it
                // is, and star ratings are not recalculated.
                if (VehicleHandler.Vehicles[current_Vehicle].InstalledUpgrades[UpgradeSelected] == null)
                {
                    index = -1;
                }
                else
                {
                    for (int i = 0; i < UpgradeHandler.Upgrades.Count; i++)
                    {
                        if (UpgradeHandler.Upgrades[i].type == VehicleHandler.Vehicles[current_Vehicle].InstalledUpgrades[UpgradeSelected].Type)
                        {
                            index = i;
                            break;
                        }
                    }
                }

                if (index != -1)
                {
                    // Centres the carousel on the installed upgrade, the same way as vehicles:
                    // index 1 gives 530 - 350 = 180.
                    menuBikeOffset = 530 - (index * menuBikeWidth);
                    current_Upgrade = index;
                    menuBikeTargetOffset = menuBikeOffset;
                    CalculateStarRatings();
                }
            }

            #endregion 

            // Career item 1 is world 2 and item 2 is world 3. Their locks are refreshed from the
            // profile on every visit, and UnlockAllLevels overrides both.
            if (id == "Career")
            {
                ChangeMenu(MenuIdentifyer.Career);

                if (Gloable.parent.Player1.Stats.UnlockedWorld2 || Gloable.parent.Player1.Stats.UnlockAllLevels)
                {
                    (Menus[MenuIdentifyer.Career].items[1]).Locked = false;
                }
                else
                {
                    (Menus[MenuIdentifyer.Career].items[1]).Locked = true;
                }

                if (Gloable.parent.Player1.Stats.UnlockedWorld3 || Gloable.parent.Player1.Stats.UnlockAllLevels)
                {
                    (Menus[MenuIdentifyer.Career].items[2]).Locked = false;
                }
                else
                {
                    (Menus[MenuIdentifyer.Career].items[2]).Locked = true;
                }
            }

            // The length check keeps Substring(0, 5) from throwing on short labels such as "Race"
            // or "Shop".
            if (id.Length > 4)
            {
                if (id.Substring(0, 5) == "World")
                {
                    // Parses the number after "World "; "World 2" gives CurrentWorld 1.
                    CurrentWorld = Convert.ToInt32(id.Substring(6)) - 1;
                    ChangeMenu(MenuIdentifyer.StageSelect);

                    // The stage list is rebuilt on every world click, with one "Stage N" item per
                    // stage of that world.
                    Menus[MenuIdentifyer.StageSelect].ClearMenuItems();
                    for (int i = 0; i < LevelStatsHandler.Worlds[CurrentWorld].Stages.Count; i++)
                    {
                        Menus[MenuIdentifyer.StageSelect].AddMenuItem("Stage " + (i + 1));
                    }

                    // Stage j opens once stage j - 1 has more than 4 levels unlocked, or when all
                    // levels are unlocked. The loop starts at 1, so it never changes item 0.
                    for (int j = 1; j < LevelStatsHandler.Worlds[CurrentWorld].Stages.Count; j++)
                    {
                        if (LevelStatsHandler.Worlds[CurrentWorld].Stages[j - 1].NumberOfLevelsUnlocked > 4 || Gloable.parent.Player1.Stats.UnlockAllLevels)
                        {
                            (Menus[MenuIdentifyer.StageSelect].items[j]).Locked = false;
                        }
                        else
                        {
                            (Menus[MenuIdentifyer.StageSelect].items[j]).Locked = true;
                        }
                    }
                }
                // ChangeMenu only arms the slide, so setting the stage after it still takes effect
                // before the Stage screen appears.
                if (id.Substring(0, 5) == "Stage")
                {
                    ChangeMenu(MenuIdentifyer.Stage);
                    CurrentStage = Convert.ToInt32(id.Substring(6)) - 1;
                    CurrentLevel = 0;
                }
            }

            if (id == "The Games")
            {
                ChangeMenu(MenuIdentifyer.Stage);
                // World 100 marks "The Games"; Start Race then reads TheGames.Stages[0] instead of
                // Worlds.
                CurrentWorld = 100;
                CurrentStage = 0;
                CurrentLevel = 0;
            }

            // Sets vehicleContinue so the following "Start Race" click is accepted, and centres
            // the carousel on the profile's selected vehicle.
            if (id == "Race")
            {
                AdHandler.HideAllAds();

                vehicleContinue = true;

                current_Vehicle = Gloable.parent.Player1.Stats.selected_Vehicle;
                menuBikeOffset = 530 - (menuBikeWidth * current_Vehicle);
                menuBikeTargetOffset = menuBikeOffset;
                CalculateStarRatings();
                ChangeMenu(MenuIdentifyer.Vehicle);
            }

            if (id == "Start Race")
            {
                // Without a prior "Race" click this does nothing, except in test drive. Clearing
                // the flag stops a repeated click from loading the level twice.
                if (!vehicleContinue && !Gloable.parent.isTestDrive)
                { return; }

                vehicleContinue = false;

                SoundSystem.EffectsSystemClass.MenuRace.Play(0.5f, 0, 0);
                SoundSystem.MusicSystem.ChangePlayList("Game");

                if (CurrentMenu == MenuIdentifyer.Session)
                {
                    if (Multiplayer.HaveConnection)
                    {
                        Multiplayer.Active = true;

                        // The host gets two attempts and the other player one. CheatCatch is set
                        // before the level loads.
                        if (Multiplayer.Host)
                        {
                            Multiplayer.Session.AttemptsRemaing = 2;
                        }
                        else
                        {
                            Multiplayer.Session.AttemptsRemaing = 1;
                        }

                        RetryCost = 10;
                        Gloable.parent.Player1.Stats.CheatCatch = true;
                        LoadLevel(LevelStatsHandler.Levels[LevelStatsHandler.Worlds[Multiplayer.Session.world].Stages[Multiplayer.Session.stage].LevelIds[Multiplayer.Session.level]].path + LevelStats.MapExtention);

                        if (Multiplayer.SessionId == 0)
                        {
                            Multiplayer.ShowIntro = true;
                        }

                        // Leaves the Session screen by popping history; if the popped entry is the
                        // current screen, one more is popped. The end of this method then pushes
                        // the Session screen back because CurrentMenu changed.
                        MenuIdentifyer pull = PreviousMenus.Pop();

                        if (CurrentMenu == pull)
                        {
                            CurrentMenu = PreviousMenus.Pop();
                        }
                        else
                        {
                            CurrentMenu = pull;
                        }
                    }
                    else
                    {
                        string title = "No Connection";
                        string message = "Can not connect to server";

                        List<string> buttons = new List<string>();
                        buttons.Add("Ok");

                        Guide.BeginShowMessageBox(title, message, buttons, 0, MessageBoxIcon.None, null, null);
                    }
                }
                else
                {
                    // Test drive always loads level 0 and returns early, skipping the mouse reset,
                    // the score tutorial and the history push below.
                    if (Gloable.parent.isTestDrive)
                    {
                        LoadLevel(LevelStatsHandler.Levels[0].path + LevelStats.MapExtention);
                        return;
                    }


                    if (CurrentWorld == 100)
                    {
                        LoadLevel(LevelStatsHandler.Levels[LevelStatsHandler.TheGames.Stages[0].LevelIds[CurrentLevel]].path + LevelStats.MapExtention);
                    }
                    else
                    {
                        LoadLevel(LevelStatsHandler.Levels[LevelStatsHandler.Worlds[CurrentWorld].Stages[CurrentStage].LevelIds[CurrentLevel]].path + LevelStats.MapExtention);
                    }
                }

                // Runs after the session branch too, even when only the no-connection box was
                // shown.
                Gloable.parent.gameMouse.GetLastState();
                // The score tutorial is flagged only once per profile, when the parent's Mode is
                // ScoreRush.
                if (Gloable.parent.Mode == RaceType.ScoreRush && !Gloable.parent.Player1.Stats.ShowenScoreTutorial)
                {
                    Gloable.parent.Player1.Stats.ShowenScoreTutorial = true;
                    Gloable.parent.ShowingScoreTutorial = true;
                }
            }

            // Like "Race", but it leaves vehicleContinue unchanged.
            if (id == "Vehicle Select")
            {
                current_Vehicle = Gloable.parent.Player1.Stats.selected_Vehicle;
                menuBikeOffset = 530 - (menuBikeWidth * current_Vehicle);
                menuBikeTargetOffset = menuBikeOffset;
                CalculateStarRatings();
                ChangeMenu(MenuIdentifyer.Vehicle);
            }

            // Only branches that set CurrentMenu directly reach this push; moves through
            // ChangeMenu are pushed when their slide completes.
            if (CurrentMenu != former)
            {
                PreviousMenus.Push(former);
            }
        }
        #endregion

        /// <summary>
        /// Registers every screen in Menus. It must run before OnClick or ChangeMenu, both of which
        /// index Menus. Item labels added here must match the strings tested in OnClick exactly.
        /// </summary>
        public static void Initialize()
        {
            AndroidUserName = System.Environment.UserName;

            UnlockIcon = Gloable.parent.Content.Load<Texture2D>("imgs\\gui\\menu\\shop\\unlock_everything");

            PanelBar = Gloable.parent.Content.Load<Texture2D>("imgs\\gui\\menu\\panelbar");

            Button = Gloable.parent.Content.Load<Texture2D>("imgs\\gui\\GoIcon");

            // The level-complete animation is loaded here and set to play "show" once, without
            // looping.
            SpineLevelComplete = new SpineMenu();
            SpineLevelComplete.LoadContent("levelcompleate");
            SpineLevelComplete.SetAnimation("show", false);


            // The splash screen has no items; clicks are still routed to OnClick.
            Menus.Add(MenuIdentifyer.Splash, new SubMenu("Splash Screen", new SubMenu._update(UpdateSplash), new SubMenu._draw(DrawSplash), new SubMenu._OnClick(OnClick)));

            Menus.Add(MenuIdentifyer.Main, new SubMenu("Main Menu", new SubMenu._update(UpdateMain), new SubMenu._draw(DrawMain), new SubMenu._OnClick(OnClick)));
            Menus[MenuIdentifyer.Main].AddMenuItem("Career");
            Menus[MenuIdentifyer.Main].AddMenuItem("Multiplayer");

            Menus[MenuIdentifyer.Main].AddMenuItem("Shop");

            Menus[MenuIdentifyer.Main].AddMenuItem("The Games");

            Menus.Add(MenuIdentifyer.Shop, new SubMenu("Shop", new SubMenu._update(UpdateShop), new SubMenu._draw(DrawShop), new SubMenu._OnClick(OnClick)));
            Menus[MenuIdentifyer.Shop].AddMenuItem("Items");
            Menus[MenuIdentifyer.Shop].AddMenuItem("Consumables");
            Menus[MenuIdentifyer.Shop].AddMenuItem("Get Coins"); 


            Menus.Add(MenuIdentifyer.Vehicle, new SubMenu("Vehicle", new SubMenu._update(UpdateVehicleSelect), new SubMenu._draw(DrawVehicleSelect), new SubMenu._OnClick(OnClick)));
            Menus[MenuIdentifyer.Vehicle].AddMenuItem("Upgrades");

            // Career shares the main menu's update and draw. Its items get locks in the "Career"
            // branch of OnClick, and clicks on locked items go to OnLockedClick.
            Menus.Add(MenuIdentifyer.Career, new SubMenu("Career", new SubMenu._update(UpdateMain), new SubMenu._draw(DrawMain), new SubMenu._OnClick(OnClick)));
            Menus[MenuIdentifyer.Career].OnLockedClick += OnLockedClick;

            // Stage Select starts empty; its items are built when a world is clicked.
            Menus.Add(MenuIdentifyer.StageSelect, new SubMenu("Stage Select", new SubMenu._update(UpdateMain), new SubMenu._draw(DrawMain), new SubMenu._OnClick(OnClick)));

            Menus.Add(MenuIdentifyer.Stage, new SubMenu("Current Stage", new SubMenu._update(UpdateCurrentStage), new SubMenu._draw(DrawCurrentStage), new SubMenu._OnClick(OnClick)));
            Menus[MenuIdentifyer.Stage].AddMenuItem("Race");
            Menus[MenuIdentifyer.Stage].AddMenuItem("Leaderboards");

            Menus.Add(MenuIdentifyer.Leaderboards, new SubMenu("Leaderboards", new SubMenu._update(UpdateLeaderboards), new SubMenu._draw(DrawLeaderboards), new SubMenu._OnClick(OnClick)));

            Menus.Add(MenuIdentifyer.Multiplayer, new SubMenu("Multiplayer", new SubMenu._update(UpdateMultiplayer), new SubMenu._draw(DrawMultiplayer), new SubMenu._OnClick(OnClick)));
            Menus[MenuIdentifyer.Multiplayer].AddMenuItem("Ranking Match");
            Menus[MenuIdentifyer.Multiplayer].AddMenuItem("Check Results");
            Menus[MenuIdentifyer.Multiplayer].AddMenuItem("Leaderboards");
            Menus[MenuIdentifyer.Multiplayer].AddMenuItem("Instructions");

            // Session and SessionCompleate reuse the multiplayer screen's update and draw with
            // their own item lists.
            Menus.Add(MenuIdentifyer.Session, new SubMenu("Session", new SubMenu._update(UpdateMultiplayer), new SubMenu._draw(DrawMultiplayer), new SubMenu._OnClick(OnClick)));
            Menus[MenuIdentifyer.Session].AddMenuItem("Race");
            Menus[MenuIdentifyer.Session].AddMenuItem("Vehicle Select");

            Menus.Add(MenuIdentifyer.SessionCompleate, new SubMenu("Session Compleate", new SubMenu._update(UpdateMultiplayer), new SubMenu._draw(DrawMultiplayer), new SubMenu._OnClick(OnClick)));
            Menus[MenuIdentifyer.SessionCompleate].AddMenuItem("Continue");

            // Options pairs its own update with the main menu's draw.
            Menus.Add(MenuIdentifyer.Options, new SubMenu("Options", new SubMenu._update(UpdateOptions), new SubMenu._draw(DrawMain), new SubMenu._OnClick(OnClick)));
            Menus[MenuIdentifyer.Options].AddMenuItem("Audio &\n Visual");
            Menus[MenuIdentifyer.Options].AddMenuItem("Notifications");
            Menus[MenuIdentifyer.Options].AddMenuItem("Help");
            Menus[MenuIdentifyer.Options].AddMenuItem("Credits");

            C = new CameraClass(Vector2.Zero, new Rectangle(0, 0, 1280, 720), Game1.BootUpScreenSize, Gloable.parent.GraphicsDevice);
        }

        /// <summary>
        /// Reads a texture file directly from the title container instead of through the content
        /// pipeline. The path is appended to RootDirectory with no separator added, and the stream
        /// is disposed when decoding finishes. The ContentManager supplies only the root folder, so
        /// the returned texture is not tracked by it.
        /// </summary>
        public static Texture2D LoadImg(string path, ContentManager Content)
        {
            System.IO.Stream titleStream = TitleContainer.OpenStream(Content.RootDirectory + path);
            Texture2D temp = null;

            using (titleStream)
            {
                temp = Texture2D.FromStream(Gloable.parent.GraphicsDevice, titleStream);
            }
            return temp;
        }

        /// <summary>
        /// Same steps as LoadImg: open the title stream, decode it with Texture2D.FromStream, and
        /// dispose the stream.
        /// </summary>
        public static Texture2D XnaLoadImg(string path, ContentManager Content)
        {
            System.IO.Stream titleStream = TitleContainer.OpenStream(Content.RootDirectory + path);
            Texture2D temp = null;

            using (titleStream)
            {
                temp = Texture2D.FromStream (Gloable.parent.GraphicsDevice, titleStream);
            }
            return temp;
        }
    }
}
