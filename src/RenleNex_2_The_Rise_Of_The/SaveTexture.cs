using System.Linq;
using Microsoft.Xna.Framework;

namespace RenleNex_2_The_Rise_Of_The
{
    /// <summary>
    /// Save data for a texture placed relative to an anchor. Both the image and the anchor are
    /// referred to by id, not by reference, so those ids must still match when loading.
    /// </summary>
    public struct SaveTexture
    {
        public Vector2 offset;
        public float Rotation;
        public float Scale;
        public int imgId;
        public int ancorId;

        /// <summary>
        /// Makes a struct that holds information regading a texture to be saved to a file
        /// </summary>
        /// <param name="off">Offset from its ancor</param>
        /// <param name="rotation">rotation in redians</param>
        /// <param name="scale">scale of texture</param>
        /// <param name="imgid">a id of a the texture being applied to the texture in the saveload sc</param>
        /// <param name="aid">the ancor to whitch it is attached</param>
        public SaveTexture(Vector2 off, float rotation, float scale, int imgid, int aid)
        {
            offset = off;
            Rotation = rotation;
            Scale = scale;
            imgId = imgid;
            ancorId = aid;
        }
    }
}
