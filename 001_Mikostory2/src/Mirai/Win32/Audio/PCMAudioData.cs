/*
 * Carries raw PCM bytes with their sample rate, bit depth and channel count; XAudio2AudioProvider
 * builds its WaveFormat and audio buffer from these fields.
 */
using System;

namespace Mirai.Win32.Audio
{
    public class PCMAudioData
    {
        public int SamplingRate { get; set; }
        public int BitsPerChannel { get; set; }
        public int Channels { get; set; }
        public Byte[] PCMData { get; set; }

        public PCMAudioData(int samplingRate, int bitsPerChannel, int channels, Byte[] pcmData)
        {
            this.SamplingRate = samplingRate;
            this.BitsPerChannel = bitsPerChannel;
            this.Channels = channels;
            this.PCMData = pcmData;
        }
    }
}
