// Stand-in for the Spine runtime core: atlas types. No .atlas file is read and no page is loaded, because nothing is drawn.
namespace Spine
{
    /// <summary>
    /// Loads and frees the texture of an atlas page; src/Spine/Util.cs implements it.
    /// </summary>
    public interface TextureLoader
    {
        void Load(AtlasPage page, string path);
        void Unload(object texture);
    }

    public class AtlasPage
    {
        public object rendererObject;
        public int width, height;
    }

    public class AtlasRegion
    {
        public AtlasPage page;
    }

    /// <summary>
    /// Holds no pages or regions: the stand-in skeletons have no attachments to draw.
    /// </summary>
    public class Atlas
    {
        public Atlas(string path, TextureLoader textureLoader)
        {
        }
    }
}
