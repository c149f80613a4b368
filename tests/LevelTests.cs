using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Xml;
using System.Xml.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using RenleNex_2_The_Rise_Of_The;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The shipped level files of World 1 Stage 1, loaded and ridden in the game run from its host.
    /// The work a user's tap or key would start runs on the game thread between frames, and the held
    /// keys are the ones the game's Update reads. Needs a display and OpenAL (xvfb-run -a,
    /// ALSOFT_DRIVERS=null).
    /// </summary>
    public class LevelTests : IClassFixture<HostedGame>
    {
        static readonly XNamespace L = "http://schemas.datacontract.org/2004/07/Level_Saving_And_Loading";
        static readonly XNamespace X = "http://schemas.datacontract.org/2004/07/Microsoft.Xna.Framework";

        Game1 game;

        public LevelTests(HostedGame hosted)
        {
            game = hosted.Game;
        }

        /// <summary>
        /// Runs the action on the game thread between two frames, where SdlGamePlatform runs the
        /// work MonoGame queues for its UI thread.
        /// </summary>
        internal static void OnGameThread(Action action)
        {
            ExceptionDispatchInfo failure = null;
            Action body = () => { try { action(); } catch (Exception e) { failure = ExceptionDispatchInfo.Capture(e); } };
            typeof(Game).Assembly.GetType("Microsoft.Xna.Framework.Threading")
                .GetMethod("BlockOnUIThread", BindingFlags.NonPublic | BindingFlags.Static, new[] { typeof(Action) })
                .Invoke(null, new object[] { body });
            failure?.Throw();
        }

        /// <summary>Holds the given keys down, as the window's key events leave them.</summary>
        internal static void Hold(params Keys[] keys)
        {
            typeof(Keyboard).GetMethod("SetKeys", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { keys.ToList() });
        }

        /// <summary>
        /// Loads level n of a stage (World 1 Stage 1 unless told), or of The Games (world 100), as
        /// the level menu's LoadLevel does, on the game thread, and waits until the bike stands
        /// frozen at its start.
        /// </summary>
        LevelStats Load(int n, int world = 0, int stage = 0)
        {
            LevelStats level = LevelStatsHandler.Levels[(world == 100 ? LevelStatsHandler.TheGames : LevelStatsHandler.Worlds[world]).Stages[stage].LevelIds[n]];
            OnGameThread(() =>
            {
                // A single-player ride (a multiplayer race leaves the coins out)
                Multiplayer.Active = false;
                game.isTestDrive = false;
                game.CompletedLevel = false;
                game.GameMode = false;
                game.InGameMenu = false;
                game.Player1.Stats.selected_Vehicle = 0;
                typeof(Menu).GetField("CurrentWorld", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, world);
                typeof(Menu).GetField("CurrentStage", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, stage);
                typeof(Menu).GetField("CurrentLevel", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, n);
                // The meta tokens a run collected stay out of later loads; these loads start afresh
                foreach (LevelStats l in LevelStatsHandler.Levels)
                    l.TokensCollected = new bool[3];
                typeof(Menu).GetMethod("LoadLevel", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { level.path + LevelStats.MapExtention });
            });
            MissingCodeTests.WaitFor(() => game.GameMode && !Game1.IsLoadingLevel, "the level did not load");
            return level;
        }

        static XElement MapFile(LevelStats level)
        {
            return XDocument.Load(Path.Combine(AppContext.BaseDirectory, level.path.Replace('\\', '/') + LevelStats.MapExtention)).Root;
        }

        static IEnumerable<XElement> Items(XElement e, string list) { return e.Element(L + list).Elements(); }
        static float F(XElement e, string name) { XElement c = e.Element(L + name); return c == null ? 0 : XmlConvert.ToSingle(c.Value); }
        static bool B(XElement e, string name) { XElement c = e.Element(L + name); return c != null && XmlConvert.ToBoolean(c.Value); }
        static Vector2 V(XElement e) { return new Vector2(XmlConvert.ToSingle(e.Element(X + "X").Value), XmlConvert.ToSingle(e.Element(X + "Y").Value)); }
        static Vector2 V(XElement e, string name) { XElement c = e.Element(L + name); return c == null ? Vector2.Zero : V(c); }
        static Rectangle R(XElement e, string name)
        {
            XElement r = e.Element(L + name);
            Func<string, int> i = n => XmlConvert.ToInt32(r.Element(X + n).Value);
            return new Rectangle(i("X"), i("Y"), i("Width"), i("Height"));
        }

        [Fact]
        public void LoadingAStage1LevelBuildsItsPlatformsRegionsTokensAndFieldsAsTheFileSays()
        {
            for (int n = 0; n < 5; n++)
            {
                XElement file = MapFile(Load(n));

                Vector2 start = V(file.Element(L + "StartLocation"));
                Assert.Equal(start, game.Player1StartLoc);
                Assert.True(game.HaveStartLocPlayer1);
                Rectangle camera = R(file, "CameraRegion");
                Assert.Equal(camera, new Rectangle(game.camera.CamaraBoundryLeft, game.camera.CamaraBoundryUp, game.camera.CamaraBoundryRight, game.camera.CamaraBoundryDown));

                XElement[] platforms = Items(file, "Platforms").ToArray();
                Assert.Equal(platforms.Length, game.ObjectPointer);
                for (int i = 0; i < platforms.Length; i++)
                {
                    GameObjectsClass built = game.GameObjects[i];
                    XElement p = platforms[i];
                    bool moving = p.Element(L + "mass").Value == "INF";
                    Assert.Equal(B(p, "Static"), built.body.IsStatic);
                    Assert.Equal(B(p, "Enabled"), built.body.Enabled);
                    Assert.Equal(B(p, "Hurt"), (built.Col.Tag as string) == "hurt");
                    Assert.Equal(F(p, "RotatingSpeed"), built.RotatingSpeed);
                    Assert.Equal(moving, built._Is_Moving_Platform);
                    Assert.Equal(V(p, "startpoint"), built._Moving_Pos_One);
                    Assert.Equal(V(p, "endpoint"), built._Moving_Pos_Two);
                    Assert.Equal(Items(p, "Morphs").Count(), built.EditorMorphigStates.Count);
                    // A static platform stands where its points say (a moving one is already under way)
                    Vector2[] points = p.Element(L + "Points").Element(L + "pointdata").Elements().Select(V).ToArray();
                    Assert.Equal(points.Length, built.Col.WorldVertices.Count);
                    if (built.body.IsStatic)
                        foreach (Vector2 point in points)
                            Assert.Contains(built.Col.WorldVertices, w => Vector2.Distance(w, point) < 0.5f);
                }

                XElement[] regions = Items(file, "Regions").ToArray();
                Assert.Equal(regions.Length, game.RegionPointer);
                for (int i = 0; i < regions.Length; i++)
                {
                    RegionClass built = game.GameRegions[i];
                    Assert.Equal(R(regions[i], "regionpos"), built.Rect);
                    Assert.Equal((byte)F(regions[i], "Type"), built.Type);
                    XElement[] triggers = Items(regions[i], "Triggers").ToArray();
                    Assert.Equal(triggers.Select(t => ((int)F(t, "Type"), (int)F(t, "RefId"), (int)F(t, "ParentId"), F(t, "Duration"))),
                        built.Triggers.Select(t => (t.Type, t.RefId, t.parentId, t.Duration)));
                    Assert.Equal(built.Triggers.Any(t => t.Type == 6), built.IsCheckpoint);
                    if (built.Triggers.Any(t => t.Type == Trigger.EventTypes.segmentEndSwitch))
                        Assert.Equal(new Vector2(built.Rect.X, built.Rect.Bottom - 241), game.FinishLocation);
                }

                // Coins are kept in order of x
                Assert.Equal(Items(file, "Tokens").Select(t => (V(t, "Pos"), (int)F(t, "Value"))).OrderBy(t => t.Item1.X),
                    CreditTokenHandler.Tokens.Select(t => (t.Pos, t.Value)));
                Assert.All(CreditTokenHandler.Tokens, t => Assert.False(t.Collected));

                XElement[] fields = Items(file, "GravityFields").ToArray();
                Assert.Equal(fields.Length, game.gravityfieldpointer);
                for (int i = 0; i < fields.Length; i++)
                {
                    GravityFieldClass built = game.GameGravityFields[i];
                    Assert.Equal(R(fields[i], "pos"), built.rect);
                    Assert.Equal(V(fields[i], "gravity"), built.gravity);
                    Assert.Equal(B(fields[i], "on"), built.on);
                    Assert.Equal(B(fields[i], "recttype"), built.RectField);
                }

                XElement[] teleporters = Items(file, "Teleporters").ToArray();
                Assert.Equal(teleporters.Length, game.TeleporterPointer);
                for (int i = 0; i < teleporters.Length; i++)
                {
                    Assert.Equal(R(teleporters[i], "pos"), game.GameTeleporters[i].Rect);
                    Assert.Equal((int)F(teleporters[i], "linkto"), game.GameTeleporters[i].LinkToTeliporter);
                }

                XElement water = file.Element(L + "Water");
                Assert.Equal(water == null ? new Rectangle[0] : water.Elements().Select(w => R(w, "Area")).ToArray(), game.Water.Select(w => w.Area).ToArray());

                // The fog lies at depths from 1 to 1.2
                Assert.NotEmpty(Swamp.Particals);
                Assert.All(Swamp.Particals, p => Assert.InRange(p.Distance, 1f, 1.2f));
                Assert.Contains(Swamp.Particals, p => p.Distance > 1.1f);
            }

            // A level that fails to load says so and keeps nothing waiting on it
            TheGame.Answer("1");
            OnGameThread(() => { game.GameMode = false; game.LevelSavingLoading.Load("Content\\Levels\\no such level.map", true); });
            MissingCodeTests.WaitFor(() => !Game1.IsLoadingLevel, "the failed load is still loading");
            TheGame.Answered();
        }

        [Fact]
        public void APlatformWithMoreThan255DetailsKeepsEachOne()
        {
            Level_Saving_And_Loading.detais details = new Level_Saving_And_Loading.detais(300);
            for (int i = 0; i < 300; i++)
                details.Add(new Vector2(i, 0), 0, 1, 255, 0);
            Assert.Equal(Enumerable.Range(0, 300).Select(i => new Vector2(i, 0)), details.pos);
        }

        [Fact]
        public void AnImageAddedToTheSpriteSheetIsPlacedAndTheSheetItReplacesFreed()
        {
            FieldInfo sheet = typeof(SpriteSheet.SpriteSheetHelper).GetField("SpriteSheet", BindingFlags.NonPublic | BindingFlags.Static);
            string png = Path.Combine(AppContext.BaseDirectory, "Content", "sheet test.png");
            // All in one go between two frames, which draw with the level's sheet put back
            OnGameThread(() =>
            {
                object kept = sheet.GetValue(null);
                SpriteSheet.SpriteSheetData keptData = SpriteSheet.SpriteSheetHelper.Data;
                try
                {
                    using (Stream file = File.Create(png))
                    using (Texture2D image = new Texture2D(game.GraphicsDevice, 8, 8))
                        image.SaveAsPng(file, 8, 8);
                    SpriteSheet.SpriteSheetHelper.Initalize(game.GraphicsDevice);
                    sheet.SetValue(null, null);
                    SpriteSheet.SpriteSheetHelper.Data = new SpriteSheet.SpriteSheetData();
                    // A path under the content root, as LoadPng takes it
                    SpriteSheet.SpriteSheetHelper.LoadPng("sheet test.png");
                    Texture2D first = SpriteSheet.SpriteSheetHelper.SSTexture;
                    SpriteSheet.SpriteSheetHelper.LoadPng("sheet test.png");
                    Assert.Equal(new[] { new Rectangle(0, 0, 8, 8), new Rectangle(9, 0, 8, 8) }, SpriteSheet.SpriteSheetHelper.Data.parts);
                    Assert.True(first.IsDisposed);
                    Assert.ThrowsAny<Exception>(() => SpriteSheet.SpriteSheetHelper.LoadPng("no such image.png"));
                }
                finally
                {
                    sheet.SetValue(null, kept);
                    SpriteSheet.SpriteSheetHelper.Data = keptData;
                    File.Delete(png);
                }
            });
        }

        [Fact]
        public void ARunThroughTheCheckpointIsTakenBackThereWithTheCreditsItHadThere()
        {
            Load(0);
            RegionClass checkpoint = game.GameRegions.First(r => r != null && r.IsCheckpoint);
            Func<CreditToken, bool> past = t => t.Pos.X > checkpoint.Rect.X;

            // Up releases the frozen bike and drives it over the coins, through the checkpoint
            // and on to a coin beyond it
            Hold(Keys.Up);
            try
            {
                MissingCodeTests.WaitFor(() => CheckPoint.HaveCheckpoint, "the checkpoint was not reached");
                MissingCodeTests.WaitFor(() => CreditTokenHandler.Tokens.Any(t => past(t) && t.Collected), "no coin was taken after the checkpoint");
            }
            catch { Hold(); throw; }

            // Then the pause menu's Continue
            int creditsThere = 0, creditsLater = 0;
            List<CreditToken> after = null;
            OnGameThread(() =>
            {
                Hold();
                creditsLater = game.Player1.CreditsThisRun;
                creditsThere = CreditTokenHandler.Tokens.Where(t => !past(t) && t.Collected).Sum(t => t.Value);
                after = CreditTokenHandler.Tokens.Where(t => past(t) && t.Collected).ToList();
                CheckPoint.LoadCheckPoint();
            });
            Assert.True(creditsThere > 0, "no coin was taken before the checkpoint");
            Assert.Equal(creditsThere + after.Sum(t => t.Value), creditsLater);

            // Back with the credits and coins of that moment, frozen at the region's bottom-left
            // corner, 150 up (bike 0's frame is built 85 px right of the spot it is placed at)
            Assert.Equal(creditsThere, game.Player1.CreditsThisRun);
            Assert.All(after, t => Assert.False(t.Collected));
            Assert.Equal(creditsThere, CreditTokenHandler.Tokens.Where(t => t.Collected).Sum(t => t.Value));
            Assert.True(game.Player1.Body.Rider.OnBike);
            Assert.True(game.Player1.Body.Frame_body.IsStatic);
            Vector2 expected = new Vector2(checkpoint.Rect.X + 85, checkpoint.Rect.Bottom - 150);
            Assert.True(Vector2.Distance(expected, game.Player1.Body.Frame_body.Position) < 1, "at " + game.Player1.Body.Frame_body.Position);

            // The first coin is taken at the bike while a second one is in view beside it
            bool firstTaken = false;
            OnGameThread(() =>
            {
                Vector2 at = game.Player1.Body.Frame_body.Position - new Vector2(50, 40);
                game.camera.pos = at - new Vector2(640, 360);
                CreditTokenHandler.Tokens.Clear();
                CreditTokenHandler.Add(at, 1);
                CreditTokenHandler.Add(at + new Vector2(300, 0), 1);
                CreditTokenHandler.Update(0.2f);
                firstTaken = CreditTokenHandler.Tokens[0].Collected;
            });
            Assert.True(firstTaken);

            // A region slot left empty, as the editor's delete leaves it, is passed over and the
            // world is let go again
            RegionClass first = game.GameRegions[0];
            OnGameThread(() => { game.GameRegions[0] = null; CheckPoint.LoadCheckPoint(); game.GameRegions[0] = first; });
            Assert.False(game._Thread_Phyiscs_Prossesing);

            // A double tap read on the pause menu is gone by the next frames
            OnGameThread(() => game.InGameMenu = true);
            TheGame.Tap(640, 360, GestureType.DoubleTap);
            Assert.False(game.gameMouse.DoubleTap);
            OnGameThread(() => game.InGameMenu = false);
        }

        /// <summary>
        /// Rides level n with Up held for the given game seconds and finishes it at its finish
        /// region; returns the time of the level's stored ghost.
        /// </summary>
        float RideAndFinish(int n, float seconds)
        {
            Load(n);
            Hold(Keys.Up);
            TheGame.Frames((int)(seconds * 60));
            Hold();
            OnGameThread(() => Trigger.CompleateLevel(Array.FindIndex(game.GameRegions, r => r != null && r.Triggers.Any(t => t.Type == Trigger.EventTypes.segmentEndSwitch))));
            return Ghosts[n].Time;
        }

        static Dictionary<int, GhostRun> Ghosts
        {
            get { return (Dictionary<int, GhostRun>)typeof(GhostHandler).GetField("PBGhost", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null); }
        }

        static object Playing(string field)
        {
            return typeof(GhostHandler).GetField(field, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }

        [Fact]
        public void ARunBecomesTheGhostOnlyWhenFasterAndTheGhostsAreKeptInTheirFile()
        {
            Ghosts.Clear();
            float first = RideAndFinish(1, 1);
            Assert.InRange(first, 0.5f, 1.5f);
            // The next ride plays that run; a slower finish leaves it, a faster one replaces it
            Assert.Equal(first, RideAndFinish(1, 2));
            Assert.True((bool)Playing("PlayGhost"));
            Assert.Equal(first, ((GhostRun)Playing("PlayBack")).Time);
            // So does a finish a tenth of a second slower whose last sample came before that time
            Load(1);
            OnGameThread(() =>
            {
                game.Player1.Body.Frame_body.IsStatic = false;
                GhostHandler.Update(first - 0.01f);
                GhostHandler.Update(0.11f);
                GhostHandler.End();
            });
            Assert.Equal(first, Ghosts[1].Time);
            float fastest = RideAndFinish(1, 0.5f);
            Assert.True(fastest < first);

            Ghosts.Clear();
            GhostHandler.Load();
            Assert.Equal(fastest, Ghosts[1].Time);
            // A level without a stored run plays no ghost
            Load(2);
            Assert.False((bool)Playing("PlayGhost"));
            Assert.Null(Playing("PlayBack"));
        }

        [Fact]
        public void WaterLiftsAndSlowsTheBikeInItButNotTheBikeAboveIt()
        {
            // Level 2's pool: the bike set free at rest, its frame's centre 500 above the water or
            // 10 under its surface, gathers speed downward over some frames (before a wheel
            // reaches the pool's floor)
            Load(1);
            Rectangle water = game.Water[0].Area;
            Func<int, float> fall = y =>
            {
                OnGameThread(() => { game.Player1.Reset(new Vector2(water.X + 350, y), false); game.Player1.Body.Frame_body.IsStatic = false; });
                double[] at = new double[2];
                float[] speed = new float[2];
                for (int i = 0; i < 2; i++)
                {
                    TheGame.Frames(3);
                    OnGameThread(() => { at[i] = game.GloableTimeSpan.TotalGameTime.TotalSeconds; speed[i] = game.Player1.Body.Frame_body.LinearVelocity.Y; });
                }
                return (float)((speed[1] - speed[0]) / (at[1] - at[0]));
            };
            float above = fall(water.Y - 500);
            float inside = fall(water.Y + 10);
            Assert.True(inside < above / 3, "speeding up by " + inside + " a second in the water and " + above + " above it");

            // A pool narrower than one 40-wide gap is drawn as the game draws its water
            OnGameThread(() =>
            {
                WaterClass narrow = new WaterClass(new Rectangle(water.X, water.Y, 30, water.Height));
                CameraClass.effect.TextureEnabled = false;
                CameraClass.effect.CurrentTechnique.Passes[0].Apply();
                narrow.PreRenderWaves();
                narrow.RenderWaves();
                CameraClass.effect.TextureEnabled = true;
            });
        }

        /// <summary>
        /// Rides as a careful rider does until the condition holds or the rider falls: throttle
        /// while the bike is level and slower than 1500 px/s, lean against a tilt; the given keys
        /// stay held.
        /// </summary>
        void Ride(Func<bool> until, string what, params Keys[] also)
        {
            DateTime deadline = DateTime.Now.AddMinutes(1);
            try
            {
                while (!until() && game.Player1.Body.Rider.OnBike && DateTime.Now < deadline)
                {
                    float tilt = MathHelper.WrapAngle(game.Player1.Body.Frame_body.Rotation);
                    List<Keys> keys = also.ToList();
                    if (Math.Abs(tilt) > 0.35f)
                        keys.Add(tilt < 0 ? Keys.Right : Keys.Left);
                    else if (Math.Abs(game.Player1.Body.Frame_body.LinearVelocity.X) < 150)
                        keys.Add(Keys.Up);
                    Hold(keys.ToArray());
                    System.Threading.Thread.Sleep(10);
                }
            }
            finally { Hold(); }
            Assert.True(until(), what);
        }

        [Fact]
        public void AScoreRushLevelBanksItsAirIntoTheScoreAndMeasuresItAgainstRisingTargets()
        {
            // Level 5 is the stage's Score Rush
            LevelStats level = Load(4);
            Assert.Equal(RaceType.ScoreRush, game.Mode);

            // The bike let go 4600 above the ground near the start: over a second in the air
            // scores, and the landing banks it into the score
            OnGameThread(() => { game.Player1.Reset(new Vector2(500, -4000), false); game.Player1.Body.Frame_body.IsStatic = false; });
            MissingCodeTests.WaitFor(() => game.Player1.Scores[0].TotalScore > 0, "no air was scored");
            int score = 0;
            OnGameThread(() => score = LevelHandler.CurrentScore);
            Assert.True(score >= game.Player1.Scores[0].TotalScore, game.Player1.Scores[0].TotalScore + " of " + score);

            // Hops under a second each, landed between, score no air; a wheelie's score dropped by
            // Reset does not come back with the next wheelie
            OnGameThread(() =>
            {
                PlayerClass p = game.Player1;
                p.Scores[0].Reset();
                p.Scores[3].Reset();
                foreach (bool grounded in new[] { false, true, false })
                {
                    p.AirGrounded = grounded;
                    p.Scores[0].Update(0.6f);
                }
                p.LeftWheelGround = false;
                p.RightWheelGround = true;
                p.Scores[3].Update(2);
                p.Scores[3].Update(2);
                Assert.Equal(1, p.Scores[3].CurrentScore);
                p.Scores[3].Reset();
                p.Scores[3].Update(1.1f);
                Assert.Equal(0, p.Scores[0].CurrentScore);
                Assert.Equal(0, p.Scores[3].CurrentScore);
            });

            // Finished with it, each medal is earned where the score reaches its target
            OnGameThread(() => Trigger.CompleateLevel(Array.FindIndex(game.GameRegions, r => r != null && r.Triggers.Any(t => t.Type == Trigger.EventTypes.segmentEndSwitch))));
            Assert.Equal(level.MedalsTimes.Select(target => score >= target), level.Medals);

            // So is the fifth level of the other stages, World 1 Stage 2's among them
            level = Load(4, 0, 1);
            Assert.True(game.Mode == RaceType.ScoreRush && level.MedalsTimes.Zip(level.MedalsTimes.Skip(1), (lower, higher) => lower < higher).All(rising => rising), game.Mode + " " + string.Join("/", level.MedalsTimes));
        }

        [Fact]
        public void SpeedBallRiddenToItsFinishPutsItsTimeOnAnAscendingBoard()
        {
            // The Games' Speed Ball, loaded as the level menu loads it, keeps its own mode; the
            // tap on its card closes it
            Load(3, 100);
            Assert.Equal(TutorialShowing.BallSpd, game.CurrentTutoial);
            Assert.Equal(RaceType.SpeedRun, game.Mode);
            TheGame.Tap(640, 360);

            // Down the humps to its finish region
            Ride(() => game.CompletedLevel, "the finish was not reached");

            // The run's time is on the game's board, shortest first
            MissingCodeTests.WaitFor(() => (int)typeof(LeaderBoards).GetField("ShownBoard", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null) == 2003, "the board was not fetched");
            float time = (float)LevelHandler.CurrentSpeedRun.TotalMilliseconds;
            Assert.Equal(SortOrder.Accending, typeof(LeaderBoards).GetField("Order", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null));
            Assert.Contains((List<LeaderBoardScore>)typeof(LeaderBoards).GetField("Rows", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null), r => r.Score == time);
        }
    }
}
