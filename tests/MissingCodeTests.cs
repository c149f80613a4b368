using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using RenleNex_2_The_Rise_Of_The;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The game run from the Android host as a user starts it, on the tests' game thread, shared by
    /// the tests of a class. Needs a display and OpenAL (xvfb-run -a, ALSOFT_DRIVERS=null).
    /// </summary>
    public class HostedGame : IDisposable
    {
        public Game1 Game;
        /// <summary>
        /// Completes only if the game stops.
        /// </summary>
        public Task Host;

        public HostedGame()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory().FullName);
            // Nobody answers its boxes
            Console.SetIn(new StringReader(""));
            // The game registers its menus, menu bikes and worlds once per process, and starts on
            // the splash; another test's game left them, and may have left a name prompt marked as
            // asked when its answer came at once
            Menu.Menus.Clear();
            ((System.Collections.IList)typeof(Menu).GetField("bikes", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
            Menu.OverrideMenu(Menu.MenuIdentifyer.Splash);
            typeof(Menu).GetField("waitforname", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
            LevelStatsHandler.Worlds.Clear();
            typeof(LevelStatsHandler).GetField("HaveCaterlogWorlds", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
            Gloable.SetParent(null);
            Host = Task.Run(() => TheGame.Run(Android.App.ActivityThread.Main));
            MissingCodeTests.WaitFor(() => Host.IsCompleted || (Gloable.parent != null && Gloable.parent.GloableTimeSpan != null), "the content did not load");
            Assert.False(Host.IsCompleted, "the game stopped: " + Host.Exception);
            Game = Gloable.parent;
        }

        public void Dispose()
        {
            Game.Exit();
            Host.Wait(TimeSpan.FromSeconds(30));
            Menu.Menus.Clear();
        }
    }

    public class MissingCodeTests : IClassFixture<HostedGame>
    {
        HostedGame hosted;
        Game1 game;

        public MissingCodeTests(HostedGame hosted)
        {
            this.hosted = hosted;
            game = hosted.Game;
        }

        public static void WaitFor(Func<bool> done, string what)
        {
            DateTime deadline = DateTime.Now.AddMinutes(1);
            while (!done() && DateTime.Now < deadline)
                Thread.Sleep(20);
            Assert.True(done(), what);
        }

        static object GetField(Type type, string field)
        {
            return type.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }

        static void SetMenu(string field, object value)
        {
            typeof(Menu).GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);
        }

        /// <summary>
        /// Leaves any level-complete screen (its Continue) and starts level 1 of stage 1 of world 1 (a
        /// second tap on its spot), with the bike standing at its start.
        /// </summary>
        void StartFirstLevel()
        {
            game.CompletedLevel = false;
            game.GameMode = false;
            SetMenu("CurrentWorld", 0);
            SetMenu("CurrentStage", 0);
            SetMenu("CurrentLevel", 0);
            typeof(Menu).GetMethod("LoadLevel", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { LevelStatsHandler.Levels[0].path + LevelStats.MapExtention });
            WaitFor(() => game.GameMode && !Game1.IsLoadingLevel, "the level did not load");
        }

        /// <summary>
        /// Reaches the finish after the given time with the given coins: the level's type-8 trigger
        /// ends it at its region, with the bike standing still.
        /// </summary>
        void Finish(float seconds, int credits)
        {
            StartFirstLevel();
            LevelHandler.CurrentSpeedRun = TimeSpan.FromSeconds(seconds);
            game.Player1.CreditsThisRun = credits;
            Trigger.CompleateLevel(Array.FindIndex(game.GameRegions, r => r != null && r.Triggers.Any(t => t.Type == Trigger.EventTypes.segmentEndSwitch)));
            Assert.True(game.CompletedLevel);
            // The complete screen fetches the level's board as it runs
            WaitFor(() => (int)GetField(typeof(LeaderBoards), "RequestedBoard") == -1, "the board was not fetched");
            Assert.Equal(0, (int)GetField(typeof(LeaderBoards), "ShownBoard"));
        }

        [Fact]
        public void FinishingASpeedRunEarnsItsMedalCreditsNextLevelAndBoardPlace()
        {
            Multiplayer.Active = false;
            game.Player1.Stats.Name = "tester";
            LevelStats level = LevelStatsHandler.Levels[0];
            Stage stage = LevelStatsHandler.Worlds[0].Stages[0];
            Assert.Equal(RaceType.SpeedRun, level.Mode);
            Assert.Equal(0, stage.NumberOfLevelsUnlocked);
            int credits = game.Player1.Stats.Credits;
            Menu.SaveSoon = false;

            // Slower than every medal time (Bronze first): no medal, but the coins are banked and
            // level 2 opens
            Finish(level.MedalsTimes[0] + 1, 75);
            Assert.Equal(new[] { false, false, false, false }, level.Medals);
            Assert.Equal(credits + 75, game.Player1.Stats.Credits);
            Assert.Equal(1, stage.NumberOfLevelsUnlocked);
            Assert.True(Menu.SaveSoon);

            // Between the Gold and Platinum times: gold with silver and bronze, and the faster run
            // heads the board
            float gold = (level.MedalsTimes[2] + level.MedalsTimes[3]) / 2;
            Finish(gold, 120);
            Assert.Equal(new[] { true, true, true, false }, level.Medals);
            Assert.Equal(credits + 75 + 120, game.Player1.Stats.Credits);
            Assert.Equal(1, stage.NumberOfLevelsUnlocked);
            List<LeaderBoardScore> rows = (List<LeaderBoardScore>)GetField(typeof(LeaderBoards), "Rows");
            Assert.Equal(new[] { gold * 1000, (level.MedalsTimes[0] + 1) * 1000 }, rows.Select(r => r.Score));
            Assert.All(rows, r => Assert.Equal("tester", r.Name));

            // 50 + 350 exp pass level 1's 250: the level-up screen shows over the screen, and both
            // run and draw on
            Assert.Equal(2, game.Player1.Stats.lvl);
            Assert.True((bool)GetField(typeof(Menu), "ShowLevelUpScreen"));
            Thread.Sleep(500);
            Assert.False(hosted.Host.IsCompleted, "the game stopped: " + hosted.Host.Exception);

            // Its Continue pays the 200 credits the box shows once it has closed
            credits = game.Player1.Stats.Credits;
            TheGame.Tap(500, 560);
            WaitFor(() => !(bool)GetField(typeof(Menu), "ShowLevelUpScreen"), "the level-up box did not close");
            Assert.Equal(credits + 200, game.Player1.Stats.Credits);

            // Finished in a 20 ms frame moving left at 300, 30 past the region's right edge: 20 ms
            // times 30 / 300 is taken off
            StartFirstLevel();
            int end = Array.FindIndex(game.GameRegions, r => r != null && r.Triggers.Any(t => t.Type == Trigger.EventTypes.segmentEndSwitch));
            LevelTests.OnGameThread(() =>
            {
                Rectangle region = game.GameRegions[end].Rect;
                game.Player1.Body.Frame_body.Position = new Vector2(region.Right - 30, region.Center.Y);
                game.Player1.Body.Frame_body.LinearVelocity = new Vector2(-300, 0);
                game.GloableTimeSpan = new GameTime(game.GloableTimeSpan.TotalGameTime, TimeSpan.FromMilliseconds(20));
                LevelHandler.CurrentSpeedRun = TimeSpan.FromSeconds(10);
                Trigger.CompleateLevel(end);
            });
            Assert.InRange(LevelHandler.CurrentSpeedRun.TotalMilliseconds, 9997.9, 9998.1);
        }

        /// <summary>
        /// Picks a plate of the pause menu, as a tap on it does; a paid-retry box is answered on the
        /// console with answer: 1 is No, 2 is Yes.
        /// </summary>
        static void Pick(Menu.InGameMenuIdentifyer plate, string answer)
        {
            Console.SetIn(new StringReader(answer + "\n"));
            SetMenu("InGameOptSelected", plate);
        }

        [Fact]
        public void PaidRetryBoxSpendsAndRestartsOnYesOnlyAndLeavesThePauseMenuUsable()
        {
            // A ranked match with no free attempt left
            Multiplayer.Active = false;
            StartFirstLevel();
            Multiplayer.Session = new Network_Session(true);
            Multiplayer.Session.AttemptsRemaing = 0;
            Multiplayer.Active = true;
            Menu.RetryCost = 10;
            int credits = game.Player1.Stats.Credits;
            LevelHandler.CurrentSpeedRun = TimeSpan.FromSeconds(5);

            // Paused (as Back does in a level): No changes nothing and the menu stays up
            game.InGameMenu = true;
            Pick(Menu.InGameMenuIdentifyer.Retry, "1");
            WaitFor(() => (Menu.InGameMenuIdentifyer)GetField(typeof(Menu), "InGameOptSelected") == Menu.InGameMenuIdentifyer.None && (int)GetField(typeof(Menu), "WaitingOnIAsyncResultForIGM") == 0, "No was not taken");
            Thread.Sleep(200);
            Assert.True(game.InGameMenu);
            Assert.Equal(credits, game.Player1.Stats.Credits);
            Assert.Equal(10, Menu.RetryCost);
            Assert.Equal(TimeSpan.FromSeconds(5), LevelHandler.CurrentSpeedRun);

            // The menu takes the next pick, made while another box is up, and asks once that box
            // is gone: Yes pays, raises the next cost and restarts the run once the menu has faded
            AnonymousPipeServerStream typed = new AnonymousPipeServerStream(PipeDirection.Out);
            Console.SetIn(new StreamReader(new AnonymousPipeClientStream(PipeDirection.In, typed.ClientSafePipeHandle)));
            Guide.BeginShowMessageBox("", "", new[] { "Ok" }, 0, MessageBoxIcon.None, null, null);
            SetMenu("InGameOptSelected", Menu.InGameMenuIdentifyer.Retry);
            TheGame.Frames(3);
            using (StreamWriter answers = new StreamWriter(typed))
                answers.Write("1\n2\n");
            WaitFor(() => !game.InGameMenu && (Menu.InGameMenuIdentifyer)GetField(typeof(Menu), "InGameOptSelected") == Menu.InGameMenuIdentifyer.None, "Yes did not close the menu");
            Assert.Equal(TimeSpan.Zero, LevelHandler.CurrentSpeedRun);
            Assert.Equal(credits - 10, game.Player1.Stats.Credits);
            Assert.Equal(100, Menu.RetryCost);

            // Paused again, once the menu is shown it still resumes, with the engine running again
            game.InGameMenu = true;
            WaitFor(() => (float)GetField(typeof(Menu), "animator") > 1, "the pause menu did not show");
            Pick(Menu.InGameMenuIdentifyer.Resume, "");
            WaitFor(() => !game.InGameMenu, "the pause menu did not resume");
            Assert.Equal(SoundState.Playing, Audio.engineclass.enginesound.State);
            Multiplayer.Active = false;
            Assert.False(hosted.Host.IsCompleted, "the game stopped: " + hosted.Host.Exception);
        }
    }
}
