/*
 * Wraps one Spine skeleton and its animation state for a menu screen. InitializeRender creates the
 * static renderer that every instance shares, and it must run before any Draw. LoadContent reads
 * data/name.atlas and data/name.json and centres the skeleton. Each frame, Update advances and
 * applies the animation, then Draw briefly ends the caller's SpriteBatch so Spine can render.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Spine;

namespace RenleNex_2_The_Rise_Of_The
{
    public class SpineMenu
    {
        Skeleton SkeletonMenu;
        AnimationState MenuState;
        public static SkeletonRenderer SpineRender;

        public static void InitializeRender()
        {
            // Creates the renderer once for all menus; the shop handler is initialised in the same
            // step.
            SpineRender = new SkeletonRenderer(Gloable.parent.GraphicsDevice);
            ShopHandler.Initalize();
        }

        public Bone GetBone(string name)
        {
            return SkeletonMenu.FindBone(name);
        }

        public void LoadContent(string menuname)
        {
            String name = menuname;
            String folder = "data/";

            Atlas atlas = new Atlas(folder + name + ".atlas", new XnaTextureLoader(Gloable.parent.GraphicsDevice));
            SkeletonJson json = new SkeletonJson(atlas);

            SkeletonMenu = new Skeleton(json.ReadSkeletonData(folder + name + ".json"));
            // Integer division gives 640 by 360, the centre of a 1280 by 720 layout.
            SkeletonMenu.X = 1280 / 2;
            SkeletonMenu.Y = 720/2;

            AnimationStateData stateData = new AnimationStateData(SkeletonMenu.Data); // Defines mixing (crossfading) between animations.
            MenuState = new AnimationState(stateData);
        }

        public void SetAnimation(String anistate, bool looped)
        {
            MenuState.SetAnimation(0, anistate, looped);
        }

        public void Update()
        {
            // Spine takes seconds, so a 16.67 ms frame becomes about 0.0167.
            MenuState.Update((float)Gloable.parent.GloableTimeSpan.ElapsedGameTime.TotalMilliseconds / 1000f);

            MenuState.Apply(SkeletonMenu);
            SkeletonMenu.UpdateWorldTransform();
        }

        public void Draw(ref SpriteBatch sb)
        {
            // The batch must already be begun on entry. It is restarted afterwards as deferred
            // with alpha blending and the scaling matrix, whatever settings the caller used
            // before.
            sb.End();

            SpineRender.Begin();
            SpineRender.Draw(SkeletonMenu);
            SpineRender.End();

            sb.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, Gloable.parent.ScalingMatrix);
        }

    }
}
