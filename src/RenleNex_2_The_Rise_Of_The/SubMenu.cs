/*
 * Runs one menu screen from caller-supplied update and draw callbacks plus a vertical list of
 * MenuItems. Items are added top to bottom at fixed spacing. Each frame, Update runs the callback
 * and turns a left click inside an item's hit box into an event carrying the item's name. Draw
 * paints the callback's content, then the labels.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RenleNex_2_The_Rise_Of_The
{
    public class SubMenu
    {
        public delegate void _update(float dt);
        public delegate void _draw(ref SpriteBatch sb, float offset);
        public delegate void _OnClick(string id);

        _update  _Update;
        _draw    _Draw;

        /// <summary>
        /// Public add and remove wrap the private delegate, so outside code can subscribe but not
        /// invoke it. The constructor's onclick is already the first subscriber.
        /// </summary>
        public event _OnClick OnClick
        {
            add { _OnClicked += value; }
            remove { _OnClicked -= value; }
        }
        public event _OnClick OnLockedClick
        {
            add { _OnLockedClicked += value; }
            remove { _OnLockedClicked -= value; }
        }

        _OnClick _OnClicked, _OnLockedClicked;

        public List<MenuItem> items = new List<MenuItem>();
        public string Title;


        public SubMenu(string title, _update update, _draw draw, _OnClick onclick)
        {
            Title = title;
            _Update = update;
            _Draw = draw;
            _OnClicked = onclick;
        }

        /// <summary>
        /// Position of the next item. Each added item moves it down 105, so the first three items
        /// sit at y 330, 435 and 540, and their 80-tall hit boxes do not overlap.
        /// </summary>
        Vector2 LastMenuItemPos = new Vector2(160, 330);
        public void AddMenuItem(string name)
        {
            items.Add(new MenuItem(LastMenuItemPos, name));
            LastMenuItemPos.Y += 105;
        }

        public void ClearMenuItems()
        {
            items.Clear();
            // The position is reset as well, so items added after a clear start again at the top.
            LastMenuItemPos = new Vector2(160, 330);
        }

        public void Update(float dt)
        {
            _Update(dt);

            if (Gloable.parent.gameMouse.Clicked_Left())
            {
                Point m = new Point((int)Gloable.parent.gameMouse.pos.X, (int)Gloable.parent.gameMouse.pos.Y);

                for (int i = 0; i < items.Count; i++)
                {
                    // Items are tested in insertion order and the method returns on the first hit,
                    // so one click fires at most one event.
                    if (items[i].Area.Contains(m))
                    {
                        if (!items[i].Locked) 
                        {
                            if (_OnClicked != null)
                            {
                                // Handlers get the display text as the id, so two items with the
                                // same name cannot be told apart.
                                _OnClicked(items[i].Name);  
                            }
                        }
                        else
                        {
                            if (_OnLockedClicked != null)
                            {
                                _OnLockedClicked(items[i].Name);
                            }
                        }
                        return;
                    }
                }
            }
        }

        public void Draw(ref SpriteBatch sb)
        {
            _Draw(ref sb, 0);

            // While a multiplayer search is active, only the callback's content is drawn.
            if (Multiplayer.Session.Searching)
                return;

            for (int i = 0; i < items.Count; i++)
            {
                if (items[i].Locked)
                {
                    sb.DrawString(Gloable.parent.FontPack.GameFont, items[i].Name, items[i].DrawPos + new Vector2(Menu.MenuOffset, 0), Color.LightGray, 0, items[i].Center, 1, SpriteEffects.None, 0);
                    // The padlock is drawn at half scale, at x 160 plus the menu offset and 35
                    // above the label.
                    sb.Draw(Gloable.parent.PadLockIcon, new Vector2( 160 + Menu.MenuOffset, items[i].DrawPos.Y - 35), null, Color.White, 0, Vector2.Zero, 0.5f, SpriteEffects.None, 0);
                }
                else
                    sb.DrawString(Gloable.parent.FontPack.GameFont, items[i].Name, items[i].DrawPos + new Vector2(Menu.MenuOffset, 0), Color.Black, 0, items[i].Center, 1, SpriteEffects.None, 0);
            }

        }
    }
}
