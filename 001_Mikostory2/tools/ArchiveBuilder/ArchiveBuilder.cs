/*
 * Command-line tool that writes a game data archive holding a minimal readable entry for every
 * resource name the game asks for. Main gathers the Files constants and ExtraNames into a sorted,
 * duplicate-free set, loads an embedded Ogg file, and collects font glyphs from the game's source.
 * It then streams each name through Placeholder, which picks a binary layout by extension.
 * WriteArchive encrypts each entry under its own random key and IV, lists them in an index
 * encrypted under the dictionary key, and writes the base offset, the index and the bodies in that
 * order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace Mikostory2.Tools
{
	/// <summary>
	/// 仮データのアーカイブ mikostory2-win32.dat を書く。ゲームが要求する資源名 (Files の全定数と、
	/// コードが直書きする名前) ごとに、Mirai.Common.Data の読み手が読める最小の中身を入れる。
	/// 形式は Win32ResourceProvider が読むもの: 4 バイトの基準オフセット、辞書の鍵と IV で暗号化した索引、
	/// ファイルごとに乱数の鍵と IV で暗号化した中身。
	/// 使い方: ArchiveBuilder &lt;ゲームのソースのフォルダ&gt; &lt;出力ファイル&gt;
	/// </summary>
	public static class ArchiveBuilder
	{
		/// <summary>
		/// Win32ResourceProvider の dictionaryKey / dictionaryIV と同じ仮の値。
		/// </summary>
		private static readonly byte[] DictionaryKey = new byte[32];
		private static readonly byte[] DictionaryIV = new byte[16];

		/// <summary>
		/// Files にないがコードが要求する名前 (Tasks/System/LogoTask.cs)。
		/// </summary>
		private static readonly string[] ExtraNames = { "gui/menu_taltalin.gui" };

		/// <summary>
		/// コードが SkeletonNodes["..."] で使うボーン。Spine を根に、残りをその子にする (thigh の子に calf)。
		/// </summary>
		private static readonly string[] Bones = { "Spine", "head", "hand_left", "hand_right", "thigh_left", "calf_left", "thigh_right", "calf_right" };

		/// <summary>
		/// コードが Hierarchy[...] や IsHitTest(...) で探す節点の道筋 ({a,b} は展開する)。
		/// 子のない節点はスプライト、ある節点は Single。表にない GUI はスプライトの根 "root" だけ。
		/// </summary>
		private static readonly Dictionary<string, string[]> GuiNodes = new Dictionary<string, string[]>
		{
			{ "gui/title_gui_top.gui", new[] { "root/title/{node_en,node_ja}" } },
			{ "gui/title_gui_center.gui", new[] { "root/controls/{start,continue,load,extras}/{background,node_en,node_ja}" } },
			{ "gui/menu_gui_center.gui", new[] { "root/controls/{continue,save,load,extras}/{background,node_en,node_ja}" } },
			{ "gui/title_gui_bottom.gui", new[] { "root/subtitles/{ja,xx,en}/background" } },
			{ "gui/menu_save.gui", new[] { "root/row_{0,1,2,3}/col_{0,1,2,3}/background", "root/row_controls/{save,load,back}/{background,node_en,node_ja}" } },
			{ "gui/menu_achievements.gui", new[] { "root/row_{0,1,2,3}/col_{0,1,2,3}/{background,achievement}", "root/row_controls/back/{background,node_en,node_ja}" } },
			{ "gui/menu_extras.gui", new[] { "root/controls/{achievements,vr_enable,vr_disable,back}/{background,node_en,node_ja}" } },
			{ "gui/menu.gui", new[] { "root/{button,skip}/{node,background}" } },
			{ "gui/gui_confirm.gui", new[] { "root/border/{border_en,border_ja}", "root/{yes,no}/{background,node_en,node_ja}" } },
		};

		/// <summary>
		/// 根の位置 (Y)。同時に表示する GUI のボタンが重ならないようにずらす。
		/// </summary>
		private static readonly Dictionary<string, float> GuiRootY = new Dictionary<string, float>
		{
			{ "gui/title_gui_top.gui", 250 }, { "gui/title_gui_center.gui", 100 }, { "gui/menu_gui_center.gui", 100 },
			{ "gui/title_gui_bottom.gui", -200 }, { "gui/menu_save.gui", 150 }, { "gui/menu_achievements.gui", 150 },
			{ "gui/menu_extras.gui", 100 }, { "gui/gui_confirm.gui", 60 }, { "gui/menu.gui", 300 },
		};

		/// <summary>
		/// 1x1 の灰色の PNG。テクスチャはすべてこれ。
		/// </summary>
		private static readonly byte[] BlankPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNoaGj4DwAFhAKAU5N0NgAAAABJRU5ErkJggg==");

		public static int Main(string[] args)
		{
			string sourceDirectory = args[0], outputFile = args[1];
			var names = new SortedSet<string>(ResourceNames(), StringComparer.Ordinal);
			byte[] ogg;
			// If the embedded resource silence.ogg is missing, the stream comes back null and
			// CopyTo throws.
			using (var stream = typeof(ArchiveBuilder).Assembly.GetManifestResourceStream("silence.ogg"))
			using (var ms = new MemoryStream())
			{
				stream.CopyTo(ms);
				ogg = ms.ToArray();
			}
			var glyphs = Glyphs(sourceDirectory);

			// WriteArchive materialises this sequence with ToList before creating the output.
			// Entries are therefore built in the set's ordinal order, and an unknown extension
			// aborts before any file is written.
			WriteArchive(outputFile, names.Select(name => new KeyValuePair<string, byte[]>(name, Placeholder(name, names, ogg, glyphs))));
			Console.WriteLine("ArchiveBuilder: {0} files -> {1}", names.Count, outputFile);
			return 0;
		}

		/// <summary>
		/// Files (入れ子のクラスを含む) の文字列定数すべてと ExtraNames。
		/// </summary>
		private static IEnumerable<string> ResourceNames()
		{
			// A depth-first walk over Files and its public nested types. Only public static const
			// string fields count, so readonly or instance strings are skipped.
			var types = new Stack<Type>(new[] { typeof(Files) });
			while (types.Count > 0)
			{
				var type = types.Pop();
				foreach (var nested in type.GetNestedTypes())
					types.Push(nested);
				foreach (var field in type.GetFields(BindingFlags.Public | BindingFlags.Static))
					if (field.IsLiteral && field.FieldType == typeof(string))
						yield return (string)field.GetRawConstantValue();
			}
			foreach (var name in ExtraNames)
				yield return name;
		}

		/// <summary>
		/// 基準オフセット、索引 (件数、各ファイルの名前・基準からの位置・大きさ・鍵・IV) を辞書の鍵で暗号化したもの、
		/// 各ファイルを自分の鍵で暗号化したもの、の順に書く。大きさは暗号化前のもの。
		/// </summary>
		private static void WriteArchive(string outputFile, IEnumerable<KeyValuePair<string, byte[]>> files)
		{
			var index = new MemoryStream();
			var body = new MemoryStream();
			var entries = files.ToList();
			using (var rng = RandomNumberGenerator.Create())
			using (var aes = Aes.Create())
			using (var writer = new BinaryWriter(index, Encoding.UTF8))
			{
				// BinaryWriter stores counts and offsets as 4-byte little-endian integers and
				// names as length-prefixed UTF-8 strings.
				writer.Write((uint)entries.Count);
				foreach (var entry in entries)
				{
					byte[] key = new byte[32], iv = new byte[16];
					rng.GetBytes(key);
					rng.GetBytes(iv);
					writer.Write(entry.Key);
					// The offset within the body area, taken before this entry is appended, so the
					// first entry is at 0 and each later one at the sum of the earlier encrypted
					// lengths.
					writer.Write((uint)body.Position);
					// The encrypted length is larger because Aes.Create defaults to CBC with PKCS7
					// padding, which pads up to the next 16-byte boundary. So 100 bytes become
					// 112, and 16 become 32.
					writer.Write((uint)entry.Value.Length);
					writer.Write(key);
					writer.Write(iv);
					byte[] encrypted = Encrypt(aes, key, iv, entry.Value);
					body.Write(encrypted, 0, encrypted.Length);
				}
				writer.Flush();
				byte[] encryptedIndex = Encrypt(aes, DictionaryKey, DictionaryIV, index.ToArray());

				Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(outputFile)));
				using (var output = new FileStream(outputFile, FileMode.Create, FileAccess.Write))
				{
					// The base offset is where the bodies begin: this 4-byte field plus the
					// encrypted index. An index of 1008 encrypted bytes puts the first body at
					// 1012.
					output.Write(BitConverter.GetBytes((uint)(4 + encryptedIndex.Length)), 0, 4);
					output.Write(encryptedIndex, 0, encryptedIndex.Length);
					body.WriteTo(output);
				}
			}
		}

		private static byte[] Encrypt(SymmetricAlgorithm aes, byte[] key, byte[] iv, byte[] data)
		{
			using (var transform = aes.CreateEncryptor(key, iv))
				return transform.TransformFinalBlock(data, 0, data.Length);
		}

		/// <summary>
		/// 名前の拡張子 (BaseTask.LoadResource の対応) に合う仮の中身。
		/// </summary>
		private static byte[] Placeholder(string name, ICollection<string> names, byte[] ogg, ICollection<char> glyphs)
		{
			// Texture, audio and script entries are returned directly; every other type is written
			// through a BinaryWriter in the second switch.
			switch (Path.GetExtension(name))
			{
				case ".tex":
					return BlankPng;
				case ".sfx":
				case ".bfx":
				case ".voc":
				case ".bgm":
					return ogg;
				case ".s":
					return Encoding.UTF8.GetBytes(ScriptText(name, names));
			}
			var ms = new MemoryStream();
			using (var w = new BinaryWriter(ms, Encoding.UTF8))
			{
				switch (Path.GetExtension(name))
				{
					case ".ta":
						// Texture named like the atlas; one sprite named after the atlas, covering it all.
						w.Write(Path.ChangeExtension(name, ".tex"));
						// BinaryWriter writes an int as 4 bytes, so this count and those below are
						// Int32 values, unlike the byte and ushort fields of .fnm.
						w.Write(1);
						w.Write(Path.GetFileNameWithoutExtension(name));
						w.Write(false);
						w.Write(0f); w.Write(0f); w.Write(1f); w.Write(1f);
						break;
					case ".gui":
						WriteGui(w, name);
						break;
					case ".fnm":
						// Every glyph uses the same box of page 0; ASCII half width.
						w.Write((byte)0);
						// The count is a ushort. Each glyph record is 9 bytes: the code, a page
						// byte, two ushort coordinates, then width and height bytes. 'A' (0x41)
						// gets width 16, and any character from 0x80 up gets 32.
						w.Write((ushort)glyphs.Count);
						foreach (char c in glyphs)
						{
							w.Write((ushort)c); w.Write((byte)0); w.Write((ushort)0); w.Write((ushort)0);
							w.Write((byte)(c < 0x80 ? 16 : 32)); w.Write((byte)32);
						}
						break;
					// The integer after each matrix is a child count. This yields Spine with five
					// children and a calf under each thigh, and the final 0 follows the whole
					// tree.
					case ".ks":
						w.Write(1);
						w.Write(Bones[0]);
						WriteIdentity(w);
						w.Write(5);
						foreach (var bone in new[] { "head", "hand_left", "hand_right" })
						{
							w.Write(bone); WriteIdentity(w); w.Write(0);
						}
						foreach (var side in new[] { "left", "right" })
						{
							w.Write("thigh_" + side); WriteIdentity(w); w.Write(1);
							w.Write("calf_" + side); WriteIdentity(w); w.Write(0);
						}
						w.Write(0);
						break;
					case ".km":
					case ".sm":
						WriteModel(w, name, names, Path.GetExtension(name) == ".km");
						break;
					case ".ka":
						// Two identical frames at 30 fps for every bone.
						w.Write(30f); w.Write(2); w.Write(Bones.Length);
						foreach (var bone in Bones)
						{
							// Two identity matrices per bone, one for each of the 2 frames written
							// above.
							w.Write(bone); WriteIdentity(w); WriteIdentity(w);
						}
						break;
					case ".st":
						// One row per voice: the voice file name without extension, for two seconds at 60 fps.
						var voices = names.Where(n => n.StartsWith("voice/") && n.EndsWith(".voc")).Select(Path.GetFileNameWithoutExtension).ToList();
						w.Write(voices.Count);
						foreach (var voice in voices)
						{
							// Each row repeats the voice name; with no voice names in the set, the
							// file holds only a count of 0.
							w.Write(voice); w.Write(1); w.Write(0); w.Write(120); w.Write(voice);
						}
						break;
					default:
						throw new NotSupportedException(name);
				}
			}
			return ms.ToArray();
		}

		/// <summary>
		/// 仮の台本 (ScriptedPart の 1 行 1 動作の形式): 画面を明るくし、その場面の楓の最初の声があれば
		/// 読み込んで再生し (字幕が出る)、終わる。
		/// </summary>
		private static string ScriptText(string name, ICollection<string> names)
		{
			// For scripts/a01.s the prefix is voice/a01-, and the ordinally first matching -K.voc
			// name wins. Its full resource name, folder and extension included, goes into both
			// script lines.
			string voice = names.Where(n => n.StartsWith("voice/" + Path.GetFileNameWithoutExtension(name) + "-") && n.EndsWith("-K.voc")).OrderBy(n => n, StringComparer.Ordinal).FirstOrDefault();
			string text = "# " + name + " (placeholder)\nfader FadeIn next\n";
			if (voice != null)
			{
				text += "kaede PreloadVoices " + voice + "\nkaede PlayVoice " + voice + " null next\n";
			}
			return text;
		}

		private static void WriteIdentity(BinaryWriter w)
		{
			// Ones fall where i % 5 == 0, at 0, 5, 10 and 15, which is the diagonal of a row-major
			// 4x4 matrix.
			for (int i = 0; i < 16; i++)
				w.Write(i % 5 == 0 ? 1f : 0f);
		}

		/// <summary>
		/// 小さな三角形 1 つ。.km は Spine に重み 1 で付く。テクスチャの名前 (TextureDictionary の鍵) は、
		/// 同じフォルダの .tex のうちモデル名の頭に一致する最長のもの、なければ character_komono。
		/// </summary>
		private static void WriteModel(BinaryWriter w, string name, ICollection<string> names, bool skinned)
		{
			string folder = Path.GetDirectoryName(name).Replace('\\', '/') + "/";
			string model = Path.GetFileNameWithoutExtension(name).ToLowerInvariant();
			// Compares the lowercased model name with each .tex file name under the folder,
			// subfolders included, and takes the longest match. For model body_arm, with textures
			// body and body_arm, body_arm wins, while body_leg falls back to body.
			string texture = names.Where(n => n.StartsWith(folder, StringComparison.Ordinal) && n.EndsWith(".tex", StringComparison.Ordinal))
				.Select(Path.GetFileNameWithoutExtension)
				.Where(t => model == t || model.StartsWith(t + "_", StringComparison.Ordinal))
				.OrderByDescending(t => t.Length).FirstOrDefault() ?? "character_komono";

			WriteIdentity(w);
			// The bone count comes first, then a bone name and matrix for .km only, so .sm models
			// carry no bones and no per-vertex index or weight.
			w.Write(skinned ? 1 : 0);
			if (skinned)
			{
				w.Write(Bones[0]);
				WriteIdentity(w);
			}
			int influences = skinned ? 1 : 0;
			w.Write(influences);
			w.Write(3);
			// Each vertex holds a position, a +Z normal and a texture coordinate equal to its x
			// and y, so the triangle spans 0.01 units.
			foreach (var p in new[] { new[] { 0f, 0f }, new[] { 0.01f, 0f }, new[] { 0f, 0.01f } })
			{
				w.Write(p[0]); w.Write(p[1]); w.Write(0f);
				w.Write(0f); w.Write(0f); w.Write(1f);
				w.Write(p[0]); w.Write(p[1]);
				if (skinned)
				{
					w.Write(0); w.Write(1f);
				}
			}
			for (int i = 0; i < 8; i++)
				w.Write(1f);
			w.Write(texture);
		}

		private class GuiNode
		{
			public string Name;
			public List<GuiNode> Children = new List<GuiNode>();
		}

		/// <summary>
		/// 向き Center、1 フレーム (talk.gui は向き 36 通りで 36 フレーム)。スプライトは 150x50 で、
		/// gui/ 直下の GUI は gui.ta の "gui"、gui/xxx/ の GUI は xxx.ta の "xxx" を使う。部品選択の GUI の根は "part"。
		/// Single の節点は兄弟の中の順に 60 ずつ下へ (col_n は 160 ずつ右へ) ずらす。
		/// </summary>
		private static void WriteGui(BinaryWriter w, string name)
		{
			string folder = Path.GetDirectoryName(name).Replace('\\', '/');
			string sprite = folder.Substring(folder.LastIndexOf('/') + 1);
			string[] paths;
			// GUI files absent from GuiNodes get a lone node, root under gui/ and part in
			// subfolders, which is written as a sprite because it has no children.
			if (!GuiNodes.TryGetValue(name, out paths))
				paths = new[] { folder == "gui" ? "root" : "part" };
			var root = new GuiNode { Name = paths[0].Split('/')[0] };
			foreach (var path in paths.SelectMany(Expand))
			{
				var node = root;
				// The first segment is the root itself. Later segments reuse an existing child of
				// the same name, so expanded paths that share a prefix build one tree in
				// first-seen order.
				foreach (var part in path.Split('/').Skip(1))
				{
					var child = node.Children.FirstOrDefault(c => c.Name == part);
					if (child == null)
						node.Children.Add(child = new GuiNode { Name = part });
					node = child;
				}
			}
			short frames = (short)(name == "gui/talk.gui" ? 36 : 1);
			float rootY;
			GuiRootY.TryGetValue(name, out rootY);

			w.Write((byte)0); w.Write((byte)0); w.Write(frames);
			WriteGuiNode(w, root, sprite, frames, 0, rootY);
		}

		private static void WriteGuiNode(BinaryWriter w, GuiNode node, string sprite, int frames, float x, float y)
		{
			bool isSprite = node.Children.Count == 0;
			w.Write(node.Name);
			w.Write((byte)(isSprite ? 2 : 0));
			if (isSprite)
			{
				// Type 2 nodes carry the sprite name and a 150 by 50 size; type 0 nodes carry
				// neither.
				w.Write(sprite); w.Write(150f); w.Write(50f);
			}
			for (int i = 0; i < frames; i++)
			{
				// Six floats per frame, with x third and y sixth; sprites add a seventh float of
				// 1.
				w.Write(1f); w.Write(0f); w.Write(x); w.Write(0f); w.Write(1f); w.Write(y);
				if (isSprite)
					w.Write(1f);
			}
			w.Write(node.Children.Count);
			for (int i = 0; i < node.Children.Count; i++)
			{
				var child = node.Children[i];
				bool column = child.Name.StartsWith("col_");
				bool inner = child.Children.Count > 0;
				// Offsets use the child's index among all its siblings and apply only to children
				// that have children of their own. In menu_save.gui the rows get y 0, -60, -120
				// and -180 and row_controls gets -240. A row's col_0 to col_3 get x -240, -80, 80
				// and 240.
				WriteGuiNode(w, child, sprite, frames, inner && column ? 160 * i - 240 : 0, inner && !column ? -60 * i : 0);
			}
		}

		/// <summary>
		/// "a/{b,c}/d" を "a/b/d" と "a/c/d" に展開する。
		/// </summary>
		private static IEnumerable<string> Expand(string path)
		{
			var match = Regex.Match(path, @"\{([^}]*)\}");
			if (!match.Success)
				return new[] { path };
			// Only the first brace group is split, and each result is expanded again. So
			// root/{a,b}/{c,d} gives a/c, a/d, b/c and b/d under root, in that order.
			return match.Groups[1].Value.Split(',').SelectMany(part =>
				Expand(path.Substring(0, match.Index) + part + path.Substring(match.Index + match.Length)));
		}

		/// <summary>
		/// フォントに入れる文字: ASCII の表示文字と、ゲームのソースの文字列リテラルにある文字。
		/// </summary>
		private static ICollection<char> Glyphs(string sourceDirectory)
		{
			// Range(0x20, 0x5F) yields the 95 codes from 0x20 to 0x7E.
			var chars = new SortedSet<char>(Enumerable.Range(0x20, 0x5F).Select(c => (char)c));
			// A literal is double-quoted text without line breaks. Escapes are not decoded, so a
			// backslash and the character after it are added as written, and surrogate halves are
			// left out.
			foreach (var file in Directory.GetFiles(sourceDirectory, "*.cs", SearchOption.AllDirectories))
				foreach (Match literal in Regex.Matches(File.ReadAllText(file), @"""(?:[^""\\\r\n]|\\.)*"""))
					foreach (char c in literal.Value)
						if (c >= 0x20 && !char.IsSurrogate(c))
							chars.Add(c);
			return chars;
		}
	}
}
