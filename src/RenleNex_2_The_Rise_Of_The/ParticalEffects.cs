/*
 * Builds one particle effect in code from a single box emitter, loads its texture and a
 * sprite-batch renderer, and exposes static calls to fire, advance and draw it. LoadEmitters must
 * run first, because every other method uses the static fields it sets. TriggerGravityEffect
 * resizes the box emitter to a gravity field's rectangle and fires it at the rectangle's centre.
 * Update syncs the renderer with the camera before advancing the effect, and Draw renders with the
 * camera's effect matrix.
 */
namespace RenleNex_2_The_Rise_Of_The
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Content;
    using ProjectMercury;
    using ProjectMercury.Emitters;
    using ProjectMercury.Modifiers;
    using ProjectMercury.Renderers;

    public class ParticalEffects
    {
        public static ParticleEffect Emmiter;
	    public static BoxEmitter GravityArea;
        public static SpriteBatchRenderer Renderer;
	
	    public static void LoadEmitters(ContentManager Content)
	    {
		    EmitterCollection EmmitList = new EmitterCollection();
		    EmmitList.Add(new BoxEmitter()
		    {
		        Name = "Emitter 1",
		        Budget = 1000,
		        Term = 1,
		        ReleaseQuantity = 2,
		        Enabled = true,
		        ReleaseSpeed = new Range(1, 1),
		        ReleaseColour = new ColourRange()
		        {
		            Red = new Range(1,1),
		            Green = new Range(1,1),
		            Blue = new Range(1,1),
		        },
		        ReleaseOpacity  = new Range(1, 1),
		        ReleaseScale = new Range(16, 32),
		        ReleaseRotation = new RotationRange()
		        {
		            Pitch = new Range(0,0),
		            Yaw = new Range(0,0),
		            Roll = new Range(-3.14157f, 3.14157f),
		        },
		        ParticleTextureAssetPath = "Particle003",
		        BlendMode = EmitterBlendMode.Add,
		        Width = 100,
		        Height = 100, 
		        Depth = 1,
		        Rotation = new Vector3(0,0,0),
		    });
		    Emmiter = new ParticleEffect()
		    {
		        Name = "Gravity",
		        Author = "Lanvevio",
                Description = "test",
		        Emitters = EmmitList
		    };
		    Emmiter.Emitters[0].Modifiers.Add(
		        new ColourInterpolator2()
		        {
		            InitialColour = new Vector3(1.0f, 1.0f, 0.1f),
		            FinalColour = new Vector3(1, 1, 1)
		        });
		    Emmiter.Emitters[0].Modifiers.Add(
		       new OpacityFastFadeModifier()
		        {
		            InitialOpacity = 1.0f,
		        });
		
		    // The ParticleEffect has been configured. We now load it, passing in the 
		    // directory where the texture can be found.
		    Emmiter.LoadContent(Content, "Textures");
            Emmiter.Initialise();

		    // The cast holds because the only emitter added above is a BoxEmitter. Keeping it
		    // typed lets TriggerGravityEffect set Width and Height.
		    GravityArea = (BoxEmitter)Emmiter.Emitters[0];

            // - Creates a sprite batch renderer
            Renderer = new SpriteBatchRenderer();

            // - Sets the graphics device property
            Renderer.GraphicsDeviceService = Gloable.parent.graphics;

            // - Loads the particle texture
            Renderer.LoadContent(Content);
	    }

        /// <summary>
        /// Example: a field with rect (100, 200, 50, 30) gives a 50 by 30 box centred at (125, 215,
        /// 0). Gravity (2, -5) gives a second vector of (10, 50, 0), and gravity (0, -10) gives (0,
        /// 0, 0).
        /// </summary>
        public static void TriggerGravityEffect(GravityFieldClass g)
        {
            GravityArea.Width = g.rect.Width;
            GravityArea.Height = g.rect.Height;

            Vector3 pos = new Vector3(
                g.rect.X + (g.rect.Width * 0.5f),
                g.rect.Y + (g.rect.Height * 0.5f),
                0
            );

            Vector3 refpos = new Vector3(
                g.gravity.X * 5,
                (g.gravity.Y + 10) * 10,
                0
            );

            Emmiter.Trigger(ref pos, ref refpos);
        }

        public static void Update(float dt)
        {
            // The transformation is copied from the camera every frame, so it matches the current
            // camera before the effect advances.
            Renderer.Transformation = Gloable.parent.camera.EffectMatrix;
            Emmiter.Update(dt);
        }

        public static void Draw()
        {
            Vector3 v = new Vector3(0);
            Renderer.RenderEffect(
                Emmiter, 
                ref Gloable.parent.camera.EffectMatrix, 
                ref Gloable.parent.camera.EffectMatrix,
                ref Gloable.parent.camera.EffectMatrix, 
                ref v
            );
        }
    }
}
