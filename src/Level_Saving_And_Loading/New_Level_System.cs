/*
 * Copies the running level out of Game1 into a serializable snapshot and rebuilds Game1's level
 * state from one. NewFileStruct's constructor gathers the start point, camera bounds, coins,
 * tokens, regions, platforms, gravity fields, teleporters, joints, layers, water and palette into
 * lists for DataContractSerializer. LevelData.Load runs LoadLevel on a background task, which
 * reads that struct, replaces Game1's object arrays, then reads a matching level-info file. Save
 * does no writing itself; it only sets a path and a request flag on Game1. All state is shared
 * through Game1 fields and statics, Gloable.parent and CreditTokenHandler.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Xml.Serialization;

using Microsoft.Xna;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using System.Runtime.Serialization;

using RenleNex_2_The_Rise_Of_The;

namespace Level_Saving_And_Loading
{
    [DataContract]
    public struct NewFileStruct
    {
        /// <summary>
        /// Stamped into FileVersion on save; LoadLevel compares it with 3.1 for the palette and 1.3
        /// for water, so older files skip those fields.
        /// </summary>
        public const float CurrentFileVersion = 3.2f;
        [DataMember]
        public Rectangle CameraRegion;
        [DataMember]
        public Vector2 StartLocation;
        [DataMember]
        public List<Vector2> Coins;
        [DataMember]
        public List<TokenData> Tokens;

        [DataMember]
        public List<RegionData> Regions;
        [DataMember]
        public List<PlatformData> Platforms;
        [DataMember]
        public List<GravityFieldData> GravityFields;
        [DataMember]
        public List<TeleporterData> Teleporters;
        [DataMember]
        public List<JointData> Joints;

        [DataMember]
        public RenleNex_2_The_Rise_Of_The.LayerMasterSave Layers;

        [DataMember]
        public float FileVersion;

        /// <summary>
        /// Palette index, applied on load only when FileVersion is 3.1 or higher.
        /// </summary>
        [DataMember]
        public int Pallet;

        /// <summary>
        /// Can be null in a file; LoadLevel checks for that before adding water.
        /// </summary>
        [DataMember]
        public List<WaterStruct> Water;

        /// <summary>
        /// Besides parent, reads the static CreditTokenHandler.Tokens and Game1.CurrentPallet, so
        /// it snapshots global state as well.
        /// </summary>
        public NewFileStruct(Game1 parent)
        {
            StartLocation = parent.Player1StartLoc;
            CameraRegion = new Rectangle(parent.camera.CamaraBoundryLeft, parent.camera.CamaraBoundryUp,
                                    parent.camera.CamaraBoundryRight, parent.camera.CamaraBoundryDown);
            FileVersion = NewFileStruct.CurrentFileVersion;

            Coins = new List<Vector2>();

            foreach (CoinClass coin in parent.CoinPos)
            {
                Coins.Add(coin.Pos);
            }

            Tokens = new List<TokenData>();
            for (int i = 0; i < CreditTokenHandler.Tokens.Count; i++)
            {
                Tokens.Add(new TokenData(CreditTokenHandler.Tokens[i].Pos, CreditTokenHandler.Tokens[i].Value));
            }

            Regions = new List<RegionData>();
            // Only the first RegionPointer slots are scanned, while the other arrays are scanned
            // over their full length.
            for (int i = 0; i < parent.RegionPointer; i++)
            {
                if (parent.GameRegions[i] != null)
                {
                    Regions.Add(new RegionData(parent.GameRegions[i]));
                }
            }



            Platforms = new List<PlatformData>();
            // Null slots are skipped, so the lists are compacted: objects in slots 0 and 3 are
            // saved as items 0 and 1 and load back into slots 0 and 1.
            for (int i = 0; i < parent.GameObjects.Length; i++)
            {
                if (parent.GameObjects[i] != null)
                {
                    Platforms.Add(new PlatformData(parent.GameObjects[i]));
                }
            }

            GravityFields = new List<GravityFieldData>();
            for (int i = 0; i < parent.GameGravityFields.Length; i++)
            {
                if (parent.GameGravityFields[i] != null)
                {
                    GravityFields.Add(new GravityFieldData(parent.GameGravityFields[i]));
                }
            }

            Teleporters = new List<TeleporterData>();
            for (int i = 0; i < parent.GameTeleporters.Length; i++)
            {
                if (parent.GameTeleporters[i] != null)
                {
                    Teleporters.Add(new TeleporterData(parent.GameTeleporters[i]));
                }
            }

            Joints = new List<JointData>();
            for (int i = 0; i < parent.GameJoints.Length; i++)
            {
                if (parent.GameJoints[i] != null)
                {
                    Joints.Add(new JointData(parent.GameJoints[i]));
                }
            }

            Layers = new LayerMasterSave();
            Layers.Save();

            Water = new List<WaterStruct>();
            for (int i = 0; i < parent.Water.Count; i++)
            {
                Water.Add(new WaterStruct(parent.Water[i].Area));
            }

            Pallet = Game1.CurrentPallet;
        }
    }

    /// <summary>
    /// Keeps the last loaded NewFileStruct and a load progress value; every change to the game goes
    /// through parent or Gloable.parent.
    /// </summary>
    public class LevelData
    {
        public string Default_File_Loc = "";

        public float PercentCompleate = 0.0f;

        /// <summary>
        /// Made with the default struct constructor, so every list is null until LoadLevel replaces
        /// it.
        /// </summary>
        public NewFileStruct Level = new NewFileStruct();

        public Game1 parent;

        private bool viewmode;
        private bool startGame;

        private string filen;
        /// <summary>
        /// One flag picks the serializer for both the level file and the info file, so both must be
        /// in the same format; false means DataContractSerializer.
        /// </summary>
        private bool UseXml = false;

        public LevelData(Game1 TheParent, string BlackLevelLoc)
        {
            parent = TheParent;
            Default_File_Loc = BlackLevelLoc;
        }

        /// <summary>
        /// Returns at once; the level is read on a background task and IsLoadingLevel stays true
        /// until the finish line and start checkpoint are set, or the load fails.
        /// </summary>
        public void Load(string file, bool StartGame)
        {
            // Kept in a field because LoadLevel reads it at the end to decide whether to switch on
            // GameMode.
            startGame = StartGame;
            parent._Thread_Physics_SavePath = file;
            Game1.CurrentLevel = file;
            // Set before the task starts, so callers see a load in progress as soon as Load
            // returns.
            Game1.IsLoadingLevel = true;
            TaskFactory f = new TaskFactory();

            f.StartNew(Obj =>
                {
                    LoadLevel(file);

                    // The finish is placed at the region's left edge and 241 above its bottom: a
                    // region at Y 100 with height 500 gives Y 359. If several regions have an end
                    // switch the last one found wins; if none has, FinishLocation keeps its
                    // earlier value.
                    foreach (RegionClass reg in Gloable.parent.GameRegions)
                    {
                        if (reg != null)
                        {
                            foreach (Trigger trigger in reg.Triggers)
                            {
                                if (trigger != null && trigger.Type == Trigger.EventTypes.segmentEndSwitch)
                                {
                                    Gloable.parent.FinishLocation = new Vector2(reg.Rect.X, reg.Rect.Y + reg.Rect.Height - 241);
                                }
                            }
                        }
                    }

                    // Runs only after LoadLevel returns, so it sees the new level's state.
                    CheckPoint.CreateStartPoint();
                    Game1.IsLoadingLevel = false;
                }, TaskCreationOptions.None).ContinueWith(t =>
                {
                    // A failed load shows the error box the physics thread's load shows, and ends
                    // the wait.
                    if (!Microsoft.Xna.Framework.GamerServices.Guide.IsVisible)
                        Microsoft.Xna.Framework.GamerServices.Guide.BeginShowMessageBox("Error Loading Level", "Error Loading Level ", new List<string> { "Ok" }, 0,
                                 Microsoft.Xna.Framework.GamerServices.MessageBoxIcon.Error, null, null);
                    Game1.IsLoadingLevel = false;
                }, TaskContinuationOptions.OnlyOnFaulted);


        }

        public void LoadLevel(string file)
        {
            parent._Thread_Physics_LoadMapRequest = false;
            // Progress goes 0, 10, 30, 40, 50, 90, and reaches 100 only in editor mode; in play
            // mode it stops at 90.
            PercentCompleate = 0.0f;
            parent._currentfilepath = file;
            filen = file;
            parent.CoinBoostTimeRemaining = 0.0f;
            parent.CoinBoostAmout = 1.0f;
            // The simulator is cleared and set to 15 iterations even for a null file; with null
            // nothing else changes.
            parent.physicsSimulator.Clear();

            parent.physicsSimulator.Iterations = 15;
            if (file != null)
            {
                // Old joints are dropped before the file is opened, so a failed open or read
                // leaves them gone while the other arrays stay as they were.
                for (int i = 0; i < parent.JointPointer; i++)
                    parent.GameJoints[i] = null;

                // Any exception from opening or reading escapes to the task, which ends up in
                // Load's OnlyOnFaulted continuation.
                using (Stream stream = TitleContainer.OpenStream(filen))
                {
                    if (UseXml)
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(NewFileStruct));
                        Level = (NewFileStruct)serializer.Deserialize(stream);
                    }
                    else
                    {
                        DataContractSerializer serializer = new DataContractSerializer(typeof(NewFileStruct));
                        Level = (NewFileStruct)serializer.ReadObject(stream);
                    }
                    

                    // Newer files load their saved palette only when it differs from the current
                    // one; files older than 3.1 always fall back to palette 0.
                    if (Level.FileVersion >= 3.1f)
                    {
                        if (Game1.CurrentPallet != Level.Pallet)
                        {
                            Game1.LoadPallet(Level.Pallet);
                        }
                    }
                    else
                    {
                        Game1.LoadPallet(0);
                    }

                    // Spins on this background task until the sprite sheet flag clears, so later
                    // steps run after the palette's sheets are ready.
                    while (Gloable.parent.Is_LoadingSpriteSheet)
                    {
                    }

                    #region PlayerStartLoction
                    parent.Player1StartLoc = Level.StartLocation;
                    // A start of exactly Vector2.Zero counts as no start location.
                    if (Level.StartLocation != Vector2.Zero)
                    {
                        parent.HaveStartLocPlayer1 = true;
                    }
                    else
                    {
                        parent.HaveStartLocPlayer1 = false;
                    }
                    #endregion

                    #region Camara Boundrys

                    parent.camera.CamaraBoundryLeft = Level.CameraRegion.X;
                    parent.camera.CamaraBoundryUp = Level.CameraRegion.Y;
                    parent.camera.CamaraBoundryRight = Level.CameraRegion.Width;
                    parent.camera.CamaraBoundryDown = Level.CameraRegion.Height;

                    #endregion

                    #region Tokens
                    CreditTokenHandler.Tokens.Clear();
                    // In multiplayer the list stays empty, but Sort still runs.
                    if (!Multiplayer.Active)
                    {
                        for (int i = 0; i < Level.Tokens.Count; i++)
                        {
                            CreditTokenHandler.Add(Level.Tokens[i].Pos, Level.Tokens[i].Value);
                        }
                    }

                    

                    CreditTokenHandler.Sort();
                    #endregion
                    PercentCompleate = 10.0f;

                    #region Regions
                    parent.RegionPointer = Level.Regions.Count;
                    // The new array keeps the old length, so capacity never grows; a file with
                    // more regions than that throws IndexOutOfRangeException and faults the load.
                    // The same holds for each array below.
                    parent.GameRegions = new RegionClass[parent.GameRegions.Length];

                    for (int i = 0; i < Level.Regions.Count; i++)
                    {
                        parent.GameRegions[i] = Level.Regions[i].Load();
                    }




                    #endregion
                    PercentCompleate = 30.0f;

                    #region Objects
                    parent.ObjectPointer = Level.Platforms.Count;
                    parent.GameObjects = new GameObjectsClass[parent.GameObjects.Length];

                    for (int i = 0; i < Level.Platforms.Count; i++)
                    {
                        parent.GameObjects[i] = Level.Platforms[i].Load();
                    }

                    #endregion
                    PercentCompleate = 40.0f;

                    #region GravityFields
                    parent.gravityfieldpointer = Level.GravityFields.Count;
                    parent.GameGravityFields = new GravityFieldClass[parent.GameGravityFields.Length];

                    for (int i = 0; i < Level.GravityFields.Count; i++)
                    {
                        parent.GameGravityFields[i] = Level.GravityFields[i].Load();
                    }

                    #endregion
                    PercentCompleate = 50.0f;

                    #region Teleports
                    parent.TeleporterPointer = Level.Teleporters.Count;
                    parent.GameTeleporters = new TeliporterClass[parent.GameTeleporters.Length];

                    for (int i = 0; i < Level.Teleporters.Count; i++)
                    {
                        parent.GameTeleporters[i] = Level.Teleporters[i].Load();
                    }

                    #endregion
                    PercentCompleate = 90.0f;

                    #region Joints
                    parent.JointPointer = Level.Joints.Count;
                    parent.GameJoints = new JointClass[parent.GameJoints.Length];

                    for (int i = 0; i < Level.Joints.Count; i++)
                    {
                        parent.GameJoints[i] = Level.Joints[i].Load();
                    }
                    #endregion

                    Level.Layers.Load();

                    // Water is cleared for every file; files below 1.3 or with a null list end up
                    // with none.
                    Gloable.parent.Water.Clear();
                    if (Level.FileVersion >= 1.3f)
                    {
                        if (Level.Water != null)
                        {
                            for (int i = 0; i < Level.Water.Count; i++)
                            {
                                parent.Water.Add(new WaterClass(Level.Water[i].Area));
                            }
                        }
                    }

                    Swamp.LoadContent(Gloable.parent.Content);
                    Swamp.GenerateStartUpParticals(Gloable.parent.camera);

                    // The editor rebuilds coins from the file and clears the button selection to
                    // -1; play mode leaves CoinPos alone and resets the player to the saved start.
                    if (parent.LevelEditorMode)
                    {
                        parent.CoinPos.Clear();
                        foreach (Vector2 coin in Level.Coins)
                        {
                            parent.CoinPos.Add(new CoinClass(coin));
                        }

                        PercentCompleate = 100.0f;
                        parent.ButtonHandler.buttonSelect = -1;
                    }
                    else
                    {
                        Gloable.parent.Player1.Reset(Level.StartLocation, false);
                    }

                    // GameMode is switched on only when the load asked to start and the editor is
                    // off.
                    if (startGame && !Gloable.parent.LevelEditorMode)
                    {
                        Gloable.parent.GameMode = true;
                    }
                }

                // The info file's path swaps the last three characters for "ifo", so
                // "levels\a.lvl" becomes "levels\a.ifo"; the level path needs a three-letter
                // extension. This runs after the level stream is closed.
                using (Stream stream = TitleContainer.OpenStream(file.Substring(0, file.Length - 3) + "ifo"))
                {
                    {
                        if (UseXml)
                        {
                            XmlSerializer serializer = new XmlSerializer(typeof(LevelInfo));
                            LevelHandler.CurrentLevel = (LevelInfo)serializer.Deserialize(stream);
                        }
                        else
                        {
                            DataContractSerializer serializer = new DataContractSerializer(typeof(LevelInfo));
                            LevelHandler.CurrentLevel = (LevelInfo)serializer.ReadObject(stream);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns at once with nothing written; it only records the path and raises the save
        /// request flag on Game1.
        /// </summary>
        public void Save(string file)
        {
            parent._Thread_Physics_SavePath = file;
            parent._Thread_Physics_SaveMapRequest = true;
        }

        public void SaveLevel(string file)
        {
        }
    }
}
