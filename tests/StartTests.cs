using System;
using System.IO;
using System.Threading.Tasks;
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
        public async Task TheHostRunsActivity1ToTheMenuAndTheGameExits()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory().FullName);
            Gloable.SetParent(null);
            Task host = Task.Run(() => TheGame.Run(Android.App.ActivityThread.Main));

            // Update sets GloableTimeSpan once the content is loaded, then runs the menu each frame.
            TimeSpan? loaded = null;
            DateTime deadline = DateTime.Now.AddMinutes(2);
            while (!host.IsCompleted && DateTime.Now < deadline)
            {
                GameTime time = Gloable.parent == null ? null : Gloable.parent.GloableTimeSpan;
                if (time != null && loaded == null)
                    loaded = time.TotalGameTime;
                if (time != null && time.TotalGameTime - loaded > TimeSpan.FromSeconds(4))
                    break;
                await Task.Delay(50);
            }

            Assert.False(host.IsCompleted, "the game stopped before its menu had run 4 s: " + host.Exception);
            Assert.True(loaded != null && DateTime.Now < deadline, "the content did not load in time");

            Gloable.parent.Exit();
            Assert.True(await Task.WhenAny(host, Task.Delay(TimeSpan.FromSeconds(30))) == host, "the game did not exit");
            await host;
        }
    }
}
