/*
 * Serializable struct holding a string array and a Vertices array. The DataContract and DataMember
 * attributes make both fields visible to DataContractSerializer. A field added without DataMember
 * would be left out of serialization.
 */
using FarseerGames.FarseerPhysics.Collisions;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using RenleNex_2_The_Rise_Of_The;
using System.Runtime.Serialization;

namespace RenleNex_2_The_Rise_Of_The
{
    [DataContract]
    public struct TextureVetsData
    {
        [DataMember]
        public string[] name;
        [DataMember]
        public Vertices[] verts;
    }
}
