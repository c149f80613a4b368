using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using Microsoft.Xna.Framework;
using RenleNex_2_The_Rise_Of_The;
using Tests;
using Xunit;

public class SpineTests
{
    /// <summary>
    /// Needs a display (xvfb-run -a): Game1's constructor opens the window that Gloable.parent
    /// hands to SpineMenu.
    /// </summary>
    [Fact]
    public void PauseMenuPlateSitsWhereItsFileSetsIt()
    {
        TheGame.Run(() =>
        {
        Game1 game = TheGame.New();
        game.GloableTimeSpan = new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(1 / 60.0));
        // Set by SkeletonRenderer's constructor in the game
        Spine.Bone.yDown = true;

        SpineMenu menu = new SpineMenu();
        menu.LoadContent("pause menu");
        menu.SetAnimation("down", false);
        menu.Update();
        Spine.Bone plate = menu.GetBone("plate_01");

        using (JsonDocument file = JsonDocument.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data", "pause menu.json"))))
        {
            JsonElement bone = file.RootElement.GetProperty("bones").EnumerateArray().First(b => b.GetProperty("name").GetString() == "plate_01");
            Assert.Equal(bone.TryGetProperty("x", out JsonElement x) ? x.GetSingle() : 0, plate.WorldX);
            Assert.Equal(-bone.GetProperty("y").GetSingle(), plate.WorldY);
        }
        // The Retry label, drawn 28 px below the bone (Menu.DrawInGameMenu), is inside its hit box
        Assert.True(new Rectangle(340, 100, 600, 120).Contains(plate.WorldX + 640, plate.WorldY + 360 + 28));

        // A page texture unloaded and loaded again is a live one
        Spine.XnaTextureLoader loader = new Spine.XnaTextureLoader(game.GraphicsDevice);
        Spine.AtlasPage page = new Spine.AtlasPage();
        loader.Load(page, "imgs\\gui\\Star.png");
        loader.Unload(page.rendererObject);
        loader.Load(page, "imgs\\gui\\Star.png");
        Assert.False(((Microsoft.Xna.Framework.Graphics.Texture2D)page.rendererObject).IsDisposed);
        });
    }
}
