/*
 * Runs the player's vehicle for each frame of a race. Reset rebuilds the physics body and rider at
 * a position, takes the selected vehicle's stats, raises them by player level and applies the
 * installed upgrades. HandleInputs turns touch and keyboard input into calls to Accelerate,
 * Reverse, Break and Steer. update advances the rider animation, clears the ground-contact flags
 * that the collision callbacks set, picks a gear from the averaged wheel speed and drives the
 * engine sound. The callbacks and update share flags and timers: a wheel contact sets a flag and a
 * 0.4 s timer, and update clears the flag once that timer runs out. Draw, DrawRider and
 * DrawMorphZone render the body, the boost flames, the Spine rider and a hint icon.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using NorbeDor;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Audio;
using FarseerGames.FarseerPhysics.Collisions;
using Spine;
namespace RenleNex_2_The_Rise_Of_The
{
    /// <summary>
    /// Holds one player's vehicle, rider skeleton and per-run state. Reset sets CurrentStats and
    /// hooks the collision callbacks that the input, update and draw methods depend on.
    /// </summary>
    public class PlayerClass
    {
        /// <summary>
        /// Stats for the current run. Reset takes them from the chosen vehicle, raises them by
        /// player level and changes them by upgrade; Steer, Accelerate, Reverse and update read
        /// them.
        /// </summary>
        public VehicleStats CurrentStats;
        /// <summary>
        /// Touch steering divides by this: a finger 80 px from the centre of the steer area gives
        /// full lean.
        /// </summary>
        private const int fullstearamount = 80;
        /// <summary>
        /// Index of the Gravity upgrade in CurrentStats.InstalledUpgrades, or -1 when none is
        /// installed. The steering code checks for -1 before it reads Value1 through this index.
        /// </summary>
        int GravitUpgrade = -1;
        /// <summary>
        /// Multiplier on wheel inertia while braking. Reset sets it to 3, and a Brakes upgrade
        /// replaces it with its Value1.
        /// </summary>
        float WheelBrakes = 4;

        public VehicleBody Body;
        /// <summary>
        /// Highest absolute horizontal frame speed seen this run, kept by update. It is separate
        /// from CurrentStats.TopSpeed, which caps wheel angular velocity.
        /// </summary>
        public float TopSpeed;
        /// <summary>
        /// BreakConstiucen is the wheel inertia used while braking (WheelMomentum × WheelBrakes).
        /// StartingConsitution is half the normal inertia and is used while the frame is nearly
        /// still.
        /// </summary>
        float BreakConstiucen, StartingConsitution;
        /// <summary>
        /// Normal wheel inertia, read from Wheel1 right after Body.Build. HandleInputs puts both
        /// wheels back to it once the vehicle is moving.
        /// </summary>
        float WheelMomentum;

        /// <summary>
        /// Spine skeleton drawn by DrawRider while the rider is on the bike. When the rider is off,
        /// Body.Rider draws the rider instead.
        /// </summary>
        Skeleton Rider;
        AnimationState RiderState;
        Spine.SkeletonRenderer SpineRender;

        /// <summary>
        /// Seconds of boost left. Accelerate drains it by dt while boosting, and Reset tops it up
        /// from Stats.NOS.
        /// </summary>
        public float boosttimer;

        bool HaveShield;
        public bool Have_Shield { get { return HaveShield; } }

        /// <summary>
        /// Index into CurrentStats.Gears, chosen by update from the averaged wheel speed.
        /// Accelerate uses the Power of this gear.
        /// </summary>
        public int currentgear;
        int NextGear;
        float NextGearCounter;
        bool Isboosting;
        public SoundEffect Coll1;
        public SoundEffect Coll2;
        /// <summary>
        /// Grounded, AirGrounded, LeftWheelGround and RightWheelGround are set by the collision
        /// callbacks with a 0.4 s timer, and update clears each one when its timer runs out.
        /// </summary>
        public bool Grounded;
        public bool AirGrounded;
        public bool LeftWheelGround;
        public bool RightWheelGround;
        /// <summary>
        /// Set by a wheel contact and cleared by update 0.3 s after that wheel's last contact. Both
        /// true means both wheels touch, which enables downforce and the Gravity upgrade force.
        /// </summary>
        public bool GravLeft;
        public bool GravRight;
        /// <summary>
        /// Shorter-lived contact flags. They last 3 update calls after a wheel contact (counted
        /// down in leftupdatecycles and rightupdatecycles), and Accelerate only drives a wheel
        /// while its flag is set.
        /// </summary>
        bool AcutailLeftWheelGrounded;
        bool ActualRightWheelGrounded;
        int leftupdatecycles;
        int rightupdatecycles;
        public int CreditsThisRun;
        TrackEntry AnimationStage;
        /// <summary>
        /// Whether both wheels were grounded on the previous update. The change from false to true
        /// starts the land animation.
        /// </summary>
        bool wasground;
        /// <summary>
        /// Flame animation counter in the range 0 to 4. Its integer part picks a 55 px wide cell of
        /// the flames sheet.
        /// </summary>
        float BoostFlamesFrame;

        /// <summary>
        /// Rebuilds the vehicle at pos for a new run. When cp is true, BoostPower is kept and the
        /// Boost upgrade is skipped, so boosttimer and Stats.NOS are left as they are.
        /// </summary>
        public void Reset(Vector2 pos, bool cp)
        {
            // The collision sounds load only on the first Reset; later calls keep the loaded
            // effects.
            if (Coll1 == null)
                Coll1 = Gloable.parent.Content.Load<SoundEffect>("Audio\\Effects\\collision1");
            if (Coll2 == null)
                Coll2 = Gloable.parent.Content.Load<SoundEffect>("Audio\\Effects\\collision 2");

            TopSpeed = 0;
            Audio.engineclass.LoadContent(Gloable.parent.Content, VehicleHandler.Vehicles[Stats.selected_Vehicle].Audio_Engine_Path);
            CreditTokenHandler.Reset();

            GravitUpgrade = -1;
            if(!cp)
                BoostPower = 0; 
            WheelBrakes = 3f;
           // In level editor mode the vehicle comes from EditorCurrentVehicle instead of
           // Stats.selected_Vehicle. Both branches rebuild InstalledUpgrades from the vehicle's
           // three slots and skip empty (null) slots.
           if(Gloable.parent.LevelEditorMode)
           {
                CurrentStats = VehicleHandler.Vehicles[Gloable.parent.EditorCurrentVehicle].Stats;
                CurrentStats.InstalledUpgrades.Clear();
                for (int i = 0; i < 3; i++)
                {
                    if (VehicleHandler.Vehicles[Gloable.parent.EditorCurrentVehicle].InstalledUpgrades[i] != null)
                    {
                        CurrentStats.InstalledUpgrades.Add(VehicleHandler.Vehicles[Gloable.parent.EditorCurrentVehicle].InstalledUpgrades[i]);
                    }
                }
                VehicleHandler.Vehicles[Gloable.parent.EditorCurrentVehicle].LoadContent(Gloable.parent.Content);

            }   
            else
            {
                CurrentStats = VehicleHandler.Vehicles[Stats.selected_Vehicle].Stats;
            CurrentStats.InstalledUpgrades.Clear();
            for (int i = 0; i < 3; i++)
            {
                if (VehicleHandler.Vehicles[Stats.selected_Vehicle].InstalledUpgrades[i] != null)
                {
                    CurrentStats.InstalledUpgrades.Add(VehicleHandler.Vehicles[Stats.selected_Vehicle].InstalledUpgrades[i]);
                }
            }
            VehicleHandler.Vehicles[Stats.selected_Vehicle].LoadContent(Gloable.parent.Content);

            }
            // Each stat grows by lvl/1000 of itself. For example, Acceleration 50 at lvl 20
            // becomes 50 + 50 × 20 / 1000 = 51.
            CurrentStats.Acceleration += (CurrentStats.Acceleration * Stats.lvl) / 1000f;
            CurrentStats.Breaking += (CurrentStats.Breaking * Stats.lvl) / 1000f;
            CurrentStats.Grip += (CurrentStats.Grip * Stats.lvl) / 1000f;
            CurrentStats.Handling += (CurrentStats.Handling * Stats.lvl) / 1000f;
            TopSpeed = 0;
            currentgear = 0;
            NextGear = 0;
            NextGearCounter = 0;
            // The old bike and rider are removed, and the simulator processes the removals before
            // the new bodies are built at pos.
            Body.RemoveBike();
            Body.Rider.Remove();
            Gloable.parent.physicsSimulator.ProcessAddedAndRemoved();
            // The rider is placed relative to pos by vehicle type. Buggie and QuadBike also lift
            // pos itself (lower Y is higher on screen), so the body built below starts higher as
            // well.
            if (CurrentStats.Type == VehicleType.Buggie)
            {
                pos.Y -= 30;
                Body.Rider.Build(pos + new Vector2(240, -50));

            }
            else if (CurrentStats.Type == VehicleType.QuadBike)
            {
                pos.Y -= 15;

                // Subtracting (-50, 70) places the rider at pos + (50, -70); the other quad offset
                // gives pos + (50, -80).
                if (Stats.selected_Vehicle == 4)
                    Body.Rider.Build(pos - new Vector2(-50, 70));
                else
                   Body.Rider.Build(pos - new Vector2(-50, 80));
            }
            else
            {
                Body.Rider.Build(pos - new Vector2(-50, 120));
            }

              Body.Build(pos );
            // Grip is applied here, before the upgrade loop. A Tyres upgrade later changes
            // CurrentStats.Grip and applies it to these friction values again.
            Body.Wheel1_Collision_Detector.FrictionCoefficient = CurrentStats.Grip;
            Body.Wheel2_Collision_Detector.FrictionCoefficient = CurrentStats.Grip;
            // Cleared so the gear choice in update does not average wheel speeds left over from
            // the previous run.
            averagespd.Clear();
            // These handlers feed the contact flags and timers that update counts down, plus the
            // head-hit check in OnDeathCheck.
            Body.Rider._Head_Col.OnCollision = OnDeathCheck;
            Body.Wheel1_Collision_Detector.OnCollision = OnWheelCollison;
            Body.Wheel2_Collision_Detector.OnCollision = OnWheelCollison;
            Body.Frame_Collision_Detector.OnCollision = OnFrameCollison;

            // Read before the upgrade loop. Wheel1's inertia serves as the base for both wheels.
            WheelMomentum = Body.Wheel1_body.MomentOfInertia;

            // A shield is available only if the player owns at least one; OnDeathCheck spends it.
            if (Stats.NumberOfShields > 0)
                HaveShield = true;
            else
                HaveShield = false;
            // Steering, Speed and Acceleration upgrades multiply the level-raised values. Tyres
            // replaces Grip outright, Brakes replaces WheelBrakes, and Gravity only records its
            // index.
            for (int i = 0; i < CurrentStats.InstalledUpgrades.Count; i++)
            {
                switch (CurrentStats.InstalledUpgrades[i].Type)
                {
                    case (UpgradeType.Boost):
                        if (cp == true) continue; 
                        BoostPower = CurrentStats.InstalledUpgrades[i].Value1;
                        BoostCoolDown = CurrentStats.InstalledUpgrades[i].Value2;
                        // difference is how far boosttimer falls short of BoostCoolDown. With
                        // cooldown 5 and timer 2, difference is 3: NOS 10 pays 3, leaving 7 and a
                        // timer of 5, while NOS 1 gives a timer of 3 and NOS 0.
                        float difference = BoostCoolDown - boosttimer;

                        //give a bit of nos
                        if (Stats.NOS >= difference)
                        {
                            boosttimer += difference;
                            Stats.NOS -= (int)difference;
                        }
                        else
                        {
                            boosttimer += Stats.NOS;
                            Stats.NOS = 0;
                        }
                        break;
                    case (UpgradeType.Gravity):
                        GravitUpgrade = i;
                        break;
                    case (UpgradeType.Brakes):
                        WheelBrakes = CurrentStats.InstalledUpgrades[i].Value1;
                        break;
                    case (UpgradeType.Tyres):
                        CurrentStats.Grip = CurrentStats.InstalledUpgrades[i].Value1;
                        Body.Wheel1_Collision_Detector.FrictionCoefficient = CurrentStats.Grip;
                        Body.Wheel2_Collision_Detector.FrictionCoefficient = CurrentStats.Grip;

                        break;
                    case (UpgradeType.Steering):
                        CurrentStats.Handling *= CurrentStats.InstalledUpgrades[i].Value1;
                        break;
                    case (UpgradeType.Speed):
                        CurrentStats.TopSpeed *= CurrentStats.InstalledUpgrades[i].Value1;
                        break;
                    case (UpgradeType.Acceleration):
                        CurrentStats.Acceleration *= CurrentStats.InstalledUpgrades[i].Value1;
                        break;
                }
            }

            // Derived after the upgrade loop so a Brakes value counts. For example, momentum 10
            // with WheelBrakes 3 gives a braking inertia of 30 and a starting inertia of 5.
            BreakConstiucen = WheelMomentum * WheelBrakes;
            StartingConsitution = WheelMomentum * 0.5f;

            for (int i = 0; i < Scores.Length; i++)
                Scores[i].Reset();

            // rcenter is passed to SpineRender.Draw. Only QuadBike and DuelBike set it here; other
            // types keep whatever value rcenter already holds.
            if(CurrentStats.Type==VehicleType.QuadBike)
            {
                rcenter = new Vector2(-29, 60);

              
            }
            if (CurrentStats.Type == VehicleType.DuelBike)
            {
                rcenter = new Vector2(-33, 46);
            }
            // The engine sound starts with gear 1 and gear 2 minimum speeds as fractions of top
            // speed, the same scale as ptch in update. For example, Min 20 with TopSpeed 80 gives
            // 0.25. This is skipped in the editor.
            if (!Gloable.parent.LevelEditorMode)
                Audio.engineclass.Start(false, CurrentStats.Gears[1].Min / CurrentStats.TopSpeed, CurrentStats.Gears[2].Min / CurrentStats.TopSpeed);

            // The rider returns to the base pose, and LastAnimationState is set to match the
            // track.
            if (CurrentStats.Type == VehicleType.Buggie)
            {
                RiderState.SetAnimation(0, "buggy_base", false);
                LastAnimationState = "buggy_base";

            }
            else
            {
                RiderState.SetAnimation(0, "base", false);
                LastAnimationState = "base";
            }
        }
        
        public PlayerStats Stats = new PlayerStats(false);
        Vector2 roffset = Vector2.Zero;

        /// <summary>
        /// Name of the animation last set on track 0. Steer, HandleInputs and update compare
        /// against it so SetAnimation is only called when the pose changes.
        /// </summary>
        string LastAnimationState = "";
        Random rd = new Random();

        /// <summary>
        /// Creates the body and rider containers, four score trackers and the Spine rider loaded
        /// from data/skeleton.atlas and data/skeleton.json. The physics bodies themselves are built
        /// later by Reset.
        /// </summary>
        public PlayerClass(Vector2 pos)
        {
            Body = new VehicleBody();
            Body.Rider = new PlayerBody(ref Gloable.parent.physicsSimulator);
            Scores[0] = new ScoreToAdd(ScoreType.Air);
            Scores[1] = new ScoreToAdd(ScoreType.Flip);
            Scores[2] = new ScoreToAdd(ScoreType.Speed);
            Scores[3] = new ScoreToAdd(ScoreType.Wheely);
            SpineRender = new Spine.SkeletonRenderer(Gloable.parent.GraphicsDevice);
            SpineRender.PremultipliedAlpha = true;

            string path = "data/";
            string filename = "skeleton";
            Atlas atlas = new Atlas(path + filename + ".atlas", new XnaTextureLoader(Gloable.parent.GraphicsDevice));
            SkeletonJson json = new SkeletonJson(atlas);
        
            Rider = new Skeleton(json.ReadSkeletonData(path + filename + ".json"));
            
            
            // Only the listed pairs cross-fade over 0.2 s; any other pair, such as land to
            // lean_forward, uses the data's default mix.
            AnimationStateData stateDatar = new AnimationStateData(Rider.Data);
            stateDatar.SetMix("lean_backward", "lean_backward_to_base", 0.2f);
            stateDatar.SetMix("lean_forward", "lean_forward_to_base", 0.2f);
            stateDatar.SetMix("lean_backward_to_base", "lean_backward", 0.2f);
            stateDatar.SetMix("lean_backward_to_base", "lean_forward", 0.2f);
            stateDatar.SetMix("lean_forward_to_base", "lean_backward", 0.2f);
            stateDatar.SetMix("lean_forward_to_base", "lean_forward", 0.2f);
            stateDatar.SetMix("lean_backward", "lean_forward", 0.2f);
            stateDatar.SetMix("lean_forward", "lean_backward", 0.2f);

            stateDatar.SetMix("lean_forward_to_base", "land", 0.2f);
            stateDatar.SetMix("lean_backward_to_base", "land", 0.2f);
            stateDatar.SetMix("lean_backward", "land", 0.2f);
            stateDatar.SetMix("lean_forward", "land", 0.2f);
            stateDatar.SetMix("buggy_lean_backward", "buggy_lean_backward_to_base", 0.2f);
            stateDatar.SetMix("buggy_lean_forward", "buggy_lean_forward_to_base", 0.2f);
            stateDatar.SetMix("buggy_lean_backward_to_base", "buggy_lean_backward", 0.2f);
            stateDatar.SetMix("buggy_lean_backward_to_base", "buggy_lean_forward", 0.2f);
            stateDatar.SetMix("buggy_lean_forward_to_base", "buggy_lean_backward", 0.2f);
            stateDatar.SetMix("buggy_lean_forward_to_base", "buggy_lean_forward", 0.2f);
            stateDatar.SetMix("buggy_lean_backward", "buggy_lean_forward", 0.2f);
            stateDatar.SetMix("buggy_lean_forward", "buggy_lean_backward", 0.2f);

            stateDatar.SetMix("buggy_lean_forward_to_base", "buggy_land", 0.2f);
            stateDatar.SetMix("buggy_lean_backward_to_base", "buggy_land", 0.2f);
            stateDatar.SetMix("buggy_lean_backward", "buggy_land", 0.2f);
            stateDatar.SetMix("buggy_lean_forward", "buggy_land", 0.2f);

            RiderState = new AnimationState(stateDatar);
            // Reset makes this same choice again after it sets CurrentStats.
            if(CurrentStats.Type ==VehicleType.Buggie)
            { 
                RiderState.SetAnimation(0, "buggy_base", false);
                LastAnimationState = "buggy_base";
            }
            else
            { 
                RiderState.SetAnimation(0, "base", false);
                LastAnimationState = "base";
            }
            Rider.X = 640;
            Rider.Y = 360;
        }
        /// <summary>
        /// Trackers for Air, Flip, Speed and Wheely in that order. update ticks them only in
        /// ScoreRush mode.
        /// </summary>
        public ScoreToAdd[] Scores = new ScoreToAdd[4];
        /// <summary>
        /// Holds up to the last 10 absolute Wheel1 angular speeds. Their mean picks the gear and
        /// the engine pitch in update.
        /// </summary>
        Queue<float> averagespd = new Queue<float>();
        Queue<float> aspd = new Queue<float>();
        /// <summary>
        /// Callback for a Yes/No message box.
        /// </summary>
        private static void AskForPaidRestart(IAsyncResult r)
        {
            Nullable<int> result = Guide.EndShowMessageBox(r);

            // only true if EndShowMessageBox returns a null
            if (result == null) return;

            // true if result is 0
            if (result.GetValueOrDefault() == 0 && result != null)
            {
                return;
            }

            // true if result is 1
            if (result.GetValueOrDefault() == 1 && result != null)
            {

                // Yes (button 1) charges the current RetryCost, multiplies it by 10 for the next
                // retry and reloads the checkpoint. For example, at cost 100 the player pays 100
                // and the next retry costs 1000.
                Gloable.parent.Player1.Stats.Credits-=Menu.RetryCost;
                Menu.RetryCost *= 10;
                CheckPoint.LoadCheckPoint();


            }


        }
        Random Rd = new Random();
        /// <summary>
        /// Reads one frame of touch and keyboard input. The per-frame flags are cleared first so
        /// they reflect only this frame, and nothing else happens while the rider is off the bike.
        /// </summary>
        public void HandleInputs(float dt)
        {
            HaveSteered = false;
            Isboosting = false;
            IsAccelerating = false;
            if (!Body.Rider.OnBike)
                return;

            // Below a squared speed of 6 (a speed under about 2.45), the wheels get half inertia
            // so they spin up from rest; otherwise normal inertia returns. Break, called later in
            // this method, overrides both.
            if (Body.Frame_body.LinearVelocity.LengthSquared() < 6)
            {
                Body.Wheel1_body.MomentOfInertia = StartingConsitution;
                Body.Wheel2_body.MomentOfInertia = StartingConsitution;
            }
            else
            {
                Body.Wheel1_body.MomentOfInertia = WheelMomentum;
                Body.Wheel2_body.MomentOfInertia = WheelMomentum;
            }

          
            // On a touch screen, a tap on the reset area works as follows. With no checkpoint, it
            // goes to the start point. With a checkpoint and a frame that is not static, it
            // reloads the checkpoint. With a static frame, it restarts from the start point; in
            // multiplayer this spends an attempt, and when none are left it asks to pay.
            if (Gloable.parent.gameMouse.Clicked_Left())
            {
                Point mp = new Point((int)Gloable.parent.gameMouse.pos.X, (int)Gloable.parent.gameMouse.pos.Y);
                if (HUD.ResetArea.Contains(mp) &&GameMouse.HasTouchScreen)
                {
                    if (CheckPoint.HaveCheckpoint)
                    {
                        if (Gloable.parent.Player1.Body.Frame_body.IsStatic)
                        {
                            if(Multiplayer.Active)
                            { 
                            
                                    if (Multiplayer.Session.AttemptsRemaing > 0)
                                    {
                                        Multiplayer.Session.AttemptsRemaing--;
                                        CheckPoint.LoadStartPoint();

                                    }
                                else
                                    
                                    if(!Guide.IsVisible)
                                    {
                                        String OverRideName = "Are you sure?";
                                        // Button index 0 is "No" and is the default;
                                        // Menu.AskForPaidRestart handles the answer.
                                        String MessageBoxText = "Are you sure?, Do you want to spend " + Menu.RetryCost + " to retry this level?";
                                        List<String> Buttons = new List<string>();

                                        Buttons.Add("No");
                                        Buttons.Add("Yes");
                                        Guide.BeginShowMessageBox(OverRideName, MessageBoxText, Buttons, 0, MessageBoxIcon.None, new AsyncCallback(Menu.AskForPaidRestart), null);
            


                                    }

                            
                            }
                            else
                            CheckPoint.LoadStartPoint();
                        }
                      else
                        CheckPoint.LoadCheckPoint();
                    }
                    else
                        CheckPoint.LoadStartPoint();
                }   
            }

            // The double tap is consumed here. With a checkpoint, it restarts from the start point
            // whether or not the frame is static; in multiplayer this costs an attempt or asks to
            // pay. Without a checkpoint it does nothing.
            if (Gloable.parent.gameMouse.DoubleTap)
            {
                Gloable.parent.gameMouse.DoubleTap = false;
                Point mp = new Point((int)Gloable.parent.gameMouse.pos.X, (int)Gloable.parent.gameMouse.pos.Y);
                if (HUD.ResetArea.Contains(mp) && CheckPoint.HaveCheckpoint && GameMouse.HasTouchScreen)
                {
                    if (Multiplayer.Active)
                    {

                        if (Multiplayer.Session.AttemptsRemaing > 0)
                        {
                            Multiplayer.Session.AttemptsRemaing--;
                            CheckPoint.LoadStartPoint();

                        }
                        else

                            if (!Guide.IsVisible)
                        {
                            String OverRideName = "Are you sure?";
                            String MessageBoxText = "Are you sure?, Do you want to spend " + Menu.RetryCost + " to retry this level?";
                            List<String> Buttons = new List<string>();

                            Buttons.Add("No");
                            Buttons.Add("Yes");
                            Guide.BeginShowMessageBox(OverRideName, MessageBoxText, Buttons, 0, MessageBoxIcon.None, new AsyncCallback(Menu.AskForPaidRestart), null);



                        }


                    }
                    else
                        CheckPoint.LoadStartPoint();
                }
            }
            // Zeroed every frame. Only Steer sets it again, and update reads it for downforce.
            steerdir = 0;
            // The HUD flags are cleared and set again for each touched area so the HUD shows what
            // is held. Each touch is scaled into HUD coordinates. The controls are tested in
            // else-if order, so a point inside two areas counts only for the first, while steering
            // is tested separately.
            if (GameMouse.HasTouchScreen && Gloable.parent.gameMouse.TouchPoints.Count > 0)
            {
                HUD.IsAcc = false;
                HUD.IsBoosting = false;
                HUD.IsBrakeing = false;
                HUD.IsReversing = false;
                HUD.IsSteering = false;
                bool skip = false;
                Point checkpoint = new Point();
                for (int i = 0; i < Gloable.parent.gameMouse.TouchPoints.Count; i++)
                {
                    checkpoint.X =(int)( Gloable.parent.gameMouse.TouchPoints[i].Position.X*GameMouse.xscale);
                    checkpoint.Y = (int)(Gloable.parent.gameMouse.TouchPoints[i].Position.Y * GameMouse.yscale);

                    if (HUD.ReversAreaClick.Contains(checkpoint))
                    {
                        // Touching reverse or accelerate releases a static frame.
                        Body.Frame_body.IsStatic = false;
                        HUD.IsReversing = true;
                        Reverse();}
                    else if (HUD.BrakeAreaClick.Contains(checkpoint))
                    {
                        Break(1f);
                        HUD.IsBrakeing=true;
                    }
                    else if (HUD.BoostAreaClick.Contains(checkpoint))
                    {
                        // Boost needs BoostPower above 1. This only raises the flag; Accelerate
                        // spends the timer.
                        if (BoostPower > 1)
                        {
                            Isboosting = true;
                            HUD.IsBoosting = true;
                        }
                    }
                    else if (HUD.AccAreaClick.Contains(checkpoint))
                    {
                        Body.Frame_body.IsStatic = false;
                        HUD.IsAcc = true;
                        Accelerate(1f,dt);
                    }
                    // Once steering starts, the same touch id keeps steering even outside the
                    // area. The amount is the finger's offset from the area centre divided by 80
                    // and clamped, so 40 px right gives 0.5 and 120 px left gives -1.
                    if (HUD.SteerAreaClick.Contains(checkpoint) || (IsSteering && steerId== Gloable.parent.gameMouse.TouchPoints[i].Id))
                    {
                        IsSteering = true;
                        HUD.IsSteering = true;
                        steerId = Gloable.parent.gameMouse.TouchPoints[i].Id;
                        float amount = checkpoint.X - (HUD.SteerArea.X + (HUD.SteerArea.Width * 0.5f));
                        Steer(MathHelper.Clamp(amount / fullstearamount, -1, 1),dt);
                        // A forward lean with both Grav flags set and a Gravity upgrade pushes the
                        // frame along its own Y axis with Value1 × mass. The resulting
                        // acceleration does not depend on the vehicle's mass.
                        if(amount>0)
                        if (GravitUpgrade != -1 && (GravLeft == true && GravRight == true) == true)
                            Body.Frame_body.ApplyForce(
                                           Vector2.Transform(new Vector2(0, (CurrentStats.InstalledUpgrades[GravitUpgrade].Value1 * Body.Frame_body.Mass)), Matrix.CreateRotationZ(Body.Frame_body.Rotation)));
                        // Marks that some touch steered. If none did, tracking is dropped so a new
                        // finger in the steer area can take over.
                        skip = true;
                    
                    }
                }
                if(!skip)
                {
                    steerId = -1;
                    IsSteering = false;
                    
                }
                 
            }
            else
            {
                steerId = -1;
                IsSteering = false;
            }
            // Any click or touch marks the keyboard tutorials as seen and hides them.
            if (Gloable.parent.gameMouse.Clicked_Left() || Gloable.parent.gameMouse.TouchPoints.Count > 0)
            {
                Stats.ShowenKeyboardTutorial = true;
                Stats.ShowKeyboardTutoirals = false;
                if (BoostPower > 0)
                {
                    Stats.ShowenKeyboardBoostTutorial = true;
                    Stats.ShowenKeyboardTutorial = true;
                }
            }
            // Only the press edge of Up, W or LeftControl (down now, up last frame) releases a
            // static frame; holding the key does not.
            if (Gloable.parent.kb.IsKeyDown(Keys.Up) && Gloable.parent.lastkb.IsKeyUp(Keys.Up))
            {
                Body.Frame_body.IsStatic = false;
            }
            if ((Gloable.parent.kb.IsKeyDown(Keys.W) & Gloable.parent.lastkb.IsKeyUp(Keys.W)) || (Gloable.parent.kb.IsKeyDown(Keys.LeftControl) && Gloable.parent.lastkb.IsKeyUp(Keys.LeftControl)))
            {
                Body.Frame_body.IsStatic = false;
            }
            // Space boosts and accelerates, while Up and W accelerate without boost.
            if (Gloable.parent.kb.IsKeyDown(Keys.Space))
            {
                if (BoostPower > 1)
                {
                    Isboosting = true;
                }

                Accelerate(1f,dt);
            }
            else if (Gloable.parent.kb.IsKeyDown(Keys.Up)|| Gloable.parent.kb.IsKeyDown(Keys.W))
                Accelerate(1f,dt);

            // While the frame is static, keyboard reverse, steering and braking are ignored, as
            // are the pose return and the boost sound update below.
            if (Body.Frame_body.IsStatic)
                return;

            if(Gloable.parent.kb.IsKeyDown(Keys.LeftControl))
                Reverse();
           
            // Because of the else, Left or A wins over Right or D when both are held.
            if (Gloable.parent.kb.IsKeyDown(Keys.Left) || Gloable.parent.kb.IsKeyDown(Keys.A))
                Steer(-1,dt);
            else
            if(Gloable.parent.kb.IsKeyDown(Keys.Right) || Gloable.parent.kb.IsKeyDown(Keys.D))
            {
                Steer(1,dt);
                if (GravitUpgrade != -1 && (GravLeft == true && GravRight == true) == true)
                    Body.Frame_body.ApplyForce(
                                   Vector2.Transform(new Vector2(0, (CurrentStats.InstalledUpgrades[GravitUpgrade].Value1 * Body.Frame_body.Mass)), Matrix.CreateRotationZ(Body.Frame_body.Rotation)));
            }
            if (Gloable.parent.kb.IsKeyDown(Keys.Down) || Gloable.parent.kb.IsKeyDown(Keys.S))
               Break(1);

            // With no steering this frame, a lean pose moves once to its matching to_base
            // animation; any other pose is left as it is.
            if (HaveSteered == false)
            {
                if (CurrentStats.Type == VehicleType.Buggie)
                {
                    if (LastAnimationState == "buggy_lean_backward")
                    {
                        RiderState.SetAnimation(0, "buggy_lean_backward_to_base", false);
                        LastAnimationState = "buggy_lean_backward_to_base";
                    }
                    else if (LastAnimationState == "buggy_lean_forward")
                    {
                        RiderState.SetAnimation(0, "buggy_lean_forward_to_base", false);
                        LastAnimationState = "buggy_lean_forward_to_base";
                    }

                }
                else
                {
                    if (LastAnimationState == "lean_backward")
                    {
                        RiderState.SetAnimation(0, "lean_backward_to_base", false);
                        LastAnimationState = "lean_backward_to_base";
                    }
                    else if (LastAnimationState == "lean_forward")
                    {
                        RiderState.SetAnimation(0, "lean_forward_to_base", false);
                        LastAnimationState = "lean_forward_to_base";
                    }
                }
            } 
            // Boost counts only while accelerating. The boost sound is played or paused every
            // frame to match.
            if (!IsAccelerating)
                Isboosting = false;
            if (Isboosting)
                SoundSystem.EffectsSystemClass.BoostEffect.Play();
            else
                SoundSystem.EffectsSystemClass.BoostEffect.Pause();

        }
        /// <summary>
        /// Set by Steer and cleared at the start of HandleInputs.
        /// </summary>
        bool HaveSteered;
        /// <summary>
        /// Id of the touch that is steering, or -1 when none is.
        /// </summary>
        int steerId;
        bool IsSteering = false;
        public float steerdir;
        float steartimer;
 
        /// <summary>
        /// Tilts the frame with an angular impulse: a negative amount leans backward and a positive
        /// one forward. Starting from zero spin the amount is tripled, because Math.Sign(0) differs
        /// from the amount's sign. With Handling 10, amount 0.5 and spin 0.2 in the same direction,
        /// the impulse is 10 × 1.5 × 0.8 × 0.5 = 6 times FramRateCap.
        /// </summary>
        public void Steer(float amount,float dt)
        {
            HaveSteered = true;
            if(CurrentStats.Type ==VehicleType.Buggie)
            {
                if (amount < 0&& LastAnimationState!="buggy_lean_backward")
                {
                    RiderState.SetAnimation(0, "buggy_lean_backward", false);
                    LastAnimationState = "buggy_lean_backward";

                }
                if (amount > 0 && LastAnimationState != "buggy_lean_forward")
                {
                    RiderState.SetAnimation(0, "buggy_lean_forward", false);
                    LastAnimationState = "buggy_lean_forward";
                }

            }
            else
            {
                 if (amount < 0&& LastAnimationState!= "lean_backward")
                {
                    RiderState.SetAnimation(0, "lean_backward", false);
                    LastAnimationState = "lean_backward";

                }
                  if (amount > 0 && LastAnimationState!= "lean_forward")
                  {
                      RiderState.SetAnimation(0, "lean_forward", false);
                      LastAnimationState = "lean_forward";
                  }
            }
            // steerdir is stored after clamping but before the multipliers below.
            amount = MathHelper.Clamp(amount, -1, 1);
            steerdir = amount;
            // Steering against the current spin is tripled, so the frame reverses its rotation
            // faster.
            if (Math.Sign(Body.Frame_body.AngularVelocity) != Math.Sign(amount))
                amount *= 3;
            // Leaning toward the airborne side while only the other wheel is grounded doubles the
            // amount.
            if (amount > 0 && LeftWheelGround && !RightWheelGround)
                amount *= 2;
            if (amount < 0 && RightWheelGround && !LeftWheelGround)
                amount *= 2;
            // The cap is applied after the multipliers, so for a non-buggy on both wheels a
            // forward lean never exceeds 0.3 unless the frame moves left faster than 50.
            if(CurrentStats.Type!=VehicleType.Buggie &&LeftWheelGround&&RightWheelGround&& amount >0&&Body.Frame_body.LinearVelocity.X>-50)
                amount = Math.Min(amount, 0.3f);
            // Below 1 rad/s, the impulse grows as spin falls, up to 1.5 × Handling at rest; from 1
            // rad/s upward it is Handling alone.
            if (Math.Abs(Body.Frame_body.AngularVelocity) < 1)

                Body.Frame_body.ApplyAngularImpulse(CurrentStats.Handling * 1.5f * (1 - Math.Abs(Body.Frame_body.AngularVelocity)) * amount * Game1.FramRateCap
                    );
            else
            Body.Frame_body.ApplyAngularImpulse(CurrentStats.Handling * amount *Game1.FramRateCap
                );
        }
        bool IsAccelerating = false;
        /// <summary>
        /// Applies drive torque for one frame. The boost factor is 1 normally, or BoostPower while
        /// boosting with time left, which drains boosttimer by dt. When the timer reaches 0,
        /// Isboosting drops, which stops the flames and the sound later this frame.
        /// </summary>
        private void Accelerate(float amount,float dt)
        {
            float boost = 1;
            IsAccelerating = true;
            if (Isboosting)
            {
                if (boosttimer <= 0)
                {
                    Isboosting = false;
                }
                else
                {
                    boosttimer -= dt;
                    boost = BoostPower;
                }
            }
                amount *= 2.7f;

            if (CurrentStats.Is4WheelDrive)
            {
                // Counts the grounded wheels. Torque per wheel is divided by this count so the
                // total is the same whether one wheel or both touch.
                int Powered = 0;

                if (ActualRightWheelGrounded)
                    Powered++;
                if (AcutailLeftWheelGrounded)
                    Powered++;
                   
                float xampl = 1.1f;
                float damp = 1.1f;
                // On a buggy, a wheel turning slower than 0.01 (or backward) gets a factor of 15
                // instead of 1.1 to get it moving.
                if(CurrentStats.Type==VehicleType.Buggie)
                {
                    if (Body.Wheel1_body.AngularVelocity < 0.01f)
                        xampl = 15f;
                    if (Body.Wheel2_body.AngularVelocity < 0.01f)
                        damp = 15f;
                }
              

                if (Powered > 0)
                {
                    if (AcutailLeftWheelGrounded)
                    {
                        // Full torque only applies below CurrentStats.TopSpeed in signed angular
                        // velocity; at or above it, only 10 is applied. For example, Power 100
                        // with amount 1 gives 1.1 × 270 / 2 = 148.5 × FramRateCap per wheel when
                        // both wheels are grounded.
                        if (Body.Wheel1_body.AngularVelocity < CurrentStats.TopSpeed)
                            Body.Wheel1_body.ApplyTorque(xampl * amount * boost * CurrentStats.Gears[currentgear].Power / Powered *Game1.FramRateCap);
                        else
                            Body.Wheel1_body.ApplyTorque(10);
                    }
                    if (ActualRightWheelGrounded)
                    {
                        if (Body.Wheel2_body.AngularVelocity < CurrentStats.TopSpeed)
                            Body.Wheel2_body.ApplyTorque(damp * amount * boost * CurrentStats.Gears[currentgear].Power / Powered * Game1.FramRateCap);
                        else
                            Body.Wheel2_body.ApplyTorque(10);
                    }
                }
            }
            else
            {
                // Without four-wheel drive only Wheel1 is driven: 270 × Power × boost ×
                // FramRateCap when grounded, and a small torque of 1 when it is not.
                if (AcutailLeftWheelGrounded)
                {
                    if (Body.Wheel1_body.AngularVelocity < CurrentStats.TopSpeed)
                        Body.Wheel1_body.ApplyTorque(boost * CurrentStats.Gears[currentgear].Power * amount * Game1.FramRateCap);
                    else
                        Body.Wheel1_body.ApplyTorque(10);
                }
                else
                    Body.Wheel1_body.ApplyTorque(1f);
            }
        }
       
        /// <summary>
        /// Drives Wheel1 backward until its speed reaches ReversGear.Max × TopSpeed. For example,
        /// 0.2 × 80 stops adding torque at 16. Grounding here uses the 0.4 s LeftWheelGround flag.
        /// </summary>
        public void Reverse()
        {
            float absmax = Math.Abs(Body.Wheel1_body.AngularVelocity);
            if (absmax < CurrentStats.ReversGear.Max * CurrentStats.TopSpeed)
            {
                if (LeftWheelGround)
                    Body.Wheel1_body.ApplyTorque(CurrentStats.ReversGear.Power * -1f* Game1.FramRateCap);
                else
                    Body.Wheel1_body.ApplyTorque(-10);
            }
        }
        /// <summary>
        /// Stops both wheels dead and raises their inertia so they are slow to spin again. amount
        /// is not used. HandleInputs restores inertia at the start of the next frame.
        /// </summary>
        public void Break(float amount)
        {
            Body.Wheel1_body.MomentOfInertia = BreakConstiucen;
            Body.Wheel2_body.MomentOfInertia = BreakConstiucen;
            Body.Wheel1_body.AngularVelocity = 0;
            Body.Wheel2_body.AngularVelocity= 0;

        }
        /// <summary>
        /// Knocks the rider off and pushes the frame at a point 150 px left of its centre so it
        /// spins, then throws the torso. The forces are scaled by mass.
        /// </summary>
        private void Exsplode()
        {
            Gloable.parent.camera.ShakeCam(0.2f, 200f);
            Body.KnockRiderOffBike();
            Body.Frame_body.ApplyForceAtLocalPoint(new Vector2(100, -300) * Body.Frame_body.Mass, new Vector2(-150, 0));
            Body.Rider._Torso_Body.ApplyForce(new Vector2(1150, -3600) * Body.Rider._Torso_Body.Mass);
            Gloable.parent.LastPad1 = Gloable.parent.Pad1;
            SoundSystem.EffectsSystemClass.BoostEffect.Pause();
        }
        /// <summary>
        /// Total frame rotation saved while the frame is static or both wheels touch.
        /// </summary>
        public float lastGroundRot;
         /// <summary>
         /// Runs once per frame after input. The Spine rider advances by the game's elapsed
         /// milliseconds rather than by dt.
         /// </summary>
         public void update(float dt)
        {

            //animations
            RiderState.Update((float)Gloable.parent.GloableTimeSpan.ElapsedGameTime.TotalMilliseconds / 1000);
            RiderState.Apply(Rider);
            Rider.UpdateWorldTransform();
            AnimationStage = RiderState.GetCurrent(0);
            //update boostframe
            BoostFlamesFrame += dt * 20;
            if(BoostFlamesFrame>=4)
            {
                BoostFlamesFrame = 0;
            }

            // The land animation plays only on the update where both wheels become grounded after
            // not both being grounded.
            if (LeftWheelGround && RightWheelGround)
            {
                if(wasground==false)
                {
                    if (CurrentStats.Type == VehicleType.Buggie)
                    {
                        RiderState.SetAnimation(0, "buggy_land", false);
                        LastAnimationState = "buggy_land";
                                  
                    }
                    else
                    {
                        RiderState.SetAnimation(0, "land", false);
                        LastAnimationState = "land";
                    }
                }
                wasground = true;
            }
            else
            {
                  wasground = false;
            }
            //grav clear

            GravlTimer += dt;
            // Each wheel contact zeroes its timer; after 0.3 s without contact the Grav flag
            // clears. Downforce below is applied along the frame's own Y axis and is not scaled by
            // mass.
            GravrTimer += dt;
            if (GravlTimer > 0.3f)
                GravLeft = false;
            if (GravrTimer > 0.3f)
                GravRight = false;

            if ((Body.Frame_body.IsStatic == false && GravLeft == true && GravRight == true &&
                steerdir > 0f))
                Body.Frame_body.ApplyForce(Vector2.Transform(new Vector2(0, CurrentStats.downforce), Matrix.CreateRotationZ(Body.Frame_body.Rotation)));
            //handeling clear
            if (leftupdatecycles > 0)
                leftupdatecycles--;
            else
                AcutailLeftWheelGrounded = false;
            // Each side's flag lasts 3 update calls after that wheel's last contact.
            if (rightupdatecycles> 0)
                rightupdatecycles--;
            else
                ActualRightWheelGrounded = false;
            // Each timer counts down from the 0.4 s set at contact, and its flag clears on the
            // update after it reaches 0.
            if (Grounded)
                if (TimeSinceGrounded > 0)
                    TimeSinceGrounded -= dt;
                else
                    Grounded = false;

             if (AirGrounded)
                 if (TimeSinceAirGrounded > 0)
                     TimeSinceAirGrounded -= dt;
                 else
                     AirGrounded = false;
            if (LeftWheelGround)
                if (LeftWheelTimer > 0)
                    LeftWheelTimer -= dt;
                else
                    LeftWheelGround = false;
            if (RightWheelGround)
                if (RightWheelTimer > 0)
                    RightWheelTimer -= dt;
                else
                    RightWheelGround = false;
            // The gear is the first of gears 0 to 2 whose [Min, Max) range contains the 10-sample
            // average. With ranges [0,20), [20,40) and [40,80), an average of 25 gives gear 1. If
            // no range matches, the gear is unchanged.
            averagespd.Enqueue(Math.Abs(Body.Wheel1_body.AngularVelocity));
            if(averagespd.Count>10)
                averagespd.Dequeue();
            float averagevel = averagespd.Average();
            for (int i = 0; i < 3; i++)
            {
                if (averagevel >= CurrentStats.Gears[i].Min && averagevel < CurrentStats.Gears[i].Max)
                {
                    NextGear = i;
                    currentgear = NextGear;
                    break;
                }
            }
            

            float ptch = 0;

            aspd.Enqueue(Math.Abs(Body.Wheel1_body.Rotation));
            if (aspd.Count > 5)
                aspd.Dequeue();


            // Engine pitch is average wheel speed over top speed; for example, 40 / 80 gives 0.5.
            ptch = (averagevel) / CurrentStats.TopSpeed;
            if (Math.Abs(Body.Frame_body.LinearVelocity.X) > TopSpeed)
                TopSpeed = Math.Abs(Body.Frame_body.LinearVelocity.X);

            Gloable.parent.Window.Title = ptch.ToString() + " : " + currentgear.ToString() + " : Spd " + TopSpeed.ToString();
            Audio.engineclass.Update(ptch, dt, currentgear);

            if (Gloable.parent.Mode == RaceType.ScoreRush)
            {
                for (int i = 0; i < Scores.Length; i++)
                    Scores[i].Update(dt);
            }


                if (Body.Frame_body.IsStatic || (LeftWheelGround && RightWheelGround))
                    lastGroundRot = Body.Frame_body.TotalRotation;
        
                // Cleared at the end of each update. OnFrameCollison sets it during the physics
                // step, so it reads true only between a frame contact and the end of the next
                // update.
                FrameGround = false;
        }
        public bool FrameGround = false;
        /// <summary>
        /// Any frame contact in LongJump or Ball mode calls Trigger.CompleateLevel(-1). It also
        /// marks the vehicle as touching for 0.4 s and returns true so the contact is processed.
        /// </summary>
        bool OnFrameCollison(Geom geom1, Geom geom2, ContactList list)
        {
            if (Gloable.parent.Mode == RaceType.LongJump|| Gloable.parent.Mode== RaceType.Ball)
                Trigger.CompleateLevel(-1);
            FrameGround = true;
            AirGrounded = true;
            TimeSinceAirGrounded = 0.4f;
            return true;
        }
        bool OnWheelCollison(Geom geom1, Geom geom2, ContactList list)
        {
            // A geom tagged "wheel1" counts as the left wheel, and any other wheel geom counts as
            // the right. Each contact refreshes the 3-cycle, 0.4 s and 0.3 s state for that side.
            if ((geom1.Tag as string) == "wheel1")
            {
                AcutailLeftWheelGrounded = true;
                leftupdatecycles = 3;
                LeftWheelGround = true;
                LeftWheelTimer = 0.4f;
                GravlTimer = 0f;
                GravLeft = true;

            }
            else
            {
                rightupdatecycles = 3;
                ActualRightWheelGrounded = true;
                RightWheelGround = true;
                RightWheelTimer = 0.4f;
                GravrTimer = 0f;
                GravRight = true;
            }
            Grounded = true;
            TimeSinceGrounded = 0.4f;
            AirGrounded = true;
            TimeSinceAirGrounded = 0.4f;

            // Touching a geom tagged "hurt" knocks the rider off while they are on the bike.
            if (geom2.Tag != null && (geom2.Tag as string) == "hurt")
                if (Body.Rider.OnBike)
                    Body.KnockRiderOffBike();
            return true;

        }
        bool OnFrameCol(Geom geom1, Geom geom2, ContactList list)
        {

            return true;
        }
        float GravlTimer;
        float GravrTimer;
        float LeftWheelTimer, RightWheelTimer;
        /// <summary>
        /// A head contact counts only while on the bike, on a non-buggy, with a first-contact
        /// separation above 1.5 in magnitude. From the third counted hit on, a hit more than 2 s of
        /// game time after the last shield use spends the shield or knocks the rider off. For
        /// example, with a shield used at 10 s, a hit at 11 s is ignored and one at 12.5 s knocks
        /// the rider off.
        /// </summary>
        bool OnDeathCheck(Geom geom1, Geom geom2, ContactList list)
        {
            if (Body.Rider.OnBike&& CurrentStats.Type!= VehicleType.Buggie&& Math.Abs(list[0].Separation) > 1.5f)
            {
                NumberOfHits++;
                if (NumberOfHits > 2)
                {
                    if (Gloable.parent.GloableTimeSpan.TotalGameTime.TotalSeconds - timesincehit > 2)
                    {

                        if (HaveShield)
                        {
                            timesincehit = Gloable.parent.GloableTimeSpan.TotalGameTime.TotalSeconds;
                            Stats.NumberOfShields--;
                            HaveShield = false;

                        }
                        else

                            Body.KnockRiderOffBike();

                    }
                }
              
            }
            return true;
        }
        int NumberOfHits = 0;

        double timesincehit;
        /// <summary>
        /// Draws the body, then the flames while boosting. Each vehicle index has its own offset,
        /// which is rotated with the frame and subtracted from its position. Some vehicles draw two
        /// jets tilted ±0.01 rad.
        /// </summary>
        public void Draw(ref SpriteBatch sb)
        {
          Body.Draw(ref sb);
            if(Isboosting)
            {
                switch (Stats.selected_Vehicle)
                {
                    case (2):
                        sb.Draw(TextureList.Flames, Body.Frame_body.Position - (Vector2.Transform( new Vector2(230, -20), Matrix.CreateRotationZ(Body.Frame_body.Rotation))) - Gloable.parent.camera.pos, new Rectangle(55 * (int)BoostFlamesFrame, 0, 55, 27), Color.White, Body.Frame_body.Rotation-0.01f, Vector2.Zero, 1f, SpriteEffects.None, 0);
                        sb.Draw(TextureList.Flames, Body.Frame_body.Position - (Vector2.Transform(new Vector2(230, -25), Matrix.CreateRotationZ(Body.Frame_body.Rotation))) - Gloable.parent.camera.pos, new Rectangle(55 * (int)BoostFlamesFrame, 0, 55, 27), Color.White, Body.Frame_body.Rotation+0.01f, Vector2.Zero, 1f, SpriteEffects.None, 0);

                        break;
                    case (3):
                        sb.Draw(TextureList.Flames, Body.Frame_body.Position - (Vector2.Transform(new Vector2(160, 35), Matrix.CreateRotationZ(Body.Frame_body.Rotation))) - Gloable.parent.camera.pos, new Rectangle(55 * (int)BoostFlamesFrame, 0, 55, 27), Color.White, Body.Frame_body.Rotation, Vector2.Zero, 1f, SpriteEffects.None, 0);

                        break;
                    case (4):
                        sb.Draw(TextureList.Flames, Body.Frame_body.Position - (Vector2.Transform(new Vector2(190, 45), Matrix.CreateRotationZ(Body.Frame_body.Rotation))) - Gloable.parent.camera.pos, new Rectangle(55 * (int)BoostFlamesFrame, 0, 55, 27), Color.White, Body.Frame_body.Rotation, Vector2.Zero, 1f, SpriteEffects.None, 0);

                        break;
                    case (5):
                        sb.Draw(TextureList.Flames, Body.Frame_body.Position - (Vector2.Transform(new Vector2(210, 20), Matrix.CreateRotationZ(Body.Frame_body.Rotation))) - Gloable.parent.camera.pos, new Rectangle(55 * (int)BoostFlamesFrame, 0, 55, 27), Color.White, Body.Frame_body.Rotation-0.01f, Vector2.Zero, 1f, SpriteEffects.None, 0);

                        break;
                    case (6):
                        sb.Draw(TextureList.Flames, Body.Frame_body.Position - (Vector2.Transform(new Vector2(170, 40), Matrix.CreateRotationZ(Body.Frame_body.Rotation))) - Gloable.parent.camera.pos, new Rectangle(55 * (int)BoostFlamesFrame, 0, 55, 27), Color.White, Body.Frame_body.Rotation, Vector2.Zero, 1f, SpriteEffects.None, 0);
                        sb.Draw(TextureList.Flames, Body.Frame_body.Position - (Vector2.Transform(new Vector2(155, 14), Matrix.CreateRotationZ(Body.Frame_body.Rotation))) - Gloable.parent.camera.pos, new Rectangle(55 * (int)BoostFlamesFrame, 0, 55, 27), Color.White, Body.Frame_body.Rotation, Vector2.Zero, 1f, SpriteEffects.None, 0);
                        break;
                        case (7):
                        sb.Draw(TextureList.Flames, Body.Frame_body.Position - (Vector2.Transform(new Vector2(160, 22), Matrix.CreateRotationZ(Body.Frame_body.Rotation))) - Gloable.parent.camera.pos, new Rectangle(55 * (int)BoostFlamesFrame, 0, 55, 27), Color.White, Body.Frame_body.Rotation, Vector2.Zero, 1f, SpriteEffects.None, 0);
                        break;
                        case (8):
                        sb.Draw(TextureList.Flames, Body.Frame_body.Position - (Vector2.Transform(new Vector2(210, 5), Matrix.CreateRotationZ(Body.Frame_body.Rotation))) - Gloable.parent.camera.pos, new Rectangle(55 * (int)BoostFlamesFrame, 0, 55, 27), Color.White, Body.Frame_body.Rotation, Vector2.Zero, 1f, SpriteEffects.None, 0);
                        break;
                    default:
                          sb.Draw(TextureList.Flames, Body.Frame_body.Position - (Vector2.Transform( new Vector2(160, 25), Matrix.CreateRotationZ(Body.Frame_body.Rotation))) - Gloable.parent.camera.pos, new Rectangle(55 * (int)BoostFlamesFrame, 0, 55, 27), Color.White, Body.Frame_body.Rotation, Vector2.Zero, 1f, SpriteEffects.None, 0);
                        break;
                }
                
            
            }
            // On the bike the rider is drawn by DrawRider through Spine; off the bike the physics
            // rider is drawn here.
            if (!Body.Rider.OnBike)
                Body.Rider.Draw(ref sb, ref Gloable.parent.camera.pos);
        }
        float TimeSinceGrounded, TimeSinceAirGrounded;
        /// <summary>
        /// BoostCoolDown is the most boost time Reset fills from NOS. BoostPower multiplies drive
        /// torque while boosting; input requires it to be above 1.
        /// </summary>
        public float BoostCoolDown;
        public float BoostPower;
        public void DrawMorphZone(ref SpriteBatch sb)
        {
            if (RegionClass.InMorphRegion)
            {
                // The icon goes 250 px above the frame when the front shock sits more than 260 px
                // below the camera top, and 180 px below the frame otherwise.
                if (Body.FrontShock_body.Position.Y - 250 - Gloable.parent.camera.pos.Y > 10)
                    sb.Draw(Gloable.parent.PhoneIcon, Body.Frame_body.Position - new Vector2(60, 250) - Gloable.parent.camera.pos, Color.White);
                else
                    sb.Draw(Gloable.parent.PhoneIcon, Body.Frame_body.Position + new Vector2(-60, 180) - Gloable.parent.camera.pos, Color.White);



            }
        }
        public Vector2 rcenter = new Vector2(-33, 46);

        /// <summary>
        /// Places the Spine rider on screen at (frame position − camera + rotated per-vehicle
        /// offset) × Zoom. A shift is added from Menu.ClampLerp, whose argument (Zoom − 0.8) × 5 is
        /// 0 at zoom 0.8 and 1 at zoom 1.0. Vehicles not listed in the switch use a zero offset.
        /// </summary>
        public void DrawRider()
        {

            SpineRender.Rotation = Body.Frame_body.Rotation;
            SpineRender.Scale = Game1.Zoom;
            Vector2 offset = Vector2.Zero;
            switch (Stats.selected_Vehicle)
            {
                case (2):
                    offset = new Vector2(36, 120);
                    break;
                case (3):
                    offset = new Vector2(10, 0);
                        break;
                case (4):
                    offset = -new Vector2(12, 25);
                        break;
                case (5):
                        offset = new Vector2(40,86);
                        break;
                 case (6):
                        offset = new Vector2(20, 18);
                        break;
                 case (7):
                        offset = new Vector2(8, -10);
                        break;
                 case (8):
                        offset = new Vector2(30, 85);
                        break;
            }
            offset =Vector2.Transform(offset, Matrix.CreateRotationZ(Body.Frame_body.Rotation));
            Rider.X = ((Body.Frame_body.Position.X - Gloable.parent.camera.pos.X + offset.X) * Game1.Zoom) + Menu.ClampLerp(128, 0, (Game1.Zoom - 0.8f) * 5);
            Rider.Y = ((Body.Frame_body.Position.Y - Gloable.parent.camera.pos.Y + offset.Y) * Game1.Zoom) + Menu.ClampLerp(72, 0, (Game1.Zoom - 0.8f) * 5);
            SpineRender.Begin();
            SpineRender.Draw(Rider,rcenter);
            SpineRender.End();
        
        }
        public void Give_Damage(float amount,bool slowdonw)
        { 
        
        }
    }
}
