/*
 * Holds one clickable menu label: its text, where to draw it, its hit box and whether it is
 * locked.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace RenleNex_2_The_Rise_Of_The
{
    public class MenuItem
    {
        public string Name;
        public Vector2 Center, DrawPos;
        public Rectangle Area;
        public bool Locked;

        public MenuItem(Vector2 pos, string name)
        {
            float w = Gloable.parent.FontPack.GameFont.MeasureString(name).X;
            float h = Gloable.parent.FontPack.GameFont.MeasureString(name).Y;
            // Half the measured text size. SubMenu.Draw uses it as the origin, so the text is
            // centred on DrawPos.
            Center = new Vector2(w * 0.5f, h * 0.5f);

            
            // Example: pos (160,330) gives DrawPos (178.3,330). The hit box is 260 by 80, centred
            // on the unshifted pos.
            DrawPos = pos + new Vector2(pos.Y * 0.01f + 15, 0);
            Area = new Rectangle((int)(pos.X - 130), (int)(pos.Y - 40), 260, 80);
            Name = name;
            Locked = false;
        }

        public MenuItem(Vector2 pos, string name, bool locked)
       {
            float w = Gloable.parent.FontPack.GameFont.MeasureString(name).X;
            float h = Gloable.parent.FontPack.GameFont.MeasureString(name).Y;
            Center = new Vector2(w * 0.5f, h * 0.5f);

            // Here pos itself is shifted first, so the hit box is centred on the text position.
            DrawPos = pos = pos + new Vector2(pos.Y * 0.01f - 100, 0);
            Area = new Rectangle((int)(pos.X - 130), (int)(pos.Y - 40), 260, 80);
        
            Name = name;
            Locked = locked;
        }
    }
}
