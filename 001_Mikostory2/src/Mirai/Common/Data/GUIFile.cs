/*
 * Loads a binary GUI layout from a stream into a tree of GUIItem nodes and lists the sprite names
 * the tree needs as textures. The constructor reads two anchor bytes and a 16-bit frame count.
 * ImportGUI then reads the root node and its children recursively, depth first, using that frame
 * count to size every per-frame array. After the reader is closed, AddRequiredTextures walks the
 * finished tree and records the sprite names. CreateHierarchy builds a GUIHierarchy from the
 * loaded anchors and a DeepClone of the root, and it can be called repeatedly on one loaded file.
 */
namespace Mirai.Common.Data
{
	using global::System.Collections.Generic;
	using global::System.IO;
	using Mirai.Common.GUI;
	
	/// <summary>
	/// GUIFile class.
	/// </summary>
	public class GUIFile
	{
		/// <summary>
		/// Sprite names of every sprite and animation node, in depth-first order; duplicates are
		/// kept, so a name used by two nodes appears twice.
		/// </summary>
		public List<string> RequiredTextures { get; private set; }
		
		public GUIAnchor AnchorLandscape { get; set; }
		public GUIAnchor AnchorPortrait { get; set; }
		/// <summary>
		/// Number of animation frames; every node's per-frame arrays have this length, so it must
		/// be read before any node.
		/// </summary>
		public int FrameCount { get; set; }
		public GUIItem RootNode { get; set; }
		
        /// <summary>
        /// Initializes a new instance of the <see cref="Mirai.Common.Data.GUIFile"/> class.
        /// </summary>
        /// <param name="stream">Stream.</param>
		public GUIFile(Stream stream)
		{
			this.RequiredTextures = new List<string>();
			// Disposing the BinaryReader also closes the supplied stream, so the caller cannot
			// reuse that stream after construction.
			using (BinaryReader reader = new BinaryReader(stream))
			{
				this.AnchorLandscape = (GUIAnchor)reader.ReadByte();
				this.AnchorPortrait = (GUIAnchor)reader.ReadByte();
				// Stored in the file as a signed 16-bit value, so it is at most 32767.
				this.FrameCount = (int)reader.ReadInt16();
				this.RootNode = this.ImportGUI(reader);
			}
			// Runs after the whole tree is read, because it needs every node's Children.
			this.AddRequiredTextures(this.RootNode);
		}
		
		/// <summary>
		/// Recursive pre-order walk in which a node's own sprite name is added before its
		/// children's names. Children must not be null, which ImportGUI ensures by always
		/// allocating the array, even when it is empty.
		/// </summary>
		private void AddRequiredTextures(GUIItem item)
		{
			if (item is GUIItemSprite) this.RequiredTextures.Add((item as GUIItemSprite).SpriteName);
			else if (item is GUIItemAnimation) this.RequiredTextures.Add((item as GUIItemAnimation).SpriteName);
			foreach (GUIItem child in item.Children)
			{
				this.AddRequiredTextures(child);
			}
		}
		
		/// <summary>
		/// Reads one node and, recursively, all its descendants. Record layout: a name string
		/// (length-prefixed, as BinaryReader.ReadString expects), a type byte, type-specific data
		/// per frame, then a 32-bit child count followed by that many child records. Any type value
		/// other than 0 to 3 leaves item null, so setting its Name throws NullReferenceException.
		/// </summary>
		private GUIItem ImportGUI(BinaryReader reader)
		{
			GUIItem item = null;
			string name = reader.ReadString();
			byte type = reader.ReadByte();
			switch (type)
			{
				// Type 0: one 2D affine transform per frame, as six floats read in the order M11,
				// M21, M31, M12, M22, M32.
				case 0x00:
                    item = new GUIItemSingle(this.FrameCount);
					for (int i = 0; i < this.FrameCount; ++i)
					{
                        (item as GUIItemSingle).Transform[i].M11 = reader.ReadSingle();
                        (item as GUIItemSingle).Transform[i].M21 = reader.ReadSingle();
                        (item as GUIItemSingle).Transform[i].M31 = reader.ReadSingle();
                        (item as GUIItemSingle).Transform[i].M12 = reader.ReadSingle();
                        (item as GUIItemSingle).Transform[i].M22 = reader.ReadSingle();
                        (item as GUIItemSingle).Transform[i].M32 = reader.ReadSingle();
					}
					break;
				// Type 1: separate landscape and portrait transforms, interleaved per frame as 12
				// floats, with all six landscape values before the six portrait values.
				case 0x01:
					item = new GUIItemDouble(this.FrameCount);
					for (int i = 0; i < this.FrameCount; ++i)
					{
                        (item as GUIItemDouble).LandscapeTransform[i].M11 = reader.ReadSingle();
                        (item as GUIItemDouble).LandscapeTransform[i].M21 = reader.ReadSingle();
                        (item as GUIItemDouble).LandscapeTransform[i].M31 = reader.ReadSingle();
                        (item as GUIItemDouble).LandscapeTransform[i].M12 = reader.ReadSingle();
                        (item as GUIItemDouble).LandscapeTransform[i].M22 = reader.ReadSingle();
                        (item as GUIItemDouble).LandscapeTransform[i].M32 = reader.ReadSingle();
                        (item as GUIItemDouble).PortraitTransform[i].M11 = reader.ReadSingle();
                        (item as GUIItemDouble).PortraitTransform[i].M21 = reader.ReadSingle();
                        (item as GUIItemDouble).PortraitTransform[i].M31 = reader.ReadSingle();
                        (item as GUIItemDouble).PortraitTransform[i].M12 = reader.ReadSingle();
                        (item as GUIItemDouble).PortraitTransform[i].M22 = reader.ReadSingle();
                        (item as GUIItemDouble).PortraitTransform[i].M32 = reader.ReadSingle();
					}
					break;
                // Type 2: a sprite name and two floats for the constructor, read in parameter
                // order because C# evaluates arguments left to right. Each frame then holds six
                // transform floats and one alpha value; with FrameCount 2 that is 14 floats, or 56
                // bytes, after the name.
                case 0x02:
                    item = new GUIItemSprite(this.FrameCount, reader.ReadString(), reader.ReadSingle(), reader.ReadSingle());
                    for (int i = 0; i < this.FrameCount; ++i)
                    {
                        (item as GUIItemSprite).Transform[i].M11 = reader.ReadSingle();
                        (item as GUIItemSprite).Transform[i].M21 = reader.ReadSingle();
                        (item as GUIItemSprite).Transform[i].M31 = reader.ReadSingle();
                        (item as GUIItemSprite).Transform[i].M12 = reader.ReadSingle();
                        (item as GUIItemSprite).Transform[i].M22 = reader.ReadSingle();
                        (item as GUIItemSprite).Transform[i].M32 = reader.ReadSingle();
                        (item as GUIItemSprite).A[i] = reader.ReadSingle();
                    }
                    break;
                // Type 3: the same header as a sprite, then per frame six transform floats and
                // four vertices of eight floats each (X, Y, U, V, R, G, B, A), which is 38 floats
                // or 152 bytes per frame.
                case 0x03:
                    item = new GUIItemAnimation(this.FrameCount, reader.ReadString(), reader.ReadSingle(), reader.ReadSingle());
                    for (int i = 0; i < this.FrameCount; ++i)
                    {
                        (item as GUIItemAnimation).Transform[i].M11 = reader.ReadSingle();
                        (item as GUIItemAnimation).Transform[i].M21 = reader.ReadSingle();
                        (item as GUIItemAnimation).Transform[i].M31 = reader.ReadSingle();
                        (item as GUIItemAnimation).Transform[i].M12 = reader.ReadSingle();
                        (item as GUIItemAnimation).Transform[i].M22 = reader.ReadSingle();
                        (item as GUIItemAnimation).Transform[i].M32 = reader.ReadSingle();

                        (item as GUIItemAnimation).Vertex0[i].X = reader.ReadSingle();
                        (item as GUIItemAnimation).Vertex0[i].Y = reader.ReadSingle();
                        (item as GUIItemAnimation).Vertex0[i].U = reader.ReadSingle();
                        (item as GUIItemAnimation).Vertex0[i].V = reader.ReadSingle();
                        (item as GUIItemAnimation).Vertex0[i].R = reader.ReadSingle();
                        (item as GUIItemAnimation).Vertex0[i].G = reader.ReadSingle();
                        (item as GUIItemAnimation).Vertex0[i].B = reader.ReadSingle();
                        (item as GUIItemAnimation).Vertex0[i].A = reader.ReadSingle();

                        (item as GUIItemAnimation).Vertex1[i].X = reader.ReadSingle();
                        (item as GUIItemAnimation).Vertex1[i].Y = reader.ReadSingle();
                        (item as GUIItemAnimation).Vertex1[i].U = reader.ReadSingle();
                        (item as GUIItemAnimation).Vertex1[i].V = reader.ReadSingle();
                        (item as GUIItemAnimation).Vertex1[i].R = reader.ReadSingle();
                        (item as GUIItemAnimation).Vertex1[i].G = reader.ReadSingle();
                        (item as GUIItemAnimation).Vertex1[i].B = reader.ReadSingle();
                        (item as GUIItemAnimation).Vertex1[i].A = reader.ReadSingle();

                        (item as GUIItemAnimation).Vertex2[i].X = reader.ReadSingle();
                        (item as GUIItemAnimation).Vertex2[i].Y = reader.ReadSingle();
                        (item as GUIItemAnimation).Vertex2[i].U = reader.ReadSingle();
                        (item as GUIItemAnimation).Vertex2[i].V = reader.ReadSingle();
                        (item as GUIItemAnimation).Vertex2[i].R = reader.ReadSingle();
                        (item as GUIItemAnimation).Vertex2[i].G = reader.ReadSingle();
                        (item as GUIItemAnimation).Vertex2[i].B = reader.ReadSingle();
                        (item as GUIItemAnimation).Vertex2[i].A = reader.ReadSingle();

                        (item as GUIItemAnimation).Vertex3[i].X = reader.ReadSingle();
                        (item as GUIItemAnimation).Vertex3[i].Y = reader.ReadSingle();
                        (item as GUIItemAnimation).Vertex3[i].U = reader.ReadSingle();
                        (item as GUIItemAnimation).Vertex3[i].V = reader.ReadSingle();
                        (item as GUIItemAnimation).Vertex3[i].R = reader.ReadSingle();
                        (item as GUIItemAnimation).Vertex3[i].G = reader.ReadSingle();
                        (item as GUIItemAnimation).Vertex3[i].B = reader.ReadSingle();
                        (item as GUIItemAnimation).Vertex3[i].A = reader.ReadSingle();
                    }
                    break;
			}
			item.Name = name;
			// Children are read right after their parent's data, so the file is a pre-order
			// serialization of the tree.
			int numOfNodes = reader.ReadInt32();
			item.Children = new GUIItem[numOfNodes];
			for (int i = 0;i < numOfNodes; ++i)
			{
				item.Children[i] = this.ImportGUI(reader);
			}
			return item;
		}
		
        /// <summary>
        /// Creates a new GUIHierarchy instance.
        /// </summary>
        /// <returns>New GUIHierarchy instance.</returns>
		public GUIHierarchy CreateHierarchy()
		{
			// Returns a new hierarchy on each call, holding the stored anchors and the result of
			// RootNode.DeepClone rather than RootNode itself.
			return new GUIHierarchy
			{
				PortraitAnchor = this.AnchorPortrait,
				LandscapeAnchor = this.AnchorLandscape,
				RootItem = this.RootNode.DeepClone(),
			};
		}
    }
}
