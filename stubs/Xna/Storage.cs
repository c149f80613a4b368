// Stand-in for XNA's Microsoft.Xna.Framework.Storage: the game only imports the namespace, so it holds one placeholder.
namespace Microsoft.Xna.Framework.Storage
{
    /// <summary>Placeholder so the namespace exists; nothing uses it.</summary>
    internal static class StoragePlaceholder { }
}
