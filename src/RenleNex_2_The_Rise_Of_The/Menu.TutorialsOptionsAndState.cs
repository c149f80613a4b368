/*
 * Part of the static Menu class that draws and updates two tutorial panels, handles touch and
 * click input on the options screen, forwards shop work to ShopHandler, and declares the static
 * state the rest of Menu shares. The tutorial panels grow out of screen centre (640, 360) as
 * MorphingAnimation rises, and their continue prompt pulses with Flasher; UpdateScoretutorial
 * advances both. UpdateOptions writes volume, video mode and notification choices straight into
 * SoundSystem and Player1.Stats, and raises SaveSoon instead of saving. It then eases
 * whiteboardanimator toward 1 while Options is the menu being moved to, and toward 0 otherwise.
 * ReturnToVehicleMenuCallback completes a message box and resets game flags before switching to
 * the Vehicle menu.
 */
namespace RenleNex_2_The_Rise_Of_The
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;

    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.GamerServices;
    using Microsoft.Xna.Framework.Input;
    using Microsoft.Xna.Framework.Input.Touch;
    
    public partial class Menu
    {
        #region Static methods
        /// <summary>
        /// Draws the morphing tutorial as a bordered panel centred on (640, 360), so the panel and
        /// its text open out together. The panel size, text offsets and text scale all follow
        /// MorphingAnimation. The touch branch ends with an early return, so each call draws one
        /// set of instructions, either touch or keyboard.
        /// </summary>
        public static void DrawMorphTutorial(ref SpriteBatch sb) 
        {
	        // ClampLerp is fed MorphingAnimation * 3, so its input reaches 1 once
	        // MorphingAnimation is 1/3. halfWidth and halfHeight are the panel's half extents
	        // around the centre point, giving an 800 by 550 panel at the end values 400 and 275.
	        int halfWidth = Convert.ToInt32(
                ClampLerp(0, 400, (MorphingAnimation * 3)));
	        int halfHeight = Convert.ToInt32(
                ClampLerp(0, 275, (MorphingAnimation * 3)));
	        float alpha = ClampLerp(0, 1, MorphingAnimation * 3);

	        // White fill over the whole panel. The black rectangle drawn next is inset by 2 pixels
	        // on every side (x + 2, width - 4), which leaves a 2-pixel white border. Swapping the
	        // two calls would cover the black with white.
	        sb.Draw(Gloable.parent.dottexture, 
                new Rectangle(
                    640 - halfWidth, 
                    360 - halfHeight, 
                    halfWidth * 2, 
                    halfHeight * 2), 
                Color.White);
	
            sb.Draw(Gloable.parent.dottexture, 
                new Rectangle(
                    642 - halfWidth, 
                    362 - halfHeight, 
                    halfWidth * 2 - 4, 
                    halfHeight * 2 - 4), 
                Color.Black);
	
            // The title is centred on x = 640 by using half its measured size as the origin. It
            // sits 40 * alpha below the panel's top and is scaled by alpha, so it grows in with
            // the panel.
            sb.DrawString(
                Gloable.parent.FontPack.GameFontLarge, 	
                "Morphing", 
                new Vector2(640, 360 - halfHeight + (40 * alpha)), 
                Color.White,
		        0,
                Gloable.parent.FontPack.GameFontLarge.MeasureString(
					    "Morphing") * 0.5f, 
                alpha, SpriteEffects.None, 0);
	
            //body
            string text = "You have the ability to change the shape of the world around";
            // Body lines are placed from the panel's top-left corner with offsets multiplied by
            // alpha. Each line starts at the corner and slides to its final spot (15, 100 at alpha
            // 1) as the panel opens; text scale is alpha * 0.75.
            sb.DrawString(
                Gloable.parent.FontPack.GameFont,
                text,
                new Vector2(640 - halfWidth + (15 * alpha), 
                    360 - halfHeight + (100 * alpha)),
                Color.White,
                0,
                Vector2.Zero,
                alpha * 0.75f,
                SpriteEffects.None,
                0); 
		
            text = "you. This is called Morphing.";
            sb.DrawString(
                Gloable.parent.FontPack.GameFont,
                text,
                new Vector2(640 - halfWidth + (15 * alpha), 
                    360 - halfHeight + (150 * alpha)),
                Color.White,
                0,
                Vector2.Zero,
                alpha * 0.75f,
                SpriteEffects.None,
                0); 
		
            text = "Some morphing is automatic but somtimes you can trigger it\nyourself.";
            sb.DrawString(
                Gloable.parent.FontPack.GameFont,
                text,
                new Vector2(640 - halfWidth + (15 * alpha), 
                    360 - halfHeight + (200 * alpha)),
                Color.White,
                0,
                Vector2.Zero,
                alpha * 0.75f,
                SpriteEffects.None,
                0); 
		
	        //2D
            text = "When you see this icon        ";
            // The trailing spaces leave room on this row for the PhoneIcon drawn next, 300 * alpha
            // in from the panel's left edge.
            sb.DrawString(
                Gloable.parent.FontPack.GameFont,
                text,
                new Vector2(640 - halfWidth + (15 * alpha), 
                    360 - halfHeight + (300 * alpha)),
                Color.White,
                0,
                Vector2.Zero,
                alpha * 0.75f,
                SpriteEffects.None,
                0); 
		
            sb.Draw(Gloable.parent.PhoneIcon,
                new Vector2(640 - halfWidth + (300 * alpha), 
                    360 - halfHeight + (300 * alpha)),
                null, 
                Color.White,
                0, 
                Vector2.Zero,
                alpha,
                SpriteEffects.None,
                0);
		
            // Touch players get shake wording and a shake prompt. The return at the end of this
            // block skips the keyboard wording that follows.
            if (Gloable.parent.Player1.Stats.ControleByTouchScreen)
		    {
                // Drawn at 415 * alpha on the icon row, to the right of the icon, continuing the
                // sentence. The next line picks it up again at the left margin.
                text = "above the player shake the";
                sb.DrawString(
                    Gloable.parent.FontPack.GameFont,
                    text,
                    new Vector2(640 - halfWidth + (415 * alpha), 
                        360 - halfHeight + (300 * alpha)),
                    Color.White,
                    0,
                    Vector2.Zero,
                    alpha * 0.75f,
                    SpriteEffects.None,
                    0); 	
			
                text = "screen to activate the morph.";
                sb.DrawString(
                    Gloable.parent.FontPack.GameFont,
                    text,
                    new Vector2(640 - halfWidth + (15 * alpha), 
                        360 - halfHeight + (350 * alpha)),
                    Color.White,
                    0,
                    Vector2.Zero,
                    alpha * 0.75f,
                    SpriteEffects.None,
                    0); 
			
			    //continue
                text ="Shake the screen to continue!";
                // Multiplying by Flasher squared keeps the colour factor non-negative and makes it
                // pulse. Flasher cycles from about -1 up to 1 in UpdateScoretutorial, so the
                // prompt fades out at Flasher 0 and is fully bright near either end.
                sb.DrawString(
                    Gloable.parent.FontPack.GameFontLarge,
                    text,
                    new Vector2(640, 360 - halfHeight + (480 * alpha)), 
                    Color.LightBlue * (Flasher * Flasher),
                    0,
                    Gloable.parent.FontPack.GameFontLarge.MeasureString(
					    text) * 0.5f,
                    alpha * 0.75f,
                    SpriteEffects.None,
                    0);
                return;
		    }
		
            // Keyboard wording, reached only when ControleByTouchScreen is false. It uses the same
            // two-row layout as the touch wording.
            text = "above the player press the 'M'";
            sb.DrawString(
                Gloable.parent.FontPack.GameFont,
                text,
                new Vector2(640 - halfWidth + (415 * alpha), 
                    360 - halfHeight + (300 * alpha)),
                Color.White,
                0,
                Vector2.Zero,
                alpha * 0.75f,
                SpriteEffects.None,
                0);
		
            text = "key to activate the morph.";
		    sb.DrawString(
                Gloable.parent.FontPack.GameFont,
                text,
                new Vector2(640 - halfWidth + (15 * alpha), 
                    360 - halfHeight + (350 * alpha)),
                Color.White,
                0,
                Vector2.Zero,
                alpha * 0.75f,
                SpriteEffects.None,
                0); 

		    //continue
            text = "Press         to continue!";
            // The key cap for 'M' is drawn before the prompt text, and the run of spaces in that
            // text leaves a gap for it. Its scale is alpha * 0.8, slightly above the 0.75 used for
            // the text.
            HUD.DrawKey(ref sb, 
                new Vector2(640 - halfWidth + (310 * alpha), 
                    360 - halfHeight + (450 * alpha)), 
                "M", 
                alpha * 0.8f);

            sb.DrawString(
                Gloable.parent.FontPack.GameFontLarge,
                text,
                new Vector2(640, 360 - halfHeight + (480 * alpha)), 
                Color.LightBlue * (Flasher * Flasher),
                0,
                Gloable.parent.FontPack.GameFontLarge.MeasureString(
					text) * 0.5f,
                alpha * 0.75f,
                SpriteEffects.None,
                0);
        }
	
        /// <summary>
        /// Per-frame update for the score tutorial. It advances MorphingAnimation so the panel in
        /// DrawScoretutorial opens, advances the Flasher pulse, and closes the tutorial on a left
        /// click by clearing Gloable.parent.ShowingScoreTutorial.
        /// </summary>
        public static void UpdateScoretutorial(float dt)
        {
            MorphingAnimation += dt; //re use this variable
            GameMouse mouse = Gloable.parent.gameMouse;
            // GetLastState is called before update each frame, and Clicked_Left below is checked
            // only after both calls.
            mouse.GetLastState();
            mouse.update(ref C);
		
            // Flasher wraps by subtracting 2 once it passes 1, so it sweeps from about -1 to 1 and
            // one cycle takes 2 units of accumulated dt. For example, 0.98 + 0.05 = 1.03, which
            // becomes -0.97.
            Flasher += dt;
            if (Flasher > 1)
                Flasher -= 2;
		
            if (mouse.Clicked_Left())
                Gloable.parent.ShowingScoreTutorial = false;
        }
	    
        /// <summary>
        /// Draws the Score Rush tutorial with the same growing panel, border and alpha-driven
        /// layout as DrawMorphTutorial. Its continue prompt is the same for every input mode, with
        /// no touch or keyboard branch.
        /// </summary>
        public static void DrawScoretutorial(ref SpriteBatch sb) 
        {
	        int halfWidth = Convert.ToInt32(
                ClampLerp(0, 400, (MorphingAnimation * 3)));
	        int halfHeight = Convert.ToInt32(
                ClampLerp(0, 275, (MorphingAnimation * 3)));
	        float alpha = ClampLerp(0, 1, MorphingAnimation * 3);

	        sb.Draw(Gloable.parent.dottexture, 
                new Rectangle(
                    640 - halfWidth, 
                    360 - halfHeight, 
                    halfWidth * 2, 
                    halfHeight * 2), 
                Color.White);
	
            sb.Draw(Gloable.parent.dottexture, 
                new Rectangle(
                    642 - halfWidth, 
                    362 - halfHeight, 
                    halfWidth * 2 - 4, 
                    halfHeight * 2 - 4), 
                Color.Black);
	
            sb.DrawString(
                Gloable.parent.FontPack.GameFontLarge, 	
                "Score Rush", 
                new Vector2(640, 360 - halfHeight + (40 * alpha)), 
                Color.White,
		        0,
                Gloable.parent.FontPack.GameFontLarge.MeasureString(
					    "Score Rush") * 0.5f, 
                alpha, SpriteEffects.None, 0);	
	
            //body
            string text = "The fifth level in every stage is a 'Score Rush'.";
            sb.DrawString(
                Gloable.parent.FontPack.GameFont,
                text,
                new Vector2(640 - halfWidth + (15 * alpha), 
                    360 - halfHeight + (100 * alpha)),
                Color.White,
                0,
                Vector2.Zero,
                alpha * 0.75f,
                SpriteEffects.None,
                0); 
		
            text = "You need to earn as many points as you can by completing\nbackflips, wheelies and other stunts.";
            sb.DrawString(
                Gloable.parent.FontPack.GameFont,
                text,
                new Vector2(640 - halfWidth + (15 * alpha), 
                    360 - halfHeight + (150 * alpha)),
                Color.White,
                0,
                Vector2.Zero,
                alpha * 0.75f,
                SpriteEffects.None,
                0); 
		
            text = "You have 30 seconds to get as many points as possible.\nIf you do not get to the end of the level within 30 seconds your\nscore will be halved!";
            sb.DrawString(
                Gloable.parent.FontPack.GameFont,
                text,
                new Vector2(640 - halfWidth + (15 * alpha), 
                    360 - halfHeight + (280 * alpha)),
                Color.White,
                0,
                Vector2.Zero,
                alpha * 0.75f,
                SpriteEffects.None,
                0); 
		
        	//continue
            text ="Tap the screen to continue!";
            sb.DrawString(
                Gloable.parent.FontPack.GameFontLarge,
                text,
                new Vector2(640, 360 - halfHeight + (480 * alpha)), 
                Color.LightBlue * (Flasher * Flasher),
                0,
                Gloable.parent.FontPack.GameFontLarge.MeasureString(
					text) * 0.5f,
                alpha * 0.75f,
                SpriteEffects.None,
                0);
        }
        
        /// <summary>
        /// Per-frame input handling for the options screen. OptionShowing picks the page: 0 reacts
        /// to the first touch point, 1 to a left mouse click, and any other value handles no input.
        /// After the switch, the whiteboard transition is advanced whatever page is showing.
        /// </summary>
        private static void UpdateOptions(float dt)
        {
            SpineMainMenu.Update();
            Point pos;
	        GameMouse mouse = Gloable.parent.gameMouse;
		    #region option button
		    switch (OptionShowing)
		    {
		        case 0:
                    // This runs on every frame that has a touch point, not only on a tap, so
                    // holding and dragging along a bar keeps changing its value.
                    if (Gloable.parent.gameMouse.TouchPoints.Count > 0)
                    {		    
                            // Only the first touch point counts. Its position is scaled by
                            // GameMouse.xscale and GameMouse.yscale into the coordinates the hit
                            // rectangles below use.
                            TouchLocation t = mouse.TouchPoints[0];
				            pos = new Point((int)(t.Position.X * GameMouse.xscale),
					            (int)(mouse.TouchPoints[0].Position.Y * GameMouse.yscale));
					
                            //volume bar
				            if (new Rectangle(608, 328, 
                                504, 94).Contains(pos))
				            {
					            // Maps the touch's X to a volume as (pos.X - 660) / 400, clamped
					            // to 0..1, so x = 860 gives 0.5. The hit area runs from x = 608 to
					            // 1112, so touches from 608 to 660 give 0 and touches from 1060 to
					            // 1112 give 1.
					            SoundSystem.MusicSystem.Volume = 
                                    MathHelper.Clamp((pos.X - 660) / 400f, 0, 1);
					
					            // The music volume is copied into Player1.Stats.AudioVolume so the
					            // stats match the music system.
					            Gloable.parent.Player1.Stats.AudioVolume =
						            SoundSystem.MusicSystem.Volume;
					            // SaveSoon only marks that settings changed; nothing is written
					            // here.
					            SaveSoon = true;
				            }

				            //sfx volume bar
				            if (new Rectangle(608, 428, 
                                504, 94).Contains(pos))
				            {
					            SoundSystem.EffectsSystemClass.SetEffectVolume(
                                    MathHelper.Clamp((pos.X - 660) / 400f, 0, 1));
					
                                // The stored value is read back from
                                // EffectsSystemClass.Effect_Volume after setting it, rather than
                                // reusing the computed fraction. Stats therefore holds whatever
                                // value the sound system kept.
                                Gloable.parent.Player1.Stats.EffectVolume
						            = SoundSystem.EffectsSystemClass.Effect_Volume;
					            SaveSoon = true;
				            }
					
				            //video settings
				            if (new Rectangle(675, 540, 
                                150, 80).Contains(pos)) // quailty
				            {
					            // Three 150 by 80 buttons side by side, starting at x = 675, 825
					            // and 975, pick video modes 0, 1 and 2. Each applies its mode at
					            // once through SetVideoMode and flags a save.
					            Gloable.parent.Player1.Stats.VideoMode = 0;
					            Gloable.parent.SetVideoMode(
                                    Gloable.parent.Player1.Stats.VideoMode);
					            SaveSoon = true;
				            }

                            if (new Rectangle(825, 540, 
                                150, 80).Contains(pos)) // standard
                            {
                                Gloable.parent.Player1.Stats.VideoMode = 1;
                                Gloable.parent.SetVideoMode(
                                    Gloable.parent.Player1.Stats.VideoMode);
                                SaveSoon = true;
                            }
					
				            if (new Rectangle(975, 540, 
                                150, 80).Contains(pos)) // high
				            {
					            // Mode 2 is applied only when Game1.SuportHd is true. Otherwise a
					            // one-button alert is shown and the video mode stays as it was.
					            if (Game1.SuportHd)
					            {
						            Gloable.parent.Player1.Stats.VideoMode = 2;
						            Gloable.parent.SetVideoMode(
                                        Gloable.parent.Player1.Stats.VideoMode);
						            SaveSoon = true;
					            }
					            
                                else
					            {
						            // While the Guide is already showing, break leaves the whole
						            // switch so no second message box is begun. The transition
						            // code after the switch still runs.
						            if (Guide.IsVisible)
							            break;
						            string header = "Video Setting";
						            string message =
							            "High visual setting is not supported on your phone.";
						            List<string> buttons = new List<string>();
						            buttons.Add("Ok");
						            // No callback or state is passed, so the box's answer is never
						            // read.
						            Guide.BeginShowMessageBox(header, 
                                        message, 
                                        buttons, 
                                        0, 
                                        MessageBoxIcon.Alert, 
                                        null, 
                                        null);
					            }
				            }
			            break;
		            }
                    break;
		        case 1:
			        // Page 1 uses the mouse position and a left click instead of touch points. A
			        // click inside the 404 by 54 box at (598, 398) flips ShowNotifications, flags
			        // a save and plays the menu click sound.
			        if (mouse.Clicked_Left())
			        {
                        pos = new Point((int)mouse.pos.X,
                                            (int)mouse.pos.Y);
				        if (new Rectangle(598, 398, 
                            404, 54).Contains(pos))
				        {
					        SaveSoon = true;
					        Gloable.parent.Player1.Stats.ShowNotifications 
						        = !Gloable.parent.Player1.Stats.ShowNotifications;
					        SoundSystem.EffectsSystemClass.MenuClick.Play();
				        }
			        }
			        break;
	        }
            #endregion
		
            //hide/show transition
	        if (TheNewMenu != MenuIdentifyer.Options)
	        {
		        // Closing: whiteboardanimator falls by dt * 6 each frame and is clamped to 0 on
		        // the frame after it reaches or passes 0. For that one frame it can be slightly
		        // negative, for example 0.05 - 0.1 = -0.05, then 0 on the next call.
		        if (whiteboardanimator <= 0)
		        {
			        whiteboardanimator = 0;
			        return;
		        }
		        else
			        whiteboardanimator -= dt * 6;
	        }
	        else
	        {
		        // Opening works the same way in reverse, rising by dt * 6 toward 1. For example,
		        // 0.95 + 0.1 gives 1.05 for one frame, and the next call resets it to 1. At rate
		        // 6, a full sweep takes about 1/6 of a unit of dt.
		        if (whiteboardanimator >= 1) {
			        whiteboardanimator = 1;
			        return;
		        }
		        else
			        whiteboardanimator += dt * 6;
	        }
	    }
	
	    /// <summary>
	    /// Shop updating is done entirely by ShopHandler.Update.
	    /// </summary>
	    public static void UpdateShop(float dt)
	    {
		    ShopHandler.Update(dt);
	    }

	    /// <summary>
	    /// Draws through ShopHandler.Draw; xoff is not passed on.
	    /// </summary>
	    public static void DrawShop(ref SpriteBatch sb, float xoff)
        {
            ShopHandler.Draw(ref sb);
        }

        /// <summary>
        /// Completion callback for a message box. choice has no value when no button was chosen,
        /// and only the first button (index 0) confirms. On confirm it clears the credit tokens and
        /// the completed-level, game-mode and in-game-menu flags, hides ads, switches music to the
        /// Menu playlist and then changes to the Vehicle menu.
        /// </summary>
        private static void ReturnToVehicleMenuCallback(IAsyncResult result)
        {
            int? choice = Guide.EndShowMessageBox(result);
            if (choice.HasValue && choice.Value == 0)
            {
                CreditTokenHandler.Reset();
                Gloable.parent.CompletedLevel = false;
                Gloable.parent.GameMode = false;
                Gloable.parent.InGameMenu = false;
                AdHandler.HideAllAds();
                SoundSystem.MusicSystem.ChangePlayList("Menu");
                ChangeMenu(MenuIdentifyer.Vehicle);
            }
        }

        #endregion
            
        /// <summary>
        /// Sub-menus keyed by MenuIdentifyer. The dictionary starts empty, so a key must be added
        /// before it is read through the indexer, which otherwise throws KeyNotFoundException.
        /// </summary>
        public static Dictionary<MenuIdentifyer, SubMenu> Menus = 
            new Dictionary<MenuIdentifyer, SubMenu>();
        /// <summary>
        /// Starts at Splash, the first MenuIdentifyer value.
        /// </summary>
        private static MenuIdentifyer CurrentMenu = MenuIdentifyer.Splash;

        private static Stack<MenuIdentifyer> PreviousMenus = new Stack<MenuIdentifyer>();

        private static Vector2 WalletPos = new Vector2(1010, 34);

        private static Vector2[] XLocations = new Vector2[]{ 
            new Vector2(465, 465), // south
            new Vector2(587, 338), // mid -left
            new Vector2(705, 450), // mid-right
            new Vector2(845, 220), // left
            new Vector2(1070, 330)  // right
        };

        #region Vehicle Bikes
        /// <summary>
        /// Set by UpdateOptions whenever a setting changes. It is public so other classes can read
        /// it.
        /// </summary>
        public static bool SaveSoon = false;

        private static List<MenuBike> bikes = new List<MenuBike>();
        private static int current_Vehicle = 0;
        /// <summary>
        /// menuBikeOffset and menuBikeTargetOffset both start at 530, so the two values begin
        /// equal.
        /// </summary>
        private static float menuBikeOffset = 530;
        private static float menuBikeTargetOffset = 530;
        #endregion

        #region Medlas 

        private static Color StarColorRed = new Color(200, 0, 0, 255);
        private static Color StarColorGreen = new Color(0, 200, 0, 255);
        private static Color StarColorBlue = new Color(0, 0, 200, 255);
        private static Color StarColorGold = Color.Gold;
        private static Color StarColorOrange = Color.Orange;
        private static Color StarColorYellow = Color.Yellow;

        #endregion

        #region Player Career Stuff

        private static bool InvalidName = false;
        private static bool SelectUpgrade = false;
        private static int UpgradeSelected = 0;
        private static int current_Upgrade = 0;

        private static bool CheckMedal = false;
        private static int CurrentMedal = 4;

        private static int ExpEarned = 0;
        private static bool LeveledUp = false;

        private static float animator = 0;

        private static bool ShowLevelUpScreen = false;
        private static float lvlUpAnimator = 0;
        private static bool NewUpgrade = false;
        private static bool NewVehicle = false;

        #endregion

        #region Leaderboards

        private static bool ShowLeaderboard = false;
        private static bool NewPersonalBest = false;

        #endregion

        /// <summary>
        /// Timer behind the opening of the tutorial panels. DrawMorphTutorial and DrawScoretutorial
        /// size their panels from MorphingAnimation * 3, and UpdateScoretutorial adds dt to it each
        /// frame.
        /// </summary>
        private static float MorphingAnimation = 0;

        private static bool ShowMultiplayerHelp = false;

        private static bool IsChanginMenu = false;
        private static float TranistionTimer = 0;

        #region Move menu

        public static float MenuOffset = 0;
        private static bool TransitionToLastMenu = false;

        #endregion

        #region splash screen stuff

        private static bool LauchBackgroundTasks = true;

        #endregion

        #region Fail Screen

        public static int RetryCost = 0;

        #endregion

        #region Options

        /// <summary>
        /// Selects the options page in UpdateOptions: 0 for audio and video settings, 1 for the
        /// notification toggle. Other values get no input handling there.
        /// </summary>
        private static int OptionShowing = 0;

        #endregion

        #region Vehicle

        private static bool vehicleContinue = false;

        #endregion

        #region multiplayers

        public static bool IsRestoringIap = true;

        #endregion

        public static bool GameIsLoaded = false;

        #region animation stuff
        private static float splashtimer = 0;
        private static int splashscreenstate = 0;
        #endregion

        #region shop
        private static bool HaveInitalizedShop = false;
        #endregion

        #region Video Mode
        private static bool HaveSetVideoMode = false;
        #endregion

        #region Win Screen
        public static int SpecialId = -1;
        private static bool SentResults = false;
        #endregion

        /// <summary>
        /// Twenty-seven characters: '!' at index 0, followed by 'A' to 'Z' at 1 to 26. A letter's
        /// index therefore equals its position in the alphabet.
        /// </summary>
        private static char[] rankingchar =
        {
            '!',
            'A',
            'B',
            'C',
            'D',
            'E',
            'F',
            'G',
            'H',
            'I',
            'J',
            'K',
            'L',
            'M',
            'N',
            'O',
            'P',
            'Q',
            'R',
            'S',
            'T',
            'U',
            'V',
            'W',
            'X',
            'Y',
            'Z',
        };

        #region matchmaking
	    
        public static bool FindMatch = false;
        public static bool ShowMultiplayerResults = false;

        #endregion
	
        /// <summary>
        /// Identifies each menu screen. Members take implicit values from 0 (Splash) to 13 (Shop)
        /// in declaration order, so inserting a member renumbers every member after it.
        /// </summary>
        public enum MenuIdentifyer
        {
            Splash,
            Main, 
            Options, 
            Stage, 
            Level,
            Vehicle,
            Play,
            Career,
            StageSelect,
            Leaderboards,
            Multiplayer,
            Session,
            SessionCompleate,
            Shop
        }
	
        #region Options

        private static bool waitforname = false;

        private static bool ShowOptions = false;

        private static float erasecounter = 0;

        #endregion

        #region IAP Stuff
        private static bool TryRestoreIAP = false;
        private static bool TrySendFailedIAP = false;

        #endregion
        
        #region Credit Counter
        private static int lastcredits = 0;
        private static string creditString = "0";
        #endregion

        /// <summary>
        /// How far the options whiteboard is open. UpdateOptions keeps it between 0 and 1, apart
        /// from a one-frame overshoot before its clamp.
        /// </summary>
        private static float whiteboardanimator = 0;

        #region Notifications
	    public static bool StartupNotifciationSetting = true;
        private static bool UnlockFasterVehicle = false;
        #endregion

        #region Keyboard Ctrler
	    private static int optSelected = -1;
        private static bool ShownNewVehicleUnlockedDialog = false;
	    public static bool IsKeyboardConected = false;
	    #endregion
	
        #region InGame MEnu
	    private static bool HideMenu = false;
	    
        /// <summary>
        /// Entries of the in-game menu. None is the first and default value and marks that nothing
        /// is selected, which is what InGameOptSelected starts as.
        /// </summary>
        public enum InGameMenuIdentifyer
        {
	        None,
	        Retry,
	        CheckPoint,
	        LevelSelect,
	        Resume
	    }

        private static InGameMenuIdentifyer InGameOptSelected
            = InGameMenuIdentifyer.None;
        /// <summary>
        /// 1 while the in-game menu waits for a message box answer, otherwise 0.
        /// </summary>
        private static int WaitingOnIAsyncResultForIGM = 0;
        #endregion
        
        #region LevelUp

        private static bool ShowLevelUpSound = true;
        private static bool HideLevelUpMenu = false;
        #endregion
    }
}
