using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

namespace Mirai.Common.Data
{
    /// <summary>Represents texture atlases for an easier pack of multiple textures.</summary>
    public class TextureAtlas
    {
        /// <summary>Gets the texture file path.</summary>
        /// <value>The texture file path.</value>
        public string TextureFile { get; private set; }

        /// <summary>Gets the dictionary that maps filenames to textures.</summary>
        /// <value>The dictionary that maps filenames to textures.</value>
        public Dictionary<string, AtlasIndexEntry> Entries { get; private set; }

        /// <summary>Initializes a new instance of the <see cref="TextureAtlas"/> class.</summary>
        /// <param name="stream">The stream to read the atlas data from.</param>
        public TextureAtlas(Stream stream)
        {
            // Layout: a texture file name, an Int32 entry count, then per entry a name, a rotation
            // flag and four floats for u, v, width and height.
            Entries = new Dictionary<string, AtlasIndexEntry>();
            // The reader disposes the stream it was given when it is done.
            using (BinaryReader reader = new BinaryReader(stream, Encoding.UTF8))
            {
                TextureFile = reader.ReadString();
                int count = reader.ReadInt32();
                for (int i = 0; i < count; i++)
                {
                    string file = reader.ReadString();
                    bool rotated = reader.ReadBoolean();
                    float u = reader.ReadSingle();
                    float v = reader.ReadSingle();
                    float width = reader.ReadSingle();
                    float height = reader.ReadSingle();
                    // A duplicated name makes Add throw and stops the load; every entry shares the
                    // atlas texture file name.
                    Entries.Add(file, new AtlasIndexEntry(TextureFile, rotated, u, v, width, height));
                }
            }
        }

        /// <summary>Represents an atlas texture region.</summary>
        public class AtlasIndexEntry
        {
            /// <summary>Gets or sets the texture file containing this texture region.</summary>
            public string TextureFile { get; set; }

            /// <summary>Gets or sets a value indicating whether the texture has been rotated.</summary>
            public bool Rotated { get; set; }

            /// <summary>Gets or sets the texture's U coordinate.</summary>
            public float U { get; set; }

            /// <summary>Gets or sets the texture's V coordinate.</summary>
            public float V { get; set; }

            /// <summary>Gets or sets the texture's width.</summary>
            public float Width { get; set; }

            /// <summary>Gets or sets the texture's height.</summary>
            public float Height { get; set; }
            
            /// <summary>Initializes a new instance of the <see cref="AtlasIndexEntry"/> class.</summary>
            /// <param name="textureFile">The texture atlas file name.</param>
            /// <param name="rotated">Indicates whether the texture has been rotated.</param>
            /// <param name="u">The texture's U coordinate.</param>
            /// <param name="v">The texture's V coordinate.</param>
            /// <param name="width">The texture's width.</param>
            /// <param name="height">The texture's height.</param>
            public AtlasIndexEntry(string textureFile, bool rotated, float u, float v, float width, float height)
            {
                TextureFile = textureFile;
                Rotated = rotated;
                U = u;
                V = v;
                Width = width;
                Height = height;
            }
        }
    }
}
