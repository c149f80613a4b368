/*
 * Renders the menu screens for one frame and handles taps on a stage's level-picking screen.
 * DrawMain draws the background, the animated main-menu figure, the side bar and the wallet. It
 * then adds whatever the current menu state needs: a settings icon, a sliding options board,
 * first-visit tutorial panels, world unlock prices and, when one is set, a weekly offer overlay.
 * The drawing reads shared static menu state (CurrentMenu, OptionShowing, MenuOffset, SpecialId,
 * SpecialLines) and the player's saved stats through Gloable.parent. UpdateCurrentStage reads the
 * same player stats and the static CurrentLevel, and starts a race through OnClick when an
 * already-selected level is tapped again.
 */
namespace RenleNex_2_The_Rise_Of_The
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using System;
    using System.Linq;

    public partial class Menu
	{
        /// <summary>
        /// Draws the frame in layers. The shared background, figure, side bar and wallet are issued
        /// first, then the per-menu content, and the weekly offer last, so the overlays come after
        /// the menu they sit over.
        /// </summary>
        public static void DrawMain(ref SpriteBatch sb, float xoff)
        {
            sb.Draw(MainMenu, new Vector2(0, 0), Color.White);
            SpineMainMenu.Draw(ref sb);
            DrawSideBar(ref sb);
            DrawWallet(ref sb);
            // The settings icon moves left while the right-hand in-game menu ad is visible. With
            // MenuOffset 0 it sits at x 660 while the ad shows and at x 1120 otherwise.
            if (CurrentMenu == MenuIdentifyer.Main)
            {
                if (AdHandler.IsAdVisible(Old_School_Racer_2_Android.AdTypes.InGameMenuRight))
                {
                    sb.Draw(TextureSettings, new Vector2(660 - MenuOffset, 570), Color.White);
                }
                else
                {
                    sb.Draw(TextureSettings, new Vector2(1120 - MenuOffset, 570), Color.White);
                }
            }
            else if (CurrentMenu == MenuIdentifyer.Options)
            {
                // whiteboardy is a vertical offset from ClampLerp between -700 and 0, driven by
                // whiteboardanimator. Every element on the options board adds it, so the board
                // texture, text and bars all move together.
                float whiteboardy = ClampLerp(-700, 0, whiteboardanimator);
                sb.Draw(Menu.Leaderboards, new Vector2(350, whiteboardy), Color.White);
                // This is the default heading. Case 2 never changes it, so the tips page is headed
                // "Options".
                string Title = "Options";
                switch (OptionShowing)
                {
                    #region Audio
                    case 0:
                        Title = "Audio";
                        sb.DrawString(Gloable.parent.FontPack.GameFont, "Uses the sliders bellow to set the audio up\njust how you like it.", new Vector2(450, 150 + whiteboardy), Color.Black);
                        // Each slider is a 404x54 dark frame with a 400x50 fill inset by 2 pixels.
                        // The fill width is 400 times the volume, so a volume of 0.5 gives a 200
                        // pixel bar and the number 50 beside it.
                        float vol = 0;
                        float volE = 0;
                        vol = SoundSystem.MusicSystem.Volume;
                        volE = SoundSystem.EffectsSystemClass.Effect_Volume;
                        sb.Draw(Gloable.parent.dottexture, new Rectangle(658, 348 + Convert.ToInt32(whiteboardy), 404, 54), Color.Black * 0.8f);
                        sb.Draw(Gloable.parent.dottexture, new Rectangle(660, 350 + Convert.ToInt32(whiteboardy), (int)(400 * vol), 50), Color.LightBlue);
                        // Using the full measured width as the origin right-aligns the label, so
                        // it ends at x 640, to the left of the bar that starts at 658.
                        sb.DrawString(Gloable.parent.FontPack.GameFont, "Music:", new Vector2(640, 348 + whiteboardy), Color.Black, 0, new Vector2(Gloable.parent.FontPack.GameFont.MeasureString("Music:").X, 0), 1, SpriteEffects.None, 0);
                        sb.DrawString(Gloable.parent.FontPack.GameFont, (vol * 100).ToString(), new Vector2(830, 348 + whiteboardy), Color.Black);
                        sb.Draw(Gloable.parent.dottexture, new Rectangle(658, 448 + Convert.ToInt32(whiteboardy), 404, 54), Color.Black * 0.8f);
                        sb.Draw(Gloable.parent.dottexture, new Rectangle(660, 450 + Convert.ToInt32(whiteboardy), (int)(400 * volE), 50), Color.LightBlue);
                        sb.DrawString(Gloable.parent.FontPack.GameFont, "Effects:", new Vector2(640, 448 + whiteboardy), Color.Black, 0, new Vector2(Gloable.parent.FontPack.GameFont.MeasureString("Effects:").X, 0), 1, SpriteEffects.None, 0);
                        sb.DrawString(Gloable.parent.FontPack.GameFont, (volE * 100).ToString(), new Vector2(830, 446 + whiteboardy), Color.Black);
                        sb.DrawString(Gloable.parent.FontPack.GameFont, "Visuals:", new Vector2(640, 548 + whiteboardy), Color.Black, 0, new Vector2(Gloable.parent.FontPack.GameFont.MeasureString("Visuals:").X, 0), 1, SpriteEffects.None, 0);
                        // The 150 pixel highlight shifts with VideoMode. Mode 0 covers x 675 to
                        // 825 (under Low at 750), mode 1 covers 825 to 975 (Medium at 900), and
                        // mode 2 covers 975 to 1125 (High at 1050).
                        sb.Draw(Gloable.parent.dottexture, new Rectangle(675 + 150 * Gloable.parent.Player1.Stats.VideoMode, 540 + Convert.ToInt32(whiteboardy), 150, 80), Color.LightBlue);
                        // Option labels use half their width as the origin, so each one is centred
                        // on its x coordinate.
                        sb.DrawString(Gloable.parent.FontPack.GameFont, "Low", new Vector2(750, 548+ whiteboardy), Color.Black, 0, new Vector2(Gloable.parent.FontPack.GameFont.MeasureString("Low").X * 0.5f, 0), 1, SpriteEffects.None, 0);                        
                        sb.DrawString(Gloable.parent.FontPack.GameFont, "Medium", new Vector2(900, 548 + whiteboardy), Color.Black, 0, new Vector2(Gloable.parent.FontPack.GameFont.MeasureString("Medium").X * 0.5f, 0), 1, SpriteEffects.None, 0);
                        // When SuportHd is false, the High label is drawn light grey instead of
                        // black.
                        if (Game1.SuportHd)
                        {
                            sb.DrawString(Gloable.parent.FontPack.GameFont, "High", new Vector2(1050, 548 + whiteboardy), Color.Black, 0, new Vector2(Gloable.parent.FontPack.GameFont.MeasureString("High").X * 0.5f, 0), 1, SpriteEffects.None, 0);
                        }
                        else
                        {
                            sb.DrawString(Gloable.parent.FontPack.GameFont, "High", new Vector2(1050, 548 + whiteboardy), Color.LightGray, 0, new Vector2(Gloable.parent.FontPack.GameFont.MeasureString("High").X * 0.5f, 0), 1, SpriteEffects.None, 0);
                        }
                        break;
                    #endregion
                    case 1:
                        #region Notifications
                        Title = "Notifications";
                        sb.DrawString(Gloable.parent.FontPack.GameFont, "Notifications run in the background and\nwill alert you to and multiplayer results\nthat you may have.", new Vector2(450, 160 + whiteboardy), Color.Black);
                        // When notifications are on, the frame is filled light blue with a black
                        // "On". When they are off, only the dark frame shows, with a white "Off"
                        // centred at (800, 425).
                        sb.Draw(Gloable.parent.dottexture, new Rectangle(598, 398 + Convert.ToInt32(whiteboardy), 404, 54), Color.Black * 0.8f);
                        if (Gloable.parent.Player1.Stats.ShowNotifications)
                        {
                            sb.Draw(Gloable.parent.dottexture, new Rectangle(600, 400 + Convert.ToInt32(whiteboardy), 400, 50), Color.LightBlue);
                            sb.DrawString(Gloable.parent.FontPack.GameFont, "On", new Vector2(800, 425 + whiteboardy), Color.Black, 0, Gloable.parent.FontPack.GameFont.MeasureString("On") * 0.5f, 1, SpriteEffects.None, 0);
                        }
                        else
                        {
                            sb.DrawString(Gloable.parent.FontPack.GameFont, "Off", new Vector2(800, 425 + whiteboardy), Color.White, 0, Gloable.parent.FontPack.GameFont.MeasureString("Off") * 0.5f, 1, SpriteEffects.None, 0);
                        }
                        // StartupNotifciationSetting is the value compared against. Whenever the
                        // player's current choice differs from it, a red note says the change
                        // waits for a restart.
                        if (StartupNotifciationSetting != Gloable.parent.Player1.Stats.ShowNotifications)
                        {
                            sb.DrawString(Gloable.parent.FontPack.GameFont, "Setting will not be applied until app is restarted", new Vector2(800, 485 + whiteboardy), Color.Red * 0.8f, 0, Gloable.parent.FontPack.GameFont.MeasureString("Setting will not be applied until app is restarted") * 0.5f, 1, SpriteEffects.None, 0);

                        }
                        break;
                        #endregion
                    case 2:
                        #region TIPS
                        // This page draws its own heading line inside the board and sets its body
                        // text at 0.8 scale.
                        sb.DrawString(Gloable.parent.FontPack.GameFont, "Hints and Tips", new Vector2(450, 150 + whiteboardy), Color.Black);
                        sb.DrawString(Gloable.parent.FontPack.GameFont, "Double Tapping the retry button will restart the level\nfor you.", new Vector2(450, 200 + whiteboardy), Color.Black,0,Vector2.Zero,0.8f,SpriteEffects.None,0);
                        sb.DrawString(Gloable.parent.FontPack.GameFont, "Multiplayer is a great way to level up fast.", new Vector2(450, 310 + whiteboardy), Color.Black, 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0);
                        sb.DrawString(Gloable.parent.FontPack.GameFont, "Earning a higher medal gives you greater Exp than a\nlower one.", new Vector2(450, 370 + whiteboardy), Color.Black,0,Vector2.Zero,0.8f,SpriteEffects.None,0);
                        sb.DrawString(Gloable.parent.FontPack.GameFont, "Buy items like Exp boost to make you level up faster.", new Vector2(450, 480 + whiteboardy), Color.Black, 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0);
                        sb.DrawString(Gloable.parent.FontPack.GameFont, "Old School Racer 2 Version 1.1.0.0\nSupport Email: support@racinggames.example"   , new Vector2(450, 540 + whiteboardy), Color.Black, 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0);

                        break;
                        #endregion
                    case 3:
                        #region Credits
                        // Credits are laid out in two columns: full-size headings with 0.8-scale
                        // names beneath them.
                        Title = "Credits";
                        sb.DrawString(Gloable.parent.FontPack.GameFont, "Main Programmer", new Vector2(450, 150 + whiteboardy), Color.Black);
                        sb.DrawString(Gloable.parent.FontPack.GameFont, "CodeRider", new Vector2(520, 200 + whiteboardy), Color.Black, 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0);
                        sb.DrawString(Gloable.parent.FontPack.GameFont, "Artist", new Vector2(950, 150 + whiteboardy), Color.Black);
                        sb.DrawString(Gloable.parent.FontPack.GameFont, "Alex Novak", new Vector2(880, 200 + whiteboardy), Color.Black, 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0);

                        sb.DrawString(Gloable.parent.FontPack.GameFont, "Audio Programming", new Vector2(430, 270 + whiteboardy), Color.Black);
                        sb.DrawString(Gloable.parent.FontPack.GameFont, "Sam Carter", new Vector2(490, 320 + whiteboardy), Color.Black, 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0);

                        sb.DrawString(Gloable.parent.FontPack.GameFont, "Music & Sound Effects", new Vector2(420, 390 + whiteboardy), Color.Black);
                        sb.DrawString(Gloable.parent.FontPack.GameFont, "Chris Walker", new Vector2(490, 440 + whiteboardy), Color.Black, 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0);

                        sb.DrawString(Gloable.parent.FontPack.GameFont, "Level Design", new Vector2(900, 270 + whiteboardy), Color.Black);
                        sb.DrawString(Gloable.parent.FontPack.GameFont, "CodeRider", new Vector2(940, 320 + whiteboardy), Color.Black, 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0);
                        sb.DrawString(Gloable.parent.FontPack.GameFont, "Nightowl Z", new Vector2(870, 350 + whiteboardy), Color.Black, 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0);

                        sb.DrawString(Gloable.parent.FontPack.GameFont, "Testers", new Vector2(940, 400 + whiteboardy), Color.Black);
                        sb.DrawString(Gloable.parent.FontPack.GameFont, "Jordan Reed", new Vector2(920, 445 + whiteboardy), Color.Black, 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0);
                        sb.DrawString(Gloable.parent.FontPack.GameFont, "Nightowl Z", new Vector2(870, 480 + whiteboardy), Color.Black, 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0);
                        sb.DrawString(Gloable.parent.FontPack.GameFont, "Casey Moore", new Vector2(890, 510 + whiteboardy), Color.Black, 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0);
                        sb.DrawString(Gloable.parent.FontPack.GameFont, "Taylor Brooks", new Vector2(920, 540 + whiteboardy), Color.Black, 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0);
                        sb.DrawString(Gloable.parent.FontPack.GameFont, "Morgan Hale", new Vector2(920, 570 + whiteboardy), Color.Black, 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0);

                        sb.DrawString(Gloable.parent.FontPack.GameFont, "Special Thanks", new Vector2(470, 500 + whiteboardy), Color.Black);
                        sb.DrawString(Gloable.parent.FontPack.GameFont, "AppCampus", new Vector2(510, 545 + whiteboardy), Color.Black, 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0);
                        sb.DrawString(Gloable.parent.FontPack.GameFont, "Dana Price", new Vector2(500, 580 + whiteboardy), Color.Black, 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0);
                        break;
                        #endregion
                }
                // The heading is drawn after the switch so each case can set Title first. It is
                // centred at x 800 by using half its size as the origin, and tilted by 0.06
                // radians.
                sb.DrawString(Gloable.parent.FontPack.GameFontLarge, Title, new Vector2(800, 80 + whiteboardy), Color.Black, 0.06f, Gloable.parent.FontPack.GameFontLarge.MeasureString(Title) * 0.5f, 1, SpriteEffects.None, 0);
            }
            // Each case shows its tutorial panel only while the matching stats flag (Intro,
            // WorldSelection or StageSelection) is false. HideAllAds is called on every frame that
            // a panel is drawn.
            switch (CurrentMenu)
            {
                //draw intro menu
                case MenuIdentifyer.Main:
                    if (!Gloable.parent.Player1.Stats.Intro)
                    {
                        AdHandler.HideAllAds();
                        sb.Draw(Menu.Leaderboards, new Vector2(350, 0), Color.White);
                        // Using the whole measured size as the origin puts the string's
                        // bottom-right corner at (900, 125), with a slight rotation.
                        sb.DrawString(Gloable.parent.FontPack.GameFontLarge, "Tutorial", new Vector2(900, 125), Color.White, 0.07f, Gloable.parent.FontPack.GameFontLarge.MeasureString("Tutorial"), 1, SpriteEffects.None, 0);
                        sb.DrawString(Gloable.parent.FontPack.GameFontLarge, "Welcome to Old School Racer 2", new Vector2(420, 170), Color.Black);
                        sb.DrawString(Gloable.parent.FontPack.GameFont, "Select 'Career' to start racing, earning credits\nand levelling up.", new Vector2(420, 250), Color.Black);
                        sb.DrawString(Gloable.parent.FontPack.GameFont, "Multiplayer will be unlocked when you reach\nlevel 5.", new Vector2(420, 400), Color.Black);

                        sb.DrawString(Gloable.parent.FontPack.GameFontLarge, "Tap the screen to continue", new Vector2(500, 550), Color.Black);
                    }
                    break;
                //draw world selection menu
                case MenuIdentifyer.Career:
                    if (!Gloable.parent.Player1.Stats.WorldSelection)
                    {
                        AdHandler.HideAllAds();
                        sb.Draw(Menu.Leaderboards, new Vector2(350, 0), Color.White);
                        sb.DrawString(Gloable.parent.FontPack.GameFontLarge, "Tutorial", new Vector2(900, 125), Color.White, 0.07f, Gloable.parent.FontPack.GameFontLarge.MeasureString("Tutorial"), 1, SpriteEffects.None, 0);
                        sb.DrawString(Gloable.parent.FontPack.GameFontLarge, "World Selection", new Vector2(420, 170), Color.Black);
                        sb.DrawString(Gloable.parent.FontPack.GameFont, "Select which world you want to play.\n\nEach world will look and feel different.\n\nMore worlds are coming in future updates.", new Vector2(420, 250), Color.Black);

                        sb.DrawString(Gloable.parent.FontPack.GameFontLarge, "Tap the screen to continue", new Vector2(500, 550), Color.Black);
                    }
                    else
                    {
                        // The unlock prices for worlds 2 and 3 appear only while that world is
                        // locked and UnlockAllLevels is off. They shift by plus MenuOffset, the
                        // opposite sign from the settings icon.
                        if (!Gloable.parent.Player1.Stats.UnlockedWorld2 && !Gloable.parent.Player1.Stats.UnlockAllLevels)
                        {
                            sb.Draw(CreditIcon, new Vector2(100 + MenuOffset, 455), Color.White);
                            sb.DrawString(Gloable.parent.FontPack.GameFont, "10,000", new Vector2(135 + MenuOffset, 450), Color.Black,0,Vector2.Zero,0.8f,SpriteEffects.None,0);
                        }
                        if (!Gloable.parent.Player1.Stats.UnlockedWorld3 && !Gloable.parent.Player1.Stats.UnlockAllLevels)
                        {
                            sb.Draw(CreditIcon, new Vector2(100 + MenuOffset, 555), Color.White);
                            sb.DrawString(Gloable.parent.FontPack.GameFont, "25,000", new Vector2(135 + MenuOffset, 550), Color.Black, 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0);
                        }
                    }
                    break;
                //draw level selection menu
                case MenuIdentifyer.StageSelect:


                    if (!Gloable.parent.Player1.Stats.StageSelection)
                    {
                        AdHandler.HideAllAds();
                        sb.Draw(Menu.Leaderboards, new Vector2(350, 0), Color.White);
                        sb.DrawString(Gloable.parent.FontPack.GameFontLarge, "Tutorial", new Vector2(900, 125), Color.White, 0.07f, Gloable.parent.FontPack.GameFontLarge.MeasureString("Tutorial"), 1, SpriteEffects.None, 0);
                        sb.DrawString(Gloable.parent.FontPack.GameFontLarge, "Stage Selection", new Vector2(420, 170), Color.Black);
                        sb.DrawString(Gloable.parent.FontPack.GameFont, "Each world has 4 stages to play through.\n\nWhen you have completed a stage the next\nstage will automatically unlock.", new Vector2(420, 250), Color.Black);
                        sb.DrawString(Gloable.parent.FontPack.GameFontLarge, "Tap the screen to continue", new Vector2(500, 550), Color.Black);
                    }
                    break;
            }
            // The offer needs both a chosen product index and a non-empty product list. With an
            // empty list nothing is drawn, even when SpecialId is set.
            if (SpecialId != -1 && ShopHandler.Products.Count > 0)
            {

                sb.Draw(Gloable.parent.dottexture, new Rectangle(300, 100, 680, 520), Color.Black * 0.8f);
                sb.DrawString(Gloable.parent.FontPack.GameFontLarge, "Weekly Offer", new Vector2(640, 150), Color.White, 0, Gloable.parent.FontPack.GameFontLarge.MeasureString("Weekly Offer") * 0.5f, 1, SpriteEffects.None, 0);
                // SpecialLines caches the offer text split into lines. While it is null, the text
                // is built from the product's Description plus a blank line and the price, and the
                // method returns. On that frame only the dark backing and the title appear; the
                // lines and buttons start on the next frame.
                if (SpecialLines == null)
                {
                    string des = ShopHandler.Products[SpecialId].Description;
                    des += "\n\nGet It Now For Only " + ShopHandler.Products[SpecialId].Price;
                    SpecialLines = des.Split('\n');
                    return;
                }
                // Lines are centred on x 640 and spaced 35 pixels apart from y 220. A one-line
                // description gives three entries (description, blank, price) at y 220, 255 and
                // 290.
                for (int i = 0; i < SpecialLines.Length; i++)
                {
                    sb.DrawString(Gloable.parent.FontPack.GameFont, SpecialLines[i], new Vector2(640, 220 + (i * 35)), Color.White, 0, Gloable.parent.FontPack.GameFont.MeasureString(SpecialLines[i]) * 0.5f, 0.9f, SpriteEffects.None, 0);
                }
                // Three 220x110 button panels with 10 pixel gaps span x 300 to 980, the same width
                // as the dark backing.
                sb.Draw(Gloable.parent.dottexture, new Rectangle(300, 500, 220, 110), Color.Silver * 0.3f);
                sb.Draw(Gloable.parent.dottexture, new Rectangle(530, 500, 220, 110), Color.Silver * 0.3f);
                sb.Draw(Gloable.parent.dottexture, new Rectangle(760, 500, 220, 110), Color.Silver * 0.3f);
                sb.DrawString(Gloable.parent.FontPack.GameFont, "Buy Now", new Vector2(330, 525), Color.White);
                sb.DrawString(Gloable.parent.FontPack.GameFont, "No Thanks", new Vector2(550, 525), Color.White);
                sb.DrawString(Gloable.parent.FontPack.GameFont, " Hide Offers\nPermanently", new Vector2(760, 500), Color.White);

            }
        }
        static void UpdatePlay(float dt)
        {
        }
        static void DrawPlay(ref SpriteBatch sb, float xoff)
        {

        }
        /// <summary>
        /// Handles a left click on a stage's level screen. While LevelSelection is false, a click
        /// only marks that tutorial as seen, so the dismissing click never selects a level. After
        /// that, each of five hit boxes selects its level on the first tap. Tapping the level that
        /// is already selected calls OnClick("Race").
        /// </summary>
        static void UpdateCurrentStage(float dt)
        {
            if (Gloable.parent.gameMouse.Clicked_Left())
            {
                if (!Gloable.parent.Player1.Stats.LevelSelection)
                {
                    Gloable.parent.Player1.Stats.LevelSelection = true;
                }
                else
                {
                    // The mouse position is truncated to integers for Rectangle.Contains.
                    Point MousePos = new Point((int)Gloable.parent.gameMouse.pos.X, (int)Gloable.parent.gameMouse.pos.Y);
                    // Level 0 has no unlock check, so it can always be selected and raced.
                    if (new Rectangle(430, 435, 120, 120).Contains(MousePos))
                    {
                        if (CurrentLevel == 0)
                        {
                            OnClick("Race");
                        }
                        CurrentLevel = 0;
                    }
                    // For CurrentWorld 100 the stage is the first stage of
                    // LevelStatsHandler.TheGames. Otherwise it comes from Worlds, indexed by
                    // Current_World and Current_Stage. The stage's NumberOfLevelsUnlocked gates
                    // levels 1 to 4.
                    Stage cur = null;
                    if (CurrentWorld == 100)
                    {
                        cur = LevelStatsHandler.TheGames.Stages[0];
                    }
                    else
                    {
                        cur = LevelStatsHandler.Worlds[Current_World].Stages[Current_Stage];
                    }
                    // Level n (1 to 4) needs NumberOfLevelsUnlocked greater than n minus 1. With 2
                    // unlocked, levels 0, 1 and 2 respond and taps on 3 and 4 are ignored. The
                    // checks are separate ifs run in order, so a tap inside two boxes runs both
                    // and the later assignment wins. The level 1 and level 2 boxes share pixels
                    // around (672, 422).
                    if (new Rectangle(555, 305, 120, 120).Contains(MousePos) && cur.NumberOfLevelsUnlocked > 0)
                    {
                        // The comparison runs before the assignment, so only a second tap on the
                        // same level starts the race; a first tap just moves the selection.
                        if (CurrentLevel == 1)
                        {
                            OnClick("Race");
                        }
                        CurrentLevel = 1;
                    }
                    // Same pattern as above: level 2 needs at least 2 unlocked levels, and a
                    // repeat tap on it starts the race.
                    if (new Rectangle(670, 420, 120, 120).Contains(MousePos) && cur.NumberOfLevelsUnlocked > 1)
                    {
                        if (CurrentLevel == 2)
                        {
                            OnClick("Race");
                        }
                        CurrentLevel = 2;
                    }
                    // Level 3 needs at least 3 unlocked levels; its box sits higher, at y 185.
                    if (new Rectangle(816, 185, 120, 120).Contains(MousePos) && cur.NumberOfLevelsUnlocked > 2)
                    {
                        if (CurrentLevel == 3)
                        {
                            OnClick("Race");
                        }
                        CurrentLevel = 3;
                    }
                    // Level 4 needs at least 4 unlocked levels, which is the largest count these
                    // checks test.
                    if (new Rectangle(1035, 295, 120, 120).Contains(MousePos) && cur.NumberOfLevelsUnlocked > 3)
                    {
                        if (CurrentLevel == 4)
                        {
                            OnClick("Race");
                        }
                        CurrentLevel = 4;
                    }
                }
            }
        }
    }
}
