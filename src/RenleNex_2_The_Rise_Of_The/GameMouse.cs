/*
 * Turns touch gestures into one cursor model for the game, or mouse input when no touch panel is
 * connected. The model holds a scaled screen position, tap, flick and double-tap flags that last
 * one update, drag amounts, wheel direction and a world-space position. Each update first copies
 * the previous button and wheel states with GetLastState, then clears the one-update flags and
 * drains the gesture queue. Without a touch panel it then polls the mouse to imitate taps, drags
 * and flicks, and it finishes by mapping pos through the parent's level-editor zoom and camera
 * into RealGamePos. Clicked_Left and Click_Right report press edges against the saved states, and
 * Draw renders a cursor chosen by the parent's editor mode.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Old_School_Racer_2_Android;

namespace RenleNex_2_The_Rise_Of_The
{
	public class GameMouse
	{
        /// <summary>
        /// Static and shared by every GameMouse: these multipliers turn raw touch or mouse pixels
        /// into pos, and each constructor call sets them.
        /// </summary>
        public static float xscale;
        public static float yscale;
        //textures
        public Texture2D cursoricon, cursoricon2;
        //cordinates
       public Vector2 pos; public Vector2 OrignalPos;
        //button states
        public ButtonState Lbutton, Rbutton, MButton;
        //last button state
        public ButtonState lastLbutton, lastRbutton, lastMButton;
        //scroll wheel up and down checks
        int SWheelState, LastSWheelState;
        public bool SWheelUp, SWheelDown;
        /// <summary>
        /// Latest polled mouse state; it is only refreshed when no touch screen is connected, and
        /// it is kept so the next update can compare against it.
        /// </summary>
        MouseState mouse;
        public bool FlickLeft;
        public bool FlickRight;
        public bool FlickUp;
        //true game cordinates on screen
        public Vector2 RealGamePos;
        public bool DoubleTap;
        Game1 Parent;
        public Vector2 THW;
        /// <summary>
        ///  constructor
        /// </summary>
        /// <param name="theparent">The Parent <see cref="RenleNex_2_The_Rise_Of_The.Game1"/></param>
        public GameMouse(Game1 theparent)
        {
            DoubleTap = false;
            Parent = theparent;
            //set default curon pos to center of the screen
            pos = new Vector2(Parent.ViewPort.Width / 2, Parent.ViewPort.Height / 2);
            FlickLeft = false;
            FlickRight = false;
            //gets the x scale of cursor
            xscale = 1280f / Game1.DeviceSize.X;
            //gets the y scale of cursor
            yscale = 720f / Game1.DeviceSize.Y;
            // These inverses of MyAdClass's scale factors are the values left in xscale and
            // yscale; a Scale_X of 0.5 makes xscale 2, so a touch at x=300 gives pos.X 600.
            xscale = 1f / MyAdClass.Scale_X;
            yscale = 1f / MyAdClass.Scale_Y;
            //sets what to allow touch screen to return
            TouchPanel.EnabledGestures = GestureType.Tap | GestureType.Flick | GestureType.DoubleTap | GestureType.VerticalDrag|GestureType.HorizontalDrag;

            //set true width and height of screen for landscape while holding phone vertical
            THW = new Vector2(TouchPanel.DisplayHeight, TouchPanel.DisplayWidth);

        }
        /// <summary>
        /// Raw touch points for this update; with no touch screen, update replaces them with a
        /// single Moved point at the cursor while the left button is held.
        /// </summary>
        public TouchCollection TouchPoints;
        /// <summary>
        /// Static flag for whether a touch panel was connected at the last update; it decides
        /// whether the mouse fallback runs.
        /// </summary>
        public static bool HasTouchScreen;
        /// <summary>
        /// updates the mouse
        /// </summary>
        public void update(ref CameraClass Cam)
        {
            //save last mouse state
            GetLastState();
            // Flick and double-tap flags last only for the update in which the gesture is read.
            FlickLeft = false;
            FlickRight = false;
            FlickUp = false;
            DoubleTap = false;
            //get touch collection from the touch panel class
            TouchPoints = TouchPanel.GetState();
            HasTouchScreen = TouchPanel.GetCapabilities().IsConnected;
            DragAmount = Vector2.Zero;
            // DragSpeed eases off by 10% each update and snaps to zero below 0.1, so a swipe keeps
            // coasting; a speed of 10 reaches zero after 44 updates.
            DragSpeed *= .9f;
            if (Math.Abs(DragSpeed.X) < .1f)
                DragSpeed.X = 0;
            if (Math.Abs(DragSpeed.Y) < .1f)
                DragSpeed.Y = 0;
            // Lbutton is released every update and is only pressed in an update that reads a tap
            // or a fresh mouse press, so a press lasts a single update.
            Lbutton = ButtonState.Released;
            // Drains every queued gesture; several gestures in one update add up their drag
            // deltas, and the last tap or double-tap read sets pos.
            while (TouchPanel.IsGestureAvailable)
            {
                GestureSample Action = TouchPanel.ReadGesture();
                switch (Action.GestureType)
                {
                    case GestureType.DoubleTap:
                        // pos is the scaled cursor position, while OrignalPos keeps the raw device
                        // coordinates that the mouse fallback measures flicks against.
                        pos = new Vector2(Action.Position.X * xscale, Action.Position.Y * yscale);
                        OrignalPos = Action.Position;
                        DoubleTap = true;
                        break;
                    case GestureType.Flick:
                        // A flick needs more than 5 units of velocity on an axis, and a diagonal
                        // flick can set two flags at once; there is no flag for a downward flick.
                        if (Action.Delta.X < -5f)
                            FlickLeft = true;
                        if (Action.Delta.X > 5f)
                            FlickRight = true;
                        if (Action.Delta.Y < -5f)
                            FlickUp = true;
                        break;
                    case GestureType.Tap:
                        pos = new Vector2(Action.Position.X * xscale, Action.Position.Y * yscale);
                        OrignalPos = Action.Position;
                        Lbutton = ButtonState.Pressed;
                        break;
                    case GestureType.HorizontalDrag:
                        // DragAmount sums every delta read this update, while DragSpeed holds only
                        // the last one, which the decay above then runs down.
                        DragAmount.X += Action.Delta.X;
                        DragSpeed.X = Action.Delta.X;
                        break;
                    case GestureType.VerticalDrag:
                        DragAmount.Y += Action.Delta.Y;
                        DragSpeed.Y = Action.Delta.Y;
                        break;
                }
            }
            // Without a touch screen the mouse is the finger: a press taps, the held button is the
            // touch point, moving it drags, and a release far from the press flicks.
            if (!HasTouchScreen)
            {
                MouseState lastmouse = mouse;
                // Right button, middle button and wheel are only read here, so on a touch device
                // they keep their earlier values.
                mouse = Mouse.GetState();
                Rbutton = mouse.RightButton;
                MButton = mouse.MiddleButton;
                SWheelState = mouse.ScrollWheelValue;
                Vector2 at = new Vector2(mouse.X, mouse.Y);
                if (mouse.LeftButton == ButtonState.Pressed)
                {
                    TouchPoints = new TouchCollection(new[] { new TouchLocation(1, TouchLocationState.Moved, at) });
                    // A new press acts as a tap at the cursor; holding the button afterwards
                    // reports the movement since the last update as both drag amount and drag
                    // speed.
                    if (lastmouse.LeftButton == ButtonState.Released)
                    {
                        pos = new Vector2(at.X * xscale, at.Y * yscale);
                        OrignalPos = at;
                        Lbutton = ButtonState.Pressed;
                    }
                    else
                        DragSpeed = DragAmount = at - new Vector2(lastmouse.X, lastmouse.Y);
                }
                else if (lastmouse.LeftButton == ButtonState.Pressed)
                {
                    // On release, the distance from the press point decides the flicks: moving
                    // from x=400 to x=320 gives -80, past the -50 limit, so FlickLeft is set.
                    FlickLeft = at.X - OrignalPos.X < -50f;
                    FlickRight = at.X - OrignalPos.X > 50f;
                    FlickUp = at.Y - OrignalPos.Y < -50f;
                }
            }

            SWheelUp = false;
            SWheelDown = false;
            // Wheel direction comes from comparing with the value GetLastState saved at the start
            // of this update; equal values leave both flags false.
            if (SWheelState > LastSWheelState)
            {
                SWheelUp = true;
                SWheelDown = false;
            }
            else if (SWheelState < LastSWheelState)
            {
                SWheelDown = true;
                SWheelUp = false;
            }
            LastSWheelState = SWheelState;
            // Converts the screen cursor into world space: pos (640,360) with LevelEditorZoom 2
            // and the camera at (100,0) gives (420,180).
            RealGamePos = pos / Parent.LevelEditorZoom + Parent.camera.pos;

        }
        /// <summary>
        /// saves last mouse state
        /// </summary>
        public void GetLastState()
        {
            // Must run before new input is read in update, because Clicked_Left and Click_Right
            // compare against these copies.
            LastSWheelState = SWheelState;
            lastLbutton = Lbutton;
            lastRbutton = Rbutton;
            lastMButton = MButton;
        }
        /// <summary>
        /// Summed drag delta for the current update only; update resets it to zero each time it
        /// runs.
        /// </summary>
        public Vector2 DragAmount = Vector2.Zero;
        /// <summary>
        /// Drag velocity that persists across updates and decays toward zero.
        /// </summary>
        public Vector2 DragSpeed = Vector2.Zero;

        /// <summary>
        /// Draws the mouse
        /// </summary>
        /// <param name="sb"><see cref="Microsoft.Xna.Framework.Graphics.SpriteBatch"/></param>
        public void Draw(ref SpriteBatch sb)
        {

            // Both level-editor modes, adding detail and modifying a polygon, show cursoricon2;
            // every other case shows cursoricon.
            if (Parent.Level_Editor_Adding_Detail)
            {
                // The cursor is centred on pos using half of cursoricon's size, even when
                // cursoricon2 is the one drawn.
                sb.Draw(cursoricon2, pos - new Vector2(cursoricon.Width / 2, cursoricon.Height / 2), Color.White);

            }
            else if (Parent.Level_Editor_Modify_Poligon)
            {
                sb.Draw(cursoricon2, pos - new Vector2(cursoricon.Width / 2, cursoricon.Height / 2), Color.White);
            }
            else
            {
                sb.Draw(cursoricon, pos - new Vector2(cursoricon.Width / 2, cursoricon.Height / 2), Color.White);
            }
        }
        public bool Clicked_Left()
        {
            // True only on the update where a press begins; a tap read in the update right after
            // another tap is not reported, because lastLbutton is still Pressed.
            if (Lbutton == ButtonState.Pressed && lastLbutton == ButtonState.Released)
                return true;
            return false;
        }
        public bool Click_Right()
        {
            // The same edge test for the right button, whose state only changes when no touch
            // screen is connected.
            if (Rbutton == ButtonState.Pressed && lastRbutton == ButtonState.Released)
                return true;
            return false;
        }
    }
}
