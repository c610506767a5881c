/*
 * Decodes a whole in-memory Ogg Vorbis file through NVorbis. It reads interleaved float samples in
 * chunks of 4096 frames and packs each one as a signed 16-bit little-endian value. It then wraps
 * the bytes with the stream's sample rate and channel count.
 */
using System;
using System.IO;
using NVorbis;

namespace Mirai.Win32.Audio
{
    /// <summary>
    /// Ogg Vorbis のファイルを 16 ビットの PCM データに変換する。
    /// </summary>
    public static class OggDecoder
    {
        /// <summary>
        /// Ogg Vorbis のファイル全体をデコードして PCMAudioData を返す。
        /// </summary>
        public static object Decode(byte[] data)
        {
            using (var reader = new VorbisReader(new MemoryStream(data), true))
            {
                var output = new MemoryStream();
                var samples = new float[4096 * reader.Channels];
                int count;
                while ((count = reader.ReadSamples(samples, 0, samples.Length)) > 0)
                {
                    for (int i = 0; i < count; i++)
                    {
                        // Clamped to ±1 and scaled by 32767 with truncation, so 0.5 becomes 16383
                        // and -1.0 becomes -32767.
                        short value = (short)(Math.Max(-1.0f, Math.Min(1.0f, samples[i])) * short.MaxValue);
                        output.WriteByte((byte)value);
                        output.WriteByte((byte)(value >> 8));
                    }
                }

                return new PCMAudioData(reader.SampleRate, 16, reader.Channels, output.ToArray());
            }
        }
    }
}
