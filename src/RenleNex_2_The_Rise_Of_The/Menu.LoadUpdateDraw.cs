/*
 * Loads the menu art and Spine animations, runs each frame's menu logic, draws the current menu
 * with its overlays, starts levels, and drives the splash screen and the multiplayer results
 * panel. All of these methods share the static fields of the partial Menu class, such as
 * CurrentMenu, the PreviousMenus stack, Flasher, splashtimer and animator. LoadContent has to run
 * before the splash logic, because it creates SplashScreen and SpineMainMenu. Update then handles
 * the back button before it updates Menus[CurrentMenu], so the active menu sees any change of
 * screen in the same frame. The splash update ends by switching CurrentMenu to Main and pushing
 * Splash onto the back stack.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.IO;
using SoundSystem;

namespace RenleNex_2_The_Rise_Of_The
{
    public partial class Menu
    {
        /// <summary>
        /// Decodes an image file from the title container and redraws it into a render target of
        /// the same size, in two passes. The first pass writes only RGB, scaled by source alpha.
        /// The second pass writes only alpha, copied unchanged. The result holds colours
        /// premultiplied by their alpha. The decoded texture and the SpriteBatch are disposed, and
        /// the caller gets the render target.
        /// </summary>
        public static Texture2D LoadTextureStream(string loc)
        {
            Stream st = TitleContainer.OpenStream(loc);
            Texture2D tempTexture = null;
            // The using block disposes the stream once FromStream has read it.
            using (st) { tempTexture = Texture2D.FromStream(Gloable.parent.GraphicsDevice, st); }
            RenderTarget2D renderTarget = new RenderTarget2D(Gloable.parent.GraphicsDevice, tempTexture.Width, tempTexture.Height);
            Gloable.parent.GraphicsDevice.SetRenderTarget(renderTarget);
            // The target is cleared to black first. Both blend states use Blend.Zero for the
            // destination, so the clear colour never mixes into the result.
            Gloable.parent.GraphicsDevice.Clear(Color.Black);
            // Colour pass: the source factor is SourceAlpha and the destination factor is Zero. A
            // texel with red 200 and alpha 128 is therefore written as roughly 100 red. Alpha is
            // left out of ColorWriteChannels here.
            BlendState bs = new BlendState();
            bs.ColorWriteChannels = ColorWriteChannels.Red | ColorWriteChannels.Green | ColorWriteChannels.Blue;
            bs.AlphaDestinationBlend = Blend.Zero;
            bs.ColorDestinationBlend = Blend.Zero;
            bs.AlphaSourceBlend = Blend.SourceAlpha;
            bs.ColorSourceBlend = Blend.SourceAlpha;
            SpriteBatch sb = new SpriteBatch(Gloable.parent.GraphicsDevice);
            sb.Begin(Microsoft.Xna.Framework.Graphics.SpriteSortMode.Immediate, bs);
            sb.Draw(tempTexture, tempTexture.Bounds, Color.White);
            sb.End();
            // Alpha pass: with One and Zero and only the Alpha channel writable, the texel's alpha
            // is copied as is and the RGB from the first pass is kept.
            sb.Begin(Microsoft.Xna.Framework.Graphics.SpriteSortMode.Immediate, new BlendState() { ColorWriteChannels = ColorWriteChannels.Alpha, AlphaDestinationBlend = Blend.Zero, ColorDestinationBlend = Blend.Zero, AlphaSourceBlend = Blend.One, ColorSourceBlend = Blend.One });
            sb.Draw(tempTexture, tempTexture.Bounds, Color.White);
            sb.End();
            // Restores the back buffer as the target. Without this, later drawing would keep going
            // into the returned texture.
            Gloable.parent.GraphicsDevice.SetRenderTarget(null);
            sb.Dispose();
            tempTexture.Dispose();
            return renderTarget;


        }

        /// <summary>
        /// Sets up the Spine renderer first, since the SpineMenu instances below load their data
        /// afterwards. The splash and pause animations are set not to loop, while the main menu
        /// animation loops. SpineMapMenu is created here but given no content.
        /// </summary>
        public static void LoadContent(ContentManager Content)
        {
            SpineMenu.InitializeRender();

            SutCaseBottom = Content.Load<Texture2D>("imgs\\gui\\menu\\upgrades\\sutcasebottom");
            SutCaseTop = Content.Load<Texture2D>("imgs\\gui\\menu\\upgrades\\sutcasetop");
            CreditIcon = Content.Load<Texture2D>("imgs\\gui\\menu\\credit_icon");
            HelloTexture = Content.Load<Texture2D>("imgs\\gui\\menu\\hello");
            SplashScreen = new SpineMenu();
            SplashScreen.LoadContent("engine");
            SplashScreen.SetAnimation("start", false);
            SpineMainMenu = new SpineMenu();
            SpineMainMenu.LoadContent("mainmenu");
            SpineMainMenu.SetAnimation("animation", true);
            TextureSettings = Content.Load<Texture2D>("imgs\\gui\\menu\\settings");
            LevelSelectedIndicator = Content.Load<Texture2D>("imgs\\gui\\menu\\indicator");
            Logo = Content.Load<Texture2D>("imgs\\gui\\menu\\logo");
            MenuSide = Content.Load<Texture2D>("imgs\\gui\\menu\\menu");
            Medals = Content.Load<Texture2D>("imgs\\gui\\medals");
            XMarksTheSpot = Content.Load<Texture2D>("imgs\\gui\\xmark");
            TextureStar = Content.Load<Texture2D>("imgs\\gui\\Star");
            UpgradeIcon = Content.Load<Texture2D>("imgs\\gui\\menu\\upgradeicon");
            MenuPausedTitle = Content.Load<Texture2D>("imgs\\gui\\menu\\paused\\title");
            MenuPausedPlate = Content.Load<Texture2D>("imgs\\gui\\menu\\paused\\plate");
            MenuPausedChain = Content.Load<Texture2D>("imgs\\gui\\menu\\paused\\chain");
            splash = Content.Load<Texture2D>("imgs\\gui\\Splash");
            Wallet = Content.Load<Texture2D>("imgs\\gui\\menu\\wallet");
            Divider = Content.Load<Texture2D>("imgs\\gui\\menu\\menudivider");
            MainMenu = Content.Load<Texture2D>("imgs\\gui\\menu\\mainmenu");
            StageSelect = Content.Load<Texture2D>("imgs\\gui\\menu\\StageSelect");
            VehicleSelect = Content.Load<Texture2D>("imgs\\gui\\menu\\vehicleselect");
            Leaderboards = Content.Load<Texture2D>("imgs\\gui\\menu\\leaderboard");
            BeltAnimation = Content.Load<Texture2D>("imgs\\gui\\menu\\beltanimation2");
            SpineMapMenu = new SpineMenu();
            SpinePauseMenu = new SpineMenu();
            SpinePauseMenu.LoadContent("pause menu");
            SpinePauseMenu.SetAnimation("down", false);
            


            // Adds nine MenuBike entries, with indexes 0 to 8. The bikes list is not cleared, so
            // each further call would append nine more.
            for (int i = 0; i < 9; i++)
            {
                bikes.Add(new MenuBike(i, Content));
            }
        }

        public static void Update(float dt)
        {
            
            // Mouse input goes through update(ref C) only when UpdateMenuTranistion returns false.
            // Otherwise GetLastState is called, which is the same call used after a back-button
            // click below.
            if (!UpdateMenuTranistion(dt))
            {
                Gloable.parent.gameMouse.update(ref C);
            }
            else
            {
                Gloable.parent.gameMouse.GetLastState();
            }

            // Deferred save: it waits until the splash is over, the player has a name and
            // ProfileData is not busy. SaveSoon stays true until Save returns true, so a failed
            // save is tried again on the next frame.
            if (SaveSoon && CurrentMenu != MenuIdentifyer.Splash && (Gloable.parent.Player1.Stats.Name != null) && !ProfileData.isbussy)
            {
                SaveSoon = !Save();
            }
            // Flasher grows with time and drops by 2 once it passes 1, so it cycles in about -1 to
            // 1. For example, 1.05 becomes -0.95. Squaring it elsewhere gives an alpha that pulses
            // between 0 and 1.
            Flasher += dt;
            if (Flasher > 1.0f) { Flasher -= 2; }

            if (Gloable.parent.gameMouse.Clicked_Left())
            {
                Point p = new Point((int)Gloable.parent.gameMouse.pos.X, (int)Gloable.parent.gameMouse.pos.Y);
                // This hit area covers x 1140–1279 and y 0–79 in 1280×720 space, around the back
                // texture that Draw places at 1180,0.
                if (new Rectangle(1140, 0, 140, 80).Contains(p))
                {
                    BackButton.Set();
                    Gloable.parent.gameMouse.GetLastState();
                }
            }

            // The back action is resolved in priority order: a multiplayer search, an active
            // multiplayer session, the upgrade tutorial, upgrade selection, the vehicle screen,
            // and finally popping the menu stack. The two multiplayer cases return early, so
            // Menus[CurrentMenu].Update is skipped for that frame.
            if (BackButton.IsPressed)
            {
                
                EffectsSystemClass.MenuBack.Play(0.5f,0,0);
                // Cancelling a search pops the stack only when the Session screen is showing. Both
                // the search flag and the multiplayer flag are cleared either way.
                if (Multiplayer.Session.Searching)
                {
                    if (CurrentMenu == MenuIdentifyer.Session)
                    {
                        CurrentMenu = PreviousMenus.Pop();
                    }

                    Multiplayer.Session.Searching = false;
                    Multiplayer.Active = false;
                    return;
                }

                if (Multiplayer.Active)
                {
                    if (CurrentMenu == MenuIdentifyer.Session)
                    {
                        CurrentMenu = PreviousMenus.Pop();
                    }

                    Multiplayer.Active = false;
                    return;
                }


                if (showUpgradeTutorial)
                {
                    showUpgradeTutorial = false;
                }

                else if (SelectUpgrade)
                {

                    SelectUpgrade = false;
                    // Re-centres the bike strip on the current vehicle. With menuBikeWidth 350 and
                    // vehicle 2, the offset is 530 - 700 = -170. Setting the target to the same
                    // value stops any scroll animation.
                    menuBikeOffset = 530 - current_Vehicle * menuBikeWidth;
                    menuBikeTargetOffset = menuBikeOffset;
                    
                }
                else if (CurrentMenu == MenuIdentifyer.Vehicle)
                {
                    // The highlighted vehicle is kept only if the player owns it. SaveSoon then
                    // lets the deferred block above write the profile on a later frame.
                    if (Gloable.parent.Player1.Stats.VehiclesOwned.Contains(current_Vehicle))
                    {
                        Gloable.parent.Player1.Stats.selected_Vehicle = current_Vehicle;

                        SaveSoon = true;
                    }
                    PreviousMenu();
                }
                else if (PreviousMenus.Count > 0)
                {
                    PreviousMenu();

                    // Rebuilds the stage list for the world being returned to, with one item per
                    // stage labelled "Stage 1", "Stage 2" and so on.
                    if (TheNewMenu == MenuIdentifyer.StageSelect)
                    {
                        Menus[MenuIdentifyer.StageSelect].ClearMenuItems();
                        for (int i = 0; i < LevelStatsHandler.Worlds[CurrentWorld].Stages.Count; i++)
                        {
                            Menus[MenuIdentifyer.StageSelect].AddMenuItem("Stage " + (i + 1));
                        }
                        // Starts at 1, so this loop never locks the first stage. Stage i opens
                        // once stage i-1 has more than 4 levels unlocked, or when UnlockAllLevels
                        // is set. For example, 5 unlocked levels in stage 0 open item 1, but 4 do
                        // not.
                        for (int i = 1; i < LevelStatsHandler.Worlds[CurrentWorld].Stages.Count; i++)
                        {
                            if (LevelStatsHandler.Worlds[CurrentWorld].Stages[i - 1].NumberOfLevelsUnlocked > 4 || Gloable.parent.Player1.Stats.UnlockAllLevels)
                                Menus[MenuIdentifyer.StageSelect].items[i].Locked = false;
                            else
                                Menus[MenuIdentifyer.StageSelect].items[i].Locked = true;
                        }
                    }

                    if (TheNewMenu == MenuIdentifyer.Career)
                    {
                        if (Gloable.parent.Player1.Stats.UnlockedWorld2 || Gloable.parent.Player1.Stats.UnlockAllLevels)
                            Menus[MenuIdentifyer.Career].items[1].Locked = false;
                        else
                            Menus[MenuIdentifyer.Career].items[1].Locked = true;
                    }

                    // Sits outside the TheNewMenu checks, so the Career item 2 lock is refreshed
                    // on every pop of the stack, whichever menu comes back.
                    if (Gloable.parent.Player1.Stats.UnlockedWorld3 || Gloable.parent.Player1.Stats.UnlockAllLevels)
                        Menus[MenuIdentifyer.Career].items[2].Locked = false;
                    else
                        Menus[MenuIdentifyer.Career].items[2].Locked = true;

                }

            }
            

            // Runs after the back handling, so it updates whichever menu is current after any pop.
            Menus[CurrentMenu].Update(dt);
        }

        public static void Draw(ref SpriteBatch sb)
        {

            // Overlays are drawn after the menu, so they sit on top of it.
            Menus[CurrentMenu].Draw(ref sb);

            
            if (IsRestoringIap)
            {
                if (CurrentMenu != MenuIdentifyer.Splash)
                {
                    // Dims the whole 1280×720 screen to 80% black, using dottexture stretched over
                    // the full rectangle.
                    sb.Draw(Gloable.parent.dottexture, new Rectangle(0, 0, 1280, 720), Color.Black * 0.8f);
                    sb.DrawString(Gloable.parent.FontPack.GameFontLarge, "Restoring In App Purchases", new Vector2(640, 360), Color.White, 0, Gloable.parent.FontPack.GameFontLarge.MeasureString("Restoring In App Purchases") * 0.5f, 1, SpriteEffects.None, 0);
                    string str = "";
                    // The number of dots follows Flasher. The loop runs while i < Flasher*3+2,
                    // which gives no dots at Flasher -1, 2 at 0, 4 at 0.5 and 5 near 1.
                    for (int i = 0; i < Flasher * 3 + 2; i++)
                        str += ". ";
                    sb.DrawString(Gloable.parent.FontPack.GameFontLarge, str, new Vector2(640, 400), Color.White, 0, Gloable.parent.FontPack.GameFontLarge.MeasureString(str) * 0.5f, 1, SpriteEffects.None, 0);
                }
            }

            if(CurrentMenu != MenuIdentifyer.Splash )
                sb.Draw(Gloable.parent.backTexture, new Vector2(1180, 0), Color.White);
        }

        /// <summary>
        /// Tests whether a content file can be opened. The stream is disposed straight away, and
        /// any exception, such as a missing file, gives false.
        /// </summary>
        public static bool CheckLevel(string pathname)
        {
            

            try { using (TitleContainer.OpenStream(pathname))
            {
                return true;
                } }
            catch(Exception)
            {
                return false;
            }
        }

        private static void LoadLevel(string pathname)
        {
            // A multiplayer session takes the world, stage and level from Multiplayer.Session
            // instead of the menu selection. Levels are looked up through each stage's LevelIds
            // list, not by index directly.
            if(Multiplayer.Active)
            {

                LevelStatsHandler.CurrentLevel = LevelStatsHandler.Levels[LevelStatsHandler.Worlds[Multiplayer.Session.world].Stages[Multiplayer.Session.stage].LevelIds[Multiplayer.Session.level]];
                Gloable.parent.Mode = LevelStatsHandler.Levels[LevelStatsHandler.Worlds[Multiplayer.Session.world].Stages[Multiplayer.Session.stage].LevelIds[Multiplayer.Session.level]].Mode;
            }
            else
            {
                // World 100 uses stage 0 of TheGames. The switch then overrides the mode and
                // tutorial by CurrentLevel. Case 3 keeps the level's own mode and sets only the
                // tutorial, and values outside 0 to 4 leave both as set above.
                if(CurrentWorld == 100)
                {
                    LevelStatsHandler.CurrentLevel = LevelStatsHandler.Levels[LevelStatsHandler.TheGames.Stages[0].LevelIds[Current_Level]];
                    Gloable.parent.Mode = LevelStatsHandler.Levels[LevelStatsHandler.TheGames.Stages[0].LevelIds[Current_Level]].Mode;
                    switch(CurrentLevel)
                    {
                        case 0: Gloable.parent.Mode = RaceType.Rotator; Gloable.parent.CurrentTutoial = TutorialShowing.Rotator; break;
                        case 1: Gloable.parent.Mode = RaceType.LongJump;                      Gloable.parent.CurrentTutoial = TutorialShowing.LongJump; break;
                        case 2: Gloable.parent.Mode = RaceType.Hill_Climb; Gloable.parent.CurrentTutoial = TutorialShowing.HillClimb; break;
                        case 3: Gloable.parent.CurrentTutoial = TutorialShowing.BallSpd; break;
                        case 4: Gloable.parent.Mode = RaceType.Ball;          Gloable.parent.CurrentTutoial = TutorialShowing.BallDist; break;
                    }
                }
                else
                {
                    // Test drives always use Levels[0], whatever world or stage is selected.
                    if (Gloable.parent.isTestDrive)
                    {
                        LevelStatsHandler.CurrentLevel = LevelStatsHandler.Levels[0];
                        Gloable.parent.Mode = LevelStatsHandler.Levels[0].Mode;
                    }
                    else
                    {
                        LevelStatsHandler.CurrentLevel = LevelStatsHandler.Levels[LevelStatsHandler.Worlds[CurrentWorld].Stages[CurrentStage].LevelIds[Current_Level]];
                        Gloable.parent.Mode = LevelStatsHandler.Levels[LevelStatsHandler.Worlds[CurrentWorld].Stages[CurrentStage].LevelIds[Current_Level]].Mode;

                        
                    }

                }
            }
                      
            // The file is loaded only after CurrentLevel and Mode are set. Then the per-run credit
            // counter, its display string and CheckMedal are reset for the new run.
            Gloable.parent.LevelSavingLoading.Load(pathname,true);
            Gloable.parent.Player1.CreditsThisRun = 0;
            CreditsThisRun = "0";
            CheckMedal = false;
        }

        /// <summary>
        /// Splash state machine. State 0 covers the first 0.2 s. State 1 runs until 3 s. State 2
        /// loops the animation and waits for a click. State 3 plays "end" while splashtimer counts
        /// down from 1, and once it drops below 0 the screen hands over to the main menu.
        /// </summary>
        private static void UpdateSplash(float dt)
        {
            // The saved video mode is applied once, on the first splash update.
            if (!HaveSetVideoMode)
            {
                HaveSetVideoMode = true;
                Gloable.parent.SetVideoMode(Gloable.parent.Player1.Stats.VideoMode);
            }
            if (splashscreenstate == 3)
            {
                SpineMainMenu.Update();
                splashtimer -= dt;
                if (splashtimer < 0)
                {
                    GameIsLoaded = true;
                    // The HUD scales to the device width relative to 1280, so a 1920-wide device
                    // gives 1.5.
                    float scale = Game1.DeviceSize.X / 1280.0f;
                    HUD.SetScale(scale);
                    splashtimer = 0;
                    splashscreenstate = 0;
                    SplashScreen.SetAnimation("start", false);
                    CurrentMenu = MenuIdentifyer.Main;
                    // Splash is pushed below Main on the back stack.
                    PreviousMenus.Push(MenuIdentifyer.Splash);
                    if (!HaveInitalizedShop)
                    {
                        HaveInitalizedShop = true;
                    }
                    EffectsSystemClass.MenuUpgrade.Play(0.3f, 0f, 0f);
                    MusicSystem.ChangePlayList("Menu");
                    MusicSystem.Start();

                    // Main menu item 1 is unlocked in both branches. Only item 3 depends on the
                    // player reaching level 5 or having UnlockAllLevels set.
                    if (Gloable.parent.Player1.Stats.lvl >= 5 || Gloable.parent.Player1.Stats.UnlockAllLevels)
                    {


                        Menus[MenuIdentifyer.Main].items[1].Locked = false;
                        Menus[MenuIdentifyer.Main].items[3].Locked = false;

                    }

                    else
                    {
                        Menus[MenuIdentifyer.Main].items[1].Locked = false;
                        Menus[MenuIdentifyer.Main].items[3].Locked = true;
                    }


                }
                SplashScreen.Update();
            }
            else
            {
                splashtimer += dt;
                // During the first 0.2 s the state stays at 0 and the splash animation is not
                // advanced.
                if (splashtimer > 0.2f)
                {
                    if (splashscreenstate == 0) { splashscreenstate = 1; }

                    if (splashtimer > 3)
                    {
                        if (splashscreenstate != 2)
                        {
                            splashscreenstate = 2;
                            SplashScreen.SetAnimation("loop", true);
                        }

                        if (Gloable.parent.gameMouse.Clicked_Left())
                        {
                            // A click after 3 s sets the timer to 1 for the countdown in state 3,
                            // which makes the fade-out last one second.
                            splashtimer = 1;
                            splashscreenstate = 3;
                            SplashScreen.SetAnimation("end", false);
                        }
                    }
                    SplashScreen.Update();
                }
                else { splashscreenstate = 0; }

                // Holding L at any splash stage before state 3 turns on LevelEditorMode.
                if (Gloable.parent.kb.IsKeyDown(Keys.L))
                {
                    Gloable.parent.LevelEditorMode = true;

                }
            }
        }

        private static void DrawSplash(ref SpriteBatch sb, float xoff)
        {
            // In state 3 the main menu is drawn under the splash image, whose alpha is
            // splashtimer. It falls from 1 to 0, fading the splash out.
            if (splashscreenstate == 3)
            {
                DrawMain(ref sb,0);
                sb.Draw(splash, Vector2.Zero, Color.White * splashtimer);

            }
            else
                sb.Draw(splash, Vector2.Zero, Color.White);
            SplashScreen.Draw(ref sb);
            // The prompt appears after 3 s and is drawn twice, a black copy offset by one pixel
            // and a white copy above it. Both use Flasher squared as alpha. In state 3 splashtimer
            // is at most 1, so the prompt is hidden there.
            if (splashtimer > 3)
            {
                sb.DrawString(Gloable.parent.FontPack.GameFontLarge, "Tap Screen To Start", new Vector2(641, 101), Color.Black * (Flasher * Flasher), 0, Gloable.parent.FontPack.GameFontLarge.MeasureString("Tap Screen To Start") * 0.5f, 1, SpriteEffects.None, 0);
                sb.DrawString(Gloable.parent.FontPack.GameFontLarge, "Tap Screen To Start", new Vector2(639, 99), Color.White * (Flasher * Flasher), 0, Gloable.parent.FontPack.GameFontLarge.MeasureString("Tap Screen To Start") * 0.5f, 1, SpriteEffects.None, 0);
            }
        }

        private static void UpdateMultiplayer(float dt)
        {
            // whiteboardanimator moves toward 0 when the target menu is Main and toward 1
            // otherwise, at 6 units per second, so a full slide takes about 1/6 s. It is only
            // clamped on the frame after it passes a bound.
            if (TheNewMenu == MenuIdentifyer.Main)
            {
                if (whiteboardanimator <= 0)
                    whiteboardanimator = 0;
                else
                    whiteboardanimator -= dt * 6;
            }
            else
            {
                if (whiteboardanimator >= 1)
                    whiteboardanimator = 1;
                else
                    whiteboardanimator += dt * 6;
            }
            if(BackButton.IsPressed && FindMatch)
            {
                FindMatch = false;
                Multiplayer.Active = false;
                Multiplayer.Session.Searching = false;
            }
            if(ShowMultiplayerResults)
            {
                // An animator value above 999999 triggers a check. With no wins, losses or draws
                // the panel closes; otherwise the animation restarts from 0.
                if(animator > 999999)
                {
                    if (Multiplayer.Results.Win == 0 && Multiplayer.Results.Lost == 0 && Multiplayer.Results.Drawn == 0)
                    {
                        ShowMultiplayerResults = false;
                    }
                    else
                    {
                        animator = 0;
                    }
                }
                
                if(Gloable.parent.gameMouse.Clicked_Left())
                {
                    ShowMultiplayerResults = false;
                }
                // The animator advances at 2 per second until it reaches 2, then at 1 per second.
                // That slows the later counters that depend on animator-2 and animator-2.5.
                if(animator < 2)
                {
                    animator += dt * 2;
                }
                else
                {
                    animator += dt;
                }
            }
        }

        private static void DrawResultsScreen(ref SpriteBatch sb)
        {
            // The end values describe a 680×520 box centred on 640,360, the same point the start
            // values use. The panel therefore grows outward from the screen centre.
            sb.Draw(Gloable.parent.dottexture, new Rectangle((int)ClampLerp(640, 300, animator), (int)ClampLerp(360, 100, animator), (int)ClampLerp(0, 680, animator), (int)ClampLerp(0, 520, animator)), Color.Black * 0.9f);

            sb.DrawString(Gloable.parent.FontPack.GameFontLarge, "Results", new Vector2(640, ClampLerp(360, 150, animator)), Color.White, 0, Gloable.parent.FontPack.GameFontLarge.MeasureString("Results") * 0.5f, ClampLerp(0, 1, animator), SpriteEffects.None, 0);
            string str = "";

            // With all three results at zero, a message replaces the win, draw and loss rows. The
            // exp and credit rows below are drawn in every case.
            if(Multiplayer.Results.Win == 0 && Multiplayer.Results.Lost == 0 && Multiplayer.Results.Drawn == 0)
            {
                sb.DrawString(Gloable.parent.FontPack.GameFont, "Currently no results available", new Vector2(640, ClampLerp(360, 290, animator)), Color.White, 0, Gloable.parent.FontPack.GameFont.MeasureString("Currently no results available") * 0.5f, ClampLerp(0, 1, animator), SpriteEffects.None, 0);
            }
            else
            {
                // Each row passes a shifted animator to ClampLerp, so the rows start at different
                // times. At animator 1 the win argument is 1, drawn 0.5, lost 0 and exp -1.
                int win = (int)ClampLerp(0, Multiplayer.Results.Win, animator * 2 - 1);
                str = win.ToString();
                sb.DrawString(Gloable.parent.FontPack.GameFont, "Won: " + str, new Vector2(640, ClampLerp(360, 240, animator)), Color.White, 0, Gloable.parent.FontPack.GameFont.MeasureString("Won: " + str) * 0.5f, ClampLerp(0, 1, animator), SpriteEffects.None, 0);
                int draw = (int)ClampLerp(0, Multiplayer.Results.Drawn, animator * 2 - 1.5f);
                str = draw.ToString();
                sb.DrawString(Gloable.parent.FontPack.GameFont, "Drawn: " + str, new Vector2(640, ClampLerp(360, 290, animator)), Color.White, 0, Gloable.parent.FontPack.GameFont.MeasureString("Drawn: " + str) * 0.5f, ClampLerp(0, 1, animator), SpriteEffects.None, 0);
                int lost = (int)ClampLerp(0, Multiplayer.Results.Lost, animator * 2 - 2);
                str = lost.ToString();
                sb.DrawString(Gloable.parent.FontPack.GameFont, "Lost: " + str, new Vector2(640, ClampLerp(360, 340, animator)), Color.White, 0, Gloable.parent.FontPack.GameFont.MeasureString("Lost: " + str) * 0.5f, ClampLerp(0, 1, animator), SpriteEffects.None, 0);
                
            }
            // Exp and credits use animator minus a constant without doubling, so they move at half
            // the rate of the rows above, which use animator*2.
            int exp = (int)ClampLerp(0, Multiplayer.Results.ExpGain, animator - 2);
            str = exp.ToString();
            sb.DrawString(Gloable.parent.FontPack.GameFont, "Exp Gained: " + str, new Vector2(640, ClampLerp(360, 440, animator)), Color.White, 0, Gloable.parent.FontPack.GameFont.MeasureString("Exp Gained: " + str) * 0.5f, ClampLerp(0, 1, animator), SpriteEffects.None, 0);
            int creds = (int)ClampLerp(0, Multiplayer.Results.CreditsGained, animator - 2.5f);
            str = creds.ToString();
            sb.DrawString(Gloable.parent.FontPack.GameFont, "Credits Gained: " + str, new Vector2(640, ClampLerp(360, 490, animator)), Color.White, 0, Gloable.parent.FontPack.GameFont.MeasureString("Credits Gained: " + str) * 0.5f, ClampLerp(0, 1, animator), SpriteEffects.None, 0);
            // The continue prompt pulses with Flasher squared, like the splash prompt.
            sb.DrawString(Gloable.parent.FontPack.GameFont, "Tap Screen To Continue" , new Vector2(640, ClampLerp(360, 570, animator)), Color.LightBlue * (Flasher * Flasher), 0, Gloable.parent.FontPack.GameFont.MeasureString("Tap Screen To Continue" ) * 0.5f, ClampLerp(0, 1, animator), SpriteEffects.None, 0);
            
        }
    }
}
