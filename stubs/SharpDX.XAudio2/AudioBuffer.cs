// Stand-in for SharpDX.XAudio2's AudioBuffer (the package is not served here): the PCM data and
// play/loop region of one submitted buffer.
using System;

namespace SharpDX.XAudio2
{
    /// <summary>
    /// Flags of a submitted buffer.
    /// </summary>
    [Flags]
    public enum BufferFlags
    {
        None = 0,
        EndOfStream = 0x40
    }

    /// <summary>
    /// One block of PCM data. Regions are in samples: PlayLength 0 plays to the end of the data,
    /// LoopLength 0 loops to the end of the played region, LoopCount 255 loops forever.
    /// </summary>
    public class AudioBuffer
    {
        public const int LoopInfinite = 255;

        public BufferFlags Flags { get; set; }
        public int AudioBytes { get; set; }
        public DataStream Stream { get; set; }
        public int PlayBegin { get; set; }
        public int PlayLength { get; set; }
        public int LoopBegin { get; set; }
        public int LoopLength { get; set; }
        public int LoopCount { get; set; }
    }
}
