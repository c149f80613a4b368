// Stand-in for the Spine runtime core: bones and skeletons read from data/<name>.json (bone names, parents, x, y, rotation, scaleX, scaleY; animation names), with bone world transforms.
using System;
using System.Collections.Generic;
using System.Text.Json;
using Microsoft.Xna.Framework;

namespace Spine
{
    /// <summary>
    /// The setup pose: bones in file order, each parent before its children, and the animation
    /// names.
    /// </summary>
    public class SkeletonData
    {
        internal readonly List<Bone> Bones = new List<Bone>();
        internal readonly HashSet<string> Animations = new HashSet<string>();
    }

    public class SkeletonJson
    {
        public SkeletonJson(Atlas atlas)
        {
        }

        /// <summary>
        /// Reads "bones" (name, parent, x, y, rotation, scaleX, scaleY) and the names under
        /// "animations". The path is relative to the title folder, e.g. "data/engine.json".
        /// </summary>
        public SkeletonData ReadSkeletonData(string path)
        {
            SkeletonData data = new SkeletonData();
            using (JsonDocument doc = JsonDocument.Parse(TitleContainer.OpenStream(path)))
            {
                JsonElement root = doc.RootElement, e;
                foreach (JsonElement b in root.GetProperty("bones").EnumerateArray())
                {
                    Bone bone = new Bone(b.GetProperty("name").GetString(), b.TryGetProperty("parent", out e) ? data.Bones.Find(p => p.Name == e.GetString()) : null);
                    bone.X = Read(b, "x", 0);
                    bone.Y = Read(b, "y", 0);
                    bone.Rotation = Read(b, "rotation", 0);
                    bone.ScaleX = Read(b, "scaleX", 1);
                    bone.ScaleY = Read(b, "scaleY", 1);
                    data.Bones.Add(bone);
                }
                if (root.TryGetProperty("animations", out e))
                    foreach (JsonProperty a in e.EnumerateObject())
                        data.Animations.Add(a.Name);
            }
            return data;
        }

        static float Read(JsonElement e, string name, float value)
        {
            JsonElement v;
            return e.TryGetProperty(name, out v) ? v.GetSingle() : value;
        }
    }

    public class Bone
    {
        /// <summary>True turns the world y axis down, for screen space.</summary>
        public static bool yDown;

        internal readonly string Name;
        internal readonly Bone Parent;
        internal float X, Y, Rotation, ScaleX, ScaleY;
        float m00, m01, m10, m11;

        public float WorldX { get; private set; }
        public float WorldY { get; private set; }
        /// <summary>Degrees, counter-clockwise in Spine space.</summary>
        public float WorldRotation { get; private set; }
        public float WorldScaleX { get; private set; }
        public float WorldScaleY { get; private set; }

        internal Bone(string name, Bone parent)
        {
            Name = name;
            Parent = parent;
        }

        /// <summary>
        /// Parent first: a child's position goes through its parent's rotation and scale, and
        /// rotation and scale add up along the chain. Skeleton.X/Y is not included.
        /// </summary>
        internal void UpdateWorldTransform()
        {
            if (Parent != null)
            {
                WorldX = X * Parent.m00 + Y * Parent.m01 + Parent.WorldX;
                WorldY = X * Parent.m10 + Y * Parent.m11 + Parent.WorldY;
                WorldScaleX = Parent.WorldScaleX * ScaleX;
                WorldScaleY = Parent.WorldScaleY * ScaleY;
                WorldRotation = Parent.WorldRotation + Rotation;
            }
            else
            {
                WorldX = X;
                WorldY = yDown ? -Y : Y;
                WorldScaleX = ScaleX;
                WorldScaleY = ScaleY;
                WorldRotation = Rotation;
            }
            double radians = WorldRotation * Math.PI / 180;
            float cos = (float)Math.Cos(radians), sin = (float)Math.Sin(radians);
            m00 = cos * WorldScaleX;
            m10 = sin * WorldScaleX;
            m01 = -sin * WorldScaleY;
            m11 = cos * WorldScaleY;
            if (yDown)
            {
                m10 = -m10;
                m11 = -m11;
            }
        }
    }

    public class Skeleton
    {
        readonly List<Bone> bones = new List<Bone>();

        public SkeletonData Data { get; }
        /// <summary>Always empty: there are no attachments.</summary>
        public List<Slot> DrawOrder { get; } = new List<Slot>();
        public float X { get; set; }
        public float Y { get; set; }
        public float R { get; } = 1;
        public float G { get; } = 1;
        public float B { get; } = 1;
        public float A { get; } = 1;

        /// <summary>
        /// Copies the setup pose. World transforms are zero until UpdateWorldTransform.
        /// </summary>
        public Skeleton(SkeletonData data)
        {
            Data = data;
            foreach (Bone b in data.Bones)
            {
                Bone bone = new Bone(b.Name, b.Parent == null ? null : bones[data.Bones.IndexOf(b.Parent)]);
                bone.X = b.X;
                bone.Y = b.Y;
                bone.Rotation = b.Rotation;
                bone.ScaleX = b.ScaleX;
                bone.ScaleY = b.ScaleY;
                bones.Add(bone);
            }
        }

        /// <summary>Null when no bone has that name.</summary>
        public Bone FindBone(string boneName)
        {
            return bones.Find(b => b.Name == boneName);
        }

        public void UpdateWorldTransform()
        {
            foreach (Bone b in bones)
                b.UpdateWorldTransform();
        }
    }
}
