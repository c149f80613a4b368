// Replacement for the ProjectMercury particle engine, written from the game's calls: the renderer.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using ProjectMercury.Emitters;

namespace ProjectMercury.Renderers
{
    /// <summary>Draws an effect's particles with its own SpriteBatch, transformed by Transformation.</summary>
    public class SpriteBatchRenderer
    {
        private SpriteBatch batch;
        public IGraphicsDeviceService GraphicsDeviceService;
        public Matrix Transformation;

        /// <summary>Creates the SpriteBatch; the textures come with each effect.</summary>
        public void LoadContent(ContentManager content)
        {
            batch = new SpriteBatch(GraphicsDeviceService.GraphicsDevice);
        }

        /// <summary>
        /// Draws each particle at its X, Y, turned by its roll and scaled to Scale pixels wide.
        /// The matrices and camera position are unused: the game passes its camera as Transformation.
        /// </summary>
        public void RenderEffect(ParticleEffect effect, ref Matrix world, ref Matrix view, ref Matrix projection, ref Vector3 cameraPosition)
        {
            foreach (Emitter emitter in effect.Emitters)
            {
                Texture2D texture = emitter.ParticleTexture;
                Vector2 origin = new Vector2(texture.Width, texture.Height) * 0.5f;
                batch.Begin(SpriteSortMode.Deferred, BlendState.Additive, null, null, null, null, Transformation);
                for (int i = 0; i < emitter.ActiveCount; i++)
                {
                    Particle p = emitter.Particles[i];
                    batch.Draw(texture, new Vector2(p.Position.X, p.Position.Y), null, new Color(new Vector4(p.Colour, p.Opacity)), p.Rotation.Z, origin, p.Scale / texture.Width, SpriteEffects.None, 0);
                }
                batch.End();
            }
        }
    }
}
