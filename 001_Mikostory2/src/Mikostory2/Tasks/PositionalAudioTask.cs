/*
 * Plays sound effects and keeps re-setting each one's volume and stereo pan from where its source
 * sits relative to the camera. AddAudioEntry starts a player, records it with either a fixed point
 * or a character to track, and sets its parameters at once. Update then recomputes the camera's
 * flattened view offset, drops entries whose players are no longer valid and re-applies the
 * parameters to the rest. CameraObject must be set before the first AddAudioEntry or Update call.
 */
using System.Collections.Generic;
using System;
using Mirai.Common.Util;
using Mirai.Common.Graphics;
using Mikostory2.GameObjects.Characters;
using Mirai.Common.System;

namespace Mikostory2.Tasks
{
	public class PositionalAudioTask : BaseTask
	{
		/// <summary>
		/// Fixed-point volume is DistanceFactor * MinimumDistance / distance: at distance 3.6 that
		/// gives 1.4 * 1.8 / 3.6 = 0.7, and anything nearer than 2.52 is held at full volume.
		/// </summary>
		const float MinimumDistance = 1.8f;
		const float DistanceFactor = 1.4f;
		/// <summary>
		/// Keeps the pan within -0.6 to 0.6, so no sound goes wholly to one side.
		/// </summary>
		const float PanMultiplier = 0.6f;

		private class AudioEntry
		{
			public object Player { get; set; }
			public float X { get; set; }
			public float Z { get; set; }
			public float Y { get; set; }
			public Character Character { get; set; }
			public bool Follow { get; set; }

			public AudioEntry(object player, float x, float z, float y)
			{
				Player = player;
				X = x;
				Z = z;
				Y = y;
				Character = null;
				Follow = true;
			}

			/// <summary>
			/// With a null character, X, Z, Y and Character keep their defaults and Follow stays
			/// false, so the entry is later played centred at full volume.
			/// </summary>
			public AudioEntry(object player, Character character)
			{
				Player = player;
				if (character != null)
				{
					X = character.PositionX;
					Z = character.PositionZ;
					Y = character.PositionY;
					Character = character;
					Follow = Character != null;
				}
			}

			public void Update()
			{
				if (Character != null)
				{
					X = Character.PositionX;
					Y = Character.PositionY;
					Z = Character.PositionZ;
				}
			}
		}

		public Camera CameraObject { get; set; }
		private List<AudioEntry> Entries { get; set; }

		public PositionalAudioTask()
		{
			Entries = new List<AudioEntry>();
			UpdateFunction = Update;
		}

		public object AddAudioEntry(object audio, Character character)
		{
			object player = Audio.PlaySFX(audio, false);
			AudioEntry entry = new AudioEntry(player, character);
			Entries.Add(entry);
			SetAudioParameters(entry);
			return player;
		}

		public object AddAudioEntry(object audio, float sourceX, float sourceZ, float sourceY)
		{
			object player = Audio.PlaySFX(audio, false);
			AudioEntry entry = new AudioEntry(player, sourceX, sourceZ, sourceY);
			Entries.Add(entry);
			SetAudioParameters(entry);
			return player;
		}

		private void SetAudioParameters(AudioEntry entry)
		{
			// Camera offset from its look-at point, flattened to X and Z and normalised; Update
			// repeats the same steps on every pass.
			float cameraDeltaX = CameraObject.PositionX - CameraObject.LookAtX;
			float cameraDeltaZ = CameraObject.PositionZ - CameraObject.LookAtZ;
			float cameraDelta = (float)Math.Sqrt(cameraDeltaX * cameraDeltaX +
			                                     cameraDeltaZ * cameraDeltaZ);
			
			float cameraDeltaXNormalized = cameraDeltaX / cameraDelta;
			float cameraDeltaZNormalized = cameraDeltaZ / cameraDelta;

			SetAudioParameters(entry, cameraDeltaXNormalized, cameraDeltaZNormalized);
		}

		private void SetAudioParameters(AudioEntry entry,
		                                float cameraDeltaXNormalized,
		                                float cameraDeltaZNormalized)
		{
			if (!entry.Follow)
			{
				Audio.SetSFXParameters(entry.Player, 1.0f, 0.0f);
				return;
			}
			// Character-tracked sources pan by horizontal direction only and keep full volume
			// whatever their distance.
			if (entry.Character != null)
			{
				entry.Update();
				float deltaX = entry.X - CameraObject.PositionX;
				float deltaZ = entry.Z - CameraObject.PositionZ;
				float delta = (float)Math.Sqrt(deltaX * deltaX + deltaZ * deltaZ);
				float deltaXNormalized = deltaX / delta;
				float deltaZNormalized = deltaZ / delta;

				// 2D cross product of the source direction and the camera offset, whose sign tells
				// which side of the view line the source is on. Example: camera at (0, 10) looking
				// at (0, 0) gives (0, 1); a source at X 5, Z 10 gives (1, 0), so the value is 1
				// and the pan 0.6.
				float cos = deltaXNormalized * cameraDeltaZNormalized - deltaZNormalized * cameraDeltaXNormalized;
				
				float volume = 1.0f;
				float pan = UtilMath.Clamp(-1.0f, 1.0f, cos) * PanMultiplier;

				Audio.SetSFXParameters(entry.Player, volume, pan);
			}
			else
			{
				entry.Update();
				float deltaX = entry.X - CameraObject.PositionX;
				float deltaZ = entry.Z - CameraObject.PositionZ;
				float deltaY = entry.Y - CameraObject.PositionY;
				// Unlike the character branch, this distance includes height, so a source above or
				// below the camera is quieter, while the pan still uses X and Z only.
				float delta = (float)Math.Sqrt(deltaX * deltaX + deltaZ * deltaZ + deltaY * deltaY);
				float deltaXNormalized = deltaX / delta;
				float deltaZNormalized = deltaZ / delta;
				float cos = deltaXNormalized * cameraDeltaZNormalized - deltaZNormalized * cameraDeltaXNormalized;
				
				float volume = UtilMath.Clamp(0.0f, 1.0f, DistanceFactor / (delta / MinimumDistance));
				float pan = UtilMath.Clamp(-1.0f, 1.0f, cos) * PanMultiplier;

				Audio.SetSFXParameters(entry.Player, volume, pan);
			}
		}

		private void Update()
		{
			float cameraDeltaX = CameraObject.PositionX - CameraObject.LookAtX;
			float cameraDeltaZ = CameraObject.PositionZ - CameraObject.LookAtZ;
			float cameraDelta = (float)Math.Sqrt(cameraDeltaX * cameraDeltaX +
			                                   cameraDeltaZ * cameraDeltaZ);
			
			float cameraDeltaXNormalized = cameraDeltaX / cameraDelta;
			float cameraDeltaZNormalized = cameraDeltaZ / cameraDelta;
			
			// Finished players are dropped before the rest are updated.
			Entries.RemoveAll(entry => !Audio.IsSFXValid(entry.Player));
			// Pruning happens before the loop because removing from a List inside its own foreach
			// would throw.
			foreach (AudioEntry entry in Entries)
			{
				SetAudioParameters(entry, cameraDeltaXNormalized, cameraDeltaZNormalized);

			}
		}
	}
}
