/*
 * Saves and restores the player's progress through DataContractSerializer in isolated storage.
 * Datuma is the saved snapshot. Its constructor gathers player stats, per-level medals and tokens,
 * and per-stage unlock counts from the running game. Its Load writes these back and applies
 * upgrades for older SaveFileVersion values. ProfileData.Save copies the current file to a backup
 * before overwriting it. ProfileData.Load deserializes and applies the file and, if that throws,
 * shows a message box whose callback loads the backup.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using System.IO;
using System.Runtime.Serialization;

namespace RenleNex_2_The_Rise_Of_The
{
    public class ProfileOne
    {        
        public static PlayerIndex Controler = PlayerIndex.One;
        public static string gamertag = "player1";

        public static void Update(ref GameTime time)
        {
        }
    }

     /// <summary>
     /// Saved medals and tokens for the level at position id in LevelStatsHandler.Levels.
     /// </summary>
     [DataContract]
    public struct saveLevelInfo
    {
        [DataMember]
        public bool[] Medals;

        [DataMember]
        public int id;
        [DataMember]
        public bool[] Tokens;

        /// <summary>
        /// Copies into fixed arrays of 4 medals and 3 tokens, so the level's arrays must be no
        /// longer than that.
        /// </summary>
        public saveLevelInfo(LevelStats L, int tid)
        {
            Medals = new bool[4];
            for (int i = 0; i < L.Medals.Length; i++)
            {
                Medals[i] = L.Medals[i];
            }

            Tokens = new bool[3];
            for (int i = 0; i < L.TokensCollected.Length; i++)
            {
                Tokens[i] = L.TokensCollected[i];
            }
            id = tid;
        }

        /// <summary>
        /// Copies back as many medals as the level holds and exactly three tokens, so Tokens must
        /// have three entries.
        /// </summary>
        public void Load(ref LevelStats L)
        {
            for (int i = 0; i < L.Medals.Length; i++)
            {
                L.Medals[i] = Medals[i];
            }

            for (int i = 0; i < 3; i++)
            {
                L.TokensCollected[i] = Tokens[i];
            }
        }
    }


    /// <summary>
    /// Unlock count for stage id of world worldid; both numbers are indexes into
    /// LevelStatsHandler.Worlds and that world's Stages.
    /// </summary>
    [DataContract]
    public struct saveStageInfo
    {
        [DataMember]
        public int numOfLevelUnlocked;
        [DataMember]
        public int worldid;
        [DataMember]
        public int id;

        public saveStageInfo(Stage s, int wid, int sid)
        {
            numOfLevelUnlocked = s.NumberOfLevelsUnlocked;
            worldid = wid;
            id = sid;
        }
    }

    [DataContract]
    public struct Datuma
    {
        [DataMember]
        public PlayerStats Stats;
        [DataMember]
        public List<saveLevelInfo> leveldata;
        [DataMember]
        public List<saveStageInfo> stagedata;
        [DataMember]
        public int SaveFileVersion;

        /// <summary>
        /// Captures the game's current progress. Each level entry takes its index in Levels as its
        /// id, and each stage entry takes its world and stage indexes; Load uses these to find them
        /// again. New saves are stamped version 11.
        /// </summary>
        public Datuma(Game1 parent)
        {
            leveldata = new List<saveLevelInfo>();
            Stats = new PlayerStats(true);
            stagedata = new List<saveStageInfo>();
            SaveFileVersion = 11;

            //Load Player Stats
            Stats = parent.Player1.Stats.DeepCopy();

            //Level Info
            for (int i = 0; i < LevelStatsHandler.Levels.Count; i++)
            {
                leveldata.Add(new saveLevelInfo(LevelStatsHandler.Levels[i], i));
            }

            //Stages
            for (int i = 0; i < LevelStatsHandler.Worlds.Count; i++)
            {
                for (int j = 0; j < LevelStatsHandler.Worlds[i].Stages.Count; j++)
                {
                    stagedata.Add(new saveStageInfo(LevelStatsHandler.Worlds[i].Stages[j], i, j));
                }
            }            
        }
        
        /// <summary>
        /// Message for the version 1 upgrade grant; Load sets it when a grant is given.
        /// </summary>
        public static string Reward = "";

        /// <summary>
        /// Applies the loaded data to the running game. Player stats are deep-copied in, audio and
        /// notification settings take effect at once, and each level and stage is written back by
        /// its saved indexes. Upgrade steps then run against the player's live stats, chosen by
        /// SaveFileVersion. The next Save stamps version 11, so the upgrades follow the version the
        /// file had when it was loaded.
        /// </summary>
        public void Load()
        {
            //Load Player Stats
            Gloable.parent.Player1.Stats = Stats.DeepCopy();

            SoundSystem.MusicSystem.Volume = Gloable.parent.Player1.Stats.AudioVolume;
            SoundSystem.EffectsSystemClass.SetEffectVolume(Gloable.parent.Player1.Stats.EffectVolume);
            Menu.StartupNotifciationSetting = Gloable.parent.Player1.Stats.ShowNotifications;

            //Level Info
            ProfileData.linenumber = 1000;
            // linenumber holds 1000 during this loop and 1100 during the stage loop. Each level is
            // read out, filled in and stored back at the same id.
            for (int i = 0; i < leveldata.Count; i++)
            {
                LevelStats tempstats = LevelStatsHandler.Levels[leveldata[i].id];
                leveldata[i].Load(ref tempstats);
                LevelStatsHandler.Levels[leveldata[i].id] = tempstats;
            }

            //Stages
            ProfileData.linenumber = 1100;
            for (int i = 0; i < stagedata.Count; i++)
            {
                // Saved world and stage indexes must exist in the Worlds that are loaded now.
                LevelStatsHandler.Worlds[stagedata[i].worldid].Stages[stagedata[i].id].NumberOfLevelsUnlocked = stagedata[i].numOfLevelUnlocked;
            }

            //Update some stuff for new Versions
            if (SaveFileVersion == 1)
            {
                // Version 1 files get a one-off grant tiered by saved credits: over 300000, over
                // 75000, or anything less. The tiers test the saved Stats, while the additions go
                // to the live copy, which starts equal to it.
                if (Stats.Credits > 300000)
                {
                    Gloable.parent.Player1.Stats.Credits += 75000;
                    Gloable.parent.Player1.Stats.NumberOfShields += 50;
                    Gloable.parent.Player1.Stats.NOS += 1000;
                    Gloable.parent.Player1.Stats.DoubleExp += 125;
                    Reward = "Thank you for in app purchase.\nTo say thank you we have given you 75,000 Credits, 50 X Shield, 1000 X Nos and 125 X Exp Boosts";
                }
                else if (Stats.Credits > 75000)
                {
                    Gloable.parent.Player1.Stats.Credits += 50000;
                    Gloable.parent.Player1.Stats.NumberOfShields += 25;
                    Gloable.parent.Player1.Stats.NOS += 500;
                    Gloable.parent.Player1.Stats.DoubleExp += 75;
                    Reward = "Thank you for in app purchase.\nTo say thank you we have given you 50,000 Credits, 25 X Shield, 500 X Nos and 75 X Exp Boosts";
                }
                else
                {
                    Gloable.parent.Player1.Stats.Credits += 20000;
                    Gloable.parent.Player1.Stats.NumberOfShields += 5;
                    Gloable.parent.Player1.Stats.NOS += 150;
                    Gloable.parent.Player1.Stats.DoubleExp += 25;
                    Reward = "Thank you for your support with this game.\nYou have been rewarded 20,000 Credits, 5 X Shield, 150 X Nos and 25 X Exp Boosts";
                }

                //Fix Leveling
                Gloable.parent.Player1.Stats.RankingPointsRequired = 2000;
                // Rebuilds the rank threshold from 2000, multiplying by 1.4 once for each rank
                // from 26 down to one above the current rank. Example: rank 24 multiplies twice,
                // giving about 2800 and then about 3920 after truncation; rank 26 or above keeps
                // 2000.
                for (int i = 26; i > Stats.Rank; i--)
                {
                    Gloable.parent.Player1.Stats.RankingPointsRequired = (int)((float)Gloable.parent.Player1.Stats.RankingPointsRequired * 1.4f);
                }
            }

            // Files older than version 10, version 1 included, get ads disabled and world 2
            // unlocked.
            if (SaveFileVersion < 10)
            {
                Gloable.parent.Player1.Stats.DisableAds = true;
                Gloable.parent.Player1.Stats.UnlockedWorld2 = true;
            }

            // Version 10 files get 10000 credits; version 11 files need no change.
            if (SaveFileVersion == 10)
            {
                    Gloable.parent.Player1.Stats.Credits += 10000;
            }
        }
    }

    /// <summary>
    /// Holds the last loaded or saved snapshot in Level, and the game from which new snapshots are
    /// built.
    /// </summary>
    public class ProfileData
    {
        public Datuma Level;
        public Game1 parent;

        public ProfileData(Game1 TheParent)
        {
            parent = TheParent;
        }

        /// <summary>
        /// Backup base name from the last Load, read later by LoadBackUp.
        /// </summary>
        private static string filename;
        /// <summary>
        /// Loads and applies the named save file. The backup name drops the last three characters
        /// and adds "bak", so "profile.dat" pairs with "profile.bak"; the name therefore needs a
        /// three-character extension. A missing file leaves Level empty and changes nothing. An
        /// exception during reading or applying shows an error box, unless the Guide is already up,
        /// and LoadBackUp runs once the player dismisses that box.
        /// </summary>
        public void Load(string file)
        {
            isbussy = true;
            linenumber = 0;
            filename = file.Substring(0, file.Length - 3);

            if (file != null)
            {
                Stream myStream = null;
                try
                {
                    Level = new Datuma();
                    System.IO.IsolatedStorage.IsolatedStorageFile isoStore = System.IO.IsolatedStorage.IsolatedStorageFile.GetUserStoreForApplication();
                    if (isoStore.FileExists(file))
                    {
                        myStream = isoStore.OpenFile(file, System.IO.FileMode.Open);
                        DataContractSerializer serializer = new DataContractSerializer(typeof(Datuma));
                        // Level.Load applies data before the stream closes, so a failure part way
                        // through leaves the earlier sections applied.
                        Level = (Datuma)serializer.ReadObject(myStream);
                        Level.Load();
                        myStream.Close();
                    }
                }
                catch (Exception)
                {
                    if (myStream != null)
                        myStream.Close();
                    if (!Guide.IsVisible)
                    {
                        Guide.BeginShowMessageBox("Save file corrupted.", "Error loading save data.\nPress 'Ok' to try and load backup file.",
                            new List<string> { "Ok" }, 0, MessageBoxIcon.Error, new AsyncCallback(LoadBackUp), null);
                    }
                }
            }

            // isbussy clears here even while LoadBackUp is still waiting on the message box.
            isbussy = false;
        }

        /// <summary>
        /// Message box callback that loads and applies the backup named from the last Load, using
        /// the same steps as Load, and reports through further message boxes when the Guide is
        /// free. It does not set isbussy.
        /// </summary>
        public void LoadBackUp(IAsyncResult r )
        {
            linenumber = 0;
            string file = filename + "bak";

            if (file != null)
            {
                Stream myStream = null;
                try
                {
                    Level = new Datuma();
                    System.IO.IsolatedStorage.IsolatedStorageFile isoStore = System.IO.IsolatedStorage.IsolatedStorageFile.GetUserStoreForApplication();
                    if (isoStore.FileExists(file))
                    {
                        myStream = isoStore.OpenFile(file, System.IO.FileMode.Open);
                        DataContractSerializer serializer = new DataContractSerializer(typeof(Datuma));
                        Level = (Datuma)serializer.ReadObject(myStream);
                        Level.Load();
                        
                        myStream.Close();
                    }
                    else
                    {
                        if (!Guide.IsVisible)
                        {
                            Guide.BeginShowMessageBox("File not found!", "Could not locate a backup file :(",
                                new List<string> { "Ok" }, 0, MessageBoxIcon.Error, null, null);
                            return;
                        }
                    }
                }
                catch (Exception)
                {
                    if (myStream != null)
                        myStream.Close();
                    if (!Guide.IsVisible)
                    {
                        Guide.BeginShowMessageBox("Save file corrupted.", "Could not load backup file :(",
                            new List<string> { "Ok" }, 0, MessageBoxIcon.Error, null, null);
                    }
                }
                finally
                {
                    if (!Guide.IsVisible)
                    {
                        Guide.BeginShowMessageBox("Restored.", "Backup file loaded successfully.\nProfile Resorted :)",
                            new List<string> { "Ok" }, 0, MessageBoxIcon.Error, null, null);
                    }
                }
                

            }
        }

        /// <summary>
        /// Writes the current game progress to the file and returns whether serialization
        /// succeeded. An existing file is first copied to its .bak name, replacing any older
        /// backup, so the backup holds the previous save.
        /// </summary>
        public bool Save(string file)
        {
            isbussy = true;
            System.IO.IsolatedStorage.IsolatedStorageFile isoStore = System.IO.IsolatedStorage.IsolatedStorageFile.GetUserStoreForApplication();            

            // Creat backup
            if (isoStore.FileExists(file))
            {
                if (isoStore.FileExists(file.Substring(0, file.Length - 3) + "bak"))
                {
                    // The old backup is deleted first because IsolatedStorageFile.CopyFile without
                    // the overwrite flag throws when the target exists.
                    isoStore.DeleteFile(file.Substring(0, file.Length - 3) + "bak");
                }
                isoStore.CopyFile(file, file.Substring(0, file.Length - 3) + "bak");
            }

            // CreateFile replaces the old contents before the new data is built. If serialization
            // then fails, the file may be left partial or empty and false is returned, while the
            // backup still holds the previous save.
            Stream myStream = isoStore.CreateFile(file);

            try
            {
                Level = new Datuma(parent);

                // A day value of -1 is kept as it is; any other value is stamped with today's day
                // of the year.
                if (Level.Stats.DayLastShowedSpecial != -1)
                {
                    Level.Stats.DayLastShowedSpecial = DateTime.Now.DayOfYear;
                }
                
                DataContractSerializer serlizer = new DataContractSerializer(typeof(Datuma));
                serlizer.WriteObject(myStream, Level);
            }
            catch
            {
                return false;
            }
            finally
            {
                // Runs on both success and failure, so the stream is closed and isbussy cleared
                // before returning.
                myStream.Close();
                isbussy = false;
            }
            return true;
        }

        /// <summary>
        /// Progress marker written by Load and by Datuma.Load.
        /// </summary>
        public static int linenumber = 0;
        /// <summary>
        /// True while Save runs or Load reads the primary file.
        /// </summary>
        public static bool isbussy = false;
    }
}
