/*
 * Jitters a camera's look-at point around a base position. Update draws a random force at
 * intervals, shrinks both force and displacement by Resistance each frame, and adds the
 * displacement to the base. Each positioning override runs the base camera's version first, then
 * ResetBaseData, so the jitter centres on the new look-at.
 */
using Mirai.Common.Graphics;
using Mikostory2.GameObjects.Characters;
using System;

namespace Mikostory2.Util {
	public class ShakyCamera : DynamicCamera {
		static Random randomSource = new Random();
		
		public float Shakiness {get;set;}
		public float Amplitude {get;set;}
		public float Resistance {get;set;}
		
		public float BaseLookAtX {get;set;}
		public float BaseLookAtY {get;set;}
		public float BaseLookAtZ {get;set;}
		
		public ShakyCamera(float shakiness, float amplitude, float resistance) {
			this.Shakiness = shakiness;
			this.Amplitude = amplitude;
			this.Resistance = resistance;
			
			pendingFrames = 0;
			displacementX = 0;
			displacementY = 0;
			displacementZ = 0;
		}
		
		float forceX, forceY, forceZ;
		float displacementX, displacementY, displacementZ;
		int pendingFrames;
		
		static float GetRandomValue() {
			return (float)randomSource.NextDouble() * 2f - 1f;
		}

		public void Update() {
			if(pendingFrames <= 0) {
				// Keeps the current force for a random count of frames: with Amplitude 0.5 this is
				// 0 to 29. An Amplitude of 0 gives 0, so a new force is drawn on every call.
				pendingFrames = (int)(randomSource.NextDouble() * Amplitude * 60);
				
				forceX = GetRandomValue() * Shakiness;
				forceY = GetRandomValue() * Shakiness;
				forceZ = GetRandomValue() * Shakiness;
			}
			
			// With Resistance 2 and force 1 from rest, displacement runs 0.5, 0.5, 0.375 as the
			// force halves each frame. With Resistance 1 the force never decays, and displacement
			// grows by that force each frame.
			displacementX = (displacementX + forceX)/Resistance;
			displacementY = (displacementY + forceY)/Resistance;
			displacementZ = (displacementZ + forceZ)/Resistance;
			
			forceX /= Resistance;
			forceY /= Resistance;
			forceZ /= Resistance;
			
			this.LookAtX = this.BaseLookAtX + displacementX;
			this.LookAtY = this.BaseLookAtY + displacementY;
			this.LookAtZ = this.BaseLookAtZ + displacementZ;
			
			pendingFrames--;
		}
		
		public void ResetBaseData() {
			   // The new base takes in the displacement already added to LookAt, and the Update
			   // call then applies one more step on top of it.
			   BaseLookAtX = LookAtX;
			   BaseLookAtY = LookAtY;
			   BaseLookAtZ = LookAtZ;
			   
			   Update();
		}
		
		public override void PlaceAt(float x, float z, float y = 0.7f) {
			base.PlaceAt(x, z, y);
			ResetBaseData();
		}
		
		public override void PointTo(float x, float z, float y = 0.7f) {
			base.PointTo(x, z, y);
			ResetBaseData();
		}
		
		public override void PointTo(Character character, float y = 0.7f) {
			base.PointTo(character, y);
			ResetBaseData();
		}
		
		public override void Rotate (float angle) {
			base.Rotate (angle);
			ResetBaseData();
		}

		public override void TakeDistance (float angle, float distance, float y = 0.7f) {
			base.TakeDistance (angle, distance, y);
			ResetBaseData();
		}
		
		public override void PlaceForTwo (Character left, Character right, float distance, float portion = 0.5f, float y = 0.7f) {
			base.PlaceForTwo (left, right, distance, portion,y );
			ResetBaseData();
		}
		
		public override void PointAtTwo (Character left, Character right, float portion = 0.5f, float y = 0.7f) {
			base.PointAtTwo (left, right, portion, y);
			ResetBaseData();
		}
	}
}
