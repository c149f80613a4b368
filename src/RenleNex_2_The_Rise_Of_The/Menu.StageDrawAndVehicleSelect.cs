/*
 * Runs the menu's stage level map and its vehicle and upgrade shop carousel, all through static
 * state shared across the partial class. DrawCurrentStage paints each level slot from the unlock
 * counts and medals held by LevelStatsHandler. UpdateVehicleSelect reads keyboard, flick and tap
 * input each frame and moves a horizontal belt of cards toward menuBikeTargetOffset. The left and
 * right selectors change current_Vehicle or current_Upgrade, depending on SelectUpgrade, shift
 * that target by one card width and call CalculateStarRatings so the star bars drawn by DrawStars
 * stay in step. Purchases go through asynchronous Guide message boxes whose callbacks read
 * current_Vehicle and current_Upgrade when the player answers, change the player's stats and set
 * SaveSoon.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;



namespace RenleNex_2_The_Rise_Of_The
{
    public partial class Menu
    {
        /// <summary>
        /// Draws the level map for the chosen stage, shifted horizontally by xoff so the page can
        /// slide, and finishes with the side bar. World 100 is handled as its own set, "The Games",
        /// and always reads stage 0 of LevelStatsHandler.TheGames. Other worlds read
        /// Worlds[Current_World].Stages[Current_Stage].
        /// </summary>
        private static void DrawCurrentStage(ref SpriteBatch sb, float xoff)
        {
            sb.Draw(StageSelect, new Vector2(xoff, 0), Color.White);
            Vector2 titleOrigin;
            // The title is drawn about its own centre, so measuring the same string first keeps it
            // centred at x 780 whatever its width, tilted by 0.06 radians.
            if (CurrentWorld == 100)
            {
                titleOrigin = Gloable.parent.FontPack.GameFontLarge.MeasureString("The Games") / 2;
                sb.DrawString(Gloable.parent.FontPack.GameFontLarge, "The Games", new Vector2(780 + xoff, 85), Color.Black, 0.06f, titleOrigin, 1f, SpriteEffects.None, 0);
            }
            else
            {
                titleOrigin = Gloable.parent.FontPack.GameFontLarge.MeasureString("Stage " + (1 + CurrentStage)) / 2;
                sb.DrawString(Gloable.parent.FontPack.GameFontLarge, "Stage " + (1 + CurrentStage), new Vector2(780 + xoff, 85), Color.Black, 0.06f, titleOrigin, 1f, SpriteEffects.None, 0);
            }
            // Each XLocations entry is one level slot, and its icon is a padlock, the best medal,
            // a plain unlocked frame or the X marker.
            for (int i = 0; i < XLocations.Length; i++)
            {
                int NumbS = 0;
                if (CurrentWorld == 100)
                {
                    NumbS = LevelStatsHandler.TheGames.Stages[0].NumberOfLevelsUnlocked;
                }
                else
                {
                    NumbS = LevelStatsHandler.Worlds[Current_World].Stages[Current_Stage].NumberOfLevelsUnlocked;
                }

                // Slots beyond the unlock count are locked. With 2 levels unlocked, slots 0 to 2
                // pass this test and slot 3 onwards shows a padlock, so the slot whose index
                // equals the count still reaches the code below.
                if (NumbS < i)
                {
                    sb.Draw(Gloable.parent.PadLockIcon, XLocations[i] - new Vector2(0 + xoff, 30), null, Color.White, 0f, Vector2.Zero, 0.7f, SpriteEffects.None, 0f);
                    continue;
                }
                bool oneDone = false;
                // Medals are scanned from index 3 down, so the highest medal set wins, and the
                // break stops after it is drawn once.
                for (int a = 3; a >= 0; a--)
                {
                    bool medalis = false;
                    if (CurrentWorld == 100)
                    {
                        medalis = LevelStatsHandler.Levels[LevelStatsHandler.TheGames.Stages[0].LevelIds[i]].Medals[a];
                    }
                    else
                    {
                        medalis = LevelStatsHandler.Levels[LevelStatsHandler.Worlds[Current_World].Stages[Current_Stage].LevelIds[i]].Medals[a];
                    }
                    if (medalis)
                    {
                        if (CurrentLevel == i)
                        {
                            // The medal sheet stacks 281 by 308 frames vertically. Medal index a
                            // maps to row 3 - a, so medal 3 uses the frame at y 0 and medal 0 the
                            // frame at y 924, drawn at 0.3 scale.
                            sb.Draw(Medals, XLocations[i] - new Vector2(10 + xoff, 10), new Rectangle(0, 308 * (3 - a), 281, 308), Color.White, 0f, Vector2.Zero, 0.3f, SpriteEffects.None, 0f);

                            // The selection ring pulses: Flasher squared picks a scale between 0.8
                            // and 1.3, so Flasher 0.5 gives 0.25 and a scale of 0.925. The origin
                            // (54, 57.5) is the pivot the ring scales around, placed at the slot
                            // position plus (30, 31).
                            sb.Draw(LevelSelectedIndicator, XLocations[i] + new Vector2(30 + xoff, 31), null, Color.White, 0f, new Vector2(27 * 2, (115) / 2f), MathHelper.Lerp(0.8f, 1.3f, Flasher * Flasher), SpriteEffects.None, 0f);
                        }
                        else
                        {
                            sb.Draw(Medals, XLocations[i] - new Vector2(10 + xoff, 10), new Rectangle(0, 308 * (3 - a), 281, 308), Color.White, 0f, Vector2.Zero, 0.3f, SpriteEffects.None, 0f);


                        }

                        oneDone = true;
                        break;
                    }

                }

                // With no medal, the slot at the unlock count gets the X marker. Earlier unlocked
                // slots with no medal get the fifth frame of the medal sheet, at y 1232.
                if (oneDone == false)
                {

                    for (int a = 3; a >= 0; a--)
                    {
                        int NumbS2 = 0;
                        if (CurrentWorld == 100)
                        {
                            NumbS2 = LevelStatsHandler.TheGames.Stages[0].NumberOfLevelsUnlocked;
                        }
                        else
                        {
                            NumbS2 = LevelStatsHandler.Worlds[Current_World].Stages[Current_Stage].NumberOfLevelsUnlocked;
                        }
                        if (i >= NumbS2)
                        {
                            if (CurrentLevel == i)
                            {
                                sb.Draw(XMarksTheSpot, XLocations[i] + new Vector2(xoff, 0), Color.White);
                                sb.Draw(LevelSelectedIndicator, XLocations[i] + new Vector2(30 + xoff, 31), null, Color.White, 0f, new Vector2(27 * 2, (115) / 2f), MathHelper.Lerp(0.8f, 1.3f, Flasher * Flasher), SpriteEffects.None, 0f);
                            }
                            else
                            {
                                sb.Draw(XMarksTheSpot, XLocations[i] + new Vector2(xoff, 0), Color.White);
                            }

                        }
                        else
                        {
                            if (CurrentLevel == i)
                            {
                                sb.Draw(Medals, XLocations[i] - new Vector2(10 + xoff, 10), new Rectangle(0, 308 * 4, 281, 308), Color.White, 0f, Vector2.Zero, 0.3f, SpriteEffects.None, 0f);
                                sb.Draw(LevelSelectedIndicator, XLocations[i] + new Vector2(30 + xoff, 31), null, Color.White, 0f, new Vector2(54, 115 / 2f), MathHelper.Lerp(0.8f, 1.3f, Flasher * Flasher), SpriteEffects.None, 0f);
                            }
                            else
                            {
                                sb.Draw(Medals, XLocations[i] - new Vector2(10 + xoff, 10), new Rectangle(0, 308 * 4, 281, 308), Color.White, 0f, Vector2.Zero, 0.3f, SpriteEffects.None, 0f);
                            }
                        }
                    }
                }
            }

            // Until the player's LevelSelection flag is set, a tutorial panel explaining the Race,
            // Vehicle Select and Leaderboards buttons is drawn over the map. These positions are
            // not shifted by xoff.
            if (!Gloable.parent.Player1.Stats.LevelSelection)
            {
                sb.Draw(Leaderboards, new Vector2(350, 0), Color.White);
                sb.DrawString(Gloable.parent.FontPack.GameFontLarge, "Tutorial", new Vector2(900, 125), Color.White, 0.07f, Gloable.parent.FontPack.GameFontLarge.MeasureString("Tutorial"), 1f, SpriteEffects.None, 0f);

                sb.DrawString(Gloable.parent.FontPack.GameFontLarge, "Level Selection", new Vector2(420, 170), Color.Black);
                sb.DrawString(Gloable.parent.FontPack.GameFont, "Tap 'Race' to start the selected level.\n'Vehicle Select' will allow you to buy new\nvehicles or upgrade current ones.\n'Leaderboards' will allow you to see the best\ntimes that have been set.", new Vector2(420, 250), Color.Black);
                sb.DrawString(Gloable.parent.FontPack.GameFontLarge, "Tap the screen to continue", new Vector2(500, 550), Color.Black);
            }
            // The side bar is drawn last so it sits above both the map and the tutorial panel.
            DrawSideBar(ref sb);
        }

        /// <summary>
        /// Fills the StarRating fields with the base ratings of the vehicle at current_Vehicle, and
        /// the UStarRating fields with those ratings after installed upgrades. In upgrade mode the
        /// upgrade being browsed is included as a preview. Every carousel move and every upgrade
        /// purchase calls this so the drawn bars match the selection.
        /// </summary>
        private static void CalculateStarRatings()
        {
            // Stats are mapped onto a star scale: acceleration 266000 gives (266000 - 220000) /
            // 23000 = 2 stars, and a top speed of 4.5 gives (4.5 - 3) / 1.5 = 1.
            StarRatingAcc = (VehicleHandler.Vehicles[current_Vehicle].Stats.Acceleration - 220000) / 23000f;
            StarRatingTop = (VehicleHandler.Vehicles[current_Vehicle].Stats.TopSpeed - 3) / (4.5f - 3);
            StarRatingHandling = (VehicleHandler.Vehicles[current_Vehicle].Stats.Handling) / 12000;
            // Buggies have their handling rating cut to 40 percent after the division.
            if (VehicleHandler.Vehicles[current_Vehicle].Stats.Type == VehicleType.Buggie)
            {
                StarRatingHandling *= 0.4f;
            }
            StarRatingGrip = VehicleHandler.Vehicles[current_Vehicle].Stats.Grip * 0.6f;
            StarRatingBoost = 0;
            // The upgraded ratings start as copies of the base ones so each upgrade can multiply
            // onto them. StarRatingBoost is reset to 0 because only a boost upgrade sets it.
            UStarRatingAcc = StarRatingAcc;
            UStarRatingTop = StarRatingTop;
            UStarRatingHandling = StarRatingHandling;
            UStarRatingGrip = StarRatingGrip;
            for (int i = 0; i < VehicleHandler.Vehicles[current_Vehicle].InstalledUpgrades.Length; i++)
            {
                Upgrade u = VehicleHandler.Vehicles[current_Vehicle].InstalledUpgrades[i];
                // The selected slot, while empty, shows the upgrade being browsed.
                if (u != null || (SelectUpgrade && UpgradeSelected == i))
                {
                    // Slot i is replaced in the preview in two cases: the selected slot is empty
                    // and i is that slot, or, in upgrade mode, the selected slot holds an upgrade
                    // of the same type as slot i. The preview uses the highest bought tier of
                    // current_Upgrade (tier count minus one), clamped to 0 so an unbought upgrade
                    // previews its first tier.
                    if (VehicleHandler.Vehicles[current_Vehicle].InstalledUpgrades[UpgradeSelected] == null && UpgradeSelected == i)
                    {
                        int level = Gloable.parent.Player1.Stats.Vehicle_Upgrade_Tiers[current_Vehicle, current_Upgrade];
                        level--;
                        if (level < 0)
                        {
                            level = 0;
                        }
                        u = UpgradeHandler.Upgrades[current_Upgrade].Tiers[level];
                    }
                    else if (VehicleHandler.Vehicles[current_Vehicle].InstalledUpgrades[UpgradeSelected] != null
                            && VehicleHandler.Vehicles[current_Vehicle].InstalledUpgrades[UpgradeSelected].Type == u.Type
                            && SelectUpgrade == true)
                    {
                        int level = Gloable.parent.Player1.Stats.Vehicle_Upgrade_Tiers[current_Vehicle, current_Upgrade];
                        level--;
                        if (level < 0)
                        {
                            level = 0;
                        }
                        u = UpgradeHandler.Upgrades[current_Upgrade].Tiers[level];
                    }
                    // Acceleration and speed upgrades multiply by Value1 times 1.3. Brakes,
                    // steering and tyres multiply by 1 plus 5 percent per tier, so tier 2 steering
                    // raises handling by a factor of 1.1.
                    switch (u.Type)
                    {
                        case UpgradeType.Acceleration:
                            {
                                UStarRatingAcc *= u.Value1 * 1.3f;
                                break;
                            }
                        case UpgradeType.Speed:
                            {
                                UStarRatingTop *= u.Value1 * 1.3f;
                                break;
                            }
                        case UpgradeType.Brakes:
                            {
                                UStarRatingHandling *= 1 + (u.Tier * 0.05f);
                                break;
                            }
                        case UpgradeType.Steering:
                            {
                                UStarRatingHandling *= 1 + (u.Tier * 0.05f);
                                break;
                            }
                        case UpgradeType.Tyres:
                            {
                                UStarRatingGrip *= 1 + (u.Tier * 0.05f);
                                break;
                            }
                        case UpgradeType.Gravity:
                            {
                                // Gravity affects two ratings: at tier 2 it multiplies handling by
                                // 1.1 and acceleration by 1.02.
                                UStarRatingHandling *= 1 + (u.Tier * 0.05f);
                                UStarRatingAcc *= 1 + (u.Tier * 0.01f);
                                break;
                            }

                        case UpgradeType.Boost:
                            {
                                // Boost is assigned rather than multiplied, so the boost rating
                                // comes only from the last boost upgrade in slot order. Tier 3
                                // gives 7.8.
                                StarRatingBoost = u.Tier * 2.6f;
                                break;
                            }
                    }
                }
            }
        }
        /// <summary>
        /// Steps the carousel one card left: through the upgrade list in upgrade mode, otherwise
        /// through vehicles, stopping at index 0. A card's resting offset is 530 minus its index
        /// times the width, so the target grows by one width. UpdateVehicleSelect then animates
        /// menuBikeOffset toward it.
        /// </summary>
        private static void SelectLeftVehicle()
        {
            if (SelectUpgrade)
            {
                if (current_Upgrade > 0)
                {
                    menuBikeTargetOffset += menuBikeWidth;
                    current_Upgrade--;
                    CalculateStarRatings();
                }
            }
            else
            {
                if (current_Vehicle > 0)
                {
                    current_Vehicle--;
                    menuBikeTargetOffset += menuBikeWidth;
                    CalculateStarRatings();
                }
            }
        }
        /// <summary>
        /// Mirror of SelectLeftVehicle. It stops at the last entry of UpgradeHandler.Upgrades or of
        /// bikes, and moves the target one card width to the left.
        /// </summary>
        private static void SelectRightVehicle()
        {

            if (SelectUpgrade)
            {
                if (current_Upgrade < UpgradeHandler.Upgrades.Count - 1)
                {
                    current_Upgrade++;

                    menuBikeTargetOffset -= menuBikeWidth;
                    CalculateStarRatings();
                }
            }
            else
            {

                if (current_Vehicle < bikes.Count - 1)
                {
                    current_Vehicle++;
                    menuBikeTargetOffset -= menuBikeWidth;
                    CalculateStarRatings();

                }
            }
        }
        /// <summary>
        /// Callback for the box shown when a vehicle is unaffordable. Button 0 is "Get Vehicles"
        /// and opens the in-app purchase under the "buyavau" key. A null result means the box
        /// closed without a button press, and nothing happens.
        /// </summary>
        public static void OnNotEnoughCredits(IAsyncResult r)
        {
            int? message = Guide.EndShowMessageBox(r);
            if (message != null)
            {


                if (message == 0 && message != null)
                {
                    ShopHandler.ShowIAP("buyavau");

                }

            }
        }
        /// <summary>
        /// Callback for the vehicle purchase box. Buttons were added as "No" then "Yes", so only
        /// index 1 buys. It uses current_Vehicle as it is when the player answers, charges its
        /// Cost, adds it to the owned list, selects it and sets SaveSoon so the stats are stored.
        /// </summary>
        public static void OnBuyVehicle(IAsyncResult r)
        {

            int? message = Guide.EndShowMessageBox(r);
            if (message != null)
            {


                if (message == 1 && message != null)
                {


                    Gloable.parent.Player1.Stats.Credits -= VehicleHandler.Vehicles[current_Vehicle].Cost;
                    Gloable.parent.Player1.Stats.VehiclesOwned.Add(current_Vehicle);
                    Gloable.parent.Player1.Stats.selected_Vehicle = current_Vehicle;
                    SaveSoon = true;

                    SoundSystem.EffectsSystemClass.MenuBuy.Play(0.5f, 0, 0);
                }

            }
        }
        /// <summary>
        /// Starts a race with current_Vehicle, or begins buying it when it is not owned.
        /// Gloable.parent.isTestDrive must be set before the call, and UpdateVehicleSelect sets it
        /// before each call.
        /// </summary>
        private static void SelectVehicle()
        {

            // In world 2 the first three vehicles are refused outright, and the tap does nothing.
            if (Current_World == 2)
            {
                if (current_Vehicle < 3)
                {
                    return;
                }
            }
            // A test drive selects the vehicle and starts the race without ownership or payment,
            // and without popping PreviousMenus.
            if (Gloable.parent.isTestDrive == true)
            {
                Gloable.parent.Player1.Stats.selected_Vehicle = current_Vehicle;
                OnClick("Start Race");
                AdHandler.TransistionToGame();

            }
            else if (Gloable.parent.Player1.Stats.VehiclesOwned.Contains(current_Vehicle))
            {
                // For an owned vehicle, the previous menu is restored from the PreviousMenus stack
                // before the race starts. Stack.Pop throws when the stack is empty, so it must
                // hold an entry here.
                Gloable.parent.Player1.Stats.selected_Vehicle = current_Vehicle;
                CurrentMenu = PreviousMenus.Pop();
                OnClick("Start Race");
                AdHandler.TransistionToGame();
            }
            else
            {
                // An unaffordable vehicle offers the in-app purchase instead. Any exception from
                // showing the box is swallowed, so the tap then has no effect.
                if (Gloable.parent.Player1.Stats.Credits < VehicleHandler.Vehicles[current_Vehicle].Cost)
                {
                    // Guide shows only one message box at a time, so a new box is requested only
                    // while none is visible.
                    if (!Guide.IsVisible)
                    {
                        try
                        {
                            string title = "Not Enough Credits!";

                            string message = "You do not have enough Credits to buy this Vehicle.\nDo you want to buy all vehicles.";



                            System.Collections.Generic.List<string> buttons = new System.Collections.Generic.List<string>();



                            buttons.Add("Get Vehicles");

                            buttons.Add("No Thank You");



                            Guide.BeginShowMessageBox(title, message, buttons, 0, MessageBoxIcon.None, OnNotEnoughCredits, null);

                        }
                        catch (Exception)
                        {

                        }
                    }

                }
                else
                {
                    // Buying needs the player level to reach the vehicle's LvlRequired, unless
                    // RemoveLevelReq is set. Otherwise the tap is ignored without a message.
                    if (Gloable.parent.Player1.Stats.lvl >= VehicleHandler.Vehicles[current_Vehicle].LvlRequired || Gloable.parent.Player1.Stats.RemoveLevelReq)
                    {
                        if (!Guide.IsVisible)
                        {




                            string title = "Are you sure?";

                            string message = "Are you sure you wish to buy this vehicle for " + VehicleHandler.Vehicles[current_Vehicle].Cost.ToString();



                            System.Collections.Generic.List<string> buttons = new System.Collections.Generic.List<string>();



                            buttons.Add("No");

                            buttons.Add("Yes");



                            Guide.BeginShowMessageBox(title, message, buttons, 0, MessageBoxIcon.None, OnBuyVehicle, null);




                        }
                    }
                }
            }
        }
        /// <summary>
        /// Installs an owned upgrade into the selected slot, UpgradeSelected, and leaves upgrade
        /// mode. An unowned upgrade is ignored.
        /// </summary>
        private static void PickUpgrade()
        {
            if (Gloable.parent.Player1.Stats.Vehicle_Upgrdae_Own[current_Vehicle, current_Upgrade])
            {
                UpgradeType typeCol = UpgradeHandler.Upgrades[current_Upgrade].type;
                // One type per vehicle: if any other slot already holds an upgrade of this type,
                // nothing is installed. Picking a type again into its own slot is allowed.
                for (int i = 0; i < VehicleHandler.Vehicles[current_Vehicle].InstalledUpgrades.Length; i++)
                {
                    if (VehicleHandler.Vehicles[current_Vehicle].InstalledUpgrades[i] != null && typeCol == VehicleHandler.Vehicles[current_Vehicle].InstalledUpgrades[i].Type)
                    {
                        if (UpgradeSelected != i)
                        {
                            return;
                        }
                    }
                }

                // The tier count minus one indexes the highest bought tier, so with two tiers
                // bought, Tiers[1] is installed.
                int level = Gloable.parent.Player1.Stats.Vehicle_Upgrade_Tiers[current_Vehicle, current_Upgrade];
                level -= 1;

                VehicleHandler.Vehicles[current_Vehicle].InstalledUpgrades[UpgradeSelected] = UpgradeHandler.Upgrades[current_Upgrade].Tiers[level];
                VehicleHandler.Vehicles[current_Vehicle].InstalledUpgradesId[UpgradeSelected] = current_Upgrade;
                SelectUpgrade = false;
                // Leaving upgrade mode snaps the carousel, without animation, back to the current
                // vehicle's card at 530 minus its index times the card width.
                menuBikeOffset = 530 - (current_Vehicle * menuBikeWidth);

                menuBikeTargetOffset = menuBikeOffset;
            }
        }

        /// <summary>
        /// Callback for the upgrade purchase box, where "Yes" is index 1. The tier count is read
        /// before the purchase, so it indexes the next tier. With one tier bought, Tiers[1] is
        /// charged and installed and the count becomes 2, which keeps PickUpgrade's count-minus-one
        /// lookup on that same tier.
        /// </summary>
        public static void OnBuyUpgrade(IAsyncResult r)
        {
            int level = Gloable.parent.Player1.Stats.Vehicle_Upgrade_Tiers[current_Vehicle, current_Upgrade];
            int? message = Guide.EndShowMessageBox(r);
            if (message != null)
            {


                if (message == 1 && message != null)
                {
                    Gloable.parent.Player1.Stats.Credits -= UpgradeHandler.Upgrades[current_Upgrade].Tiers[level].Cost;
                    Gloable.parent.Player1.Stats.Vehicle_Upgrade_Tiers[current_Vehicle, current_Upgrade] += 1;
                    Gloable.parent.Player1.Stats.Vehicle_Upgrdae_Own[current_Vehicle, current_Upgrade] = true;
                    // Each upgrade type sits in one slot only: a tier of a type already installed
                    // goes into that type's slot, whichever slot is selected.
                    int slot = UpgradeSelected;
                    for (int i = 0; i < VehicleHandler.Vehicles[current_Vehicle].InstalledUpgrades.Length; i++)
                    {
                        if (VehicleHandler.Vehicles[current_Vehicle].InstalledUpgrades[i] != null && VehicleHandler.Vehicles[current_Vehicle].InstalledUpgrades[i].Type == UpgradeHandler.Upgrades[current_Upgrade].type)
                        {
                            slot = i;
                        }
                    }
                    VehicleHandler.Vehicles[current_Vehicle].InstalledUpgradesId[slot] = current_Upgrade;
                    // The new tier is installed and the ratings recalculated, so the bars show it
                    // at once.
                    VehicleHandler.Vehicles[current_Vehicle].InstalledUpgrades[slot] = UpgradeHandler.Upgrades[current_Upgrade].Tiers[level];
                    SoundSystem.EffectsSystemClass.MenuBuy.Play(0.5f, 0, 0);
                    CalculateStarRatings();
                    SaveSoon = true;
                }

            }
        }
        /// <summary>
        /// Handles the buy strip under the browsed upgrade. Three bought tiers count as fully
        /// upgraded, so the strip then just installs it through PickUpgrade. Otherwise the next
        /// tier is offered, subject to credits and level.
        /// </summary>
        public static void BuyUpgrade()
        {
            int level = Gloable.parent.Player1.Stats.Vehicle_Upgrade_Tiers[current_Vehicle, current_Upgrade];
            if (level >= 3)
            {
                PickUpgrade();


            }
            else
            {
                // The level needed adds the vehicle's requirement to the tier's: a vehicle needing
                // 5 and a tier needing 2 require level 7.
                int reqlvl = VehicleHandler.Vehicles[current_Vehicle].LvlRequired + UpgradeHandler.Upgrades[current_Upgrade].Tiers[level].LvlRequired;
                if (level <= 2)
                {
                    if (Gloable.parent.Player1.Stats.Credits < UpgradeHandler.Upgrades[current_Upgrade].Tiers[level].Cost)
                    {//not enough credits
                        if (!Guide.IsVisible)
                        {
                            string title = "Not Enough Credits!";

                            string message = "You do not have enough Credits to buy this upgrade.\nGet credits now?";



                            System.Collections.Generic.List<string> buttons = new System.Collections.Generic.List<string>();


                            // Here "Yes" is index 0, the reverse of the purchase boxes, so the
                            // callback below tests for 0 and opens page 3 of the shop.
                            buttons.Add("Yes");
                            buttons.Add("No");



                            Guide.BeginShowMessageBox(title, message, buttons, 0, MessageBoxIcon.None, 
                                (result) =>
                        {
                            int? mess = Guide.EndShowMessageBox(result);
                            if (mess != null)
                            {


                                if (mess == 0 && mess != null)
                                {
                                    Menu.ChangeMenu(Menu.MenuIdentifyer.Shop);
                                    ShopHandler.SelectShop(3);

                                }

                            }
                        }, null);
                        }
                    }
                    else
                    {
                        // With enough credits, the purchase box appears only if the level rule
                        // passes or RemoveLevelReq is set. Otherwise nothing happens.
                        if (Gloable.parent.Player1.Stats.lvl >= reqlvl || Gloable.parent.Player1.Stats.RemoveLevelReq)
                        {
                            //buy this
                            if (!Guide.IsVisible)
                            {





                                string title = "Are you sure?";

                                string message = "Are you sure you wish to buy this upgrade for "+UpgradeHandler.Upgrades[current_Upgrade].Tiers[level].Cost;



                                System.Collections.Generic.List<string> buttons = new System.Collections.Generic.List<string>();



                                // "No" comes first and "Yes" second, so OnBuyUpgrade buys on index
                                // 1.
                                buttons.Add("No");

                                buttons.Add("Yes");



                                Guide.BeginShowMessageBox(title, message, buttons, 0, MessageBoxIcon.None, OnBuyUpgrade, null);




                            }

                        }
                    }
                }
            }
        }
        /// <summary>
        /// Per-frame update of the vehicle and upgrade select screen. It grants a fast vehicle when
        /// world 2 needs one, handles the upgrade tutorial, moves the carousel and dispatches taps.
        /// Movement steps are fixed per call rather than scaled by dt.
        /// </summary>
        private static void UpdateVehicleSelect(float dt)
        {

            // When CurrentWorld is 2, the player must own a vehicle at index 3 or higher.
            // needtoUnlock becomes true when one is found. If none is, vehicle 3 is added to the
            // owned list and the carousel jumps to it. Once vehicle 3 is owned, later frames find
            // it and skip the grant.
            if (!UnlockFasterVehicle)
            {
                bool needtoUnlock = false;

                if (CurrentWorld == 2)
                {
                    for (int i = 3; i < VehicleHandler.Vehicles.Count; i++)
                    {
                        if (Gloable.parent.Player1.Stats.VehiclesOwned.Contains(i))
                        {
                            needtoUnlock = true;
                        }

                    }
                    if (needtoUnlock)
                    {
                        UnlockFasterVehicle = false;
                    }
                    else
                    {
                        Gloable.parent.Player1.Stats.VehiclesOwned.Add(3);
                        string title = "Vehicles";
                        string message = "You do not own a fast enough vehicle to play this world.\nWe have given you a faster vehicle to play with.";
                        System.Collections.Generic.List<string> buttons = new System.Collections.Generic.List<string>();
                        buttons.Add("Ok");

                        Guide.BeginShowMessageBox(title, message, buttons, 0, MessageBoxIcon.Warning, null, null);
                        current_Vehicle = 3;
                        menuBikeTargetOffset = 530 - (menuBikeWidth * current_Vehicle);
                        menuBikeOffset = menuBikeTargetOffset;
                    }
                    UnlockFasterVehicle = false;
                }

            }






            // While the upgrade tutorial is shown, a click only dismisses it, and all other input
            // waits for the next frame.
            if (showUpgradeTutorial)
            {
                if (Gloable.parent.gameMouse.Clicked_Left())
                {
                    showUpgradeTutorial = false;
                }
            }
            else
            {
                // Keys act only on the frame they are pressed, found by comparing this frame's
                // state with lastkb, so holding a key moves one card.
                if (Gloable.parent.kb.IsKeyDown(Keys.Left))
                {
                    if (Gloable.parent.lastkb.IsKeyUp(Keys.Left))
                    {
                        SelectLeftVehicle();
                    }
                }
                if (Gloable.parent.kb.IsKeyDown(Keys.Right))
                {
                    if (Gloable.parent.lastkb.IsKeyUp(Keys.Right))
                    {
                        SelectRightVehicle();
                    }
                }

                // A flick to the left brings the next card in from the right, which is why the
                // selectors are swapped.
                if (Gloable.parent.gameMouse.FlickLeft)
                {
                    SelectRightVehicle();
                }
                if (Gloable.parent.gameMouse.FlickRight)
                {
                    SelectLeftVehicle();
                }
                // The shown offset chases the target by 21 pixels per update and stops once within
                // 10. The belt frame moves 2.74 per step and wraps over a cycle of 9: from 7.5
                // going forward it reaches 10.24, passes 8 and becomes 1.24.
                if (MathHelper.Distance(menuBikeTargetOffset, menuBikeOffset) > 10f)
                {
                    if (menuBikeTargetOffset > menuBikeOffset)
                    {
                        menuBikeOffset += 21;
                        BeltAnimationFrame += 2.74f;
                        if (BeltAnimationFrame > 8f)
                        {
                            BeltAnimationFrame -= 9;
                        }
                    }
                    else
                    {
                        menuBikeOffset -= 21;
                        BeltAnimationFrame -= 2.74f;
                        if (BeltAnimationFrame < 0)
                        {
                            BeltAnimationFrame += 9;
                        }
                    }

                }
                // Buttons and slots are tested against fixed screen rectangles. Upgrade and
                // vehicle cards are found by their position on the scrolling belt.
                if (Gloable.parent.gameMouse.Clicked_Left())
                {
                    Point mouse = new Point((int)Gloable.parent.gameMouse.pos.X, (int)Gloable.parent.gameMouse.pos.Y);



                    // The bottom-right button opens the vehicle in-app purchase only while some
                    // vehicle is unowned, and it consumes the tap either way.
                    if (new Rectangle(1100, 500, 180, 220).Contains(mouse))
                    {
                        if (Gloable.parent.Player1.Stats.VehiclesOwned.Count < VehicleHandler.Vehicles.Count)
                        {
                            ShopHandler.ShowIAP("buyavau");
                        }
                        return;
                    }


                    // The three stacked rectangles at x 785 are the vehicle's upgrade slots 0, 1
                    // and 2.
                    short upgradeSelect = -1;
                    if (new Rectangle(785, 73, 140, 78).Contains(mouse))
                    {
                        upgradeSelect = 0;
                    }
                    if (new Rectangle(785, 151, 140, 73).Contains(mouse))
                    {
                        upgradeSelect = 1;
                    }
                    if (new Rectangle(785, 224, 140, 75).Contains(mouse))
                    {
                        upgradeSelect = 2;
                    }
                    if (upgradeSelect != -1)
                    {
                        // Entering upgrade mode from vehicle mode resets the belt to the first
                        // upgrade. A tap while already in upgrade mode keeps the current position.
                        if (!SelectUpgrade)
                        {
                            menuBikeOffset = 530;
                            current_Upgrade = 0;
                            menuBikeTargetOffset = menuBikeOffset;
                        }
                        SelectUpgrade = true;
                        UpgradeSelected = upgradeSelect;
                        // If the tapped slot holds an upgrade, the belt jumps to the first entry
                        // in UpgradeHandler.Upgrades of the same type and the ratings are
                        // recomputed. An empty slot leaves the belt where it is.
                        int index = -1;
                        if (VehicleHandler.Vehicles[current_Vehicle].InstalledUpgrades[UpgradeSelected] == null)
                        {
                            index = -1;
                        }
                        else
                        {
                            for (int i = 0; i < UpgradeHandler.Upgrades.Count; i++)
                            {
                                if (UpgradeHandler.Upgrades[i].type == VehicleHandler.Vehicles[current_Vehicle].InstalledUpgrades[UpgradeSelected].Type)
                                {
                                    index = i;
                                    break;
                                }
                            }
                        }
                        if (index != -1)
                        {
                            menuBikeOffset = 530 - (index * menuBikeWidth);
                            current_Upgrade = index;
                            menuBikeTargetOffset = menuBikeOffset;
                            CalculateStarRatings();
                        }
                    }
                    if (SelectUpgrade)
                    {
                        // Upgrade cards sit at menuBikeOffset plus their index times the card
                        // width. The buy strip (y 560 to 640) overlaps the card area (y 350 to
                        // 600), so it is tested first, and a tap in the overlap buys rather than
                        // installs.
                        if (new Rectangle((int)(menuBikeOffset + (menuBikeWidth * current_Upgrade)) - 50, 560, 320, 80).Contains(mouse))
                        {
                            BuyUpgrade();
                        }
                        else
                            if (new Rectangle((int)(menuBikeOffset + (menuBikeWidth * current_Upgrade)) - 50, 350, 320, 250).Contains(mouse))
                            {
                                PickUpgrade();
                            }
                        for (int i = 0; i < UpgradeHandler.Upgrades.Count; i++)
                        {
                            if (new Rectangle((int)(menuBikeOffset + (menuBikeWidth * i)) - 50, 350, 320, 250).Contains(mouse))
                            {
                                // Tapping another card walks to it one step at a time, so each
                                // step moves the target and recalculates the ratings. The
                                // SelectUpgrade check ends the walk if PickUpgrade has just left
                                // upgrade mode, since the selectors would otherwise start moving
                                // through vehicles.
                                while (current_Upgrade != i && SelectUpgrade)
                                {
                                    if (current_Upgrade < i)
                                    {
                                        SelectRightVehicle();
                                    }
                                    else
                                    {
                                        SelectLeftVehicle();
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Each vehicle card has a lower tap area (y 611 to 811) and an upper one
                        // (y 430 to 610). Tapping either area on a card other than the current one
                        // scrolls to it.
                        for (int i = 0; i < bikes.Count; i++)
                        {
                            if (new Rectangle((int)(menuBikeOffset + (menuBikeWidth * i)) - 40, 611, 300, 200).Contains(mouse))
                            {
                                if (current_Vehicle != i)
                                {
                                    while (current_Vehicle != i)
                                    {
                                        if (current_Vehicle < i)
                                        {

                                            SelectRightVehicle();
                                        }
                                        else
                                        {
                                            SelectLeftVehicle();
                                        }
                                    }
                                }
                                else
                                {
                                    // On the lower area of the current card, an owned vehicle
                                    // starts a normal race. An unowned one starts a test drive,
                                    // unless multiplayer is active or the player level is below
                                    // the vehicle's LvlRequired, in which case nothing happens.
                                    if (Gloable.parent.Player1.Stats.VehiclesOwned.Contains(current_Vehicle))
                                    {
                                        Gloable.parent.isTestDrive = false;
                                        SelectVehicle();
                                    }
                                    else
                                    {
                                        if (Multiplayer.Active || VehicleHandler.Vehicles[current_Vehicle].LvlRequired > Gloable.parent.Player1.Stats.lvl)
                                        {
                                        }
                                        else
                                        {
                                            Gloable.parent.isTestDrive = true;
                                            SelectVehicle();
                                        }
                                    }
                                }
                            }
                            // The upper area of the current card always goes through SelectVehicle
                            // without a test drive, so an unowned vehicle leads to the credits box
                            // or the purchase box.
                            if (new Rectangle((int)(menuBikeOffset + (menuBikeWidth * i)) - 40, 430, 300, 180).Contains(mouse))
                            {



                                if (current_Vehicle != i)
                                {
                                    while (current_Vehicle != i)
                                    {
                                        if (current_Vehicle < i)
                                        {

                                            SelectRightVehicle();
                                        }
                                        else
                                        {
                                            SelectLeftVehicle();
                                        }
                                    }
                                }
                                else
                                {
                                    Gloable.parent.isTestDrive = false;
                                    SelectVehicle();
                                }
                                // A tap on an upper area ends the update, so no later card is
                                // tested that frame.
                                return;
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Draws one rating row: a label at half scale whose right edge sits 20 pixels left of pos,
        /// then eight star slots 40 pixels apart starting at pos.
        /// </summary>
        private static void DrawStars(ref SpriteBatch sb, float amount, Color col, Vector2 pos, string text, bool drawblack)
        {
            // Using the label's full measured width as the origin places its right edge at the
            // draw position.
            sb.DrawString(Gloable.parent.FontPack.GameFont, text, new Vector2(pos.X - 20, pos.Y), Color.Black, 0, new Vector2(Gloable.parent.FontPack.GameFont.MeasureString(text).X, 0f), 0.5f, SpriteEffects.None, 0);
            int amnt = (int)amount;
            // Stars below the whole part of amount use col. The rest are drawn black only when
            // drawblack is set, and are otherwise left empty.
            for (int i = 0; i < 8; i++)
            {
                if (i < amnt)
                {
                    sb.Draw(TextureStar, new Vector2(pos.X + (i * 40), pos.Y), col);
                }
                else
                {
                    if (drawblack)
                    {
                        sb.Draw(TextureStar, new Vector2(pos.X + (i * 40), pos.Y), Color.Black);
                    }
                }

            }
            // A fractional rating adds one star cropped to the fraction, in the slot after the
            // full ones. Amount 3.5 fills slots 0 to 2 and draws the left half of a star at pos.X
            // + 120, over the black star if one was drawn there.
            if (amnt != amount)
            {
                sb.Draw(TextureStar, new Vector2(pos.X + (amnt * 40), pos.Y), new Rectangle(0, 0, (int)(TextureStar.Width * (amount - amnt)), TextureStar.Height), col);

            }
        }
    }
}
