#region using Statements
using System.Collections.Generic;
using System.Linq;


using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Net;


using MonoGame.Framework;
#endregion

namespace RenleNex_2_The_Rise_Of_The
{
    /// <summary>
    /// The game checkpoint handler this is for the restart level button and when we crash
    /// </summary>
    public class CheckPoint
    {
        /// <summary>
        /// this is the collected status of all the credits at the checkpoint
        /// </summary>
        public static bool[] CheckPointCredits;
        /// <summary>
        /// this is the collection status of all the credits since the begining of the race
        /// </summary>
        public static bool[] StartCredits;
        /// <summary>
        /// this is the amount of credits at the current check point
        /// </summary>
        public static int CheckPointCurrentCredits;
        /// <summary>
        /// this is the amount of credits at the start of the race
        /// </summary>
        public static int StartCurrentCredits;

        /// <summary>
        /// are the check point credits and the level state only
        /// </summary>
        public static List<Level_Saving_And_Loading.PlatformData> PlatformsCheckPoint = new List<Level_Saving_And_Loading.PlatformData>();//the check point event records
        /// <summary>
        /// these are the checkpoint id's so to know what to load back to what platform in the game
        /// </summary>
        public static List<int> PlatformsCheckPointId = new List<int>();//these are the ids


        /// <summary>
        /// These are the start events
        /// </summary>
        public static List<Level_Saving_And_Loading.PlatformData> PlatformsStart = new List<Level_Saving_And_Loading.PlatformData>();//the start event records
        /// <summary>
        /// These are the start id's so we know what platform to update in the game
        /// </summary>
        public static List<int> PlatformsStartId = new List<int>();//these are the ids


        /// <summary>
        /// gravity field checkpoint
        /// </summary>
        public static List<Level_Saving_And_Loading.GravityFieldData> GravityFieldsCheckPoint = new List<Level_Saving_And_Loading.GravityFieldData>();
        /// <summary>
        /// these are the gravity fields checkpoint fields
        /// </summary>
        public static List<int> GravityFieldsCheckPointId = new List<int>();
        /// <summary>
        /// the gravity fields at the start of the race
        /// </summary>
        public static List<Level_Saving_And_Loading.GravityFieldData> GravityFieldsStart = new List<Level_Saving_And_Loading.GravityFieldData>();
        /// <summary>
        /// these are the gravity fields start id's
        /// </summary>
        public static List<int> GravityFieldsStartId = new List<int>();

        /// <summary>
        /// the camera start boundrys
        /// </summary>
        static Rectangle CameraBoundrysStart;
        /// <summary>
        /// the camera checkpoint boundrys
        /// </summary>
        static Rectangle CameraBoundrysCheckpoint;
        /// <summary>
        /// the start location of the player
        /// </summary>
        private static Vector2 StartLoc;
        /// <summary>
        /// the checkpoint loaction of the player
        /// </summary>
        private static Vector2 CheckPointLoc;
        /// <summary>
        /// have we got a check point yet
        /// </summary>
        public static bool HaveCheckpoint = true;//do we have a checkpoint

        /// <summary>
        /// create the checkpoint event data and save it
        /// </summary>
        /// <param name="pos"></param>
        public static void CreateCheckPoint(Vector2 pos)
        {
            
            SoundSystem.EffectsSystemClass.CheckPointEffect.Play();//plauy the checkpoint sound effect
            // The respawn point is raised by 150 so the player does not spawn inside the floor.
            pos.Y -= 150;//move the existelce of the player up 150 so they dont appear on the floor
            CheckPointLoc = pos;//save the pos
            CheckPointCurrentCredits = Gloable.parent.Player1.CreditsThisRun;//get the credits from this run
            // The array length comes from the current token count. LoadCheckPoint indexes it by
            // the token count at load time, so the token list must not grow in between.
            CheckPointCredits = new bool[CreditTokenHandler.Tokens.Count];
            for (int a = 0; a < CreditTokenHandler.Tokens.Count; a++)//save the credits toke status
            {
                CheckPointCredits[a] = CreditTokenHandler.Tokens[a].Collected;
            }
            PlatformsCheckPoint.Clear();//clear the fields
            PlatformsCheckPointId.Clear();
            GravityFieldsCheckPoint.Clear();
            GravityFieldsCheckPointId.Clear();

            //save the platform data
            for (int a = 0; a < Gloable.parent.ObjectPointer; a++)
            {
                if (Gloable.parent.GameObjects[a] != null)
                {
                    // Only bodies that can change, meaning dynamic ones or ones with morphing
                    // states, are saved; static ones never need restoring.
                    if (!Gloable.parent.GameObjects[a].body.IsStatic||Gloable.parent.GameObjects[a].EditorMorphigStates.Count>0)
                    {
                        PlatformsCheckPoint.Add(new Level_Saving_And_Loading.PlatformData(Gloable.parent.GameObjects[a]));
                        // Stored in parallel with PlatformsCheckPoint, so index i in both lists
                        // refers to the same object. Both lists have to be added to and cleared
                        // together.
                        PlatformsCheckPointId.Add(a);
                    }
                }
            }
            //save the gravity field data
            for (int a = 0; a < Gloable.parent.gravityfieldpointer; a++)
            {
                if (Gloable.parent.GameGravityFields[a] != null)
                {
                    GravityFieldsCheckPoint.Add(new Level_Saving_And_Loading.GravityFieldData(Gloable.parent.GameGravityFields[a]));
                    GravityFieldsCheckPointId.Add(a);
                }
            }
            HaveCheckpoint = true;//we have a checkpoint now
            // Right and Down are stored in Width and Height as raw edge values rather than sizes.
            // The load code reads them back the same way.
            CameraBoundrysCheckpoint=new Rectangle(Gloable.parent.camera.CamaraBoundryLeft,Gloable.parent.camera.CamaraBoundryUp,
                Gloable.parent.camera.CamaraBoundryRight,Gloable.parent.camera.CamaraBoundryDown);//save the cmaera state

        }
        /// <summary>
        /// If we have a check point then we can load the chekpoint state from the event levels
        /// </summary>
        public static void LoadCheckPoint()
        {
            //do we have a checkpoint if not then just reload the start point
            if (!HaveCheckpoint)
            {
                LoadStartPoint();
                return;
            }

            for (int a = 0; a < 4; a++)//reset the scoring system
            {
                Gloable.parent.Player1.Scores[a].Reset();
            }
            // Set while the world is rewritten, so the physics thread keeps its hands off. It has
            // to be cleared again at the end.
            Gloable.parent._Thread_Phyiscs_Prossesing = true;//so the thread knows not to do stuff


            //reset the credits
            Gloable.parent.Player1.CreditsThisRun = CheckPointCurrentCredits;
            for (int a = 0; a < CreditTokenHandler.Tokens.Count; a++)
            {
                CreditTokenHandler.Tokens[a].Restor(CheckPointCredits[a]);
            }

            //reset thae player restart matrixs to the player offset position
            Gloable.parent.Player1.Reset(CheckPointLoc,true);

            //loop thorugh the platforms and reload their check point states
            for (int a = 0; a < PlatformsCheckPointId.Count; a++)
            {
                // LoadPartial writes over the object in place by reference, at the slot it was
                // saved from.
                PlatformsCheckPoint[a].LoadPartial(ref Gloable.parent.GameObjects[PlatformsCheckPointId[a]]);

            }
            //loop through the gravity fields and reload there checkpoint states
            for (int a = 0; a < GravityFieldsCheckPointId.Count; a++)
            {
                // Gravity fields are replaced with new objects instead of being updated in place.
                Gloable.parent.GameGravityFields[GravityFieldsCheckPointId[a]] = GravityFieldsCheckPoint[a].Load();

            }
            //restart the regions
            for (int a = 0; a < Gloable.parent.RegionPointer; a++)
            {
                if (Gloable.parent.GameRegions[a] != null)
                {
                    Gloable.parent.GameRegions[a].Reset();
                }
            }

            //load the camera boundry state
            Gloable.parent.camera.CamaraBoundryLeft = CameraBoundrysCheckpoint.X;
            Gloable.parent.camera.CamaraBoundryUp = CameraBoundrysCheckpoint.Y;
            Gloable.parent.camera.CamaraBoundryRight = CameraBoundrysCheckpoint.Width;
            Gloable.parent.camera.CamaraBoundryDown = CameraBoundrysCheckpoint.Height;
            Gloable.parent._Thread_Phyiscs_Prossesing = false;//they dont need to remian frzoen any more.

        }
        /// <summary>
        /// create the start point state
        /// </summary>
        public static void CreateStartPoint()
        {
            Gloable.parent.gamevar = 0;
            if (Gloable.parent.Mode == RaceType.Rotator)
            {
                Gloable.parent.GameObjects[0].RotatingSpeed=0;
            }

            if (!Gloable.parent.Player1.Stats.ShownOutOfNos&&Gloable.parent.Player1.Stats.NOS <= 0)
            {
                Gloable.parent.Player1.Stats.ShownOutOfNos = true;
            }

            
            Game1.Zoom = 1;
            // Every race starts with 30 on the clock.
            LevelHandler.TimeRemaing = 30;

            //set the camera state
            CameraBoundrysStart = new Rectangle(Gloable.parent.camera.CamaraBoundryLeft, Gloable.parent.camera.CamaraBoundryUp,
                Gloable.parent.camera.CamaraBoundryRight, Gloable.parent.camera.CamaraBoundryDown);
            StartCurrentCredits = Gloable.parent.Player1.CreditsThisRun;//save the run credits onceagain

            // The credit state is snapshotted before StartLevel runs, so any tokens that
            // StartLevel changes are not part of the start state.
            StartCredits = new bool[CreditTokenHandler.Tokens.Count];
            for (int a = 0; a < CreditTokenHandler.Tokens.Count; a++)//save the credits state
            {
                StartCredits[a] = CreditTokenHandler.Tokens[a].Collected;
            }

            for (int a = 0; a < 4; a++)//reset the score
            {
                Gloable.parent.Player1.Scores[a].Reset();
            }

            LevelHandler.StartLevel();


            StartLoc = Gloable.parent.Player1StartLoc;//saved the player start state

            PlatformsStart.Clear();//clear the fields
            PlatformsStartId.Clear();
            GravityFieldsStart.Clear();
            GravityFieldsStartId.Clear();

            //make a list of platforms and there id and only save the platform state
            for (int a = 0; a < Gloable.parent.ObjectPointer; a++)
            {
                if (Gloable.parent.GameObjects[a] != null)
                {
                    if (!Gloable.parent.GameObjects[a].body.IsStatic || Gloable.parent.GameObjects[a].EditorMorphigStates.Count > 0)
                    {
                        PlatformsStart.Add(new Level_Saving_And_Loading.PlatformData(Gloable.parent.GameObjects[a]));
                        PlatformsStartId.Add(a);
                    }
                }
            }
            for (int a = 0; a < Gloable.parent.gravityfieldpointer; a++)
            {
                if (Gloable.parent.GameGravityFields[a] != null)
                {
                    GravityFieldsStart.Add(new Level_Saving_And_Loading.GravityFieldData(Gloable.parent.GameGravityFields[a]));
                    GravityFieldsStartId.Add(a);
                }
            }
            if (Multiplayer.Active)//if were mpulptalering then we should start the ghost handler this ensures that we got a full ghost instaed of constuction a ghost each lap
            {
                // The ghost id packs world, stage and level as world*20 + stage*5 + level. For
                // world 1, stage 2, level 3 that is 20 + 10 + 3 = 33. It only stays unique while
                // stage < 4 and level < 5.
                GhostHandler.Start(Multiplayer.Session.world * 20 + Multiplayer.Session.stage * 5 + Multiplayer.Session.level,(byte)Gloable.parent.Player1.Stats.selected_Vehicle);
            }
            else
            {
                GhostHandler.Start(Menu.Current_World * 20 + Menu.Current_Stage * 5 + Menu.Current_Level, (byte)Gloable.parent.Player1.Stats.selected_Vehicle);
            }

            WaterClass.CatchDynamicBodys();
            for (int a = 0; a < Gloable.parent.Water.Count; a++)
            {
                Gloable.parent.Water[a].CalculateWaterProperties();
            }
            // Set to false so that a crash before the first checkpoint reloads the start point
            // instead.
            HaveCheckpoint = false;//we dont need to save another checkpoint because this is the startpoint
        }
        /// <summary>
        /// load the start point game state
        /// </summary>
        public static void LoadStartPoint()
        {

            if (Game1.CurrentPallet == 2)
            {
                Swamp.LoadContent(Gloable.parent.Content);
                Swamp.GenerateStartUpParticals(Gloable.parent.camera);
            }
            // Set while the world is rewritten, so the physics thread keeps its hands off, as
            // LoadCheckPoint does. It is cleared again at the end.
            Gloable.parent._Thread_Phyiscs_Prossesing = true;
            Gloable.parent.gamevar = 0;
            LevelHandler.TimeRemaing = 30;//reset the time
            
            Game1.Zoom = 1;
            // Any earlier checkpoint is dropped, so a later crash returns to the start until a new
            // checkpoint is reached.
            HaveCheckpoint = false;

            //reset the credit state
            Gloable.parent.Player1.CreditsThisRun = StartCurrentCredits;
            for (int a = 0; a < CreditTokenHandler.Tokens.Count; a++)
            {
                CreditTokenHandler.Tokens[a].Restor(StartCredits[a]);
            }
            //rest the scores
            for (int a = 0; a < 4; a++)
            {
                Gloable.parent.Player1.Scores[a].Reset();
            }
            LevelHandler.StartLevel();


            //loop through all the platform data and reset there state
            for (int a = 0; a < PlatformsStartId.Count; a++)
            {
                PlatformsStart[a].LoadPartial(ref Gloable.parent.GameObjects[PlatformsStartId[a]]);
            }
            // The rotator's speed is reset after the platforms load, because LoadPartial may bring
            // back a non-zero speed.
            if (Gloable.parent.Mode == RaceType.Rotator)
            {
                Gloable.parent.GameObjects[0].RotatingSpeed = 0;
            }
            for (int a = 0; a < GravityFieldsStartId.Count; a++)
            {
                Gloable.parent.GameGravityFields[GravityFieldsStartId[a]] = GravityFieldsStart[a].Load();

            }
            //reset the  regions
            for (int a = 0; a < Gloable.parent.RegionPointer; a++)
            {
                // Like LoadCheckPoint, this skips null regions.
                if (Gloable.parent.GameRegions[a] != null)
                {
                    Gloable.parent.GameRegions[a].Reset();
                }
            }

            //reset the player
            Gloable.parent.Player1.Reset(StartLoc,false);//reset the player

            if (Gloable.parent.GameMode)//reset the ghost
            {
                if (Multiplayer.Active)//if were mpulptalering then we should start the ghost handler this ensures that we got a full ghost instaed of constuction a ghost each lap
                {
                    GhostHandler.Start(Multiplayer.Session.world * 20 + Multiplayer.Session.stage * 5 + Multiplayer.Session.level,(byte)Gloable.parent.Player1.Stats.selected_Vehicle);
                }
                else
                {
                    GhostHandler.Start(Menu.Current_World * 20 + Menu.Current_Stage * 5 + Menu.Current_Level, (byte)Gloable.parent.Player1.Stats.selected_Vehicle);
                }
            }
            
            // The boundaries are restored last; the next camera Update clamps to them.
            Gloable.parent.camera.CamaraBoundryLeft = CameraBoundrysStart.X;//reset the camera
            Gloable.parent.camera.CamaraBoundryUp = CameraBoundrysStart.Y;
            Gloable.parent.camera.CamaraBoundryRight = CameraBoundrysStart.Width;
            Gloable.parent.camera.CamaraBoundryDown = CameraBoundrysStart.Height;
            Gloable.parent._Thread_Phyiscs_Prossesing = false;
        }
    }
}
