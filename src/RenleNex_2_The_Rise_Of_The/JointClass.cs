/*
 * Joins two game objects, given by their indices in GameObjects, with a Farseer revolute joint at
 * a given point, and keeps those indices with the joint.
 */
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Dynamics.Joints;

namespace RenleNex_2_The_Rise_Of_The
{
    public class JointClass
    {
        public int body1;// this refers to the index of GameObject array
        public int body2;
        public RevoluteJoint Joint;

        /// <summary>
        /// b1 and b2 must be valid GameObjects indices; their bodies are joined in the shared
        /// physics simulator as soon as this object is built.
        /// </summary>
        public JointClass(int b1,int b2,Microsoft.Xna.Framework.Vector2 pos)
        {
            Joint = JointFactory.Instance.CreateRevoluteJoint(Gloable.parent.physicsSimulator, Gloable.parent.GameObjects[b1].body, Gloable.parent.GameObjects[b2].body, pos);
            body1 = b1;
            body2 = b2;
        }
    }
}
