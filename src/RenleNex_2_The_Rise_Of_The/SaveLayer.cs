using System.Linq;

namespace RenleNex_2_The_Rise_Of_The
{
    /// <summary>
    /// Save data for a layer with x and y movement distances. Anchors point to it by matching their
    /// layerId to Id.
    /// </summary>
    public struct SaveLayer
    {
        public string Name;
        public float xDistance;
        public float yDistance;
        public int Id;

        /// <summary>
        /// Creates a struct that holds information regading a layer to be saved to a file
        /// </summary>
        /// <param name="nam">name of layer</param>
        /// <param name="xdist">the x distance it will move from perolex view</param>
        /// <param name="ydist">the y distance it will move from the perolex view</param>
        /// <param name="id">the id of the sc layer</param>
        public SaveLayer(string nam, float xdist, float ydist, int id)
        {
            Name = nam;
            xDistance = xdist;
            yDistance = ydist;
            Id = id;
        }
    }
}
