/*
 * Loads resources straight from files under a base directory. BeginLoad opens the named file and
 * reads all of it asynchronously into a buffer of the file's length. The completion callback
 * converts the bytes by resource type, stores the result in the entry's IntermediateData and
 * reports FinishedLoading.
 */
using System;
using System.IO;
using System.Text;
using Mirai.Common.Resources;
using Mirai.Win32.Audio;
using Mirai.Common.Util;
using Mirai.Common.Data;

namespace Mirai.Win32.Resources
{
    public sealed class DirectResourceProvider : ResourceProvider
    {
        private readonly string BaseDirectory;

        public DirectResourceProvider(string baseDirectory)
        {
            BaseDirectory = baseDirectory;
        }

        protected override void BeginLoad(ResourceEntry entry)
        {
            // Entry names are relative to the base directory, and a missing file throws here,
            // synchronously, before any read starts.
            FileStream stream = new FileStream(Path.Combine(BaseDirectory, entry.Name), FileMode.Open, FileAccess.Read);
            byte[] buffer = new byte[stream.Length];
            // The callback captures the stream and buffer, so the stream stays open until the read
            // completes. The callback converts the data and signals completion, and only then
            // disposes the stream.
            AsyncCallback call_back = delegate(IAsyncResult asyncResult)
            {
                stream.EndRead(asyncResult);
                entry.IntermediateData = PreprocessBuffer(buffer, entry.Type);
                FinishedLoading(entry);
                stream.Dispose();
            };
            stream.BeginRead(buffer, 0, (int)stream.Length, call_back, null);
        }

        /// <summary>
        /// Turns raw file bytes into the object stored for the entry; textures and binary data stay
        /// as raw bytes, audio is decoded, structured types are parsed from a memory stream, and
        /// text is read as UTF-8.
        /// </summary>
        private object PreprocessBuffer(byte[] buffer, ResourceType type)
        {
            switch (type)
            {
                // Binary Data
                case ResourceType.Texture:
                case ResourceType.Binary:
                    return buffer;
                case ResourceType.SFX:
                case ResourceType.BGM:
                    return OggDecoder.Decode(buffer);

                // Structures
                case ResourceType.Skeleton:
                    // Each parser reads from a memory stream over the buffer, and that stream is
                    // disposed as soon as the constructor returns, so a parser must finish reading
                    // inside its constructor, as TextureAtlas does.
                    using (MemoryStream stream = new MemoryStream(buffer))
                        return new Skeleton(stream);
                case ResourceType.SkeletonModel:
                case ResourceType.StaticModel:
                    using (MemoryStream stream = new MemoryStream(buffer))
                        return new Model(stream);
                case ResourceType.Motion:
                    using (MemoryStream stream = new MemoryStream(buffer))
                        return new Motion(stream);
                case ResourceType.GUI:
                    using (MemoryStream stream = new MemoryStream(buffer))
                        return new GUIFile(stream);
                case ResourceType.Atlas:
                    using (MemoryStream stream = new MemoryStream(buffer))
                        return new TextureAtlas(stream);
                case ResourceType.FontMapping:
                    using (MemoryStream stream = new MemoryStream(buffer))
                        return new FontMapping(stream);
                case ResourceType.Subtitles:
                    using (MemoryStream stream = new MemoryStream(buffer))
                        return new Subtitles(stream);

                case ResourceType.Text:
                    return Encoding.UTF8.GetString(buffer);
            }
            // Any type without a case fails here, inside the completion callback, so
            // FinishedLoading is not called for that entry.
            throw new NotSupportedException();
        }
    }
}
