/*
 * On-screen message log. Each WriteMsg overload stamps a message with the current total game time
 * and puts it on a pending queue, and Update moves at most one pending message per call into the
 * shown queue. Update also applies any Clear requested earlier and drops at most one expired
 * message per call. A message expires once its time stamp plus 15000 ms plus its own TimerOffset
 * is behind the game clock. Draw stacks messages that have no position 25 pixels apart below
 * drawPos, draws positioned ones at their own spot, and gives each an optional black shadow.
 */
namespace RenleNex_2_The_Rise_Of_The
{
    using System.Collections.Generic;
    using System.Linq;

    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;

    public class OutputMSGClass
    {
        private Vector2 drawPos;
        private Queue<MsgClass> Msgs;
        private Queue<MsgClass> Msgs_To_Write;
        private SpriteFont Font; 
        /// <summary>
        /// These constants are only the initial capacities passed to the Queue constructors.
        /// Queue&lt;T&gt; grows past its capacity, so neither constant caps how many messages are
        /// held.
        /// </summary>
        private const int MaxMsgs = 15;
        private const int MaxMsgsToQueue = 5;
        private bool ClearMsgs;
        /// <summary>
        /// Base lifetime in milliseconds, compared in Update against
        /// GameTime.TotalGameTime.TotalMilliseconds.
        /// </summary>
        private float MessageDisplay = 15000f;
        
        public OutputMSGClass(SpriteFont inFont, Vector2 Location)
        {
            Font = inFont;
            drawPos = Location;
            Msgs = new Queue<MsgClass>(MaxMsgs);
            Msgs_To_Write = new Queue<MsgClass>(MaxMsgsToQueue);
        }


        #region Write message
        /// <summary>
        /// Pending messages are not shown until Update moves them, but their Timer is set here.
        /// Time spent waiting in Msgs_To_Write therefore counts toward expiry.
        /// </summary>
        public void WriteMsg(string text, 
            ref GameTime time, 
            Color color)
        {
            Msgs_To_Write.Enqueue(
                new MsgClass(ref text,
                    ref time,
                    ref color));
        }

        public void WriteMsg(string text,
            ref GameTime time,
            Color color,
            float timeroffset)
        {
            Msgs_To_Write.Enqueue(
                new MsgClass(ref text,
                    ref time,
                    ref color,
                    ref timeroffset, false));
        }
        
        public void WriteMsg(string text,
            ref GameTime time,
            Color color,
            float timeroffset,
            Vector2 Pos)
        {
            Msgs_To_Write.Enqueue(
                new MsgClass(ref text,
                ref time,
                ref color,
                ref timeroffset,
                ref Pos, false));
        }

        public void WriteMsg(string text,
            ref GameTime time,
            Color color,
            Vector2 Pos)
        {
            Msgs_To_Write.Enqueue(
                new MsgClass(ref text,
                ref time,
                ref color,
                ref Pos, false));
        }

        public void WriteMsg(string text,
            ref GameTime time,
            Color color,
            float timeroffset,
            Vector2 Pos,
            bool Shadow)
        {
            Msgs_To_Write.Enqueue(
                new MsgClass(ref text,
                ref time,
                ref color,
                ref timeroffset,
                ref Pos,
                Shadow));
        }

        public void WriteMsg(string text,
            ref GameTime time,
            Color color,
            Vector2 Pos,
            bool Shadow)
        {
            Msgs_To_Write.Enqueue(
                new MsgClass(ref text,
                ref time,
                ref color,
                ref Pos,
                Shadow));
        }

        public void WriteMsg(string text,
            ref GameTime time,
            Color color,
            bool Shadow)
        {
            Msgs_To_Write.Enqueue(
                new MsgClass(ref text,
                ref time,
                ref color,
                Shadow));
        }

        #endregion

        #region Draw and Update

        /// <summary>
        /// Only messages without a PosOffset take a row, each 25 pixels below the previous one. The
        /// third stacked message is at drawPos.Y + 50, however many positioned messages come
        /// between. A positioned message is drawn at PosOffset itself, not relative to drawPos.
        /// </summary>
        public void Draw(ref SpriteBatch DrawBatch,
            ref GameTime time)
        {
            int offset = 0;
            foreach (MsgClass m in Msgs)
            {
                // A message whose position is exactly Vector2.Zero counts as unpositioned, so one
                // written with Pos (0, 0) is stacked like the others.
                if (m.PosOffset == Vector2.Zero)
                {
                    // The shadow is the same text in black, 2 pixels right and down, drawn first
                    // so the coloured text lands on top.
                    if (m.HasShadow)
                        DrawBatch.DrawString(Font, 
                            m.Msg,
                            drawPos + new Vector2(0, offset) + new Vector2(2, 2), 
                            Color.Black);

                    DrawBatch.DrawString(Font, 
                        m.Msg,
                        drawPos + new Vector2(0, offset), 
                        m.Col);

                    offset += 25;
                }
                else
                {
                    if (m.HasShadow)
                        DrawBatch.DrawString(Font,
                            m.Msg,
                            m.PosOffset + new Vector2(2, 2),
                            Color.Black);

                    DrawBatch.DrawString(Font,
                        m.Msg,
                        m.PosOffset,
                        m.Col);
                }
            }
        }

        /// <summary>
        /// Example: a message written at 2000 ms with TimerOffset 5000 is removed on the first
        /// Update after the clock passes 22000 ms. Each call moves in one pending message and
        /// removes at most one expired message, so five messages written in one frame appear over
        /// five updates.
        /// </summary>
        public void Update(ref GameTime time)
        {
            // A Clear takes effect here, before the pending message is moved. Messages still in
            // Msgs_To_Write survive it and appear afterwards.
            if (ClearMsgs)
            {
                Msgs.Clear();
                ClearMsgs = false;
            }

            if (Msgs_To_Write.Count > 0)
                Msgs.Enqueue(Msgs_To_Write.Dequeue());

            // Handle time counter 
            foreach (MsgClass m in Msgs)
            {
                // Messages that never expire are skipped; the ones behind them still expire.
                if (m.TimerOffset == float.PositiveInfinity)
                {
                    // Do not clear
                    continue;
                }

                // An expired message removes itself, wherever it is in the queue; the loop breaks
                // right away because Msgs now holds a new queue.
                if (m.Timer + MessageDisplay + m.TimerOffset < time.TotalGameTime.TotalMilliseconds)
                {
                    // MsgClass is a struct, so Equals compares field by field. Any other message
                    // with identical text, time, colour, offset, position and shadow is removed
                    // along with m.
                    Msgs = new Queue<MsgClass>(Msgs.Where(other => !other.Equals(m)));
                    break;
                }
            }
        }

        #endregion

        public void Clear()
        {
            ClearMsgs = true;
        }

        #region Msg Class
        /// <summary>
        /// Value type holding one message. Every constructor sets all six fields and takes Timer
        /// from the game clock at the moment of construction.
        /// </summary>
        private struct MsgClass
        {
            public string Msg;
            public double Timer;
            public Color Col;
            public float TimerOffset;
            public Vector2 PosOffset;
            public bool HasShadow;

            public MsgClass(ref string text,
                ref GameTime time,
                ref Color incolor)
            {
                Msg = text;
                Timer = time.TotalGameTime.TotalMilliseconds;
                Col = incolor;
                TimerOffset = 0;
                PosOffset = Vector2.Zero;
                HasShadow = false;
            }

            public MsgClass(ref string text,
                ref GameTime time,
                ref Color incolor,
                ref float timeroffset,
                bool shadow)
            {
                Msg = text;
                Timer = time.TotalGameTime.TotalMilliseconds;
                Col = incolor;
                TimerOffset = timeroffset;
                PosOffset = Vector2.Zero;
                HasShadow = shadow;
            }

            public MsgClass(ref string text,
                ref GameTime time,
                ref Color incolor,
                ref float timeroffset,
                ref Vector2 inpos, 
                bool shadow)
            {
                Msg = text;
                Timer = time.TotalGameTime.TotalMilliseconds;
                Col = incolor;
                TimerOffset = timeroffset;
                PosOffset = inpos;
                HasShadow = shadow;
            }

            public MsgClass(
                ref string text,
                ref GameTime time,
                ref Color incolor,
                ref Vector2 inpos,
                bool shadow)
            {
                Msg = text;
                Timer = time.TotalGameTime.TotalMilliseconds;
                Col = incolor;
                TimerOffset = 0;
                PosOffset = inpos;
                HasShadow = shadow;
            }

            public MsgClass(ref string text,
                ref GameTime time,
                ref Color incolor,
                bool shadow)
            {
                Msg = text;
                Timer = time.TotalGameTime.TotalMilliseconds;
                Col = incolor;
                TimerOffset = 0;
                PosOffset = Vector2.Zero;
                HasShadow = shadow;
            }
        }
        #endregion
    }
}
