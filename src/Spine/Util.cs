namespace Spine {
using System;
using Microsoft.Xna.Framework.Graphics;

public static class Util {
    public static Texture2D LoadTexture(GraphicsDevice device, string path)
    {
        // Drops the last four characters, for example "car.png" becomes "car", because
        // ContentManager loads by asset name. The path needs at least four characters.
        return RenleNex_2_The_Rise_Of_The.Gloable.parent.Content.Load<Texture2D>(path.Substring(0, path.Length - 4));
    }
}

public class XnaTextureLoader : TextureLoader {
	private GraphicsDevice device;

	public XnaTextureLoader (GraphicsDevice device) {
		this.device = device;
	}

	public void Load (AtlasPage page, String path) {
		Texture2D texture = Util.LoadTexture(device, path);
		page.rendererObject = texture;
		page.width = texture.Width;
		page.height = texture.Height;
	}

	/// <summary>
	/// Unloads the texture through the shared ContentManager that loaded it, so a later load of
	/// the same asset gets a fresh texture.
	/// </summary>
	public void Unload (Object texture) {
		RenleNex_2_The_Rise_Of_The.Gloable.parent.Content.UnloadAsset(((Texture2D)texture).Name);
	}
}
}
