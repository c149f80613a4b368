/*
 * Builds a vehicle's menu preview as an ordered list of textures, each with a pixel offset, chosen
 * by an integer id. Ids 0 to 8 each load a fixed set of parts through the given ContentManager.
 * Any other id falls back to the same parts as id 0. Part stores no depth, so list order is the
 * only layering information the preview carries. Bikes use four parts, quads three or four, and
 * buggies three. Several vehicles share tire or wheel textures with another vehicle.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace RenleNex_2_The_Rise_Of_The
{
    public class MenuBike
    {

        public List<Part> Parts = new List<Part>();

        /// <summary>
        /// ContentManager.Load returns a cached asset for a name it has already loaded, so a tire
        /// listed twice is loaded once.
        /// </summary>
        public MenuBike(int id, ContentManager Content)
        {
            switch (id)
            {
                // Rear piece, then frame, then two tires on the same row at y 75, 180 pixels
                // apart.
                case 0:
					Parts.Add(new Part(Content.Load<Texture2D>(@"imgs\Vehicles\Bikes\bike1\bike_01_rear"), new Vector2(14,68)));
					Parts.Add(new Part(Content.Load<Texture2D>(@"imgs\Vehicles\Bikes\bike1\bike_01_no_engine"), new Vector2(0,0)));
					Parts.Add(new Part(Content.Load<Texture2D>(@"imgs\Vehicles\Bikes\bike1\tire_01"), new Vector2(-20,75)));
					Parts.Add(new Part(Content.Load<Texture2D>(@"imgs\Vehicles\Bikes\bike1\tire_01"), new Vector2(160, 75)));
                    break;
                // Body first, then two wheels 165 pixels apart on row 75.
                case 1:
					Parts.Add(new Part(Content.Load<Texture2D>(@"imgs\Vehicles\Quads\quad1\quad_test"),new Vector2(0,20)));
					Parts.Add(new Part(Content.Load<Texture2D>(@"imgs\Vehicles\Quads\quad1\wheel_q_test"),new Vector2(-10,75)));
					Parts.Add(new Part(Content.Load<Texture2D>(@"imgs\Vehicles\Quads\quad1\wheel_q_test"),new Vector2(155,75)));
                    break;
                // The buggy body sits at a negative offset, so it extends up and left of the
                // origin the tire offsets are measured from.
                case 2:
					Parts.Add(new Part(Content.Load<Texture2D>(@"imgs\Vehicles\Buggy\Buggy1\buggy"),new Vector2(-110, -80)));
					Parts.Add(new Part(Content.Load<Texture2D>(@"imgs\Vehicles\Buggy\Buggy1\tire"),new Vector2(-90, 55)));
					Parts.Add(new Part(Content.Load<Texture2D>(@"imgs\Vehicles\Buggy\Buggy1\tire"),new Vector2(170, 55)));
                    break;
                case 3:
					// A second bike body paired with the first bike's tire texture; the tires are
					// 225 pixels apart.
					Parts.Add(new Part(Content.Load<Texture2D>(@"imgs\Vehicles\Bikes\bike2\back"),new Vector2(8, 55)));
					Parts.Add(new Part(Content.Load<Texture2D>(@"imgs\Vehicles\Bikes\bike2\bike"),new Vector2(-10, -5)));
					Parts.Add(new Part(Content.Load<Texture2D>(@"imgs\Vehicles\Bikes\bike1\tire_01"),new Vector2(-30, 72)));
					Parts.Add(new Part(Content.Load<Texture2D>(@"imgs\Vehicles\Bikes\bike1\tire_01"),new Vector2(195, 75)));
                    break;
                case 4:
					// The back body and the front body share the offset (-40,-15), with the wheels
					// added between them in the list.
					Parts.Add(new Part(Content.Load<Texture2D>(@"imgs\Vehicles\Quads\quad2\quad2back"),new Vector2(-40,-15)));
					Parts.Add(new Part(Content.Load<Texture2D>(@"imgs\Vehicles\Quads\quad1\wheel_q_test"),new Vector2(-35,75)));
					Parts.Add(new Part(Content.Load<Texture2D>(@"imgs\Vehicles\Quads\quad1\wheel_q_test"),new Vector2(146,75)));
					Parts.Add(new Part(Content.Load<Texture2D>(@"imgs\Vehicles\Quads\quad2\quad_02"),new Vector2(-40,-15)));
                    break;
                // Same tire texture and row as buggy 2's tires; the front tire is 280 pixels from
                // the rear one.
                case 5:
					Parts.Add(new Part(Content.Load<Texture2D>(@"imgs\Vehicles\Buggy\buggy2\buggy_02"),new Vector2(-90,-80)));
					Parts.Add(new Part(Content.Load<Texture2D>(@"imgs\Vehicles\Buggy\buggy1\tire"),new Vector2(-90,55)));
					Parts.Add(new Part(Content.Load<Texture2D>(@"imgs\Vehicles\Buggy\buggy1\tire"),new Vector2(190, 55)));
                    break;
                // Laid out like case 3, but with the third bike's body and tires 215 pixels apart.
                case 6:
                    Parts.Add(new Part(Content.Load<Texture2D>(@"imgs\Vehicles\Bikes\bike3\back"), new Vector2(8, 55)));
                    Parts.Add(new Part(Content.Load<Texture2D>(@"imgs\Vehicles\Bikes\bike3\bike"), new Vector2(-10, -5)));
                    Parts.Add(new Part(Content.Load<Texture2D>(@"imgs\Vehicles\Bikes\bike1\tire_01"), new Vector2(-25, 72)));
                    Parts.Add(new Part(Content.Load<Texture2D>(@"imgs\Vehicles\Bikes\bike1\tire_01"), new Vector2(190, 75)));
                    break;
                // A single body piece plus the shared quad wheels, 165 pixels apart.
                case 7:
                    Parts.Add(new Part(Content.Load<Texture2D>(@"imgs\Vehicles\Quads\quad3\quad_03"), new Vector2(-35, -30)));
                    Parts.Add(new Part(Content.Load<Texture2D>(@"imgs\Vehicles\Quads\quad1\wheel_q_test"), new Vector2(-35, 75)));
                    Parts.Add(new Part(Content.Load<Texture2D>(@"imgs\Vehicles\Quads\quad1\wheel_q_test"), new Vector2(130, 75)));
                    break;
                // Third buggy body, reusing the first buggy's tire at the same offsets as case 5.
                case 8:
                    Parts.Add(new Part(Content.Load<Texture2D>(@"imgs\Vehicles\Buggy\buggy3\buggy_03"), new Vector2(-110, -70)));
                    Parts.Add(new Part(Content.Load<Texture2D>(@"imgs\Vehicles\Buggy\buggy1\tire"), new Vector2(-90, 55)));
                    Parts.Add(new Part(Content.Load<Texture2D>(@"imgs\Vehicles\Buggy\buggy1\tire"), new Vector2(190, 55)));
                    break;
                // Out-of-range or negative ids give bike 0 rather than an exception.
                default:
					Parts.Add(new Part(Content.Load<Texture2D>(@"imgs\Vehicles\Bikes\bike1\bike_01_rear"), new Vector2(14,68)));
					Parts.Add(new Part(Content.Load<Texture2D>(@"imgs\Vehicles\Bikes\bike1\bike_01_no_engine"), new Vector2(0,0)));
					Parts.Add(new Part(Content.Load<Texture2D>(@"imgs\Vehicles\Bikes\bike1\tire_01"), new Vector2(-20,75)));
					Parts.Add(new Part(Content.Load<Texture2D>(@"imgs\Vehicles\Bikes\bike1\tire_01"), new Vector2(160, 75)));
                    break;
            }
        }

        /// <summary>
        /// One texture and its offset from the vehicle's shared origin, both public and stored as
        /// passed.
        /// </summary>
        public class Part{

            public Texture2D sprite;
            public Vector2 offset;

            public Part(Texture2D _sprite, Vector2 _offset)
            {
                sprite = _sprite;
                offset = _offset;
            }
        }

    }
}
