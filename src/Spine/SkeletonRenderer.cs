/*
 * Draws Spine skeletons whose slots hold region attachments as textured quads, using a BasicEffect
 * and a SpriteBatcher. A frame begins with Begin, which sets the rasterizer, the default blend
 * state and the projection. Any number of Draw calls follow, each queuing one batch item per
 * region slot in draw order. End then applies the effect passes and submits the queued quads. When
 * a slot needs a blend state other than the device's current one, Draw flushes the queue through
 * End before switching, so queued quads are drawn under the blending they were queued for.
 */
namespace Spine {
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public class SkeletonRenderer {
	private GraphicsDevice device;
	private SpriteBatcher batcher;

	/// <summary>
	/// Scratch buffer reused for every slot, holding the four corners as x,y pairs read in TL, BL,
	/// BR, TR order.
	/// </summary>
	private float[] vertices = new float[8];

	private RasterizerState rasterizerState;
    private BlendState defaultBlendState;
	private BasicEffect effect;
    private bool premultipliedAlpha;
	/// <summary>
	/// Read only by Draw(Skeleton, Vector2), in radians. It is applied about the origin, before
	/// Scale and the skeleton position.
	/// </summary>
	public float Rotation = 0f;
    public float Scale = 1f;
	public BasicEffect Effect { get { return effect; } set { effect = value; } }
	public bool PremultipliedAlpha { get { return premultipliedAlpha; } set { premultipliedAlpha = value; } }

	public SkeletonRenderer (GraphicsDevice device) {
		this.device = device;
		this.batcher = new SpriteBatcher();
		effect = new BasicEffect(device);
		effect.World = Matrix.Identity;
        // With an identity World and this View, vertex x and y pass unchanged to the projection.
        effect.View = Matrix.CreateLookAt(new Vector3(0, 0, 1f), Vector3.Zero, Vector3.Up);
		effect.TextureEnabled = true;
		effect.VertexColorEnabled = true; // PackedValue has the alpha.
		rasterizerState = new RasterizerState();
		// Culling is off so quads show whichever way their corners wind, for example under a
		// mirrored bone scale.
		rasterizerState.CullMode = CullMode.None;
		// XNA's version of Bone has yDown = false, which makes a Skeleton show upside down.
		Bone.yDown = true;
	}

    public void Begin()
    {
        // XNA's AlphaBlend expects premultiplied colors and NonPremultiplied does not. The choice
        // must match how Draw builds vertex colors.
        defaultBlendState = premultipliedAlpha ? BlendState.AlphaBlend : BlendState.NonPremultiplied;
        device.RasterizerState = rasterizerState;
        device.BlendState = defaultBlendState;

        // Maps a fixed 1280 by 720 space with y growing downward, so (0, 0) is the top-left and
        // (1280, 720) the bottom-right, whatever the viewport size.
        effect.Projection = Matrix.CreateOrthographicOffCenter(0 , 1280 , 720 ,  0, 1, 0);
    }
    public void Begin(bool autoscale)
    {
        defaultBlendState = premultipliedAlpha ? BlendState.AlphaBlend : BlendState.NonPremultiplied;
        device.RasterizerState = rasterizerState;
        device.BlendState = defaultBlendState;

        // Same mapping as Begin(), but sized to the current viewport so that one unit is one
        // pixel.
        effect.Projection = Matrix.CreateOrthographicOffCenter(0, device.Viewport.Width, device.Viewport.Height, 0, 1, 0);
    }

	/// <summary>
	/// Also called from Draw whenever the blend state changes, to submit the quads queued under the
	/// previous state.
	/// </summary>
	public void End () {
		foreach (EffectPass pass in effect.CurrentTechnique.Passes) {
			pass.Apply();
			batcher.Draw(device);
		}
	}
   
    public void Draw(Skeleton skeleton, Vector2 center)
    {
		List<Slot> drawOrder = skeleton.DrawOrder;
		float skeletonX = skeleton.X, skeletonY = skeleton.Y;
		float r = skeleton.R, g = skeleton.G, b = skeleton.B, a = skeleton.A;
		

		for (int i = 0, n = drawOrder.Count; i < n; i++) {
			Slot slot = drawOrder[i];

			RegionAttachment attachment = slot.Attachment as RegionAttachment;
			if (attachment == null) continue;

			// Non-additive slots return to the Begin default, so alternating additive and normal
			// slots flush the batch at each change.
			BlendState nextState = slot.Data.AdditiveBlending ? BlendState.Additive : defaultBlendState;
			if (device.BlendState != nextState) {
				End();
				device.BlendState = nextState;
			}

			SpriteBatchItem item = batcher.CreateBatchItem();
			AtlasRegion region = (AtlasRegion)attachment.RendererObject;
			item.Texture = (Texture2D)region.page.rendererObject;

			Color color;
			// With skeleton alpha 1, slot alpha 0.5 and white tints, the color is (0.5, 0.5, 0.5,
			// 0.5) when premultiplied and (1, 1, 1, 0.5) otherwise.
			float multipliedAlpha = a * slot.A;
			if (premultipliedAlpha)
				color = new Color(r * slot.R * multipliedAlpha, g * slot.G * multipliedAlpha, b * slot.B * multipliedAlpha, multipliedAlpha);
			else
				color = new Color(r * slot.R, g * slot.G, b * slot.B, multipliedAlpha);

			item.vertexTL.Color = color;
			item.vertexBL.Color = color;
			item.vertexBR.Color = color;
			item.vertexTR.Color = color;

			float[] vertices = this.vertices;
			// The center is passed as the offset here, so the corners come back shifted by center
			// before rotation.
			attachment.ComputeWorldVertices(center.X, center.Y, slot.Bone, vertices);

			// Standard 2D rotation, then Scale, then the skeleton position. For example, Rotation
			// π/2 and Scale 2 move corner (1, 0) to (0, 2) plus (skeleton.X, skeleton.Y).
			item.vertexTL.Position.X = (float)(vertices[0] * Math.Cos(Rotation) - vertices[1] * Math.Sin(Rotation)) * Scale + skeletonX;
			item.vertexTL.Position.Y = (float)(vertices[0] * Math.Sin(Rotation) + vertices[1] * Math.Cos(Rotation)) * Scale + skeletonY;
			item.vertexTL.Position.Z = 0;

			item.vertexBL.Position.X = (float)(vertices[2] * Math.Cos(Rotation) - vertices[3] * Math.Sin(Rotation)) * Scale + skeletonX;
			item.vertexBL.Position.Y = (float)(vertices[2] * Math.Sin(Rotation) + vertices[3] * Math.Cos(Rotation)) * Scale + skeletonY;
			item.vertexBL.Position.Z = 0;

			item.vertexBR.Position.X = (float)(vertices[4] * Math.Cos(Rotation) - vertices[5] * Math.Sin(Rotation)) * Scale + skeletonX;
			item.vertexBR.Position.Y = (float)(vertices[4] * Math.Sin(Rotation) + vertices[5] * Math.Cos(Rotation)) * Scale + skeletonY;
			item.vertexBR.Position.Z = 0;

			item.vertexTR.Position.X = (float)(vertices[6] * Math.Cos(Rotation) - vertices[7] * Math.Sin(Rotation)) * Scale + skeletonX;
			item.vertexTR.Position.Y = (float)(vertices[6] * Math.Sin(Rotation) + vertices[7] * Math.Cos(Rotation)) * Scale + skeletonY;
			item.vertexTR.Position.Z = 0;

			// The UVs use the same corner order as the vertices: eight values as TL, BL, BR, TR
			// pairs.
			float[] uvs = attachment.UVs;
			item.vertexTL.TextureCoordinate.X = uvs[0];
			item.vertexTL.TextureCoordinate.Y = uvs[1];
			item.vertexBL.TextureCoordinate.X = uvs[2];
			item.vertexBL.TextureCoordinate.Y = uvs[3];
			item.vertexBR.TextureCoordinate.X = uvs[4];
			item.vertexBR.TextureCoordinate.Y = uvs[5];
			item.vertexTR.TextureCoordinate.X = uvs[6];
			item.vertexTR.TextureCoordinate.Y = uvs[7];
		}
	}
	/// <summary>
	/// Places the corners with ComputeWorldVertices at the skeleton position and applies neither
	/// Rotation nor Scale.
	/// </summary>
	public void Draw (Skeleton skeleton) {
		List<Slot> drawOrder = skeleton.DrawOrder;
		float skeletonX = skeleton.X, skeletonY = skeleton.Y;
		float r = skeleton.R, g = skeleton.G, b = skeleton.B, a = skeleton.A;
		for (int i = 0, n = drawOrder.Count; i < n; i++) {
			Slot slot = drawOrder[i];

			RegionAttachment attachment = slot.Attachment as RegionAttachment;
			if (attachment == null) continue;

			BlendState nextState = slot.Data.AdditiveBlending ? BlendState.Additive : defaultBlendState;
			if (device.BlendState != nextState) {
				End();
				device.BlendState = nextState;
			}

			SpriteBatchItem item = batcher.CreateBatchItem();
			AtlasRegion region = (AtlasRegion)attachment.RendererObject;
			item.Texture = (Texture2D)region.page.rendererObject;

			Color color;
			float multipliedAlpha = a * slot.A;
			if (premultipliedAlpha)
				color = new Color(r * slot.R * multipliedAlpha, g * slot.G * multipliedAlpha, b * slot.B * multipliedAlpha, multipliedAlpha);
			else
				color = new Color(r * slot.R, g * slot.G, b * slot.B, multipliedAlpha);

			item.vertexTL.Color = color;
			item.vertexBL.Color = color;
			item.vertexBR.Color = color;
			item.vertexTR.Color = color;

			float[] vertices = this.vertices;
			attachment.ComputeWorldVertices(skeletonX, skeletonY, slot.Bone, vertices);

			item.vertexTL.Position.X = vertices[0];
			item.vertexTL.Position.Y = vertices[1];
			item.vertexTL.Position.Z = 0;
			item.vertexBL.Position.X = vertices[2];
			item.vertexBL.Position.Y = vertices[3];
			item.vertexBL.Position.Z = 0;
			item.vertexBR.Position.X = vertices[4];
			item.vertexBR.Position.Y = vertices[5];
			item.vertexBR.Position.Z = 0;
			item.vertexTR.Position.X = vertices[6];
			item.vertexTR.Position.Y = vertices[7];
			item.vertexTR.Position.Z = 0;

			float[] uvs = attachment.UVs;
			item.vertexTL.TextureCoordinate.X = uvs[0];
			item.vertexTL.TextureCoordinate.Y = uvs[1];
			item.vertexBL.TextureCoordinate.X = uvs[2];
			item.vertexBL.TextureCoordinate.Y = uvs[3];
			item.vertexBR.TextureCoordinate.X = uvs[4];
			item.vertexBR.TextureCoordinate.Y = uvs[5];
			item.vertexTR.TextureCoordinate.X = uvs[6];
			item.vertexTR.TextureCoordinate.Y = uvs[7];
		}
	}
}
}
