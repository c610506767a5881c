/*
 * Loads game resources from a single archive file. The constructor reads its dictionary: a plain
 * 4-byte base offset followed by an AES-encrypted list that gives each file name an offset
 * relative to that base, a size, and its own 32-byte key and 16-byte IV. BeginLoad opens the
 * archive afresh for each request and decrypts the entry's bytes asynchronously, and
 * PreprocessBuffer turns them into an intermediate object before FinishedLoading queues it for the
 * base class's Update.
 */
namespace Mirai.Win32.Resources
{
    using System;
    using System.Collections.Generic;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Security.Cryptography;
    using System.Text;
    using Mirai.Common;
    using Mirai.Common.Data;
    using Mirai.Common.Resources;
    using Mirai.Win32.Audio;

    /// <summary>
    /// Provides an implementation of <see cref="ResourceProvider"/> that is backed by game
    /// resource files on disk.
    /// </summary>
    public sealed class Win32ResourceProvider : ResourceProvider
    {
        private const int BlockBitSize = 128;
        private const int KeyBitSize = 256;

        private const string FilePath = "mikostory2-win32.dat";
        private static readonly byte[] dictionaryKey = new byte[32];
        private static readonly byte[] dictionaryIV = new byte[16];
        private static readonly RandomNumberGenerator RandomSource = RandomNumberGenerator.Create();
        private static readonly SymmetricAlgorithm Algorithm = Aes.Create();

        /// <summary>
        /// Maps each archive file name to where its encrypted bytes start and how to decrypt them;
        /// filled once by LoadDictionary.
        /// </summary>
        private Dictionary<string, FileEntry> FileEntries;
        private class FileEntry
        {
            public uint Offset { get; private set; }
            public uint Size { get; private set; }
            public byte[] Key { get; private set; }
            public byte[] IV { get; private set; }
            public FileEntry(uint offset, uint size, byte[] key, byte[] iv)
            {
                Offset = offset;
                Size = size;
                Key = key;
                IV = iv;
            }
        }

        public Win32ResourceProvider()
        {
            this.FileEntries = new Dictionary<string, FileEntry>();
            LoadDictionary();
        }

        private void LoadDictionary()
        {
            using (var fs = new FileStream(FilePath, FileMode.Open, FileAccess.Read))
            {
                byte[] compOffsetBytes = new byte[4];
                fs.Read(compOffsetBytes, 0, 4);
                // Stored offsets are relative, so this base is added to each; a base of 4096 and a
                // stored offset of 100 give an absolute position of 4196.
                uint compOffset = BitConverter.ToUInt32(compOffsetBytes, 0);
                // A CryptographicException or IOException while reading ends the dictionary load
                // without an error, keeping the entries added before it.
                try
                {
                    // Decryption continues from position 4, right after the plain offset, and
                    // yields an entry count followed by that many records laid out as read below.
                    using (var crypto = new CryptoStream(
                        fs, Algorithm.CreateDecryptor(dictionaryKey, dictionaryIV), CryptoStreamMode.Read))
                    using (var reader = new BinaryReader(crypto, Encoding.UTF8))
                    {
                        uint count = reader.ReadUInt32();
                        for (int i = 0; i < count; i++)
                        {
                            // BinaryReader.ReadString reads a length-prefixed UTF-8 string.
                            string filename = reader.ReadString();
                            uint offset = reader.ReadUInt32() + compOffset;
                            uint size = reader.ReadUInt32();
                            byte[] fileKey = reader.ReadBytes(32);
                            byte[] fileIV = reader.ReadBytes(16);
                            FileEntries.Add(filename, new FileEntry(offset, size, fileKey, fileIV));
                        }
                        crypto.FlushFinalBlock();
                    }
                }
                catch (CryptographicException) { }
                catch (IOException) { }
            }
        }

        protected override void BeginLoad(ResourceEntry entry)
        {
            // Each load opens its own stream so concurrent reads keep separate positions; the
            // completion callback disposes it.
            FileStream stream = new FileStream(FilePath, FileMode.Open, FileAccess.Read);
            // A name missing from the dictionary throws KeyNotFoundException here, before any read
            // starts.
            var fe = FileEntries[entry.Name];
            stream.Seek(fe.Offset, SeekOrigin.Begin);
            var crypto = new CryptoStream(stream, Algorithm.CreateDecryptor(fe.Key, fe.IV), CryptoStreamMode.Read);
            // Size is the number of decrypted bytes read into the buffer.
            var buffer = new byte[fe.Size];
            // The callback can run away from the calling thread, so it only fills IntermediateData
            // and hands the entry to FinishedLoading, whose lock guards the hand-off.
            crypto.BeginRead(buffer, 0, (int)fe.Size, asyncResult =>
            {
                crypto.EndRead(asyncResult);
                entry.IntermediateData = PreprocessBuffer(buffer, entry.Type);
                this.FinishedLoading(entry);
                stream.Dispose();
            }, null);
        }

        /// <summary>
        /// Textures and binary data stay raw bytes, audio is decoded from Ogg, structured types are
        /// parsed from a memory stream over the buffer and text is decoded as UTF-8; any other type
        /// throws NotSupportedException.
        /// </summary>
        private object PreprocessBuffer(byte[] buffer, ResourceType type)
        {
            object result;
            switch (type)
            {
                case ResourceType.Texture:
                case ResourceType.Binary:
                    return buffer;

                case ResourceType.SFX:
                case ResourceType.BGM:
                    return OggDecoder.Decode(buffer);

                case ResourceType.Skeleton:
                    using (var ms = new MemoryStream(buffer))
                        result = new Skeleton(ms);

                    break;

                case ResourceType.SkeletonModel:
                case ResourceType.StaticModel:
                    using (var ms = new MemoryStream(buffer))
                        result = new Model(ms);

                    break;

                case ResourceType.Motion:
                    using (var ms = new MemoryStream(buffer))
                        result = new Motion(ms);

                    break;

                case ResourceType.GUI:
                    using (var ms = new MemoryStream(buffer))
                        result = new GUIFile(ms);

                    break;

                case ResourceType.Atlas:
                    using (var ms = new MemoryStream(buffer))
                        result = new TextureAtlas(ms);

                    break;

                case ResourceType.FontMapping:
                    using (var ms = new MemoryStream(buffer))
                        result = new FontMapping(ms);

                    break;

                case ResourceType.Subtitles:
                    using (var ms = new MemoryStream(buffer))
                        result = new Subtitles(ms);

                    break;

                case ResourceType.Text:
                    return Encoding.UTF8.GetString(buffer);

                default:
                    throw new NotSupportedException();
            }

            return result;
        }
    }
}
