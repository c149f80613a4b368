using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using RenleNex_2_The_Rise_Of_The;
using Xunit;
using static Tests.TheGame;

namespace Tests
{
    /// <summary>
    /// The menus of the game run from its host, used as a player does: taps reach GameMouse as the
    /// touch panel's gestures, boxes are answered on the console, and the frames run on the game
    /// thread. Menu items sit at x 160, y 330, 435, 540 and 645; the back icon is at the top right.
    /// Needs a display and OpenAL (xvfb-run -a, ALSOFT_DRIVERS=null).
    /// </summary>
    public class MenuTests : IClassFixture<HostedGame>
    {
        HostedGame hosted;
        Game1 game;

        public MenuTests(HostedGame hosted)
        {
            this.hosted = hosted;
            game = hosted.Game;
        }

        static object Get(string field)
        {
            return typeof(Menu).GetField(field, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }

        /// <summary>The profile (a struct: read it afresh, write through game.Player1.Stats).</summary>
        PlayerStats Stats { get { return game.Player1.Stats; } }

        /// <summary>
        /// The main menu of a named profile whose first-visit boards are seen, with the given
        /// credits and vehicle 0 owned and selected.
        /// </summary>
        void AtMain(int credits)
        {
            LevelTests.OnGameThread(() =>
            {
                game.GameMode = false;
                Multiplayer.Active = false;
                Multiplayer.Session = new Network_Session(false);
                Menu.OverrideMenu(Menu.MenuIdentifyer.Main);
                game.Player1.Stats.Name = "tester";
                game.Player1.Stats.PrimaryKey = "tester123456";
                game.Player1.Stats.Intro = game.Player1.Stats.WorldSelection = game.Player1.Stats.StageSelection = game.Player1.Stats.LevelSelection = true;
                game.Player1.Stats.Credits = credits;
                game.Player1.Stats.VehiclesOwned = new List<int> { 0 };
                game.Player1.Stats.selected_Vehicle = 0;
            });
        }

        /// <summary>Waits until the menu has changed to the given screen.</summary>
        static void In(Menu.MenuIdentifyer menu)
        {
            MissingCodeTests.WaitFor(() => (Menu.MenuIdentifyer)Get("CurrentMenu") == menu && !(bool)Get("IsChanginMenu"), "the menu did not reach " + menu);
        }

        /// <summary>Waits for the asked save, then reads the stored profile.</summary>
        static string Saved()
        {
            MissingCodeTests.WaitFor(() => !Menu.SaveSoon && !ProfileData.isbussy, "the profile was not saved");
            using (StreamReader saved = new StreamReader(IsolatedStorageFile.GetUserStoreForApplication().OpenFile("profile.sav", FileMode.Open, FileAccess.Read)))
                return saved.ReadToEnd();
        }

        /// <summary>Loads the stored profile as the game does when it starts.</summary>
        static void Restart()
        {
            Saved();
            LevelTests.OnGameThread(Menu.Load);
        }

        /// <summary>A finger held at (x, y) for some frames, then lifted.</summary>
        static void Touch(int x, int y)
        {
            MethodInfo add = typeof(TouchPanel).GetMethod("AddEvent", BindingFlags.NonPublic | BindingFlags.Static, new[] { typeof(int), typeof(TouchLocationState), typeof(Vector2) });
            LevelTests.OnGameThread(() => add.Invoke(null, new object[] { 1, TouchLocationState.Pressed, new Vector2(x, y) }));
            Frames(3);
            LevelTests.OnGameThread(() => add.Invoke(null, new object[] { 1, TouchLocationState.Released, new Vector2(x, y) }));
            Frames(2);
        }

        [Fact]
        public void ANameIsAskedAgainUntilItIsValidThenKeptLowerCasedWithItsKeyAndSaved()
        {
            AtMain(1000);
            // With no key the main menu asks for a name: a name with # and an empty one are each
            // refused with an error box, and the name is asked again
            Answer("bad#name", "", "", "", "Rider");
            LevelTests.OnGameThread(() => game.Player1.Stats.PrimaryKey = "");
            MissingCodeTests.WaitFor(() => Stats.PrimaryKey != "", "no name was taken");
            Assert.Equal("rider", Stats.Name);
            Assert.Matches("^rider[0-9]{6}$", Stats.PrimaryKey);
            Assert.Contains(Stats.PrimaryKey, Saved());
            SlipTests.ForgetProfile();
        }

        [Fact]
        public void AWorldOpensForItsPriceOnYesAndWorld3WaitsForWorld2()
        {
            AtMain(30000);
            game.Player1.Stats.UnlockedWorld2 = game.Player1.Stats.UnlockedWorld3 = false;
            Tap(160, 330);
            In(Menu.MenuIdentifyer.Career);
            SubMenu career = Menu.Menus[Menu.MenuIdentifyer.Career];
            Assert.True(career.items[1].Locked && career.items[2].Locked);

            // World 3 is refused while World 2 is locked, even on Yes
            Answer("1");
            Tap(160, 540);
            Answered();
            Assert.False(Stats.UnlockedWorld3);
            Assert.Equal(30000, Stats.Credits);

            // World 2: No costs nothing, Yes takes 10,000 and opens it
            Answer("2");
            Tap(160, 435);
            Answered();
            Assert.False(Stats.UnlockedWorld2);
            Answer("1");
            Tap(160, 435);
            Answered();
            Assert.True(Stats.UnlockedWorld2);
            Assert.False(career.items[1].Locked);
            Assert.Equal(20000, Stats.Credits);
            Saved();
            SlipTests.ForgetProfile();
        }

        [Fact]
        public void AStageOpensOnceTheOneBeforeHasFiveLevelsAndALockedLevelSpotStartsNoRace()
        {
            AtMain(1000);
            Stage first = LevelStatsHandler.Worlds[0].Stages[0];
            first.NumberOfLevelsUnlocked = 4;
            Tap(160, 330);
            In(Menu.MenuIdentifyer.Career);
            Tap(160, 330);
            In(Menu.MenuIdentifyer.StageSelect);
            Assert.True(Menu.Menus[Menu.MenuIdentifyer.StageSelect].items[1].Locked);
            first.NumberOfLevelsUnlocked = 5;
            Tap(1200, 40);
            In(Menu.MenuIdentifyer.Career);
            Tap(160, 330);
            In(Menu.MenuIdentifyer.StageSelect);
            Assert.False(Menu.Menus[Menu.MenuIdentifyer.StageSelect].items[1].Locked);

            // Stage 1 with level 2 open: two taps on level 3's spot do nothing, two on level 2's
            // start the race with the vehicle menu
            first.NumberOfLevelsUnlocked = 1;
            Tap(160, 330);
            In(Menu.MenuIdentifyer.Stage);
            Tap(730, 480);
            Tap(730, 480);
            Assert.Equal(0, (int)Get("CurrentLevel"));
            Assert.Equal(Menu.MenuIdentifyer.Stage, (Menu.MenuIdentifyer)Get("CurrentMenu"));
            Assert.False((bool)Get("IsChanginMenu"));
            Tap(615, 365);
            Tap(615, 365);
            In(Menu.MenuIdentifyer.Vehicle);
            Assert.Equal(1, (int)Get("CurrentLevel"));
            first.NumberOfLevelsUnlocked = 0;
        }

        [Fact]
        public void ABoughtUpgradeTierIsInstalledAppliedToTheBikeAndKeptAfterARestart()
        {
            AtMain(100000);
            Upgrade brakes = UpgradeHandler.Upgrades[0].Tiers[0];
            // Career, the bike picture, the first slot and its price: Yes buys Brakes tier 1
            Tap(160, 330);
            In(Menu.MenuIdentifyer.Career);
            Tap(800, 600);
            In(Menu.MenuIdentifyer.Vehicle);
            Tap(855, 112);
            Answer("2");
            Tap(640, 600);
            Answered();
            Assert.Equal(100000 - brakes.Cost, Stats.Credits);
            Assert.Equal(1, Stats.Vehicle_Upgrade_Tiers[0, 0]);
            Assert.Same(brakes, VehicleHandler.Vehicles[0].InstalledUpgrades[0]);

            // The next ride's bike brakes by the tier's value
            LevelTests.OnGameThread(() => game.Player1.Reset(Vector2.Zero, false));
            Assert.Equal(brakes.Value1, (float)typeof(PlayerClass).GetField("WheelBrakes", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(game.Player1));
            // and a Tyres tier in the next slot grips by its value
            Upgrade tyres = UpgradeHandler.Upgrades[1].Tiers[0];
            VehicleHandler.Vehicles[0].InstalledUpgrades[1] = tyres;
            LevelTests.OnGameThread(() => game.Player1.Reset(Vector2.Zero, false));
            VehicleHandler.Vehicles[0].InstalledUpgrades[1] = null;
            Assert.Equal(tyres.Value1, game.Player1.Body.Wheel1_Collision_Detector.FrictionCoefficient);

            // A restart on the same profile installs the same tier, and the profile it loads
            // keeps the tier and the player's id for its next save
            VehicleHandler.Vehicles[0].InstalledUpgrades[0] = null;
            LevelTests.OnGameThread(() => game.Player1.Stats.PlayerUniqueId = "rider-id");
            Menu.SaveSoon = true;
            Restart();
            Assert.Same(brakes, VehicleHandler.Vehicles[0].InstalledUpgrades[0]);
            Assert.Equal(1, Stats.VsUpgrade[0]);
            Assert.Equal("rider-id", Stats.PlayerUniqueId);

            // Tier 2 bought with the second slot selected goes into the Brakes slot
            Tap(855, 190);
            Answer("2");
            Tap(640, 600);
            Answered();
            Assert.Same(UpgradeHandler.Upgrades[0].Tiers[1], VehicleHandler.Vehicles[0].InstalledUpgrades[0]);
            Assert.Null(VehicleHandler.Vehicles[0].InstalledUpgrades[1]);
            VehicleHandler.Vehicles[0].InstalledUpgrades[0] = null;
            SlipTests.ForgetProfile();
        }

        [Fact]
        public void TheShopSellsForThePriceAndTakesNothingWithoutTheCredits()
        {
            AtMain(600);
            game.Player1.Stats.NOS = 0;
            // Shop, Consumables, then a tap on the first item: 20 NOS for 500
            Tap(160, 540);
            In(Menu.MenuIdentifyer.Shop);
            Tap(160, 435);
            Tap(610, 475);
            Assert.Equal(100, Stats.Credits);
            Assert.Equal(20, Stats.NOS);

            // Short of its price, the tap only says so
            Answer("1");
            Tap(610, 475);
            Answered();
            Assert.Equal(100, Stats.Credits);
            Assert.Equal(20, Stats.NOS);
            Saved();
            SlipTests.ForgetProfile();
        }

        [Fact]
        public void TheAudioBarsAndVisualsSetTheGameAndAreKeptAfterARestart()
        {
            AtMain(1000);
            // Any other tap on the main menu opens the options, on Audio & Visual. The music bar,
            // the effects bar and Low each take effect and are each kept over a restart
            Tap(700, 200);
            In(Menu.MenuIdentifyer.Options);
            Touch(860, 375);
            Restart();
            Touch(760, 475);
            Restart();
            Touch(750, 580);
            Restart();
            Assert.Equal(0.5f, MediaPlayer.Volume, 2);
            Assert.Equal(0.25f, SoundEffect.MasterVolume, 2);
            Assert.Equal(0.5f, Stats.AudioVolume, 2);
            Assert.Equal(0.25f, Stats.EffectVolume, 2);
            Assert.Equal(0, Stats.VideoMode);

            // Medium is the other setting these screens run on
            Touch(900, 580);
            Assert.Equal(1, Stats.VideoMode);
            Saved();

            // A corrupted profile is answered with the backup, and the profile is saved again
            using (StreamWriter corrupt = new StreamWriter(IsolatedStorageFile.GetUserStoreForApplication().CreateFile("profile.sav")))
                corrupt.Write("not a profile");
            Answer("1");
            LevelTests.OnGameThread(Menu.Load);
            Answered();
            LevelTests.OnGameThread(() => Assert.True(Menu.Save()));

            // The music the splash starts; asking for the playlist that plays, or skipping its
            // track, starts a track again
            foreach (Action change in new Action[] { SoundSystem.MusicSystem.Start, () => SoundSystem.MusicSystem.ChangePlayList("Menu"), SoundSystem.MusicSystem.SkipTrack })
            {
                LevelTests.OnGameThread(change);
                MissingCodeTests.WaitFor(() => MediaPlayer.State == MediaState.Playing, "the music did not start again");
            }
            SlipTests.ForgetProfile();
        }

        [Fact]
        public void BackFromTheVehicleMenuKeepsTheShownBikeOnlyWhenItIsOwned()
        {
            AtMain(1000);
            Stats.VehiclesOwned.Add(1);
            foreach (int shown in new[] { 1, 2 })
            {
                // The bike picture opens the menu on the selected bike; a tap on the next one
                // scrolls to it
                Tap(160, 330);
                In(Menu.MenuIdentifyer.Career);
                Tap(800, 600);
                In(Menu.MenuIdentifyer.Vehicle);
                Tap(990, 520);
                Assert.Equal(shown, (int)Get("current_Vehicle"));
                Tap(1200, 40);
                In(Menu.MenuIdentifyer.Career);
                Assert.Equal(1, Stats.selected_Vehicle);
                Tap(1200, 40);
                In(Menu.MenuIdentifyer.Main);
            }
            Saved();
            SlipTests.ForgetProfile();
        }

        [Fact]
        public void ALongJumpFromTheGamesCountsTheDistancePastTheRampAndEndsWhenTheFrameTouches()
        {
            AtMain(1000);
            LevelTests.OnGameThread(() => game.Player1.Stats.lvl = 5);
            // The Games, Long Jump's spot twice, then the owned bike
            Tap(160, 645);
            In(Menu.MenuIdentifyer.Stage);
            Tap(615, 365);
            Tap(615, 365);
            In(Menu.MenuIdentifyer.Vehicle);
            Tap(640, 700);
            MissingCodeTests.WaitFor(() => game.GameMode && !Game1.IsLoadingLevel, "the level did not load");
            Assert.Equal(RaceType.LongJump, game.Mode);
            Assert.Equal(TutorialShowing.LongJump, game.CurrentTutoial);
            Tap(640, 360);
            Assert.Equal(TutorialShowing.None, game.CurrentTutoial);

            // Up rides down the ramp and off its end at x 4500: the distance counts only past it
            LevelTests.Hold(Keys.Up);
            try
            {
                MissingCodeTests.WaitFor(() =>
                {
                    float x = 0, distance = 0;
                    LevelTests.OnGameThread(() => { x = game.Player1.Body.Frame_body.Position.X; distance = game.gamevar; });
                    Assert.True(x > 4450 || distance == 0, "distance " + distance + " at x " + x);
                    return distance > 100;
                }, "the jump did not count");
            }
            finally
            {
                LevelTests.Hold();
            }
            // The frame set down on the ground at x 9585 ends the run there
            LevelTests.OnGameThread(() => { game.Player1.Reset(new Vector2(9500, 2190), false); game.Player1.Body.Frame_body.IsStatic = false; });
            MissingCodeTests.WaitFor(() => game.CompletedLevel, "the frame's touch did not end the run");
            Assert.Equal(5085, game.gamevar);
        }

        [Fact]
        public void TheResultsOfARankedSpeedRunShowEvenAnOwnTimeUnderTenMilliseconds()
        {
            // A challenger who retried, then left from the pause menu before riding: 0 ms
            AtMain(1000);
            LevelTests.OnGameThread(() =>
            {
                Multiplayer.Host = false;
                Multiplayer.Session.Result = Result_Type.Compleate;
                Multiplayer.Session.ascore = 45678;
                LevelHandler.CurrentLevel = new LevelInfo() { Mode = RaceType.SpeedRun };
                LevelHandler.CurrentSpeedRun = TimeSpan.Zero;
                Menu.ChangeMenu(Menu.MenuIdentifyer.SessionCompleate);
            });
            System.Threading.Thread.Sleep(500);
            Assert.False(hosted.Host.IsCompleted, "the game stopped: " + hosted.Host.Exception);
            // Its Continue goes back
            Tap(160, 330);
            In(Menu.MenuIdentifyer.Main);
        }

        [Fact]
        public void TheBlogOpensTheWebsite()
        {
            AtMain(1000);
            Tap(160, 330);
            In(Menu.MenuIdentifyer.Career);
            TextWriter console = Console.Out;
            StringWriter printed = new StringWriter();
            Console.SetOut(printed);
            try
            {
                Tap(160, 645);
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Contains("act=android.intent.action.VIEW dat=http://www.zalnetogames.example", printed.ToString());
        }
    }
}
