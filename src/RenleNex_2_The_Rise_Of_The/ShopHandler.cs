/*
 * Runs the in-game shop screen. A static grid ShopItems[item, shop] holds up to eleven items for
 * each of four shops; Initalize fills it, and CheckForPurchases refills the credit-pack shop.
 * SelectShop picks a shop, copies owned flags and descriptions from the player's stats and resets
 * the carousel. Update turns flicks and taps into a new current item or a purchase, and eases
 * MenuOffset toward TargetOffset, which Draw then uses to lay out the carousel. Purchases all end
 * in UnlockItem, either directly or from a message-box callback, and UnlockItem changes
 * Player1.Stats and sets Menu.SaveSoon.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SoundSystem;

// Project specific
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;

//mono specific
using Microsoft.Xna.Framework.GamerServices;
using Old_School_Racer_2_Android;

namespace RenleNex_2_The_Rise_Of_The
{
    public class ShopHandler
    {
        /// <summary>
        /// One entry in a shop. Own marks one-time items that cannot be bought again, and Sprite
        /// stays null for items that Draw shows as a crate.
        /// </summary>
        public class ShopItem
        {
            public string Name;
            public string Description;
            public int Cost;
            public string CostText;
            public int NumberOwn;
            public int id;
            public bool Own;
            public Texture2D Sprite;

            /// <summary>
            /// Each construction takes the next value of the shared static counter as its id, so
            /// ids keep rising even when a row is replaced. CostText is the cost formatted once by
            /// BelreRo.AddCommasToNumber, so changing Cost later leaves the shown price stale.
            /// </summary>
            public ShopItem(string name, string descr, int cost)
            {
                Name = name;
                Description = descr;
                Cost = cost;
                id = ShopHandler.UniqueIdentfier;
                ShopHandler.UniqueIdentfier++;
                Own = false;
                CostText = BelreRo.AddCommasToNumber(cost);
            }

            /// <summary>
            /// Same as the constructor above, plus a sprite that Draw anchors by its bottom centre.
            /// </summary>
            public ShopItem(string name, string descr, int cost, Texture2D sprite)
            {
                Name = name;
                Description = descr;
                Cost = cost;
                id = ShopHandler.UniqueIdentfier;
                ShopHandler.UniqueIdentfier++;
                Own = false;
                Sprite = sprite;
                CostText = BelreRo.AddCommasToNumber(cost);
            }


        }

        /// <summary>
        /// Row count of the item grid. Update and Draw both stop at this bound or at the first null
        /// row, whichever comes first.
        /// </summary>
        private const int MaxNumberOfShopItems = 11;

        /// <summary>
        /// Which external task (rating or sharing) was last started from shop 3.
        /// </summary>
        public enum TastType
        {
            Rate,
            Share,
            None
        }

        /// <summary>
        /// Set to Rate when the rate page is opened, and UnlockItem will not reopen it while the
        /// value is still Rate.
        /// </summary>
        public static ShopHandler.TastType CurrentTask = TastType.None;
        /// <summary>
        /// Seconds since DateTime's epoch at the moment the rate task was started, from Ticks /
        /// TicksPerSecond.
        /// </summary>
        public static long TaskTimer = 0;

        /// <summary>
        /// Sixteen colours in a fixed order, so an index into this list always picks the same
        /// colour.
        /// </summary>
        public static List<Color> Colours = new List<Color>{
                { Color.Black },
                { Color.Magenta },
                { Color.DarkBlue },
                { Color.Purple },
                { Color.DarkGreen },
                { Color.Gray },
                { Color.MediumBlue },
                { Color.LightBlue },
                { Color.Brown },
                { Color.Orange },
                { Color.SlateGray },
                { Color.Pink },
                { Color.Green },
                { Color.Yellow },
                { Color.Aqua },
                { Color.White }
            };

        /// <summary>
        /// Feeds ShopItem.id and is incremented once per ShopItem ever built.
        /// </summary>
        private static int UniqueIdentfier = 0;
        static Texture2D Crate;
        public static int Current_Shop = 0;
        private static int CurrentItem = 0;
        /// <summary>
        /// Indexed [item, shop]. Shop 0 holds one-time upgrades and shields, shop 1 holds NOS and
        /// Exp boosts, and shop 3 holds the credit packs followed by Rate, Promo Code and Share.
        /// Shop 2 is never filled here.
        /// </summary>
        public static ShopItem[,] ShopItems = new ShopItem[MaxNumberOfShopItems, 4];
        /// <summary>
        /// Row of the Rate Me item in shop 3. Promo Code sits at ratepos + 1 and Share at ratepos +
        /// 2, and UnlockItem relies on that order.
        /// </summary>
        public static int ratepos;
        public static int sharepos;

        /// <summary>
        /// Loads the sprites and builds shops 0, 1 and 3. The shop 3 rows are placed after
        /// Products.Count, so if no products are loaded yet, Rate, Promo and Share take rows 0 to 2
        /// until CheckForPurchases moves them.
        /// </summary>
        public static void Initalize()
        {
            ShopItems[0, 0] = new ShopItem("Coin Magnet", "This magnet will help you\n collect the coins as you\nrace by.", 50000, Gloable.parent.Content.Load<Texture2D>(@"imgs\gui\menu\magnet"));
            ShopItems[1, 0] = new ShopItem("Remove Level Limit", "This pack will make every\nvehical and upgrade available.\nto buy.", 250000, Gloable.parent.Content.Load<Texture2D>(@"imgs\gui\menu\shop\unlock_everything")); 
            ShopItems[2, 0] = new ShopItem("Shield", "This will protect your head once\nin a race.", 5000, Gloable.parent.Content.Load<Texture2D>(@"imgs\gui\menu\shop\shield"));
            ShopItems[0, 1] = new ShopItem("NOS", "20 units of NOS for your\nboost upgrade!", 500, Gloable.parent.Content.Load<Texture2D>(@"imgs\gui\menu\shop\Nos_S"));
            ShopItems[1, 1] = new ShopItem("NOS", "100 units of NOS for your\nboost upgrade!", 2000, Gloable.parent.Content.Load<Texture2D>(@"imgs\gui\menu\shop\Nos_M"));
            ShopItems[2, 1] = new ShopItem("NOS", "1000 units of NOS for your\nboost upgrade!", 15000, Gloable.parent.Content.Load<Texture2D>(@"imgs\gui\menu\shop\Nos_L"));
            // The Exp boost items have no sprite, so Draw shows the crate for them. Their row
            // numbers 3 to 6 must match the cases in UnlockItem.
            ShopItems[3, 1] = new ShopItem("Small Exp Boost", "This item will give you double\nExp for the next 25 races.", 6000);
            ShopItems[4, 1] = new ShopItem("Reguarl Exp Boost", "This item will give you double\nExp for the next 50 races.", 10000);
            ShopItems[5, 1] = new ShopItem("Large Exp Boost", "This item will give you double\nExp for the next 100 races.", 17000);
            ShopItems[6, 1] = new ShopItem("Ultimate Exp Boost", "This item will give you double\nExp for the next 500 races.", 50000);

            // Must stay in step with the rows written just below, because UnlockItem and Update
            // find these items by ratepos.
            ratepos = Products.Count;
            sharepos = Products.Count + 1;
            ShopItems[Products.Count, 3] = new ShopItem("Rate Me", "Rate this app and recive 15000\ncredits", 0);
            ShopItems[Products.Count + 1, 3] = new ShopItem("Promo Code", "Got a code? Enter it here", 0);
            ShopItems[Products.Count + 2, 3] = new ShopItem("Share With Friends", "Share the game with friends for another\n2000 credits", 0);

            Crate = Gloable.parent.Content.Load<Texture2D>(@"imgs\gui\menu\crate");
        }

        /// <summary>
        /// Switches the visible shop. It first refreshes items whose state lives in the player's
        /// stats, then returns the carousel to the first item at offset 500.
        /// </summary>
        public static void SelectShop(int shopnum)
        {
            // Owned upgrades are marked so that Update refuses to sell them and Draw shows "You
            // already own this item". Nothing here clears Own.
            if (shopnum == 0)
            {
                
                if (Gloable.parent.Player1.Stats.CoinMagnet)
                {
                    ShopItems[0, 0].Own = true;
                }

                if (Gloable.parent.Player1.Stats.RemoveLevelReq)
                {
                    ShopItems[1, 0].Own = true;
                }
            }

            // Returns before any state changes, so asking for shop 2 leaves the current shop, item
            // and offsets as they were.
            if (shopnum == 2)
            { 
                return;
            }

            if (shopnum == 3)
            {
                if (Gloable.parent.Player1.Stats.Rated)
                {
                    ShopItems[ratepos, 3].Description = "Thank you for rating this game.";
                }

                // One number per calendar day. Because DayOfYear is at most 366, it stays below
                // 400, so the value rises with every day, including across a new year.
                int TodaysShareCode = DateTime.Now.Year * 400 + DateTime.Now.DayOfYear;
                if (Gloable.parent.Player1.Stats.LastShareDay == TodaysShareCode)
                {
                    // Builds a new item rather than editing the description, which uses up another
                    // id from the counter.
                    ShopItems[Products.Count+2, 3] = new ShopItem("Share With Friends", "Thank you for sharing today!", 0);
                }
            }

            // Starts the carousel at rest (target equals offset) on item 0, so no slide plays when
            // a shop opens.
            BeltAnimationFrame = 0;
            MenuOffset = 500;
            TargetOffset = 500;

            CurrentItem = 0;

            Current_Shop = shopnum;


        }

        /// <summary>
        /// Callback for the buy confirmation whose buttons are {"No", "Yes"}. Index 1 is Yes and
        /// leads to UnlockItem, while a dismissed box gives null and buys nothing.
        /// </summary>
        public static void OnConfirm(IAsyncResult r)
        {
            int? result = Guide.EndShowMessageBox(r);

            if (result.HasValue)
            {
                int? a = result;
                if (a.GetValueOrDefault() == 1 && a.HasValue)
                {
                    UnlockItem();
                }

            }
        }

        public static void ShowIAP(string id)
        {
        }

        /// <summary>
        /// Callback for the promo-code keyboard. Null or empty input does nothing. Each grant code
        /// is paid at most once, because it is checked against and then added to Stats.PromoCodes,
        /// which is created on first use.
        /// </summary>
        private static void CheckPromoCode(IAsyncResult r)
        {
            string result = Guide.EndShowKeyboardInput(r);

            if (result != null && result != "")
            {
                if (Gloable.parent.Player1.Stats.PromoCodes == null)
                {
                    Gloable.parent.Player1.Stats.PromoCodes = new List<string>();
                }

                // A special entry that, after a Yes/No warning, resets credits and double-Exp to
                // zero. It is not recorded in PromoCodes, so it can be used again.
                if (result == "resetfordebugmode")
                {
                    if (!Guide.IsVisible)
                    {

                        Guide.BeginShowMessageBox("Warning", "This is for testing only. This will errace all credits and items. Continue?", new List<string>() { "Yes", "No" }, 0, MessageBoxIcon.Alert, (a => {
                            // Button index 0 is "Yes" in this box.
                            if (Guide.EndShowMessageBox(a) == 0)
                            {
                                Gloable.parent.Player1.Stats.DoubleExp = 0;
                                Gloable.parent.Player1.Stats.Credits = 0; 
                            }

                        }), null);
                    }

                }

                // Grants credits, NOS, shields and Exp boosts. The message box is skipped if
                // another Guide dialog is already showing, but the grant still happens.
                if (result == "myappfree2014" && !Gloable.parent.Player1.Stats.PromoCodes.Contains("myappfree2014"))
                {
                    EffectsSystemClass.CashEffect.Play();
                    Gloable.parent.Player1.Stats.Credits += 50000;
                    Gloable.parent.Player1.Stats.NOS += 500;
                    Gloable.parent.Player1.Stats.NumberOfShields += 10;
                    Gloable.parent.Player1.Stats.DoubleExp += 150;
                    Gloable.parent.Player1.Stats.PromoCodes.Add(result);

                    if (!Guide.IsVisible)
                    {
                        Guide.BeginShowMessageBox("Code Acepted", "Your code from Myappfree has been accepted.\nYou have recived 50,000 credits, 500 x Nos, 150 x Exp Boost and 10 x Shields.", new List<string>() { "Ok" }, 0, MessageBoxIcon.Warning, null, null);
                    }

                }

                if (result == "arc3940apex" && !Gloable.parent.Player1.Stats.PromoCodes.Contains("arc3940apex"))
                {
                    EffectsSystemClass.CashEffect.Play();
                    Gloable.parent.Player1.Stats.Credits += 20000;
                    Gloable.parent.Player1.Stats.NOS += 500;
                    Gloable.parent.Player1.Stats.NumberOfShields += 10;
                    Gloable.parent.Player1.Stats.DoubleExp += 150;
                    Gloable.parent.Player1.Stats.PromoCodes.Add(result);

                    if (!Guide.IsVisible)
                    {
                        Guide.BeginShowMessageBox("Code Acepted", "Your code from www.wpcentral.com has been accepted.\nYou have recived 20,000 credits, 500 x Nos, 150 x Exp Boost and 10 x Shields.", new List<string>() { "Ok" }, 0, MessageBoxIcon.Warning, null, null);
                    }

                }

                // Grants credits only, with the sound but no message box.
                if (result == "tgearcapexosr8948" && !Gloable.parent.Player1.Stats.PromoCodes.Contains("tgearcapexosr8948"))
                {
                    EffectsSystemClass.CashEffect.Play();
                    Gloable.parent.Player1.Stats.Credits += 500000;
                    Gloable.parent.Player1.Stats.PromoCodes.Add(result);
                }
                // Runs for any non-empty input, even an unknown or already used code.
                Menu.SaveSoon = true;
            }
        }

        public static void InAppPurchaseMono(int pack)
        {
        }

        /// <summary>
        /// Applies the purchase of CurrentItem in Current_Shop. The item's Cost is always deducted
        /// first, which is zero for every shop 3 row, and then the shop and row decide the reward.
        /// Callers check affordability beforehand, so Credits are not checked again here.
        /// </summary>
        public static void UnlockItem()
        {
            Menu.SaveSoon = true;
            Gloable.parent.Player1.Stats.Credits -= ShopItems[CurrentItem, Current_Shop].Cost;

            // Shop 0: rows 0 and 1 are one-time upgrades flagged both in stats and in the grid,
            // and row 2 adds one shield each time it is bought.
            if (Current_Shop == 0)
            {
                EffectsSystemClass.CashEffect.Play();
                switch (CurrentItem)
                {
                    case 0:
                        Gloable.parent.Player1.Stats.CoinMagnet = true;
                        ShopItems[0, 0].Own = true;
                        break;
                    case 1:
                        Gloable.parent.Player1.Stats.RemoveLevelReq = true;
                        ShopItems[1, 0].Own = true;
                        break;
                    case 2:
                        Gloable.parent.Player1.Stats.NumberOfShields += 1;
                        break;
                    default:
                        break;
                }
            }
            // Shop 1: rows 0 to 2 add NOS and rows 3 to 6 add double-Exp races. These amounts
            // match the item descriptions set in Initalize.
            if (Current_Shop == 1)
            {
                EffectsSystemClass.CashEffect.Play();
                switch (CurrentItem)
                {
                    case 3:
                        Gloable.parent.Player1.Stats.DoubleExp += 25;
                        break;
                    case 4:
                        Gloable.parent.Player1.Stats.DoubleExp += 50;
                        break;
                    case 5:
                        Gloable.parent.Player1.Stats.DoubleExp += 100;
                        break;
                    case 6:
                        Gloable.parent.Player1.Stats.DoubleExp += 500;
                        break;
                    case 0:
                        Gloable.parent.Player1.Stats.NOS += 20;
                        break;
                    case 1:
                        Gloable.parent.Player1.Stats.NOS += 100;
                        break;
                    case 2:
                        Gloable.parent.Player1.Stats.NOS += 1000;
                        break;
                    default:
                        break;
                }
            }

            if (Current_Shop == 3)
            {

                // Rate: opens the rate page at most once while CurrentTask is Rate. No credits are
                // added in this method.
                if (CurrentItem == ratepos)
                {
                    if (CurrentTask != TastType.Rate)
                    {
                        TaskTimer = DateTime.Now.Ticks / TimeSpan.TicksPerSecond;

                        // Any exception from RateMe is swallowed, so the task is still marked as
                        // started.
                        try
                        {
                            Activity1.RateMe();
                        }
                        catch
                        { }


                        CurrentTask = TastType.Rate;
                    }

                }
                else if (CurrentItem == ratepos + 1)
                {
                    // The promo code is checked later in CheckPromoCode, once the keyboard closes.
                    if (!Guide.IsVisible)
                    {
                        Guide.BeginShowKeyboardInput(PlayerIndex.One, "Enter Promo Code", "Enter any Promo Code you have", "", CheckPromoCode, null);
                    }
                }
                else if (CurrentItem == ratepos + 2)
                {

                    // Sharing pays 2000 credits at most once per day. The day code is stored
                    // before ShareMe is called, so the same day cannot pay twice.
                    int TodaysShareCode = DateTime.Now.Year * 400 + DateTime.Now.DayOfYear;
                    if (Gloable.parent.Player1.Stats.LastShareDay < TodaysShareCode)
                    {
                        Gloable.parent.Player1.Stats.LastShareDay = TodaysShareCode;

                        Activity1.ShareMe();
                        ShopItems[CurrentItem, Current_Shop].Description = "Thank you for sharing today!";
                        Gloable.parent.Player1.Stats.Credits += 2000;
                        EffectsSystemClass.CashEffect.Play();

                    }
                }
                else
                {
                    // Rows before ratepos are credit packs. The case number is the product row,
                    // and it maps to the credits it grants.
                    EffectsSystemClass.CashEffect.Play();
                    switch (CurrentItem)
                    {
                        case 0:
                            Gloable.parent.Player1.Stats.Credits += 100000;
                            break;
                        case 1:
                            Gloable.parent.Player1.Stats.Credits += 300000;
                            break;
                        case 2:
                            Gloable.parent.Player1.Stats.Credits += 1000000;
                            break;
                        case 3:
                            Gloable.parent.Player1.Stats.Credits += 100000000;
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Credit packs shown in shop 3. Each index matches the row of the same number in
        /// ShopItems[_, 3].
        /// </summary>
        public static List<InAppProduct> Products = new List<InAppProduct>();
        /// <summary>
        /// Rebuilds the product list and the shop 3 rows from it. Rows at index Products.Count + 3
        /// and beyond are left untouched, so rows from an earlier, longer layout would stay in the
        /// grid.
        /// </summary>
        public static void CheckForPurchases()
        {
            Products.Clear();
            
            Products.Add(new InAppProduct("100,000 Credits", "This starter pack will allow you to buy a few vehicles and upgrades to boost your times.", "0.79", "Cr50000", true));
            Products.Add(new InAppProduct("300,000 Credits", "test", "1.29", "100000creditpack", true));
            Products.Add(new InAppProduct("Milionair Pack", "test", "1.79", "pack3", true));


            // Product rows get cost 0, so a tap always passes the credit check in Update and goes
            // to the confirmation box instead.
            for (int i = 0; i < Products.Count; i++)
            {
                ShopItems[i,3] = new ShopItem(Products[i].Name, Products[i].Description, 0);            
            }

            // With three products, Rate lands on row 3, Promo Code on 4 and Share on 5, replacing
            // what Initalize put at rows 0 to 2.
            ratepos = Products.Count;
            sharepos = Products.Count + 1;

            ShopItems[Products.Count, 3] = new ShopItem("Rate Me", "Rate this app and recive 15000\ncredits", 0);
            ShopItems[Products.Count+1, 3] = new ShopItem("Promo Code", "Got a code? Enter it here", 0);
            ShopItems[Products.Count+2, 3] = new ShopItem("Share With Friends", "Share the game with friends for another\n2000 credits", 0);

            Menu.IsRestoringIap = false;

        }

        /// <summary>
        /// Frame row (0 to 8 after truncation) of the belt strip, shifted as the carousel slides.
        /// </summary>
        private static float BeltAnimationFrame = 0;
        /// <summary>
        /// Current x offset of the carousel. Item i is drawn near MenuOffset + 350 * i.
        /// </summary>
        private static float MenuOffset = 500;
        /// <summary>
        /// Offset the carousel is easing toward. It changes by 330 per item stepped.
        /// </summary>
        private static float TargetOffset = 500;

        /// <summary>
        /// Callback for the "Not Enough Credits" box with buttons {"Ok", "Get Credits"}. Index 1
        /// sets Current_Shop to 3 directly, without SelectShop, so CurrentItem and the offsets
        /// carry over.
        /// </summary>
        public static void OnNotEnoughCredits(IAsyncResult r)
        {
            int? result = Guide.EndShowMessageBox(r);

            if (result.HasValue)
            {
                int? a = result;
                if (a.GetValueOrDefault() == 1 && a.HasValue)
                {
                    Current_Shop = 3;
                }

            }

        }

        /// <summary>
        /// Runs from -1 up to 1 and wraps. Draw squares it, so the "Tap To Buy" alpha pulses
        /// between 0 and 1.
        /// </summary>
        private static float flasher = 0;
        private static AsyncCallback ba;

        /// <summary>
        /// Called once per frame. It handles flick and tap input, then moves MenuOffset one fixed
        /// step toward TargetOffset.
        /// </summary>
        public static void Update(float dt)
        {
            // At dt = 0.016 it gains 0.032 per frame. Once past 1, subtracting 2 sends it back
            // near -1, about one cycle per second.
            flasher += dt * 2;
            if (flasher > 1)
            {
                flasher -= 2;
            }

            // A right flick moves back one item and slides the carousel right. A left flick moves
            // forward only if a next row exists and is not null.
            if (Gloable.parent.gameMouse.FlickRight)
            {
                if (CurrentItem > 0)
                {
                    CurrentItem -= 1;
                    TargetOffset += 330;
                }
            }
            if (Gloable.parent.gameMouse.FlickLeft)
            {
                if (CurrentItem < (MaxNumberOfShopItems - 1) && ShopItems[CurrentItem + 1, Current_Shop] != null)
                {
                    CurrentItem += 1;
                    TargetOffset -= 330;
                }

            }

            // A tap on the current unowned item tries to buy it, and a tap on any other item
            // selects it. The loop stops at the first empty row, so only contiguous items can be
            // hit.
            if (Gloable.parent.gameMouse.Clicked_Left())
            {
                Point pt = new Point((int)Gloable.parent.gameMouse.pos.X, (int)Gloable.parent.gameMouse.pos.Y);

                for (int i = 0; i < MaxNumberOfShopItems; i++)
                {
                    if (ShopItems[i, Current_Shop] == null)
                    {
                        break;
                    }
                    else if (i == CurrentItem && ShopItems[CurrentItem, Current_Shop].Own ==false)
                    {

                        // Hit box of item i: 320x250 starting at x = MenuOffset + 350i - 50, y =
                        // 350.
                        if (new Rectangle((int)(MenuOffset) + 350 * i - 50, 350, 320, 250).Contains(pt))
                        {

                            if (ShopItems[CurrentItem, Current_Shop].Cost <= Gloable.parent.Player1.Stats.Credits)
                            {
                                // Product rows in shop 3 open a Yes/No confirmation that leads on
                                // to OnConfirm. Products with Enabled false do nothing.
                                if (Current_Shop == 3 && CurrentItem < ratepos) // not rate me
                                {

                                    if (Products[CurrentItem].Enabled)
                                    {
                                        if (!Guide.IsVisible)
                                        {
                                            Guide.BeginShowMessageBox("Confim", "Are you sure you wish to buy this item?", new List<string>() { "No", "Yes"}, 0, MessageBoxIcon.None, OnConfirm,null);
                                        }
                                    }

                                } 
                                else
                                {
                                    // Every other row, including Rate, Promo and Share, is applied
                                    // at once without a confirmation.
                                    UnlockItem();
                                }



                            }

                            else
                            {
                                if (!Guide.IsVisible)
                                {
                                    // The "Get Credits" button leads through OnNotEnoughCredits to
                                    // shop 3.
                                    Guide.BeginShowMessageBox("Not Enough Credits", "You do not have enough credits to buy this item?", new List<string>() { "Ok", "Get Credits" }, 0, MessageBoxIcon.Warning, OnNotEnoughCredits, null);
                                }
                            }


                        }
                    }
                    else
                    {
                        if (new Rectangle((int)(MenuOffset) + 350 * i - 50, 350, 320, 250).Contains(pt))
                        {
                            // Selecting by tap moves the target by 330 per row skipped. For
                            // example, going from item 0 to item 2 moves TargetOffset down by 660.
                            TargetOffset += 330 * (CurrentItem - i);
                            CurrentItem = i;
                            break;

                        }
                    }
                }


            }

            // Steps 21 units per frame until within 10 of the target. For a 330 move from 500 to
            // 170, 16 steps land at 164, which is close enough to stop.
            if (MathHelper.Distance(TargetOffset, MenuOffset) > 10)
            {
                if (TargetOffset > MenuOffset)
                {
                    MenuOffset += 21;
                    // The belt frame moves with the slide direction and wraps within 0 to 9, so
                    // the belt appears to roll.
                    BeltAnimationFrame += 2.74f;
                    if (BeltAnimationFrame > 8)
                    {
                        BeltAnimationFrame -= 9;
                    }
                }
                else
                {
                    MenuOffset -= 21;
                    BeltAnimationFrame -= 2.74f;
                    if (BeltAnimationFrame < 0)
                    {
                        BeltAnimationFrame += 9;
                    }
                }
            }
        }

        /// <summary>
        /// Draws the background, belt and wallet, then each item up to the first null row, then the
        /// side bar last so it sits on top. Only the current item gets full tint, the description
        /// area and the price.
        /// </summary>
        public static void Draw(ref SpriteBatch sb)
        {
            sb.Draw(Menu.VehicleSelect, new Vector2(0, 0), Color.White);
            // Picks one 134-pixel-high row from the belt sheet, using the truncated
            // BeltAnimationFrame.
            sb.Draw(Menu.BeltAnimation, new Vector2(0, 580), new Rectangle(0, 134 * (int)BeltAnimationFrame, Menu.BeltAnimation.Width, 134), Color.White);
            Menu.DrawWallet(ref sb);
            for (int i = 0; i < MaxNumberOfShopItems; i++)
            {
                if (ShopItems[i, Current_Shop] == null)
                {
                    break;
                }
                else
                {
                    // Items that are not current are drawn darkened to grey.
                    Color tint = new Color(96, 96, 96);
                    if (i == CurrentItem)
                    {
                        tint = Color.White;
                    }



                    if (Current_Shop == 0 && CurrentItem == 2)
                    {
                        sb.DrawString(Gloable.parent.FontPack.GameFont, Gloable.parent.Player1.Stats.NumberOfShields.ToString() + " Shields remaining", new Vector2(360, 240), Color.Black, 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0);
                    }

                    // Shop 3 draws products from the Products list, with their store price and
                    // lazily loaded texture, and draws Rate, Promo and Share as crates with their
                    // descriptions.
                    if (Current_Shop == 3)
                    {
                        if (i < Products.Count)
                        {
                            string price = Products[i].Price;

                            if (i == CurrentItem)
                            {

                                sb.DrawString(Gloable.parent.FontPack.GameFont, price, new Vector2(630, 90), Color.DarkRed, 0, Gloable.parent.FontPack.GameFont.MeasureString(price) * 0.5f, 0.8f, SpriteEffects.None, 0);
                                price = Products[i].Description;
                                sb.DrawString(Gloable.parent.FontPack.GameFont, price, new Vector2(360, 100), Color.Black, 0, Vector2.Zero, 0.6f, SpriteEffects.None, 0);
                            }

                            // The texture is loaded on first draw. The index passed is the
                            // product's row.
                            if (Products[i].Texture == null)
                            {
                                Products[i].LoadTexture(i);
                            }
                            // Anchored at the texture's bottom centre, so product art of any size
                            // stands on the belt at y = 620.
                            sb.Draw(Products[i].Texture, new Vector2(MenuOffset + 350 * i + 50, 620), null, tint, 0, new Vector2(Products[i].Texture.Width * 0.5f, Products[i].Texture.Height), 1, SpriteEffects.None, 0);


                        }
                        else
                        {


                            sb.Draw(Crate, new Vector2(MenuOffset + 350 * i - 0, 440), tint);
                            if (i == CurrentItem)
                            {
                                string pricer = ShopItems[CurrentItem, Current_Shop].Description;
                                sb.DrawString(Gloable.parent.FontPack.GameFont, pricer, new Vector2(360, 100), Color.Black, 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0);
                            }

                            // The name is drawn twice: a black copy offset by 2 pixels, then white
                            // on top, which gives a drop shadow.
                            sb.DrawString(Gloable.parent.FontPack.GameFont, ShopItems[i, Current_Shop].Name, new Vector2(MenuOffset + 350 * i + 112, 402), Color.Black, 0, Gloable.parent.FontPack.GameFont.MeasureString(ShopItems[i, Current_Shop].Name) * 0.5f, 1, SpriteEffects.None, 0);
                            sb.DrawString(Gloable.parent.FontPack.GameFont, ShopItems[i, Current_Shop].Name, new Vector2(MenuOffset + 350 * i + 110, 400), Color.White, 0, Gloable.parent.FontPack.GameFont.MeasureString(ShopItems[i, Current_Shop].Name) * 0.5f, 1, SpriteEffects.None, 0);

                            if (Current_Shop == 1)
                            {
                                if (CurrentItem >= 4 && CurrentItem <= 8 && Gloable.parent.Player1.Stats.DoubleExp >= 0)
                                {
                                    sb.DrawString(Gloable.parent.FontPack.GameFont, Gloable.parent.Player1.Stats.DoubleExp.ToString() + " Exp Boosts remaining", new Vector2(360, 240), Color.Black);
                                }
                                if (CurrentItem < 3)
                                {
                                    sb.DrawString(Gloable.parent.FontPack.GameFont, Gloable.parent.Player1.Stats.NOS.ToString() + " Units of NOS remaining", new Vector2(360, 240), Color.Black, 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0);
                                }

                            }

                        }
                    }

                    else
                    {
                        


                        // Items without a sprite fall back to the shared crate texture.
                        if (ShopItems[i, Current_Shop].Sprite == null)
                        {
                            sb.Draw(Crate, new Vector2(MenuOffset + 350 * i - 0, 440), tint);
                        }
                        else
                        {
                            // Offsetting by the bottom-centre origin puts every sprite's base at y
                            // = 624, centred at x = MenuOffset + 350i + 110.
                            Vector2 origin = new Vector2(ShopItems[i, Current_Shop].Sprite.Width * 0.5f, ShopItems[i, Current_Shop].Sprite.Height);
                            sb.Draw(ShopItems[i, Current_Shop].Sprite, new Vector2(MenuOffset + 350 * i + 110 - origin.X, 624 - origin.Y), tint);
                        }

                        sb.DrawString(Gloable.parent.FontPack.GameFont, ShopItems[i, Current_Shop].Name, new Vector2(MenuOffset + 350 * i + 112, 402), Color.Black, 0, Gloable.parent.FontPack.GameFont.MeasureString(ShopItems[i, Current_Shop].Name) * 0.5f, 1, SpriteEffects.None, 0);
                        sb.DrawString(Gloable.parent.FontPack.GameFont, ShopItems[i, Current_Shop].Name, new Vector2(MenuOffset + 350 * i + 110, 400), Color.White, 0, Gloable.parent.FontPack.GameFont.MeasureString(ShopItems[i, Current_Shop].Name) * 0.5f, 1, SpriteEffects.None, 0);

                        if (CurrentItem == i)
                        {
                            if (ShopItems[CurrentItem, Current_Shop].Own)
                            {
                                sb.DrawString(Gloable.parent.FontPack.GameFont, "You already own this item", new Vector2(360, 100), Color.Black, 0, Vector2.Zero, 0.9f, SpriteEffects.None, 0);
                            }
                            else
                            {
                                sb.DrawString(Gloable.parent.FontPack.GameFont, ShopItems[i, Current_Shop].Description, new Vector2(360, 100), Color.Black, 0, Vector2.Zero, 0.9f, SpriteEffects.None, 0);
                            }
                        }

                        // The price and "Tap To Buy" appear only for the current item and only if
                        // it is not owned, the same condition Update uses to allow a purchase.
                        if (CurrentItem == i && ShopItems[CurrentItem, Current_Shop].Own == false)
                        {
                            string pricer = "$" + ShopItems[i, Current_Shop].CostText;
                            sb.DrawString(Gloable.parent.FontPack.GameFont, pricer, new Vector2(630, 90), Color.DarkRed, 0, Gloable.parent.FontPack.GameFont.MeasureString(pricer) * 0.5f, 0.8f, SpriteEffects.None, 0);
                            // Shadow and text both fade with flasher squared, so the prompt
                            // blinks.
                            sb.DrawString(Gloable.parent.FontPack.GameFontLarge, "Tap To Buy", new Vector2(MenuOffset + 60 + 350 * i - 48, 532), Color.Black * (flasher*flasher), 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0);
                            sb.DrawString(Gloable.parent.FontPack.GameFontLarge, "Tap To Buy", new Vector2(MenuOffset + 60 + 350 * i - 50, 530), Color.White * (flasher*flasher), 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0);

                            if (Current_Shop == 1)
                            {
                                if (CurrentItem >= 3 && CurrentItem <= 8 && Gloable.parent.Player1.Stats.DoubleExp >= 0)
                                {
                                    sb.DrawString(Gloable.parent.FontPack.GameFont, Gloable.parent.Player1.Stats.DoubleExp.ToString() + " Exp Boosts remaining", new Vector2(360, 240), Color.Black);
                                }
                                if (CurrentItem < 3)
                                {
                                    sb.DrawString(Gloable.parent.FontPack.GameFont, Gloable.parent.Player1.Stats.NOS.ToString() + " Units of NOS remaining", new Vector2(360, 240), Color.Black, 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0);
                                }
                            }

                        }

                    }
                   
                }
            }

            Menu.DrawSideBar(ref sb);
        }
    }
}
