/*
 * Records the player's position and rotation about every quarter-second of a race as a GhostRun.
 * It keeps the fastest run per level in a static dictionary saved to isolated storage, and replays
 * that run as a translucent ghost car. Start picks the ghost and opens a new recording, Update
 * advances the shared clock CurrentTime and takes samples, and Draw places the ghost between
 * samples at CurrentTime. End closes the recording and keeps it if it beats the stored run. Start
 * must run before Update, Draw or End, since they use the recording, playback and texture it sets
 * up; Load fills the dictionary from disk.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Runtime.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;

namespace RenleNex_2_The_Rise_Of_The
{
    /// <summary>
    /// One recorded sample: the handler's race time in seconds, plus the player frame body's
    /// position and rotation at that moment.
    /// </summary>
    [DataContract]
    public class GhostSegment
    {
        [DataMember]
        public float time;
        [DataMember]
        public Vector2 pos;
        [DataMember]
        public float Rot;

        public GhostSegment(float intime, Vector2 inpos, float inrot)
        {
            time = intime;
            pos = inpos;
            Rot = inrot;
        }
    }

    /// <summary>
    /// A whole recorded run whose Segments are appended in time order. Time follows the newest
    /// sample, so it equals the finish time once End has recorded the final pose. id is filled in
    /// only just before saving, to carry the dictionary key through serialization.
    /// </summary>
    [DataContract]
    public class GhostRun
    {
        [DataMember]
        public List<GhostSegment> Segments;
        [DataMember]
        public float Time;
        [DataMember]
        public byte VehcileId;
        [DataMember]
        public string lvlName;
        [DataMember]
        public int id;

        public GhostRun(string name, byte vid)
        {
            Time = 0;
            VehcileId = vid;
            Segments = new List<GhostSegment>();
            lvlName = name;
        }

        /// <summary>
        /// Appending overwrites Time with this sample's time, so Time always matches the last
        /// recorded segment.
        /// </summary>
        public void RecordSegment(float _time, Vector2 _pos, float rotation)
        {
            Time = _time;
            Segments.Add(new GhostSegment(_time, _pos, rotation));
        }

        /// <summary>
        /// Builds fresh GhostSegment objects, so the copy's times can be rescaled without touching
        /// the stored best run. Because each segment goes through RecordSegment, the copy's Time
        /// ends up as its last segment's time, and id is not carried over.
        /// </summary>
        public GhostRun DeepCopy()
        {
            GhostRun outRun = new GhostRun(lvlName, VehcileId);
            outRun.Time = this.Time;
            foreach (GhostSegment gs in Segments)
            {
                outRun.RecordSegment(gs.time, gs.pos, gs.Rot);
            }
            return outRun;
        }
    }

    public class GhostHandler
    {
        /// <summary>
        /// Best run for each level, keyed by level id.
        /// </summary>
        static Dictionary<int, GhostRun> PBGhost = new Dictionary<int, GhostRun>();
        /// <summary>
        /// Seconds between recorded samples.
        /// </summary>
        static float recordingIntervile = 0.25f;
        static float timeSinceRecoredIntervile = 0f;
        /// <summary>
        /// Race clock in seconds, reset by Start and advanced by Update. Recording and playback
        /// both read it.
        /// </summary>
        static float CurrentTime;
        static GhostRun CurrentRecording;
        static bool PlayGhost=false;
        static GhostRun PlayBack;
        /// <summary>
        /// Set by Start and cleared by End; Update and Draw do nothing while it is false.
        /// </summary>
        static bool Active=false;
        static string filepath = "ghoast.dat";
        /// <summary>
        /// Key under which End stores the finished run.
        /// </summary>
        static int CurrentLvlId;


        /// <summary>
        /// Rewrites the whole file from every dictionary entry. Each run is copied and stamped with
        /// its key as id, so Load can rebuild the same keys.
        /// </summary>
        static public void Save()
        {
            IsolatedStorageFile isoStore = IsolatedStorageFile.GetUserStoreForApplication();
            Stream isoStream = isoStore.CreateFile(filepath);
            DataContractSerializer serializer = new DataContractSerializer(typeof(List<GhostRun>));
            List<GhostRun> SaveData = new List<GhostRun>();
            foreach (KeyValuePair<int, GhostRun> KVP in PBGhost)
            {
                SaveData.Add(KVP.Value.DeepCopy());
                SaveData[SaveData.Count - 1].id = KVP.Key;
            }
            serializer.WriteObject(isoStream, SaveData);
            isoStream.Close();
        }

        /// <summary>
        /// Replaces the dictionary with the file's contents when the file exists, and leaves it as
        /// it is otherwise. Dictionary.Add throws if two stored runs share an id.
        /// </summary>
        static public void Load()
        {
            IsolatedStorageFile isoStore = IsolatedStorageFile.GetUserStoreForApplication();
            if (isoStore.FileExists(filepath))
            {
                Stream isoStream = isoStore.OpenFile(filepath, FileMode.Open);
                DataContractSerializer serializer = new DataContractSerializer(typeof(List<GhostRun>));
                List<GhostRun> LoadedData = (List<GhostRun>)serializer.ReadObject(isoStream);
                PBGhost.Clear();
                foreach (GhostRun gs in LoadedData)
                {
                    PBGhost.Add(gs.id,gs.DeepCopy());
                }
                isoStream.Close();
            }
        }

        /// <summary>
        /// Clear drops the previous ghost before a new one is looked up. The texture and its centre
        /// are loaded only when a ghost exists, so Draw relies on PlayGhost to avoid using them
        /// otherwise.
        /// </summary>
        static public void Start(int lvlid, byte vehicleid)
        {
            if (Gloable.parent.isTestDrive)
            {
                CurrentLvlId = 0;
            }
            else
            {
                CurrentLvlId = lvlid;
            }
            // The last level's ghost is dropped; a level without a best run shows none.
            Clear();
            if (PBGhost.ContainsKey(lvlid))
            {
                // Copied so that the multiplayer rescale below changes only this playback and not
                // the stored best run.
                PlayBack = PBGhost[lvlid].DeepCopy();
                PlayGhost = true;
                
                lastSegment = 1;
                VehcileTexture = Gloable.parent.Content.Load<Texture2D>(VehicleHandler.Vehicles[PlayBack.VehcileId].P_Body);
                TextureCenter = new Vector2(VehcileTexture.Width * 0.5f, VehcileTexture.Height * 0.5f);

                //if on multplayer, set ghost to player score
                if (Multiplayer.Active && PlayGhost)
                {
                    if (LevelHandler.CurrentLevel.Mode != RaceType.ScoreRush && !Multiplayer.Host)
                    {
                        // Stretches or shrinks segment times so the last sample lands at ascore /
                        // 1000 seconds. For example, PlayBack.Time 40 and ascore 30000 give a
                        // scalar of 0.75, so a sample at 20 s plays at 15 s.
                        float timescalar = Multiplayer.Session.ascore / (PlayBack.Time * 1000f);
                        for (int i = 0; i < PlayBack.Segments.Count; i++)
                        {
                            PlayBack.Segments[i].time *= timescalar;
                        }
                    }
                    else
                    {
                        // In ScoreRush mode, or when hosting, no ghost is shown in multiplayer.
                        PlayGhost = false;
                    }
                }
            }
            Active = true;
            CurrentTime = 0;
            if (!Gloable.parent.isTestDrive)
            {
                // A recording is opened only outside test drive, matching Record and End, the only
                // users of CurrentRecording, which both skip test drive.
                CurrentRecording = new GhostRun(Gloable.parent._Thread_Physics_SavePath, vehicleid);
            }
        }

        /// <summary>
        /// Stops playback and resets the cursor to 1, the first index that has a predecessor to
        /// interpolate from.
        /// </summary>
        public static void Clear()
        {
            lastSegment = 1;
            PlayGhost = false;
            PlayBack = null;
        }

        public static void End()
        {
            Active = false;
            if (Gloable.parent.isTestDrive)
            {
                return;
            }
            // Adds the pose at the exact finish time, which can fall up to 0.25 s after the last
            // interval sample. Recording it sets Time to that finish time, the value compared
            // below, as the stored copy's Time is.
            CurrentRecording.RecordSegment(CurrentTime, Gloable.parent.Player1.Body.Frame_body.Position, Gloable.parent.Player1.Body.Frame_body.Rotation);
            // A level's first finished run is always kept. Later runs replace it only when
            // strictly faster, and each replacement rewrites the save file.
            if (!PBGhost.ContainsKey(CurrentLvlId))
            {
                PBGhost[CurrentLvlId] = CurrentRecording.DeepCopy();
                Save();
            }
            else
            {
                if (PBGhost[CurrentLvlId].Time > CurrentRecording.Time)
                {
                    PBGhost[CurrentLvlId] = CurrentRecording.DeepCopy();
                    Save();
                }
            }
        }

        /// <summary>
        /// The accumulator is zeroed rather than reduced by the interval, so leftover time is
        /// dropped and each sample lands on the first frame at or past the 0.25 s mark. Start does
        /// not reset it, so a run's first sample can come sooner.
        /// </summary>
        static private void Record(float dt)
        {
            timeSinceRecoredIntervile += dt;
            if (timeSinceRecoredIntervile >= recordingIntervile)
            {      
                timeSinceRecoredIntervile = 0f;
                CurrentRecording.RecordSegment(CurrentTime, Gloable.parent.Player1.Body.Frame_body.Position,Gloable.parent.Player1.Body.Frame_body.Rotation);
            }
        }

        static public void Update(float dt)
        {
            // The clock pauses while the player's frame body is static, so recorded and replayed
            // times count only while it can move.
            if (Gloable.parent.Player1.Body.Frame_body.IsStatic || !Active)
            {
                return;
            }
            CurrentTime += dt;
            if (!Gloable.parent.isTestDrive)
            {
                Record(dt);
            }
        }

        /// <summary>
        /// Blends angles the short way round by first shifting val1 by a full turn, or not,
        /// whichever puts it closest to val2. Example: val1 6.1 and val2 0.1 give distances 6.0,
        /// about 12.38 and about 0.28, so it lerps from about -0.18 to 0.1 instead of sweeping back
        /// through pi.
        /// </summary>
        public static float Lerp360(float val1, float val2, float amount)
        {
            float distance1 = Math.Abs(val1 - val2);
            float distance2 = Math.Abs((val1 + MathHelper.TwoPi) - val2);
            float distance3 = Math.Abs((val1 - MathHelper.TwoPi) - val2);

            if (distance1 < distance2)
            {
                if (distance1 < distance3)
                {
                    return MathHelper.Lerp(val1, val2, amount);
                }
                else
                {
                    return MathHelper.Lerp(val1 - MathHelper.TwoPi, val2, amount);
                }
            }
            else if (distance2 < distance3)
            {
                return MathHelper.Lerp(val1 + MathHelper.TwoPi, val2, amount);
            }
            else
            {
                return MathHelper.Lerp(val1 - MathHelper.TwoPi, val2, amount);
            }
        }

        /// <summary>
        /// Index of the next playback segment ahead of CurrentTime; the ghost is drawn between it
        /// and the segment before it.
        /// </summary>
        static int lastSegment=1;
        static Texture2D VehcileTexture;
        static Vector2 TextureCenter;

        static public void Draw(ref SpriteBatch sb)
        {
            if (!Active)
            {
                return;
            }
            if (PlayGhost)
            {
                // Once the cursor passes the last segment, the ghost is no longer drawn.
                if (lastSegment >= PlayBack.Segments.Count)
                {
                    return;
                }
                // The cursor moves forward at most one segment per frame.
                if (PlayBack.Segments[lastSegment].time < CurrentTime)
                {
                    lastSegment += 1;          
                }
                if (lastSegment < PlayBack.Segments.Count)
                {
                    float dtTime = PlayBack.Segments[lastSegment].time - PlayBack.Segments[lastSegment - 1].time;
                    float record = PlayBack.Segments[lastSegment].time - CurrentTime;
                    // The amount measures how far the clock still is from the later sample, so
                    // lerping from the later sample toward the earlier one gives the current
                    // point. Samples at 0.25 s and 0.5 s with CurrentTime 0.3 give 0.2 / 0.25 =
                    // 0.8, which is 80% of the way back to the earlier pose.
                    float lerpamount = record / dtTime;
                    // In multiplayer the ghost is drawn black at 40% opacity, otherwise white at
                    // 60%. Both branches subtract the camera position, so the ghost is placed
                    // relative to the camera.
                    if (Multiplayer.Active)
                    {
                        sb.Draw(VehcileTexture, new Vector2(MathHelper.Lerp(PlayBack.Segments[lastSegment].pos.X, PlayBack.Segments[lastSegment - 1].pos.X, lerpamount), MathHelper.Lerp(PlayBack.Segments[lastSegment].pos.Y, PlayBack.Segments[lastSegment - 1].pos.Y, lerpamount)) - Gloable.parent.camera.pos + new Vector2(0,0), null, Color.Black * 0.4f, Lerp360(PlayBack.Segments[lastSegment].Rot, PlayBack.Segments[lastSegment - 1].Rot, lerpamount), TextureCenter, 1f, SpriteEffects.None, 0f);
                    }
                    else
                    {
                        sb.Draw(VehcileTexture, new Vector2(MathHelper.Lerp(PlayBack.Segments[lastSegment].pos.X, PlayBack.Segments[lastSegment - 1].pos.X, lerpamount), MathHelper.Lerp(PlayBack.Segments[lastSegment].pos.Y, PlayBack.Segments[lastSegment - 1].pos.Y, lerpamount)) - Gloable.parent.camera.pos + new Vector2(0, 0), null, Color.White * 0.6f, Lerp360(PlayBack.Segments[lastSegment].Rot, PlayBack.Segments[lastSegment - 1].Rot, lerpamount), TextureCenter, 1f, SpriteEffects.None, 0f);
                    }
                }
            }
        }
    }
}
