/*
 * Builds a ragdoll rider from ten jointed polygon bodies in a Farseer physics simulator, then
 * draws it and takes it out of the simulation again. The constructor loads six textures and keeps
 * the simulator. Build must run next: it creates every body, geometry and joint and sets OnBike.
 * Draw and Remove read the fields Build fills, so calling Draw before Build dereferences null
 * bodies. Each part's outline is traced from its texture's pixels and cached by part name, and the
 * outline's centroid is kept as the sprite origin so the picture follows the body.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Dynamics.Joints;
using FarseerGames.FarseerPhysics.Mathematics;
using FarseerGames.FarseerPhysics.Collisions;
#endregion
namespace RenleNex_2_The_Rise_Of_The
{
    public class PlayerBody
    {
        /// <summary>
        /// Set to true at the end of Build.
        /// </summary>
        public bool OnBike;
        #region body vars

        Texture2D _Head_Texture;
        public Body _Head;
        public Geom _Head_Col;
        Vector2 _Head_Center;

        //arm TOP
        Texture2D _Arm_Top_Texture;
        public Body _Left_Arm_Top;
        public Geom _Left_Arm_Top_Col;
        Vector2 _Left_Arm_Top_Center;

        //arm BOTTOm
        Texture2D _Arm_Bottom_Texture;
        public Body _Left_Arm_Bottom;
        public Geom _Left_Arm_Bottom_Col;
        Vector2 _Left_Arm_Bottom_Center;

        // arms top R
        public Body _Right_Arm_Top;
        public Geom _Right_Arm_Top_Col;
        Vector2 _Right_Arm_Top_Center;

        public Body _Right_Arm_Bottom;
        public Geom _Right_Arm_Bottom_Col;
        Vector2 _Right_Arm_Bottom_Center;
        //legs
        public Body _Left_Leg_Top;
        public Geom _Left_Leg_Top_Col;
        Vector2 _Left_leg_Top_Center;

        Texture2D _Leg_Bottom_Texture;
        public Body _Left_Leg_Bottom;
        public Geom _Left_Leg_Bottom_Col;
        Vector2 _Left_Leg_Bottom_Center;

        Texture2D _Leg_Top_Texture;
        public Body _Right_Leg_Top;
        public Geom _Right_Leg_Top_Col;
        Vector2 _Right_Leg_Top_Center;

        public Body _Right_Leg_Bottom;
        public Geom _Right_Leg_Bottom_Col;
        Vector2 _Right_Leg_Bottom_Center;

        Texture2D _Torso_Body_Texture;
        public Body _Torso_Body;
        public Geom _Torso_Body_Geom;
        Vector2 _Torso_Body_Center;

        /// <summary>
        /// Seven angle limits pair with nine revolute joints: the shoulder joints rj2 and rj6 get
        /// no limit, so the upper arms swing freely about the torso.
        /// </summary>
        public AngleLimitJoint alj1, alj3, alj4, alj5, alj7, alj8, alj9;
        //neck
        RevoluteJoint rj1;
        //arms left
        RevoluteJoint rj2;
        RevoluteJoint rj3;
        //legs
        RevoluteJoint rj4;
        RevoluteJoint rj5;
        //arms right
        RevoluteJoint rj6;
        RevoluteJoint rj7;
        //legs

        RevoluteJoint rj8;
        RevoluteJoint rj9;
        Random Rd = new Random();
        /// <summary>
        /// The simulator every part, geometry and joint is added to in Build and removed from in
        /// Remove.
        /// </summary>
        PhysicsSimulator sim;
        #endregion
        /// <summary>
        /// Loads the textures only, with no physics objects yet, so the part fields stay null until
        /// Build runs.
        /// </summary>
        public PlayerBody(ref PhysicsSimulator thesim)
        {

            _Torso_Body_Texture = Gloable.parent.Content.Load<Texture2D>(@"imgs\Bikes\Person\TorsoTexture");
            _Head_Texture = Gloable.parent.Content.Load<Texture2D>(@"imgs\Bikes\Person\HeadTexture");
            _Arm_Top_Texture = Gloable.parent.Content.Load<Texture2D>(@"imgs\Bikes\Person\ArmTop");
            _Arm_Bottom_Texture = Gloable.parent.Content.Load<Texture2D>(@"imgs\Bikes\Person\ArmBottem");
            _Leg_Top_Texture = Gloable.parent.Content.Load<Texture2D>(@"imgs\Bikes\Person\LegTop");
            _Leg_Bottom_Texture = Gloable.parent.Content.Load<Texture2D>(@"imgs\Bikes\Person\LegBottem");
            sim = thesim;
        }
        /// <summary>
        /// Creates one body part and registers it with the simulator. The ref parameters receive
        /// the new body, geometry and centroid, which is how Build fills a different set of fields
        /// for each part. The returned vertices are not used by Build.
        /// </summary>
        Vertices BuildPart(Texture2D sprite, ref Vector2 Center, ref Body body, ref Geom col, Vector2 pos, string partName)
        {
            Vertices tVertices;
            // Parts built from the same sprite under different names each trace their own outline;
            // a name already in the cache skips the pixel read entirely.
            if (!Texture2DSpriteDataWorkaround.GetPart(partName, out tVertices))
            {
                // Reads every pixel as a packed uint, row by row, so CreatePolygon can trace an
                // outline from the opaque pixels; a 20 by 40 sprite gives an 800-element array.
                uint[] data = new uint[sprite.Width * sprite.Height];
                sprite.GetData(data);
                tVertices = Vertices.CreatePolygon(data, sprite.Width, sprite.Height);
                Texture2DSpriteDataWorkaround.AddPart(partName, tVertices);
            }
            // Adds extra vertices along long edges, with 40 as the length limit, before the body
            // and geometry are made from them.
            tVertices.SubDivideEdges(40.0f);
            // Kept per part and passed to Draw as the sprite origin.
            Center = tVertices.GetCentroid();
            body = BodyFactory.Instance.CreatePolygonBody(tVertices, 3.0f);
            col = GeomFactory.Instance.CreatePolygonGeom(body, tVertices, 0);
            body.Position = pos;
            // All rider parts share category 10, and the mask below lists categories 1 to 9 and 11
            // to 31 but not 10. Rider parts therefore never collide with each other, which lets
            // joined limbs overlap and lets left and right limbs be spawned at the same spot.
            col.CollisionCategories = CollisionCategory.Cat10;
            col.CollidesWith = CollisionCategory.Cat1 | CollisionCategory.Cat2 | CollisionCategory.Cat3
                 | CollisionCategory.Cat4 | CollisionCategory.Cat5 | CollisionCategory.Cat6 | CollisionCategory.Cat7
                 | CollisionCategory.Cat8 | CollisionCategory.Cat9 | CollisionCategory.Cat11 | CollisionCategory.Cat12
                 | CollisionCategory.Cat13 | CollisionCategory.Cat14 | CollisionCategory.Cat15 | CollisionCategory.Cat16
                 | CollisionCategory.Cat17 | CollisionCategory.Cat18 | CollisionCategory.Cat19 | CollisionCategory.Cat20
                 | CollisionCategory.Cat21 | CollisionCategory.Cat22 | CollisionCategory.Cat23 | CollisionCategory.Cat24
                 | CollisionCategory.Cat25 | CollisionCategory.Cat26 | CollisionCategory.Cat27 | CollisionCategory.Cat28
                 | CollisionCategory.Cat29 | CollisionCategory.Cat30 | CollisionCategory.Cat31;

            sim.Add(body);
            sim.Add(col);
            col.FrictionCoefficient = 0.1f;
            // The handler returns true, so contacts with rider parts go ahead as usual.
            col.OnCollision = OnCol;
            // Marks each geometry as a rider part for OnCol and for any code that inspects
            // geometry tags.
            col.Tag = "rider";
            return tVertices;
        }
        /// <summary>
        /// Builds all ten parts around pos and joins them. Every position and joint anchor is a
        /// fixed offset added to pos; with pos at (100, 200) the torso is placed at (100, 230) and
        /// the neck pivot at (145, 211). Each joint is created after both of its bodies exist,
        /// because the factory needs both.
        /// </summary>
        public void Build(Vector2 pos)
        {
            BuildPart(_Torso_Body_Texture, ref _Torso_Body_Center, ref _Torso_Body, ref _Torso_Body_Geom, new Vector2(0, 30) + pos, "torso");
            BuildPart(_Head_Texture, ref _Head_Center, ref _Head, ref _Head_Col, new Vector2(62, 0) + pos, "head");
            // Pins the head to the torso at one world point, so both bodies turn about it.
            rj1 = JointFactory.Instance.CreateRevoluteJoint(sim, _Torso_Body, _Head, new Vector2(45, 11) + pos);
            // Keeps the head's angle relative to the torso between 0 and 1 radian.
            alj1 = JointFactory.Instance.CreateAngleLimitJoint(sim, _Torso_Body, _Head, 0f, 1f);
            #region sholders
            //sholders

            BuildPart(_Arm_Top_Texture, ref _Left_Arm_Top_Center, ref  _Left_Arm_Top, ref _Left_Arm_Top_Col, new Vector2(26, 34) + pos, "leftarmtop");
            // Shoulder pivot; the elbow below is the one arm joint that gets an angle limit.
            rj2 = JointFactory.Instance.CreateRevoluteJoint(sim, _Torso_Body, _Left_Arm_Top, new Vector2(25, 24) + pos);
            BuildPart(_Arm_Bottom_Texture, ref _Left_Arm_Bottom_Center, ref  _Left_Arm_Bottom, ref _Left_Arm_Bottom_Col, new Vector2(56, 51) + pos, "leftarmbottom");
            rj3 = JointFactory.Instance.CreateRevoluteJoint(sim, _Left_Arm_Top, _Left_Arm_Bottom, new Vector2(30, 44) + pos);
            alj3 = JointFactory.Instance.CreateAngleLimitJoint(sim, _Left_Arm_Top, _Left_Arm_Bottom, -1f, 1f);
            #endregion
            #region legs left
            //left legs

            BuildPart(_Leg_Top_Texture, ref _Left_leg_Top_Center, ref  _Left_Leg_Top, ref _Left_Leg_Top_Col, new Vector2(-14, 72) + pos, "leftlegtop");
            rj4 = JointFactory.Instance.CreateRevoluteJoint(sim, _Torso_Body, _Left_Leg_Top, new Vector2(-26, 61) + pos);
            // Hips allow a wider swing than knees, from -1 to 1.5 radians against -1 to 1.
            alj4 = JointFactory.Instance.CreateAngleLimitJoint(sim, _Torso_Body, _Left_Leg_Top, -1f, 1.5f);

            BuildPart(_Leg_Bottom_Texture, ref _Left_Leg_Bottom_Center, ref  _Left_Leg_Bottom, ref _Left_Leg_Bottom_Col, new Vector2(4, 120) + pos, "leftlegbottom");
            rj5 = JointFactory.Instance.CreateRevoluteJoint(sim, _Left_Leg_Top, _Left_Leg_Bottom, new Vector2(4, 92) + pos);
            alj5 = JointFactory.Instance.CreateAngleLimitJoint(sim, _Left_Leg_Top, _Left_Leg_Bottom, -1f, 1f);
            #endregion
            #region sholders right
            // The right arm uses the same textures and offsets as the left, so both arms start on
            // top of each other. This is possible only because rider parts do not collide with
            // each other.
            BuildPart(_Arm_Top_Texture, ref _Right_Arm_Top_Center, ref  _Right_Arm_Top, ref _Right_Arm_Top_Col, new Vector2(26, 34) + pos, "rightarmtop");
            rj6 = JointFactory.Instance.CreateRevoluteJoint(sim, _Torso_Body, _Right_Arm_Top, new Vector2(26, 24) + pos);
            BuildPart(_Arm_Bottom_Texture, ref _Right_Arm_Bottom_Center, ref  _Right_Arm_Bottom, ref _Right_Arm_Bottom_Col, new Vector2(56, 51) + pos, "ritearmbottom");
            rj7 = JointFactory.Instance.CreateRevoluteJoint(sim, _Right_Arm_Top, _Right_Arm_Bottom, new Vector2(30, 44) + pos);
            alj7 = JointFactory.Instance.CreateAngleLimitJoint(sim, _Right_Arm_Top, _Right_Arm_Bottom, -1f, 1f);
            #endregion

            #region legs right
            BuildPart(_Leg_Top_Texture, ref _Right_Leg_Top_Center, ref  _Right_Leg_Top, ref _Right_Leg_Top_Col, new Vector2(-14, 72) + pos, "rightlegtop");
            rj8 = JointFactory.Instance.CreateRevoluteJoint(sim, _Torso_Body, _Right_Leg_Top, new Vector2(-26, 60) + pos);
            alj8 = JointFactory.Instance.CreateAngleLimitJoint(sim, _Torso_Body, _Right_Leg_Top, -1f, 1.5f);
            BuildPart(_Leg_Bottom_Texture, ref _Right_Leg_Bottom_Center, ref  _Right_Leg_Bottom, ref _Right_Leg_Bottom_Col, new Vector2(4, 120) + pos, "rightlegbottom");
            rj9 = JointFactory.Instance.CreateRevoluteJoint(sim, _Right_Leg_Top, _Right_Leg_Bottom, new Vector2(4, 92) + pos);
            alj9 = JointFactory.Instance.CreateAngleLimitJoint(sim, _Right_Leg_Top, _Right_Leg_Bottom, -1f, 1f);
            #endregion
            // Only Build sets this flag.
            OnBike = true;
        }

        /// <summary>
        /// Draws parts at their simulated position minus offset, so offset works as a camera
        /// position: a body at (500, 300) with offset (400, 0) is drawn at (100, 300). Each sprite
        /// is rotated by its body's rotation about the centroid BuildPart stored.
        /// </summary>
        public void Draw(ref SpriteBatch sb, ref Vector2 offset)
        {
            //head
            sb.Draw(_Head_Texture, _Head.Position - offset, null, Color.White, _Head.Rotation, _Head_Center, 1, SpriteEffects.None, 0);
            //left legs
            sb.Draw(_Leg_Top_Texture, _Left_Leg_Top.Position - offset, null, Color.White, _Left_Leg_Top.Rotation, _Left_leg_Top_Center, 1, SpriteEffects.None, 0);
            sb.Draw(_Leg_Bottom_Texture, _Left_Leg_Bottom.Position - offset, null, Color.White, _Left_Leg_Bottom.Rotation, _Left_Leg_Bottom_Center, 1, SpriteEffects.None, 0);
            //torso
            sb.Draw(_Torso_Body_Texture, _Torso_Body.Position - offset, null, Color.White, _Torso_Body.Rotation, _Torso_Body_Center, 1, SpriteEffects.None, 0);
            //right arms
            sb.Draw(_Arm_Top_Texture, _Right_Arm_Top.Position - offset, null, Color.White, _Right_Arm_Top.Rotation, _Right_Arm_Top_Center, 1, SpriteEffects.None, 0);
            sb.Draw(_Arm_Bottom_Texture, _Right_Arm_Bottom.Position - offset, null, Color.White, _Right_Arm_Bottom.Rotation, _Right_Arm_Bottom_Center, 1, SpriteEffects.None, 0);
            //right legs
            sb.Draw(_Leg_Top_Texture, _Right_Leg_Top.Position - offset, null, Color.White, _Right_Leg_Top.Rotation, _Right_Leg_Top_Center, 1, SpriteEffects.None, 0);
            sb.Draw(_Leg_Bottom_Texture, _Right_Leg_Bottom.Position - offset, null, Color.White, _Right_Leg_Bottom.Rotation, _Right_Leg_Bottom_Center, 1, SpriteEffects.None, 0);
        }
        /// <summary>
        /// Collision callback shared by every rider geometry. It only inspects tags and always
        /// returns true, so no contact is cancelled.
        /// </summary>
        private bool OnCol(Geom geom1, Geom geom2, ContactList list)
        {
            if (geom1.Tag != null && geom2.Tag == null)
            {
                if (geom1.Tag.ToString() == "rider")
                {
                }
            }
            return true;
        }
        public Vector2 _Top_Leg_Angle;
        public Vector2 _Botom_Leg_Angle;
        public Vector2 _Botom_Arm_Angle;

        /// <summary>
        /// Takes out of the simulator everything Build added, part by part, so the rider stops
        /// simulating and colliding. Each part's block also removes the joints that attach it to
        /// its parent, and the null checks skip parts that were never built.
        /// </summary>
        public void Remove()
        {
            // The torso block removes no joints, because every joint that touches the torso is
            // removed together with its child part.
            if (_Torso_Body != null)
            {
                sim.Remove(_Torso_Body);
                sim.Remove(_Torso_Body_Geom);
            }
            // The neck revolute joint and its angle limit go with the head.
            if (_Head != null)
            {
                sim.Remove(_Head);
                sim.Remove(_Head_Col);
                sim.Remove(rj1);
                sim.Remove(alj1);
            }
            if (_Left_Arm_Top != null)
            {
                sim.Remove(_Left_Arm_Top);
                sim.Remove(_Left_Arm_Top_Col);
                sim.Remove(rj2);
            }
            if (_Left_Arm_Bottom != null)
            {
                sim.Remove(_Left_Arm_Bottom);
                sim.Remove(_Left_Arm_Bottom_Col);
                sim.Remove(rj3);
                sim.Remove(alj3);
            }
            if (_Left_Leg_Top != null)
            {
                sim.Remove(_Left_Leg_Top);
                sim.Remove(_Left_Leg_Top_Col);
                sim.Remove(rj4);
                sim.Remove(alj4);
            }
            if (_Left_Leg_Bottom != null)
            {
                sim.Remove(_Left_Leg_Bottom);
                sim.Remove(_Left_Leg_Bottom_Col);
                sim.Remove(rj5);
                sim.Remove(alj5);
            }
            if (_Right_Arm_Top != null)
            {
                sim.Remove(_Right_Arm_Top);
                sim.Remove(_Right_Arm_Top_Col);
                sim.Remove(rj6);
            }
            if (_Right_Arm_Bottom != null)
            {
                sim.Remove(_Right_Arm_Bottom);
                sim.Remove(_Right_Arm_Bottom_Col);
                sim.Remove(rj7);
                sim.Remove(alj7);
            }
            if (_Right_Leg_Top != null)
            {
                sim.Remove(_Right_Leg_Top);
                sim.Remove(_Right_Leg_Top_Col);
                sim.Remove(rj8);
                sim.Remove(alj8);
            }
            if (_Right_Leg_Bottom != null)
            {
                sim.Remove(_Right_Leg_Bottom);
                sim.Remove(_Right_Leg_Bottom_Col);
                sim.Remove(rj9);
                sim.Remove(alj9);
            }



        }
    }


}
