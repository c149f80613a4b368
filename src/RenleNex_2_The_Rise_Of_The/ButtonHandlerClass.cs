/*
 * Tracks which tool is selected and draws a preview of it at the mouse. buttonSelect is the active
 * tool index, with -1 for none. Indices below 14 have a ButtonsClass entry whose cursel picks a
 * sub-item between its min and max, and Update steps it with the arrow keys or the mouse wheel.
 * Draw paints the top bar and then a preview of the selected tool at Parent.gameMouse.pos, reading
 * textures and selections held by Game1 and other shared statics. Escape clears the selection, and
 * the shoulder buttons or Up/Down rotate tools 0 and 2 by quarter turns.
 */
using Microsoft.Xna;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SpriteSheet;

namespace RenleNex_2_The_Rise_Of_The
{
    public class ButtonHandlerClass
    {
        Game1 Parent;
        public Texture2D TaskBar;
        public float Rotation;

        /// <summary>
        /// Buttons holds slots 0 to 13; selection 14 draws with slot 13's icon, and 15 to 17 use no
        /// slot.
        /// </summary>
        const int maxbuttons = 14;
        public ButtonsClass[] Buttons = new ButtonsClass[maxbuttons];
        public int buttonSelect = -1;

        public class ButtonsClass
        {
            public int MinIdNum, MaxIdNum, id, cursel;
            public Rectangle area;
            public Texture2D icon;
            ButtonHandlerClass Parent;

            public ButtonsClass(ButtonHandlerClass theparent, Texture2D img, Vector2 pos, int inid, int minval, int maxval)
            {
                Parent = theparent;
                icon = img;
                id = inid;
                MinIdNum = minval;
                MaxIdNum = maxval;

                // cursel starts at MinIdNum, and LeftItem and RightItem keep it within MinIdNum to
                // MaxIdNum, so with min 0 and max 3 it never passes 3.
                cursel = MinIdNum;

                // With no image the area stays an empty rectangle, since sizing it needs the
                // image.
                if (img == null)
                    return;
                area = new Rectangle((int)pos.X, (int)pos.Y, img.Width, img.Height);
            }

            public void LeftItem()
            {
                if (cursel > MinIdNum)
                    cursel--;
            }

            public void RightItem()
            {
                if (cursel < MaxIdNum)
                    cursel++;
            }
        }

        public ButtonHandlerClass(Game1 theparent)
        {
            Parent = theparent;
        }

        public void Draw(ref SpriteBatch sb, ref GameTime time)
        {
            // Two layered strips: a black band 150 pixels high, then a white-tinted band over its
            // top 80 pixels.
            sb.Draw(TaskBar, new Rectangle(0, 0, 1280, 150), Color.Black);
            sb.Draw(TaskBar, new Rectangle(0, 0, 1280, 80), Color.White);

            Vector2 cmp = Parent.gameMouse.pos;

            // Each branch returns after its preview so only one is drawn; for tool 0 with cursel
            // 10 the origin moves 46 pixels left of and 40 below the texture centre.
            if (buttonSelect == 0)
            {
                if (Buttons[buttonSelect].cursel == 10)
                {
                    sb.Draw(Parent.TexturePack.Textures, cmp, null, new Color(255, 255, 255, 128), Rotation, new Vector2(Parent.TexturePack.Textures.Width / 2 - 46, Parent.TexturePack.Textures.Height / 2 + 40), 1, SpriteEffects.None, 0);
                    return;
                }

                sb.Draw(Parent.TexturePack.Textures, cmp, null, new Color(255, 255, 255, 128), Rotation,new Vector2(Parent.TexturePack.Textures.Width/2,Parent.TexturePack.Textures.Height/2), 1, SpriteEffects.None, 0);

                return;
            }
                if (buttonSelect == 1)
                {
                    // Subtracting half the texture size centres the preview on the cursor.
                    sb.Draw(TaskBar, cmp - new Vector2(TaskBar.Width/2, TaskBar.Height/2), new Color(255, 255, 255, 128));
                    return;
                }
                if (buttonSelect == 4)
                {
                    // cursel 1 previews the first player's start texture and any other value the
                    // second's; both take their origin from the first texture's size.
                    if (Buttons[buttonSelect].cursel == 1)
                    {
                        sb.Draw(Parent.Player1StartLocTexture, cmp, null, new Color(255, 255, 255, 128), Rotation, new Vector2(Parent.Player1StartLocTexture.Width/2, Parent.Player1StartLocTexture.Height/2), 1, SpriteEffects.None, 0);
                        return;
                    }

                    sb.Draw(Parent.Player2StartLocTexture, cmp, null, new Color(255, 255, 255, 128), Rotation, new Vector2(Parent.Player1StartLocTexture.Width / 2, Parent.Player1StartLocTexture.Height / 2), 1, SpriteEffects.None, 0);
                    return;
                }
                if (buttonSelect == 7)
                {
                    sb.Draw(TaskBar, cmp - new Vector2(TaskBar.Width/2, TaskBar.Height/2), new Color(0, 38, 255, 128));
                    return;
                }
                // Tool 10 draws nothing at the cursor.
                if (buttonSelect == 10)
                {
                    return;
                }
                // Tools 11 to 13 draw the icon of the slot one below their index, with its
                // top-left corner at the cursor.
                if (buttonSelect == 11)
                {
                    sb.Draw(Buttons[11-1].icon, cmp,Color.White);
                    return;
                }
                if (buttonSelect == 12)
                {
                    sb.Draw(Buttons[12-1].icon, cmp, Color.White);
                    return;
                }
                if (buttonSelect == 13)
                {
                    sb.Draw(Buttons[13-1].icon, cmp, Color.White);
                    return;
                }
                if (buttonSelect == maxbuttons)
                {
                    // The icon is centred on the cursor using half its area's size.
                    sb.Draw(Buttons[14-1].icon, cmp - new Vector2(Buttons[14-1].area.Width * 0.5f, Buttons[14-1].area.Height * 0.5f), Color.White);
                    return;
                }
                if (buttonSelect ==15)
                {
                    // A value of -1 in TextureAnchorToAdd means no sprite-sheet part is chosen, so
                    // nothing is drawn.
                    if (Game1.TextureAnchorToAdd!=-1)
                    {
                        Rectangle part = SpriteSheetHelper.Data.parts[Game1.TextureAnchorToAdd];
                        sb.Draw(SpriteSheetHelper.SSTexture, cmp, part, Color.White, Game1.TextureAncorToAddRot, SpriteSheetHelper.Data.Center[Game1.TextureAnchorToAdd], Game1.TextureAncorToAddScale, SpriteEffects.None, 0f);
                    }
                }
                else if (buttonSelect == 16)
                {
                    // The template is drawn 50 pixels up and left of the cursor.
                    AncorTemplates.Ancors[AncorTemplates.CurrentTemplateSelected].TemplateDraw(ref sb, cmp- new Vector2(50, 50));
                }
                else if (buttonSelect == 17)
                {
                    sb.Draw(Gloable.parent.dottexture, new Rectangle((int)cmp.X, (int)cmp.Y, 50, 50), Color.DarkBlue);
                }
        }

        public void Update()
        {
            // Escape acts only on the frame it goes down, by comparing with last frame's keyboard
            // state.
            if((Parent.kb.IsKeyDown(Keys.Escape)&&Parent.lastkb.IsKeyUp(Keys.Escape)))
            {
                buttonSelect = -1;
                return;
            }

            // Tools 14 to 17 are excluded because they have no Buttons entry to cycle.
            if (buttonSelect != -1&& buttonSelect<maxbuttons)
            {
                // Holding left Control blocks cycling; the Left arrow counts only on its press
                // edge, while the wheel counts whenever SWheelDown is set.
                if (Parent.kb.IsKeyUp(Keys.LeftControl) && ((Parent.kb.IsKeyDown(Keys.Left) & Parent.lastkb.IsKeyUp(Keys.Left)) | Parent.gameMouse.SWheelDown))
                {
                    Buttons[buttonSelect].LeftItem();
                }

                if (Parent.kb.IsKeyUp(Keys.LeftControl) && ((Parent.kb.IsKeyDown(Keys.Right) & Parent.lastkb.IsKeyUp(Keys.Right)) | Parent.gameMouse.SWheelUp))
                {
                    Buttons[buttonSelect].RightItem();
                }
            }

            if (buttonSelect == 0 || buttonSelect == 2)
            {
                // Each press turns Rotation by a quarter turn, pi/2, and the value is not wrapped,
                // so it can grow past 2 pi.
                if ((Parent.Pad1.Buttons.LeftShoulder == ButtonState.Pressed & Parent.LastPad1.Buttons.LeftShoulder == ButtonState.Released)||Parent.kb.IsKeyDown(Keys.Up)&Parent.lastkb.IsKeyUp(Keys.Up) )
                {
                    Rotation -= MathHelper.PiOver2;
                }
                if ((Parent.Pad1.Buttons.RightShoulder == ButtonState.Pressed & Parent.LastPad1.Buttons.RightShoulder == ButtonState.Released)||Parent.kb.IsKeyDown(Keys.Down)&Parent.lastkb.IsKeyUp(Keys.Down) )
                {
                    Rotation += MathHelper.PiOver2;
                }
            }
        }
    }
}
