using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Threading;
using Microsoft.Xna.Framework;
using RenleNex_2_The_Rise_Of_The;

namespace Tests
{
    /// <summary>
    /// MonoGame takes the first thread that makes a window or device as its UI thread, so every
    /// test that touches the game runs its body here, one at a time, on that one thread.
    /// </summary>
    public static class TheGame
    {
        static readonly BlockingCollection<Action> Work = new BlockingCollection<Action>();
        /// <summary>
        /// Every game made stays reachable: a game, its window or its device collected and
        /// finalized on the finalizer thread breaks the display.
        /// </summary>
        static readonly List<Game1> Made = new List<Game1>();

        static TheGame()
        {
            new Thread(() => { foreach (Action a in Work.GetConsumingEnumerable()) a(); }) { IsBackground = true }.Start();
        }

        public static void Run(Action body)
        {
            ExceptionDispatchInfo failure = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                Work.Add(() =>
                {
                    try { body(); }
                    catch (Exception e) { failure = ExceptionDispatchInfo.Capture(e); }
                    if (Gloable.parent != null) Made.Add(Gloable.parent);
                    done.Set();
                });
                done.Wait();
            }
            failure?.Throw();
        }

        /// <summary>
        /// A Game1 with its graphics device, as Run would make it before Initialize.
        /// </summary>
        public static Game1 New()
        {
            Game1 game = new Game1();
            Made.Add(game);
            ((IGraphicsDeviceManager)game.Services.GetService(typeof(IGraphicsDeviceManager))).CreateDevice();
            return game;
        }
    }
}
