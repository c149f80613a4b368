#region Using Statements
using System;
using System.Collections.Generic;
using System.Linq;


using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Net;


using MonoGame.Framework;
#endregion

namespace RenleNex_2_The_Rise_Of_The
{
    /// <summary>
    /// Follows a target point with averaged smoothing, shake, and timed pans that lerp position and
    /// zoom, then clamps the view inside the four boundary values and builds the world, view and
    /// projection matrices each update.
    /// </summary>
    public class CameraClass
    {

        public Vector2 pos;//the camera pos
        public Vector2 TopLeft;//The Top left point of the ViewPort
        public Vector2 MatrixPos;//the camaera pos for effects
        public float Rotation = 0;//rotation
        public float NewRotation;//the new rotation
        private float _Rotation_Speed;//rotation speed
        public Vector2 center;//the center od the viewpport



        /// <summary>
        /// The boundaries start at int.MinValue and int.MaxValue so the camera is unbounded until a
        /// level sets them; SetZoomLimits divides by their distance, so it needs finite values.
        /// </summary>
        public int CamaraBoundryLeft=int.MinValue;
        public int CamaraBoundryUp = int.MinValue;
        public int CamaraBoundryRight=int.MaxValue;
        public int CamaraBoundryDown=int.MaxValue;

        /// <summary>
        /// Number of recent positions averaged; 10 gives a lag of about 10 frames. Zero or less
        /// turns smoothing off, and MatrixPos then stops being updated.
        /// </summary>
        public int SmotheCam = 10;//how much to smothe the pos over
        public Rectangle ViewPort;//the viewport

        bool IsPaning = false;//ture if were are panning
        //pan variables
        Vector2 StartPanPos;//the start of pan pos
        Vector2 EndPanPos;//the end pan pos
        Vector2 CurrentPanPos;//the current pan pos
        float CurrentLenghtOfPan = 0;
        float TotalLenghtOfPan = 2;
        float PauseBeforePan = 0.2f;
        float StartPanZoom = 0;
        float EndPanZoom = 0;
        float CurrentPanZoom = 0;

        public float TheNewAngle;//the new angle
        Vector2 Originalpos = Vector2.Zero;//the original pos of the camera befoe we clamped it in a reion

        public static BasicEffect effect;//the basic effect for the 3d platforms
        public static SamplerState samper;//we need this when drawing 3d platforms

        private float minzoom=1;//the min zoom
        private float maxzoom=2;//the max zoom
        bool is_bussy = false;//true if this camera is being used to apply a region

        //scaling to android devices
        public float ratio = 1.7777778f;//the camera ratio
        public float changeinratio = 1;
        public float yscale = 1;

        /// <summary>
        /// the translation and scale matrix used when drawing the game world
        /// </summary>
        public Matrix EffectMatrix;

        /// <summary>
        /// is this camera in a region
        /// </summary>
        public bool Is_Bussy
        {
            get { return is_bussy; }
        }
        /// <summary>
        /// the minimum zoom
        /// </summary>
        public float MinZoom
        {
            get { return minzoom; }
        }
        /// <summary>
        /// the maxmium zoom
        /// </summary>
        public float Maxzoom
        {
            get { return maxzoom; }
        }
        /// <summary>
        /// have this function before every update
        /// </summary>
        public void SetZoomLimits()
        {
            // The lowest zoom at which the visible area still fits inside the bounds. A 2560 wide
            // by 1080 high area gives 1280/2560 = 0.5 across and 720/1080 = 0.667 down, so the
            // larger value, 0.667, is kept.
            minzoom = 1280f / MathHelper.Distance(CamaraBoundryRight, CamaraBoundryLeft);
            if (minzoom < 720f / MathHelper.Distance(CamaraBoundryDown, CamaraBoundryUp))//sorts out the miminum zoom
            {
                minzoom = 720f / MathHelper.Distance(CamaraBoundryDown, CamaraBoundryUp);
            }
        }

        private Rectangle CamArea=new Rectangle(0,0,1280,720);
        /// <summary>
        /// the camera boundray area
        /// </summary>
        public Rectangle RenderArea
        {
            get { return CamArea; }
        }
        public Rectangle SmallRenderArea=new Rectangle(0,0,1240,680);//the area with a small +40 at the edge to make sure things are rendered
        /// <summary>
        /// Force the camera insdie the game boundry
        /// </summary>
        private void ForceBoundry()
        {
            
            //This is to sort the camera boundys out 
            float x_show_in_zoom = ViewPort.Width / Game1.Zoom;
            float y_show_in_zoom = ViewPort.Height / Game1.Zoom;

            // A zoom above 1 shows less than the viewport, and the visible part stays centred on
            // it. At zoom 2 on a 1280 wide view, 640 is shown and the offset is (1280 - 640) / 2 =
            // 320.
            Vector2 ScreenNeg = new Vector2((ViewPort.Width - x_show_in_zoom) * 0.5f, (ViewPort.Height - y_show_in_zoom) * 0.5f);
            Vector2 ZoomTopLeft = new Vector2(pos.X + ScreenNeg.X,pos.Y + ScreenNeg.Y);
            float yup = 0;
            float ydown = 0;
            bool hitdown = false;
            bool hitup = false;
            if (ZoomTopLeft.X < CamaraBoundryLeft)
            {
                // Here pos is moved instead of the visible rectangle, so that the following checks
                // and the matrices use the clamped position.
                pos.X = CamaraBoundryLeft - ScreenNeg.X;
                ZoomTopLeft =new Vector2(pos.X + ScreenNeg.X,pos.Y + ScreenNeg.Y);
            }

            // The right check runs after the left one, so if the area is narrower than the view
            // the right edge wins.
            if (ZoomTopLeft.X + x_show_in_zoom > CamaraBoundryRight)
            {
                pos.X = CamaraBoundryRight - x_show_in_zoom - ScreenNeg.X;
                ZoomTopLeft = new Vector2(pos.X + ScreenNeg.X, pos.Y + ScreenNeg.Y);
            }
            if (ZoomTopLeft.Y < CamaraBoundryUp)
            {
                pos.Y = CamaraBoundryUp - ScreenNeg.Y; 
                ZoomTopLeft = new Vector2(pos.X + ScreenNeg.X, pos.Y + ScreenNeg.Y);

                yup = pos.Y;
                hitup = true;
            }
            if (ZoomTopLeft.Y + y_show_in_zoom > CamaraBoundryDown)
            {
                pos.Y = CamaraBoundryDown - y_show_in_zoom - ScreenNeg.Y;
                ZoomTopLeft = new Vector2(pos.X + ScreenNeg.X, pos.Y + ScreenNeg.Y);
                ydown = pos.Y;
                hitdown = true;
            }
            // When the visible height is larger than the bounds, both the top and bottom checks
            // fire. The midpoint of the two clamped values then centres the view vertically, and
            // CamArea and TopLeft follow it.
            if (hitup)
            {
                if (hitdown)
                {
                    pos.Y = (yup + ydown) * 0.5f;
                    ZoomTopLeft = new Vector2(pos.X + ScreenNeg.X, pos.Y + ScreenNeg.Y);
                }
            }

            CamArea.X = (int)ZoomTopLeft.X;
            CamArea.Y = (int)ZoomTopLeft.Y;
            CamArea.Width = (int)x_show_in_zoom;
            CamArea.Height = (int)y_show_in_zoom;

            // A copy of the visible area grown by 40 on every side, so objects just off screen are
            // still drawn.
            SmallRenderArea = CamArea;
            SmallRenderArea.X -= 40;
            SmallRenderArea.Y -= 40;
            SmallRenderArea.Width += 80;
            SmallRenderArea.Height += 80;
           
           
            TopLeft.X=ZoomTopLeft.X;
            TopLeft.Y = ZoomTopLeft.Y;
        }

//fields for the end camera shake
        private float shakeduration;
        private float shakestrenth;

        List<Vector2> campos = new List<Vector2>();//a list to make the camera smoth
        Random rand = new Random();//ad fancy random number generator

        Vector2 lastcampos;
        public Vector2 DistanceMoved;
        /// <summary>
        /// the camera constuctor just needs to know the PlayerPos, View port and Resolution
        /// </summary>
        /// <param name="inpos"></param>
        /// <param name="View"></param>
        /// <param name="res"></param>
        public CameraClass(Vector2 inpos, Rectangle View,Vector2 res,GraphicsDevice device)
        {
            lastcampos = inpos;
            DeviceRes = res;
            //Set fileds and properties
            pos = inpos;
            ViewPort = View;
            effect = new BasicEffect(device);
            effect.TextureEnabled = true;
            effect.Texture = Game1.PlatformTextures[0];


            ratio = 1.7777778f;
            // The height the viewport would need at the device's aspect ratio. Half of the
            // difference from the real height is kept as the letterbox offset, and the ratio to
            // the real height is kept as yscale.
            changeinratio = (View.Width / res.X) * res.Y;
            yscale = (changeinratio / ViewPort.Height);
            changeinratio -= ViewPort.Height;
            changeinratio *= 0.5f;

            effect.VertexColorEnabled = true;
            samper = new SamplerState();
            samper.AddressU = TextureAddressMode.Wrap;
            samper.AddressV = TextureAddressMode.Wrap;

            center = new Vector2(ViewPort.Width / 2f, ViewPort.Height / 2f);
        }
        /// <summary>
        /// Set the camera automatically to some poition
        /// </summary>
        /// <param name="inpos"></param>
        public void SetPos(Vector2 inpos)
        {
            pos = inpos;
            campos.Clear();
            // Zoom is set to 0 here. ForceBoundry divides by Game1.Zoom, so something else has to
            // set a non-zero zoom before the next Update.
            Game1.Zoom = 0;
            // Clearing both smoothing histories stops the averaging from gliding back from the old
            // position after a teleport.
            Gloable.parent.ActiveCamSmothStep.Clear();
            lastcampos = pos;
        }
        /// <summary>
        /// movethe camera by an amount
        /// </summary>
        /// <param name="movepos"></param>
        public void MoveCamera(Vector2 movepos)
        {
            pos += movepos;
        }
        /// <summary>
        /// Rotate over time for certain amount
        /// </summary>
        /// <param name="speed"></param>
        /// <param name="newangle"></param>
        public void RotateTo(float speed, float newangle)
        {
            // Speed is the fraction of the remaining angle covered each update, so a value above 1
            // would overshoot. Speed 1 snaps straight to the target angle.
            if (speed > 1)
            {
                speed = 1;
            }
            _Rotation_Speed = speed;
            TheNewAngle = newangle;
        }
/// <summary>
/// Pan the camera while zoom from 1 zoom to another zoom points
/// </summary>
/// <param name="start"></param>
/// <param name="zoomstart"></param>
/// <param name="end"></param>
/// <param name="endzoom"></param>
        public void Pan(Vector2 start, float zoomstart, Vector2 end, float endzoom)
        {
            IsPaning = true;
            StartPanZoom = zoomstart;
            EndPanZoom = endzoom;
            CurrentPanZoom = StartPanZoom;
            CurrentLenghtOfPan = 0;
            PauseBeforePan = 0.4f;
            // Pan targets are points to centre on, so half of a fixed 1280x720 screen is taken off
            // to turn them into a top-left camera position.
            StartPanPos = start - new Vector2(1280*0.5f,720*0.5f);
            EndPanPos = end - new Vector2(1280 * 0.5f, 720 * 0.5f);
            CurrentPanPos = StartPanPos;
            // The smoothing history is cleared so that when the pan ends the camera does not
            // average in positions from before it.
            campos.Clear();
        }
        /// <summary>
        /// Pan from start to end pos
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        public void Pan(Vector2 start, Vector2 end)
        {
            Pan(start, 1, end, 1);
        }
        /// <summary>
        /// pan from current position to an end position
        /// </summary>
        /// <param name="End"></param>
        public void Pan(Vector2 End)
        {
            Pan(pos + new Vector2(1280 * 0.5f, 720 * 0.5f), End);
        }
        /// <summary>
        /// shake the camera for sometime at some level
        /// </summary>
        /// <param name="time"></param>
        /// <param name="str"></param>
        public void ShakeCam(float time, float str)
        {
            // Shakes are ignored during a pan so they cannot disturb the scripted movement.
            if (!IsPaning)
            {
                shakeduration = time;
                shakestrenth = str;
                switch (rand.Next(4))
                {
                    case 0:
                        SoundSystem.EffectsSystemClass.Rumble1.Play();
                        break;
                    case 1:
                        SoundSystem.EffectsSystemClass.Rumble1.Play();
                        break;
                    case 2:
                        SoundSystem.EffectsSystemClass.Rumble1.Play();
                        break;
                    case 3:
                        SoundSystem.EffectsSystemClass.Rumble1.Play();
                        break;
                }
                
            }
        }
        /// <summary>
        /// the speed up pan property determines if we want to speed up the pan by * 10
        /// </summary>
        public bool SpeedUpPan = false;//do we want to speed up the camera pan

        /// <summary>
        /// The main update
        /// </summary>
        /// <param name="newpos"></param>
        /// <param name="dt"></param>
        public void Update(Vector2 newpos, float dt)
        {
            lastcampos = pos;

            if (!IsPaning)
            {
                //Update CamPos
                pos = newpos - new Vector2(ViewPort.Width / 2, ViewPort.Height / 2);
                

                //Camera Shake
                if (shakeduration > 0)
                {
                    // rand.Next(n) returns 0 to n-1, so with strength 20 the offset is in
                    // -10..9, either way. Next throws if the strength makes n negative.
                    pos.X += rand.Next((int)shakestrenth) - shakestrenth * 0.5f;
                    pos.Y -= rand.Next((int)shakestrenth) - shakestrenth * 0.5f;
                    shakeduration -= dt;
                    // The history is cleared while shaking, otherwise the averaging would smooth
                    // the shake away.
                    campos.Clear();
                }

                if (SmotheCam > 0)
                {
                    campos.Add(pos);
                    if (campos.Count > SmotheCam)
                    {
                        campos.RemoveAt(0);
                    }
                    pos = Vector2.Zero;
                    
                    for (int a = 0; a < campos.Count; a++)
                    {
                        pos += campos[a];
                    }
                    pos /= (float)campos.Count;

                    MatrixPos = pos + new Vector2(ViewPort.Width * 0.5f, ViewPort.Height * 0.5f);
                    MatrixPos -= new Vector2(DeviceRes.X * 0.5f, DeviceRes.Y * 0.5f);
                }

                //Rotate
                if (Rotation > ((float)Math.PI * 2.0f))
                {
                    Rotation -= ((float)Math.PI * 2.0f);
                }
                if (Rotation < ((float)Math.PI * -2.0f))
                {
                    Rotation += ((float)Math.PI * 2.0f);
                }

                // If the gap is more than half a turn, one side is moved up by a full turn so the
                // rotation goes the short way. From 0.1 to 6.0, for example, Rotation becomes 6.38
                // and turns back by 0.38 instead of forward by 5.9.
                if (MathHelper.Distance(Rotation, TheNewAngle) > MathHelper.Pi)
                {
                    if (Rotation < TheNewAngle)
                    {
                        Rotation += MathHelper.Pi*2;
                    }
                    else
                    {
                        TheNewAngle += MathHelper.Pi * 2;
                    }
                }

                // An exponential approach: each update closes the speed-sized fraction of the
                // remaining gap.
                Rotation += (-Rotation + TheNewAngle) * _Rotation_Speed;
            }
            else//if we are panning
            {
                #region Do Camera Pan
                if (PauseBeforePan > 0)
                {
                    if (SpeedUpPan)
                    {
                        PauseBeforePan -= dt * 10;
                    }
                    else
                    {
                        PauseBeforePan -= dt;
                    }
                    // During the pause the camera stays on the start point; the pan timer does not
                    // advance.
                    CurrentPanPos = StartPanPos;
                }
                else
                {
                    if (SpeedUpPan)
                    {
                        CurrentLenghtOfPan += dt * 10;
                    }
                    else
                    {
                        CurrentLenghtOfPan += dt;
                    }
                    // Progress from 0 to 1. It is clamped so the lerp never goes past the end,
                    // while the pan itself ends only once the time actually passes
                    // TotalLenghtOfPan.
                    float k = CurrentLenghtOfPan / TotalLenghtOfPan;
                    if (k > 1)
                    {
                        k = 1;
                    }
                    CurrentPanPos = new Vector2(MathHelper.Lerp(StartPanPos.X, EndPanPos.X, k), MathHelper.Lerp(StartPanPos.Y, EndPanPos.Y, k));
                    CurrentPanZoom = MathHelper.Lerp(StartPanZoom, EndPanZoom, k);
                    if (CurrentLenghtOfPan > TotalLenghtOfPan)
                    {
                        IsPaning = false;
                    }
                }
                Game1.Zoom = CurrentPanZoom;


                // SpeedUpPan lasts one update only, so the caller has to set it again every frame
                // to keep the 10x speed.
                SpeedUpPan = false;

                pos = CurrentPanPos;
                #endregion
            }


            // Clamping runs after both following and panning, so neither can show anything outside
            // the level bounds.
            ForceBoundry();

            effect.World = Matrix.Identity;
            // The 3D platform camera looks down Z at the same point, with Y flipped for the
            // world's Y-up. Its distance of 10 / Zoom keeps the 3D scale matched to the 2D zoom.
            effect.View = Matrix.CreateLookAt(new Vector3(pos.X/Game1.scale, (-pos.Y )/ Game1.scale, 10/Game1.Zoom),new Vector3(pos.X /Game1.scale, (-pos.Y)/ Game1.scale, 0), Vector3.Up);
            effect.Projection = Matrix.CreatePerspectiveFieldOfView(MathHelper.PiOver4, ratio, 1, 100);


            Game1.GameScaleMatrix = Matrix.CreateScale(new Vector3(Game1.ScreenScale * Game1.Zoom, Game1.yScreenScale * Game1.Zoom, 1));
            // Moves the view so the scale happens around the screen centre. At zoom 2 on a 1280
            // wide screen the shift is 640 - 1280 = -640.
            Game1.GameScaleMatrix *= Matrix.CreateTranslation(new Vector3(DeviceRes.X * 0.5f - DeviceRes.X * 0.5f * Game1.Zoom, DeviceRes.Y * 0.5f - DeviceRes.Y * 0.5f * Game1.Zoom, 0));

            EffectMatrix = Matrix.CreateTranslation(new Vector3(-pos, 0)) * Game1.GameScaleMatrix;
            
            if (IsPaning == true)//if were dong a pan then we are busy
            {
                is_bussy = true;
            }
            else
            {
                is_bussy = false;
            }
            // Measured after clamping, so it is the real movement for this frame, including
            // movement caused by clamping.
            DistanceMoved.X = pos.X - lastcampos.X;
            DistanceMoved.Y = pos.Y - lastcampos.Y;
        }
        /// <summary>
        /// the screen size in pixels of rhe viewports draw area
        /// </summary>
        public Vector2 DeviceRes;
        /// <summary>
        /// extra variable for updating in the level editor
        /// </summary>
        public void EditorUpdate()
        {
            effect.World = Matrix.Identity;
            // Uses the editor zoom for the 3D depth, but Game1.Zoom for the 2D scale matrix.
            effect.View = Matrix.CreateLookAt(new Vector3(pos.X / Game1.scale, (-pos.Y) / Game1.scale, 10 / Gloable.parent.LevelEditorZoom),
                new Vector3(pos.X / Game1.scale, (-pos.Y) / Game1.scale, 0), Vector3.Up);
            effect.Projection = Matrix.CreatePerspectiveFieldOfView(MathHelper.PiOver4, ratio, 1, 100);


            Game1.GameScaleMatrix = Matrix.CreateScale(new Vector3(Game1.ScreenScale * Game1.Zoom, Game1.yScreenScale * Game1.Zoom, 1));
            Game1.GameScaleMatrix *= Matrix.CreateTranslation(new Vector3(DeviceRes.X * 0.5f - DeviceRes.X * 0.5f * Game1.Zoom, DeviceRes.Y * 0.5f - DeviceRes.Y * 0.5f * Game1.Zoom, 0));


            EffectMatrix = Matrix.CreateTranslation(new Vector3(-pos, 0)) * Game1.GameScaleMatrix;

            DistanceMoved.X = pos.X - lastcampos.X;
            DistanceMoved.Y = pos.Y - lastcampos.Y;
            // Unlike Update, this sets lastcampos after the delta, so the delta covers the time
            // since the previous editor update.
            lastcampos = pos;

        }
    }


}
