/*
 * Latches one "back" request from keyboard Escape, Backspace or the first gamepad's Back button,
 * counting a press only on the frame it goes from up to down. Callers poll IsPressed; the flag
 * stays raised until Reset is called, and Set raises it from code.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;

namespace RenleNex_2_The_Rise_Of_The
{
    public class BackButton
    {
        static GameMouse gm, lgm;

        static GamePadState gp, lgp;
        static KeyboardState kb, lkb;

        static public bool _Pressed = false;

        static public bool IsPressed
        {
            get
            {
                return _Pressed;
            }
        }

        static public void Update(float dt)
        {
            // Previous states are saved before new ones are read, so each check compares this
            // frame against the last one.
            lkb = kb; lgp = gp;

            kb = Keyboard.GetState();
            gp = GamePad.GetState(PlayerIndex.One);


            if(kb.IsKeyDown(Keys.Escape) && lkb.IsKeyUp(Keys.Escape)) _Pressed = true;
            if(kb.IsKeyDown(Keys.Back) && lkb.IsKeyUp(Keys.Back)) _Pressed=true;
            if(gp.IsButtonDown(Buttons.Back) && lgp.IsButtonUp(Buttons.Back)) _Pressed = true;
			

        }

        static public void Reset()
        {
            _Pressed = false;
        }

        static public void Set()
        {
            _Pressed = true;
        }

    }
}
