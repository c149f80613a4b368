using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Reflection;
using FarseerGames.FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework;
using RenleNex_2_The_Rise_Of_The;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The slips of issue 8, each on the game run from its host as a user starts it, its frames
    /// running on the game thread while a test sets the scene.
    /// </summary>
    public class SlipTests : IClassFixture<HostedGame>
    {
        Game1 game;

        public SlipTests(HostedGame hosted)
        {
            game = hosted.Game;
        }

        static void Wait(Func<bool> done, string what)
        {
            MissingCodeTests.WaitFor(done, what);
        }

        /// <summary>
        /// A test drive of level 1 loaded as the level menu loads it, the bike frozen at its start;
        /// a test drive earns nothing, so the boards, ghosts and profile other tests read stay as they were.
        /// </summary>
        void StartFirstLevel()
        {
            game.isTestDrive = true;
            game.CompletedLevel = false;
            game.GameMode = false;
            game.InGameMenu = false;
            typeof(Menu).GetField("CurrentWorld", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
            typeof(Menu).GetMethod("LoadLevel", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { LevelStatsHandler.Levels[0].path + LevelStats.MapExtention });
            Wait(() => game.GameMode && !Game1.IsLoadingLevel, "the level did not load");
        }

        [Fact]
        public void ScoreRushCountsDownToTheEndAndASpeedRunDoesNot()
        {
            // Score Rush: once the throttle releases the bike, the time runs out and the level
            // ends with half the score
            StartFirstLevel();
            game.Mode = RaceType.ScoreRush;
            LevelHandler.TimeRemaing = 1;
            LevelHandler.CurrentScore = 1000;
            game.Player1.Body.Frame_body.IsStatic = false;
            Wait(() => game.CompletedLevel, "the countdown did not end the level");
            Assert.Equal(0, LevelHandler.TimeRemaing);
            Assert.Equal(500, LevelHandler.CurrentScore);

            // A speed run rides on past the countdown's time
            StartFirstLevel();
            Assert.Equal(RaceType.SpeedRun, game.Mode);
            LevelHandler.TimeRemaing = 0.5f;
            game.Player1.Body.Frame_body.IsStatic = false;
            Wait(() => LevelHandler.CurrentSpeedRun > TimeSpan.FromSeconds(1.5), "the speed run did not run");
            Assert.Equal(0.5f, LevelHandler.TimeRemaing);
            Assert.False(game.CompletedLevel);
        }

        [Fact]
        public void ALinkedTeleporterMovesTheBikeWheelsAndRiderByItsShift()
        {
            StartFirstLevel();
            System.Threading.Thread.Sleep(500);
            VehicleBody bike = game.Player1.Body;
            Body[] bodies = { bike.Frame_body, bike.Wheel1_body, bike.Wheel2_body, bike.Rider._Torso_Body };
            Vector2[] before = bodies.Select(b => b.Position).ToArray();
            Vector2 shift = new Vector2(-700, -1500);

            // One teleporter round the frozen bike, linked to one the shift away
            int first = game.TeleporterPointer;
            Rectangle around = new Rectangle((int)before[0].X - 60, (int)before[0].Y - 60, 120, 120);
            game.GameTeleporters[first + 1] = new TeliporterClass(new Rectangle(around.X + (int)shift.X, around.Y + (int)shift.Y, 120, 120));
            game.GameTeleporters[first] = new TeliporterClass(around) { LinkToTeliporter = first + 1 };
            game.TeleporterPointer = first + 2;
            Wait(() => bike.Frame_body.Position.Y < before[0].Y + shift.Y / 2, "the bike was not teleported");
            for (int i = 0; i < bodies.Length; i++)
                Assert.True(Vector2.Distance(before[i] + shift, bodies[i].Position) < 10, "body " + i + " at " + bodies[i].Position + " from " + before[i]);
        }

        /// <summary>The main menu, which stores the profile a frame after SaveSoon asks.</summary>
        void InMainMenu()
        {
            game.GameMode = false;
            Menu.OverrideMenu(Menu.MenuIdentifyer.Main);
            game.Player1.Stats.Name = "tester";
        }

        /// <summary>
        /// Waits for any asked save, then removes the profile: the store is the whole test
        /// process's, and a later game would load it.
        /// </summary>
        internal static void ForgetProfile()
        {
            Wait(() => !Menu.SaveSoon && !ProfileData.isbussy, "the profile was not saved");
            foreach (string file in new[] { "profile.sav", "profile.bak" })
                if (IsolatedStorageFile.GetUserStoreForApplication().FileExists(file))
                    IsolatedStorageFile.GetUserStoreForApplication().DeleteFile(file);
        }

        [Fact]
        public void EveryDeferredSaveIsWrittenAndThenCleared()
        {
            InMainMenu();
            foreach (int credits in new[] { 424242, 434343 })
            {
                game.Player1.Stats.Credits = credits;
                Menu.SaveSoon = true;
                Wait(() => !Menu.SaveSoon, "the save of " + credits + " was not done");
                using (StreamReader saved = new StreamReader(IsolatedStorageFile.GetUserStoreForApplication().OpenFile("profile.sav", FileMode.Open, FileAccess.Read)))
                    Assert.Contains(credits.ToString(), saved.ReadToEnd());
            }
            ForgetProfile();
        }

        [Fact]
        public void RatingPaysOnlyWhenTheGameIsBackAfterTimeToRate()
        {
            MethodInfo onActivated = typeof(Game).GetMethod("OnActivated", BindingFlags.NonPublic | BindingFlags.Instance);
            InMainMenu();
            game.Player1.Stats.Rated = false;
            int credits = game.Player1.Stats.Credits;

            // A tap on Rate Me opens the store page; back at once, nothing is paid
            ShopHandler.Current_Shop = 3;
            typeof(ShopHandler).GetField("CurrentItem", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, ShopHandler.ratepos);
            ShopHandler.UnlockItem();
            Assert.Equal(ShopHandler.TastType.Rate, ShopHandler.CurrentTask);
            onActivated.Invoke(game, new object[] { game, EventArgs.Empty });
            Assert.Equal(credits, game.Player1.Stats.Credits);
            Assert.False(game.Player1.Stats.Rated);

            // Back over 400 s after the page opened, the reward is paid once
            ShopHandler.UnlockItem();
            ShopHandler.TaskTimer -= 401;
            onActivated.Invoke(game, new object[] { game, EventArgs.Empty });
            Assert.Equal(credits + 15000, game.Player1.Stats.Credits);
            Assert.True(game.Player1.Stats.Rated);

            // With the paid packs listed first, a tap on Share shares, and Promo Code stays listed
            ShopHandler.CheckForPurchases();
            ShopHandler.SelectShop(3);
            game.Player1.Stats.LastShareDay = 0;
            int share = Enumerable.Range(0, 11).First(i => ShopHandler.ShopItems[i, 3].Name == "Share With Friends");
            typeof(ShopHandler).GetField("CurrentItem", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, share);
            ShopHandler.UnlockItem();
            Assert.Equal(credits + 17000, game.Player1.Stats.Credits);
            Assert.Equal("Promo Code", ShopHandler.ShopItems[ShopHandler.ratepos + 1, 3].Name);
            ShopHandler.Products.Clear();
            Array.Clear(ShopHandler.ShopItems);
            LevelTests.OnGameThread(ShopHandler.Initalize);
            ForgetProfile();
        }
    }
}
