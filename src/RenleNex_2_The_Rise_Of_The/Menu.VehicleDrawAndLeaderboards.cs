/*
 * Draws two menu screens and handles one dialog callback, all reading and writing static Menu
 * state shared with update code elsewhere. The vehicle select screen has two modes chosen by
 * SelectUpgrade: a row of bikes with prices, lock messages and action buttons, or upgrade cases
 * with current and next tier values. Both modes layer upgraded and base star ratings and then draw
 * the side bar. UpdateLeaderboards advances whiteboardanimator, which DrawLeaderboards turns into
 * the board's vertical slide, and both pass the same world/stage/level key to LeaderBoards.
 * OnAskForReview handles the answer from a Guide message box and may start the shop's Rate task.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;

namespace RenleNex_2_The_Rise_Of_The
{
	public partial class Menu
	{
		/// <summary>
		/// Draw order matters: background, belt, wallet and installed upgrade icons first, then the
		/// mode-specific content, then the side bar, and the tutorial overlay last so it covers
		/// everything.
		/// </summary>
		private static void DrawVehicleSelect(ref SpriteBatch sb, float xoff)
		{
			sb.Draw(VehicleSelect, new Vector2(0f, 0f), Color.White);
			// The belt texture stacks its frames vertically, 134 pixels each; the frame number
			// (truncated to int) picks the source row, so frame 2 reads from y = 268.
			sb.Draw(BeltAnimation, new Vector2(0f, 580f), new Rectangle(0, 134 * (int)BeltAnimationFrame, BeltAnimation.Width, 134), Color.White);
			DrawWallet(ref sb);
			// Installed upgrade icons sit in a column 66 pixels apart: slot 0 at y 100, slot 2 at
			// y 232. Empty (null) slots are skipped.
			for (int i = 0; i < VehicleHandler.Vehicles[current_Vehicle].InstalledUpgrades.Length; i++)
			{
				if (VehicleHandler.Vehicles[current_Vehicle].InstalledUpgrades[i] != null)
				{
					sb.Draw(VehicleHandler.Vehicles[current_Vehicle].InstalledUpgrades[i].Sprite, new Vector2(827f, 100 + i * 66), Color.White);
				}
			}
			if (!SelectUpgrade)
			{
				if (!Gloable.parent.Player1.Stats.VehiclesOwned.Contains(current_Vehicle))
				{
					// The price is centred on (640, 85) because the origin is half the measured
					// string size at scale 1, and the 0.7 scale is applied around that origin.
					sb.DrawString(Gloable.parent.FontPack.GameFont, "$ " + VehicleHandler.Vehicles[current_Vehicle].Cost.ToString(), new Vector2(640f, 85f), Color.Black, 0f, Gloable.parent.FontPack.GameFont.MeasureString("$ " + VehicleHandler.Vehicles[current_Vehicle].Cost.ToString()) * 0.5f, 0.7f, SpriteEffects.None, 0f);
				}
				// Each bike's parts are tinted by selection and ownership: selected and owned is
				// White, other owned bikes are Gray, and any unowned bike is a Black silhouette.
				for (int j = 0; j < bikes.Count; j++)
				{
					for (int k = 0; k < bikes[j].Parts.Count; k++)
					{
						if (current_Vehicle == j)
						{
							if (Gloable.parent.Player1.Stats.VehiclesOwned.Contains(j))
							{
								sb.Draw(bikes[j].Parts[k].sprite, new Vector2(menuBikeOffset + menuBikeWidth * j, 450f) + bikes[j].Parts[k].offset, Color.White);
							}
							else
							{
								sb.Draw(bikes[j].Parts[k].sprite, new Vector2(menuBikeOffset + menuBikeWidth * j, 450f) + bikes[j].Parts[k].offset, Color.Black);
							}
						}
						else if (Gloable.parent.Player1.Stats.VehiclesOwned.Contains(j))
						{
							sb.Draw(bikes[j].Parts[k].sprite, new Vector2(menuBikeOffset + menuBikeWidth * j, 450f) + bikes[j].Parts[k].offset, Color.Gray);
						}
						else
						{
							sb.Draw(bikes[j].Parts[k].sprite, new Vector2(menuBikeOffset + menuBikeWidth * j, 450f) + bikes[j].Parts[k].offset, Color.Black);
						}
					}
					bool tooSlow = false;
					// In world 2 the first three bikes are drawn again in black and get a centred
					// message. Setting tooSlow skips the price and button block below for them.
					if (Current_World == 2 && j < 3)
					{
						for (int l = 0; l < bikes[j].Parts.Count; l++)
						{
							sb.Draw(bikes[j].Parts[l].sprite, new Vector2(menuBikeOffset + menuBikeWidth * j, 450f) + bikes[j].Parts[l].offset, Color.Black);
						}
						string tooSlowText = "This vehicle is\n    too slow.\nPlease select\n    another";
						// The black copy is offset by 2 pixels right and down from the white one
						// to act as a drop shadow. The same trick is used for the other shadowed
						// labels.
						sb.DrawString(Gloable.parent.FontPack.GameFont, tooSlowText, new Vector2(menuBikeOffset + menuBikeWidth * j + 122f, 542f), Color.Black, 0f, Gloable.parent.FontPack.GameFont.MeasureString(tooSlowText) * 0.5f, 1f, SpriteEffects.None, 0.8f);
						sb.DrawString(Gloable.parent.FontPack.GameFont, tooSlowText, new Vector2(menuBikeOffset + menuBikeWidth * j + 120f, 540f), Color.White, 0f, Gloable.parent.FontPack.GameFont.MeasureString(tooSlowText) * 0.5f, 1f, SpriteEffects.None, 0.8f);
						tooSlow = true;
					}
					if (!tooSlow)
					{
						if (!Gloable.parent.Player1.Stats.VehiclesOwned.Contains(j))
						{
							// A level lock is shown unless the player's level meets the
							// requirement or RemoveLevelReq is set.
							if (Gloable.parent.Player1.Stats.lvl < VehicleHandler.Vehicles[j].LvlRequired && !Gloable.parent.Player1.Stats.RemoveLevelReq)
							{
								sb.DrawString(Gloable.parent.FontPack.GameFont, "Lvl " + VehicleHandler.Vehicles[j].LvlRequired.ToString() + " required", new Vector2(menuBikeOffset + menuBikeWidth * j + 2f, 482f), Color.Black);
								sb.DrawString(Gloable.parent.FontPack.GameFont, "Lvl " + VehicleHandler.Vehicles[j].LvlRequired.ToString() + " required", new Vector2(menuBikeOffset + menuBikeWidth * j, 480f), Color.White);
							}
							else
							{
								string costText = VehicleHandler.Vehicles[j].Cost.ToString();
								string formattedCost = costText;
								// Commas are added from the right. For "1234567", the first insert
								// at index 4 gives "1234,567". The second insert at index 1 then
								// gives "1,234,567". The earlier comma lies to the right of index
								// 1, so the original indices still hold.
								if (costText.Length > 3)
								{
									formattedCost = formattedCost.Insert(costText.Length - 3, ",");
								}
								if (costText.Length > 6)
								{
									formattedCost = formattedCost.Insert(costText.Length - 6, ",");
								}
								sb.DrawString(Gloable.parent.FontPack.GameFont, formattedCost, new Vector2(menuBikeOffset + menuBikeWidth * j + 65f, 470f), Color.White);
								sb.Draw(CreditIcon, new Vector2(menuBikeOffset + menuBikeWidth * j + 35f, 480f), Color.White);
							}
							// The Test Drive button is skipped in multiplayer and whenever the
							// level is below the requirement. This check does not consult
							// RemoveLevelReq.
							if (Multiplayer.Active || Gloable.parent.Player1.Stats.lvl < VehicleHandler.Vehicles[j].LvlRequired)
								continue;
							sb.Draw(Button, new Vector2(menuBikeOffset + 348 * j, 610f), Color.Orange);
							string testDriveText = "Test Drive";
							sb.DrawString(Gloable.parent.FontPack.GameFont, testDriveText, new Vector2(menuBikeOffset + 348 * j + 42f, 622f), Color.Black);
							sb.DrawString(Gloable.parent.FontPack.GameFont, testDriveText, new Vector2(menuBikeOffset + 348 * j + 40f, 620f), Color.White);
						}
						else if (current_Vehicle == j)
						{
							string buttonText = "";
							// The leading spaces on "   Race" pad the shorter word so it sits
							// roughly where "Continue" would.
							if (vehicleContinue)
							{
								buttonText = "   Race";
							}
							else
							{
								buttonText = "Continue";
							}
							sb.Draw(Button, new Vector2(menuBikeOffset + 348 * j, 610f), Color.Green);
							// Squaring Flasher before scaling the colour makes the label's fade
							// pulse sharper.
							sb.DrawString(Gloable.parent.FontPack.GameFont, buttonText, new Vector2(menuBikeOffset + 348 * j + 52f, 622f), Color.Black * (Flasher * Flasher));
							sb.DrawString(Gloable.parent.FontPack.GameFont, buttonText, new Vector2(menuBikeOffset + 348 * j + 50f, 620f), Color.White * (Flasher * Flasher));
						}
					}
				}
				// The upgraded (U) ratings are drawn first in yellow at the same positions as the
				// base ratings, so the coloured base stars are layered on top of them.
				DrawStars(ref sb, UStarRatingAcc, StarColorYellow, new Vector2(480f, 102f), "Accleration", true);
				DrawStars(ref sb, UStarRatingTop, StarColorYellow, new Vector2(480f, 135f), "Top Speed", true);
				DrawStars(ref sb, UStarRatingHandling, StarColorYellow, new Vector2(480f, 168f), "Handling", true);
				DrawStars(ref sb, UStarRatingGrip, StarColorYellow, new Vector2(480f, 202f), "Grip", true);
				DrawStars(ref sb, UStarRatingBoost, StarColorYellow, new Vector2(480f, 235f), "Boost", true);
				DrawStars(ref sb, StarRatingAcc, StarColorRed, new Vector2(480f, 102f), "Accleration", false);
				DrawStars(ref sb, StarRatingTop, StarColorBlue, new Vector2(480f, 135f), "Top Speed", false);
				DrawStars(ref sb, StarRatingHandling, StarColorOrange, new Vector2(480f, 168f), "Handling", false);
				DrawStars(ref sb, StarRatingGrip, StarColorGreen, new Vector2(480f, 202f), "Grip", false);
				DrawStars(ref sb, StarRatingBoost, StarColorGold, new Vector2(480f, 235f), "Boost", false);
				if (VehicleHandler.Vehicles[current_Vehicle].Stats.Is4WheelDrive)
				{
					sb.DrawString(Gloable.parent.FontPack.GameFont, "4 Wheel Drive", new Vector2(575f, 265f), Color.Black, 0f, Vector2.Zero, 0.5f, SpriteEffects.None, 0f);
				}
			}
			else
			{
				// The highlight sits 5 pixels above the selected slot's icon (95 versus 100 plus
				// 66 per slot), marking which installed slot is being edited.
				sb.Draw(UpgradeIcon, new Vector2(825f, 95 + UpgradeSelected * 66), Color.Red * 0.5f);
				for (int m = 0; m < UpgradeHandler.Upgrades.Count; m++)
				{
					// Speed, acceleration and steering values are shown multiplied by 10, so a
					// Value1 of 0.5 displays as "5". Boost shows Value2 unscaled instead.
					int valueScale = 1;
					if (UpgradeHandler.Upgrades[m].type == UpgradeType.Speed || UpgradeHandler.Upgrades[m].type == UpgradeType.Acceleration || UpgradeHandler.Upgrades[m].type == UpgradeType.Steering)
					{
						valueScale = 10;
					}
					sb.Draw(SutCaseTop, new Vector2(menuBikeOffset + menuBikeWidth * m - 60f, 325f), null, Color.White, 0f, Vector2.Zero, 0.9f, SpriteEffects.None, 0f);
					sb.Draw(SutCaseBottom, new Vector2(menuBikeOffset + menuBikeWidth * m - 60f, 500f), null, Color.White, 0f, Vector2.Zero, 0.9f, SpriteEffects.None, 0f);
					// The tier counts purchased levels for this vehicle and upgrade: 0 means none,
					// and tier n displays Tiers[n - 1] as the current value.
					int tier = Gloable.parent.Player1.Stats.Vehicle_Upgrade_Tiers[current_Vehicle, m];
					string label;
					if (tier > 0)
					{
						if (UpgradeHandler.Upgrades[m].type == UpgradeType.Boost)
						{
							label = UpgradeHandler.Upgrades[m].Tiers[tier - 1].Value2.ToString();
						}
						else
						{
							float currentValue = valueScale * UpgradeHandler.Upgrades[m].Tiers[tier - 1].Value1;
							label = currentValue.ToString();
						}
						// The icon, plus sign and value are centred as a group on the column's x +
						// 75. The plus sign is placed 50 pixels after the icon's left edge rather
						// than after its measured width.
						int iconWidth = UpgradeHandler.Upgrades[m].Tiers[0].Sprite.Width + Gloable.parent.plusTexture.Width;
						int centerOffset = 75;
						sb.Draw(UpgradeHandler.Upgrades[m].Tiers[0].Sprite, new Vector2(menuBikeOffset + (menuBikeWidth * m + centerOffset) - iconWidth * 0.5f, 400f), Color.Black);
						sb.Draw(Gloable.parent.plusTexture, new Vector2(menuBikeOffset + (menuBikeWidth * m + centerOffset) - iconWidth * 0.5f + 50f, 405f), Color.Black);
						sb.DrawString(Gloable.parent.FontPack.GameFont, label, new Vector2(menuBikeOffset + (menuBikeWidth * m + centerOffset) + iconWidth * 0.5f, 395f), Color.Black);
					}
					if (tier > 0)
					{
						bool alreadyInstalled = false;
						// Only the first three installed slots are scanned. A matching type only
						// greys the Install text and does not change the button colour.
						for (int n = 0; n < 3; n++)
						{
							if (VehicleHandler.Vehicles[current_Vehicle].InstalledUpgrades[n] != null && VehicleHandler.Vehicles[current_Vehicle].InstalledUpgrades[n].Type == UpgradeHandler.Upgrades[m].type)
							{
								alreadyInstalled = true;
							}
						}
						sb.Draw(Button, new Vector2(menuBikeOffset + menuBikeWidth * m + 15f, 445f), null, Color.GreenYellow, 0f, Vector2.Zero, 0.7f, SpriteEffects.None, 0f);
						if (alreadyInstalled)
						{
							sb.DrawString(Gloable.parent.FontPack.GameFont, "Install", new Vector2(menuBikeOffset + menuBikeWidth * m + 45f, 445f), Color.Gray, 0f, Vector2.Zero, 0.9f, SpriteEffects.None, 0f);
						}
						else
						{
							sb.DrawString(Gloable.parent.FontPack.GameFont, "Install", new Vector2(menuBikeOffset + menuBikeWidth * m + 45f, 445f), Color.White, 0f, Vector2.Zero, 0.9f, SpriteEffects.None, 0f);
						}
					}
					else
					{
						sb.Draw(Button, new Vector2(menuBikeOffset + menuBikeWidth * m + 15f, 445f), null, Color.DarkGray, 0f, Vector2.Zero, 0.7f, SpriteEffects.None, 0f);
						sb.DrawString(Gloable.parent.FontPack.GameFont, "Install", new Vector2(menuBikeOffset + menuBikeWidth * m + 45f, 445f), Color.LightGray, 0f, Vector2.Zero, 0.9f, SpriteEffects.None, 0f);
					}
					// A next tier is offered only while fewer than three are bought, so
					// Tiers[tier] is read with tier between 0 and 2.
					if (Gloable.parent.Player1.Stats.Vehicle_Upgrade_Tiers[current_Vehicle, m] < 3)
					{
						// The required level adds the vehicle's own requirement to the tier's. For
						// example, a vehicle needing level 5 and a tier needing 3 gives level 8.
						int requiredLevel = VehicleHandler.Vehicles[current_Vehicle].LvlRequired + UpgradeHandler.Upgrades[m].Tiers[tier].LvlRequired;
						if (requiredLevel <= Gloable.parent.Player1.Stats.lvl || Gloable.parent.Player1.Stats.RemoveLevelReq)
						{
							// For tier 1 or 2 the next tier's value and cost are shown. For tier 0
							// the first tier's value and cost are shown in the same layout.
							if (tier > 0)
							{
								if (tier < 3)
								{
									if (UpgradeHandler.Upgrades[m].type == UpgradeType.Boost)
									{
										label = UpgradeHandler.Upgrades[m].Tiers[tier].Value2.ToString();
									}
									else
									{
										float nextValue = valueScale * UpgradeHandler.Upgrades[m].Tiers[tier].Value1;
										label = nextValue.ToString();
									}
									int nextIconWidth = UpgradeHandler.Upgrades[m].Tiers[0].Sprite.Width + Gloable.parent.plusTexture.Width;
									int nextCenterOffset = 75;
									sb.Draw(UpgradeHandler.Upgrades[m].Tiers[0].Sprite, new Vector2(menuBikeOffset + (menuBikeWidth * m + nextCenterOffset) - nextIconWidth * 0.5f, 515f), Color.Black);
									sb.Draw(Gloable.parent.plusTexture, new Vector2(menuBikeOffset + (menuBikeWidth * m + nextCenterOffset) - nextIconWidth * 0.5f + 50f, 520f), Color.Black);
									sb.DrawString(Gloable.parent.FontPack.GameFont, label, new Vector2(menuBikeOffset + (menuBikeWidth * m + nextCenterOffset) + nextIconWidth * 0.5f, 510f), Color.Black);
									label = " " + UpgradeHandler.Upgrades[m].Tiers[tier].Cost.ToString();
									sb.Draw(Button, new Vector2(menuBikeOffset + menuBikeWidth * m + 15f, 560f), null, Color.Yellow, 0f, Vector2.Zero, 0.7f, SpriteEffects.None, 0f);
									sb.DrawString(Gloable.parent.FontPack.GameFont, label, new Vector2(menuBikeOffset + menuBikeWidth * m + 110f, 590f), Color.White, 0f, Gloable.parent.FontPack.GameFont.MeasureString(label) * 0.5f, 0.8f, SpriteEffects.None, 0f);
									sb.Draw(CreditIcon, new Vector2(menuBikeOffset + menuBikeWidth * m + 50f, 570f), Color.White);
								}
							}
							else
							{
								if (UpgradeHandler.Upgrades[m].type == UpgradeType.Boost)
								{
									label = UpgradeHandler.Upgrades[m].Tiers[tier].Value2.ToString();
								}
								else
								{
									float firstValue = valueScale * UpgradeHandler.Upgrades[m].Tiers[tier].Value1;
									label = firstValue.ToString();
								}
								int firstIconWidth = UpgradeHandler.Upgrades[m].Tiers[0].Sprite.Width + Gloable.parent.plusTexture.Width;
								int firstCenterOffset = 75;
								sb.Draw(UpgradeHandler.Upgrades[m].Tiers[0].Sprite, new Vector2(menuBikeOffset + (menuBikeWidth * m + firstCenterOffset) - firstIconWidth * 0.5f, 515f), Color.Black);
								sb.Draw(Gloable.parent.plusTexture, new Vector2(menuBikeOffset + (menuBikeWidth * m + firstCenterOffset) - firstIconWidth * 0.5f + 50f, 520f), Color.Black);
								sb.DrawString(Gloable.parent.FontPack.GameFont, label, new Vector2(menuBikeOffset + (menuBikeWidth * m + firstCenterOffset) + firstIconWidth * 0.5f, 510f), Color.Black);
								label = " " + UpgradeHandler.Upgrades[m].Tiers[tier].Cost.ToString();
								sb.Draw(Button, new Vector2(menuBikeOffset + menuBikeWidth * m + 15f, 560f), null, Color.Yellow, 0f, Vector2.Zero, 0.7f, SpriteEffects.None, 0f);
								sb.DrawString(Gloable.parent.FontPack.GameFont, label, new Vector2(menuBikeOffset + menuBikeWidth * m + 110f, 590f), Color.White, 0f, Gloable.parent.FontPack.GameFont.MeasureString(label) * 0.5f, 0.8f, SpriteEffects.None, 0f);
								sb.Draw(CreditIcon, new Vector2(menuBikeOffset + menuBikeWidth * m + 50f, 570f), Color.White);
							}
						}
						else if (tier == 0)
						{
							label = "This upgrade is locked";
							sb.DrawString(Gloable.parent.FontPack.GameFont, label, new Vector2(menuBikeOffset + menuBikeWidth * m + 110f, 540f), Color.White, 0f, Gloable.parent.FontPack.GameFont.MeasureString(label) * 0.5f, 0.8f, SpriteEffects.None, 0f);
							label = "until level " + requiredLevel.ToString();
							sb.DrawString(Gloable.parent.FontPack.GameFont, label, new Vector2(menuBikeOffset + menuBikeWidth * m + 110f, 580f), Color.White, 0f, Gloable.parent.FontPack.GameFont.MeasureString(label) * 0.5f, 0.8f, SpriteEffects.None, 0f);
						}
						else
						{
							label = "The next level is";
							sb.DrawString(Gloable.parent.FontPack.GameFont, label, new Vector2(menuBikeOffset + menuBikeWidth * m + 110f, 540f), Color.White, 0f, Gloable.parent.FontPack.GameFont.MeasureString(label) * 0.5f, 0.8f, SpriteEffects.None, 0f);
							label = "locked until level " + requiredLevel.ToString();
							sb.DrawString(Gloable.parent.FontPack.GameFont, label, new Vector2(menuBikeOffset + menuBikeWidth * m + 110f, 580f), Color.White, 0f, Gloable.parent.FontPack.GameFont.MeasureString(label) * 0.5f, 0.8f, SpriteEffects.None, 0f);
						}
					}
				}
				DrawStars(ref sb, UStarRatingAcc, StarColorYellow, new Vector2(480f, 102f), "Accleration", true);
				DrawStars(ref sb, UStarRatingTop, StarColorYellow, new Vector2(480f, 135f), "Top Speed", true);
				DrawStars(ref sb, UStarRatingHandling, StarColorYellow, new Vector2(480f, 168f), "Handling", true);
				DrawStars(ref sb, UStarRatingGrip, StarColorYellow, new Vector2(480f, 202f), "Grip", true);
				DrawStars(ref sb, UStarRatingBoost, StarColorYellow, new Vector2(480f, 235f), "Boost", true);
				DrawStars(ref sb, StarRatingAcc, StarColorRed, new Vector2(480f, 102f), "Accleration", false);
				DrawStars(ref sb, StarRatingTop, StarColorBlue, new Vector2(480f, 135f), "Top Speed", false);
				DrawStars(ref sb, StarRatingHandling, StarColorOrange, new Vector2(480f, 168f), "Handling", false);
				DrawStars(ref sb, StarRatingGrip, StarColorGreen, new Vector2(480f, 202f), "Grip", false);
				DrawStars(ref sb, StarRatingBoost, StarColorGold, new Vector2(480f, 235f), "Boost", false);
			}
			DrawSideBar(ref sb);
			// The tutorial overlay is a dark translucent rectangle stretched from dottexture,
			// drawn after everything else so it sits on top of the screen.
			if (showUpgradeTutorial)
			{
				sb.Draw(Gloable.parent.dottexture, new Rectangle(200, 100, 880, 520), Color.Black * 0.8f);
				sb.DrawString(Gloable.parent.FontPack.GameFontLarge, "Upgrades", new Vector2(640f, 150f), Color.White, 0f, Gloable.parent.FontPack.GameFontLarge.MeasureString("Upgrades") * 0.5f, 1f, SpriteEffects.None, 0f);
				sb.DrawString(Gloable.parent.FontPack.GameFont, "Each vehicle can have up to 3 upgrades installed.\n\nClick on one of the slots next to the vehicle stats\nto see available upgrades.", new Vector2(240f, 220f), Color.White);
				sb.DrawString(Gloable.parent.FontPack.GameFont, "Tap The Screen To Continue", new Vector2(430f, 520f), Color.White);
			}
		}

		/// <summary>
		/// When the Multiplayer menu is in the history, the whole update is handed to Multiplayer
		/// and the slide animation is not advanced.
		/// </summary>
		private static void UpdateLeaderboards(float dt)
		{
			if (PreviousMenus.Contains(MenuIdentifyer.Multiplayer))
			{
				Multiplayer.UpdateLeaderboard();
			}
			else
			{
				// whiteboardanimator moves toward 1 while Leaderboards is the incoming menu and
				// toward 0 otherwise, at 6 units per second. With dt = 0.016 that is about 0.1 per
				// frame, so a full slide takes about 11 frames. A step can overshoot past 1 or 0,
				// and it is snapped back on the next call.
				if (TheNewMenu == MenuIdentifyer.Leaderboards)
				{
					if (whiteboardanimator >= 1f)
					{
						whiteboardanimator = 1f;
					}
					else
					{
						whiteboardanimator += dt * 6f;
					}
				}
				else if (whiteboardanimator <= 0f)
				{
					whiteboardanimator = 0f;
				}
				else
				{
					whiteboardanimator -= dt * 6f;
				}
				// The board key packs world, stage and level as world*20 + stage*5 + level. World
				// 1, stage 2, level 3 gives 33. Keys stay distinct while level is below 5 and
				// stage is below 4.
				LeaderBoards.UpdateBoardText(Current_World * 20 + Current_Stage * 5 + Current_Level);
			}
		}

		private static void DrawLeaderboards(ref SpriteBatch sb, float xoff)
		{
			DrawCurrentStage(ref sb, xoff);
			// whiteboardanimator supplies the interpolation factor between -700 and 0 for the
			// board's y offset. Every board element below adds boardY so the whole board moves
			// together.
			float boardY = ClampLerp(-700f, 0f, whiteboardanimator);
			// The multiplayer variant also draws the main menu behind the board and titles it
			// "Leaderboard" instead of the level number. Both titles are tilted by 0.06 radians.
			if (PreviousMenus.Contains(MenuIdentifyer.Multiplayer))
			{
				DrawMain(ref sb, xoff);
				sb.Draw(Leaderboards, new Vector2(350f, boardY), Color.White);
				Vector2 titleOrigin = Gloable.parent.FontPack.GameFontLarge.MeasureString("Leaderboard") * 0.5f;
				sb.DrawString(Gloable.parent.FontPack.GameFontLarge, "Leaderboard", new Vector2(810f, 85f + boardY), Color.Black, 0.06f, titleOrigin, 1f, SpriteEffects.None, 0f);
			}
			else
			{
				sb.Draw(Leaderboards, new Vector2(350f, boardY), Color.White);
				Vector2 levelOrigin = Gloable.parent.FontPack.GameFontLarge.MeasureString("Level " + (1 + CurrentLevel).ToString()) * 0.5f;
				// CurrentLevel is zero-based, so it is shown plus one.
				sb.DrawString(Gloable.parent.FontPack.GameFontLarge, "Level " + (1 + CurrentLevel).ToString(), new Vector2(780f, 85f + boardY), Color.Black, 0.06f, levelOrigin, 1f, SpriteEffects.None, 0f);
			}
			DrawSideBar(ref sb);
			if (PreviousMenus.Contains(MenuIdentifyer.Multiplayer))
			{
				// The multiplayer board returns here, so it skips the column header and the
				// End/Begin pair below.
				Multiplayer.DrawLeaderboard(new Rectangle(405, 220 + Convert.ToInt32(boardY), 800, 430), ref sb);
				return;
			}
			sb.DrawString(Gloable.parent.FontPack.GameFont, "Rank     Name                                Score", new Vector2(420f, 160 + Convert.ToInt32(boardY)), Color.Black);
			// DrawBoardText is not given this SpriteBatch, so the batch is ended before the call
			// and reopened afterwards with a parameterless Begin, which uses default settings.
			sb.End();
			LeaderBoards.DrawBoardText(new Rectangle(405, 220 + Convert.ToInt32(boardY), 800, 430), Gloable.parent.FontPack.GameFont, Current_World * 20 + Current_Stage * 5 + Current_Level, Color.Black);
			sb.Begin();
		}

		private static void OnAskForReview(IAsyncResult r)
		{
			// A null result means the message box closed without a button choice, so nothing
			// happens.
			int? result = Guide.EndShowMessageBox(r);
			if (!result.HasValue)
			{
				return;
			}
			// The code continues only when the button at index 1 was chosen and the shop already
			// has a current task that is not None.
			if (!(result == 1 && ShopHandler.CurrentTask != ShopHandler.TastType.None))
				return;
			// The task timer stores whole seconds: DateTime ticks are 100-nanosecond units, so
			// dividing by TicksPerSecond (10,000,000) gives seconds.
			ShopHandler.TaskTimer = DateTime.Now.Ticks / TimeSpan.TicksPerSecond;
			// Any exception from RateMe is caught and discarded, so execution always reaches the
			// line below and the task is set to Rate whether or not the call succeeded.
			try
			{
				Old_School_Racer_2_Android.Activity1.RateMe();
			}
			catch
			{
			}
			ShopHandler.CurrentTask = ShopHandler.TastType.Rate;
		}
	}
}
