/*
 * Builds a vehicle with two wheels in the Farseer simulator, ties a PlayerBody rider onto it, and
 * draws its parts relative to the camera. Build picks a layout from the player's selected vehicle
 * number and calls the part creators for the rear shock, front shock, wheels and polygon frame. It
 * then links the parts with revolute and angle-limit joints and pins the rider's torso and limbs
 * to the frame. Every part and joint goes into the shared simulator reached through
 * Gloable.parent, and the fields holding them are what RemoveBike and KnockRiderOffBike later take
 * back out. Rider must be assigned before Build, and Build must run before Draw, which reads the
 * bodies Build made.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Dynamics.Joints;
using FarseerGames.FarseerPhysics.Dynamics.Springs;
using FarseerGames.FarseerPhysics.Controllers;
using FarseerGames.FarseerPhysics.Factories;

namespace RenleNex_2_The_Rise_Of_The
{
    /// <summary>
    /// Holds one vehicle's physics parts, joints and rider link in separate fields rather than a
    /// collection, so each part has its own Body, Geom, size and centre slot that Draw and the
    /// removal methods read by name.
    /// </summary>
    public class VehicleBody
    {
        /// <summary>
        /// Must be set before Build, which joins Rider._Torso_Body and the limb bodies to the frame
        /// and turns off the leg geoms' collisions; KnockRiderOffBike clears Rider.OnBike through
        /// it.
        /// </summary>
        public PlayerBody Rider;   //The Body of the player
        private Vector2 startLoc = Vector2.Zero;
        private List<Vector2> jpoints = new List<Vector2>();
        //Parts-------------------
        public Body Frame_body;
        /// <summary>
        /// Polygon geom of the frame, built from the sprite outline in CreateFrame and tagged
        /// "bike" in Build; like every bike part it sits in collision category Cat10.
        /// </summary>
        public FarseerGames.FarseerPhysics.Collisions.Geom Frame_Collision_Detector;
        Vector2 Frame_Size;
        /// <summary>
        /// Centroid of the outline vertices rather than half the sprite size; Draw uses it as the
        /// rotation origin for both T_Body and the vehicle-4 back sprite.
        /// </summary>
        Vector2 Frame_Center;

        public Body RearShock_body;
        FarseerGames.FarseerPhysics.Collisions.Geom RearShock_Collision_Detector;
        Vector2 RearShock_Size;
        /// <summary>
        /// Half the sprite size, used only as the draw origin; unlike the physics radius it keeps
        /// fractional halves, so a 33-pixel sprite gives 16.5 here.
        /// </summary>
        Vector2 RearShock_Center;

        public Body FrontShock_body;
        FarseerGames.FarseerPhysics.Collisions.Geom FrontShock_Collision_Detector;
        Vector2 FrontShock_Size;
        Vector2 FrontShock_Center;

        public Body Wheel1_body;
        public FarseerGames.FarseerPhysics.Collisions.Geom Wheel1_Collision_Detector;
        Vector2 Wheel1_Size;
        /// <summary>
        /// Both wheel centres come from the same tire sprite, so they always hold the same value.
        /// </summary>
        Vector2 Wheel1_Center;

        public Body Wheel2_body;
        public FarseerGames.FarseerPhysics.Collisions.Geom Wheel2_Collision_Detector;
        Vector2 Wheel2_Size;
        Vector2 Wheel2_Center;
        //KnockOff BikeCheck
        Body Death_Body;
        /// <summary>
        /// Circle geom of Death_Body made by CreateDeathCheck; it shares the bike's Cat10 category
        /// and collision mask.
        /// </summary>
        FarseerGames.FarseerPhysics.Collisions.Geom Death_Col;
        Vector2 Death_Center;
        //Random for colls
        Random rd = new Random();
        // Joints-----------------
        FarseerGames.FarseerPhysics.Dynamics.Joints.AngleLimitJoint DiskBreak1;
        FarseerGames.FarseerPhysics.Dynamics.Joints.AngleLimitJoint DiskBreak2;
        /// <summary>
        /// rj1 and rj2 hinge the rear and front shocks to the frame, and rj4 and rj5 hinge each
        /// wheel to its shock; there is no rj3.
        /// </summary>
        FarseerGames.FarseerPhysics.Dynamics.Joints.RevoluteJoint rj1;
        FarseerGames.FarseerPhysics.Dynamics.Joints.RevoluteJoint rj2;
        FarseerGames.FarseerPhysics.Dynamics.Joints.RevoluteJoint rj4;
        FarseerGames.FarseerPhysics.Dynamics.Joints.RevoluteJoint rj5;

        /// <summary>
        /// alj1 and alj2 bound the angle between the frame and each shock, with limits set per
        /// layout in Build; alj3 holds the rider's torso at a fixed angle to the frame.
        /// </summary>
        FarseerGames.FarseerPhysics.Dynamics.Joints.AngleLimitJoint alj1;
        FarseerGames.FarseerPhysics.Dynamics.Joints.AngleLimitJoint alj2;
        FarseerGames.FarseerPhysics.Dynamics.Joints.AngleLimitJoint alj3;

        /// <summary>
        /// aj2 to aj10 hold the rider's head, arms and legs at a target angle of 0 to the body part
        /// each is joined to; KnockRiderOffBike removes them, so the limbs are then free to swing.
        /// </summary>
        FarseerGames.FarseerPhysics.Dynamics.Joints.AngleJoint aj2;
        FarseerGames.FarseerPhysics.Dynamics.Joints.AngleJoint aj3;
        FarseerGames.FarseerPhysics.Dynamics.Joints.AngleJoint aj4;
        FarseerGames.FarseerPhysics.Dynamics.Joints.AngleJoint aj5;
        FarseerGames.FarseerPhysics.Dynamics.Joints.AngleJoint aj6;
        FarseerGames.FarseerPhysics.Dynamics.Joints.AngleJoint aj7;
        FarseerGames.FarseerPhysics.Dynamics.Joints.AngleJoint aj8;
        FarseerGames.FarseerPhysics.Dynamics.Joints.AngleJoint aj9;
        FarseerGames.FarseerPhysics.Dynamics.Joints.AngleJoint aj10;

        /// <summary>
        /// The single pin between the rider's torso and the frame; removing it is what frees the
        /// rider from the bike.
        /// </summary>
        FarseerGames.FarseerPhysics.Dynamics.Joints.RevoluteJoint Rider_To_Bike_J1;
        FarseerGames.FarseerPhysics.Dynamics.Springs.LinearSpring as1;
        FarseerGames.FarseerPhysics.Dynamics.Springs.LinearSpring as2;
        //Textures-----------------                   
        Texture2D Player;
        /// <summary>
        /// Static, so it is shared by every VehicleBody; only Build's case 4 loads it and only
        /// Draw's vehicle-4 branch draws it.
        /// </summary>
        static Texture2D Back;
        //--------------Methods-------------------

        #region Constructores

        #region Rear Shock
        private void CreateRearShock(Vector2 Pos1, int mass, Texture2D sprite)
        {

            // this is very important
            RearShock_Size = new Vector2(sprite.Width, sprite.Height);
            // Makes the rear shock as a dynamic circle body and a 64-sided circle geom sized from
            // the sprite width, places it at Pos1 and registers both with the simulator. The shock
            // never touches anything itself and only carries the hinges rj1 (to the frame) and rj4
            // (to the rear wheel). sprite.Width / 2 is integer division: a 33-pixel sprite gives
            // radius 16 while RearShock_Center is 16.5.
            RearShock_Center = RearShock_Size / 2;
            RearShock_body = FarseerGames.FarseerPhysics.Factories.BodyFactory.Instance.CreateCircleBody(sprite.Width / 2, mass);
            RearShock_Collision_Detector = FarseerGames.FarseerPhysics.Factories.GeomFactory.Instance.CreateCircleGeom(RearShock_body, sprite.Width / 2, 64);
            RearShock_body.Position = Pos1;
            RearShock_body.IsStatic = false;
            // Add the Geom which are needed for collision detection
            Gloable.parent.physicsSimulator.Add(RearShock_body);
            Gloable.parent.physicsSimulator.Add(RearShock_Collision_Detector);

            // The category is set after Add; the empty CollidesWith mask plus CollisionEnabled
            // false keep this geom out of every contact with any other geom.
            RearShock_Collision_Detector.CollisionCategories = CollisionCategory.Cat10;//The bike 
            RearShock_Collision_Detector.CollidesWith = CollisionCategory.None;
            RearShock_Collision_Detector.CollisionEnabled = false;
        }
        //---------
        #endregion
        #region FrontShock

        private void CreateFrontShock(Vector2 Pos1, int mass, Texture2D sprite)
        {

            // this is very important
            FrontShock_Size = new Vector2(sprite.Width, sprite.Height);
            // Same construction as CreateRearShock for the front shock, except the body is turned
            // to -0.3 radians before it is registered; that value matches the -0.3 bound passed to
            // alj2 in every Build layout.
            FrontShock_Center = FrontShock_Size / 2;
            FrontShock_body = FarseerGames.FarseerPhysics.Factories.BodyFactory.Instance.CreateCircleBody(sprite.Width / 2, mass);
            FrontShock_Collision_Detector = FarseerGames.FarseerPhysics.Factories.GeomFactory.Instance.CreateCircleGeom(FrontShock_body, sprite.Width / 2, 64);
            FrontShock_body.Position = Pos1;
            FrontShock_body.IsStatic = false;
            FrontShock_body.Rotation = -.3f;
            // Add the Geom which are needed for collision detection

            Gloable.parent.physicsSimulator.Add(FrontShock_body);
            Gloable.parent.physicsSimulator.Add(FrontShock_Collision_Detector);

            FrontShock_Collision_Detector.CollisionCategories = CollisionCategory.Cat10;//The bike 
            FrontShock_Collision_Detector.CollidesWith = CollisionCategory.None;
            // Like the rear shock, the front shock takes part in no contacts; the wheel hinged
            // under it does.
            FrontShock_Collision_Detector.CollisionEnabled = false;
        }
        #endregion
        #region Wheels

        /// <summary>
        /// Creates both wheels from one tire sprite, so they share radius, mass and draw origin;
        /// Pos1 is the rear wheel, later hinged to the rear shock by rj4, and Pos2 the front one,
        /// hinged to the front shock by rj5. Both bodies are built and placed before either is
        /// added to the simulator. Both geoms then go in Cat10 and collide with Cat2 to Cat31
        /// except Cat10. Leaving Cat10 out stops the wheels hitting the frame, the shocks and each
        /// other; Cat1 is left out too.
        /// </summary>
        private void CreateWheels(Vector2 Pos1,Vector2 Pos2, int mass, Texture2D sprite)
        {
            //Wheel1------------------------------
            // this is very important
            Wheel1_Size = new Vector2(sprite.Width, sprite.Height);
            Wheel1_Center = Wheel1_Size / 2;
            Wheel1_body = FarseerGames.FarseerPhysics.Factories.BodyFactory.Instance.CreateCircleBody(sprite.Width / 2, mass);
            // 32 edges for the wheel outline, half the shocks' count; the radius again uses
            // integer halving of the sprite width.
            Wheel1_Collision_Detector = FarseerGames.FarseerPhysics.Factories.GeomFactory.Instance.CreateCircleGeom(Wheel1_body, sprite.Width / 2, 32);
            Wheel1_body.Position = Pos1;
            Wheel1_body.IsStatic = false;



            //Wheel2------------------------------
            // this is very important
            Wheel2_Size = new Vector2(sprite.Width, sprite.Height);
            Wheel2_Center = Wheel2_Size / 2;
            Wheel2_body = FarseerGames.FarseerPhysics.Factories.BodyFactory.Instance.CreateCircleBody(sprite.Width / 2, mass);
            Wheel2_Collision_Detector = FarseerGames.FarseerPhysics.Factories.GeomFactory.Instance.CreateCircleGeom(Wheel2_body, sprite.Width / 2, 32);
            Wheel2_body.Position = Pos2;
            Wheel2_body.IsStatic = false;
            // Add the Geom which are needed for collision detection
            Gloable.parent.physicsSimulator.Add(Wheel1_body);
            Gloable.parent.physicsSimulator.Add(Wheel1_Collision_Detector);
            Gloable.parent.physicsSimulator.Add(Wheel2_body);
            Gloable.parent.physicsSimulator.Add(Wheel2_Collision_Detector);
            //------------------------------

            Wheel1_Collision_Detector.CollisionCategories = CollisionCategory.Cat10;//The bike 
            // Every category but Cat1 and Cat10. The same mask is repeated for Wheel2, the frame
            // and the Death_Col geom, so a change to which layers the bike hits has to be made in
            // all four places.
            Wheel1_Collision_Detector.CollidesWith =
                CollisionCategory.Cat2 |
                CollisionCategory.Cat3 |
                CollisionCategory.Cat4 |
                CollisionCategory.Cat5 |
                CollisionCategory.Cat6 |
                CollisionCategory.Cat7 |
                CollisionCategory.Cat8 |
                CollisionCategory.Cat9 |
                CollisionCategory.Cat11 |
                CollisionCategory.Cat12 |
                CollisionCategory.Cat13 |
                CollisionCategory.Cat14 |
                CollisionCategory.Cat15 |
                CollisionCategory.Cat16 |
                CollisionCategory.Cat17 |
                CollisionCategory.Cat18 |
                CollisionCategory.Cat19 |
                CollisionCategory.Cat20 |
                CollisionCategory.Cat21 |
                CollisionCategory.Cat22 |
                CollisionCategory.Cat23 |
                CollisionCategory.Cat24 |
                CollisionCategory.Cat25 |
                CollisionCategory.Cat26 |
                CollisionCategory.Cat27 |
                CollisionCategory.Cat28 |
                CollisionCategory.Cat29 |
                CollisionCategory.Cat30 |
                CollisionCategory.Cat31;
            Wheel2_Collision_Detector.CollisionCategories = CollisionCategory.Cat10;//The bike 
            Wheel2_Collision_Detector.CollidesWith =
                CollisionCategory.Cat2 |
                CollisionCategory.Cat3 |
                CollisionCategory.Cat4 |
                CollisionCategory.Cat5 |
                CollisionCategory.Cat6 |
                CollisionCategory.Cat7 |
                CollisionCategory.Cat8 |
                CollisionCategory.Cat9 |
                CollisionCategory.Cat11 |
                CollisionCategory.Cat12 |
                CollisionCategory.Cat13 |
                CollisionCategory.Cat14 |
                CollisionCategory.Cat15 |
                CollisionCategory.Cat16 |
                CollisionCategory.Cat17 |
                CollisionCategory.Cat18 |
                CollisionCategory.Cat19 |
                CollisionCategory.Cat20 |
                CollisionCategory.Cat21 |
                CollisionCategory.Cat22 |
                CollisionCategory.Cat23 |
                CollisionCategory.Cat24 |
                CollisionCategory.Cat25 |
                CollisionCategory.Cat26 |
                CollisionCategory.Cat27 |
                CollisionCategory.Cat28 |
                CollisionCategory.Cat29 |
                CollisionCategory.Cat30 |
                CollisionCategory.Cat31;
        }
        #endregion
        #region Frame

        /// <summary>
        /// Builds the frame as a polygon body traced from the sprite's pixels, with a cache keyed
        /// by name so the texture is read back only the first time a given name is built. The
        /// outline supplies the collision polygon, the centroid used for drawing and the vertices
        /// for the moment of inertia. After the body and geom are registered, the method sets the
        /// collision mask, recomputes the inertia by vehicle type and tags the body "f".
        /// </summary>
        private void CreateFrame(Vector2 Pos, int mass, Texture2D sprite, string name)
        {
            Frame_Size = new Vector2(sprite.Width, sprite.Height);

            // This local hides the List<Vector2> field of the same name; nothing in this method
            // touches the field.
            Vertices jpoints;

            // The cache is keyed by name alone, so a different sprite passed under a name already
            // stored reuses the first outline. Build uses "frame0" to "frame8" and "frame", which
            // gives each layout its own entry.
            if (!Texture2DSpriteDataWorkaround.GetPart(name, out jpoints))
            {
                // One uint per pixel, read straight from the texture; a 200 by 80 sprite gives
                // 16000 values, which CreatePolygon turns into the outline vertices.
                uint[] jdata = new uint[sprite.Width * sprite.Height];
                sprite.GetData<uint>(jdata);
                jpoints = Vertices.CreatePolygon(jdata, sprite.Width, sprite.Height);
                Texture2DSpriteDataWorkaround.AddPart(name, jpoints);
            }

            // Taken from the vertices, not from Frame_Size, so the draw origin follows the traced
            // shape even when the sprite has empty margins.
            Frame_Center = jpoints.GetCentroid();
            Frame_body = FarseerGames.FarseerPhysics.Factories.BodyFactory.Instance.CreatePolygonBody(jpoints, mass);
            Frame_Collision_Detector = FarseerGames.FarseerPhysics.Factories.GeomFactory.Instance.CreatePolygonGeom(Frame_body, jpoints, 0.0f);

            Frame_body.Position = Pos;
            // Add the Geom which are needed for collision detection

            Gloable.parent.physicsSimulator.Add(Frame_body);
            Gloable.parent.physicsSimulator.Add(Frame_Collision_Detector);
            // set the categorie where this Body/geom is in

            Frame_Collision_Detector.CollisionCategories = CollisionCategory.Cat10;//The bike 
            Frame_Collision_Detector.CollidesWith = 
                CollisionCategory.Cat2 |
                CollisionCategory.Cat3 |
                CollisionCategory.Cat4 |
                CollisionCategory.Cat5 |
                CollisionCategory.Cat6 |
                CollisionCategory.Cat7 |
                CollisionCategory.Cat8 |
                CollisionCategory.Cat9 |
                CollisionCategory.Cat11 |
                CollisionCategory.Cat12 |
                CollisionCategory.Cat13 |
                CollisionCategory.Cat14 |
                CollisionCategory.Cat15 |
                CollisionCategory.Cat16 |
                CollisionCategory.Cat17 |
                CollisionCategory.Cat18 |
                CollisionCategory.Cat19 |
                CollisionCategory.Cat20 |
                CollisionCategory.Cat21 |
                CollisionCategory.Cat22 |
                CollisionCategory.Cat23 |
                CollisionCategory.Cat24 |
                CollisionCategory.Cat25 |
                CollisionCategory.Cat26 |
                CollisionCategory.Cat27 |
                CollisionCategory.Cat28 |
                CollisionCategory.Cat29 |
                CollisionCategory.Cat30 |
                CollisionCategory.Cat31;



            // Buggie and SportBikes both get 1.3 times the polygon inertia and other types the
            // plain value, so those two turn more slowly under the same torque. Example: a unit
            // inertia of 50 with the 2000 mass Build passes gives 100000, or 130000 for those two
            // types. This has to follow geom creation because the vertices are read from
            // Frame_Collision_Detector.LocalVertices.
            if (Gloable.parent.Player1.CurrentStats.Type == VehicleType.Buggie)
                Frame_body.MomentOfInertia = (Frame_Collision_Detector.LocalVertices.GetMomentOfInertia() * Frame_body.Mass) * 1.3f;
            else if (Gloable.parent.Player1.CurrentStats.Type == VehicleType.SportBikes)
                Frame_body.MomentOfInertia = (Frame_Collision_Detector.LocalVertices.GetMomentOfInertia() * Frame_body.Mass) * 1.3f;
            else
                Frame_body.MomentOfInertia = Frame_Collision_Detector.LocalVertices.GetMomentOfInertia() * Frame_body.Mass;


            // The body carries the tag "f" while Build tags the frame geom "bike", so code
            // matching tags must check the right object.
            Frame_body.Tag = "f";
        }
        #endregion
        #region DeathCheck
        /// <summary>
        /// Makes a separate circle body with a 16-sided geom at Pos and a starting rotation, with
        /// friction 0.2 and rotational drag 0.1, placed in the bike's Cat10 category with the same
        /// collision mask as the wheels and frame. It is public and Build does not call it, so
        /// whether this body exists depends on other code calling it.
        /// </summary>
        public void CreateDeathCheck(Vector2 Pos, int mass,float inRotation, Texture2D sprite)
        {
            // this is very important
            Vector2 BarSize = new Vector2(sprite.Width, sprite.Height);
            Death_Center = BarSize / 2;
            Death_Body = FarseerGames.FarseerPhysics.Factories.BodyFactory.Instance.CreateCircleBody(Gloable.parent.physicsSimulator, sprite.Width / 2, mass);
            Death_Col = FarseerGames.FarseerPhysics.Factories.GeomFactory.Instance.CreateCircleGeom(Gloable.parent.physicsSimulator, Death_Body, sprite.Width / 2, 16);
            Death_Body.Position = Pos;
            Death_Body.Rotation = inRotation;
            Death_Col.FrictionCoefficient = 0.2f;
            // Add the Geom which are needed for collision detection

            Gloable.parent.physicsSimulator.Add(Death_Body);
            Gloable.parent.physicsSimulator.Add(Death_Col);
            Death_Body.RotationalDragCoefficient = 0.1f;



            Death_Col.CollidesWith =
                CollisionCategory.Cat2 |
                CollisionCategory.Cat3 |
                CollisionCategory.Cat4 |
                CollisionCategory.Cat5 |
                CollisionCategory.Cat6 |
                CollisionCategory.Cat7 |
                CollisionCategory.Cat8 |
                CollisionCategory.Cat9 |
                CollisionCategory.Cat11 |
                CollisionCategory.Cat12 |
                CollisionCategory.Cat13 |
                CollisionCategory.Cat14 |
                CollisionCategory.Cat15 |
                CollisionCategory.Cat16 |
                CollisionCategory.Cat17 |
                CollisionCategory.Cat18 |
                CollisionCategory.Cat19 |
                CollisionCategory.Cat20 |
                CollisionCategory.Cat21 |
                CollisionCategory.Cat22 |
                CollisionCategory.Cat23 |
                CollisionCategory.Cat24 |
                CollisionCategory.Cat25 |
                CollisionCategory.Cat26 |
                CollisionCategory.Cat27 |
                CollisionCategory.Cat28 |
                CollisionCategory.Cat29 |
                CollisionCategory.Cat30 |
                CollisionCategory.Cat31;

            // Here the category is assigned after the mask, while the other creators set it first;
            // the end state is the same either way.
            Death_Col.CollisionCategories = CollisionCategory.Cat10;
        }
        #endregion
        #endregion

        #region Methods
        //OutOfAPlayerBody----------------------
        public void RemoveBike()
        {
            // Takes every part and joint Build may have added out of the simulator, skipping any
            // field still null, so it can run on a vehicle that was only partly built or never
            // built. The body's null check covers its geom too, since the creators always make
            // both together. The fields are not cleared afterwards, so a second call hands the
            // same objects to Remove again. Rider_To_Bike_J1 is removed only by KnockRiderOffBike,
            // not here.
            if (Wheel1_body != null)
            {
                Gloable.parent.physicsSimulator.Remove(Wheel1_Collision_Detector);
                Gloable.parent.physicsSimulator.Remove(Wheel1_body);
            }
            if (Wheel2_body != null)
            {
                Gloable.parent.physicsSimulator.Remove(Wheel2_body);
                Gloable.parent.physicsSimulator.Remove(Wheel2_Collision_Detector);
            }
            if (Frame_body != null)
            {
                Gloable.parent.physicsSimulator.Remove(Frame_body);
                Gloable.parent.physicsSimulator.Remove(Frame_Collision_Detector);
            }
            if (RearShock_body != null)
            {
                Gloable.parent.physicsSimulator.Remove(RearShock_body);
                Gloable.parent.physicsSimulator.Remove(RearShock_Collision_Detector);
            }
            if (FrontShock_body != null)
            {
                Gloable.parent.physicsSimulator.Remove(FrontShock_body);
                Gloable.parent.physicsSimulator.Remove(FrontShock_Collision_Detector);
            }
            // Build never assigns DiskBreak1, DiskBreak2, as1 or as2, so for those four the null
            // checks are what keep Remove from receiving null.
            if (rj1 != null)
            {
                Gloable.parent.physicsSimulator.Remove(rj1);
            }
            if (rj2 != null)
            {
                Gloable.parent.physicsSimulator.Remove(rj2);
            }
            if (rj4 != null)
            {
                Gloable.parent.physicsSimulator.Remove(rj4);
            }
            if (rj5 != null)
            {
                Gloable.parent.physicsSimulator.Remove(rj5);
            }
            if (alj1 != null)
            {
                Gloable.parent.physicsSimulator.Remove(alj1);
            }
            if (alj2 != null)
            {
                Gloable.parent.physicsSimulator.Remove(alj2);
            }
            if (alj3 != null)
            {
                Gloable.parent.physicsSimulator.Remove(alj3);
            }
            if (aj2 != null)
            {
                Gloable.parent.physicsSimulator.Remove(aj2);
            }
            if (aj3 != null)
            {
                Gloable.parent.physicsSimulator.Remove(aj3);
            }
            if (aj4 != null)
            {
                Gloable.parent.physicsSimulator.Remove(aj4);
            }
            if (aj5 != null)
            {
                Gloable.parent.physicsSimulator.Remove(aj5);
            }
            if (aj6 != null)
            {
                Gloable.parent.physicsSimulator.Remove(aj6);
            }

            if (aj7 != null)
            {
                Gloable.parent.physicsSimulator.Remove(aj7);
            }
            if (aj8 != null)
            {
                Gloable.parent.physicsSimulator.Remove(aj8);
            }
            if (aj9 != null)
            {
                Gloable.parent.physicsSimulator.Remove(aj9);
            }
            if (aj10 != null)
            {
                Gloable.parent.physicsSimulator.Remove(aj10);
            }
            if (DiskBreak1 != null)
            {
                Gloable.parent.physicsSimulator.Remove(DiskBreak1);
            }
            if (DiskBreak2 != null)
            {
                Gloable.parent.physicsSimulator.Remove(DiskBreak2);
            }
            if (as1 != null)
            {
                Gloable.parent.physicsSimulator.Remove(as1);
            }
            if (as2 != null)
            {
                Gloable.parent.physicsSimulator.Remove(as2);
            }
        }

        /// <summary>
        /// Calls Audio.engineclass.Kill in every mode, then branches on the race mode. In LongJump
        /// and Ball it calls Trigger.CompleateLevel(0) and returns at once, so the rider stays
        /// jointed and OnBike is unchanged. Otherwise it plays Coll1 or Coll2, sets OnBike false,
        /// removes the torso pin and every pose joint, turns the leg collisions back on and sets
        /// the pause-menu animation to "down". alj1, alj2 and rj1 to rj5 are left in place, so the
        /// bike stays assembled after the rider leaves it.
        /// </summary>
        public void KnockRiderOffBike()
        {
            Audio.engineclass.Kill();
            if (Gloable.parent.Mode == RaceType.LongJump || Gloable.parent.Mode == RaceType.Ball)
            {
                Trigger.CompleateLevel(0);
                return;
            }
            else if (rd.Next(2) == 0)
                Gloable.parent.Player1.Coll1.Play(1, 0, 0);
            else
                Gloable.parent.Player1.Coll2.Play(1, 0, 0);
            Rider.OnBike = false;
            // Each removal is null-guarded, so this also runs if Build never did; the joints stay
            // referenced in their fields, and RemoveBike later passes the same ones to Remove
            // again.
            if (Rider_To_Bike_J1 != null)
            {
                Gloable.parent.physicsSimulator.Remove(Rider_To_Bike_J1);
            }
            if (alj3 != null)
            {
                Gloable.parent.physicsSimulator.Remove(alj3);
            }
            if (aj2 != null)
            {
                Gloable.parent.physicsSimulator.Remove(aj2);
            }
            if (aj3 != null)
            {
                Gloable.parent.physicsSimulator.Remove(aj3);
            }
            if (aj4 != null)
            {
                Gloable.parent.physicsSimulator.Remove(aj4);
            }
            if (aj5 != null)
            {
                Gloable.parent.physicsSimulator.Remove(aj5);
            }
            if (aj6 != null)
            {
                Gloable.parent.physicsSimulator.Remove(aj6);
            }

            if (aj7 != null)
            {
                Gloable.parent.physicsSimulator.Remove(aj7);
            }
            if (aj8 != null)
            {
                Gloable.parent.physicsSimulator.Remove(aj8);
            }
            if (aj9 != null)
            {
                Gloable.parent.physicsSimulator.Remove(aj9);
            }
            if (aj10 != null)
            {
                Gloable.parent.physicsSimulator.Remove(aj10);
            }

            // Undoes the four CollisionEnabled = false lines at the end of Build, so the leg geoms
            // take part in collisions again once the rider is off.
            Rider._Left_Leg_Bottom_Col.CollisionEnabled = true;
            Rider._Left_Leg_Top_Col.CollisionEnabled = true;
            Rider._Right_Leg_Bottom_Col.CollisionEnabled = true;
            Rider._Right_Leg_Top_Col.CollisionEnabled = true;
            // Skipped in LongJump and Ball modes because of the early return above.
            Menu.SpinePauseMenu.SetAnimation("down", false);

        }

        /// <summary>
        /// Builds the whole vehicle at pos and joins the rider to it. Every position in the switch
        /// is an offset added to pos: with pos (100, 200), case 0 puts the rear wheel at (102,
        /// 250), the front wheel at (274, 252) and the frame at (185, 200). Each case calls the
        /// creators in the same order and then sets rj1, alj1, rj2 and alj2 with its own anchors
        /// and limits, because those joints need every body to exist. After the switch the frame is
        /// made static, the wheels are hinged to the shocks, tags are set and the rider joints go
        /// on last.
        /// </summary>
        public void Build(Vector2 pos)
        {
            // The editor's vehicle is written into the player's stats, so it stays selected after
            // Build returns and also steers the Draw branches that test selected_Vehicle.
            if (Gloable.parent.LevelEditorMode)
                Gloable.parent.Player1.Stats.selected_Vehicle = Gloable.parent.EditorCurrentVehicle;
            // Clears the field list; CreateFrame works on its own local of the same name, so
            // nothing in Build refills this one.
            jpoints.Clear();
            // Vehicle numbers 0 to 8 each have a layout and cache key; any other number falls to
            // default, which copies case 0 except that the frame sits 10 pixels lower and uses the
            // key "frame".
            switch (Gloable.parent.Player1.Stats.selected_Vehicle)
            {
                case 0:
                    CreateRearShock(new Vector2(36, 26) + pos, 100, Vehicle.T_Rear);
                    CreateFrontShock(new Vector2(130, 40) + pos, 100, Vehicle.T_Rear);
                    CreateWheels(new Vector2(2, 50) + pos, new Vector2(174, 52) + pos, 80, Vehicle.T_Tire);
                    CreateFrame(new Vector2(85, 00) + pos, 2000, Vehicle.T_OutLine, "frame0");
                    
                    // Revolute anchors are world points (offset plus pos), so here the frame and
                    // rear shock turn about the point 62, 12 past pos, and alj1 keeps their
                    // relative angle between 0.05 and 0.4 radians.
                    rj1 = FarseerGames.FarseerPhysics.Factories.JointFactory.Instance.CreateRevoluteJoint(Gloable.parent.physicsSimulator, Frame_body, RearShock_body, new Vector2(62,12)+pos);
                    alj1 = FarseerGames.FarseerPhysics.Factories.JointFactory.Instance.CreateAngleLimitJoint(Gloable.parent.physicsSimulator, Frame_body, RearShock_body, 0.05f, 0.4f);
                    rj2 = FarseerGames.FarseerPhysics.Factories.JointFactory.Instance.CreateRevoluteJoint(Gloable.parent.physicsSimulator, Frame_body, FrontShock_body, new Vector2(120,62)+pos);
                    // The front shock's range of -0.5 to -0.3 radians is the same in every case;
                    // only its hinge point changes between layouts.
                    alj2 = FarseerGames.FarseerPhysics.Factories.JointFactory.Instance.CreateAngleLimitJoint(Gloable.parent.physicsSimulator, Frame_body, FrontShock_body, -0.5f, -0.3f);
                    break;
                case 1:
                    CreateRearShock(new Vector2(36, 46) + pos, 100, Vehicle.T_Rear);
                    CreateFrontShock(new Vector2(130, 40) + pos, 100, Vehicle.T_Rear);
                    CreateWheels(new Vector2(5, 63)+pos, new Vector2(160, 63)+pos, 80, Vehicle.T_Tire);
                    CreateFrame(new Vector2(85,20)+pos, 2000,Vehicle.T_OutLine,"frame1");
                    rj1 = FarseerGames.FarseerPhysics.Factories.JointFactory.Instance.CreateRevoluteJoint(Gloable.parent.physicsSimulator, Frame_body, RearShock_body, new Vector2(62, 42) + pos);
                    // Layouts with the rear shock lower, at y 46 or 56, use the narrower rear
                    // range of 0.05 to 0.2 and a hinge at (62, 42); those with it at y 26 use 0.05
                    // to 0.4 and (62, 12).
                    alj1 = FarseerGames.FarseerPhysics.Factories.JointFactory.Instance.CreateAngleLimitJoint(Gloable.parent.physicsSimulator, Frame_body, RearShock_body, 0.05f, 0.2f);
                    rj2 = FarseerGames.FarseerPhysics.Factories.JointFactory.Instance.CreateRevoluteJoint(Gloable.parent.physicsSimulator, Frame_body, FrontShock_body, new Vector2(120, 62) + pos);
                    alj2 = FarseerGames.FarseerPhysics.Factories.JointFactory.Instance.CreateAngleLimitJoint(Gloable.parent.physicsSimulator, Frame_body, FrontShock_body, -0.5f, -0.3f);
                    break;
                case 2:
                    CreateRearShock(new Vector2(56, 46)+pos, 100, Vehicle.T_Rear);
                    CreateFrontShock(new Vector2(300, 40) +pos, 100, Vehicle.T_Rear);
                    CreateWheels(new Vector2(25, 63)+pos, new Vector2(340, 63)+pos, 80, Vehicle.T_Tire);
                    // Cases 2, 5 and 8 are the long layouts: wheels roughly 270 to 315 pixels
                    // apart, the frame at x 165 and the front hinge at (350, 62).
                    CreateFrame(new Vector2(165, -30) + pos, 2000, Vehicle.T_OutLine, "frame2");
                    rj1 = FarseerGames.FarseerPhysics.Factories.JointFactory.Instance.CreateRevoluteJoint(Gloable.parent.physicsSimulator, Frame_body, RearShock_body, new Vector2(62, 42)+pos);
                    alj1 = FarseerGames.FarseerPhysics.Factories.JointFactory.Instance.CreateAngleLimitJoint(Gloable.parent.physicsSimulator, Frame_body, RearShock_body, 0.05f, 0.2f);
                    rj2 = FarseerGames.FarseerPhysics.Factories.JointFactory.Instance.CreateRevoluteJoint(Gloable.parent.physicsSimulator, Frame_body, FrontShock_body, new Vector2(350, 62)+pos);
                    alj2 = FarseerGames.FarseerPhysics.Factories.JointFactory.Instance.CreateAngleLimitJoint(Gloable.parent.physicsSimulator, Frame_body, FrontShock_body, -0.5f, -0.3f);
                    break;
                case 3:
                    CreateRearShock(new Vector2(5, 26) + pos, 100, Vehicle.T_Rear);
                    CreateFrontShock(new Vector2(160, 40) + pos, 100, Vehicle.T_Rear);
                    CreateWheels(new Vector2(-30, 50) + pos, new Vector2(185, 52) + pos, 80, Vehicle.T_Tire);
                    CreateFrame(new Vector2(85, -05) + pos, 2000, Vehicle.T_OutLine, "frame3");
                    rj1 = FarseerGames.FarseerPhysics.Factories.JointFactory.Instance.CreateRevoluteJoint(Gloable.parent.physicsSimulator, Frame_body, RearShock_body, new Vector2(62, 12) + pos);
                    alj1 = FarseerGames.FarseerPhysics.Factories.JointFactory.Instance.CreateAngleLimitJoint(Gloable.parent.physicsSimulator, Frame_body, RearShock_body, 0.05f, 0.4f);
                    rj2 = FarseerGames.FarseerPhysics.Factories.JointFactory.Instance.CreateRevoluteJoint(Gloable.parent.physicsSimulator, Frame_body, FrontShock_body, new Vector2(120, 62) + pos);
                    alj2 = FarseerGames.FarseerPhysics.Factories.JointFactory.Instance.CreateAngleLimitJoint(Gloable.parent.physicsSimulator, Frame_body, FrontShock_body, -0.5f, -0.3f);
                    break;
                case 4:
                    CreateRearShock(new Vector2(20, 56) + pos, 100, Vehicle.T_Rear);
                    CreateFrontShock(new Vector2(150, 50) + pos, 100, Vehicle.T_Rear);
                    CreateWheels(new Vector2(-10, 63) + pos, new Vector2(170, 63) + pos, 80, Vehicle.T_Tire);
                    CreateFrame(new Vector2(85, 20) + pos, 2000, Vehicle.T_OutLine, "frame4");
                    // Only this layout loads the back sprite into the static Back field that Draw
                    // paints behind vehicle 4; ContentManager returns the cached asset when this
                    // runs again on later builds.
                    Back = Gloable.parent.Content.Load<Texture2D>("imgs\\Vehicles\\Quads\\quad2\\quad2back");
                    rj1 = FarseerGames.FarseerPhysics.Factories.JointFactory.Instance.CreateRevoluteJoint(Gloable.parent.physicsSimulator, Frame_body, RearShock_body, new Vector2(62, 42) + pos);
                    alj1 = FarseerGames.FarseerPhysics.Factories.JointFactory.Instance.CreateAngleLimitJoint(Gloable.parent.physicsSimulator, Frame_body, RearShock_body, 0.05f, 0.2f);
                    rj2 = FarseerGames.FarseerPhysics.Factories.JointFactory.Instance.CreateRevoluteJoint(Gloable.parent.physicsSimulator, Frame_body, FrontShock_body, new Vector2(120, 62) + pos);
                    alj2 = FarseerGames.FarseerPhysics.Factories.JointFactory.Instance.CreateAngleLimitJoint(Gloable.parent.physicsSimulator, Frame_body, FrontShock_body, -0.5f, -0.3f);
                    break;
                case 5:
                    CreateRearShock(new Vector2(86, 46) + pos, 100, Vehicle.T_Rear);
                    CreateFrontShock(new Vector2(310, 40) + pos, 100, Vehicle.T_Rear);
                    CreateWheels(new Vector2(55, 63) + pos, new Vector2(350, 63) + pos, 80, Vehicle.T_Tire);
                    CreateFrame(new Vector2(165, 0) + pos, 2000, Vehicle.T_OutLine, "frame5");
                    rj1 = FarseerGames.FarseerPhysics.Factories.JointFactory.Instance.CreateRevoluteJoint(Gloable.parent.physicsSimulator, Frame_body, RearShock_body, new Vector2(62, 42) + pos);
                    alj1 = FarseerGames.FarseerPhysics.Factories.JointFactory.Instance.CreateAngleLimitJoint(Gloable.parent.physicsSimulator, Frame_body, RearShock_body, 0.05f, 0.2f);
                    rj2 = FarseerGames.FarseerPhysics.Factories.JointFactory.Instance.CreateRevoluteJoint(Gloable.parent.physicsSimulator, Frame_body, FrontShock_body, new Vector2(350, 62) + pos);
                    alj2 = FarseerGames.FarseerPhysics.Factories.JointFactory.Instance.CreateAngleLimitJoint(Gloable.parent.physicsSimulator, Frame_body, FrontShock_body, -0.5f, -0.3f);
                    break;
                case 6:
                    CreateRearShock(new Vector2(5, 26) + pos, 100, Vehicle.T_Rear);
                    CreateFrontShock(new Vector2(160, 40) + pos, 100, Vehicle.T_Rear);
                    CreateWheels(new Vector2(-30, 55) + pos, new Vector2(180, 52) + pos, 80, Vehicle.T_Tire);
                    CreateFrame(new Vector2(55, -10) + pos, 2000, Vehicle.T_OutLine, "frame6");
                    rj1 = FarseerGames.FarseerPhysics.Factories.JointFactory.Instance.CreateRevoluteJoint(Gloable.parent.physicsSimulator, Frame_body, RearShock_body, new Vector2(62, 12) + pos);
                    alj1 = FarseerGames.FarseerPhysics.Factories.JointFactory.Instance.CreateAngleLimitJoint(Gloable.parent.physicsSimulator, Frame_body, RearShock_body, 0.05f, 0.4f);
                    rj2 = FarseerGames.FarseerPhysics.Factories.JointFactory.Instance.CreateRevoluteJoint(Gloable.parent.physicsSimulator, Frame_body, FrontShock_body, new Vector2(120, 62) + pos);
                    alj2 = FarseerGames.FarseerPhysics.Factories.JointFactory.Instance.CreateAngleLimitJoint(Gloable.parent.physicsSimulator, Frame_body, FrontShock_body, -0.5f, -0.3f);
                    break;
                case 7:
                    CreateRearShock(new Vector2(36,46)+pos, 100, Vehicle.T_Rear);
                    CreateFrontShock(new Vector2(140,40)+pos, 100, Vehicle.T_Rear);
                    CreateWheels(new Vector2(5,  63) + pos, new Vector2(170,63)+pos, 80, Vehicle.T_Tire);
                    CreateFrame(new Vector2(85, 20) + pos, 2000, Vehicle.T_OutLine, "frame7");
                    rj1 = FarseerGames.FarseerPhysics.Factories.JointFactory.Instance.CreateRevoluteJoint(Gloable.parent.physicsSimulator, Frame_body, RearShock_body, new Vector2(62, 42)+pos);
                    alj1 = FarseerGames.FarseerPhysics.Factories.JointFactory.Instance.CreateAngleLimitJoint(Gloable.parent.physicsSimulator, Frame_body, RearShock_body, 0.05f, 0.2f);
                    rj2 = FarseerGames.FarseerPhysics.Factories.JointFactory.Instance.CreateRevoluteJoint(Gloable.parent.physicsSimulator, Frame_body, FrontShock_body, new Vector2(120, 62) + pos);
                    alj2 = FarseerGames.FarseerPhysics.Factories.JointFactory.Instance.CreateAngleLimitJoint(Gloable.parent.physicsSimulator, Frame_body, FrontShock_body, -0.5f, -0.3f);
                    break;
                case 8:
                    CreateRearShock(new Vector2(80, 46)+pos, 100, Vehicle.T_Rear);
                    CreateFrontShock(new Vector2(280, 40) + pos, 100, Vehicle.T_Rear);
                    CreateWheels(new Vector2(50, 63) + pos, new Vector2(320,63)+pos, 80, Vehicle.T_Tire);
                    CreateFrame(new Vector2(165, -10) + pos, 2000, Vehicle.T_OutLine, "frame8");
                    rj1 = FarseerGames.FarseerPhysics.Factories.JointFactory.Instance.CreateRevoluteJoint(Gloable.parent.physicsSimulator, Frame_body, RearShock_body, new Vector2(62, 42)+pos);
                    alj1 = FarseerGames.FarseerPhysics.Factories.JointFactory.Instance.CreateAngleLimitJoint(Gloable.parent.physicsSimulator, Frame_body, RearShock_body, 0.05f, 0.2f);
                    rj2 = FarseerGames.FarseerPhysics.Factories.JointFactory.Instance.CreateRevoluteJoint(Gloable.parent.physicsSimulator, Frame_body, FrontShock_body, new Vector2(350, 62)+pos);
                    alj2 = FarseerGames.FarseerPhysics.Factories.JointFactory.Instance.CreateAngleLimitJoint(Gloable.parent.physicsSimulator, Frame_body, FrontShock_body, -0.5f, -0.3f);
                    break;
                default:
                    CreateRearShock(new Vector2(36, 26) + pos, 100, Vehicle.T_Rear);
                    CreateFrontShock(new Vector2(130, 40) + pos, 100, Vehicle.T_Rear);
                    CreateWheels(new Vector2(2, 50) + pos, new Vector2(174, 52) + pos, 80, Vehicle.T_Tire);
                    CreateFrame(new Vector2(85, 10) + pos, 2000, Vehicle.T_OutLine, "frame"); 
                    rj1 = FarseerGames.FarseerPhysics.Factories.JointFactory.Instance.CreateRevoluteJoint(Gloable.parent.physicsSimulator, Frame_body, RearShock_body, new Vector2(62, 12)+pos);
                    alj1 = FarseerGames.FarseerPhysics.Factories.JointFactory.Instance.CreateAngleLimitJoint(Gloable.parent.physicsSimulator, Frame_body, RearShock_body, 0.05f, 0.4f);
                    rj2 = FarseerGames.FarseerPhysics.Factories.JointFactory.Instance.CreateRevoluteJoint(Gloable.parent.physicsSimulator, Frame_body, FrontShock_body, new Vector2(120, 62) + pos);
                    alj2 = FarseerGames.FarseerPhysics.Factories.JointFactory.Instance.CreateAngleLimitJoint(Gloable.parent.physicsSimulator, Frame_body, FrontShock_body, -0.5f, -0.3f);
                    break;
            }
            // The frame leaves Build as a static body and holds still until IsStatic is set back
            // to false elsewhere; the shocks, wheels and rider bodies stay dynamic.
            Frame_body.IsStatic = true;
            // alj2 copies alj1's bias factor, so this one value sets the correction rate of both
            // shock limits; no layout sets its own.
            alj1.BiasFactor = 0.1f;
            alj2.BiasFactor = alj1.BiasFactor;    
            // Each wheel is hinged to its shock at the wheel's own centre, so it spins about its
            // axle while the shock carries it; the positions must already be set by CreateWheels.
            rj4 = FarseerGames.FarseerPhysics.Factories.JointFactory.Instance.CreateRevoluteJoint(Gloable.parent.physicsSimulator, RearShock_body, Wheel1_body, Wheel1_body.Position);
            rj5 = FarseerGames.FarseerPhysics.Factories.JointFactory.Instance.CreateRevoluteJoint(Gloable.parent.physicsSimulator, FrontShock_body, Wheel2_body, Wheel2_body.Position);
            Wheel1_Collision_Detector.Tag = "wheel1";
            Wheel2_Collision_Detector.Tag = "wheel2";
            Frame_Collision_Detector.Tag = "bike";
            // The front shock geom gets no tag; only the rear one is marked "shock".
            RearShock_Collision_Detector.Tag = "shock";

            // Must Be Last
            Rider_To_Bike_J1 = FarseerGames.FarseerPhysics.Factories.JointFactory.Instance.CreateRevoluteJoint(Gloable.parent.physicsSimulator, Rider._Torso_Body, Frame_body, new Vector2(Rider._Torso_Body.Position.X, Rider._Torso_Body.Position.Y) - new Vector2(0, 0));//Sets the relation of the rider to the bike
            Rider_To_Bike_J1.Softness = 0;
            // With both limits at 0 and zero softness here and on the pin above, the torso is held
            // to the frame in both position and angle.
            alj3 = FarseerGames.FarseerPhysics.Factories.JointFactory.Instance.CreateAngleLimitJoint(Gloable.parent.physicsSimulator, Rider._Torso_Body, Frame_body, 0, 0);
            alj3.Softness = 0;//The body softness 
            alj3.BiasFactor = 0.3f;
            // aj2 to aj10 each hold one pair of rider bodies at a relative angle of 0 to keep the
            // riding pose; seven pair a part with the torso, aj3 pairs the two left leg parts, and
            // aj5 pairs the left upper leg with the right lower leg.
            aj2 = FarseerGames.FarseerPhysics.Factories.JointFactory.Instance.CreateAngleJoint(Gloable.parent.physicsSimulator, Rider._Torso_Body, Rider._Left_Leg_Top);
            aj2.TargetAngle = 0;//Sets the relative direction of the rider to the bike
            aj3 = FarseerGames.FarseerPhysics.Factories.JointFactory.Instance.CreateAngleJoint(Gloable.parent.physicsSimulator, Rider._Left_Leg_Top, Rider._Left_Leg_Bottom);
            aj3.TargetAngle = 0;//Sets the relative direction of the rider to the bike
            aj4 = FarseerGames.FarseerPhysics.Factories.JointFactory.Instance.CreateAngleJoint(Gloable.parent.physicsSimulator, Rider._Torso_Body, Rider._Right_Leg_Top);
            aj4.TargetAngle = 0;//Sets the relative direction of the rider to the bike
            aj5 = FarseerGames.FarseerPhysics.Factories.JointFactory.Instance.CreateAngleJoint(Gloable.parent.physicsSimulator, Rider._Left_Leg_Top, Rider._Right_Leg_Bottom);
            aj5.TargetAngle = 0;//Sets the relative direction of the rider to the bike
            aj6 = FarseerGames.FarseerPhysics.Factories.JointFactory.Instance.CreateAngleJoint(Gloable.parent.physicsSimulator, Rider._Torso_Body, Rider._Head);
            aj6.TargetAngle = 0;//Sets the relative direction of the rider to the bike

            aj7 = FarseerGames.FarseerPhysics.Factories.JointFactory.Instance.CreateAngleJoint(Gloable.parent.physicsSimulator, Rider._Torso_Body, Rider._Left_Arm_Top);
            aj7.TargetAngle = 0;//Sets the relative direction of the rider to the bike
            aj8 = FarseerGames.FarseerPhysics.Factories.JointFactory.Instance.CreateAngleJoint(Gloable.parent.physicsSimulator, Rider._Torso_Body, Rider._Left_Arm_Bottom);
            aj8.TargetAngle = 0;//Sets the relative direction of the rider to the bike
            aj9 = FarseerGames.FarseerPhysics.Factories.JointFactory.Instance.CreateAngleJoint(Gloable.parent.physicsSimulator, Rider._Torso_Body, Rider._Right_Arm_Top);
            aj9.TargetAngle = 0;//Sets the relative direction of the rider to the bike
            aj10 = FarseerGames.FarseerPhysics.Factories.JointFactory.Instance.CreateAngleJoint(Gloable.parent.physicsSimulator, Rider._Torso_Body, Rider._Right_Arm_Bottom);
            aj10.TargetAngle = 0;//Sets the relative direction of the rider to the bike

            //------------------------------
            Rider._Left_Leg_Bottom_Col.CollisionEnabled = false;
            // Leg geom collisions stay off for as long as the rider is mounted; KnockRiderOffBike
            // re-enables the same four geoms.
            Rider._Left_Leg_Top_Col.CollisionEnabled = false;
            Rider._Right_Leg_Bottom_Col.CollisionEnabled = false;
            Rider._Right_Leg_Top_Col.CollisionEnabled = false;
        }
        #endregion
        

        #region Update/Draw Section
        /// <summary>
        /// Paints the vehicle at camera-relative positions, each sprite rotated with its body about
        /// its stored centre at scale 1. Call order sets layering: for non-Buggie types the
        /// vehicle-4 back sprite and both tires go first, then the rear shock unless the stats mark
        /// four-wheel drive, then the body. For Buggie types and vehicle 7 the tires are drawn over
        /// the body. Every layer depth is 0, so overlap follows call order when the batch keeps it.
        /// </summary>
        public void Draw(ref SpriteBatch sb)
        {

            if (Gloable.parent.Player1.CurrentStats.Type != VehicleType.Buggie)
            {
                // Back uses the frame's centroid and rotation, so it lines up only if the back
                // sprite shares T_Body's framing.
                if (Gloable.parent.Player1.Stats.selected_Vehicle == 4)
                    sb.Draw(Back, Frame_body.Position - Gloable.parent.camera.pos, null, Color.White, Frame_body.Rotation, Frame_Center, 1f, SpriteEffects.None, 0f);
                // Subtracting camera.pos turns world positions into screen positions: a wheel at
                // (600, 400) with the camera at (500, 300) is drawn at (100, 100).
                sb.Draw(Vehicle.T_Tire, new Vector2(Wheel1_body.Position.X, Wheel1_body.Position.Y) - Gloable.parent.camera.pos, null, Color.White, Wheel1_body.Rotation, Wheel1_Center, 1f, SpriteEffects.None, 0f);
                sb.Draw(Vehicle.T_Tire, new Vector2(Wheel2_body.Position.X, Wheel2_body.Position.Y) - Gloable.parent.camera.pos, null, Color.White, Wheel2_body.Rotation, Wheel2_Center, 1f, SpriteEffects.None, 0f);
            }
            // With Is4WheelDrive set, the rear shock sprite is skipped, though its body still
            // exists and moves in the simulation.
            if (!Gloable.parent.Player1.CurrentStats.Is4WheelDrive)
                sb.Draw(Vehicle.T_Rear, RearShock_body.Position - Gloable.parent.camera.pos, null, Color.White, RearShock_body.Rotation, RearShock_Center, 1f, SpriteEffects.None, 0f);

            
            sb.Draw(Vehicle.T_Body, Frame_body.Position - Gloable.parent.camera.pos, null, Color.White, Frame_body.Rotation, Frame_Center, 1f, SpriteEffects.None, 0f);
            
			// Tires drawn in this branch end up on top of the body sprite drawn just above.
			if(Gloable.parent.Player1.CurrentStats.Type==VehicleType.Buggie||Gloable.parent.Player1.Stats.selected_Vehicle==7)
			{
            sb.Draw(Vehicle.T_Tire, new Vector2(Wheel1_body.Position.X, Wheel1_body.Position.Y) - Gloable.parent.camera.pos, null, Color.White, Wheel1_body.Rotation, Wheel1_Center, 1f, SpriteEffects.None, 0f);
            sb.Draw(Vehicle.T_Tire, new Vector2(Wheel2_body.Position.X, Wheel2_body.Position.Y) - Gloable.parent.camera.pos, null, Color.White, Wheel2_body.Rotation, Wheel2_Center, 1f, SpriteEffects.None, 0f);
			}
        }
        #endregion
    }
}
