// Stand-in for SharpDX.XAudio2's SourceVoice (the package is not served here): a silent voice
// whose buffers count as played once their length in time has passed while it was started.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using SharpDX.Multimedia;

namespace SharpDX.XAudio2
{
    /// <summary>
    /// What a source voice is doing.
    /// </summary>
    public class VoiceState
    {
        /// <summary>
        /// Buffers submitted and not yet played through, including the one playing.
        /// </summary>
        public int BuffersQueued { get; set; }
    }

    /// <summary>
    /// A voice playing a queue of PCM buffers in one format. Nothing is heard: each buffer is
    /// held for as long as it would play (forever for an infinite loop), counting only the time
    /// the voice is started.
    /// </summary>
    public class SourceVoice : IDisposable
    {
        private readonly WaveFormat format;
        private readonly Queue<TimeSpan> buffers = new Queue<TimeSpan>();
        private readonly Stopwatch clock = new Stopwatch();
        /// <summary>
        /// Play time already spent on the buffer at the head of the queue.
        /// </summary>
        private TimeSpan position = TimeSpan.Zero;

        public SourceVoice(XAudio2 device, WaveFormat sourceFormat)
        {
            format = sourceFormat;
        }

        public VoiceState State
        {
            get
            {
                Advance();
                return new VoiceState { BuffersQueued = buffers.Count };
            }
        }

        public void Start()
        {
            Advance();
            clock.Start();
        }

        public void Stop()
        {
            Advance();
            clock.Stop();
        }

        public void SubmitSourceBuffer(AudioBuffer buffer)
        {
            Advance();
            buffers.Enqueue(Duration(buffer));
        }

        /// <summary>
        /// Drops the queued buffers, except the one playing while the voice is started.
        /// </summary>
        public void FlushSourceBuffers()
        {
            Advance();
            bool keepPlaying = clock.IsRunning && buffers.Count > 0;
            TimeSpan playing = keepPlaying ? buffers.Peek() : TimeSpan.Zero;
            buffers.Clear();
            if (keepPlaying)
            {
                buffers.Enqueue(playing);
            }
            else
            {
                position = TimeSpan.Zero;
            }
        }

        public void SetVolume(float volume)
        {
        }

        public void SetOutputMatrix(int sourceChannels, int destinationChannels, float[] levelMatrix)
        {
        }

        public void DestroyVoice()
        {
            clock.Reset();
            buffers.Clear();
            position = TimeSpan.Zero;
        }

        public void Dispose()
        {
            DestroyVoice();
        }

        /// <summary>
        /// Counts the time played since the last call against the queue, removing the buffers it
        /// covers.
        /// </summary>
        private void Advance()
        {
            TimeSpan played = position + clock.Elapsed;
            while (buffers.Count > 0 && played >= buffers.Peek())
            {
                played -= buffers.Dequeue();
            }
            position = buffers.Count > 0 ? played : TimeSpan.Zero;
            if (clock.IsRunning)
            {
                clock.Restart();
            }
            else
            {
                clock.Reset();
            }
        }

        /// <summary>
        /// How long the buffer plays in this voice's format, loops included.
        /// </summary>
        private TimeSpan Duration(AudioBuffer buffer)
        {
            if (buffer.LoopCount == AudioBuffer.LoopInfinite)
            {
                return TimeSpan.MaxValue;
            }
            long playLength = buffer.PlayLength > 0 ? buffer.PlayLength : buffer.AudioBytes / format.BlockAlign - buffer.PlayBegin;
            long loopLength = buffer.LoopLength > 0 ? buffer.LoopLength : buffer.PlayBegin + playLength - buffer.LoopBegin;
            long samples = playLength + buffer.LoopCount * loopLength;
            return TimeSpan.FromTicks(samples * TimeSpan.TicksPerSecond / format.SampleRate);
        }
    }
}
