using System;
using Mirai.Common.Graphics;
using Mirai.Common.Util;
using Mikostory2.GameObjects.Characters;

namespace Mikostory2.Util {
	/// <summary>
	/// The parts' automatic camera. It is placed with the helpers below (coordinates in x, z, y
	/// order, angles in degrees) and shakes its look-at point around a base point, with the
	/// constants of CameraShakeness.
	/// </summary>
	public class DynamicCamera : Camera {
		static Random randomSource = new Random();

		public float Shakiness {get;set;}
		public float Amplitude {get;set;}
		public float Resistance {get;set;}

		/// <summary>
		/// The task hook of the part that owns this camera (Part sets it to its AddTask).
		/// </summary>
		public Action<Func<bool>> AddTaskCallback {get;set;}

		float baseLookAtX, baseLookAtY, baseLookAtZ;
		float forceX, forceY, forceZ;
		float displacementX, displacementY, displacementZ;
		int pendingFrames;

		public DynamicCamera(float shakiness, float amplitude, float resistance) {
			this.Shakiness = shakiness;
			this.Amplitude = amplitude;
			this.Resistance = resistance;
		}

		static float GetRandomValue() {
			return (float)randomSource.NextDouble() * 2f - 1f;
		}

		/// <summary>
		/// Takes the current look-at point, less the shake that Update last added to it, as the
		/// centre of the shake. Called every frame before Update, so the shake never accumulates.
		/// </summary>
		public void ResetBaseData() {
			baseLookAtX = LookAtX - displacementX;
			baseLookAtY = LookAtY - displacementY;
			baseLookAtZ = LookAtZ - displacementZ;
		}

		/// <summary>
		/// One frame of shake: a random push in [-Shakiness, Shakiness) every burst of up to
		/// Amplitude seconds, damped by Resistance each frame. With Shakiness 0 the look-at point
		/// stays on its base.
		/// </summary>
		public void Update() {
			if(pendingFrames <= 0) {
				pendingFrames = (int)(randomSource.NextDouble() * Amplitude * 60);

				forceX = GetRandomValue() * Shakiness;
				forceY = GetRandomValue() * Shakiness;
				forceZ = GetRandomValue() * Shakiness;
			}

			displacementX = (displacementX + forceX)/Resistance;
			displacementY = (displacementY + forceY)/Resistance;
			displacementZ = (displacementZ + forceZ)/Resistance;

			forceX /= Resistance;
			forceY /= Resistance;
			forceZ /= Resistance;

			this.LookAtX = baseLookAtX + displacementX;
			this.LookAtY = baseLookAtY + displacementY;
			this.LookAtZ = baseLookAtZ + displacementZ;

			pendingFrames--;
		}

		/// <summary>
		/// A new look-at point carries no shake yet.
		/// </summary>
		void SetLookAt(float x, float z, float y) {
			this.LookAtX = x;
			this.LookAtY = y;
			this.LookAtZ = z;
			displacementX = 0;
			displacementY = 0;
			displacementZ = 0;
		}

		public void PlaceAt(float x, float z, float y = CameraHeight.Default) {
			this.PositionX = x;
			this.PositionY = y;
			this.PositionZ = z;
		}

		public void PointTo(float x, float z, float y = CameraHeight.Default) {
			SetLookAt(x, z, y);
		}

		public void PointTo(Character character, float y = CameraHeight.Default) {
			SetLookAt(character.PositionX, character.PositionZ, y);
		}

		/// <summary>
		/// Turns the look-at point around the camera on the ground plane, in the sense of
		/// Character.Rotation.
		/// </summary>
		public void Rotate(float angle) {
			float theta = UtilMath.DegToRad(angle);
			float dx = this.LookAtX - this.PositionX;
			float dz = this.LookAtZ - this.PositionZ;
			SetLookAt(
				this.PositionX + dx * (float)Math.Cos(theta) - dz * (float)Math.Sin(theta),
				this.PositionZ + dx * (float)Math.Sin(theta) + dz * (float)Math.Cos(theta),
				this.LookAtY);
		}

		/// <summary>
		/// Places the camera distance away from the look-at point, in the ground direction angle
		/// seen from that point, at height y.
		/// </summary>
		public void TakeDistance(float angle, float distance, float y = CameraHeight.Default) {
			float theta = UtilMath.DegToRad(angle);
			PlaceAt(
				this.LookAtX + distance * (float)Math.Cos(theta),
				this.LookAtZ + distance * (float)Math.Sin(theta),
				y);
		}

		/// <summary>
		/// Places the camera distance away from the point at portion of the way from left to right,
		/// square to the line between them and on the side that shows left on the left of the
		/// screen.
		/// </summary>
		public void PlaceForTwo(Character left, Character right, float distance, float portion = 0.5f, float y = CameraHeight.Default) {
			float theta = UtilMath.Atan2Safe(right.PositionZ - left.PositionZ, right.PositionX - left.PositionX);
			PlaceAt(
				UtilMath.Lerp(0, 1, left.PositionX, right.PositionX, portion) - distance * (float)Math.Sin(theta),
				UtilMath.Lerp(0, 1, left.PositionZ, right.PositionZ, portion) + distance * (float)Math.Cos(theta),
				y);
		}

		public void PointAtTwo(Character left, Character right, float portion = 0.5f, float y = CameraHeight.Default) {
			SetLookAt(
				UtilMath.Lerp(0, 1, left.PositionX, right.PositionX, portion),
				UtilMath.Lerp(0, 1, left.PositionZ, right.PositionZ, portion),
				y);
		}
	}
}
