using System;
using System.IO;
using System.Threading;
using Microsoft.Xna.Framework;
using RenleNex_2_The_Rise_Of_The;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        /// <summary>
        /// The host's Main launches Activity1, whose OnCreate creates Game1 and runs it. The content
        /// loads behind the splash, the menu then runs its frames until "Tap Screen To Start" is up
        /// (after 3 s of them), and the game exits when told to, ending the host's Main.
        /// </summary>
        [Fact]
        public void TheHostRunsActivity1ToTheMenuAndTheGameExits()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory().FullName);
            Exception failure = null;
            Thread host = new Thread(() =>
            {
                try { Android.App.ActivityThread.Main(); }
                catch (Exception e) { failure = e; }
            });
            host.IsBackground = true;
            host.Start();

            // Update sets GloableTimeSpan once the content is loaded, then runs the menu each frame.
            TimeSpan? loaded = null;
            DateTime deadline = DateTime.Now.AddMinutes(2);
            while (host.IsAlive && DateTime.Now < deadline)
            {
                GameTime time = Gloable.parent == null ? null : Gloable.parent.GloableTimeSpan;
                if (time != null && loaded == null)
                    loaded = time.TotalGameTime;
                if (time != null && time.TotalGameTime - loaded > TimeSpan.FromSeconds(4))
                    break;
                Thread.Sleep(50);
            }

            Assert.Null(failure);
            Assert.True(host.IsAlive, "the game stopped before its menu had run 4 s");
            Assert.True(loaded != null && DateTime.Now < deadline, "the content did not load in time");

            Gloable.parent.Exit();
            Assert.True(host.Join(TimeSpan.FromSeconds(30)), "the game did not exit");
            Assert.Null(failure);
        }
    }
}
