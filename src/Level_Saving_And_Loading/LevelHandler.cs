/*
 * Defines DataContract snapshot structs that record level objects (platforms, joints, teleporters,
 * gravity fields, trigger regions, tokens and water areas) so they can be serialized and rebuilt.
 * Each snapshot's constructor copies values out of a live object. The structs that have a Load
 * method build a fresh object from those values. PlatformData also offers LoadPartial, which puts
 * an existing platform back to its saved pose without rebuilding it. The helper structs Colour,
 * pointd, detais and MorphData hold the parts of a platform in plain serializable fields and are
 * nested inside PlatformData.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using System.Runtime.Serialization;
using SoundSystem;
using System.Collections.Generic;
using RenleNex_2_The_Rise_Of_The;

namespace Level_Saving_And_Loading
{
    /// <summary>
    /// Stores each channel as a float holding the 0–255 byte value, so a red of 200 is saved as
    /// 200f and read back as 200.
    /// </summary>
    [DataContract]
    public struct Colour
    {
        [DataMember]
        public float r, g, b, a;

        public Colour(Color col)
        {
            r = col.R;
            g = col.G;
            b = col.B;
            a = col.A;
        }

        public Color ToColor()
        {
            // The int overload of Color expects 0–255 values, and the casts drop any fractional
            // part of the stored floats.
            Color c = new Color((int)r, (int)g, (int)b, (int)a);
            return c;
        }
    }

    /// <summary>
    /// Holds a platform outline and its RemoveBoarders indices. The constructor copies the lists
    /// item by item, so later edits to the source lists do not reach the snapshot. Both input lists
    /// must be non-null, because their Count is read.
    /// </summary>
    [DataContract]
    public struct pointd
    {
        [DataMember]
        public List<Vector2> pointdata;
        [DataMember]
        public List<int> removeboarders;

        public pointd(List<Vector2> points, List<int> inremoveboarders)
        {
            pointdata = new List<Vector2>();
            removeboarders = new List<int>();
            for (int i = 0; i < points.Count; i++)
            {
                pointdata.Add(points[i]);
            }

            for (int i = 0; i < inremoveboarders.Count; i++)
            {
                removeboarders.Add(inremoveboarders[i]);
            }
        }
    }

    /// <summary>
    /// Parallel arrays with one slot per platform detail, so index i in all five arrays describes
    /// the same detail.
    /// </summary>
    [DataContract]
    public struct detais
    {
        [DataMember]
        public Vector2[] pos;
        [DataMember]
        public float[] rotation, scale;
        [DataMember]
        public byte[] shade, id;

        /// <summary>
        /// This counter is static and has no DataMember, so it is shared by every detais value and
        /// reset by each constructor. One instance must finish its Add calls before another detais
        /// is constructed, and the number of Add calls must not exceed the size given to the
        /// constructor, or the array write goes out of range.
        /// </summary>
        static int lastcout;

        public detais(int number)
        {
            pos = new Vector2[number];
            rotation = new float[number];
            scale = new float[number];
            shade = new byte[number];
            id = new byte[number];
            lastcout = 0;
        }

        public void Add(Vector2 point, float rot, float scal, byte shad, byte Id)
        {
            pos[lastcout] = point;
            rotation[lastcout] = rot;
            scale[lastcout] = scal;
            shade[lastcout] = shad;
            id[lastcout] = Id;
            lastcout++;
        }
    }

    /// <summary>
    /// Saves the two body indices and the joint's anchor at save time. Load builds a new JointClass
    /// from these three values.
    /// </summary>
    [DataContract]
    public struct JointData
    {
        [DataMember]
        public int body1, body2;
        [DataMember]
        public Vector2 Pos;

        public JointData(JointClass joint)
        {
            body1 = joint.body1;
            body2 = joint.body2;
            Pos = joint.Joint.CurrentAnchor;
        }

        public JointClass Load()
        {
            JointClass j = new JointClass(body1, body2, Pos);
            return j;
        }
    }

    [DataContract]
    public struct TeleporterData
    {
        [DataMember]
        public Rectangle pos;
        [DataMember]
        public int linkto;

        /// <summary>
        /// The teleporter link is an int, and Load sets it after construction because the
        /// TeliporterClass constructor only takes the rectangle.
        /// </summary>
        public TeleporterData(TeliporterClass teleporter)
        {
            pos = teleporter.Rect;
            linkto = teleporter.LinkToTeliporter;
        }

        public TeliporterClass Load()
        {
            TeliporterClass t = new TeliporterClass(pos);
            t.LinkToTeliporter = linkto;
            return t;
        }
    }

    [DataContract]
    public struct GravityFieldData
    {
        [DataMember]
        public Rectangle pos;
        [DataMember]
        public Vector2 gravity;
        [DataMember]
        public bool recttype;
        [DataMember]
        public bool on;
        [DataMember]
        public bool rotatecam;
        [DataMember]
        public bool Visible;

        public GravityFieldData(GravityFieldClass gravityfield)
        {
            pos = gravityfield.rect;
            gravity = gravityfield.gravity;
            recttype = gravityfield.RectField;
            on = gravityfield.on;
            rotatecam = gravityfield.RotateCam;
            Visible = gravityfield.Visible;
        }

        /// <summary>
        /// Only rect, gravity and on go through the constructor; RectField, Visible and RotateCam
        /// are set afterwards.
        /// </summary>
        public GravityFieldClass Load()
        {
            var gf = new GravityFieldClass(pos, gravity, on);
            gf.RectField = recttype;
            gf.Visible = Visible;
            gf.RotateCam = rotatecam;
            return gf;
        }
    }

    [DataContract]
    public struct MorphData
    {
        [DataMember]
        public List<Vector2> points;

        public MorphData(List<Vector2> p)
        {
            points = new List<Vector2>();
            foreach (Vector2 v in p)
            {
                points.Add(v);
            }
        }
    }

    /// <summary>
    /// A full platform snapshot: body state, collider coefficients, moving-platform path, border
    /// flags, texture settings, colour, outline, details and morph states.
    /// </summary>
    [DataContract]
    public struct PlatformData
    {
        [DataMember]
        public Vector2 pos;
        [DataMember]
        public float rotation;
        [DataMember]
        public bool Static;
        [DataMember]
        public float mass;
        [DataMember]
        public float friction;
        [DataMember]
        public float restituction;
        [DataMember]
        public bool Enabled;
        [DataMember]
        public bool Hurt;
        [DataMember]
        public float RotatingSpeed;
        [DataMember]
        public bool slow;
        [DataMember]
        public float plat_speed;
        [DataMember]
        public float plat_wait;
        [DataMember]
        public Vector2 startpoint;
        [DataMember]
        public Vector2 endpoint;
        [DataMember]
        public bool Forground;
        [DataMember]
        public bool objectrb;
        [DataMember]
        public bool objectlb;
        [DataMember]
        public bool objecttb;
        [DataMember]
        public bool objectbb;
        [DataMember]        
        public byte textureSelected;
        [DataMember]
        public bool smothborder;
        [DataMember]
        public byte topborderid;
        [DataMember]
        public byte botomborderid;
        [DataMember]
        public Colour colour;
        [DataMember]
        public float texturerotatoin;
        [DataMember]
        public float texturescale;
        [DataMember]
        public pointd Points;
        [DataMember]
        public detais Details;  
        [DataMember]
        public List<MorphData> Morphs;
        public PlatformData(GameObjectsClass platform)
        {
            pos = platform.body.Position;
            rotation = platform.body.Rotation;
            Static = platform.body.IsStatic;
            mass = platform.body.Mass;
            friction = platform.Col.FrictionCoefficient;
            restituction = platform.Col.RestitutionCoefficient;
            Enabled = platform.body.Enabled;
            Hurt = platform.Hurt;
            RotatingSpeed = platform.RotatingSpeed;
            slow = platform.IsSlow;
            plat_speed = platform.speed;
            plat_wait = platform.WaitTimer;
            startpoint = platform._Moving_Pos_One;
            endpoint = platform._Moving_Pos_Two;

            objectbb = platform.bottomborder;
            objectlb = platform.leftborder;
            objectrb = platform.rightborder;
            objecttb = platform.topborder;

		    textureSelected = platform.textureid;
            texturerotatoin = platform.texturerotation;
            texturescale = platform.texturescale;
            smothborder = platform.SmotheBorders;
            topborderid = platform.TopBorderId;
            botomborderid = platform.BottomBorderId;

            colour = new Colour(platform.Colour);
            Forground = platform.IsForground;

            // Saved vertices are the collider's local vertices shifted by platform.center. The
            // loop counts WorldVertices but reads LocalVertices, so both lists must have the same
            // length.
            List<Vector2> p = new List<Vector2>();

            p = new List<Vector2>();
            for (int i = 0; i < platform.Col.WorldVertices.Count; i++)
            {
                p.Add(new Vector2(platform.Col.LocalVertices[i].X + platform.center.X, platform.Col.LocalVertices[i].Y + platform.center.Y));
            }

            Points = new pointd(p, platform.RemoveBoarders);

            // Details is sized to exactly the number of details, so each Add in the loop fills one
            // slot, in order.
            Details = new detais(platform.PlatformDetails.Count);
            for (int i = 0; i < platform.PlatformDetails.Count; i++)
            {
                Details.Add(platform.PlatformDetails[i].Pos, platform.PlatformDetails[i].Rotation, platform.PlatformDetails[i].Scale, platform.PlatformDetails[i].Shade, platform.PlatformDetails[i].Id);
            }

            Morphs = new List<MorphData>();
            for (int i = 0; i < platform.EditorMorphigStates.Count; i++)
            {
                Morphs.Add(new MorphData(platform.EditorMorphigStates[i].points));
            }
        }
        /// <summary>
        /// Restores an existing platform to its saved pose in place. It clears dynamics, applies
        /// Morph(0, 1, 0) twice when morph states exist, and then sets position, border, rotation
        /// and enabled state. Position is set before UpdateBorder.
        /// </summary>
        public void LoadPartial(ref GameObjectsClass p)
        {
            p.body.ResetDynamics();
            if (p.EditorMorphigStates.Count > 0)
            {
                p.Morph(0, 1, 0);
                p.Morph(0, 1, 0);
            }
            p.body.Position = pos;
            p.UpdateBorder();
            p.body.Rotation = rotation;
            p.body.Enabled = Enabled;
        }
        public GameObjectsClass Load()
        {
            // A saved mass of zero falls back to 10 before the body is built.
            if (mass == 0)
            {
                mass = 10f;
            }
            // The platform is built from the saved outline points and the possibly defaulted mass.
            GameObjectsClass p = new GameObjectsClass(Points.pointdata.ToArray(), Points.pointdata.Count, mass);
            p.textureid = textureSelected;
            p.Colour = colour.ToColor();
            p.SmotheBorders = smothborder;
            p.TopBorderId = topborderid;
            p.BottomBorderId = botomborderid;
            // Any default entries are cleared first, and the null check lets data that carries no
            // removeboarders list load with an empty list.
            p.RemoveBoarders.Clear();
            if (Points.removeboarders != null)
            {
                for (int i = 0; i < Points.removeboarders.Count; i++)
                {
                    p.RemoveBoarders.Add(Points.removeboarders[i]);
                }
            }

            p.topborder = objecttb;
            p.bottomborder = objectbb;
            p.leftborder = objectlb;
            p.rightborder = objectrb;

            // Position must be set before UpdateBorder and before the details are added, because
            // each detail's saved position is offset by body.Position. For example, a detail saved
            // at (10,5) on a body at (100,200) is placed at (110,205).
            p.body.Position = pos;
            p.IsForground = Forground;
            p.texturerotation = texturerotatoin;
            p.texturescale = texturescale;
            p.UpdateBorder();

            for (int i = 0; i < Details.pos.Length; i++)
            {
                p.AddDetail(Details.pos[i] + p.body.Position, Details.id[i], Details.rotation[i], Details.scale[i], Details.shade[i]);
            }

            // A mass of positive infinity is the marker for a moving platform.
            if (mass == float.PositiveInfinity)
            {
                p._Is_Moving_Platform = true;
            }
            p.speed = plat_speed;
            p.WaitTimer = plat_wait;

            p.body.Rotation = rotation;
            // This IsStatic value is overridden below for moving platforms.
            p.body.IsStatic = Static;

            p.Col.FrictionCoefficient = friction;
            p.Col.RestitutionCoefficient = restituction;
            p.body.Enabled = Enabled;
            p.Hurt = Hurt;
            // A hurting platform also gets the collider tag "hurt".
            if (p.Hurt) { p.Col.Tag = "hurt"; }
            p.RotatingSpeed = RotatingSpeed;

            // A moving platform ignores gravity, is forced non-static even if Static was saved as
            // true, and gets its saved start and end points back. Every other platform has both
            // points zeroed.
            if (mass == float.PositiveInfinity)
            {
                p._Is_Moving_Platform = true;
                p.body.IgnoreGravity = true;
                p.body.IsStatic = false;

                p._Moving_Pos_One = startpoint;
                p._Moving_Pos_Two = endpoint;
            }
            else
            {
                p._Moving_Pos_One = Vector2.Zero;
                p._Moving_Pos_Two = Vector2.Zero;
            }

            p.IsSlow = slow;

            // LinkCol runs after the collider coefficients, tag and body flags have been set.
            p.LinkCol();

            // Morph states are re-added in their saved order, and CreateBouncingBox runs last,
            // after the outline and morphs are in place.
            for (int i = 0; i < Morphs.Count; i++)
            {
                p.AddNewState(Morphs[i].points);
            }
            p.CreateBouncingBox();
            return p;
        }
    }

    /// <summary>
    /// Mirrors a Trigger's fields. Load passes six of them through the Trigger constructor and
    /// assigns Extra1 and Extra2 afterwards.
    /// </summary>
    [DataContract]
    public struct TriggerData
    {
        [DataMember]
        public int Type;
        [DataMember]
        public float Delay;
        [DataMember]
        public float Duration;
        [DataMember]
        public string Name;
        [DataMember]
        public int RefId;
        [DataMember]
        public int Extra1;
        [DataMember]
        public int Extra2;
        [DataMember]
        public int ParentId;
        public TriggerData(Trigger trigger)
        {
            Type = trigger.Type;
            Delay = trigger.Delay;
            Duration = trigger.Duration;
            Name = trigger.Name;
            RefId = trigger.RefId;
            Extra1 = trigger.Extra1;
            Extra2 = trigger.Extra2;
            ParentId = trigger.parentId;
        }
        public Trigger Load()
        {
            Trigger t = new Trigger(Type, Name, Delay, Duration, RefId, ParentId);
            t.Extra1 = Extra1;
            t.Extra2 = Extra2;
            return t;
        }
    }

    [DataContract]
    public struct RegionData
    {
        [DataMember]
        public Rectangle regionpos;
        [DataMember]
        public List<TriggerData> Triggers;
        [DataMember]
        public byte Type;
        public RegionData(RegionClass region)
        {
            regionpos = region.Rect;
            Triggers = new List<TriggerData>();
            foreach (Trigger t in region.Triggers)
            {
                Triggers.Add(new TriggerData(t));
            }
            Type = region.Type;
        }
        /// <summary>
        /// Construction uses only the saved top-left corner, so Rect is then overwritten with the
        /// full saved rectangle. Triggers must be non-null for the loop.
        /// </summary>
        public RegionClass Load()
        {
            RegionClass region = new RegionClass(new Vector2(regionpos.X, regionpos.Y));
            region.Rect = regionpos;
            foreach (TriggerData t in Triggers)
            {
                // Any trigger whose Type is 6 sets IsCheckpoint on the region.
                if (t.Type == 6)
                {
                    region.IsCheckpoint = true;
                }
                region.Triggers.Add(t.Load());
            }
            region.Type = Type;
            return region;
        }
    }

    /// <summary>
    /// A token position and value pair. It has no Load method, so callers rebuild tokens
    /// themselves.
    /// </summary>
    [DataContract]
    public struct TokenData
    {
        [DataMember]
        public int Value;
        [DataMember]
        public Vector2 Pos;

        public TokenData(Vector2 pos, int value)
        {
            Pos = pos;
            Value = value;
        }
    }

    /// <summary>
    /// Saves only the water area rectangle.
    /// </summary>
    [DataContract]
    public struct WaterStruct
    {
        [DataMember]
        public Rectangle Area;

        public WaterStruct(Rectangle area)
        {
            Area = area;
        }
    }
}
