// Replacement for XNA's Microsoft.Xna.Framework.GamerServices Guide, written from the game's calls: boxes are shown and answered on the console.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>The icon of a message box; printed after its title.</summary>
    public enum MessageBoxIcon { None, Error, Warning, Alert }

    /// <summary>
    /// Message boxes and keyboard input on the console. Each is printed and answered from standard
    /// input on a background thread, one at a time; a request made while one waits is queued. The
    /// callback runs on that thread once IsVisible is false, so it may open the next box.
    /// </summary>
    public static class Guide
    {
        /// <summary>One queued box; also the IAsyncResult its callback receives.</summary>
        private sealed class Request : IAsyncResult
        {
            public string Title, Text;
            public string[] Buttons; // null for keyboard input
            public MessageBoxIcon Icon;
            public AsyncCallback Callback;
            public int? Choice;
            public string Typed;
            public readonly ManualResetEvent Done = new ManualResetEvent(false);
            public object AsyncState { get; set; }
            public WaitHandle AsyncWaitHandle { get { return Done; } }
            public bool CompletedSynchronously { get { return false; } }
            public bool IsCompleted { get { return Done.WaitOne(0); } }
        }

        private static readonly object sync = new object();
        private static readonly Queue<Request> waiting = new Queue<Request>();
        private static bool visible, reading;

        /// <summary>True while a box waits for its answer; false while its callback runs.</summary>
        public static bool IsVisible { get { lock (sync) return visible; } }

        public static IAsyncResult BeginShowMessageBox(string title, string text, IEnumerable<string> buttons, int focusButton, MessageBoxIcon icon, AsyncCallback callback, object state)
        {
            return Show(new Request { Title = title, Text = text, Buttons = new List<string>(buttons).ToArray(), Icon = icon, Callback = callback, AsyncState = state });
        }

        /// <summary>Waits for the answer: the index of the chosen button, or null when dismissed.</summary>
        public static int? EndShowMessageBox(IAsyncResult result)
        {
            Request request = (Request)result;
            request.Done.WaitOne();
            return request.Choice;
        }

        public static IAsyncResult BeginShowKeyboardInput(PlayerIndex player, string title, string description, string defaultText, AsyncCallback callback, object state)
        {
            return Show(new Request { Title = title, Text = description, Callback = callback, AsyncState = state });
        }

        /// <summary>Waits for the answer: the typed line, or null when cancelled.</summary>
        public static string EndShowKeyboardInput(IAsyncResult result)
        {
            Request request = (Request)result;
            request.Done.WaitOne();
            return request.Typed;
        }

        public static void ShowMarketplace(PlayerIndex player)
        {
            Console.WriteLine("[Guide] This would open the game's page in the store.");
        }

        private static IAsyncResult Show(Request request)
        {
            lock (sync)
            {
                waiting.Enqueue(request);
                visible = true;
                if (!reading)
                {
                    reading = true;
                    new Thread(AnswerAll) { IsBackground = true, Name = "Guide" }.Start();
                }
            }
            return request;
        }

        /// <summary>Asks the queued boxes in turn and runs their callbacks; ends when the queue is empty.</summary>
        private static void AnswerAll()
        {
            while (true)
            {
                Request request;
                lock (sync)
                {
                    if (waiting.Count == 0)
                    {
                        reading = visible = false;
                        return;
                    }
                    request = waiting.Dequeue();
                    visible = true;
                }
                Ask(request);
                lock (sync) visible = false;
                request.Done.Set();
                if (request.Callback != null)
                    request.Callback(request);
            }
        }

        /// <summary>Prints the box and reads its answer; end of input or an empty line dismisses it.</summary>
        private static void Ask(Request request)
        {
            Console.WriteLine();
            Console.WriteLine("== " + request.Title + (request.Icon == MessageBoxIcon.None ? "" : " (" + request.Icon + ")") + " ==");
            Console.WriteLine(request.Text);
            if (request.Buttons == null)
            {
                Console.Write("Type it and press Enter (empty to cancel): ");
                string typed = Console.In.ReadLine();
                request.Typed = typed == "" ? null : typed;
                return;
            }
            for (int i = 0; i < request.Buttons.Length; i++)
                Console.WriteLine("  " + (i + 1) + ") " + request.Buttons[i]);
            while (true)
            {
                Console.Write("Choose 1-" + request.Buttons.Length + " (empty to go back): ");
                string line = Console.In.ReadLine();
                if (string.IsNullOrWhiteSpace(line))
                    return;
                int number;
                if (int.TryParse(line.Trim(), out number) && number >= 1 && number <= request.Buttons.Length)
                {
                    request.Choice = number - 1;
                    return;
                }
            }
        }
    }
}
