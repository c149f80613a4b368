using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.IO;
using System.Reflection;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input.Touch;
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

        /// <summary>The gestures the touch panel hands GameMouse, oldest first.</summary>
        static Queue<GestureSample> Gestures
        {
            get
            {
                GameWindow window = (GameWindow)typeof(TouchPanel).GetField("PrimaryWindow", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                object state = typeof(GameWindow).GetField("TouchPanelState", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(window);
                return (Queue<GestureSample>)typeof(TouchPanelState).GetField("GestureList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(state);
            }
        }

        /// <summary>Waits until the running game has run the given number of frames.</summary>
        public static void Frames(int count)
        {
            TimeSpan start = Gloable.parent.GloableTimeSpan.TotalGameTime;
            MissingCodeTests.WaitFor(() => Gloable.parent.GloableTimeSpan.TotalGameTime.TotalSeconds >= start.TotalSeconds + count / 60.0, "the game ran no frames");
        }

        /// <summary>
        /// A tap (or the given gesture) at (x, y) on the 1280x720 screen, as the touch panel hands it
        /// to GameMouse; returns once a frame has read it and the next has run.
        /// </summary>
        public static void Tap(int x, int y, GestureType type = GestureType.Tap)
        {
            Queue<GestureSample> gestures = Gestures;
            LevelTests.OnGameThread(() => gestures.Enqueue(new GestureSample(type, TimeSpan.Zero, new Vector2(x, y), Vector2.Zero, Vector2.Zero, Vector2.Zero)));
            MissingCodeTests.WaitFor(() => gestures.Count == 0, "the tap was not read");
            Frames(2);
        }

        /// <summary>
        /// A player at the console: each line comes a moment after it is asked for, as typed.
        /// An answer given at once would run a box's callback before the game has marked the box
        /// as asked.
        /// </summary>
        class Typed : StringReader
        {
            public Typed(string lines) : base(lines) { }

            public override string ReadLine()
            {
                Thread.Sleep(100);
                return base.ReadLine();
            }
        }

        /// <summary>
        /// Answers the console boxes asked from now on with the given lines, in turn; a box asked
        /// after the last line is dismissed.
        /// </summary>
        public static void Answer(params string[] lines)
        {
            Console.SetIn(new Typed(string.Join("\n", lines) + "\n"));
        }

        /// <summary>
        /// Waits until the boxes asked so far, and the boxes their answers ask, are answered and
        /// their callbacks have run: boxes are answered in turn.
        /// </summary>
        public static void Answered()
        {
            for (int i = 0; i < 2; i++)
                Guide.EndShowMessageBox(Guide.BeginShowMessageBox("", "", new[] { "Ok" }, 0, MessageBoxIcon.None, null, null));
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
