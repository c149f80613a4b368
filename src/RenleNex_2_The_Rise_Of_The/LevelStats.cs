/*
 * Builds one level's record from its info file. It opens the content-root path plus the info
 * extension and reads a LevelInfo with DataContractSerializer. It copies the four medal times and
 * starts every token and medal as not yet earned. World and stage come from the caller, not from
 * the file.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using System.IO;
using RenleNex_2_The_Rise_Of_The;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;


namespace RenleNex_2_The_Rise_Of_The
{
    public class LevelStats
    {
        public static string MapExtention = ".map";
        public static string InfoExtention = ".ifo";

        public bool[] TokensCollected;
        public float[] MedalsTimes;
        public bool[] Medals;

        public RaceType Mode;

        public Byte World;
        public Byte Stage;

        public String name;

        public String path;

        public LevelStats(string filepath, byte world, byte stage)
        {

            LevelInfo Level = new LevelInfo();

            TokensCollected = new bool[]{false,false,false};

            // The path is kept without an extension, so either extension can be appended to it.
            path = Gloable.parent.Content.RootDirectory + @"\" + filepath;


            using (Stream stream = TitleContainer.OpenStream(path + InfoExtention))
            {

                DataContractSerializer ds = new DataContractSerializer(typeof(LevelInfo));
                Level = (LevelInfo)ds.ReadObject(stream);
            }


            // Index 0 is bronze through index 3 platinum, matching Medals entry for entry.
            MedalsTimes = new float[]{Level.Bronze, Level.Silver, Level.Gold, Level.Platinum};
			Medals = new bool[]{false,false,false,false};
			
			Mode = Level.Mode;
			World = world;
			Stage = stage;

        }


    }
}
