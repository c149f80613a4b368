using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Content;
using RenleNex_2_The_Rise_Of_The;
using Microsoft.Xna.Framework.Input;
using System.Xml.Serialization;
using System.IO;


namespace SpriteSheet
{
    /// <summary>
    /// This class creates and keeps track of the sprite sheet. 
    /// </summary>
    public class SpriteSheetHelper
    {
        #region This is the function that should use this.

        /// <summary>
        /// Must run before LoadPng or LoadBoarder, which throw otherwise. LoadTextureStream also
        /// locks on the device stored here.
        /// </summary>
        public static void Initalize(GraphicsDevice device)
        {
            _device = device;
            initalized = true;
        }
        /// <summary>
        /// The argument must be a string path under the content root. The cast happens outside
        /// PostLoadPng's try, so a non-string throws to the caller.
        /// </summary>
        public static void LoadPng(object o) // pallet\forest\spritesheet
        {
            if (!initalized)
            { throw new System.Exception("Not initalized!"); }
            // This is static state that AddToSpriteSheet reads later, so it has to be set before
            // PostLoadPng runs.
            AddingBoarder = false;
            PostLoadPng((string)o);
        }

        public static void LoadBoarder(object o) // pallet\forest\spritesheet
        {
            if (!initalized)
            { throw new System.Exception("Not initalized!"); }
            AddingBoarder = true;
            PostLoadPng((string)o);
        }
        #endregion

        #region Public Functions

        public static void Save(String path)
        {
        }

        // loas the spritesheet
        public static void Load(string path, bool png)
        {
            defaultpath = path;
            // The layout comes from the same path plus ".dat", read as XML next to the compiled
            // texture.
            SpriteSheet = Gloable.parent.Content.Load<Texture2D>(path);

            Stream stream = TitleContainer.OpenStream(RenleNex_2_The_Rise_Of_The.Gloable.parent.Content.RootDirectory + "\\" + path + ".dat");
            XmlSerializer xml = new XmlSerializer(typeof(SpriteSheetData));
            Data = (SpriteSheetData)xml.Deserialize(stream);

            // this is the centering only here to make it depreacated.
            Data.Center = new List<Vector2>();
            // Centres are rebuilt from part sizes, replacing whatever the file held. For example,
            // a 64x32 part gets centre (32,16).
            for (int C = 0; C < Data.parts.Count; C++)
            {
                Data.Center.Add(new Vector2(Data.parts[C].Width * 0.5f, Data.parts[C].Height * 0.5f));
            }

            stream.Close();



        }
        #endregion

        #region Properties

        public static Texture2D SSTexture
        {
            get { return SpriteSheet; }            // will be deparracated soon.
        }

        #endregion


        #region Privatier Functions

        // this function loads the texture from a image stream
        public static Texture2D LoadTextureStream(String loc)
        {
            #region
            // 1. we need to have the graphics device to hand
            Texture2D texture = null;
            // The render target itself is returned as the texture, so it must outlive this method
            // and belongs to the caller.
            RenderTarget2D renderTarget = null;
            // Locking on the device serialises loads that share the device and its render target.
            lock (_device)
            {
                // 2. finally we come to the line of code that 
                // will load the image into the texture as 
                // before
                System.IO.Stream stream = TitleContainer.OpenStream(RenleNex_2_The_Rise_Of_The.Gloable.parent.Content.RootDirectory + "\\" + loc);

                texture = Texture2D.FromStream(_device, stream);

                stream.Close();


                // 3. now we create a RenderTarget2d to act as the 
                //    texture again but this time when we set the 
                //    device to point to this render target, the
                //    underlying ability of render targets means 
                //    any elements drawn on the device get rendered 
                //    into our new texture
                renderTarget = new RenderTarget2D(_device, texture.Width, texture.Height);

                // 4. set the device to draw to the texture in memory
                _device.SetRenderTarget(renderTarget);

                _device.Clear(Color.Black);


                //setup the blend for making no holes.

                BlendState newblend1 = new BlendState();
                // First pass writes only RGB as source times source alpha over zero. The colour
                // ends up premultiplied: (200,100,50,128) gives roughly (100,50,25).
                newblend1.ColorWriteChannels = ColorWriteChannels.Red | ColorWriteChannels.Green | ColorWriteChannels.Blue;
                newblend1.AlphaDestinationBlend = Blend.Zero;
                newblend1.ColorDestinationBlend = Blend.Zero;
                newblend1.AlphaSourceBlend = Blend.SourceAlpha;
                newblend1.ColorSourceBlend = Blend.SourceAlpha;




                // 5. now we start off our sprite batch
                SpriteBatch sb = new SpriteBatch(_device);
                sb.Begin(SpriteSortMode.Immediate, newblend1);

                // 6. we then draw the loaded texture into our
                // texture in memory    
                sb.Draw(texture, texture.Bounds, Color.White);

                // 7. completely close off our sprite batch
                sb.End();

                // do it again to apply the alpha.

                BlendState newblend = new BlendState();
                // Second pass writes only alpha, copied unchanged (One over Zero), so the pixel
                // above keeps alpha 128.
                newblend.ColorWriteChannels = ColorWriteChannels.Alpha;
                newblend.AlphaDestinationBlend = Blend.Zero;
                newblend.ColorDestinationBlend = Blend.Zero;
                newblend.AlphaSourceBlend = Blend.One;
                newblend.ColorSourceBlend = Blend.One;

                sb.Begin(SpriteSortMode.Immediate, newblend);

                sb.Draw(texture, texture.Bounds, Color.White);


                // 7. completely close off our sprite batch
                sb.End();



                // 8. revert the device target back to the back 
                //    buffer so subsequent draw commands will 
                //    appear on the screen
                _device.SetRenderTarget(null);

                // 9. we no longer need the old texture, because 
                //    it's been drawn onto the RenderTarget, so 
                //    we can dispose of it
                texture.Dispose();
            }
            //  The render target is our new texture.
            return renderTarget;
            #endregion
        }


        


        /// <summary>
        /// The first call, when SpriteSheet is null, starts a new MaxTextureSize square sheet with
        /// the image at the origin. Later calls place the image next to an existing part. Data must
        /// already hold an instance, or this throws and PostLoadPng passes it on.
        /// </summary>
        private static void AddToSpriteSheet()
        {
            #region

            #region Adding the First image to the spritesheet.

            int id;
            Color[,] ColorArray;
            Color[] FinalTextureArray;
            if (SpriteSheet == null)
            {
                // fist part
                // gets the texture color poles from the first file
                Color[] TextureArray = new Color[CurrentTexture.Width * CurrentTexture.Height];
                CurrentTexture.GetData(TextureArray);

                // sets the texture color poles for the sprite sheet by coping it from the old array
                ColorArray = new Color[MaxTextureSize, MaxTextureSize];


                // this loop copes all the colors from TextureArray to ColorArray.
                id = 0;
                for (int y = 0; y < MaxTextureSize; y++)
                {
                    for (int x = 0; x < MaxTextureSize; x++)
                    {
                        ColorArray[x, y] = Color.Transparent;
                    }
                }
                for (int y = 0; y < CurrentTexture.Height; y++)
                {
                    for (int x = 0; x < CurrentTexture.Width; x++)
                    {

                        // Pixels past MaxTextureSize are dropped, but id still advances so source
                        // rows stay aligned. The recorded part keeps the full image size.
                        if (x < MaxTextureSize && y < MaxTextureSize)
                        {
                            ColorArray[x, y] = TextureArray[id];
                        }
                        id++;
                    }
                }



                // adds part
                Data.parts = new List<Rectangle>();
                // Replaces any earlier part list, so the first image is always part 0.
                Data.parts.Add(new Rectangle(0, 0, CurrentTexture.Width, CurrentTexture.Height));

                // adds the boarder if told so.
                if (AddingBoarder)
                {
                    // Boarders is only created when AddingBoarder is set; otherwise it keeps its
                    // previous value.
                    Data.Boarders = new List<Rectangle>();
                    Data.Boarders.Add(new Rectangle(0, 0, CurrentTexture.Width, CurrentTexture.Height));
                }

                // copies the colours into the final image
                FinalTextureArray = new Color[MaxTextureSize * MaxTextureSize];
                id = 0;
                // Flattens [x, y] row by row, giving index y * MaxTextureSize + x, the order
                // SetData expects.
                for (int y = 0; y < MaxTextureSize; y++)
                {
                    for (int x = 0; x < MaxTextureSize; x++)
                    {
                        FinalTextureArray[id] = ColorArray[x, y];
                        id++;
                    }
                }


                SpriteSheet = new Texture2D(_device, MaxTextureSize, MaxTextureSize, false, CurrentTexture.Format);
                SpriteSheet.SetData(FinalTextureArray);
                
                return;
            }
            #endregion
            #endregion

            #region additonal file position calculation

            // this part this is the main part for finding where to put new sprites on the spritesheet.



            // Colors in the new image.
            Color[] OldTextureArray = new Color[CurrentTexture.Width * CurrentTexture.Height];
            CurrentTexture.GetData(OldTextureArray);

            // Colours from the sprite sheet.
            Color[] TestTextureArray = new Color[SpriteSheet.Width * SpriteSheet.Height];
            SpriteSheet.GetData(TestTextureArray);

            // the colours of the new sprite sheet.
            ColorArray = new Color[MaxTextureSize, MaxTextureSize];


            // this loop copes all the colors from TestTextureArray to ColorArray.
            id = 0;

            // The old sheet is copied to the top left. id only advances inside its bounds, so
            // indexing follows the old sheet's width even if MaxTextureSize changed.
            for (int y = 0; y < MaxTextureSize; y++)
            {
                for (int x = 0; x < MaxTextureSize; x++)
                {
                    // alwase at the top left.
                    if (x < SpriteSheet.Width && y < SpriteSheet.Height)
                    {
                        ColorArray[x, y] = TestTextureArray[id];
                        id++;
                    }
                    else
                    {
                        ColorArray[x, y] = Color.Transparent; // this is the part where it starts making spaces.
                    }
                }
            }



            // put a copy of the image in places it could go.

            // Stores the posabil areas for attaching more sprites.
            List<Rectangle> PossableDirections = new List<Rectangle>();

            // this adds all the posabil right sides.
            for (int i = 0; i < Data.parts.Count; i++)
            {
                // Candidates sit right of each part, then below each part, with a 1-pixel gap.
                // Right-hand slots are listed first, so they win over below. For a part at
                // (0,0,64,64) and a 32x32 image: right (65,0), below (0,65).
                PossableDirections.Add(new Rectangle(Data.parts[i].X + Data.parts[i].Width + 1, Data.parts[i].Y, CurrentTexture.Width, CurrentTexture.Height));
            }

            // this adds all the posabil below sides
            for (int i = 0; i < Data.parts.Count; i++)
            {
                PossableDirections.Add(new Rectangle(Data.parts[i].X, Data.parts[i].Y + Data.parts[i].Height + 1, CurrentTexture.Width, CurrentTexture.Height));
            }


            // this removes all the bad placments, from the list
            List<int> ToRemove = new List<int>();

            // this will check down stream incase of collision
            for (int i = 0; i < PossableDirections.Count; i++)
            {
                for (int j = 0; j < Data.parts.Count; j++)
                {
                    // if it collides with it or goes past MaxTextureSize add to remove list
                    if (Data.parts[j].Intersects(PossableDirections[i]) || (PossableDirections[i].X + CurrentTexture.Width > MaxTextureSize) || (PossableDirections[i].Y + CurrentTexture.Height > MaxTextureSize))
                    {
                        ToRemove.Add(i);
                        break;
                    }
                }
            }

            // this part removes the bad possble positions.
            for (int i = ToRemove.Count - 1; i >= 0; i--)
            {
                // Each index is added at most once and in ascending order, so removing from the
                // end keeps the remaining indices valid.
                PossableDirections.RemoveAt(ToRemove[i]);
            }

            #endregion

            #region add the found position to the sprite sheet

            // this checks the amount of possable positions.
            if (PossableDirections.Count > 0)
            {

                // finds and adds the sprite sheets
                Point pos = new Point(PossableDirections[0].X + CurrentTexture.Width, PossableDirections[0].Y + CurrentTexture.Height);

                // minus the centure because it will double it in colour add.
                pos.X -= CurrentTexture.Width;
                pos.Y -= CurrentTexture.Height;


                Data.parts.Add(new Rectangle(pos.X, pos.Y, CurrentTexture.Width, CurrentTexture.Height));

                if (AddingBoarder)
                {
                    if (Data.Boarders == null)
                    {
                        Data.Boarders = new List<Rectangle>();
                    }
                    Data.Boarders.Add(new Rectangle(pos.X, pos.Y, CurrentTexture.Width, CurrentTexture.Height));
                }



                // adds the sprite sheets to the true array to make
                id = 0;
                for (int y = 0; y < CurrentTexture.Height; y++)
                {
                    for (int x = 0; x < CurrentTexture.Width; x++)
                    {
                        ColorArray[x + pos.X, y + pos.Y] = OldTextureArray[id];
                        id++;
                    }
                }


            }

            // copies the colours into the final image

            FinalTextureArray = new Color[MaxTextureSize * MaxTextureSize];
            id = 0;
            for (int y = 0; y < MaxTextureSize; y++)
            {
                for (int x = 0; x < MaxTextureSize; x++)
                {
                    FinalTextureArray[id] = ColorArray[x, y];
                    id++;
                }
            }


            // A sheet built here is freed before it is replaced; one from Content.Load (it has a
            // Name) belongs to the ContentManager.
            if (string.IsNullOrEmpty(SpriteSheet.Name))
                SpriteSheet.Dispose();
            SpriteSheet = new Texture2D(_device, MaxTextureSize, MaxTextureSize, false, CurrentTexture.Format);
            SpriteSheet.SetData(FinalTextureArray);


            #endregion



        }


        #endregion


        #region Misc unlost code

        // used internaly to make startup
        // this assumes there are no extra textures.
        private static void PostLoadPng(string filename)
        {
            // Any failure in loading or placing is passed on to the caller, so it can tell that
            // the image was not added.
            // The last image's render target was copied into the sheet and is freed here.
            if (CurrentTexture != null)
                CurrentTexture.Dispose();
            CurrentTexture = LoadTextureStream(filename);
            AddToSpriteSheet();
            // Centres are recomputed for every part after each add.
            Data.Center = new List<Vector2>();
            for (int C = 0; C < Data.parts.Count; C++)
            {
                Data.Center.Add(new Vector2(Data.parts[C].Width * 0.5f, Data.parts[C].Height * 0.5f));
            }



        }
        #endregion
        #region Depreacated Code
        // WARNING: DEPREACATED DO NOT USE!
        /// <summary>
        /// Deprecated, draws nothing.
        /// </summary>
        /// <param name="sb">spritebatch to draw to</param>
        /// <param name="pos">Pos of the stuff drawn.</param>
        /// <param name="scale">scale.</param>
        public static void DebugDraw(ref SpriteBatch sb, Vector2 pos, float scale)
        {

        }
        #endregion
        #region Protectior Varibals


        public static SpriteSheetData Data;
        static bool initalized = false;
        /// <summary>
        /// Width and height of the sheet in pixels. 1400 means 1,960,000 colours are copied on
        /// every add.
        /// </summary>
        public static Int32 MaxTextureSize = 1400;
        static GraphicsDevice _device;
        private static String defaultpath;


        /// <summary>
        /// Null until the first add or Load. Null selects the fresh-sheet path in AddToSpriteSheet.
        /// </summary>
        private static Texture2D SpriteSheet;
        public static bool delete = false;
        public static bool setAsDetail = false;
        static String savepath;
        static Texture2D CurrentTexture;

        public static float drawscale;

        public static string[] paths = { "pallet\\forest\\spritesheet1", "pallet\\forest2\\spritesheet2", "pallet\\forest\\", "pallet\\forest\\" };

        static int palletToLoad = 1;
        static bool AddingBoarder = true;
        #endregion

    }
}
