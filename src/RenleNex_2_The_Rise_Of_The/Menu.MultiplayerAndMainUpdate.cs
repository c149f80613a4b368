/*
 * Draws the multiplayer whiteboard over the main menu, handles the Guide callbacks for name entry
 * and progress erase, runs the main menu's per-frame update, and draws the wallet and side bar.
 * DrawMultiplayer picks exactly one whiteboard page in priority order: help, session results,
 * match search, then player statistics. The Guide callbacks and UpdateMain share static flags:
 * OnEnterName sets InvalidName and clears waitforname, and UpdateMain reads both on later frames
 * to show an error box or open the name prompt again. Player data is read from and written to
 * Gloable.parent.Player1.Stats throughout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
using RenleNex_2_The_Rise_Of_The;

namespace RenleNex_2_The_Rise_Of_The
{
    public partial class Menu
    {
        #region Multiplayer
        /// <summary>
        /// The main menu is drawn first so the whiteboard covers it. Every whiteboard element is
        /// placed relative to y, which ClampLerp derives from whiteboardanimator between -700 and
        /// 0, so the whole board slides in as one piece.
        /// </summary>
        static void DrawMultiplayer(ref SpriteBatch sb,float xoff)
        {
            DrawMain(ref sb, xoff);
            float y = ClampLerp(-700, 0, whiteboardanimator);
            sb.Draw(Leaderboards, new Vector2(350f, y), Color.White);

            // The help page returns early, so the side bar at the end of the method is not drawn
            // over it.
            if (ShowMultiplayerHelp)
            {
                sb.DrawString(Gloable.parent.FontPack.GameFontLarge, "Instructions", new Vector2(810f, 85f + y), Color.Black,0.08f, Gloable.parent.FontPack.GameFontLarge.MeasureString("Instructions") * 0.5f,1f,0,0f);
                sb.DrawString(Gloable.parent.FontPack.GameFontLarge, "Host:",new Vector2(440f, 120f + y), Color.Black);
                sb.DrawString(Gloable.parent.FontPack.GameFont, "As host you have 3 free attempts to set the best result\nthat you can. Your best result is the one that counts.", new Vector2(440f, 190f + y), Color.Black, 0f, Vector2.Zero, 0.8f, 0, 0f);
                sb.DrawString(Gloable.parent.FontPack.GameFontLarge, "Challenger:",new Vector2(440f, 300f + y), Color.Black);
                sb.DrawString(Gloable.parent.FontPack.GameFont, "As a challenger you only have 2 free attempts to set a\ngood result.\nYour current result is the only one that matters.", new Vector2(440f, 370f + y), Color.Black, 0f, Vector2.Zero, 0.8f, 0, 0f);
                sb.DrawString(Gloable.parent.FontPack.GameFont, "If you start a multiplayer match and do not finish it for\nwhatever reason the server will take your action as a\nforfeit and give the result to your opponent.", new Vector2(440f, 520f + y), Color.Red, 0f, Vector2.Zero, 0.8f, 0, 0f);
                return;
            }
            else if (CurrentMenu == MenuIdentifyer.SessionCompleate)
            {
                // These flags are cleared on every frame the results page is drawn. When the menu
                // changes away from it, FindMatch is already false and the next draw falls through
                // to the statistics page.
                FindMatch = false;
                Multiplayer.Active = false;
                Multiplayer.Session.Searching = false;

                sb.DrawString(Gloable.parent.FontPack.GameFontLarge, "Results", new Vector2(780f, 85f + y), Color.Black, 0.08f, Gloable.parent.FontPack.GameFontLarge.MeasureString("Results") * 0.5f, 1f, 0, 0f);
                if (Multiplayer.Session.Result == Result_Type.Compleate)
                {
                    if (Multiplayer.Host)
                    {
                        sb.DrawString(Gloable.parent.FontPack.GameFontLarge, "Waiting for an opponant", new Vector2(440f, 200f + y), Color.Black);
                        sb.DrawString(Gloable.parent.FontPack.GameFont, "Check back later for results.", new Vector2(440f, 300f + y), Color.Black);
                    }
                    else
                    {
                        sb.DrawString(Gloable.parent.FontPack.GameFont, "Opponant: " + Multiplayer.Session.name, new Vector2(440f, 200f + y), Color.Black);
                        // rankingchar is indexed directly by the opponent's rank, so the rank must
                        // lie within that array's bounds.
                        sb.DrawString(Gloable.parent.FontPack.GameFont, "Rank: " + rankingchar[Multiplayer.Session.rank], new Vector2(940f, 200f + y), Color.Black);

                        string bookie = Multiplayer.Session.ascore.ToString();

                        if (LevelHandler.CurrentLevel.Mode == RaceType.SpeedRun)
                        {
                            // Only opponent times above 100 get the colon. Smaller values are
                            // shown as plain digits, so 95 draws as "Time: 95".
                            if (Multiplayer.Session.ascore > 100)
                            {
                                // The time is in milliseconds, so the colon goes before the last
                                // three digits: 12345 shows as "12:345" and 5678 as "5:678".
                                bookie = bookie.PadLeft(4, '0');
                                bookie = bookie.Insert(bookie.Length - 3, ":");
                            }
                           
                            bookie = "Time: " + bookie;
                            sb.DrawString(Gloable.parent.FontPack.GameFont, bookie, new Vector2(800f, 300f + y), Color.Black, 0f, Gloable.parent.FontPack.GameFont.MeasureString(bookie) * 0.5f,1f,0,0f);
                        }
                        else
                        {
                            bookie = "Score: " + bookie;
                            sb.DrawString(Gloable.parent.FontPack.GameFont, bookie, new Vector2(800f, 300f + y), Color.Black, 0f, Gloable.parent.FontPack.GameFont.MeasureString(bookie) * 0.5f, 1f, 0, 0f);
                        }


                        if (LevelHandler.CurrentLevel.Mode == RaceType.SpeedRun)
                        {
                            // The cast truncates fractional milliseconds, so 45678.9 ms becomes
                            // 45678.
                            int counter = (int)LevelHandler.CurrentSpeedRun.TotalMilliseconds;
                            bookie = counter.ToString();

                            // Same "ss:mmm" layout applied to the player's own time in
                            // milliseconds. For example, 45678 ms becomes "45:678" and 5 ms
                            // "0:005".
                            bookie = bookie.PadLeft(4, '0');
                            bookie = bookie.Insert(bookie.Length - 3, ":");
                            bookie = "Your Time: " + bookie;
                            sb.DrawString(Gloable.parent.FontPack.GameFont, bookie, new Vector2(800f, 360f + y), Color.Blue, 0f, Gloable.parent.FontPack.GameFont.MeasureString(bookie) * 0.5f,1f,0,0f);
                        }
                        else
                        {
                            bookie = LevelHandler.CurrentScore.ToString();
                            bookie = "Your Score: " + bookie;
                            sb.DrawString(Gloable.parent.FontPack.GameFont, bookie, new Vector2(800f, 360f + y), Color.Blue, 0f, Gloable.parent.FontPack.GameFont.MeasureString(bookie) * 0.5f, 1f, 0, 0f);
                        }

                        // Race_Result 2 reads as a loss and 1 as a win. Every other value,
                        // including 0, is shown as a draw.
                        if (Multiplayer.Race_Result == 2)
                        {
                            bookie = "Sorry you have lost";
                        }
                        else if (Multiplayer.Race_Result == 1)
                        {
                            bookie = "Congradulations you have won";
                        }
                        else
                        {
                            bookie = "You have drawn";
                        }

                        sb.DrawString(Gloable.parent.FontPack.GameFont, bookie, new Vector2(800f, 450f + y), Color.Black, 0f, Gloable.parent.FontPack.GameFont.MeasureString(bookie) * 0.5f, 1f, 0, 0f);

                        
                        bookie = "You have Gained " + Multiplayer.GainiedExp.ToString() + " Exp";
                        sb.DrawString(Gloable.parent.FontPack.GameFont, bookie, new Vector2(800f, 525f + y), Color.Black, 0f, Gloable.parent.FontPack.GameFont.MeasureString(bookie) * 0.5f, 1f, 0, 0f);
                        
                        bookie = "You have Gained " + Multiplayer.GainedCredits.ToString() + " Credits";
                        sb.DrawString(Gloable.parent.FontPack.GameFont, bookie, new Vector2(800f, 600f + y), Color.Black, 0f, Gloable.parent.FontPack.GameFont.MeasureString(bookie) * 0.5f, 1f, 0, 0f);
                    }
                }
                else if(Multiplayer.Session.Result == Result_Type.Quit)
                {
                    sb.DrawString(Gloable.parent.FontPack.GameFontLarge, "Sorry but you have lost", new Vector2(500f, 200f + y), Color.Black);
                }
                
                // This page draws the side bar and returns, so the DrawSideBar call at the end of
                // the method is not reached a second time.
                DrawSideBar(ref sb);


                return;
            }
            else if (FindMatch)
            {
                sb.DrawString(Gloable.parent.FontPack.GameFontLarge, "Match Info", new Vector2(780f, 85f + y), Color.Black, 0.08f, Gloable.parent.FontPack.GameFontLarge.MeasureString("Match Info") * 0.5f, 1f, 0, 0f);
                // Searching is tested before connection state, so a running search always shows
                // the flashing text even if HaveConnection is false.
                if (Multiplayer.Session.Searching)
                {
                    // Multiplying the colour by Flasher squared fades the text alpha. Squaring
                    // makes the fade steeper near zero, so a Flasher of 0.5 gives 0.25 opacity.
                    sb.DrawString(Gloable.parent.FontPack.GameFontLarge, "Searching for match ...", new Vector2(540f, 300f + y), Color.Black * (Flasher * Flasher));
                }
                else if (!Multiplayer.HaveConnection)
                {
                    sb.DrawString(Gloable.parent.FontPack.GameFontLarge, "Error Could Not Connect", new Vector2(440f, 200f + y), Color.Black);
                }
                else if (Multiplayer.Host)
                {
                    sb.DrawString(Gloable.parent.FontPack.GameFontLarge, "Match Created", new Vector2(440f, 200f + y), Color.Black);
                    // World, stage and level are stored zero-based and shown one-based: world 0,
                    // stage 2, level 4 prints as "World: 1 Stage: 3 Level: 5".
                    sb.DrawString(Gloable.parent.FontPack.GameFont, "Level Information:\nWorld: " + (Multiplayer.Session.world + 1).ToString() + "          Stage: " + (Multiplayer.Session.stage + 1).ToString() + "          Level: " + (Multiplayer.Session.level + 1).ToString(), new Vector2(440f, 300f + y), Color.Black);
                }
                else if(Multiplayer.Active)
                {
                    sb.DrawString(Gloable.parent.FontPack.GameFontLarge, "Match Found", new Vector2(440f, 200f + y), Color.Black);
                    sb.DrawString(Gloable.parent.FontPack.GameFont, "Opponant Name: " + Multiplayer.Session.name, new Vector2(440f, 300f + y), Color.Black);
                    sb.DrawString(Gloable.parent.FontPack.GameFont, "Opponant Rank: "+ rankingchar[Multiplayer.Session.rank], new Vector2(440f, 360f + y), Color.Black);
                    sb.DrawString(Gloable.parent.FontPack.GameFont, "Level Information:\nWorld: " + (Multiplayer.Session.world + 1).ToString() + "          Stage: " + (Multiplayer.Session.stage + 1).ToString() + "          Level: " + (Multiplayer.Session.level + 1).ToString(), new Vector2(440f, 420f + y), Color.Black);
                }
            }
            else
            {
                sb.DrawString(Gloable.parent.FontPack.GameFontLarge, "Statistics", new Vector2(780f, 85f + y), Color.Black, 0.08f, Gloable.parent.FontPack.GameFontLarge.MeasureString("Statistics") * 0.5f, 1f, 0, 0f);
                // Played is the sum of the three outcomes. For example, 3 wins, 1 draw and 2
                // losses show "Played: 6".
                int total = Gloable.parent.Player1.Stats.Lost + Gloable.parent.Player1.Stats.Win + Gloable.parent.Player1.Stats.Draw;
                string s1 = "Played: " + total.ToString() + "        W: " + Gloable.parent.Player1.Stats.Win.ToString() + "        D: " + Gloable.parent.Player1.Stats.Draw.ToString() + "        L: " + Gloable.parent.Player1.Stats.Lost.ToString();

                sb.DrawString(Gloable.parent.FontPack.GameFont, s1, new Vector2(440f, 200f + y), Color.Black);
                sb.DrawString(Gloable.parent.FontPack.GameFont, "Rank: " + rankingchar[Gloable.parent.Player1.Stats.Rank], new Vector2(440f, 300f + y), Color.Black);
                sb.DrawString(Gloable.parent.FontPack.GameFont, "Ranking Points : " + Gloable.parent.Player1.Stats._RankingPoints + " / " + Gloable.parent.Player1.Stats.RankingPointsRequired, new Vector2(440f, 370f + y), Color.Black);

                sb.DrawString(Gloable.parent.FontPack.GameFont, "OutStanding Results: " + Gloable.parent.Player1.Stats.Outstanding.ToString(), new Vector2(440f, 440f + y), Color.Black);

                // The results overlay takes precedence. The flashing search text shows only while
                // the server is not ready, and if it is ready with no overlay requested, nothing
                // is drawn here.
                if (ShowMultiplayerResults)
                {
                    DrawResultsScreen(ref sb);
                }
                else if (!ServerReadyStatus.IsReady)
                {
                    sb.DrawString(Gloable.parent.FontPack.GameFont, "Searching for results ...", new Vector2(620f, 550f + y), Color.Black * (Flasher * Flasher));
                }

            }

            DrawSideBar(ref sb);
        }
        /// <summary>
        /// Completes the keyboard prompt opened in UpdateMain. Input is rejected when it is empty,
        /// contains one of five reserved symbols, or contains a character the game font cannot
        /// draw. A rejected name leaves PrimaryKey unchanged and sets InvalidName, so UpdateMain
        /// shows the error box and then prompts again. Each path ends with waitforname false.
        /// </summary>
        public static void OnEnterName(IAsyncResult r)
        {
            string text = Guide.EndShowKeyboardInput(r);
            if (text == null || text == "")
            {
                InvalidName = true;
            }
            else if (text.Contains("#") || text.Contains("%") || text.Contains("^") || text.Contains("@") || text.Contains("~"))
            {
                InvalidName = true;
            }
            else
            {
                foreach (char c in text)
                {
                    // Every character is checked against the font's character set so the name can
                    // later be drawn with GameFont in the wallet and leaderboard text.
                    if (!Gloable.parent.FontPack.GameFont.Characters.Contains(c))
                    {
                        InvalidName = true;
                        waitforname = false;
                        return;
                    }
                }
                
                // The name is lowercased before it is stored, so Name and the base of PrimaryKey
                // are always lowercase.
                text = text.ToLower();
                Gloable.parent.Player1.Stats.Name = text;
                Gloable.parent.Player1.Stats.PrimaryKey = text;
                // The key is the lowercased name plus six random digits. Random.Next(9) yields 0
                // to 8, so "Sam" could become "sam305172" but never contain a 9.
                Random ran = new Random();
                for (int i = 0; i < 6; i++)
                {
                    Gloable.parent.Player1.Stats.PrimaryKey += ran.Next(9);
                }
                // Persistence is only flagged here. The actual save is left to whatever reads
                // SaveSoon.
                SaveSoon = true;
            }
            waitforname = false;
        }
        /// <summary>
        /// Completes the erase confirmation box. EndShowMessageBox returns the pressed button's
        /// index, or null when the box is dismissed without a choice. Only index 1 resets
        /// progression.
        /// </summary>
        public static void OnErace(IAsyncResult r)
        {
            int? result = Guide.EndShowMessageBox(r);

            if (result.HasValue)
            {
                if (result == 1)
                {
                    // Level, rank, ranking points and experience are reset to their starting
                    // values: level 1, rank 0, 0 of 1000 ranking points and 0 of 250 experience.
                    // Credits, name and key are left untouched.
                    Gloable.parent.Player1.Stats.lvl = 1;
                    Gloable.parent.Player1.Stats.Rank = 0;
                    Gloable.parent.Player1.Stats.RankingPointsRequired = 1000;
                    Gloable.parent.Player1.Stats._RankingPoints = 0;
                    Gloable.parent.Player1.Stats.Exp = 0;
                    Gloable.parent.Player1.Stats.RequiredExp = 250;
                    Gloable.parent.Player1.Stats.TotalExp = 0;
                    // Clearing and then adding 0 leaves vehicle 0 as the only owned vehicle, so at
                    // least one vehicle stays selectable.
                    Gloable.parent.Player1.Stats.VehiclesOwned.Clear();
                    Gloable.parent.Player1.Stats.VehiclesOwned.Add(0);
                }
            }
        }
        #endregion


        #region UpdateFunctions
        /// <summary>
        /// Runs once per frame for the main menu. A left click is offered in order to the
        /// special-offer popup, then to the first-visit flags, then to the options and vehicle
        /// areas. After that come the debug toggle, the click-rate window and the Guide alerts.
        /// </summary>
        public static void UpdateMain(float dt)
        {
            IsRestoringIap = false;

            SpineMainMenu.Update();


            if (Gloable.parent.gameMouse.Clicked_Left())
            {
                Point mouse = new Point((int)Gloable.parent.gameMouse.pos.X, (int)Gloable.parent.gameMouse.pos.Y);

                // While the special popup is open, it consumes every click, inside its three
                // buttons or not. The method returns before any menu logic sees the click.
                if (SpecialId != -1 && ShopHandler.Products.Count > 0)
                {
                    if (new Rectangle(300, 500, 220, 110).Contains(mouse))
                    {
                        SpecialId = -1;
                    }


                    // The second button records today's day of the year. The third stores -1 in
                    // the same field instead.
                    if (new Rectangle(530, 500, 220, 110).Contains(mouse))
                    {
                        SpecialId = -1;
                        Gloable.parent.Player1.Stats.DayLastShowedSpecial = DateTime.Now.DayOfYear;
                    }
                    if (new Rectangle(760, 500, 220, 110).Contains(mouse))
                    {
                        SpecialId = -1;
                        Gloable.parent.Player1.Stats.DayLastShowedSpecial = -1;
                    }
                    return;
                }
                // The first click on Main, Career or StageSelect only sets that screen's seen flag
                // and hides ads. It then returns, so that click triggers nothing else.
                switch (CurrentMenu)
                {
                    case MenuIdentifyer.Main:
                        if (!Gloable.parent.Player1.Stats.Intro)
                        {
                            Gloable.parent.Player1.Stats.Intro = true;
                            AdHandler.HideAllAds();
                            return;
                        }
                        break;
                    case MenuIdentifyer.Career:
                        if (!Gloable.parent.Player1.Stats.WorldSelection)
                        {
                            Gloable.parent.Player1.Stats.WorldSelection = true;
                            AdHandler.HideAllAds();
                            return;
                        }
                        break;
                    case MenuIdentifyer.StageSelect:
                        if (!Gloable.parent.Player1.Stats.StageSelection)
                        {
                            Gloable.parent.Player1.Stats.StageSelection = true;
                            AdHandler.HideAllAds();
                            return;
                        }
                        break;
                    
                }

                // count tallies clicks within the current counterdt window and is reset to 0
                // further down when the window runs out.
                count++;

                // On the main screen, any click that reaches this point opens options, so the
                // vehicle area below is checked only on other menus.
                if (CurrentMenu == MenuIdentifyer.Main)
                {
                    AdHandler.HideAllAds();
                    ShowOptions = true;
                    ChangeMenu(MenuIdentifyer.Options);
                    
                }
                else if (new Rectangle(620, 380, 380, 540).Contains(mouse))
                {
                    current_Vehicle = Gloable.parent.Player1.Stats.selected_Vehicle;
                    // The carousel offset puts the selected vehicle at 530. With a width of 300
                    // and vehicle 2, the offset is 530 - 600 = -70. Setting the target equal to
                    // the offset makes the carousel start at rest instead of scrolling.
                    menuBikeOffset = 530 - menuBikeWidth * current_Vehicle;
                    menuBikeTargetOffset = menuBikeOffset;
                    ChangeMenu(MenuIdentifyer.Vehicle);
                    AdHandler.HideAllAds();
                    CalculateStarRatings();
                }

                // This check is outside the else chain above, so it runs on the same click. It
                // opens the unlock purchase only on Career, without unlock-all, and while world 2
                // or world 3 is still locked.
                if (new Rectangle(300, 500, 180, 220).Contains(mouse) && CurrentMenu == MenuIdentifyer.Career && !Gloable.parent.Player1.Stats.UnlockAllLevels)
                {
                    
                    if (!Gloable.parent.Player1.Stats.UnlockedWorld2 || !Gloable.parent.Player1.Stats.UnlockedWorld3)
                    {
                        ShopHandler.ShowIAP("unlockal");
                    }
                    
                }

                
            }
            // Once erasecounter exceeds 5, debug mode flips and the frame statistics restart.
            // minfps starts at positive infinity so the first measured frame becomes the minimum.
            if (erasecounter > 5f)
            {
                Game1.DebugMode = !Game1.DebugMode;
                erasecounter = 0f;
                Game1.DebugFrams = 0;
                Game1.DebugTimer = 0f;
                Game1.minfps = Single.PositiveInfinity; 
                Game1.maxfps = 0f;
            }

            // counterdt counts down by dt and is reset to 1, clearing count each time it drops
            // below zero.
            counterdt -= dt;
            if (counterdt < 0)
            {
                counterdt = 1; count = 0;
            }
            #region Alerts
            // Guide dialogs are started only while no Guide UI is visible, so an error box and the
            // name prompt never open at the same time.
            if (!Guide.IsVisible)
            {

                // The error box is started before the prompt and InvalidName is cleared at once,
                // so it shows once per rejected name. The prompt follows on a later frame once the
                // box closes.
                if (InvalidName)
                {
                    string title = "Error";
                    string message = "Name is invalid!";
                    List<string> buttons = new List<string>();
                    buttons.Add("Ok");
                    Guide.BeginShowMessageBox(title, message, buttons, 0, MessageBoxIcon.Error, null, null);
                    InvalidName = false;
                }
                else if (!waitforname)
                {
                    // The prompt appears only while PrimaryKey is null or empty. waitforname is
                    // set after a successful start so it is not reopened every frame. If the start
                    // throws, waitforname stays false and the prompt is retried on a later frame.
                    if (Gloable.parent.Player1.Stats.PrimaryKey == null || Gloable.parent.Player1.Stats.PrimaryKey == "")
                    {
                        try
                        {
                            Guide.BeginShowKeyboardInput(PlayerIndex.One, "Enter Your Name", "Please enter a name for leaderboards", "", new AsyncCallback(OnEnterName), null);
                            waitforname = true;
                        }
                        catch { };

                        
                        
                    }
                }

            }
            #endregion
           
        }
        #endregion

        #region Draw Functions


        /// <summary>
        /// Shows the player's own credit balance.
        /// </summary>
        public static void DrawWallet(ref SpriteBatch sb)
        {
            DrawWallet(ref sb, Gloable.parent.Player1.Stats.Credits);
        }
        public static void DrawWallet(ref SpriteBatch sb, int amount)
        {
            // The formatted credit string is rebuilt only when amount differs from lastcredits, so
            // the comma formatting does not run on every frame.
            if (lastcredits != amount)
            {
                //Save Memory by doing all these operation once only when created credits has changed.
                creditString = BelreRo.AddCommasToNumber(amount);
                creditString = "   " + creditString;
                lastcredits = Gloable.parent.Player1.Stats.Credits;
            }
            //Check for interaction 
            if (Gloable.parent.gameMouse.Clicked_Left() && !Gloable.parent.GameMode)
            {
                Point mouse = new Point((int)Gloable.parent.gameMouse.pos.X, (int)Gloable.parent.gameMouse.pos.Y);
                if (new Rectangle(1000, 0, 1280, 180).Contains(mouse) && CurrentMenu != MenuIdentifyer.Shop)
                {
                    ChangeMenu(MenuIdentifyer.Shop);
                    ShopHandler.SelectShop(0);
                    AdHandler.HideAllAds();
                }
            }
            //Draw The Whole Thing! Phew
            sb.Draw(Wallet, WalletPos, Color.White);
            Vector2 stringsize = Gloable.parent.FontPack.GameFont.MeasureString(creditString) * 0.5f;
            // Drawing black one pixel down-right and then white on top gives the number a drop
            // shadow. The same pairing is used for the level line below.
            sb.DrawString(Gloable.parent.FontPack.GameFont, creditString, WalletPos + new Vector2(141, 85), Color.Black, 0f, stringsize, 0.9f, 0, 0f);
            sb.DrawString(Gloable.parent.FontPack.GameFont, creditString, WalletPos + new Vector2(140, 84), Color.White, 0f, stringsize, 0.9f, 0, 0f);

            // The icon sits near the left edge of the centred text, over the three padding spaces
            // added to creditString.
            sb.Draw(CreditIcon, WalletPos + new Vector2(145 - stringsize.X, 65), null, Color.White);
            

            sb.Draw(HelloTexture, WalletPos + new Vector2(15, 150), null, Color.White);
            
            // Name and level are drawn only once a name exists, which OnEnterName sets on the
            // first valid entry.
            if (Gloable.parent.Player1.Stats.Name != null )
            {
                string name = Gloable.parent.Player1.Stats.Name;
                stringsize = Gloable.parent.FontPack.GameFont.MeasureString(name) * 0.5f;
                sb.DrawString(Gloable.parent.FontPack.GameFont, name, WalletPos+new Vector2(140, 245), Color.Black, 0f, stringsize, 0.9f, 0, 0f);

                name = "Level " + Gloable.parent.Player1.Stats.lvl.ToString();
                stringsize = Gloable.parent.FontPack.GameFont.MeasureString(name) * 0.5f;
                sb.DrawString(Gloable.parent.FontPack.GameFont, name, WalletPos + new Vector2(141, 310), Color.Black, 0, stringsize, 0.9f, 0, 0f);
                sb.DrawString(Gloable.parent.FontPack.GameFont, name, WalletPos + new Vector2(140, 309), Color.White, 0, stringsize, 0.9f, 0, 0f);
            }
            
        }
        /// <summary>
        /// Draws the side panel at MenuOffset. The logo is rotated by TranistionRot around its
        /// (130, 20) origin and moves horizontally with the panel.
        /// </summary>
        public static void DrawSideBar(ref SpriteBatch sb)
        {
                sb.Draw(MenuSide, new Vector2(MenuOffset, 0), Color.White);
                sb.Draw(Logo, new Vector2(160 + MenuOffset, 40), null, Color.White, TranistionRot, new Vector2(130, 20), 1f, 0, 0f);

        }
        #endregion
    }
}
