using System;
using System.Collections.Generic;
using System.IO;
using FarseerGames.FarseerPhysics;
using Level_Saving_And_Loading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using RenleNex_2_The_Rise_Of_The;
using Tests;
using Xunit;

/// <summary>
/// The physics replacement driven by the game's own code: PlayerClass.Reset builds the bike and
/// rider from their traced textures, PlatformData.Load builds level platforms, and each frame runs
/// HandleInputs, update and the simulator step as Game1 does. Needs a display (xvfb-run -a).
/// </summary>
public class PhysicsTests
{
    const float Dt = 1 / 60f;

    /// <summary>The parts of Game1.Initialize and LoadContent(Thread) that the ride needs, then a level of the given platforms.</summary>
    static Game1 Level(params PlatformData[] platforms)
    {
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory().FullName);
        Game1 game = TheGame.New();
        game.GloableTimeSpan = new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(Dt));
        game.SetVideoMode(0);
        game.physicsSimulator = new PhysicsSimulator(new Vector2(0, 10));
        game.physicsSimulator.AllowedPenetration = 0.2f;
        UpgradeHandler.CreateUpgrades();
        VehicleHandler.Vehicles.Clear();
        VehicleHandler.CreateVehicles();
        game.Player1 = new PlayerClass(Vector2.Zero);
        game.physicsSimulator.Iterations = 15;
        SoundSystem.EffectsSystemClass.LoadContent(game.Content);
        Menu.SpinePauseMenu = new SpineMenu();
        Menu.SpinePauseMenu.LoadContent("pause menu");
        Game1.PlatformTextures[0] = game.Content.Load<Texture2D>("pallet\\forest\\textures\\dirt");
        for (int i = 0; i < platforms.Length; i++)
            game.GameObjects[i] = platforms[i].Load();
        game.GameMode = true;
        game.Player1.Reset(new Vector2(0, 0), false);
        return game;
    }

    /// <summary>A platform record as a level file holds it: a box's corners around its centre.</summary>
    static PlatformData Box(Vector2 center, float width, float height, float mass = 10, bool isStatic = true)
    {
        List<Vector2> points = new List<Vector2>
        {
            new Vector2(-width / 2, -height / 2), new Vector2(width / 2, -height / 2),
            new Vector2(width / 2, height / 2), new Vector2(-width / 2, height / 2)
        };
        return new PlatformData
        {
            pos = center, mass = mass, Static = isStatic, Enabled = true, friction = 0.4f, texturescale = 1,
            Points = new pointd(points, new List<int>()), Details = new detais(0), Morphs = new List<MorphData>(),
            colour = new Colour(Color.White)
        };
    }

    /// <summary>One frame as Game1 runs it: platforms, input, player update, the step at ten times the frame time.</summary>
    static void Frames(Game1 game, int count, params Keys[] keys)
    {
        for (int f = 0; f < count; f++)
        {
            GameTime time = game.GloableTimeSpan = new GameTime(game.GloableTimeSpan.TotalGameTime + TimeSpan.FromSeconds(Dt), TimeSpan.FromSeconds(Dt));
            foreach (GameObjectsClass platform in game.GameObjects)
                if (platform != null) platform.Update(ref time);
            game.lastkb = game.kb;
            game.kb = new KeyboardState(keys);
            game.Player1.HandleInputs(Dt);
            game.Player1.update(Dt);
            game.physicsSimulator.Update(Dt * 10);
        }
    }

    static VehicleBody Bike(Game1 game) { return game.Player1.Body; }

    [Fact]
    public void TheBikeSettlesOnItsWheelsAndTheThrottleDrivesItForward()
    {
        TheGame.Run(() =>
        {
        // Ground top at y = 150, below the wheels the bike is built with at (0, 0)
        Game1 game = Level(Box(new Vector2(0, 250), 20000, 200));
        VehicleBody bike = Bike(game);
        float wheelRadius = Vehicle.T_Tire.Width / 2;

        Assert.Equal(SoundState.Playing, Audio.engineclass.idlesound.State);
        Frames(game, 60);
        Assert.True(bike.Frame_body.IsStatic, "the bike waits frozen until the throttle");

        // One tap of Up releases it; it drops and comes to rest on its wheels
        Frames(game, 1, Keys.Up);
        Frames(game, 240);
        Vector2 rest = bike.Frame_body.Position;
        foreach (var wheel in new[] { bike.Wheel1_body, bike.Wheel2_body })
            Assert.InRange(wheel.Position.Y + wheelRadius, 148f, 151.5f);
        Assert.InRange(bike.Frame_body.Position.Y, -10f, 150f - wheelRadius);
        Assert.True(Math.Abs(MathHelper.WrapAngle(bike.Frame_body.Rotation)) < 0.4f, "upright");
        Assert.True(Vector2.Distance(bike.Wheel1_body.Position, bike.Wheel2_body.Position) > 150, "the wheels stay apart");
        Assert.True(Vector2.Distance(bike.Rider._Torso_Body.Position, bike.Frame_body.Position) < 150, "the rider stays on");
        Assert.True(bike.Rider.OnBike);
        Frames(game, 60);
        Assert.True(Vector2.Distance(rest, bike.Frame_body.Position) < 3, "at rest it stays put");

        // Space with the boost spent drives the rear wheel as Up does
        game.Player1.BoostPower = 2;
        game.Player1.boosttimer = 0;
        System.Reflection.FieldInfo torque = typeof(FarseerGames.FarseerPhysics.Dynamics.Body).GetField("torque", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        float[] drive = new float[2];
        Keys[] keys = { Keys.Up, Keys.Space };
        for (int i = 0; i < 2; i++)
        {
            torque.SetValue(bike.Wheel1_body, 0f);
            game.kb = new KeyboardState(keys[i]);
            game.Player1.HandleInputs(Dt);
            drive[i] = (float)torque.GetValue(bike.Wheel1_body);
        }
        game.Player1.BoostPower = 0;
        Assert.Equal(drive[0], drive[1]);

        // Holding Up drives the rear wheel through PlayerClass.Accelerate
        Frames(game, 180, Keys.Up);
        Assert.True(bike.Frame_body.Position.X - rest.X > 300, "moved " + (bike.Frame_body.Position.X - rest.X));
        Assert.True(bike.Wheel1_body.AngularVelocity > 1);
        Assert.InRange(bike.Frame_body.Position.Y, -10f, 150f - wheelRadius);
        Assert.True(bike.Rider.OnBike);
    
        });
    }

    [Fact]
    public void AHardHeadStrikeKnocksTheRiderOff()
    {
        TheGame.Run(() =>
        {
        // A low ceiling ahead whose underside (y = -45) clears the frame and torso but not the head
        Game1 game = Level(Box(new Vector2(0, 250), 20000, 200), Box(new Vector2(1200, -245), 1000, 400));
        VehicleBody bike = Bike(game);
        Frames(game, 1, Keys.Up);
        Frames(game, 120);
        Assert.True(bike.Rider.OnBike);

        Frames(game, 150, Keys.Up);
        Assert.False(bike.Rider.OnBike, "the head hit the ceiling at " + bike.Rider._Head.Position);
        // A ragdoll remains: the torso is no longer held to the frame
        Frames(game, 120);
        Assert.True(Vector2.Distance(bike.Rider._Torso_Body.Position, bike.Frame_body.Position) > 100);
        });
    }

    [Fact]
    public void AMovingPlatformCarriesTheBikeUnpushedUntilATriggerDisablesIt()
    {
        TheGame.Run(() =>
        {
        PlatformData lift = Box(new Vector2(100, 250), 1200, 200, float.PositiveInfinity, false);
        lift.startpoint = lift.pos;
        lift.endpoint = new Vector2(5000, 250);
        lift.plat_speed = 20;
        Game1 game = Level(lift, Box(new Vector2(0, 1250), 20000, 200));
        VehicleBody bike = Bike(game);
        GameObjectsClass platform = game.GameObjects[0];
        // Released by Up, then held on the brakes
        Frames(game, 1, Keys.Up);
        Frames(game, 239, Keys.Down);

        // 240 frames of 1/6 s at 20 px/s
        Assert.Equal(100 + 20 * 240 / 6f, platform.body.Position.X, 1f);
        Assert.Equal(250, platform.body.Position.Y);
        Assert.Equal(0, platform.body.Rotation);
        Assert.InRange(bike.Wheel1_body.Position.Y + Vehicle.T_Tire.Width / 2, 148f, 151.5f);
        Assert.True(bike.Frame_body.Position.X > 85 + 400, "carried along to " + bike.Frame_body.Position.X);

        // Trigger type 1 disables its platform; the bike falls through to the ground below
        Trigger trigger = new Trigger(1, "drop", 0, 0, 0, 0);
        trigger.Actiavte();
        float seconds = Dt;
        trigger.Update(ref seconds);
        Frames(game, 240, Keys.Down);
        Assert.InRange(bike.Wheel1_body.Position.Y + Vehicle.T_Tire.Width / 2, 1148f, 1151.5f);
        });
    }
}
