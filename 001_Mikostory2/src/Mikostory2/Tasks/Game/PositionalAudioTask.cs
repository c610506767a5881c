/*
 * Places sound effects around the camera by setting each player's volume and pan every frame. A
 * sound is added either tied to a character, which it follows, or at a fixed point, and the caller
 * keeps the returned player handle to change its volume or stop it. Update runs as the task's
 * update function: it works out the camera's facing once per frame, sets parameters for each live
 * entry, and drops entries whose player the Audio layer no longer reports as valid. CameraObject
 * must be set before any entry is added, because adding an entry already reads the camera.
 */
using System;
using System.Collections.Generic;

using Mirai.Common.Graphics;
using Mirai.Common.System;
using Mirai.Common.Util;

using Mikostory2.GameObjects.Characters;

namespace Mikostory2.Tasks.Game
{
    public class PositionalAudioTask : BaseTask
    {
        Camera cameraObject = null;

        List<AudioEntry> entries = null;

        /// <summary>
        /// Distance falloff for fixed-point sounds is DistanceFactor / (distance /
        /// MinimumDistance), clamped to 0..1; with these values that is 2.52 / distance, so full
        /// volume up to 2.52 units and 0.5 at 5.04.
        /// </summary>
        const float MinimumDistance = 1.8f;
        const float DistanceFactor = 1.4f;
        /// <summary>
        /// The pan scale keeps sounds from going fully to one side: a cross value of 1 gives pan
        /// 0.6.
        /// </summary>
        const float PanMultiplier = 0.6f;

        public Camera CameraObject
        {
            get
            {
                return cameraObject;
            }

            set
            {
                cameraObject = value;
            }
        }

        /// <summary>
        /// One playing sound and where it comes from; Volume is a per-entry scale that is
        /// multiplied into the distance volume.
        /// </summary>
        class AudioEntry
        {
            public object Player { get; set; }

            public float X { get; set; }

            public float Z { get; set; }
            public float Y { get; set; }

            public Character Character { get; set; }

            public bool Follow { get; set; }

            public float Volume { get; set; }

            public AudioEntry(object player, float x, float z, float y)
            {
                Player = player;

                X = x;
                Z = z;
                Y = y;

                Character = null;
                Follow = true;

                Volume = 1.0f;
            }

            /// <summary>
            /// With a null character, X, Y, Z stay 0, Character stays null and Follow stays false,
            /// so the entry later plays at its Volume with no pan.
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

                Volume = 1.0f;
            }

            /// <summary>
            /// Copies the character's current position so a character-bound sound tracks movement;
            /// fixed-point entries keep their position.
            /// </summary>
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

        List<AudioEntry> Entries
        {
            get
            {
                return entries;
            }

            set
            {
                entries = value;
            }
        }
        
        public PositionalAudioTask()
            : base(null)
        {
            Entries = new List<AudioEntry>();
            // The base task calls this each frame, which keeps every entry's volume and pan
            // current while the camera and characters move.
            UpdateFunction = new Action(Update);
        }

        public object AddAudioEntry(object audio, Character character, bool loop = false)
        {
            // The player starts at volume 0 and pan 0, and right away gets its real values below,
            // so it does not first play at the wrong level.
            var player = Audio.PlaySFX(audio, loop);
            Audio.SetSFXParameters(player, 0.0f, 0.0f);

            var entry = new AudioEntry(player, character);

            // A looping sound starts silent and stays silent until SetAudioVolume raises its
            // Volume.
            if (loop)
            {
                entry.Volume = 0.0f;
            }

            Entries.Add(entry);
            SetAudioParameters(entry);

            return player;
        }

        public object AddAudioEntry(object audio, float sourceX, float sourceZ, float sourceY, bool loop = false)
        {
            var player = Audio.PlaySFX(audio, loop);
            Audio.SetSFXParameters(player, 0.0f, 0.0f);

            var entry = new AudioEntry(player, sourceX, sourceZ, sourceY);

            if (loop)
            {
                entry.Volume = 0.0f;
            }

            Entries.Add(entry);
            SetAudioParameters(entry);

            return player;
        }

        /// <summary>
        /// Handles are matched by reference; only the first match is stopped and removed, and an
        /// unknown handle is ignored.
        /// </summary>
        public void StopAudio(object player)
        {
            for(int i = 0; i < Entries.Count; i++)
            {
                if(Entries[i].Player == player)
                {
                    Audio.StopSFX(player);
                    Entries.RemoveAt(i);
                    break;
                }
            }
        }

        /// <summary>
        /// This only stores the scale; it is heard on the next Update, when the entry's parameters
        /// are set again.
        /// </summary>
        public void SetAudioVolume(object player, float volume)
        {
            for (int i = 0; i < Entries.Count; i++)
            {
                if (Entries[i].Player == player)
                {
                    Entries[i].Volume = volume;
                    break;
                }
            }
        }

        public void StopAllAudio()
        {
            foreach(var entry in Entries)
            {
                Audio.StopSFX(entry.Player);
            }

            Entries.Clear();
        }

        /// <summary>
        /// Works out the camera's facing in the X/Z plane, as the vector from the look-at point to
        /// the camera, scaled to length 1, for use in one entry.
        /// </summary>
        void SetAudioParameters(AudioEntry entry)
        {
            float cameraDeltaX = CameraObject.PositionX - CameraObject.LookAtX;
            float cameraDeltaZ = CameraObject.PositionZ - CameraObject.LookAtZ;
            float cameraDeltaMagnitude = (float)Math.Sqrt(cameraDeltaX * cameraDeltaX + cameraDeltaZ * cameraDeltaZ);

            float cameraDeltaXNormalized = cameraDeltaX / cameraDeltaMagnitude;
            float cameraDeltaZNormalized = cameraDeltaZ / cameraDeltaMagnitude;

            SetAudioParameters(entry, cameraDeltaXNormalized, cameraDeltaZNormalized);
        }

        /// <summary>
        /// Pan is the 2D cross product of the direction to the source with the camera vector; a
        /// source directly to one side gives ±1, a source ahead or behind gives 0.
        /// </summary>
        void SetAudioParameters(AudioEntry entry, float cameraDeltaXNormalized, float cameraDeltaZNormalized)
        {
            if (!entry.Follow)
            {
                Audio.SetSFXParameters(entry.Player, entry.Volume, 0.0f);
            }
            else
            {
                float sourcePlaneX, sourcePlaneZ, sourceDeltaMagnitude;
                float volume, pan;

                // Character sounds are heard at full volume at any distance; only their pan
                // depends on position, which uses the X/Z plane alone.
                if (entry.Character != null)
                {
                    entry.Update();

                    sourcePlaneX = entry.X - CameraObject.PositionX;
                    sourcePlaneZ = entry.Z - CameraObject.PositionZ;

                    sourceDeltaMagnitude = (float)Math.Sqrt(sourcePlaneX * sourcePlaneX + sourcePlaneZ * sourcePlaneZ);

                    var sourcePlaneXNormalized = sourcePlaneX / sourceDeltaMagnitude;
                    var sourcePlaneZNormalized = sourcePlaneZ / sourceDeltaMagnitude;

                    var cross = sourcePlaneXNormalized * cameraDeltaZNormalized - sourcePlaneZNormalized * cameraDeltaXNormalized;

                    volume = 1.0f;
                    pan = UtilMath.Clamp(-1.0f, 1.0f, cross) * PanMultiplier;

                    Audio.SetSFXParameters(entry.Player, volume * entry.Volume, pan);
                }
                else
                {
                    // For fixed points the distance includes height, and the pan inputs are
                    // divided by that 3D distance, so a source above or below the camera pans less
                    // than one at the same place on the plane.
                    entry.Update();

                    float sourceDeltaX = entry.X - CameraObject.PositionX;
                    float sourceDeltaZ = entry.Z - CameraObject.PositionZ;
                    float sourceDeltaY = entry.Y - CameraObject.PositionY;

                    sourceDeltaMagnitude = (float)Math.Sqrt(
                        sourceDeltaX * sourceDeltaX + 
                        sourceDeltaZ * sourceDeltaZ +
                        sourceDeltaY * sourceDeltaY);

                    var sourcePlaneXNormalized = sourceDeltaX / sourceDeltaMagnitude;
                    var sourcePlaneZNormalized = sourceDeltaZ / sourceDeltaMagnitude;

                    var cross = sourcePlaneXNormalized * cameraDeltaZNormalized - sourcePlaneZNormalized * cameraDeltaXNormalized;

                    // Example: a source 10 units away gives 1.4 / (10 / 1.8) = 0.252 before the
                    // entry's Volume is applied.
                    volume = UtilMath.Clamp(0.0f, 1.0f, DistanceFactor / (sourceDeltaMagnitude / MinimumDistance));
                    pan = UtilMath.Clamp(-1.0f, 1.0f, cross) * PanMultiplier;

                    Audio.SetSFXParameters(entry.Player, volume * entry.Volume, pan);
                }
            }
        }

        /// <summary>
        /// The camera vector is computed once per frame and shared by all entries.
        /// </summary>
        void Update()
        {
            float cameraDeltaX = CameraObject.PositionX - CameraObject.LookAtX;
            float cameraDeltaZ = CameraObject.PositionZ - CameraObject.LookAtZ;
            float cameraDeltaMagnitude = (float)Math.Sqrt(cameraDeltaX * cameraDeltaX + cameraDeltaZ * cameraDeltaZ);

            float cameraDeltaXNormalized = cameraDeltaX / cameraDeltaMagnitude;
            float cameraDeltaZNormalized = cameraDeltaZ / cameraDeltaMagnitude;

            for (int i = 0; i < Entries.Count; i++)
            {
                if (Audio.IsSFXValid(Entries[i].Player))
                {
                    SetAudioParameters(Entries[i], cameraDeltaXNormalized, cameraDeltaZNormalized);
                }
                else
                {
                    // After a removal the index steps back, so the entry that moved into this slot
                    // is not skipped.
                    Entries.RemoveAt(i--);
                }
            }
        }
    }
}
