/*
 * CreditTokenHandler keeps one static list of credit tokens. Add skips special tokens that were
 * already collected. Sort orders tokens by X. Update advances the animation, rescans a window of
 * tokens near the camera, pulls tokens toward the player when the coin magnet is on and collects
 * tokens in range. Draw renders the live tokens in that window, while EditorDraw renders every
 * token. The window scan assumes the list is in X order, so Sort should run after tokens are
 * added. EnginPlatformPresetClass stores a preset outline and a tile grid whose size depends on
 * imgid.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using SoundSystem;
namespace RenleNex_2_The_Rise_Of_The
{
    public class CreditTokenHandler
    {
        #region Fields

        /// <summary>
        /// This list of values is not read anywhere; Add and Update test for 125, 250
        /// and 500 directly.
        /// </summary>
        static List<int> Values = new List<int>() { 1, 2, 5, 125, 250 };
        /// <summary>
        /// A single sprite sheet: small token rows are 64 px tall, and the large token rows sit
        /// below the first three small rows.
        /// </summary>
        static Texture2D sprite;
        public static List<CreditToken> Tokens = new List<CreditToken>();

        /// <summary>
        /// FrameDuration sets both the animation frame length and the interval between window
        /// rescans.
        /// </summary>
        const float FrameDuration = 0.1f;
        const int NumberOfFrames = 6;
        /// <summary>
        /// leftmost and rightmost are an inclusive index range into Tokens, and Update and Draw
        /// touch only that range.
        /// </summary>
        static int leftmost = 0;
        static int rightmost = 0;
        static int tokenFrame = 0;
        static float tokenTimer = 0;
        static float TimeSinceChecked = 0;
        const int SmallTokenWidth = 64;
        const int LargeTokenWidth = 118;
        const int SmallTokenHeight = 64;
        const int LargeTokenHeight = 72;

        #endregion

        #region Methods

        public static void LoadContent(ContentManager Content)
        {
            sprite = Content.Load<Texture2D>("imgs\\tokens");
        }

        /// <summary>
        /// In editor mode every token is added.
        /// </summary>
        public static void Add(Vector2 pos, int value)
        {
            // don't allow adding collected meta coins
            if (!Gloable.parent.LevelEditorMode)
            {
                // The record for the current level is found through the world, stage and level
                // indices. Values 125, 250 and 500 map to TokensCollected slots 0, 1 and 2.
                if (value == 125 && LevelStatsHandler.Levels[LevelStatsHandler.Worlds[Menu.Current_World].Stages[Menu.Current_Stage].LevelIds[Menu.Current_Level]].TokensCollected[0]) { return; }
                if (value == 250 && LevelStatsHandler.Levels[LevelStatsHandler.Worlds[Menu.Current_World].Stages[Menu.Current_Stage].LevelIds[Menu.Current_Level]].TokensCollected[1]) { return; }
                if (value == 500 && LevelStatsHandler.Levels[LevelStatsHandler.Worlds[Menu.Current_World].Stages[Menu.Current_Stage].LevelIds[Menu.Current_Level]].TokensCollected[2]) { return; }
            }

            Tokens.Add(new CreditToken(value, pos));
        }

        /// <summary>
        /// A bubble sort on Pos.X that swaps deep copies; for example, X values 300, 100, 200 end
        /// up as 100, 200, 300. It also widens the window to the whole list.
        /// </summary>
        public static void Sort()
        {
            if (Tokens == null || Tokens.Count == 0) { return; }
            leftmost = 0;
            rightmost = Tokens.Count - 1;
            for (int i = 0; i < Tokens.Count - 1; i++)
            {
                for (int j = 0; j < Tokens.Count - 1; j++)
                {
                    if (Tokens[j].Pos.X > Tokens[j + 1].Pos.X)
                    {
                        CreditToken temp = Tokens[j].DeepCopy();
                        Tokens[j] = Tokens[j + 1].DeepCopy();
                        Tokens[j + 1] = temp.DeepCopy();
                    }
                }
            }
        }

        /// <summary>
        /// Collapses the window to token 0 only and leaves the list itself unchanged.
        /// </summary>
        public static void Reset()
        {
            leftmost = 0;
            rightmost = 0;
        }

        public static void Update(float dt)
        {
            if (Tokens == null || Tokens.Count == 0) { return; }

            // The timer is zeroed once it passes 0.1 s, so the frame advances about ten times a
            // second and wraps after six frames.
            tokenTimer += dt;
            if (tokenTimer > FrameDuration)
            {
                tokenTimer += dt;
                tokenTimer = 0;
                tokenFrame++;
                if (tokenFrame >= NumberOfFrames)
                {
                    tokenFrame = 0;
                }
            }

            TimeSinceChecked += dt;
            Vector2 tokenDistance = Vector2.Zero;

            // Window rescan: the first coin between 100 px behind and 1600 px ahead of the camera
            // starts the window, and the last one within 2600 px ends it.
            if (TimeSinceChecked > FrameDuration)
            {
                // If no token lies in the starting range, both bounds stay 0 and only token 0 is
                // processed.
                leftmost = 0;
                rightmost = 0;
                bool found = false;

                for (int i = 0; i < Tokens.Count; i++)
                {
                    if (!found)
                    {
                        tokenDistance.X = Tokens[i].Pos.X - Gloable.parent.camera.pos.X;
                        if (tokenDistance.X > -100 && tokenDistance.X < 1600) { leftmost = i; found = true; }
                        // For example, with the camera at X 1000 and tokens at 850, 950, 2500 and
                        // 3700, the window becomes indices 1 to 2.
                        rightmost = leftmost;
                    }
                    else
                    {
                        tokenDistance.X = Tokens[i].Pos.X - Gloable.parent.camera.pos.X;
                        if (tokenDistance.X > -100 && tokenDistance.X < 2600) { rightmost = i; }
                    }
                }

                TimeSinceChecked = 0;
            }
            for (int i = leftmost; i <= rightmost; i++)
            {
                if (!Tokens[i].Collected)
                {
                    tokenDistance = Vector2.Zero;
                    // Distance is measured from a point 50 px left of and 40 px above the player's
                    // body position.
                    tokenDistance.X = Tokens[i].Pos.X - (Gloable.parent.Player1.Body.Frame_body.Position.X - 50);
                    tokenDistance.Y = Tokens[i].Pos.Y - (Gloable.parent.Player1.Body.Frame_body.Position.Y - 40);
                    float TokenDistsqrd = tokenDistance.LengthSquared();

                    // 80000 is a squared distance, so the magnet reaches about 283 px.
                    if (Gloable.parent.Player1.Stats.CoinMagnet && TokenDistsqrd <= 80000)
                    {
                        bool ismovingfartherfromtoken = false;
                        float dist = (Gloable.parent.Player1.Body.Frame_body.Position - Tokens[i].Pos).LengthSquared();
                        float nextdist = (Gloable.parent.Player1.Body.Frame_body.Position + Gloable.parent.Player1.Body.Frame_body.LinearVelocity - Tokens[i].Pos).LengthSquared();
                        // The flag is set when the player's position plus one velocity step is at
                        // least as close to the token as the current position.
                        if (dist >= nextdist)
                        {
                            ismovingfartherfromtoken = true;
                        }

                        Vector2 movetoplayer = Gloable.parent.Player1.Body.Frame_body.Position - Tokens[i].Pos;
                        movetoplayer.Normalize();

                        // Without the flag, the token follows six times the player's velocity plus
                        // 300 px/s toward the player. With the flag set, it moves at a fixed 600
                        // px/s toward the player.
                        if (ismovingfartherfromtoken == false)
                        {
                            Tokens[i].Pos += (Gloable.parent.Player1.Body.Frame_body.LinearVelocity * 6 + 300 * movetoplayer) * dt;
                        }
                        else
                        {
                            Tokens[i].Pos += (600 * movetoplayer) * dt;
                        }
                    }

                    // 23000 is a squared distance, about 152 px, and it uses the distance measured
                    // before this frame's magnet move. The Collected flag keeps the token in the
                    // list but stops it from being counted again.
                    if (TokenDistsqrd < 23000)
                    {
                        Tokens[i].Collected = true;
                        Gloable.parent.Player1.CreditsThisRun += Tokens[i].Value;
                        // Values up to 5 play the coin sound at 0.4 volume; larger values play the
                        // cash sound at full volume.
                        if (Tokens[i].Value <= 5)
                        {
                            EffectsSystemClass.CoinEffect.Play(0.4f, 0.0f, 0.0f);
                        }
                        else
                        {
                            EffectsSystemClass.CashEffect.Play(1.0f, 0.0f, 0.0f);
                        }

                        if (!Gloable.parent.LevelEditorMode)
                        {
                            if (Tokens[i].Value == 125)
                            {
                                LevelStatsHandler.Levels[LevelStatsHandler.Worlds[Menu.Current_World].Stages[Menu.Current_Stage].LevelIds[Menu.Current_Level]].TokensCollected[0] = true;
                            }
                            if (Tokens[i].Value == 250)
                            {
                                LevelStatsHandler.Levels[LevelStatsHandler.Worlds[Menu.Current_World].Stages[Menu.Current_Stage].LevelIds[Menu.Current_Level]].TokensCollected[1] = true;
                            }
                            if (Tokens[i].Value == 500)
                            {
                                LevelStatsHandler.Levels[LevelStatsHandler.Worlds[Menu.Current_World].Stages[Menu.Current_Stage].LevelIds[Menu.Current_Level]].TokensCollected[2] = true;
                            }
                        }
                    }
                }
            }

        }

        public static void Draw(ref SpriteBatch sb, Vector2 cam)
        {
            if (Tokens == null || Tokens.Count == 0) { return; }
            // Skips drawing when the window indices no longer fit the list.
            if (leftmost < 0 || rightmost >= Tokens.Count) { return; }
            for (int i = leftmost; i <= rightmost; i++)
            {
                if (Tokens[i].Collected == false)
                {
                    if (Tokens[i].Value <= 5)
                    {
                        // The source column is tokenFrame × 64 and the row is Ypos × 64, so Ypos 2
                        // on frame 3 reads (192,128,64,64).
                        sb.Draw(sprite, Tokens[i].Pos - cam, new Rectangle(tokenFrame * SmallTokenWidth, (int)(Tokens[i].Ypos * SmallTokenHeight), SmallTokenWidth, SmallTokenHeight), Color.White);
                    }
                    else
                    {
                        // Large rows start below three small rows at 3 × 64 + 2 = 194 px. Ypos 3
                        // reads from y 194 and Ypos 4 from y 266, each 118 × 72 px.
                        sb.Draw(sprite, Tokens[i].Pos - cam, new Rectangle(tokenFrame * LargeTokenWidth, (int)((Tokens[i].Ypos - 3) * LargeTokenHeight + (SmallTokenHeight * 3) + 2), LargeTokenWidth, LargeTokenHeight), Color.White);
                    }
                }
            }
        }

        /// <summary>
        /// Ignores the window and draws every token, including collected ones, and selected tokens
        /// are tinted red.
        /// </summary>
        public static void EditorDraw(ref SpriteBatch sb, Vector2 cam)
        {
            for (int i = 0; i < Tokens.Count; i++)
            {
                Color c = Color.White;
                if (Tokens[i].Selected == true)
                {
                    c = Color.Red;
                }
                if (Tokens[i].Value <= 5)
                {
                sb.Draw(sprite, Tokens[i].Pos - cam, new Rectangle(tokenFrame * SmallTokenWidth, (int)(Tokens[i].Ypos * SmallTokenHeight), SmallTokenWidth, SmallTokenHeight), c);
                }
                else
                {
                    sb.Draw(sprite, Tokens[i].Pos - cam, new Rectangle(tokenFrame * LargeTokenWidth, (int)((Tokens[i].Ypos - 3) * LargeTokenHeight + (SmallTokenHeight * 3) + 2), LargeTokenWidth, LargeTokenHeight), c);
                }
            }
        }
        #endregion
    }
    public class EnginPlatformPresetClass
    {
        public int imgid;
        public bool IsOneWay;
        public bool Hurt;
        /// <summary>
        /// 80 bytes is exactly the largest grid, 10 × 8.
        /// </summary>
        public byte[] Tiles = new byte[80];
        public byte[] Tiles_Layer = new byte[80];
        public byte _Tiles_X;
        public byte _Tiles_Y;
        public Vector2[] Points;
        public int Number_Of_Points;

        /// <summary>
        /// An imgid of 0–3 picks a grid of 4×3, 6×5, 8×6 or 10×8. Any other imgid leaves both sizes
        /// at 0, so nothing is copied.
        /// </summary>
        public EnginPlatformPresetClass(Vector2[] points, int numberofpoints, byte idnumer, byte[,] T, byte[,] L)
        {
            imgid = idnumer;
            Points = points;
            Number_Of_Points = numberofpoints;
            if (imgid == 0)
            {
                _Tiles_X = 4;
                _Tiles_Y = 3;
            }
            else if (imgid == 1)
            {
                _Tiles_X = 6;
                _Tiles_Y = 5;
            }
            else if (imgid == 2)
            {
                _Tiles_X = 8;
                _Tiles_Y = 6;
            }
            else if (imgid == 3)
            {
                _Tiles_X = 10;
                _Tiles_Y = 8;
            }

            // The 2D grids are flattened column by column, at index x × _Tiles_Y + y. For imgid 0,
            // T[1,2] lands at index 5.
            int ct = 0;
            for (int x = 0; x < _Tiles_X; x++)
            {
                for (int y = 0; y < _Tiles_Y; y++)
                {
                    Tiles[ct] = T[x, y];
                    Tiles_Layer[ct] = L[x, y];
                    ct++;
                }
            }
        }

        public EnginPlatformPresetClass(Vector2[] points, int numberofpoints, byte idnumer, byte[] T, byte[] L)
        {
            imgid = idnumer;
            Points = points;
            Number_Of_Points = numberofpoints;
            if (imgid == 0)
            {
                _Tiles_X = 4;
                _Tiles_Y = 3;
            }
            else if (imgid == 1)
            {
                _Tiles_X = 6;
                _Tiles_Y = 5;
            }
            else if (imgid == 2)
            {
                _Tiles_X = 8;
                _Tiles_Y = 6;
            }
            else if (imgid == 3)
            {
                _Tiles_X = 10;
                _Tiles_Y = 8;
            }

            // The given arrays replace the 80-byte defaults by reference, so their length is
            // whatever the caller passed, while _Tiles_X and _Tiles_Y still come from imgid.
            Tiles = T;
            Tiles_Layer = L;
        }
    }
}
