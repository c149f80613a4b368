/*
 * Provides static sound-effect and music control for the game on top of XNA's SoundEffect and
 * MediaPlayer. EffectsSystemClass loads the shared effect assets and keeps the global effect
 * master volume. MusicSystem owns named RsPlayList instances and, after Start, is driven by Update
 * every frame. It gathers frame time into half-second polls and passes each poll's elapsed time to
 * the active playlist. The playlist counts down the current track and starts the next one through
 * MediaPlayer. ChangePlayList and SkipTrack stop the music and mark the next poll as a fresh start
 * for the active list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace SoundSystem
{
        /// <summary>
        /// LoadContent must run before any effect field is used, since each one stays null until
        /// then.
        /// </summary>
        public static class EffectsSystemClass
        {
            /// <summary>
            /// Kept here as well as in SoundEffect.MasterVolume so LoadContent can reapply it. The
            /// master volume scales every SoundEffect played, not only the ones loaded here.
            /// </summary>
            static float EffectVolume = 0.7f;
            public static float Effect_Volume { get { return EffectVolume; } }
            public static void SetEffectVolume(float v) { EffectVolume = v; SoundEffect.MasterVolume = EffectVolume; }

            static Random rd = new Random();

            public static SoundEffect Ui_Move;
            public static SoundEffect Ui_Error;
            public static SoundEffect Rumble1;
            public static SoundEffect Rumble2;
            public static SoundEffect Rumble3;
            public static SoundEffect Rumble4;

            public static SoundEffect MenuClick;
            public static SoundEffect MenuUpgrade;
            public static SoundEffect MenuBack;
            public static SoundEffect MenuError;
            public static SoundEffect MenuBuy;
            public static SoundEffect MenuRace;
            public static SoundEffect CoinEffect;

            public static SoundEffect CheckPointEffect;
            public static SoundEffect LevelUp;
            public static SoundEffect CashEffect;

            /// <summary>
            /// A single instance rather than a SoundEffect, so it can loop and be stopped, and its
            /// pitch and volume persist between uses.
            /// </summary>
            public static SoundEffectInstance BoostEffect;

            public static void LoadContent(ContentManager Content)
            {

                // Pitch -1 plays the sample a full octave lower, the lowest XNA allows. The
                // instance loops until its user stops it.
                BoostEffect = Content.Load<SoundEffect>("Audio\\Effects\\Engine\\boost").CreateInstance();
                BoostEffect.IsLooped = true;
                BoostEffect.Pitch = -1;
                BoostEffect.Volume = 0.8f;

                Rumble1 = Content.Load<SoundEffect>("Audio\\Effects\\grn rumble 1");
                Rumble2 = Content.Load<SoundEffect>("Audio\\Effects\\grn rumble deep");
                Rumble3 = Content.Load<SoundEffect>("Audio\\Effects\\grn rumble with debris");
                Rumble4 = Content.Load<SoundEffect>("Audio\\Effects\\grn rumble with rock fall");

                MenuClick = Content.Load<SoundEffect>("Audio\\Menu\\menu click");
                MenuUpgrade = Content.Load<SoundEffect>("Audio\\Menu\\equip upgrade");
                MenuBack = Content.Load<SoundEffect>("Audio\\Menu\\menu previous");
                MenuError = Content.Load<SoundEffect>("Audio\\Menu\\menu wrong");
                MenuBuy = Content.Load<SoundEffect>("Audio\\Menu\\shop");
                MenuRace = Content.Load<SoundEffect>("Audio\\Menu\\jump");
                CoinEffect = Content.Load<SoundEffect>("Audio\\Effects\\Coin");
                CashEffect = Content.Load<SoundEffect>("Audio\\Effects\\cash");
                CheckPointEffect = Content.Load<SoundEffect>("Audio\\Effects\\Energy Pack");
                LevelUp = Content.Load<SoundEffect>("Audio\\Menu\\level up");

                // Applied after loading so the stored effect volume takes effect even if
                // SetEffectVolume was never called.
                SoundEffect.MasterVolume = EffectVolume;
            }


        }

        /// <summary>
        /// One named list of songs played through MediaPlayer. It has no timer of its own and
        /// advances only when Update is called with elapsed seconds. A track starts when the
        /// TrackTimeRemaing countdown reaches zero and the caller is not paused. The countdown is
        /// then reset from the track's duration, or to infinity for a looped list so MediaPlayer's
        /// repeat keeps the same song going.
        /// </summary>
        public class RsPlayList
        {
            public static Random RandomNumber = new Random();

            public string Name;
            List<Song> Songs = new List<Song>();
            /// <summary>
            /// Seconds per song, filled only by the AddTrack overload that takes a duration. A
            /// non-looped list reads it every time a track starts.
            /// </summary>
            Dictionary<Song, TimeSpan> Durations = new Dictionary<Song, TimeSpan>();
            /// <summary>
            /// Indices into Songs not yet played in the current shuffle round. Shuffle picks remove
            /// one entry at a time, and the list is refilled when it is empty.
            /// </summary>
            List<int> TrackList = new List<int>();
            /// <summary>
            /// Advanced before each sequential play and wrapped to 0 past the last index. For
            /// example, with 3 songs it runs 1, 2, 0, 1 and so on.
            /// </summary>
            int _Current_Song = 0;

            public PlayOrder TrackOrder;
            public bool Looped = false;
            /// <summary>
            /// Cleared for good when a play attempt throws. Update then returns at once, and this
            /// list never starts another track.
            /// </summary>
            bool Play = true;
            MediaState PlayingState = MediaState.Stopped;
            /// <summary>
            /// Seconds left before the next track is due. Starting at 0 makes the first eligible
            /// Update start a track at once.
            /// </summary>
            float TrackTimeRemaing = 0f; 
            public RsPlayList(string name, bool islooped) { Name = name; Looped = islooped; }

            /// <summary>
            /// S is added only when it is not listed yet, so the same song is never stored twice.
            /// </summary>
            public void AddTrack(Song S) 
            {
                if (Songs.Count == 0) 
                { Songs.Add(S); return; }
                bool found = false;
                for (int i = 0; i < Songs.Count; i++) if(Songs[i] == S)found = true;
                if (!found) Songs.Add(S);
            }

            /// <summary>
            /// Unlike AddTrack(Song), a song that is already listed is not added again, but its
            /// duration is replaced by the new value.
            /// </summary>
            public void AddTrack(Song S, float duration)
            {
                if (Songs.Count == 0)
                { Songs.Add(S); }
                else
                {
                    bool found = false;
                    for (int i = 0; i < Songs.Count; i++) if (Songs[i] == S) found = true;
                    if (!found) Songs.Add(S);
                }
                // Stored through FromSeconds, so 185.5 becomes 3 minutes 5.5 seconds.
                Durations[S] = System.TimeSpan.FromSeconds((double)duration);
            }

            /// <summary>
            /// Refills only when every index has been picked, so each song plays once per round
            /// before any repeats. A song added mid-round joins at the next refill.
            /// </summary>
            void ReBuildSufffleList()
            {
                if (TrackList.Count == 0)
                {
                    for (int i = 0; i < Songs.Count; i++)
                        TrackList.Add(i);
                }
            }
            /// <summary>
            /// dt is the time since this list was last updated, in seconds. NewPlaylist forces a
            /// fresh start by stopping whatever MediaPlayer is playing. With no songs, or after a
            /// failed play, the method does nothing and does not even count down.
            /// </summary>
            public void Update(bool NewPlaylist, bool ispaused, float dt, float volume)
            {
                if (Songs.Count == 0) return;
                if (!Play) return;
                TrackTimeRemaing -= dt;
                if (NewPlaylist)
                {
                    PlayingState = MediaPlayer.State;

                    // Clearing the local ispaused lets the new list start even if the previous
                    // music was paused. If MediaPlayer is already stopped, the caller's pause flag
                    // still holds the list back.
                    if (PlayingState == MediaState.Paused || PlayingState == MediaState.Playing)
                    {
                        ispaused = false;
                        MediaPlayer.Stop();
                    }
                    // Zeroing the countdown makes the switch below start a track on this same
                    // call.
                    TrackTimeRemaing = 0f;
                }

                switch (TrackOrder)
                {
                    case PlayOrder.Sequential:
                        if (TrackTimeRemaing <= 0f && !ispaused)
                        {
                            // IsRepeating is reapplied on every start because MediaPlayer is
                            // shared with other playlists and with direct Play calls.
                            if (Looped) MediaPlayer.IsRepeating = true;
                            else MediaPlayer.IsRepeating = false;
                            _Current_Song += 1;
                            if (_Current_Song > Songs.Count - 1)
                            {
                                _Current_Song = 0;
                            }
                            try
                            {
                                MediaPlayer.Volume = volume;
                                MediaPlayer.Play(Songs[_Current_Song]);

                                // A looped list never counts down to zero again, so only a
                                // NewPlaylist call can replace its song. Otherwise the countdown
                                // takes the stored duration. A song added without a duration makes
                                // this lookup throw, and the catch turns that into Play = false.
                                if (Looped) TrackTimeRemaing = float.PositiveInfinity;
                                else TrackTimeRemaing = (float)Durations[Songs[_Current_Song]].TotalSeconds;
                            }

                            catch { Play = false; }

                        }
                        break;
                    case PlayOrder.Shuffle:

                        ReBuildSufffleList();
                        if (TrackTimeRemaing <= 0f && !ispaused)
                        {
                            if (Looped) MediaPlayer.IsRepeating = true;
                            else MediaPlayer.IsRepeating = false;
                            // Random.Next excludes its upper bound, so Pick ranges over every
                            // remaining entry. For example, with TrackList [0, 1, 2] and Pick 1,
                            // song 1 plays and [0, 2] remains.
                            int Pick = RandomNumber.Next(0, TrackList.Count);
                            _Current_Song = TrackList[Pick];
                            TrackList.RemoveAt(Pick);
                            try
                            {
                                MediaPlayer.Volume = volume;
                                MediaPlayer.Play(Songs[_Current_Song]);
                                if (Looped) TrackTimeRemaing = float.PositiveInfinity;
                                else TrackTimeRemaing = (float)Durations[Songs[_Current_Song]].TotalSeconds;
                            }
                            catch { Play = false; }
                        }
                        break;
                    default:
                        break;
                }

            }
        }

        public enum PlayOrder { Sequential, Shuffle}

        /// <summary>
        /// Static, so all playlists and playback state are global to the game. Nothing plays until
        /// Start. After that, Update polls the active playlist at most once every TimeIntervall
        /// seconds of unpaused time.
        /// </summary>
        public class MusicSystem
        {
            static List<RsPlayList> PlayLists = new List<RsPlayList>();
            /// <summary>
            /// Polling period in seconds. At 60 frames per second, Update gathers about 30 frames
            /// before a poll, and the playlist then receives about 0.5 as its elapsed time.
            /// </summary>
            const float TimeIntervall = 0.5f;
            static float TimeSinceLastChecked = 0.0f;
            /// <summary>
            /// When false, calls that would drive MediaPlayer are skipped, though some methods
            /// still change internal flags and timers.
            /// </summary>
            public static bool GameHasControle = true;

            static float _Volume = 0.9f;
            /// <summary>
            /// Clamped to 0..1, so 1.4 stores 1 and -0.2 stores 0. The value is pushed to
            /// MediaPlayer straight away, even when GameHasControle is false. A volume of 0 stops
            /// Update from polling, so the playlist countdown also stops.
            /// </summary>
            public static float Volume
                { get { return _Volume; } set { if (value > 1) value = 1; if (value < 0) value = 0; _Volume = value; MediaPlayer.Volume = value; } }

            public static bool IsMute = false;

            static int ActivePlaylist = 0;
            /// <summary>
            /// -1 marks that the next poll must begin the active list afresh. Because it starts
            /// equal to ActivePlaylist, the first poll after Start is an ordinary one.
            /// </summary>
            static int _LastActivePlaylist = 0;
            static float TrackLenght = 0f;
            static bool Is_Paused = false;
            /// <summary>
            /// Set by Start; until then Update does nothing.
            /// </summary>
            static bool start = false;
            /// <summary>
            /// Last mute state pushed to MediaPlayer, so IsMuted is written only when IsMute
            /// changes.
            /// </summary>
            static bool WasMute = false;
            public static void Initialize()
            {

                if (GameHasControle)
                { MediaPlayer.Volume = _Volume; } 
                
            }
            /// <summary>
            /// Creates a playlist if no playlist with this name exists yet.
            /// </summary>
            /// <param name="name">Playlist name</param>
            /// <param name="isLooped">Force playlist to be Looped</param>
            public static void NewPlayList(string name, bool isLooped)
            {
                // Names are kept unique, so a later call with an existing name leaves that
                // playlist unchanged, including its loop setting.
                if (PlayLists.Count == 0) { PlayLists.Add(new RsPlayList(name, isLooped)); return; }
                bool found = false;
                for (int i = 0; i < PlayLists.Count; i++)
                    if (PlayLists[i].Name == name) { found = true; break; }
                if (!found) PlayLists.Add(new RsPlayList(name, isLooped));

            }
            /// <summary>
            /// Adds a track to a playlist. If the playlist is not found this will do nothing
            /// </summary>
            /// <param name="S">Track to add</param>
            /// <param name="Playlist">Playlist name</param>
            public static void AddToPlayList(Song S, string Playlist)
            {
                if (PlayLists.Count > 0)
                {
                    // Because playlist names are unique, at most one list receives the song.
                    for (int i = 0; i < PlayLists.Count; i++)
                    {
                        if (PlayLists[i].Name == Playlist)
                        {
                            PlayLists[i].AddTrack(S);
                        }
                    }
                }
            }
            /// <summary>
            /// Adds a track to a playlist with manual track duration. If the playlist is not found this will do nothing
            /// </summary>
            /// <param name="S">Track to add</param>
            /// <param name="Playlist">Playlist name</param>
            /// <param name="duration">Duration of the track in seconds</param>
            public static void AddToPlayList(Song S, string Playlist, float duration)
            {
                if (PlayLists.Count > 0)
                {
                    for (int i = 0; i < PlayLists.Count; i++)
                    {
                        if (PlayLists[i].Name == Playlist)
                        {
                            PlayLists[i].AddTrack(S, duration);
                        }
                    }
                }
            }
            /// <summary>
            /// Setting the timer to the interval makes the next Update poll without waiting, and
            /// clearing the last active playlist makes that poll start the next track.
            /// </summary>
            public static void SkipTrack()
            {
                if (GameHasControle)
                    MediaPlayer.Stop();
                TimeSinceLastChecked = TimeIntervall;
                _LastActivePlaylist = -1;
            }
            /// <summary>
            /// Leaves the playlist countdown alone, so the next track is still scheduled from when
            /// the current one began.
            /// </summary>
            public static void ReplayCurrentTrack()
            {
                if (GameHasControle)
                    MediaPlayer.MovePrevious();
            }
            public static void Pause()
            {
                if (GameHasControle)
                {
                    MediaPlayer.Pause();
                    // While Is_Paused is set, Update stops gathering poll time, so the playlist
                    // countdown freezes.
                    Is_Paused = true;
                }
                
            }
            public static void Resume()
            {
                if (GameHasControle)
                {
                    Is_Paused = false;
                    MediaPlayer.Resume();
                }
            }

            /// <summary>
            /// Plays a single song directly, outside the playlists
            /// </summary>
            public static void Play(Song S)
            {
                // The active playlist is not told about this song. Unless that list is looped, its
                // countdown keeps running, and its next track replaces this song when the
                // countdown reaches zero.
                if (GameHasControle)
                    MediaPlayer.Play(S);
            }

            /// <summary>
            /// Unknown names are ignored. The new order takes effect at that list's next track
            /// start.
            /// </summary>
            public static void SetPlayListPlayOrder(PlayOrder P, string playlist)
            {
                for (int i = 0; i < PlayLists.Count; i++)
                    if (PlayLists[i].Name == playlist)
                    {
                        PlayLists[i].TrackOrder = P;
                        return;
                    }

            }
            /// <summary>
            /// An unknown name leaves the current playlist playing. Choosing the list that is
            /// already active still restarts it, because _LastActivePlaylist is reset.
            /// </summary>
            public static void ChangePlayList(string newplaylest)
            {
                if (GameHasControle)
                {
                    for (int i = 0; i < PlayLists.Count; i++)
                        if (PlayLists[i].Name == newplaylest)
                        {
                            MediaPlayer.Stop();
                            ActivePlaylist = i;
                            TimeSinceLastChecked = TimeIntervall;
                            _LastActivePlaylist = -1;
                            break;
                        }
                }
            }
            /// <summary>
            /// At least one playlist must exist, because the active index is read without a check.
            /// The first track starts here rather than at the first poll, with the poll timer's
            /// current value as the elapsed time.
            /// </summary>
            public static void Start()
            {
                if (GameHasControle)
                {
                    start = true;
                    PlayLists[ActivePlaylist].Update(true, Is_Paused, TimeSinceLastChecked, _Volume);
                }
            }
            public static void Update(float dt)
            {
                if (!start) return;
                // Mute changes are applied even when the early return below skips everything else.
                if (IsMute != WasMute)
                {
                    if (GameHasControle)
                        MediaPlayer.IsMuted = IsMute;
                    WasMute = IsMute;
                }
                // While muted, silent or empty, no poll time gathers, so playlists do not count
                // down and no track starts.
                if (PlayLists.Count == 0 || _Volume == 0f || IsMute) { return; }
                if (!Is_Paused) { TimeSinceLastChecked += dt; }

                if (TimeSinceLastChecked >= TimeIntervall)
                {
                    if (GameHasControle)
                    {
                        // The first poll after ChangePlayList or SkipTrack passes true, which stops the old
                        // music and starts the new list.
                        if (ActivePlaylist != _LastActivePlaylist) PlayLists[ActivePlaylist].Update(true, Is_Paused, TimeSinceLastChecked, _Volume);
                        else PlayLists[ActivePlaylist].Update(false, Is_Paused, TimeSinceLastChecked, _Volume);
                        _LastActivePlaylist = ActivePlaylist;
                    }
                    TimeSinceLastChecked = 0;
                }
            }
        }
    }
