/*
 * Plays PCM audio through XAudio2. Initialize creates the device and mastering voice, and each
 * play wraps a PCMAudioData in a new source voice fed by a single buffer. Loading is a
 * pass-through, so the loaded BGM or SFX object is the PCMAudioData itself, and unloading does
 * nothing. Music uses one slot that SetBGM replaces, while each PlaySFX call gets a new object key
 * into SFXEntries. Update has to be called regularly to destroy effect voices whose buffer has
 * finished, and per-entry paused flags keep PauseAll from resuming sounds that were paused one by
 * one.
 */
using System;
using System.Collections.Generic;
using Mirai.Common.Audio;

using SharpDX.XAudio2;
using SharpDX.IO;
using SharpDX.Multimedia;
using SharpDX;

namespace Mirai.Win32.Audio
{
    public sealed class XAudio2AudioProvider : AudioProvider
    {
        /// <summary>
        /// Ties one playing sound's buffer to its source voice. outputMatrix is created lazily by
        /// SetSFXParameters, and paused records an explicit PauseBGM or PauseSFX, not a PauseAll.
        /// </summary>
        private class AudioEntry
        {
            public AudioBuffer audioBuffer;
            public SourceVoice sourceVoice;
            public float[] outputMatrix;
            public bool paused;

            public AudioEntry()
            {
                this.audioBuffer = null;
                this.sourceVoice = null;
                this.outputMatrix = null;
                this.paused = false;
            }
        }

        private XAudio2 XAudio2Device { get; set; }
        private MasteringVoice MasteringVoice { get; set; }
        /// <summary>
        /// Keyed by new Object instances made in PlaySFX, so handles compare by reference, and a
        /// handle stops working once StopSFX or Update removes its entry.
        /// </summary>
        private Dictionary<Object, AudioEntry> SFXEntries { get; set; }
        private AudioEntry BGMEntry { get; set; }

        public XAudio2AudioProvider()
            : base()
        {
            this.SFXEntries = new Dictionary<object,AudioEntry>();
            this.BGMEntry = null;
        }

        /// <summary>
        /// PlayAudio builds source voices on XAudio2Device, so this has to have run before any
        /// sound is played.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();

            this.XAudio2Device = new XAudio2();
            this.MasteringVoice = new MasteringVoice(this.XAudio2Device);
        }

        public override object LoadBGM(object intermediateData)
        {
            return intermediateData;
        }

        public override void UnloadBGM(object bgm)
        {
        }

        public override void SetBGM(object bgm)
        {
            // The current track is stopped, destroyed and disposed along with its data stream
            // before the new one starts; passing null just ends the music.
            if (this.BGMEntry != null)
            {
                this.BGMEntry.sourceVoice.Stop();
                this.BGMEntry.sourceVoice.DestroyVoice();
                this.BGMEntry.sourceVoice.Dispose();
                this.BGMEntry.audioBuffer.Stream.Dispose();
                this.BGMEntry = null;
            }
            if (bgm != null)
            {
                this.BGMEntry = this.PlayAudio(bgm, true);
                // PlayAudio starts voices at volume 0, so this sets the audible level; with the
                // default global factor the track plays at 0.08.
                this.SetBGMVolume(1.0f);
            }
        }

        public override void PauseBGM(bool pause)
        {
            if (this.BGMEntry == null)
                return;

            this.BGMEntry.paused = pause;
            if (pause)
                this.BGMEntry.sourceVoice.Stop();
            else
                this.BGMEntry.sourceVoice.Start();
        }

        public override void SetBGMVolume(float volume)
        {
            if (this.BGMEntry == null)
                return;

            // Example: volume 0.5 with GlobalBGMVolume 0.08 gives 0.04. The global factor is read
            // only here, so changing it affects the current track only after the next SetBGMVolume
            // call.
            this.BGMEntry.sourceVoice.SetVolume(volume * this.GlobalBGMVolume);
        }

        public override object LoadSFX(object intermediateData)
        {
            return intermediateData;
        }

        public override void UnloadSFX(object sfx)
        {
        }

        public override object PlaySFX(object sfx, bool loop)
        {
            AudioEntry audioEntry = this.PlayAudio(sfx, loop);
            // A new key per call lets the same PCMAudioData play several times at once. The voice
            // stays silent until SetSFXParameters sets its volume.
            Object key = new Object();
            this.SFXEntries.Add(key, audioEntry);
            return key;
        }

        public override void PauseSFX(object sfxEntry, bool pause)
        {
            // Handles that were stopped or expired in Update are ignored.
            if (this.SFXEntries.ContainsKey(sfxEntry) == false)
                return;

            this.SFXEntries[sfxEntry].paused = pause;
            if (pause)
                this.SFXEntries[sfxEntry].sourceVoice.Stop();
            else
                this.SFXEntries[sfxEntry].sourceVoice.Start();
        }

        public override void StopSFX(object sfxEntry)
        {
            if (this.SFXEntries.ContainsKey(sfxEntry) == false)
                return;

            this.SFXEntries[sfxEntry].sourceVoice.Stop();
            this.SFXEntries[sfxEntry].sourceVoice.DestroyVoice();
            this.SFXEntries[sfxEntry].sourceVoice.Dispose();
            this.SFXEntries[sfxEntry].audioBuffer.Stream.Dispose();
            this.SFXEntries.Remove(sfxEntry);
        }

        public override void SetSFXParameters(object sfxEntry, float volume, float pan)
        {
            // The global factor is applied before the lookup; unknown handles are ignored.
            volume *= this.GlobalSFXVolume;

            if (this.SFXEntries.ContainsKey(sfxEntry) == false)
                return;
            if (this.SFXEntries[sfxEntry].outputMatrix == null)
                this.SFXEntries[sfxEntry].outputMatrix = new float[2];

            float leftMatrix = 1.0f;
            float rightMatrix = 1.0f;
            // Panning lowers only the opposite side. For example, pan 0.25 gives left 0.75 and
            // right 1.0, pan -0.5 gives left 1.0 and right 0.5, and pan 0 keeps both at 1.
            if (pan > 0)
                leftMatrix = 1.0f - pan;
            else if (pan < 0)
                rightMatrix = 1.0f + pan;
            this.SFXEntries[sfxEntry].outputMatrix[0] = leftMatrix;
            this.SFXEntries[sfxEntry].outputMatrix[1] = rightMatrix;
            // The matrix is given as one source channel to two destination channels, with left
            // gain first.
            this.SFXEntries[sfxEntry].sourceVoice.SetOutputMatrix(1, 2, this.SFXEntries[sfxEntry].outputMatrix);
            this.SFXEntries[sfxEntry].sourceVoice.SetVolume(volume);
        }

        public override bool IsSFXValid(object sfxEntry)
        {
            return this.SFXEntries.ContainsKey(sfxEntry);
        }

        private AudioEntry PlayAudio(Object audio, bool loop)
        {
            // The object passed in must be the PCMAudioData returned by LoadBGM or LoadSFX, since
            // loading does no conversion.
            PCMAudioData pcmData = (audio as PCMAudioData);
            AudioEntry entry = new AudioEntry();
            entry.audioBuffer = new AudioBuffer();
            entry.audioBuffer.AudioBytes = pcmData.PCMData.Length;
            // Marking this as the only buffer lets BuffersQueued reach 0 once playback and any
            // loops finish, which is what Update checks.
            entry.audioBuffer.Flags = BufferFlags.EndOfStream;
            entry.audioBuffer.Stream = DataStream.Create(pcmData.PCMData, true, false);
            entry.audioBuffer.LoopBegin = 0 ;
            // With loop length 0 the whole buffer repeats.
            entry.audioBuffer.LoopCount = (loop?AudioBuffer.LoopInfinite:0);
            entry.audioBuffer.LoopLength = 0;
            entry.audioBuffer.PlayBegin = 0;
            // Zero here likewise means the whole buffer is played.
            entry.audioBuffer.PlayLength = 0;
            entry.sourceVoice = new SourceVoice(this.XAudio2Device, new WaveFormat(pcmData.SamplingRate, pcmData.BitsPerChannel, pcmData.Channels));
            entry.sourceVoice.FlushSourceBuffers();
            entry.sourceVoice.SubmitSourceBuffer(entry.audioBuffer);
            // Voices start silent and already running, and callers set the real level afterwards
            // with SetBGMVolume or SetSFXParameters.
            entry.sourceVoice.SetVolume(0);
            entry.sourceVoice.Start();

            return entry;
        }
        
        public override void Update()
        {
            // Keys are collected first and removed after the loop, because removing from a
            // Dictionary while enumerating it throws.
            List<Object> entriesToRemove = null;
            foreach (KeyValuePair<Object, AudioEntry> kvp in this.SFXEntries)
            {
                // A looping effect never empties its queue, so it stays until StopSFX removes it.
                if (kvp.Value.sourceVoice.State.BuffersQueued == 0)
                {
                    if (entriesToRemove == null)
                        entriesToRemove = new List<Object>();
                    entriesToRemove.Add(kvp.Key);
                }
            }
            if (entriesToRemove != null)
            {
                foreach (Object key in entriesToRemove)
                {
                    AudioEntry entry = this.SFXEntries[key];
                    entry.sourceVoice.DestroyVoice();
                    entry.sourceVoice.Dispose();
                    entry.audioBuffer.Stream.Dispose();
                    this.SFXEntries.Remove(key);
                }
            }
        }
        
        /// <summary>
        /// Entries flagged paused are skipped in both directions, and the flags are never changed
        /// here. As a result, a sound paused on its own stays stopped after PauseAll(false), and
        /// its own resume still works later.
        /// </summary>
        public override void PauseAll(bool pause)
        {
            if (pause)
            {
                foreach (AudioEntry audioEntry in this.SFXEntries.Values)
                {
                    if (audioEntry.paused)
                        continue;
                    audioEntry.sourceVoice.Stop();
                }
                if (this.BGMEntry != null && this.BGMEntry.paused == false)
                {
                    this.BGMEntry.sourceVoice.Stop();
                }
            }
            else
            {
                foreach (AudioEntry audioEntry in this.SFXEntries.Values)
                {
                    if (audioEntry.paused)
                        continue;
                    audioEntry.sourceVoice.Start();
                }
                if (this.BGMEntry != null && this.BGMEntry.paused == false)
                {
                    this.BGMEntry.sourceVoice.Start();
                }
            }
        }
    }
}
