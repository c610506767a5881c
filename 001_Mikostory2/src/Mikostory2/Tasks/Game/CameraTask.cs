/*
 * Moves the shared CameraObject either by snapping it to a target camera or by blending it from
 * the previous target to a new one. SetCamera records the targets, and each UpdateCamera call
 * advances the blend one step and writes the result into CameraObject. While a blend runs,
 * SetCamera calls with a nonzero duration are ignored; a zero duration snaps at once and cancels
 * the blend.
 */
using System;
using Mikostory2.Tasks.System;
using Mirai.Common.Graphics;
using Mirai.Common.System;

namespace Mikostory2.Tasks.Game {
    /// <summary>
    /// Provides a pre-renderer camera
    /// </summary>
    public class CameraTask : BaseTask {
        // Camera
        private Camera interpolationOldCamera, interpolationNewCamera;
        private float interpolationCameraDuration, interpolationCameraValue;

        public Camera CameraObject { get; private set; }

        public CameraTask() : base(null) {
            this.CameraObject = new Camera();
            this.interpolationOldCamera = null;
            this.interpolationNewCamera = null;
            this.interpolationCameraDuration = 0.0f;
            this.interpolationCameraValue = 0.0f;

            // A no-op update keeps Running true, because BaseTask treats a null UpdateFunction as
            // ended; the camera moves only when UpdateCamera is called.
            this.UpdateFunction = () => { };
        }

        /// <summary>
        /// CameraObject is left where it is; with no target, the next SetCamera call snaps whatever
        /// duration it gets.
        /// </summary>
        public void ResetCamera() {
            this.interpolationOldCamera = null;
            this.interpolationNewCamera = null;
        }

        public void SetCamera(Camera toCamera, float duration) {
            // Passing the current target again does nothing, even with a new duration; edits to
            // that object still show up because UpdateCamera copies from it on each call.
            if ((object)toCamera == (object)this.interpolationNewCamera) {
                return;
            }

            // First initialization
            if (this.interpolationNewCamera == null || duration == 0) {
                CameraObject.SetData(toCamera);
                this.interpolationNewCamera = toCamera;
                this.interpolationOldCamera = null;
                this.interpolationCameraDuration = 0.0f;
                this.interpolationCameraValue = 0.0f;
            }

            // Do we interpolate?
            else if (this.interpolationOldCamera == null) {

                // Update fields
                this.interpolationCameraValue = 0.0f;
                this.interpolationOldCamera = this.interpolationNewCamera;
                this.interpolationNewCamera = toCamera;

                // First frame starting
                this.interpolationCameraDuration = duration;
            }
        }

        public void UpdateCamera() {
            if (this.interpolationNewCamera != null) {
                if (this.interpolationOldCamera != null) {

                    // Update interpolation
                    this.interpolationCameraValue += 1.0f / (this.interpolationCameraDuration * 60.0f);
                    if (this.interpolationCameraValue >= 1.0f) {
                        this.interpolationOldCamera = null;
                        this.interpolationCameraValue = 0.0f;
                        this.interpolationCameraDuration = 0.0f;
                        CameraObject.SetData(this.interpolationNewCamera);
                    }
                    else {

                        // Interpolate (ease in-out)
                        float k = (float)Math.Pow(((float)-Math.Cos(this.interpolationCameraValue * Math.PI) / 2.0f + 0.5f), 1.5);
                        CameraObject.SetData(this.interpolationOldCamera, this.interpolationNewCamera, k);
                    }
                }
                else {
                    // With no blend running, the target is copied on every call.
                    CameraObject.SetData(this.interpolationNewCamera);
                }
            }
        }
    }
}
