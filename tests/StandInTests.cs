using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using RenleNex_2_The_Rise_Of_The;
using Tests;
using Xunit;

public class StandInTests
{
    /// <summary>
    /// Offers a vehicle the way a tap on it in the vehicle menu does (Menu.SelectVehicle), then
    /// waits until its box is answered and its callback has run: boxes are answered in order, so
    /// that is done once a box asked after it is answered.
    /// </summary>
    static void OfferVehicle(int vehicle, string input)
    {
        Console.SetIn(new StringReader(input));
        typeof(Menu).GetField("current_Vehicle", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, vehicle);
        typeof(Menu).GetMethod("SelectVehicle", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
        Guide.EndShowMessageBox(Guide.BeginShowMessageBox("", "", new[] { "Ok" }, 0, MessageBoxIcon.None, null, null));
    }

    /// <summary>Needs OpenAL (ALSOFT_DRIVERS=null where there is no sound device): the purchase plays a sound.</summary>
    [Fact]
    public void BuyConfirmationIsAnsweredOnTheConsole()
    {
        TheGame.Run(() =>
        {
        if (VehicleHandler.Vehicles.Count == 0)
            VehicleHandler.CreateVehicles();
        if (UpgradeHandler.Upgrades == null)
            UpgradeHandler.Upgrades = new List<UpgradeTier>();
        SoundSystem.EffectsSystemClass.MenuBuy = new SoundEffect(new byte[2], 8000, AudioChannels.Mono);
        Game1 game = (Game1)RuntimeHelpers.GetUninitializedObject(typeof(Game1));
        GC.SuppressFinalize(game);
        game.Player1 = (PlayerClass)RuntimeHelpers.GetUninitializedObject(typeof(PlayerClass));
        game.Player1.Stats = new PlayerStats(true) { lvl = 50 };
        Gloable.SetParent(game);
        int credits = game.Player1.Stats.Credits;

        // "Are you sure?" lists No, Yes: 2 is Yes, and OnBuyVehicle buys
        OfferVehicle(1, "2\n");
        Assert.Equal(credits - VehicleHandler.Vehicles[1].Cost, game.Player1.Stats.Credits);
        Assert.Contains(1, game.Player1.Stats.VehiclesOwned);
        Assert.Equal(1, game.Player1.Stats.selected_Vehicle);

        // End of input is XNA's Back: nothing is bought
        credits = game.Player1.Stats.Credits;
        OfferVehicle(2, "");
        Assert.Equal(credits, game.Player1.Stats.Credits);
        Assert.DoesNotContain(2, game.Player1.Stats.VehiclesOwned);
        Assert.False(Guide.IsVisible);
        });
    }

    /// <summary>Needs a display (xvfb-run -a): the effect loads its texture and draws.</summary>
    [Fact]
    public void GravityFieldParticlesShowAndDieAfterTheirTerm()
    {
        TheGame.Run(() =>
        {
        Game1 game = TheGame.New();
        game.camera = (CameraClass)RuntimeHelpers.GetUninitializedObject(typeof(CameraClass));
        game.camera.EffectMatrix = Matrix.Identity;
        ParticalEffects.LoadEmitters(game.Content);
        RenderTarget2D target = new RenderTarget2D(game.GraphicsDevice, 400, 300);
        GravityFieldClass field = new GravityFieldClass(new Rectangle(100, 100, 200, 100), new Vector2(0, -10), true);
        // Counts the lit pixels the game's particle draw leaves inside and outside the field
        Func<bool, int> lit = inside =>
        {
            game.GraphicsDevice.SetRenderTarget(target);
            game.GraphicsDevice.Clear(Color.Black);
            ParticalEffects.Draw();
            game.GraphicsDevice.SetRenderTarget(null);
            Color[] pixels = new Color[400 * 300];
            target.GetData(pixels);
            int count = 0;
            for (int i = 0; i < pixels.Length; i++)
                if (pixels[i] != Color.Black && new Rectangle(60, 60, 280, 180).Contains(i % 400, i / 400) == inside)
                    count++;
            return count;
        };

        // 500 triggers of 2 particles fill the emitter's budget of 1000
        for (int i = 0; i < 500; i++)
            ParticalEffects.TriggerGravityEffect(field);
        ParticalEffects.Update(1 / 60f);
        Assert.True(lit(true) > 0);
        Assert.Equal(0, lit(false));

        // After their term of 1 s they are gone, and their places are free for new ones
        ParticalEffects.Update(0.6f);
        ParticalEffects.Update(0.6f);
        Assert.Equal(0, lit(true));
        ParticalEffects.TriggerGravityEffect(field);
        ParticalEffects.Update(1 / 60f);
        Assert.True(lit(true) > 0);
        });
    }
}
