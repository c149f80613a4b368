/*
 * Runs the online race mode against a remote HTTP server: it builds GET query strings for finding,
 * creating, resulting and checking matches, sends them asynchronously, and parses the plain-text
 * replies into the shared Session and Results objects. A find reply either holds an opponent
 * record, which makes this player the challenger, or holds none, which makes this player the host
 * who picks a random level. When a level is finished, the completion screen handles free retries,
 * paid retries and submission, which sends a create or a result request depending on Host. A
 * separate request downloads and parses the leaderboard and works out the player's own row or an
 * estimated rank. All state is static. Each sender returns early unless ServerReadyStatus is ready
 * and then marks it busy, and the callbacks clear it again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
namespace RenleNex_2_The_Rise_Of_The
{
    public class Multiplayer
    {
        /// <summary>
        /// The match endpoint bases end in '?' so SendRequest can append its first parameter
        /// directly. The leaderboard base has none, so RefreshLeaderboard adds "?t=" itself.
        /// </summary>
        static string FindPath = "http://www.game-server.example/database/multiplayer/findmatch3.php?";
        static string CheckPath = "http://www.game-server.example/database/multiplayer/checkresults.php?";
        static string ResultsPath = "http://www.game-server.example/database/multiplayer/results.php?";
        static string CreatePath = "http://www.game-server.example/database/multiplayer/creatematch.php?";
        static string GetLeaderBoard = "http://www.game-server.example/database/multiplayer/multiplayerboard.php";
        static string AddToLeaderBoard = "http://www.game-server.example/database/multiplayer/multiplayeradd.php?";

        /// <summary>
        /// Holds the win, draw and loss counts and the credit and exp totals added by
        /// CalculateResults. A Check reply replaces it with a fresh instance before replaying
        /// results, so the totals cover only that reply.
        /// </summary>
        public static Multiplayer_Results Results;
        /// <summary>
        /// The current match record shared by the request builders, the reply parser and the
        /// completion screen: opponent key, name and rank, level indices, opponent score (ascore),
        /// own best, match id and remaining attempts.
        /// </summary>
        public static Network_Session Session;
        /// <summary>
        /// Both callbacks end the response through this field rather than through the request they
        /// started, so it must still hold the request whose callback is running.
        /// </summary>
        public static HttpWebRequest WebRequest;
        /// <summary>
        /// Remembered so GetRequestResults knows how to parse the reply, and so CalculateResults
        /// can tell whether it is replaying a Check.
        /// </summary>
        public static Request_Type R_Type;

        /// <summary>
        /// Set by a Find reply. It stays true when the reply names no opponent, and this player
        /// then sets the score for a created match. A challenger has it false.
        /// </summary>
        public static bool Host = false;
        public static bool Active = false;
        public static bool ShowIntro = false;
        private static bool NewPersonalBest;
        private static float animator;
        /// <summary>
        /// Holds a Result_Type value cast to a byte. It is decided in SendRequest and sent as the
        /// "r" parameter.
        /// </summary>
        public static byte Race_Result = 0;
        /// <summary>
        /// Combined with the current second to make successive query strings differ. For example,
        /// SessionId 12 at second 7 appends "&amp;s=127".
        /// </summary>
        public static int SessionId = 0;
        public static bool HaveConnection = true;
        /// <summary>
        /// The last exp and credit changes computed by CalculateResults. They can be negative after
        /// a loss.
        /// </summary>
        public static int GainiedExp = 0;
        public static int GainedCredits = 0;

        static Random rd = new Random();
        /// <summary>
        /// Makes UpdateCompleateLevel run OnCompleateLevel once per completion. Every retry or
        /// submit sets it back to true, so the next completion records again.
        /// </summary>
        static bool FirstCheck = true;

        /// <summary>
        /// Builds the query for the given type and starts it asynchronously with GetRequestResults
        /// as the callback. A Result request also applies the outcome locally before sending.
        /// </summary>
        public static void SendRequest(Request_Type type)
        {
            // While another request is in flight the call is dropped without any notice to the
            // caller.
            if (!ServerReadyStatus.IsReady)
                return;
            ServerReadyStatus.Activate();
            R_Type = type;
            string send = "";
            switch (R_Type)
            {
                case Request_Type.Find:
                    send = FindPath;
                    // A Find request sends the player's key, rank and record. CheatCatch is raised
                    // here and cleared again when a level is submitted.
                    send += "pkey=" + Gloable.parent.Player1.Stats.PrimaryKey;
                    send += "&rank=" + Gloable.parent.Player1.Stats.Rank;
                    send += "&win=" + Gloable.parent.Player1.Stats.Win;
                    send += "&draw=" + Gloable.parent.Player1.Stats.Draw;
                    send += "&lost=" + Gloable.parent.Player1.Stats.Lost;
                    Gloable.parent.Player1.Stats.CheatCatch = true;
                    break;
                case Request_Type.Create:
                    send = CreatePath;
                    // A Create request posts the host's best for the chosen level. Outstanding
                    // counts created matches whose results are still to be collected, and a Check
                    // reply decrements it once per reported result.
                    send += "pkey=" + Gloable.parent.Player1.Stats.PrimaryKey;
                    send += "&rank=" + Gloable.parent.Player1.Stats.Rank;
                    send += "&lvlid=" + Session.lvlid.ToString();
                    send += "&score=" + Session.best;
                    Gloable.parent.Player1.Stats.Outstanding++;
                    Menu.SaveSoon = true;
                    break;
                case Request_Type.Result:
                    send = ResultsPath;
                    send += "ui=" + Session.matchid;
                    // In ScoreRush a higher score wins. Otherwise the time in milliseconds is
                    // compared and a lower time wins. Example: ascore 45000 against a run of 43210
                    // ms is neither lower nor equal, so the result is Win.
                    if(LevelHandler.CurrentLevel.Mode == RaceType.ScoreRush)
                    {
                        if (Session.ascore > LevelHandler.CurrentScore)
                            Race_Result = (byte)Result_Type.Lost;
                        else if (Session.ascore == LevelHandler.CurrentScore)
                            Race_Result = (byte)Result_Type.Draw;
                        else
                            Race_Result = (byte)Result_Type.Win;
                    }
                    else
                    {
                        if (Session.ascore < (int)LevelHandler.CurrentSpeedRun.TotalMilliseconds)
                            Race_Result = (byte)Result_Type.Lost;
                        else if (Session.ascore == (int)LevelHandler.CurrentSpeedRun.TotalMilliseconds)
                            Race_Result = (byte)Result_Type.Draw;
                        else
                            Race_Result = (byte)Result_Type.Win;
                    }
                    // The outcome is applied to the player's stats here, before the server
                    // replies, so it has already been counted if the request fails.
                    CalculateResults(Race_Result);
                    Menu.SaveSoon = true;
                    send += "&r=" + Race_Result.ToString();
                    break;
                case Request_Type.Check:
                    send = CheckPath;
                    send += "pkey=" + Gloable.parent.Player1.Stats.PrimaryKey;
                    break;
            }
            // Appended for every request type. The counter then advances so the next request
            // differs even within the same second.
            send += "&s=" + SessionId.ToString() + System.DateTime.Now.Second.ToString();
            SessionId++;
            WebRequest = HttpWebRequest.Create(send) as HttpWebRequest;
            WebRequest.Method = "GET";
            if (WebRequest.Headers == null)
                WebRequest.Headers = new WebHeaderCollection();
            // The state object is null, so the callback reads the request from WebRequest and the
            // type from R_Type.
            WebRequest.BeginGetResponse(new AsyncCallback(GetRequestResults), null);
        }

        /// <summary>
        /// Applies one match outcome to the player: 1 is a win, 0 is a draw, anything else a loss.
        /// The scale (27 - rank) / 26 gives 1 for rank 1 and 0 for rank 27. Example against rank 14
        /// (scale 0.5): a win gives 2300 exp and 325 credits, and a draw gives 1000 exp and 175
        /// credits. A loss gives -250 exp and -51 credits, since 13 * 13 * 0.3 = 50.7 rounds to 51.
        /// </summary>
        public static void CalculateResults(int r)
        {
            // When a Check reply is replayed, Session.rank is overwritten with the player's own
            // rank, so each replayed result is scaled by that rank.
            if (R_Type == Request_Type.Check)
                Session.rank = Gloable.parent.Player1.Stats.Rank;
            if (r == 1)
            {
                GainiedExp = Convert.ToInt32((((27f - Session.rank) / 26f) * 4000f) + 300);
                GainedCredits = Convert.ToInt32((((27f - Session.rank) / 26f) * 550) + 50);
                Gloable.parent.Player1.Stats.Win += 1;
                Results.Win += 1;
            }
            else if (r == 0)
            {
                Gloable.parent.Player1.Stats.Draw += 1;
                GainiedExp = Convert.ToInt32((((27f - Session.rank) / 26f) * 2000f));
                GainedCredits = Convert.ToInt32((((27f - Session.rank) / 26f) * 250f) + 50);
                Results.Drawn += 1;
            }
            else
            {
                Gloable.parent.Player1.Stats.Lost += 1;
                GainiedExp = Convert.ToInt32(((27 - Session.rank) / 26f) * -500);
                GainedCredits = -Convert.ToInt32(((27 - Session.rank) * (27 - Session.rank)) * 0.3f);
                Results.Lost += 1;
            }
            // While DoubleExp charges remain, a positive gain is doubled and a zero or negative
            // gain is halved, for example -250 becomes -125. One charge is used per applied result
            // either way.
            if (Gloable.parent.Player1.Stats.DoubleExp > 0)
            {
                if (GainiedExp > 0)
                    GainiedExp = GainiedExp * 2;
                else
                    GainiedExp = Convert.ToInt32(GainiedExp * 0.5f);
                Gloable.parent.Player1.Stats.DoubleExp--;
            }
            Results.CreditsGained += GainedCredits;
            Results.ExpGain += GainiedExp;
            // The same gain goes to both exp and ranking points before each is rechecked.
            Gloable.parent.Player1.Stats.Exp += GainiedExp;
            Gloable.parent.Player1.Stats._RankingPoints += GainiedExp;
            Gloable.parent.Player1.Stats.CheckRankingExp();
            // The level is read before and after CheckExp. If it rose, a bonus of the new level
            // times 100 is paid once, for example 1000 credits for reaching level 10.
            int temp = Gloable.parent.Player1.Stats.lvl;
            Gloable.parent.Player1.Stats.CheckExp();
            if (temp < Gloable.parent.Player1.Stats.lvl)
                Gloable.parent.Player1.Stats.Credits += Gloable.parent.Player1.Stats.lvl * 100;
            Gloable.parent.Player1.Stats.Credits += GainedCredits;
            Menu.SaveSoon = true;
        }

        /// <summary>
        /// Async callback for SendRequest. It reads the whole body, then parses it according to
        /// R_Type. Any exception clears the search state and connection flag.
        /// </summary>
        public static void GetRequestResults(IAsyncResult r)
        {
            try
            {
                HttpWebResponse resp = WebRequest.EndGetResponse(r) as HttpWebResponse;
                // The connection flag is cleared and then set once a response is in hand. A
                // failing EndGetResponse goes to the catch, which leaves it false.
                HaveConnection = false;
                if (r != null)
                {
                    HaveConnection = true;
                    Stream newStream = resp.GetResponseStream();
                    Encoding encode = System.Text.Encoding.GetEncoding("utf-8");

                    StreamReader readStream = new StreamReader(newStream, encode);

                    char[] read = new char[256];

                    // Reads the body in 256-character chunks until Read returns 0 and joins them
                    // into str.
                    int count = readStream.Read(read, 0, 256);
                    string str = "";
                    while (count > 0)
                    {

                        string temp = new String(read, 0, count);
                        str += temp;
                        count = readStream.Read(read, 0, 256);

                    }
                    switch (R_Type)
                    {
                        case Request_Type.Find:
                            // If the search was cancelled while the request was pending, the reply
                            // is thrown away, the menu goes back to Multiplayer and the busy flag
                            // is released here.
                            if (!Session.Searching)
                            {
                                Menu.OverrideMenu(Menu.MenuIdentifyer.Multiplayer);
                                Menu.FindMatch = false;
                                ServerReadyStatus.Deactivate();
                                return;
                            }
                            Host = true;
                            // The reply wraps each field in a pair of marker characters: ^key^,
                            // %score%, @level id@, #match id#, ~rank~. Each inner loop looks up to
                            // 49 characters ahead for the closing marker. Until a key is found,
                            // Host stays true and the continue skips every other marker, so a
                            // reply without a key leaves this player hosting.
                            for (int i = 0; i < str.Length; i++)
                            {

                                if (str[i] == '^')
                                {
                                    for (int n = i + 1; n < i + 50; n++)
                                    {
                                        if (str[n] == '^')
                                        {
                                            // The displayed name is the key without its last six
                                            // characters when it is longer than six. For example
                                            // "Racer42123456" gives "Racer42".
                                            Session.pkey = str.Substring(i + 1, n - i - 1);
                                            if (Session.pkey.Length > 6)
                                                Session.name = Session.pkey.Substring(0, Session.pkey.Length - 6);
                                            else
                                                Session.name = Session.pkey;
                                            // Moves i to the character after the closing marker,
                                            // so the checks below can read a field that follows
                                            // immediately. For example, in "^abc1234^%500%" i
                                            // moves from 0 to 9, which is where the '%' check
                                            // starts.
                                            i = i + 1 + (n - i - 1) + 1;
                                            Host = false;
                                            Active = true;
                                            break;
                                        }
                                    }
                                }
                                else if (Host)
                                    continue;
                                if (str[i] == '%')
                                {
                                    for (int n = i + 1; n < i + 50; n++)
                                    {
                                        if (str[n] == '%')
                                        {
                                            Session.ascore = Convert.ToInt32(str.Substring(i + 1, n - i - 1).ToLower());
                                            i = i + 1 + (n - i - 1) + 1;
                                            break;
                                        }
                                    }
                                }
                                if (str[i] == '@')
                                {
                                    for (int n = i + 1; n < i + 50; n++)
                                    {
                                        if (str[n] == '@')
                                        {
                                            // The digits of the level id encode world, stage and
                                            // level from left to right, matching how a host builds
                                            // lvlid. For example "213" gives world 2, stage 1 and
                                            // level 3. With fewer than three digits, the missing
                                            // stage or world keeps its previous value.
                                            string str2 = str.Substring(i + 1, n - i - 1).ToLower();
                                            Session.lvlid = Convert.ToInt32(str2);
                                            Session.level = Convert.ToInt32(str2.Substring(str2.Length - 1, 1));
                                            if (str2.Length > 1)
                                                Session.stage = Convert.ToInt32(str2.Substring(str2.Length - 2, 1));
                                            if (str2.Length > 2)
                                                Session.world = Convert.ToInt32(str2.Substring(str2.Length - 3, 1));
                                            i = i + 1 + (n - i - 1) + 1;
                                            break;
                                        }
                                    }
                                }
                                if (str[i] == '#')
                                {
                                    for (int n = i + 1; n < i + 50; n++)
                                    {
                                        if (str[n] == '#')
                                        {
                                            Session.matchid = Convert.ToInt32(str.Substring(i + 1, n - i - 1).ToLower());
                                            i = i + 1 + (n - i - 1) + 1;
                                            break;
                                        }
                                    }
                                }
                                if (str[i] == '~')
                                {
                                    for (int n = i + 1; n < i + 50; n++)
                                    {
                                        if (str[n] == '~')
                                        {
                                            Session.rank = Convert.ToInt32(str.Substring(i + 1, n - i - 1).ToLower());
                                            i = i + 1 + (n - i - 1) + 1;
                                            break;
                                        }
                                    }
                                }

                            }
                            Session.Searching = false;
                            // A challenger must have the opponent's level locally. The world and
                            // stage indices are range-checked, and then the level file path is
                            // checked with Menu.CheckLevel. Either failure shows a message box
                            // whose button 0 is Update, handled by OnUpdate.
                            if (!Host)
                            {
                                bool cont = false;
                                if (Session.world >= LevelStatsHandler.Worlds.Count)
                                    cont = true;
                                if (!cont && Session.stage >= LevelStatsHandler.Worlds[Session.world].Stages.Count)
                                    cont = true;
                                if (cont)
                                {
                                    string title = "Incompatable Level";
                                    string message = "It looks like this game is out of date.\nPlease update this game in the marketpalce to play multiplayer";
                                    List<string> buttons = new List<string>();
                                    buttons.Add("Update");
                                    buttons.Add("Cancel");
                                    Guide.BeginShowMessageBox(title, message, buttons, 0, MessageBoxIcon.Error, OnUpdate, null);
                                }
                                else if (!Menu.CheckLevel(LevelStatsHandler.Levels[LevelStatsHandler.Worlds[Session.world].Stages[Session.stage].LevelIds[Session.level]].path + LevelStats.MapExtention))
                                {
                                    string title = "Incompatable Level";
                                    string message = "It looks like this game is out of date.\nPlease update this game in the marketpalce to play multiplayer";
                                    List<string> buttons = new List<string>();
                                    buttons.Add("Update");
                                    buttons.Add("Cancel");
                                    Guide.BeginShowMessageBox(title, message, buttons, 0, MessageBoxIcon.Error, OnUpdate, null);
                                }
                            }
                            break;
                        case Request_Type.Check:
                            // Each '#' followed by a single digit is one finished match. Win and
                            // Lost are swapped before the outcome is applied to this player, and
                            // Draw is left as is. Outstanding goes down by one per result but not
                            // below zero.
                            Results = new Multiplayer_Results();
                            for (int i = 0; i < str.Length; i++)
                            {

                                if (str[i] == '#')
                                {
                                    int x = Convert.ToInt32(str.Substring(i + 1, 1));
                                    if (x == (int)Result_Type.Lost)
                                        x = (int)Result_Type.Win;
                                    else if (x == (int)Result_Type.Win)
                                        x = (int)Result_Type.Lost;
                                    CalculateResults(x);
                                    if (Gloable.parent.Player1.Stats.Outstanding > 0)
                                        Gloable.parent.Player1.Stats.Outstanding--;
                                    // Together with the loop's i++, this steps past the digit, so
                                    // "#1#0" is read as two results.
                                    i = i + 1;
                                }
                            }
                            Menu.ShowMultiplayerResults = true;
                            break;
                    }
                    // A host fills Session with its own identity and picks a random level. Players
                    // at level 20 or above draw worlds 0 to 2, those at 10 or above draw worlds 0
                    // to 1, and all others get world 0. Stage comes from 0 to 3 and level from 0
                    // to 4. For example, world 1, stage 3 and level 2 give lvlid 132.
                    if (R_Type == Request_Type.Find && Host)
                    {
                        Session.pkey = Gloable.parent.Player1.Stats.PrimaryKey;
                        Session.name = Gloable.parent.Player1.Stats.Name;
                        Session.rank = Gloable.parent.Player1.Stats.Rank;
                        if (Gloable.parent.Player1.Stats.lvl >= 20)
                            Session.world = rd.Next(3);
                        else if (Gloable.parent.Player1.Stats.lvl >= 10)
                            Session.world = rd.Next(2);
                        else
                            Session.world = rd.Next(1);
                        Session.stage = rd.Next(4);
                        Session.level = rd.Next(5);
                        Session.lvlid = 100 * Session.world + 10 * Session.stage + Session.level;
                    }
                }


            }
            catch (Exception)
            {
                // A network or parse failure ends the search and the match and marks the
                // connection as lost.
                Session.Searching = false;
                Active = false;
                HaveConnection = false;
            }
            // Every exit path releases the busy flag, including the early return for a cancelled
            // search, which releases it itself.
            ServerReadyStatus.Deactivate();
        }

        /// <summary>
        /// Callback for the out-of-date level message box. It returns to the Multiplayer menu
        /// first. Choosing button 0 (Update) then opens the marketplace, and dismissing the box
        /// does nothing more.
        /// </summary>
        private static void OnUpdate(IAsyncResult r)
        {
            Menu.OverrideMenu(Menu.MenuIdentifyer.Multiplayer);
            int? results = Guide.EndShowMessageBox(r);
            if (!results.HasValue)
                return;
            if (results == 0)
                Guide.ShowMarketplace(PlayerIndex.One);
        }
        /// <summary>
        /// Any left click dismisses the intro panel.
        /// </summary>
        public static void UpdateIntro(float dt)
        {
            if (Gloable.parent.gameMouse.Clicked_Left())
                ShowIntro = false;
        }
        /// <summary>
        /// Draws a dark panel 680 pixels wide starting at x 300. The title is centred on x 640 by
        /// using half its measured size as the origin.
        /// </summary>
        public static void DrawIntro(ref SpriteBatch sb)
        {
            sb.Draw(Gloable.parent.dottexture, new Rectangle(300, 0, 680, 720), Color.Black * 0.8f);
            sb.DrawString(Gloable.parent.FontPack.GameFontLarge, "Online Race", new Vector2(640, 50), Color.White, 0f, Gloable.parent.FontPack.GameFontLarge.MeasureString("Online Race") * 0.5f, 1f, SpriteEffects.None, 0f);
            string info = "This is a online Race.\nYou are racing against a time set by\nyour opponent.\n\nYou have 3 attemps to get the best\nresult that you can.\n\nExiting will forfit the game and\ncount as a loss for you.";
            sb.DrawString(Gloable.parent.FontPack.GameFont, info, new Vector2(320, 100), Color.White);
            sb.DrawString(Gloable.parent.FontPack.GameFontLarge, "Tap Screen To Continue!", new Vector2(370, 620), Color.LightBlue);
        }

        /// <summary>
        /// Records a finished attempt. The panel animation restarts and animator is zeroed so the
        /// fade in DrawCompleateLevel starts again. A challenger only copies Session.score into
        /// Session.best.
        /// </summary>
        public static void OnCompleateLevel()
        {
            bool newBest = false;
            Menu.SpineLevelComplete.SetAnimation("show", false);
            Audio.engineclass.Kill();
            NewPersonalBest = false;
            animator = 0f;

            if (Host)
            {
                if (LevelHandler.CurrentLevel.Mode == RaceType.ScoreRush)
                {
                    Session.score = LevelHandler.CurrentScore;
                    // A best of 0 means there has been no attempt yet, so the first score is
                    // taken. After that only a higher score replaces it.
                    if (Session.best == 0)
                    {
                        Session.best = Session.score;
                        newBest = true;
                    }
                    else if (Session.score > Session.best)
                    {
                        newBest = true;
                        Session.best = Session.score;
                    }
                }
                else
                {
                    Session.score = (int)LevelHandler.CurrentSpeedRun.TotalMilliseconds;
                    // For timed races a lower time replaces the best. For example, a best of 52000
                    // ms and a new run of 49800 ms sets the best to 49800.
                    if (Session.best == 0)
                    {
                        Session.best = Session.score;
                        newBest = true;
                    }
                    else if (Session.score < Session.best)
                    {
                        newBest = true;
                        Session.best = Session.score;
                    }
                }
            }
            else
                Session.best = Session.score;
        }

        /// <summary>
        /// Callback for the paid retry box, whose buttons are No (0) and Yes (1). Dismissing the
        /// box or choosing No leaves everything unchanged.
        /// </summary>
        public static void AskForPaidRestart(IAsyncResult r)
        {
            int? results = Guide.EndShowMessageBox(r);
            if (!results.HasValue)
                return;
            if (results == 0)
                return;
            //Retry
            if (results == 1)
            {
                // Charges the current price and raises the next one tenfold. Any price above 20000
                // becomes 50000, so 200 becomes 2000, then 20000, then 200000, which is set to
                // 50000.
                Gloable.parent.Player1.Stats.Credits -= Menu.RetryCost;
                Menu.RetryCost = Menu.RetryCost * 10;
                if (Menu.RetryCost > 20000)
                    Menu.RetryCost = 50000;
                // Resets the level to its start as a free retry does, and sets FirstCheck so the
                // next completion is recorded.
                CheckPoint.LoadStartPoint();
                LevelHandler.CurrentSpeedRun = TimeSpan.Zero;
                LevelHandler.CurrentScore = 0;
                Gloable.parent.Player1.CreditsThisRun = 0;
                Gloable.parent.CompletedLevel = false;
                FirstCheck = true;
            }
        }

        /// <summary>
        /// Per-frame update of the completion screen. Buttons are tested against fixed rectangles
        /// in 1280x720 screen coordinates.
        /// </summary>
        public static void UpdateCompleateLevel(float dt)
        {
            Menu.SpineLevelComplete.Update();
            if (FirstCheck)
            {
                // Runs once per completion: it silences the boost and engine sounds and records
                // the attempt.
                SoundSystem.EffectsSystemClass.BoostEffect.Pause();
                Audio.engineclass.Kill();
                OnCompleateLevel();
                FirstCheck = false;
            }
            Gloable.parent.IsMouseVisible = true;
            Gloable.parent.gameMouse.update(ref Menu.C);
            LeaderBoards.Update(ref dt);
            animator += dt;
            if (Gloable.parent.gameMouse.Clicked_Left())
            {
                Point pos = new Point((int)Gloable.parent.gameMouse.pos.X, (int)Gloable.parent.gameMouse.pos.Y);
                if (new Rectangle(280, 620, 240, 80).Contains(pos))
                {
                    // A retry always uses up an attempt first. Once the count drops below zero,
                    // the press only opens the paid retry box, and only if credits exceed the
                    // price and no Guide dialog is open. Example: with 1 attempt left a press
                    // retries at 0, and the next press reaches -1 and asks to pay.
                    Session.AttemptsRemaing--;
                    if (Session.AttemptsRemaing < 0)
                    {
                        if (Gloable.parent.Player1.Stats.Credits > Menu.RetryCost && !Guide.IsVisible)
                        {
                            string title = "Are you sure?";
                            string message = "Are you sure?, Do you want to spend " + Menu.RetryCost + " to retry this level?";
                            List<string> buttons = new List<string>();
                            buttons.Add("No");
                            buttons.Add("Yes");
                            Guide.BeginShowMessageBox(title, message, buttons, 0, MessageBoxIcon.None, AskForPaidRestart, null);
                        }
                        // The mouse state is still stored on this early return, as it is at the
                        // end of the method.
                        Gloable.parent.gameMouse.GetLastState();
                        return;
                    }
                    // Removes collected tokens worth more than 100 before the restart. The i--
                    // keeps the index on the element that shifts into the removed slot.
                    for (int i = 0; i < CreditTokenHandler.Tokens.Count; i++)
                        if (CreditTokenHandler.Tokens[i].Value > 100 && CreditTokenHandler.Tokens[i].Collected)
                            CreditTokenHandler.Tokens.RemoveAt(i--);
                    CheckPoint.LoadStartPoint();
                    LevelHandler.CurrentSpeedRun = TimeSpan.Zero;
                    LevelHandler.CurrentScore = 0;
                    Gloable.parent.Player1.CreditsThisRun = 0;
                    Gloable.parent.CompletedLevel = false;
                    FirstCheck = true;
                }

                // Submit leaves game mode and opens the session-complete menu. A host then sends
                // Create with Session.best, while a challenger sends Result, which compares
                // LevelHandler's current score or time with ascore when called here.
                if (new Rectangle(770, 620, 240, 80).Contains(pos))
                {
                    Gloable.parent.CompletedLevel = false;
                    Gloable.parent.GameMode = false;
                    FirstCheck = true;
                    Session.Result = Result_Type.Compleate;
                    Menu.PopPreviousMenu();
                    Menu.ChangeMenu(Menu.MenuIdentifyer.SessionCompleate);
                    SoundSystem.MusicSystem.ChangePlayList("Menu");
                    if (Host)
                    {
                        SendRequest(Request_Type.Create);
                    }
                    else
                    {
                        SendRequest(Request_Type.Result);
                    }
                    Gloable.parent.Player1.Stats.CheatCatch = false;
                }
            }
            Gloable.parent.gameMouse.GetLastState();
        }
        public static void DrawCompleateLevel(ref SpriteBatch sb)
        {
            // The background darkens as animator grows, up to 0.6 black once the lerp reaches 1.
            float time = Menu.ClampLerp(0f, 1f, animator);
            sb.Draw(Gloable.parent.dottexture, new Rectangle(0, 0, 1280, 720), Color.Black * (time * 0.6f));
            Menu.SpineLevelComplete.Draw(ref sb);
            Menu.DrawTextToSpineBone(ref sb,"banner", "Level Completed!", Color.White, Vector2.Zero, (float)Math.PI / 2, 1f, Menu.SpineLevelComplete);

            string s;
            if (Gloable.parent.Mode == RaceType.SpeedRun)
            {
                // Each value is drawn twice, in black and then in white two pixels offset, giving
                // a shadowed label on the panel bone.
                s = "Time: " + BelreRo.Timespan_To_String(ref LevelHandler.CurrentSpeedRun);
                Menu.DrawTextToSpineBone(ref sb, "panel_top", s , Color.Black, new Vector2(202, 0), -(float)Math.PI / 2, 0.7f, Menu.SpineLevelComplete);
                Menu.DrawTextToSpineBone(ref sb, "panel_top", s , Color.White, new Vector2(200, 2), -(float)Math.PI / 2, 0.7f, Menu.SpineLevelComplete);
                // Only a host keeps a best across attempts, so only a host sees it.
                if (Host)
                {
                    s = "Best: " + BelreRo.Timespan_To_String((float)Session.best);
                    Menu.DrawTextToSpineBone(ref sb, "panel_top", s, Color.Black * 0.8f, new Vector2(300, 2), -(float)Math.PI / 2, 0.7f, Menu.SpineLevelComplete);
                }
            }
            else
            {
                s = "Score: " + LevelHandler.CurrentScore.ToString();
                Menu.DrawTextToSpineBone(ref sb, "panel_top", s, Color.Black, new Vector2(202, 0), -(float)Math.PI / 2, 0.7f, Menu.SpineLevelComplete);
                Menu.DrawTextToSpineBone(ref sb, "panel_top", s, Color.White, new Vector2(200, 2), -(float)Math.PI / 2, 0.7f, Menu.SpineLevelComplete);
                if (Host)
                {
                    s = "Best: " + Session.best.ToString();
                    Menu.DrawTextToSpineBone(ref sb, "panel_top", s, Color.Black * 0.8f, new Vector2(300, 2), -(float)Math.PI / 2, 0.7f, Menu.SpineLevelComplete);
                }
            }
            // The bottom panel shows the remaining free attempts while any are left, and the paid
            // retry price after that.
            if(Session.AttemptsRemaing > 0)
                s = Session.AttemptsRemaing.ToString() + " Attempts Remaining";
            else
                s = "Cost to retry $" + Menu.RetryCost;
            Menu.DrawTextToSpineBone(ref sb, "button_retry", "Retry", Color.Black, new Vector2(-250, 0), (float)Math.PI / 2, 0.55f, Menu.SpineLevelComplete);
            Menu.DrawTextToSpineBone(ref sb, "panel_bottom", s, Color.White, new Vector2(160, 0), (float)Math.PI / 2, 0.65f, Menu.SpineLevelComplete);
            Menu.DrawTextToSpineBone(ref sb, "button_continue", "Submit", Color.White, new Vector2(240, 0), (float)Math.PI / 2, 0.55f, Menu.SpineLevelComplete);
        }

        /// <summary>
        /// Leaderboard state: the parsed rows, the scroll offset, a counter that makes each refresh
        /// URL differ, and the player's own rank text, games, wins, draws, losses and points for
        /// the footer row.
        /// </summary>
        static List<MultiplayerScore> Leaderboard = new List<MultiplayerScore>();
        static float scoreOffset = 0f;
        static int leaderboardr = 0;
        static int rank = 0;
        static string rankString;
        private static int w, l, d, p, points;

        /// <summary>
        /// Must be called while sb is inside Begin. It ends the batch, clips drawing to size scaled
        /// from 1280x720 to the real viewport, draws the rows and footer, then restores the
        /// viewport and begins again so the caller can keep drawing. Example: a 640x360 viewport
        /// halves the rectangle (100, 200, 800, 400) to (50, 100, 400, 200).
        /// </summary>
        public static void DrawLeaderboard(Rectangle size, ref SpriteBatch sb)
        {
            sb.DrawString(Gloable.parent.FontPack.GameFont, "R  Name              P       W    D    L        Points ", new Vector2(size.X, size.Y - 50), Color.Black);
            sb.Draw(Gloable.parent.winRatioTexture, new Vector2(size.X + 740, size.Y - 40), Color.White);
            sb.End();
            Viewport old = Gloable.parent.GraphicsDevice.Viewport;
            float ratioX = (float)old.Width / (float)1280.0;
            float ratioY = (float)old.Height / (float)720;
            Rectangle s = new Rectangle(Convert.ToInt32(size.X * ratioX), Convert.ToInt32(size.Y * ratioY), Convert.ToInt32(size.Width * ratioX), Convert.ToInt32(size.Height * ratioY));
            Gloable.parent.GraphicsDevice.Viewport = new Viewport(s);
            sb.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied, null, null, null, null, Gloable.parent.ScalingMatrix);
            // While any request is in flight the list shows "Getting Scores" instead of rows.
            if (!ServerReadyStatus.IsReady)
                sb.DrawString(Gloable.parent.FontPack.GameFontLarge, "Getting Scores", new Vector2(210, 150), Color.Black);
            else if (Leaderboard != null && Leaderboard.Count > 0)
            {

                for (int i = 0; i < Leaderboard.Count; i++)
                {
                    // Rows are placed 50 pixels apart and shifted by scoreOffset, so scrolling
                    // moves the list inside the clipped viewport.
                    sb.DrawString(Gloable.parent.FontPack.GameFont, (i + 1).ToString(), new Vector2(0, (i * 50) + 10 + scoreOffset), Color.Black, 0f, Vector2.Zero, 0.8f, SpriteEffects.None, 0f);
                    sb.DrawString(Gloable.parent.FontPack.GameFont, Leaderboard[i].Name, new Vector2(50, (i * 50) + 10 + scoreOffset), Color.Black, 0f, Vector2.Zero, 0.8f, SpriteEffects.None, 0f);
                    sb.DrawString(Gloable.parent.FontPack.GameFont, Leaderboard[i].P.ToString(), new Vector2(260, (i * 50) + 10 + scoreOffset), Color.Black, 0f, Vector2.Zero, 0.8f, SpriteEffects.None, 0f);
                    sb.DrawString(Gloable.parent.FontPack.GameFont, Leaderboard[i].W.ToString(), new Vector2(360, (i * 50) + 10 + scoreOffset), Color.Black, 0f, Vector2.Zero, 0.8f, SpriteEffects.None, 0f);
                    sb.DrawString(Gloable.parent.FontPack.GameFont, Leaderboard[i].D.ToString(), new Vector2(440, (i * 50) + 10 + scoreOffset), Color.Black, 0f, Vector2.Zero, 0.8f, SpriteEffects.None, 0f);
                    sb.DrawString(Gloable.parent.FontPack.GameFont, Leaderboard[i].L.ToString(), new Vector2(500, (i * 50) + 10 + scoreOffset), Color.Black, 0f, Vector2.Zero, 0.8f, SpriteEffects.None, 0f);
                    sb.DrawString(Gloable.parent.FontPack.GameFont, Leaderboard[i].Score.ToString(), new Vector2(630, (i * 50) + 10 + scoreOffset), Color.Black, 0f, Vector2.Zero, 0.8f, SpriteEffects.None, 0f);
                    sb.DrawString(Gloable.parent.FontPack.GameFont, Leaderboard[i].WinR.ToString(), new Vector2(740, (i * 50) + 10 + scoreOffset), Color.Black, 0f, Vector2.Zero, 0.8f, SpriteEffects.None, 0f);
                }
            }
            // The footer row is drawn at the bottom of the clipped area with the player's own
            // values from the last parsed reply.
            sb.Draw(Gloable.parent.dottexture, new Rectangle(0, s.Height - 50, s.Width, 50), Color.Black);
            sb.DrawString(Gloable.parent.FontPack.GameFont, rankString, new Vector2(0, s.Height - 50), new Color(179, 119, 19));
            sb.DrawString(Gloable.parent.FontPack.GameFont, Gloable.parent.Player1.Stats.Name, new Vector2(50, s.Height - 50), new Color(179, 119, 19));
            sb.DrawString(Gloable.parent.FontPack.GameFont, p.ToString(), new Vector2(260, s.Height - 50), new Color(179, 119, 19));
            sb.DrawString(Gloable.parent.FontPack.GameFont, w.ToString(), new Vector2(360, s.Height - 50), new Color(179, 119, 19));
            sb.DrawString(Gloable.parent.FontPack.GameFont, d.ToString(), new Vector2(440, s.Height - 50), new Color(179, 119, 19));
            sb.DrawString(Gloable.parent.FontPack.GameFont, l.ToString(), new Vector2(500, s.Height - 50), new Color(179, 119, 19));
            sb.DrawString(Gloable.parent.FontPack.GameFont, points.ToString(), new Vector2(630, s.Height - 50), new Color(179, 119, 19));
            // The win percentage is truncated, for example 7 wins from 20 games shows 35. It is
            // drawn only when the player has played games.
            if (p != 0)
                sb.DrawString(Gloable.parent.FontPack.GameFont, ((int)((float)w / (float)p * 100.0f)).ToString(), new Vector2(740, s.Height - 50), new Color(179, 119, 19));
            sb.End();
            Gloable.parent.GraphicsDevice.Viewport = old;
            sb.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied, null, null, null, null, Gloable.parent.ScalingMatrix);
        }

        /// <summary>
        /// Scrolls with the arrow keys and the mouse drag speed. The offset is then clamped between
        /// 0 and 350 minus 50 per row, for example -650 with 20 rows.
        /// </summary>
        public static void UpdateLeaderboard()
        {
            if (Gloable.parent.kb.IsKeyDown(Keys.Down))
                scoreOffset += 10f;
            if (Gloable.parent.kb.IsKeyDown(Keys.Up))
                scoreOffset -= 10f;
            scoreOffset += Gloable.parent.gameMouse.DragSpeed.Y * 2f;
            if (scoreOffset > 0)
                scoreOffset = 0;
            if (scoreOffset < -Leaderboard.Count * 50 + 350)
                scoreOffset = -Leaderboard.Count * 50 + 350;
        }

        /// <summary>
        /// Uses the same busy flag and WebRequest field as SendRequest, so a leaderboard refresh
        /// and a match request never run together. The rank text shows "NA" and the list jumps to
        /// the top until a reply is parsed.
        /// </summary>
        public static void RefreshLeaderboard()
        {
            if (!ServerReadyStatus.IsReady)
                return;
            ServerReadyStatus.Activate();
            rankString = "NA";
            scoreOffset = 0f;
            string send = GetLeaderBoard;
            send += "?t=" + leaderboardr.ToString();
            leaderboardr++;
            WebRequest = HttpWebRequest.Create(send) as HttpWebRequest;
            WebRequest.Method = "GET";
            WebRequest.Timeout = 1000;
            if (WebRequest.Headers == null)
                WebRequest.Headers = new WebHeaderCollection();
            WebRequest.BeginGetResponse(new AsyncCallback(GetLeaderboardResult), null);
        }

        /// <summary>
        /// Parses repeated records of the form
        /// "#n&lt;name&gt;#w&lt;wins&gt;#d&lt;draws&gt;#l&lt;losses&gt;#p&lt;points&gt;#". Each
        /// field is found by its marker, read up to the next '#', and then cut off the front of
        /// str. Example: "#nRacer42123456#w5#d2#l3#p40#" adds Racer42 with 5 wins, 2 draws, 3
        /// losses and 40 points.
        /// </summary>
        public static void GetLeaderboardResult(IAsyncResult r)
        {
            try
            {
                HttpWebResponse resp = WebRequest.EndGetResponse(r) as HttpWebResponse;
                if (r != null)
                {
                    HaveConnection = true;
                    Stream newStream = resp.GetResponseStream();
                    Encoding encode = System.Text.Encoding.GetEncoding("utf-8");

                    StreamReader readStream = new StreamReader(newStream, encode);

                    char[] read = new char[256];

                    int count = readStream.Read(read, 0, 256);
                    string str = "";
                    while (count > 0)
                    {

                        string temp = new String(read, 0, count);
                        str += temp;
                        count = readStream.Read(read, 0, 256);

                    }
                    // Rank starts at -1, meaning the player was not found. min and max track the
                    // spread of the points the server sent.
                    Leaderboard.Clear();
                    rank = -1;
                    int min = int.MaxValue;
                    int max = int.MinValue;
                    int index = 1;
                    while (str.Contains("#n"))
                    {
                        int index1 = str.IndexOf("#n") + 2;
                        string s2 = str.Substring(index1, str.Length - index1);
                        int index11 = s2.IndexOf("#") + index1;
                        // A missing closing '#' or an empty value stops parsing. Rows read so far
                        // are kept, and the rank text stays as RefreshLeaderboard set it.
                        if (index11 <= index1)
                        {
                            ServerReadyStatus.Deactivate();
                            return;
                        }
                        string n = str.Substring(index1, index11 - index1);
                        // Names are shortened exactly as Find replies are, so a player's own row
                        // can be matched by name.
                        if (n.Length > 6)
                            n = n.Substring(0, n.Length - 6);
                        str = str.Substring(index11 + 1, str.Length - index11 - 1);
                        
                        index1 = str.IndexOf("#w") + 2;
                        s2 = str.Substring(index1, str.Length - index1);
                        index11 = s2.IndexOf("#") + index1;
                        if (index11 <= index1)
                        {
                            ServerReadyStatus.Deactivate();
                            return;
                        }
                        string n2 = str.Substring(index1, index11 - index1);
                        int w = Convert.ToInt32(n2);
                        str = str.Substring(index11 + 1, str.Length - index11 - 1);

                        index1 = str.IndexOf("#d") + 2;
                        s2 = str.Substring(index1, str.Length - index1);
                        index11 = s2.IndexOf("#") + index1;
                        if (index11 <= index1)
                        {
                            ServerReadyStatus.Deactivate();
                            return;
                        }
                        string n3 = str.Substring(index1, index11 - index1);
                        int d = Convert.ToInt32(n3);
                        str = str.Substring(index11 + 1, str.Length - index11 - 1);

                        index1 = str.IndexOf("#l") + 2;
                        s2 = str.Substring(index1, str.Length - index1);
                        index11 = s2.IndexOf("#") + index1;
                        if (index11 <= index1)
                        {
                            ServerReadyStatus.Deactivate();
                            return;
                        }
                        string n4 = str.Substring(index1, index11 - index1);
                        int l = Convert.ToInt32(n4);
                        str = str.Substring(index11 + 1, str.Length - index11 - 1);

                        index1 = str.IndexOf("#p") + 2;
                        s2 = str.Substring(index1, str.Length - index1);
                        index11 = s2.IndexOf("#") + index1;
                        if (index11 <= index1)
                        {
                            ServerReadyStatus.Deactivate();
                            return;
                        }
                        string n5 = str.Substring(index1, index11 - index1);
                        int p = Convert.ToInt32(n5);
                        str = str.Substring(index11 + 1, str.Length - index11 - 1);

                        Leaderboard.Add(new MultiplayerScore(n,w,d,l,p));
                        if (n == Gloable.parent.Player1.Stats.Name)
                        {
                            // The player's record fills their own row; the locals above hide its fields
                            rank = index;
                            Multiplayer.w = w;
                            Multiplayer.d = d;
                            Multiplayer.l = l;
                            Multiplayer.p = w + d + l;
                            float winR = Multiplayer.p == 0 ? 0 : (float)w / Multiplayer.p;
                            // The player's points are recomputed as (3 * wins + draws) *
                            // winRatio². For example, 5 wins, 2 draws and 3 losses give 17 * 0.25
                            // = 4.25, which is stored as 4.
                            points = (int)(((w * 3) + d) * (winR * winR));
                        }
                        if (p < min)
                            min = p;
                        if (p > max)
                            max = p;
                        index++;
                    }
                    // If the player is not listed, a rank is estimated from local stats by
                    // treating the points spread as evenly divided among the rows. For example,
                    // max 400, min 100 and 10 rows give 30 points per place, and 160 points gives
                    // (240 / 30) + 1 = 9. A player with no games keeps rank -1 and shows "NA".
                    if (rank == -1 && Leaderboard != null)
                    {
                        float p1 = max - min;
                        p1 /= Leaderboard.Count;
                        // Outside the loop these names refer to the static fields, so the footer
                        // row shows the local record.
                        w = Gloable.parent.Player1.Stats.Win;
                        d = Gloable.parent.Player1.Stats.Draw;
                        l = Gloable.parent.Player1.Stats.Lost;
                        p = w + d + l;
                        if (p != 0)
                        {
                            float winR = ((float)w / (float)p);
                            points = (int)(((w * 3) + d) * (winR * winR));
                            rank = (int)((max - points) / p1) + 1;
                        }
                    }
                    if (rank != -1)
                        rankString = rank.ToString();
                    else
                        rankString = "NA";
                }
            }
            catch
            {
            }
            // Every exit path releases the busy flag, including the early returns above and the
            // empty catch.
            ServerReadyStatus.Deactivate();
        }
    }
}
