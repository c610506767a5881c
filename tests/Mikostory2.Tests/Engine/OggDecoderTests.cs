/*
 * Decodes a short Ogg Vorbis file placed beside the test binaries and checks the PCM format and
 * length. A mono 16-bit sample takes two bytes, so 400 samples make 800 bytes.
 */
using System;
using System.IO;
using System.Linq;
using Mirai.Win32.Audio;
using Xunit;

namespace Mikostory2.Tests
{
    /// <summary>
    /// OggDecoder が試験データの短い Ogg Vorbis (8 kHz・モノラル・440 Hz を 400 標本) を 16 ビット PCM にすることを確かめる。
    /// </summary>
    public class OggDecoderTests
    {
        [Fact]
        public void Decode_GivesSixteenBitPcmOfTheWholeStream()
        {
            // The path is built from the base directory, so the test does not depend on the
            // current working directory.
            var data = File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "short.ogg"));

            var pcm = (PCMAudioData)OggDecoder.Decode(data);

            Assert.Equal(8000, pcm.SamplingRate);
            Assert.Equal(1, pcm.Channels);
            Assert.Equal(16, pcm.BitsPerChannel);
            Assert.Equal(400 * 2, pcm.PCMData.Length);
            // 正弦波なので、リトルエンディアンの標本に大きな正負の値が現れる。
            var samples = Enumerable.Range(0, 400).Select(i => BitConverter.ToInt16(pcm.PCMData, i * 2)).ToArray();
            Assert.True(samples.Max() > 10000 && samples.Min() < -10000);
        }
    }
}
