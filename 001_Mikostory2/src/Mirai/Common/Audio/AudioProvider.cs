/*
 * Defines the audio contract that a backend implements: one background music track and any number
 * of sound effects. Each is loaded from intermediate data into an opaque object and then driven
 * through the play, pause, stop and volume calls. Two global volume factors are shared state that
 * implementations can scale their volumes by.
 */
using System;
using Mirai.Common.System;

namespace Mirai.Common.Audio
{
    public abstract class AudioProvider : MiraiProvider
    {
        public float GlobalBGMVolume { get; set; }

        public float GlobalSFXVolume { get; set; }
        
        public AudioProvider()
            : base()
        {
            this.ResetGlobalVolumes();
        }

        /// <summary>
        /// The constructor calls this, so every provider starts with music at 0.08 and effects at
        /// 1.0; calling it later restores those values.
        /// </summary>
        public void ResetGlobalVolumes()
        {
            this.GlobalBGMVolume = 0.08f;
            this.GlobalSFXVolume = 1.0f;
        }
        
        public abstract Object LoadBGM(Object intermediateData);

        public abstract void UnloadBGM(Object bgm);

        public abstract void SetBGM(Object bgm);

        public abstract void PauseBGM(bool pause);
        
        public abstract void SetBGMVolume(float volume);

        public abstract Object LoadSFX(Object intermediateData);

        public abstract void UnloadSFX(Object sfx);

        /// <summary>
        /// The returned object is a handle for this one playing instance and is what PauseSFX,
        /// StopSFX, SetSFXParameters and IsSFXValid take, not the loaded sound.
        /// </summary>
        public abstract Object PlaySFX(Object sfx, bool loop);
        
        public abstract void PauseSFX(Object sfxEntry, bool pause);

        public abstract void StopSFX(Object sfxEntry);
        
        public abstract void SetSFXParameters(Object sfxEntry, float volume = 1.0f, float pan = 0.0f);

        public abstract bool IsSFXValid(Object sfxEntry);
        
        public abstract void Update();
        
        public abstract void PauseAll(bool pause);
        
    }
}
