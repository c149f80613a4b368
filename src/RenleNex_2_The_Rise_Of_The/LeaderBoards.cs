using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Runtime.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace RenleNex_2_The_Rise_Of_The
{
    /// <summary>
    /// One finished run on a level's board. Score is in the level's own unit: milliseconds for
    /// timed modes, otherwise the score, distance or height.
    /// </summary>
    [DataContract]
    public class LeaderBoardScore
    {
        [DataMember]
        public int Board;
        [DataMember]
        public string Name;
        [DataMember]
        public float Score;

        public LeaderBoardScore(int board, string name, float score)
        {
            Board = board;
            Name = name;
            Score = score;
        }
    }

    /// <summary>
    /// The per-level boards, id world*20 + stage*5 + level. No online service exists for them,
    /// so every finished run is kept by the game in isolated storage beside profile.sav.
    /// </summary>
    public static class LeaderBoards
    {
        /// <summary>
        /// DrawBoardText draws with this batch, not the caller's.
        /// </summary>
        public static SpriteBatch sb;

        static string filepath = "leaderboards.dat";
        /// <summary>
        /// Rows of ShownBoard, best first in Order.
        /// </summary>
        static List<LeaderBoardScore> Rows = new List<LeaderBoardScore>();
        static int ShownBoard = -1;
        static int RequestedBoard = -1;
        static SortOrder Order;
        /// <summary>
        /// Scroll of the rows, 0 at the top and negative further down.
        /// </summary>
        static float BoardOffset = 0f;

        static List<LeaderBoardScore> Load()
        {
            IsolatedStorageFile isoStore = IsolatedStorageFile.GetUserStoreForApplication();
            if (!isoStore.FileExists(filepath))
            {
                return new List<LeaderBoardScore>();
            }
            using (Stream isoStream = isoStore.OpenFile(filepath, FileMode.Open))
            {
                DataContractSerializer serializer = new DataContractSerializer(typeof(List<LeaderBoardScore>));
                return (List<LeaderBoardScore>)serializer.ReadObject(isoStream);
            }
        }

        /// <summary>
        /// The runs of one board, best first. The sort is stable, so of equal scores the older
        /// run ranks higher.
        /// </summary>
        static List<LeaderBoardScore> Sorted(List<LeaderBoardScore> scores, int boardId, SortOrder order)
        {
            IEnumerable<LeaderBoardScore> board = scores.Where(s => s.Board == boardId);
            if (order == SortOrder.Accending)
            {
                return board.OrderBy(s => s.Score).ToList();
            }
            return board.OrderByDescending(s => s.Score).ToList();
        }

        /// <summary>
        /// Puts a finished run on its board and writes the boards out. Returns the player's best
        /// on that board before this run, or null for a first run.
        /// </summary>
        public static float? SubmitScore(int boardId, string name, float score, SortOrder order)
        {
            List<LeaderBoardScore> scores = Load();
            LeaderBoardScore best = Sorted(scores, boardId, order).FirstOrDefault(s => s.Name == name);
            scores.Add(new LeaderBoardScore(boardId, name, score));

            IsolatedStorageFile isoStore = IsolatedStorageFile.GetUserStoreForApplication();
            using (Stream isoStream = isoStore.CreateFile(filepath))
            {
                DataContractSerializer serializer = new DataContractSerializer(typeof(List<LeaderBoardScore>));
                serializer.WriteObject(isoStream, scores);
            }
            if (best == null)
            {
                return null;
            }
            return best.Score;
        }

        /// <summary>
        /// Asks for a board in the given order: ascending for speed runs, descending for scores.
        /// The next Update fetches it.
        /// </summary>
        public static void GrapScoresFromLeaderboard(int boardId, SortOrder order)
        {
            RequestedBoard = boardId;
            Order = order;
        }

        /// <summary>
        /// Runs every menu frame and finishes a fetch asked for by GrapScoresFromLeaderboard.
        /// </summary>
        public static void Update(ref float dt)
        {
            if (RequestedBoard != -1)
            {
                Rows = Sorted(Load(), RequestedBoard, Order);
                ShownBoard = RequestedBoard;
                RequestedBoard = -1;
            }
        }

        public static void ResetBoardPos()
        {
            BoardOffset = 0f;
        }

        /// <summary>
        /// Scrolls the rows of the board being shown by a vertical drag or the Up and Down keys,
        /// as far as the last row.
        /// </summary>
        public static void UpdateBoardText(int boardId)
        {
            if (boardId != ShownBoard)
            {
                return;
            }
            if (Gloable.parent.kb.IsKeyDown(Keys.Down))
                BoardOffset -= 10f;
            if (Gloable.parent.kb.IsKeyDown(Keys.Up))
                BoardOffset += 10f;
            BoardOffset += Gloable.parent.gameMouse.DragSpeed.Y * 2f;
            // Rows are 50 apart and the board shows about 7 of them.
            BoardOffset = MathHelper.Clamp(BoardOffset, Math.Min(0, -Rows.Count * 50 + 350), 0);
        }

        /// <summary>
        /// The level a board belongs to; ids from 2000 are The Games.
        /// </summary>
        static LevelStats BoardLevel(int boardId)
        {
            World world = boardId >= 2000 ? LevelStatsHandler.TheGames : LevelStatsHandler.Worlds[boardId / 20];
            return LevelStatsHandler.Levels[world.Stages[boardId % 20 / 5].LevelIds[boardId % 5]];
        }

        /// <summary>
        /// Draws rank, name and score rows of the board inside area (1280x720 space) with sb; the
        /// caller's batch must be ended. The results of a timed level are shown as m:ss:mmm, as
        /// on the level-complete screen.
        /// </summary>
        public static void DrawBoardText(Rectangle area, SpriteFont font, int boardId, Color colour)
        {
            if (boardId != ShownBoard)
            {
                return;
            }
            // As in Multiplayer.DrawLeaderboard, a viewport over the area clips the rows.
            Viewport old = Gloable.parent.GraphicsDevice.Viewport;
            float ratioX = old.Width / 1280f;
            float ratioY = old.Height / 720f;
            Gloable.parent.GraphicsDevice.Viewport = new Viewport(new Rectangle(Convert.ToInt32(area.X * ratioX), Convert.ToInt32(area.Y * ratioY), Convert.ToInt32(area.Width * ratioX), Convert.ToInt32(area.Height * ratioY)));
            sb.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, Gloable.parent.ScalingMatrix);
            bool timed = Menu.IsTimedMode(BoardLevel(boardId).Mode);
            for (int i = 0; i < Rows.Count; i++)
            {
                float y = i * 50 + 10 + BoardOffset;
                string score;
                if (timed)
                {
                    score = BelreRo.Timespan_To_String(Rows[i].Score);
                }
                else
                {
                    score = Rows[i].Score.ToString();
                }
                sb.DrawString(font, (i + 1).ToString(), new Vector2(15, y), colour, 0f, Vector2.Zero, 0.8f, SpriteEffects.None, 0f);
                sb.DrawString(font, Rows[i].Name, new Vector2(130, y), colour, 0f, Vector2.Zero, 0.8f, SpriteEffects.None, 0f);
                sb.DrawString(font, score, new Vector2(560, y), colour, 0f, Vector2.Zero, 0.8f, SpriteEffects.None, 0f);
            }
            sb.End();
            Gloable.parent.GraphicsDevice.Viewport = old;
        }
    }
}
