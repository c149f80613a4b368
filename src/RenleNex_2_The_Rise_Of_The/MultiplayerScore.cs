namespace RenleNex_2_The_Rise_Of_The
{
    public struct MultiplayerScore
    {
        /// <summary>The amount of games won</summary>
        public int W;
        /// <summary>The amount of games drawn</summary>
        public int D;
        /// <summary>The amount of games lost</summary>
        public int L;
        /// <summary>The total amount of games played (W+D+L)</summary>
        public int P;
        /// <summary>The Rating of the player</summary>
        public int Score;
        /// <summary>The percentage of games won 0-100%</summary>
        public int WinR;
        public string Name;
        public MultiplayerScore(string n,int w, int d, int l, int score)
        {
            W = w;
            L = l;
            D = d;
            P = w + l + d;
            Score = score;
            // Without this check, 0/0 in float would give NaN, and casting that to int gives no
            // useful rate.
            if (P == 0)
            {
                WinR = 0;
            }
            else
            {
                // The result is truncated, not rounded. For example, 2 wins out of 3 games gives
                // 66.
                WinR = (int)(((float)W / (float)P) * 100.0f);
            }
            Name = n;
        }
    }
}
