namespace RenleNex_2_The_Rise_Of_The
{
    /// <summary>
    /// The values that will be used for a multiplyer session
    /// </summary>
    public struct Network_Session
    {
        public string pkey;
        public string name;
        public int score;
        public int best;
        public int lvlid;
        public int world;
        public int stage;
        public int ascore;
        public int level;
        public int rank;
        public int matchid;
        public bool Searching;
        public int AttemptsRemaing;
        public Result_Type Result;
        /// <summary>
        /// Creates a new session
        /// </summary>
        /// <param name="search">Is the session ready to connect and serach for match</param>
        public Network_Session(bool search)
        {
            ascore = 0;
            pkey = "";
            name = "";
            score = 0;
            lvlid = 0;
            world = 0;
            level = 0;
            stage = 0;
            best = 0;
            rank = 0;
            matchid = 0;
            Searching = search;
            AttemptsRemaing = 2;
            Result = Result_Type.Ready;
        }

        /// <summary>
        /// Creats a new Network_Session with the cuurnt sessions values
        /// </summary>
        /// <returns>The new Network_Session</returns>
        public Network_Session DeepCopy()
        {
            // The strings are shared references, which is harmless because .NET strings are immutable.
            return new Network_Session() { pkey = this.pkey, name = this.name, score = this.score, lvlid = this.lvlid, world = this.world, stage = this.stage, ascore = this.ascore, level = this.level, rank = this.rank, matchid = this.matchid, Searching = this.Searching, Result = this.Result, best = this.best, AttemptsRemaing = this.AttemptsRemaing };
        }
    }
}
