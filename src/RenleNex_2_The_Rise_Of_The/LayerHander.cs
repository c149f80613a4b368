/*
 * Holds a layered scene of sprite-sheet pieces, edits it and draws it. The data is a tree kept in
 * static lists: LayerHander.Layers holds Layer objects, each Layer holds Ancor boxes, and each box
 * holds AncorTexture pieces. LayerHander also keeps the shared selection as three indices, with -1
 * meaning none, and Layer and Ancor read these while drawing highlights. Update turns keys and
 * right-mouse drags into deletes, moves and box growth, and sets the scale and rotation used for
 * the next added piece. Layers whose two distances are both at most 1 draw in the background
 * passes and all others in the foreground passes. LayerMasterSave flattens the tree into three
 * linked lists and rebuilds it from them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.IO.IsolatedStorage;
using SpriteSheet;

namespace RenleNex_2_The_Rise_Of_The
{
    /// <summary>
    /// Flat form of the whole scene. Each SaveAncor records its index inside its layer and its
    /// layer index. Each SaveTexture records its anchor's position in the flat Ancor list. Example:
    /// layer 0 has two boxes and layer 1 has one, so the third box is stored with Id 0 and layerId
    /// 1, and its pieces are stored with ancorId 2.
    /// </summary>
    public struct LayerMasterSave
    {
        public List<SaveTexture> Textures;
        public List<SaveAncor> Ancor;
        public List<SaveLayer> Layers;

        public void Save()
        {
            Textures = new List<SaveTexture>();
            Ancor = new List<SaveAncor>();
            Layers = new List<SaveLayer>();

            // Counts boxes across all layers, so it always equals the box's index in the flat
            // Ancor list, which Load uses to find the box again.
            int pAncorId = 0;
            for (int i = 0; i < LayerHander.Layers.Count; i++)
            {
                Layers.Add(new SaveLayer(LayerHander.Layers[i].Name, LayerHander.Layers[i].xDistance, LayerHander.Layers[i].yDistance,i));
                for (int j = 0; j < LayerHander.Layers[i].Ancors.Count; j++)
                {
                    Ancor.Add(new SaveAncor(LayerHander.Layers[i].Ancors[j].Pos,LayerHander.Layers[i].Ancors[j].width,LayerHander.Layers[i].Ancors[j].height,j,i,LayerHander.Layers[i].Ancors[j].Shade));
                    for (int k = 0; k < LayerHander.Layers[i].Ancors[j].Textures.Count; k++)
                    {
                        Textures.Add(new SaveTexture(LayerHander.Layers[i].Ancors[j].Textures[k].offset, LayerHander.Layers[i].Ancors[j].Textures[k].rot, LayerHander.Layers[i].Ancors[j].Textures[k].scale, LayerHander.Layers[i].Ancors[j].Textures[k].imgId,pAncorId));
                    }
                    pAncorId++;
                }
            }
        }

        /// <summary>
        /// Layers must be rebuilt before boxes, and boxes before pieces, because each step indexes
        /// into the previous one. The lists must be in Save's order for those indices to match. A
        /// null Layers list leaves the current scene untouched.
        /// </summary>
        public void Load()
        {
            if (Layers == null) { return; }
            // Replaces every layer, so the selection in LayerHander is cleared with them.
            LayerHander.Layers.Clear();
            LayerHander.current_Layer = -1;
            LayerHander.Ancor_Selected = -1;
            LayerHander.Texture_Selected = -1;
            for (int i = 0; i < Layers.Count; i++)
            {
                LayerHander.Layers.Add(new Layer(Layers[i].Name, Layers[i].xDistance, Layers[i].yDistance));
            }
            for (int j = 0; j < Ancor.Count; j++)
            {
                // Boxes are appended in saved order, so the nth box with a given layerId lands at
                // index n in that layer, which is the Id recorded by Save.
                LayerHander.Layers[Ancor[j].layerId].Ancors.Add(new Ancor(Ancor[j].Pos, Ancor[j].width, Ancor[j].height,Ancor[j].Shade));
            }
            for (int k = 0; k < Textures.Count; k++)
            {
                // ancorId selects the flat SaveAncor entry, and its layerId and Id locate the
                // rebuilt box. The AncorTexture constructor takes the image before rotation and
                // scale, unlike SaveTexture's order.
                LayerHander.Layers[Ancor[Textures[k].ancorId].layerId].Ancors[Ancor[Textures[k].ancorId].Id].Textures.Add(new AncorTexture(Textures[k].offset,Textures[k].imgId,Textures[k].Rotation,Textures[k].Scale));
            }
        }
    }

    /// <summary>
    /// One placed piece. Its offset is relative to the owning box's Pos and marks the piece's
    /// centre, because drawing uses the sprite's Center as origin. imgId indexes both
    /// SpriteSheetHelper.Data.parts and Data.Center. Hit testing of pieces is done by
    /// LayerHander.OnClick.
    /// </summary>
    public class AncorTexture
    {
        public Vector2 offset;      
        public float rot, scale;
        public int imgId;

        public bool Clicked(GameMouse mouse)
        {
            return false;
        }

        public AncorTexture(Vector2 pos, int img, float _rot, float _scale)
        {
            offset = pos;                        
            rot = _rot;
            scale = _scale;
            imgId = img;
        }

        /// <summary>
        /// Every field is a value type, so the copy shares nothing with the original.
        /// </summary>
        public AncorTexture DeepCopy()
        {
            return new AncorTexture(Vector2.Zero,0,0,0)
            {
                imgId = this.imgId,
                offset = this.offset,
                rot = this.rot,
                scale = this.scale
            };
        }
    }
    
    /// <summary>
    /// A box that groups pieces. Pos is its top-left corner in layer space, width and height are
    /// its size in pixels, and Shade is a grey level applied to every piece when drawn normally.
    /// </summary>
    public class Ancor
    {
        public Vector2 Pos;
        public int width, height;   
        public float Shade = 1f;
        public List<AncorTexture> Textures;

        /// <summary>
        /// The centring constructor is used only to get a fresh Textures list, since Pos and size
        /// are overwritten right after. Each piece is copied separately, so editing the copy never
        /// changes the source.
        /// </summary>
        public Ancor DeepCopy()
        {
            Ancor copy = new Ancor(Vector2.Zero);
            copy.Pos = this.Pos;
            copy.width = this.width;
            copy.height = this.height;
            copy.Shade = this.Shade;
            
            for (int i = 0; i < Textures.Count; i++)
            {
                copy.Textures.Add(Textures[i].DeepCopy());
            }
            return copy;
        }
        /// <summary>
        /// Centres a default 100 by 200 box on pos. For example, pos (500, 300) gives Pos (450,
        /// 200).
        /// </summary>
        public Ancor(Vector2 pos)
        {
            Textures = new List<AncorTexture>();
            width = 100;
            height = 200;
            Pos = pos - new Vector2(width * 0.5f, height * 0.5f);
        }

        public Ancor(Vector2 pos,int wdt,int hgt)
        {
            Textures = new List<AncorTexture>();          
            Pos = pos;
            width = wdt;
            height = hgt;
        }

        public Ancor(Vector2 pos, int wdt, int hgt,float shade)
        {
            Textures = new List<AncorTexture>();
            Pos = pos;
            width = wdt;
            height = hgt;
            Shade = shade;
        }
        /// <summary>
        /// pos is in layer space, so subtracting Pos makes the offset box-relative. The new piece
        /// takes Game1's pending rotation and scale, and the box is then grown to fit it.
        /// </summary>
        public void AddTexture(Vector2 pos, int imgid)
        {
            Textures.Add(new AncorTexture(pos - Pos, imgid,Game1.TextureAncorToAddRot,Game1.TextureAncorToAddScale));
            ResizeAncor(pos - Pos, imgid, Game1.TextureAncorToAddScale);
        }

        /// <summary>
        /// Grows the box, and never shrinks it, so that a piece centred at the box-relative pos
        /// fits inside. The piece's rectangle is 2×Center×scale in size and is centred on pos;
        /// rotation is ignored. If that rectangle sticks out left or up, Pos moves out by that
        /// amount, the size grows by the same amount, and every offset shifts back so that no piece
        /// moves on screen. Example: Center (20,10), scale 1, pos (5,50), box 100×200. The
        /// rectangle X is -15, so Pos.X drops 15, width becomes 115 and offsets gain 15. The right
        /// edge is then 0+40, which does not exceed 115.
        /// </summary>
        public void ResizeAncor(Vector2 pos,int imgid,float scale)
        {
            Vector2 correction = Vector2.Zero;            
            // The parts size set here is replaced by the Center-based size on the next lines.
            Rectangle newrect = new Rectangle((int)pos.X, (int)pos.Y, SpriteSheetHelper.Data.parts[imgid].Width, SpriteSheetHelper.Data.parts[imgid].Height);
            newrect.Width = (int)(SpriteSheetHelper.Data.Center[imgid].X * scale * 2);
            newrect.Height = (int)(SpriteSheetHelper.Data.Center[imgid].Y * scale * 2);

            newrect.X = newrect.X - (int)(SpriteSheetHelper.Data.Center[imgid].X * scale);
            newrect.Y = newrect.Y - (int)(SpriteSheetHelper.Data.Center[imgid].Y * scale);

            if (newrect.X < 0)
            {
                correction.X = newrect.X;
                Pos.X += newrect.X;
                width -= newrect.X;
            }
            if (newrect.Y < 0)
            {
                correction.Y = newrect.Y;
                Pos.Y += newrect.Y;
                height -= newrect.Y;
            }

            for (int i = 0; i < Textures.Count; i++)
            {
                Textures[i].offset -= correction;
            }
            // The piece's rect moves with the offsets, so right and bottom growth measure from
            // the shifted origin.
            newrect.X -= (int)correction.X;
            newrect.Y -= (int)correction.Y;
            if (newrect.Width + newrect.X > width)
            {
                width = newrect.Width + newrect.X;
            }
            if (newrect.Height + newrect.Y > height)
            {
                height = newrect.Height + newrect.Y;
            }
        }

        /// <summary>
        /// Screen position is Pos + offset - cam×distance, which gives the parallax. For example,
        /// with xdist 0.5 and cam.X 200, the piece shifts left by 100. Pieces are drawn in list
        /// order, so later pieces lie on top.
        /// </summary>
        public void Draw(ref SpriteBatch sb, ref Vector2 cam, ref float xdist, ref float ydist)
        {            
            
                for (int i = 0; i < Textures.Count; i++)
                {
                    sb.Draw(SpriteSheetHelper.SSTexture, Textures[i].offset + Pos - new Vector2(cam.X * xdist, cam.Y * ydist), SpriteSheetHelper.Data.parts[Textures[i].imgId], new Color(Shade, Shade, Shade), Textures[i].rot, SpriteSheetHelper.Data.Center[Textures[i].imgId], Textures[i].scale, SpriteEffects.None, 0);
                }
        }

        /// <summary>
        /// Draws at pos with no camera or parallax, at each piece's own scale, since scale ends up
        /// as One.
        /// </summary>
        public void TemplateDraw(ref SpriteBatch sb, Vector2 pos)
        {
            
            Vector2 scale = new Vector2(100f / width, 100f / height);
            scale = Vector2.One;

            for (int i = 0; i < Textures.Count; i++)
            {
                sb.Draw(SpriteSheetHelper.SSTexture, pos + Textures[i].offset * scale , SpriteSheetHelper.Data.parts[Textures[i].imgId], new Color(Shade,Shade,Shade), Textures[i].rot, SpriteSheetHelper.Data.Center[Textures[i].imgId], Textures[i].scale * scale, SpriteEffects.None, 0);
            }
        }

        /// <summary>
        /// Editor variant. fade multiplies the colour, so 0.3 dims the pieces of non-current
        /// layers.
        /// </summary>
        public void Draw(ref SpriteBatch sb, ref Vector2 cam, ref float  xdist, ref float ydist,float fade,bool colour)
        {
                for (int i = 0; i < Textures.Count; i++)
                {
                    // Only the piece at Texture_Selected is tinted red, and only when colour is
                    // set, which the caller does for the selected anchor alone.
                    if (i == LayerHander.Texture_Selected && colour != false)
                    { sb.Draw(SpriteSheetHelper.SSTexture, Textures[i].offset + Pos - new Vector2(cam.X * xdist, cam.Y * ydist), SpriteSheetHelper.Data.parts[Textures[i].imgId], Color.Red * fade, Textures[i].rot, SpriteSheetHelper.Data.Center[Textures[i].imgId], Textures[i].scale, SpriteEffects.None, 0); }
                    else
                    { sb.Draw(SpriteSheetHelper.SSTexture, Textures[i].offset + Pos - new Vector2(cam.X * xdist, cam.Y * ydist), SpriteSheetHelper.Data.parts[Textures[i].imgId], new Color(Shade, Shade, Shade) * fade, Textures[i].rot, SpriteSheetHelper.Data.Center[Textures[i].imgId], Textures[i].scale, SpriteEffects.None, 0); }
                }
        }

        public void EditorDraw(ref SpriteBatch sb)
        {
        }
    }

    /// <summary>
    /// A parallax layer. xDistance and yDistance scale the camera's movement for this layer: 1
    /// moves with the camera, values below 1 move slower and draw in the background pass, and
    /// values above 1 draw in the foreground pass.
    /// </summary>
    public class Layer
    {
        public string Name;        
        public float xDistance, yDistance;
        public List<Ancor> Ancors = new List<Ancor>();
        public Layer(){}
        public Layer(string name,float xDist,float yDist)
        {
            Name = name;
            xDistance = xDist;
            yDistance = yDist;
            Ancors = new List<Ancor>();
        }

        /// <summary>
        /// Turns a pointer position into layer space with pos - cam + cam×distance. Example:
        /// distance 0.5, cam (200,0), pos (700,100) gives (600,100), which Draw puts at screen x
        /// 600-100 = 500, the same as 700-200. Nothing is added when no box is selected.
        /// </summary>
        public void AddTexture(Vector2 pos,Vector2 cam,int imgid)
        {
            if (LayerHander.Ancor_Selected == -1) { return; }
            Ancors[LayerHander.Ancor_Selected].AddTexture(pos - cam + new Vector2(cam.X * xDistance, cam.Y * yDistance), imgid);
        }

        public void AddAncor(Vector2 pos,Vector2 cam)
        {
            Ancors.Add(new Ancor(pos - cam + new Vector2(cam.X * xDistance, cam.Y * yDistance)));
        }
        /// <summary>
        /// The given object is stored as is, and its Pos is set to the converted point, so its
        /// top-left corner, not its centre, sits under the pointer.
        /// </summary>
        public void AddAncor(Vector2 pos, Vector2 cam,Ancor ancor)
        {
            Ancors.Add(ancor);
            ancor.Pos = pos - cam + new Vector2(cam.X * xDistance, cam.Y * yDistance);
        }

        public void Update( ref Vector2 camera)
        {
            
        }

        /// <summary>
        /// Culls horizontally only, against a 1280-wide view. The left edge is pulled in by
        /// 100/Zoom and the width widened by 200/Zoom, giving a margin on both sides. Because &amp;
        /// binds tighter than |, the test is three ranges ORed together: the left edge is on
        /// screen, the right edge is on screen, or the span crosses x 0.
        /// </summary>
        public void Draw(ref SpriteBatch sb, ref Vector2 cam)
        {
            float difx=0,difwdth=0;
            for (int i = 0; i < Ancors.Count; i++)
            {
                difwdth = Ancors[i].width + (200/Game1.Zoom);
                difx = Ancors[i].Pos.X-cam.X*xDistance - (100/Game1.Zoom);

                if (difx > 0 & difx < 1280 | difx+difwdth > 0 & difx+difwdth < 1280 | difx < 0 & difx+difwdth > 0)
                {
                    Ancors[i].Draw(ref sb, ref cam,ref xDistance,ref yDistance);                
                }                
            }
        }

        /// <summary>
        /// Box outlines are drawn only at full fade, which the callers pass only for the current
        /// layer: red for the selected box and black for the others. Pieces are drawn after the
        /// outlines, so they sit on top. id is this layer's index, compared with current_Layer so
        /// that only the selected box of the current layer tints its selected piece.
        /// </summary>
        public void EditorDraw(ref SpriteBatch sb,ref Vector2 cam, float fade,int id)
        {            
                if (fade >=1)               
                {
                    for (int i = 0; i < Ancors.Count; i++)
                    {
                        if (LayerHander.Ancor_Selected == i) { sb.Draw(Game1.LayerAncorTexture, new Rectangle(Convert.ToInt32(Ancors[i].Pos.X - cam.X * xDistance), Convert.ToInt32(Ancors[i].Pos.Y - cam.Y * yDistance), Ancors[i].width, Ancors[i].height), Color.Red); }
                        else sb.Draw(Game1.LayerAncorTexture, new Rectangle(Convert.ToInt32(Ancors[i].Pos.X - cam.X * xDistance), Convert.ToInt32(Ancors[i].Pos.Y - cam.Y * yDistance), Ancors[i].width, Ancors[i].height), Color.Black);                
                    }
                }
                for (int i = 0; i < Ancors.Count; i++)
                {
                    if (LayerHander.current_Layer == id && LayerHander.Ancor_Selected == i)
                    { Ancors[i].Draw(ref sb, ref cam, ref xDistance, ref yDistance,fade,true); }
                    else
                        Ancors[i].Draw(ref sb, ref cam, ref xDistance, ref yDistance, fade, false);
                }
                    
        }        
    }

    /// <summary>
    /// A static library of reusable boxes.
    /// </summary>
    public class AncorTemplates
    {
        public static List<Ancor> Ancors = new List<Ancor>();
        
        
        public static void AddToTemplate(Vector2 pos, string id)
        {
            if (LayerHander.current_Layer == -1) { return; }
            if (LayerHander.Ancor_Selected == -1) { return; }
            // The stored object is the layer's own box, not a copy, so later edits to that box
            // also show in the template. LayerHander.AddAncor places a deep copy of a template.
            Ancors.Add(LayerHander.Layers[LayerHander.current_Layer].Ancors[LayerHander.Ancor_Selected]);
            SaveToFile();
        }

        /// <summary>
        /// Set by DeleteTemplate and cleared by Close.
        /// </summary>
        public static bool deleteTemplate = false;
        public static int CurrentTemplateSelected = -1;

        /// <summary>
        /// Reacts to an alert answer. Only "Alert:Yes" removes the template, and
        /// CurrentTemplateSelected must then be a valid index or RemoveAt throws.
        /// </summary>
        public static void OnCheckAction(object o)
        {
            if ((string)o == "Alert:Yes")
            {
                Ancors.RemoveAt(CurrentTemplateSelected);
                CurrentTemplateSelected = -1;
                SaveToFile();
            }
        }

        public static void DeleteTemplate(Vector2 pos, string id)
        {
            deleteTemplate = true;
        }
        public static void Close(Vector2 pos, string id)
        {
            deleteTemplate = false;
        }
        public static void Activate(Vector2 pos, string id)
        {
        }
      
        public static void DrawTemplate(ref SpriteBatch sb,Vector2 offset)
        {
        }

        static string filepath = "ancortemplates.dat";

        public static void SaveToFile()
        {
        }

        public static void LoadFromFile()
        {
        }

        /// <summary>
        /// Same flat scheme as LayerMasterSave with one level fewer. The box's Id is its template
        /// index, layerId is always 0, and each piece's ancorId is the template index directly.
        /// Load rebuilds the boxes in order, so those indices line up again.
        /// </summary>
        public struct AncorTempateSaveData
        {
            public List<SaveAncor> Ancors;
            public List<SaveTexture> Textures;
            public void Save()
            { 
                Textures = new List<SaveTexture>();
                Ancors = new List<SaveAncor>(); 
                for (int i = 0; i < AncorTemplates.Ancors.Count; i++)
                {
                    Ancors.Add(new SaveAncor(AncorTemplates.Ancors[i].Pos,AncorTemplates.Ancors[i].width,AncorTemplates.Ancors[i].height,i,0,AncorTemplates.Ancors[i].Shade));
                    for (int j = 0; j < AncorTemplates.Ancors[i].Textures.Count; j++)
                    {
                        Textures.Add(new SaveTexture(AncorTemplates.Ancors[i].Textures[j].offset,AncorTemplates.Ancors[i].Textures[j].rot,AncorTemplates.Ancors[i].Textures[j].scale,AncorTemplates.Ancors[i].Textures[j].imgId,i));
                    }
                }
            }
            public void Load() 
            {
                AncorTemplates.Ancors.Clear();
                for (int i = 0; i < Ancors.Count; i++)
                {
                    AncorTemplates.Ancors.Add(new Ancor(Ancors[i].Pos, Ancors[i].width, Ancors[i].height,Ancors[i].Shade));
                }
                for (int j = 0; j < Textures.Count; j++)
                {
                    AncorTemplates.Ancors[Textures[j].ancorId].Textures.Add(new AncorTexture(Textures[j].offset, Textures[j].imgId, Textures[j].Rotation, Textures[j].Scale));
                }            
            }          
        }
    }

    /// <summary>
    /// Static editor state. current_Layer indexes Layers, Ancor_Selected indexes that layer's
    /// Ancors, and Texture_Selected indexes that box's Textures. AddTexture and both AddAncor
    /// methods check only that Layers is non-empty, so current_Layer must already be a valid index
    /// when they are called.
    /// </summary>
    public class LayerHander
    {
        public static List<Layer> Layers = new List<Layer>();
        public static bool ShowAllLayers = false  ;
        public static int current_Layer = -1;
        public static int Ancor_Selected = -1;
        public static int Texture_Selected = -1;
        public static void AddTexture(Vector2 mousepos, Vector2 cam, int imgid)
        {
            if (Layers.Count > 0)
            {
                Layers[current_Layer].AddTexture(mousepos, cam, imgid);
            }
        }
        public static void HookEventes()
        {
        }

        public static void AddLayer(string name, float xDist, float yDist)
        {
            Layers.Add(new Layer(name, xDist, yDist));
            // The new layer becomes the one being edited.
            current_Layer = Layers.Count - 1;
        }

        public static void AddAncor(Vector2 pos,Vector2 cam)
        {
            if (Layers.Count > 0)
            {
                Layers[current_Layer].AddAncor(pos, cam);
            }
        }

        /// <summary>
        /// Passes a deep copy so the same template can be placed many times without the copies
        /// sharing pieces.
        /// </summary>
        public static void AddAncor(Vector2 pos, Vector2 cam,Ancor ancor)
        {
            if (Layers.Count > 0)
            {
                Layers[current_Layer].AddAncor(pos, cam,ancor.DeepCopy());
            }
        }

        /// <summary>
        /// Removes only the first layer with a matching name. Example: with current_Layer 3,
        /// removing index 1 makes it 2. Removing the last remaining layer sets it to -1.
        /// </summary>
        public static void RemoveLayer(string name)
        {
            for (int i = 0; i < Layers.Count; i++)
            {
                if (Layers[i].Name == name)
                {
                    Layers.RemoveAt(i);
                    // The layer being edited keeps its place; if it was the one removed, the last
                    // layer left is edited, with nothing in it selected.
                    if (current_Layer == i) { current_Layer = Layers.Count - 1; Ancor_Selected = -1; Texture_Selected = -1; }
                    else if (current_Layer > i) { current_Layer--; }
                    return;
                }
            }
        }
        private static Vector2 mouseDragOffset = Vector2.Zero;
        /// <summary>
        /// Converts the click into layer space the same way Layer.AddTexture does, then tests the
        /// selected box's pieces from last to first, so the piece drawn on top wins. Each test
        /// rectangle starts at centre minus Center×scale and has the parts size times scale, with
        /// rotation ignored. A miss leaves Texture_Selected as it was, and current_Layer must be
        /// valid.
        /// </summary>
        public static void OnClick(Vector2 pos, Vector2 cam)
        {
            Vector2 realpos = pos - cam + new Vector2(cam.X * Layers[current_Layer].xDistance, cam.Y * Layers[current_Layer].yDistance);
            Point realmpos = new Point((int)realpos.X, (int)realpos.Y);
            if (Ancor_Selected != -1)
            {

                Rectangle rect = new Rectangle();
                for (int i = Layers[current_Layer].Ancors[Ancor_Selected].Textures.Count - 1; i >= 0; i--)
                {
                    rect.X = (int)(Layers[current_Layer].Ancors[Ancor_Selected].Pos.X + Layers[current_Layer].Ancors[Ancor_Selected].Textures[i].offset.X - SpriteSheetHelper.Data.Center[Layers[current_Layer].Ancors[Ancor_Selected].Textures[i].imgId].X * Layers[current_Layer].Ancors[Ancor_Selected].Textures[i].scale);
                    rect.Y = (int)(Layers[current_Layer].Ancors[Ancor_Selected].Pos.Y + Layers[current_Layer].Ancors[Ancor_Selected].Textures[i].offset.Y - SpriteSheetHelper.Data.Center[Layers[current_Layer].Ancors[Ancor_Selected].Textures[i].imgId].Y * Layers[current_Layer].Ancors[Ancor_Selected].Textures[i].scale);
                    rect.Width = (int)(SpriteSheetHelper.Data.parts[Layers[current_Layer].Ancors[Ancor_Selected].Textures[i].imgId].Width * Layers[current_Layer].Ancors[Ancor_Selected].Textures[i].scale);
                    rect.Height = (int)(SpriteSheetHelper.Data.parts[Layers[current_Layer].Ancors[Ancor_Selected].Textures[i].imgId].Height * Layers[current_Layer].Ancors[Ancor_Selected].Textures[i].scale);
                    if (rect.Contains(realmpos))
                    {
                        Texture_Selected = i;
                        return;
                    }
                }
            }
        }

        public static void RenderBackgroundLayers(ref SpriteBatch sb)
        { 
            
        }

        public static void SaveTemplate(string filepath)
        {
        }

        public static void LoadTemplate(string filepath)
        {
        }

        public static void RenderForegroundLayers()
        { 
            
        }

        /// <summary>
        /// Runs the editor's input each frame in a set order: Escape clears one selection level,
        /// then the remaining steps run only while a box is selected.
        /// </summary>
        public static void Update(ref GameMouse mouse,ref KeyboardState kb,ref KeyboardState lkb)
        {
            #region Dec
            // Clears the innermost selection first, in this order: the piece, then the box
            // (together with the button selection), then the pending piece to add.
            if (kb.IsKeyDown(Keys.Escape) && lkb.IsKeyDown(Keys.Escape))
            {
                if (Texture_Selected != -1)
                {
                    Texture_Selected = -1;
                }
                else if (Ancor_Selected != -1)
                {
                    Ancor_Selected = -1;
                    Gloable.parent.ButtonHandler.buttonSelect = -1;
                }
                else if (Game1.TextureAnchorToAdd != -1)
                {
                    Game1.TextureAnchorToAdd = -1;
                }
            }
            // Everything below needs a selected box on a current layer, including the add-mode
            // scale and rotation keys.
            if (Ancor_Selected == -1 || current_Layer == -1)
            {
                return;
            }
            // Fires once per press. It removes the selected piece if there is one, otherwise the
            // selected box, and returns so the cleared indices are not used below.
            if (kb.IsKeyDown(Keys.Delete) && lkb.IsKeyUp(Keys.Delete))
            {
                if (Texture_Selected == -1)
                {
                    Layers[current_Layer].Ancors.RemoveAt(Ancor_Selected);
                    Ancor_Selected = -1;                    
                    return;
                }
                Layers[current_Layer].Ancors[Ancor_Selected].Textures.RemoveAt(Texture_Selected);
                Texture_Selected = -1;
                return;
            }
            #endregion
            #region TextureResize Add Mode
            // While a piece is pending, W or wheel down lowers the scale by 0.1 and S or wheel up
            // raises it. Bounds are checked before each step, so the value can pass a bound once
            // and then snap back: 0.15 goes to 0.05 and then to 0.1, and 1.95 goes to 2.05 and
            // then to 2.
            if (Game1.TextureAnchorToAdd != -1)
            {
                if (mouse.SWheelDown|| kb.IsKeyDown(Keys.W)&&lkb.IsKeyUp(Keys.W))
                {
                    if (Game1.TextureAncorToAddScale < 0.1f)
                    {
                        Game1.TextureAncorToAddScale = 0.1f;
                    }
                    else
                    {
                        Game1.TextureAncorToAddScale -= 0.1f;
                    }
                    
                   
                }
                if (mouse.SWheelUp ||kb.IsKeyDown(Keys.S)&&lkb.IsKeyUp(Keys.S))
                {
                    if (Game1.TextureAncorToAddScale > 2.0f)
                    {
                        Game1.TextureAncorToAddScale = 2f;
                    }
                    else
                    {
                        Game1.TextureAncorToAddScale += 0.1f;
                    }
                }
                // With Shift held it turns every frame, otherwise once per press, in steps of
                // π/40. Once the angle passes a full turn, the next step wraps it by 2π instead of
                // turning further.
                if (kb.IsKeyDown(Keys.LeftShift)&kb.IsKeyDown(Keys.D) ||kb.IsKeyDown(Keys.D)&&lkb.IsKeyUp(Keys.D)) 
                {
                    if (Game1.TextureAncorToAddRot > 2 * (float)Math.PI)
                    {
                        Game1.TextureAncorToAddRot -= 2 * (float)Math.PI;
                    }
                    else
                    {
                        Game1.TextureAncorToAddRot += (float)Math.PI * 0.025f;
                    }
                    
                }
                if (kb.IsKeyDown(Keys.LeftShift) & kb.IsKeyDown(Keys.A) || kb.IsKeyDown(Keys.A) && lkb.IsKeyUp(Keys.A)) 
                {
                    if (Game1.TextureAncorToAddRot < -2 * (float)Math.PI)
                    {
                        Game1.TextureAncorToAddRot += 2 * (float)Math.PI;
                    }
                    else
                    {
                        Game1.TextureAncorToAddRot -= (float)Math.PI * 0.025f;
                    }
                    
                }
            }
            #endregion
            #region AncorResize
            // A right drag moves the box when no piece is selected, or moves the piece otherwise.
            // Releasing after a piece drag grows the box to contain the piece at its new offset.
            if (Ancor_Selected != -1)
            {
                if (Texture_Selected == -1)
                {
                    if (mouse.Rbutton == ButtonState.Pressed && mouse.lastRbutton == ButtonState.Released)
                    {
                        // The grab point is stored on the press frame so that later frames keep
                        // the pointer's distance to the box instead of snapping Pos to the
                        // pointer.
                        mouseDragOffset = mouse.RealGamePos - Layers[current_Layer].Ancors[Ancor_Selected].Pos;
                    }
                    if (mouse.Rbutton == ButtonState.Pressed && mouse.lastRbutton == ButtonState.Pressed)
                    {
                        Layers[current_Layer].Ancors[Ancor_Selected].Pos = mouse.RealGamePos - mouseDragOffset;
                    }
                }
                else
                {
                    if (mouse.Rbutton == ButtonState.Released && mouse.lastRbutton == ButtonState.Pressed)
                    {
                        Layers[current_Layer].Ancors[Ancor_Selected].ResizeAncor(Layers[current_Layer].Ancors[Ancor_Selected].Textures[Texture_Selected].offset, Layers[current_Layer].Ancors[Ancor_Selected].Textures[Texture_Selected].imgId, Layers[current_Layer].Ancors[Ancor_Selected].Textures[Texture_Selected].scale);
                    }
                    if (mouse.Rbutton == ButtonState.Pressed && mouse.lastRbutton == ButtonState.Released)
                    {
                        // Measured from the piece's absolute position, Pos + offset, so that the
                        // drag below can work back to a new offset.
                        mouseDragOffset = mouse.RealGamePos - (Layers[current_Layer].Ancors[Ancor_Selected].Pos + Layers[current_Layer].Ancors[Ancor_Selected].Textures[Texture_Selected].offset);
                    }
                    if (mouse.Rbutton == ButtonState.Pressed && mouse.lastRbutton == ButtonState.Pressed)
                    {
                        Layers[current_Layer].Ancors[Ancor_Selected].Textures[Texture_Selected].offset = mouse.RealGamePos - Layers[current_Layer].Ancors[Ancor_Selected].Pos - mouseDragOffset;
                    }                    
                }
            }
            #endregion
        }

        /// <summary>
        /// Draws nothing when no layer is current. Background layers draw in list order, so later
        /// layers lie on top. ShowAllLayers draws them exactly as in the game; otherwise the
        /// current layer is drawn at full fade with box outlines and the others are dimmed to 0.3
        /// without outlines.
        /// </summary>
        public static void EditorDrawBg(ref SpriteBatch sb, ref Vector2 cam)
        {
            if (current_Layer == -1)
            { return; }            
            for (int i = 0; i < Layers.Count; i++) {
                if (Layers[i].xDistance <= 1 & Layers[i].yDistance <= 1)
                {
                    if (ShowAllLayers)
                    {
                        Layers[i].Draw(ref sb, ref cam);
                    }
                    else if (i == current_Layer)
                    {
                        Layers[current_Layer].EditorDraw(ref sb, ref cam, 1, i);
                    }
                    else
                    {
                        Layers[i].EditorDraw(ref sb, ref cam, 0.3f, i);
                    }
                }
            }
            
        }

        /// <summary>
        /// Same as EditorDrawBg, for the layers that have either distance above 1.
        /// </summary>
        public static void EditorDrawFg(ref SpriteBatch sb, ref Vector2 cam)
        {
            if (current_Layer == -1)
            { return; }
            for (int i = 0; i < Layers.Count; i++) { 
                            if (Layers[i].xDistance > 1 | Layers[i].yDistance > 1)
                {
                    if (ShowAllLayers)
                    {
                            Layers[i].Draw(ref sb, ref cam);
                        
                    }
                        else if (i == current_Layer)
                        {
                            Layers[current_Layer].EditorDraw(ref sb, ref cam,1,i);
                        }
                        else
                        {
                            Layers[i].EditorDraw(ref sb, ref cam, 0.3f,i);
                        }
                    }
                }            
        }

        /// <summary>
        /// Game pass with no selection or outlines. List order is draw order, and Layer.Draw culls
        /// boxes that are off screen.
        /// </summary>
        public static void GameDrawBg(ref SpriteBatch sb, ref Vector2 cam)
        {
            for (int i = 0; i < Layers.Count; i++)
            {
                if (Layers[i].xDistance <= 1 & Layers[i].yDistance <= 1)
                {
                    Layers[i].Draw(ref sb, ref cam);
                }
            }
        }

        public static void GameDrawFg(ref SpriteBatch sb, ref Vector2 cam)
        {
            for (int i = 0; i < Layers.Count; i++)
            {
                if (Layers[i].xDistance > 1 | Layers[i].yDistance > 1)
                {
                    Layers[i].Draw(ref sb, ref cam);
                }
            }
        }
    }
}
