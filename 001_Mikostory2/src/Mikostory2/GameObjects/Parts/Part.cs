using System;
using Mikostory2;
using Mikostory2.Util;
using Mikostory2.Tasks.Game;
using Mirai.Common.System;
using Mirai.Common.Util;
using SharpDX.DirectInput;

namespace Mikostory2.GameObjects.Parts {
    public abstract class Part : GameObject {

        #region Public Constant Values

        /// <summary>
        /// All fade times are in seconds and are turned into frames at 60 per second.
        /// </summary>
        public const float DefaultBGMFadeOutTime = 0.7f;
        public const float DefaultBGFXFadeOutTime = 0.7f;
        public const float DefaultBGMFadeInTime = 0.7f;
        public const float DefaultBGFXFadeInTime = 0.7f;

        public const float DefaultBGFXVolume = 0.2f;

        #endregion

        #region Private Variables

        private object CurrentBGFX;

        #endregion

        #region Protected Methods

        protected abstract void InitializePart();
        protected abstract void DestroyPart();

        #endregion

        #region Protected Variables

        protected DynamicCamera AutomaticCamera { get; private set; }

        private bool CamerasEnabled { get; set; }

        #endregion

        #region Constructor

        public Part(GameTask task)
            : base(task) {

            // Initialize the state
            this.CamerasEnabled = false;
            this.CurrentBGFX = null;
        }

        #endregion

        /// <summary>
        /// WaitForResourcesCallback must be assigned before this is called.
        /// </summary>
        protected void WaitForResources(Action callback) {

            this.WaitForResourcesCallback(callback); ;
        }

        #region Public Variables

        public Action<Action> WaitForResourcesCallback { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Cameras are set up first so that InitializePart can already use AutomaticCamera.
        /// </summary>
        public void Initialize() {

            // Setup camera
            SetupCameras();

            // Call the method
            InitializePart();
        }

        /// <summary>
        /// The part is torn down while the cameras are still enabled, and only then are they
        /// disabled.
        /// </summary>
        public void Destroy() {

            // Destroy the part
            DestroyPart();

            // Destroy cameras
            DestroyCameras();
        }

        private void SetupCameras() {

            // Setup cameras
            AutomaticCamera = new DynamicCamera(CameraShakiness.None, CameraShakinessAmplitude.None, CameraShakinessResistance.Default);
            AutomaticCamera.AddTaskCallback = AddTask;

            // Enable cameras
            CamerasEnabled = true;

            // Add task to move the camera automatically
            AddTask(() => {

                // Skip if camera is disabled
                if (!CamerasEnabled) {

                    return false;
                }

                // Do not move the camera automatically in manual mode
                if (GameMode == GameObjects.GameMode.Manual) {

                    return true;
                }

                // Reset the base data
                AutomaticCamera.ResetBaseData();

                // Update one frame
                AutomaticCamera.Update();

                // Set the camera
                SetCamera(AutomaticCamera, 0f);

                return true;
            });
        }

        private void DestroyCameras() {

            // Disable cameras
            CamerasEnabled = false;
        }

        protected void SetBGM(object bgm) {

            // Load BGM
            this.Audio.SetBGM(bgm);
        }

        protected void BGMFadeIn(float toVolume, Action callback = null) {
            
            this.BGMFade(DefaultBGMFadeInTime, 0, toVolume, callback);
        }

        protected void BGMFadeOut(float fromVolume, Action callback = null) {

            this.BGMFade(DefaultBGMFadeOutTime, fromVolume, 0, callback);
        }

        /// <summary>
        /// The time is in seconds and is turned into frames at 60 per second, with the cast
        /// truncating: 0.7 s gives about 42 frames. The first tick already advances to frame 1, so
        /// the volume starts one step past fromVolume and reaches toVolume on the last tick.
        /// </summary>
        protected void BGMFade(float time, float fromVolume, float toVolume, Action callback = null) {

            // Set the variables
            var totalFrames = (int)(time * Game.LogicFramerate);
            int currentFrame = 0;

            // Add a task to fade BGM volume
            this.AddTask(() => {

                // Calculate the current frame
                currentFrame += 1;

                // Set BGM volume
                Audio.SetBGMVolume(UtilMath.Lerp(0, totalFrames, fromVolume, toVolume, currentFrame));

                // Check if the fade has been complete
                if (currentFrame >= totalFrames) {

                    // Call callback back
                    if (callback != null) {

                        callback();
                    }

                    // Remove this task
                    return false;
                }

                return true;
            });
        }

        /// <summary>
        /// At most one looping ambient sound is kept. The previous one is stopped before the new
        /// one starts, and passing null just stops it.
        /// </summary>
        protected void SetBGFX(object bgfx) {

            // Stop the current bgfx
            if (CurrentBGFX != null) {

                Audio.StopSFX(CurrentBGFX);
                CurrentBGFX = null;
            }

            // Load the BGFX as SFX
            if (bgfx != null) {
                CurrentBGFX = Audio.PlaySFX(bgfx, true);
            }
        }

        /// <summary>
        /// The volume is relative to DefaultBGFXVolume, so 1 gives 0.2 and 0.5 gives 0.1. Nothing
        /// happens when no ambient sound is playing.
        /// </summary>
        protected void BGFXSetVolume(float volume) {

            if (CurrentBGFX == null) return;

            // Set the volume
            Audio.SetSFXParameters(CurrentBGFX, volume * DefaultBGFXVolume, 0);
        }

        protected void BGFXFadeIn(Action callback = null) {

            BGFXFadeIn(DefaultBGFXFadeInTime, callback);
        }

        /// <summary>
        /// This runs totalFrames + 1 ticks: the volume goes from 0 up to the full
        /// DefaultBGFXVolume, and the task ends only after remainingFrames drops below zero.
        /// </summary>
        protected void BGFXFadeIn(float time, Action callback = null) {
            
            if (CurrentBGFX == null) return;

            // Set the variables
            var totalFrames = (int)(time * Game.LogicFramerate);
            int remainingFrames = totalFrames;

            // Add a task to fade in BGFX
            this.AddTask(() => {

                // Set the volume
                Audio.SetSFXParameters(CurrentBGFX, (1 - ((float)remainingFrames / (float)totalFrames)) * DefaultBGFXVolume, 0);

                // Check if the fade in has been complete
                remainingFrames -= 1;
                if (remainingFrames < 0) {

                    // Call callback
                    if (callback != null) {

                        callback();
                    }

                    // Remove this task
                    return false;
                }

                return true;
            });
        }

        protected void BGFXFadeOut(Action callback = null) {

            BGFXFadeOut(DefaultBGFXFadeOutTime, callback);
        }

        /// <summary>
        /// This mirrors BGFXFadeIn, going from the full DefaultBGFXVolume down to 0 over
        /// totalFrames + 1 ticks.
        /// </summary>
        protected void BGFXFadeOut(float time, Action callback = null) {

            if (CurrentBGFX == null) return;

            // Set the variables
            var totalFrames = (int)(time * Game.LogicFramerate);
            int remainingFrames = totalFrames;

            // Add a task to fade out BGFX
            this.AddTask(() => {

                // Set the volume
                Audio.SetSFXParameters(CurrentBGFX, ((float)remainingFrames / (float)totalFrames) * DefaultBGFXVolume, 0);

                // Check if the fade out has been complete
                remainingFrames -= 1;
                if (remainingFrames < 0) {

                    // Call callback
                    if (callback != null) {

                        callback();
                    }

                    // Remove this task
                    return false;
                }

                return true;
            });
        }

        /// <summary>
        /// The coordinates are given in x, z, y order, and PlaceAt and PointTo take them in that
        /// same order. t runs from 0 to (n-1)/n before the interpolation function is applied. With
        /// 60 frames, the last placement uses t = 59/60, because elapsedFrames is raised only after
        /// the camera is placed.
        /// </summary>
        protected void PlanCamera(DynamicCamera camera, float fromX, float fromZ, float fromY,
                                    float fromLookAtX, float fromLookAtZ, float fromLookAtY, float toX,
                                    float toZ, float toY, float toLookAtX, float toLookAtZ, float toLookAtY, 
                                    float time, Func<float, float> interpolationFunction, Action callback) {

            // Set embed values
            var totalFrames = (int)(time * Game.LogicFramerate);
            var elapsedFrames = 0;

            // Add a task
            this.AddTask(() => {

                // Get t
                float t = ((float)elapsedFrames / (float)totalFrames);

                // Interpolate t
                if (interpolationFunction != null) {

                    t = interpolationFunction(t);
                }

                // Calculate x, y, and z
                float cameraX = UtilMath.Lerp(0, 1, fromX, toX, t);
                float cameraZ = UtilMath.Lerp(0, 1, fromZ, toZ, t);
                float cameraY = UtilMath.Lerp(0, 1, fromY, toY, t);

                // Calculate look at
                float lookAtX = UtilMath.Lerp(0, 1, fromLookAtX, toLookAtX, t);
                float lookAtZ = UtilMath.Lerp(0, 1, fromLookAtZ, toLookAtZ, t);
                float lookAtY = UtilMath.Lerp(0, 1, fromLookAtY, toLookAtY, t);

                // Place camera at x, y, and z
                camera.PlaceAt(cameraX, cameraZ, cameraY);

                // Point camera to x, y, and z
                camera.PointTo(lookAtX, lookAtZ, lookAtY);

                // Increase elapsed frames
                elapsedFrames += 1;

                // Check if the camera planning ended
                if (elapsedFrames >= totalFrames) {

                    // Callback
                    if (callback != null) {

                        callback();
                    }

                    // Remove the task
                    return false;

                } else {

                    // Keep the task
                    return true;
                }
            });
        }

        public virtual void SkipPart() {

        }

        public virtual bool CanSkip() {

            return false;
        }

        #endregion
    }
}
