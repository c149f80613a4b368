/*
 * Groups a world's stages; callers fill Stages directly.
 */
using System.Collections.Generic;

namespace RenleNex_2_The_Rise_Of_The
{
    public class World
    {
        public List<Stage> Stages = new List<Stage>();
    }
}
