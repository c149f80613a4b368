/*
 * Keeps a process-wide table of named Vertices, filled lazily from Content\vertdata.dat the first
 * time GetPart or AddPart runs. Load reads a TextureVetsData with DataContractSerializer and pairs
 * its name and verts arrays by index. GetPart and AddPart wrap stored and added shapes in new
 * Vertices objects.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Factories;

namespace RenleNex_2_The_Rise_Of_The
{
    public class Texture2DSpriteDataWorkaround
    {
        [DataMember]
        private static Dictionary<string, Vertices> _parts = new Dictionary<string, Vertices>();
        /// <summary>
        /// _loaded is only ever set to true, so Load is attempted once per process. A failed read
        /// leaves the table empty until parts are added.
        /// </summary>
        private static bool _loaded = false;
        private static string filePath = "vertdata.dat";

        public static bool GetPart(string partName, out FarseerGames.FarseerPhysics.Collisions.Vertices partData)
        {
            // partData is null whenever the method returns false.
            partData = null;
            if (!_loaded)
                Load();
            if (_parts.ContainsKey(partName))
            {
                partData = new Vertices(_parts[partName]);
                return true;
            }
            else
                return false;
        }

        public static void AddPart(string partName, FarseerGames.FarseerPhysics.Collisions.Vertices partData)
        {
            // Dictionary.Add throws if the name already exists. The table is loaded first, as
            // GetPart does, so a later Load does not clear the parts added here.
            if (!_loaded)
                Load();
            _parts.Add(partName, new Vertices(partData));
            Save();
        }

        private static void Load()
        {
            try  
            {   
                using (Stream input = TitleContainer.OpenStream("Content\\" + filePath))
                {
                    DataContractSerializer serializer = new DataContractSerializer(typeof(TextureVetsData));
                    TextureVetsData data = (TextureVetsData)serializer.ReadObject(input);
                    // Any exception in opening, reading or adding lands in the catch, which
                    // empties the table. Examples are a duplicate name or a verts array shorter
                    // than name. As a result, a partly read file never leaves some parts loaded.
                    _parts.Clear();
                    for (int i = 0; i < data.name.Length; i++)
                    {
                        _parts.Add(data.name[i], data.verts[i]);
                    }
                }
            }
            catch
            {
                _parts.Clear();
            }
            _loaded = true;
        }

        private static void Save()
        {
        }
    }
}
