/*
 * Builds the game's fixed level list and groups it into campaign worlds, their stages and a
 * separate mini-game world. OutlineLevels fills the flat Levels list in a set order.
 * CaterlogWorlds then walks that list once, creating each world or stage when its first entry
 * appears and storing each level's list index in its stage. Last, it adds one Career menu entry
 * per world plus a Blog entry. All state is static and shared, so other code reaches levels
 * through Worlds, TheGames and indexes into Levels.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RenleNex_2_The_Rise_Of_The
{
    public class LevelStatsHandler
    {
        /// <summary>
        /// Flat list of every level in the order added. Stages hold positions in this list, so
        /// reordering or inserting entries changes which level each stage points to.
        /// </summary>
        public static List<LevelStats> Levels;
        /// <summary>
        /// Indexed by each level's World value. Levels whose World is 100 go to TheGames instead,
        /// so Worlds.Count and the World menu entries cover campaign worlds only.
        /// </summary>
        public static List<World> Worlds = new List<World>();

        public static LevelStats CurrentLevel;
        public static World TheGames;

        /// <summary>
        /// Replaces Levels on every call, but the grouping step runs only on the first call. Later
        /// calls therefore swap in a new list while Worlds, TheGames and the menu stay as they were
        /// built from the first one.
        /// </summary>
        public static void OutlineLevels()
        {
            Levels = new List<LevelStats>();

                // Entries must stay grouped and ascending by their second and third arguments,
                // which the grouping reads back as World and Stage. CaterlogWorlds appends a world
                // or stage when it first meets a higher number, assuming that number equals the
                // current count. The campaign is five levels for each pair from (0,0) to (2,3).
                Levels.Add(new LevelStats("Levels\\Stage1\\s01l01",0,0)); 
                Levels.Add(new LevelStats("Levels\\Stage1\\s01l02", 0, 0));
                Levels.Add(new LevelStats("Levels\\Stage1\\s01l03", 0, 0));
                Levels.Add(new LevelStats("Levels\\Stage1\\s01l04", 0, 0));
                Levels.Add(new LevelStats("Levels\\Stage1\\s01l05", 0, 0));
                Levels.Add(new LevelStats("Levels\\Stage2\\level1", 0, 1));
                Levels.Add(new LevelStats("Levels\\Stage2\\level2", 0, 1));
                Levels.Add(new LevelStats("Levels\\Stage2\\level3", 0, 1));
                Levels.Add(new LevelStats("Levels\\Stage2\\level4", 0, 1));
                Levels.Add(new LevelStats("Levels\\Stage2\\level5", 0, 1));
                Levels.Add(new LevelStats("Levels\\Stage3\\level1", 0, 2));
                Levels.Add(new LevelStats("Levels\\Stage3\\level2", 0, 2));
                Levels.Add(new LevelStats("Levels\\Stage3\\level3", 0, 2));
                Levels.Add(new LevelStats("Levels\\Stage3\\level4", 0, 2));
                Levels.Add(new LevelStats("Levels\\Stage3\\level5", 0, 2));

                Levels.Add(new LevelStats("Levels\\stage4\\level1", 0, 3));
                Levels.Add(new LevelStats("Levels\\stage4\\level2", 0, 3));
                Levels.Add(new LevelStats("Levels\\stage4\\level3", 0, 3));
                Levels.Add(new LevelStats("Levels\\stage4\\level4", 0, 3));
                Levels.Add(new LevelStats("Levels\\stage4\\level5", 0, 3));


                Levels.Add(new LevelStats("Levels\\stage5\\1st level", 1, 0));
                Levels.Add(new LevelStats("Levels\\stage5\\level2", 1, 0));
                Levels.Add(new LevelStats("Levels\\stage5\\level 3", 1, 0));
                Levels.Add(new LevelStats("Levels\\stage5\\level 4", 1, 0));
                Levels.Add(new LevelStats("Levels\\stage5\\level 5", 1, 0));
                Levels.Add(new LevelStats("Levels\\Stage6\\level1", 1, 1));
                Levels.Add(new LevelStats("Levels\\Stage6\\level2", 1, 1));
                Levels.Add(new LevelStats("Levels\\Stage6\\level3", 1, 1));
                Levels.Add(new LevelStats("Levels\\Stage6\\level4", 1, 1));
                Levels.Add(new LevelStats("Levels\\Stage6\\level5", 1, 1));
                Levels.Add(new LevelStats("Levels\\stage7\\level1", 1, 2));
                Levels.Add(new LevelStats("Levels\\stage7\\level2", 1, 2));
                Levels.Add(new LevelStats("Levels\\stage7\\level3", 1, 2));
                Levels.Add(new LevelStats("Levels\\stage7\\level4", 1, 2));
                Levels.Add(new LevelStats("Levels\\stage7\\level5", 1, 2));

                Levels.Add(new LevelStats("Levels\\stage8\\level1", 1, 3));
                Levels.Add(new LevelStats("Levels\\stage8\\level2", 1, 3));
                Levels.Add(new LevelStats("Levels\\stage8\\level3", 1, 3));
                Levels.Add(new LevelStats("Levels\\stage8\\level4", 1, 3));
                Levels.Add(new LevelStats("Levels\\stage8\\level5", 1, 3));

                Levels.Add(new LevelStats("Levels\\stage9\\level1", 2, 0));
                Levels.Add(new LevelStats("Levels\\stage9\\level2", 2, 0));
                Levels.Add(new LevelStats("Levels\\stage9\\level3", 2, 0));
                Levels.Add(new LevelStats("Levels\\stage9\\level4", 2, 0));
                Levels.Add(new LevelStats("Levels\\stage9\\level5", 2, 0));
                Levels.Add(new LevelStats("Levels\\stage10\\level1", 2, 1));
                Levels.Add(new LevelStats("Levels\\stage10\\level2", 2, 1));
                Levels.Add(new LevelStats("Levels\\stage10\\level3", 2, 1));
                Levels.Add(new LevelStats("Levels\\stage10\\level4", 2, 1));
                Levels.Add(new LevelStats("Levels\\stage10\\level5", 2, 1));
                Levels.Add(new LevelStats("Levels\\stage11\\level1", 2, 2));
                Levels.Add(new LevelStats("Levels\\stage11\\level2", 2, 2));
                Levels.Add(new LevelStats("Levels\\stage11\\level3", 2, 2));
                Levels.Add(new LevelStats("Levels\\stage11\\level4", 2, 2));
                Levels.Add(new LevelStats("Levels\\stage11\\level5", 2, 2));

                Levels.Add(new LevelStats("Levels\\stage12\\level1", 2, 3));
                Levels.Add(new LevelStats("Levels\\stage12\\level2", 2, 3));
                Levels.Add(new LevelStats("Levels\\stage12\\level3", 2, 3));
                Levels.Add(new LevelStats("Levels\\stage12\\level4", 2, 3));
                Levels.Add(new LevelStats("Levels\\stage12\\level5", 2, 3));


                // the mini games
                Levels.Add(new LevelStats("Levels\\Games\\rotator", 100, 0));
                Levels.Add(new LevelStats("Levels\\Games\\long jump", 100, 0));
                Levels.Add(new LevelStats("Levels\\Games\\hillclimb", 100, 0));
                Levels.Add(new LevelStats("Levels\\Games\\ballf", 100, 0));
                Levels.Add(new LevelStats("Levels\\Games\\ballc", 100, 0));

                // Called only after every entry is added, because the grouping reads the whole
                // list and is never repeated.
                CaterlogWorlds();
        }

        /// <summary>
        /// Set on the first grouping pass so worlds, stages and menu entries are created only once
        /// while the program runs.
        /// </summary>
        static bool HaveCaterlogWorlds = false;
        static void CaterlogWorlds()
        {
            if (HaveCaterlogWorlds) return;
            TheGames = new World();
            HaveCaterlogWorlds = true;
            // Example: entry 5 (Stage2 level1, world 0, stage 1) finds Worlds.Count 1 and
            // Stages.Count 1, so stage 1 is appended and receives index 5. Entries 6 to 9 then
            // find that stage present and join it.
            for (int i = 0; i < Levels.Count; i++)
            {
                if ((int)Levels[i].World == 100)
                {
                    // With three worlds, 100 is always at least Worlds.Count. A game appends a
                    // stage to TheGames only when it names the next one, so the games, which all
                    // use stage 0, all land in TheGames.Stages[0].
                    if ((int)Levels[i].World >= Worlds.Count)
                    {
                        if ((int)Levels[i].Stage >= TheGames.Stages.Count)
                            TheGames.Stages.Add(new Stage());
                        TheGames.Stages[(int)Levels[i].Stage].AddLevel(Levels[i].Mode, i);
                    }
                    else
                    {
                        if ((int)Levels[i].Stage >= Worlds[(int)Levels[i].World].Stages.Count)
                        {
                            TheGames.Stages.Add(new Stage());
                            TheGames.Stages[(int)Levels[i].Stage].AddLevel(Levels[i].Mode, i);
                        }
                        else
                        {
                            TheGames.Stages[(int)Levels[i].Stage].AddLevel(Levels[i].Mode, i);
                        }
                    }
                }
                else
                {
                    if ((int)Levels[i].World >= Worlds.Count)
                    {
                        // Appending assumes World equals Worlds.Count. The new world gets a single
                        // stage, so its first entry must be stage 0.
                        Worlds.Add(new World());
                        Worlds[(int)Levels[i].World].Stages.Add(new Stage());
                        Worlds[(int)Levels[i].World].Stages[(int)Levels[i].Stage].AddLevel(Levels[i].Mode, i);
                    }
                    else
                    {
                        if ((int)Levels[i].Stage >= Worlds[(int)Levels[i].World].Stages.Count)
                        {
                            Worlds[(int)Levels[i].World].Stages.Add(new Stage());
                            Worlds[(int)Levels[i].World].Stages[(int)Levels[i].Stage].AddLevel(Levels[i].Mode, i);
                        }
                        else
                        {
                            Worlds[(int)Levels[i].World].Stages[(int)Levels[i].Stage].AddLevel(Levels[i].Mode, i);
                        }
                    }
                }
            }
            // One entry per world in index order, labelled from 1, so the list above yields World
            // 1 to World 3.
            for (int i = 0; i < Worlds.Count; i++)
                Menu.Menus[Menu.MenuIdentifyer.Career].AddMenuItem("World " + (i + 1));

            // Added after the world entries, so it sits one row below the last world.
            Menu.Menus[Menu.MenuIdentifyer.Career].AddMenuItem("Blog");


            // Needs a stage at index 0 in TheGames, which the mini-game entries create. It is set
            // only here, on the single pass the flag allows.
            TheGames.Stages[0].NumberOfLevelsUnlocked = 4;

        }
    }
}
