// Stand-in for XNA's Microsoft.Xna.Framework.Net: the game only imports the namespace, so it holds one placeholder.
namespace Microsoft.Xna.Framework.Net
{
    /// <summary>Placeholder so the namespace exists; nothing uses it.</summary>
    internal static class NetPlaceholder { }
}
