/*
 * A collectible token placed in the physics world. It is a 64 by 64 body that ignores gravity,
 * with a geom whose collision response is off, so contacts are reported through OnCol without a
 * collision response. A collision marks it Collected until Reset, and Draw chooses the tint from
 * Selected and Collected. Gloable.parent must have its content and physicsSimulator ready before a
 * token is built.
 */
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Controllers;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.DebugViews;
using FarseerGames.FarseerPhysics.Mathematics;
using FarseerGames.FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using BelreRo;

namespace RenleNex_2_The_Rise_Of_The
{
    public class TokenClass
    {
        public bool Selected;
      private AnimatedTexture2D Sprite;
      public Body body;
      public Geom col;
      public bool Collected;
public byte Id;
        public TokenClass(Vector2 pos)
        {
            Sprite = new AnimatedTexture2D(Gloable.parent.Content.Load<Texture2D>("imgs\\gui\\token"), 17, 80);
            body = BodyFactory.Instance.CreateRectangleBody(Gloable.parent.physicsSimulator, 64, 64, 1);
            col = GeomFactory.Instance.CreateRectangleGeom(Gloable.parent.physicsSimulator, body, 64, 64, 0);
            body.Position = pos;
            body.IgnoreGravity = true;
            col.CollisionResponseEnabled = false;
            Collected = false;
            col.OnCollision += new CollisionEventHandler(OnCol);
            // The tag marks this geom as a token for code that inspects colliding geoms.
            col.Tag = "token";
        }
        public void Reset()
        {
            Collected = false;
        }
        public void Draw(ref SpriteBatch sb, ref GameTime time, ref Vector2 offset)
        {
            // Selected overrides the collected state, so a selected token draws red whether
            // collected or not. Otherwise it draws white while uncollected and a translucent dark
            // grey after collection.
            if (Selected == true)
            {
                Sprite.Draw(time, sb, body.Position - offset, Color.Red, Vector2.One, 0f, SpriteEffects.None);
            }
            else
            {
                if (Collected == false)
                {
                    Sprite.Draw(time, sb, body.Position - offset, Color.White, Vector2.One, 0f, SpriteEffects.None);
                }
                else
                {
                    Sprite.Draw(time, sb, body.Position - offset, new Color(50, 50, 50, 100), Vector2.One, 0f, SpriteEffects.None);
                }
            }
        }

        public bool OnCol(Geom geom1, Geom geom2, ContactList contact)
        {
            // geom2 is not checked, so contact with any geom collects the token, and later
            // contacts change nothing.
            if (Collected == false)
            {
                Collected = true;
            }
            return true;
        }
         
    }
}
