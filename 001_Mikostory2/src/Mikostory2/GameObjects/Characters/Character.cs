/*
 * Base class for animated game characters. It keeps a skeleton renderer, a flat shadow, footprint
 * decals and a collision entry in step with one logical position and heading, and it runs
 * per-frame behaviour from Update: waypoint movement first, then advancing the motion clip (which
 * fires footstep sounds and prints), then eye blinking and mouth flapping. The lifecycle has a
 * fixed order. The constructor builds colliders. CreateObjects makes the renderers.
 * ProcessObjectsCommon needs that Renderer to attach prop models. Reset then reads those model
 * bindings. DeleteObjects tears the renderers down again. Timed script actions (rotations, voice
 * playback, action callbacks, footprint fades) are queued with AddTask as closures that run once
 * per frame and return true to keep running or false to finish.
 */
using System;
using System.Collections.Generic;
using Mirai.Common.Graphics;
using Mirai.Common.Input;
using Mirai.Common.Mathematics;
using Mirai.Common.Physics;
using Mirai.Common.System;
using Mirai.Common.Util;
using Mikostory2.Tasks.Game;

namespace Mikostory2.GameObjects.Characters
{
	public abstract class Character : GameObject
	{
		#region Public constants

		/// <summary>
		/// Radius of the solid main collider. The constructor gives CharacterRadius to the Kaede
		/// type and OtherCharacterRadius to every other type.
		/// </summary>
		public const float CharacterRadius = 0.33f;
		public const float OtherCharacterRadius = 0.2f;

		public const float InteractionHeight = 1.0F;
		public const float InteractionRadius = 0.35f;
		/// <summary>
		/// Radius of the non-solid interaction circle that the constructor adds for every type
		/// except Kaede. UpdateHeadDirection and UpdateMovement read its collision flags to detect
		/// overlap.
		/// </summary>
		public const float InteractionEnabledRadius = 1.3f;

		/// <summary>
		/// Offset between the logical Rotation and the renderer's rotation. The conversion is
		/// renderer = -(Rotation - π/2). For example, Rotation 0 becomes renderer π/2, and Rotation
		/// π/2 becomes renderer 0.
		/// </summary>
		public const float CharacterModelRotation = (float)Math.PI / 2;

		/// <summary>
		/// Shadow values at ground height. The PositionY setter scales both of them as the
		/// character rises.
		/// </summary>
		public const float ShadowSize = 0.198f;
		public const float ShadowAlpha = 0.2f;

		/// <summary>
		/// Head turn speed in radians per UpdateHeadDirection call. Turning from 0 to the 0.5236
		/// limit takes about 35 calls at 0.015. Easing back at 0.01 takes about 53 calls.
		/// </summary>
		public const float HeadRotationVelocity = 0.015f;
		public const float HeadRotationReturnVelocity = 0.01f;
		public const float MaxHeadRotation = 0.5236F;

		#endregion Public constants

		#region Private constants

		/// <summary>
		/// When the character is within 0.1 of the current waypoint, UpdateMovement zeroes the
		/// remaining-frames budget, so that same update ends in Stop.
		/// </summary>
		private const float AutoWalkStopDistance = 0.1f;
		/// <summary>
		/// Within this distance of a non-final waypoint, UpdateMovement advances to the next one.
		/// The constant also sets the turn-blend rate: MoveVelocity / 0.6 per second.
		/// </summary>
		private const float ChangeWaypointDistance = 0.6f;
		/// <summary>
		/// Slow-down zones around the final waypoint. Speeds below MinimumRunVelocity scale down
		/// within 0.4. Faster speeds scale down within 2.5. For example, running at 2.4 with 1.25
		/// left gives a factor of 0.5, so the speed becomes 1.2.
		/// </summary>
		private const float WalkSlowDownDistance = 0.4f;
		private const float RunSlowDownDistance = 2.5f;

		/// <summary>
		/// Speed bands in units per second. UpdateMovement clamps any speed between 1.4 and 2.0
		/// down to 1.4, so the character either walks at 1.4 or less or runs at 2.0 or more. The
		/// walk and run defaults also normalize MotionSpeed.
		/// </summary>
		private const float DefaultWalkVelocity = 1.0f;
		private const float MaximumWalkVelocity = 1.4f;
		private const float DefaultRunVelocity = 2.4f;
		private const float MinimumRunVelocity = 2.0f;

		private const float FullWalkTime = 0.4f;

		/// <summary>
		/// In snow, the step sound fires this much normalized motion time after the footprint is
		/// placed.
		/// </summary>
		private const float SnowStepSoundTimeDelta = 0.04f;

		#endregion Private constants

		#region Private static fields

		/// <summary>
		/// One generator shared by every character, used for the blink and mouth-change timers and
		/// for mouth-shape choices.
		/// </summary>
		private static Random randomSource = new Random();
		/// <summary>
		/// Normalized motion times at which a foot lands. Each index pairs with the same index in
		/// WalkStepTypes: 0.05 is the right foot and 0.55 the left. UpdateMotionSound indexes
		/// WalkStepTypes with the loop index over WalkStepTimes, so both arrays must keep the same
		/// length.
		/// </summary>
		private static float[] WalkStepTimes = new float[] { 0.05f, 0.55f };
		private static FootstepEntry.FootstepType[] WalkStepTypes = new FootstepEntry.FootstepType[] { FootstepEntry.FootstepType.Right, FootstepEntry.FootstepType.Left };

		#endregion

		#region Public variables

		/// <summary>
		/// Chooses the collider layout in the constructor. The Null type skips shadow, eye and
		/// mouth handling everywhere in this class.
		/// </summary>
		public readonly CharacterType Type;

		#endregion Public variables

		#region Private non-static fields

		/// <summary>
		/// currentActionType picks the footstep timing in UpdateMotionSound. currentMotion holds
		/// the resource name of the playing clip; SetActionData returns early when asked for the
		/// same name, so calling SetAction every frame does not restart the clip.
		/// </summary>
		private ActionType currentActionType;
		private string currentMotion;

		#endregion Private non-static fields

		#region Voice playback

		/// <summary>
		/// Voice resources loaded through PreloadVoices. DeleteObjects and ResetObjects unload
		/// every entry. PlayVoice removes a voice after playing it unless a surrogate task takes
		/// over the unload.
		/// </summary>
		private List<string> LoadedVoices;

		#endregion Voice playback

		#region Rotation fields

		/// <summary>
		/// Cached Euler angles for four bones. Each setter stores one angle and rebuilds that
		/// bone's local transform from all three angles of the group.
		/// </summary>
		private float headRotation;
		private float headTilt;
		private float headYaw;

		private float leftHandRotation;
		private float leftHandTilt;
		private float leftHandYaw;

		private float rightHandRotation;
		private float rightHandTilt;
		private float rightHandYaw;

		private float spineRotation;
		private float spineTilt;
		private float spineYaw;

		#endregion Rotation fields

		#region Character constants (abstract)

		/// <summary>
		/// Subclass-specific resource list. GetCommonResources supplies the part shared by all
		/// characters.
		/// </summary>
		public abstract List<string> GetRequiredResources();

		/// <summary>
		/// Multiplies the clip time advance in UpdateMotion, together with MotionSpeed.
		/// </summary>
		public abstract float BreatheSpeed { get; }

		/// <summary>
		/// Base standing height. SetActionData, Stop and StopNow multiply it by the height factor
		/// of the action type to set PositionY.
		/// </summary>
		public abstract float StandPositionY { get; }

		#endregion Character constants (abstract)

		#region Object instances and control

		/// <summary>
		/// Null until CreateObjects runs and again after DeleteObjects. Most per-frame methods and
		/// the bone-angle properties turn into no-ops while it is null.
		/// </summary>
		public SkeletonRenderer Renderer
		{
			get;
			protected set;
		}

		public EffectRenderer EffectRenderer
		{
			get;
			protected set;
		}

		/// <summary>
		/// Ground shadow owned by EffectRenderer. Its X and Z follow the character; the PositionY
		/// setter pins its Y at 0.
		/// </summary>
		protected EffectEntry ShadowEffect
		{
			get;
			private set;
		}

		/// <summary>
		/// Set only for types other than Kaede: the non-solid circle of radius 1.3. The same object
		/// also sits in PrimaryColliderEntry.OtherColliders, so the position setters move it. Its
		/// Collision flags are indexed by (int)CharacterType.
		/// </summary>
		public CollisionCircle InteractionCollider
		{
			get;
			private set;
		}

		/// <summary>
		/// Main collider plus optional extra circles. The PositionX and PositionZ setters move
		/// every circle in it, and Visible toggles it.
		/// </summary>
		public CollisionWorld.PrimaryColliderEntry PrimaryColliderEntry
		{
			get;
			private set;
		}

		/// <summary>
		/// Clips UpdateMovement plays when the moving speed is below (WalkAction) or at least
		/// (RunAction) MinimumRunVelocity. ResetMovement restores the default loops.
		/// </summary>
		public WalkAction WalkAction
		{
			get;
			set;
		}

		public RunAction RunAction
		{
			get;
			set;
		}

		/// <summary>
		/// Playback-rate factor. SetActionData resets it to 1, and UpdateMovement sets it to the
		/// current speed divided by the default walk or run speed.
		/// </summary>
		public float MotionSpeed
		{
			get;
			set;
		}

		public EyesBehaviorType EyesBehavior
		{
			get;
			set;
		}

		/// <summary>
		/// Counts down once per UpdateEyes call in Auto mode. The int.MaxValue value is a marker
		/// set by the fixed eye modes, so returning to Auto draws a fresh random delay.
		/// </summary>
		private int EyesBlinkRemainingFrames
		{
			get;
			set;
		}

		/// <summary>
		/// While true, UpdateMouth cycles random mouth shapes; while false, all three mouth models
		/// are hidden.
		/// </summary>
		public bool IsSpeaking
		{
			get;
			set;
		}

		private MouthBehaviorType MouthBehavior
		{
			get;
			set;
		}

		/// <summary>
		/// Frames until the next mouth-shape change. int.MaxValue marks "not speaking", which makes
		/// the first speaking frame pick a random open shape.
		/// </summary>
		private int MouthChangeRemainingFrames
		{
			get;
			set;
		}

		/// <summary>
		/// Velocity in units per second. UpdateMovement adds one sixtieth of it to the position on
		/// every call, even when IsAutoMove is false, so a velocity set from outside keeps moving
		/// the character.
		/// </summary>
		public float VelocityX
		{
			get;
			set;
		}

		public float VelocityZ
		{
			get;
			set;
		}

		/// <summary>
		/// True from SetWaypoints until Stop, StopNow or PlaceAt clears it. Only while it is true
		/// does UpdateMovement steer, pick clips or check interactions.
		/// </summary>
		private bool IsAutoMove
		{
			get;
			set;
		}

		/// <summary>
		/// Frame budget computed by SetWaypoints. When it runs out, UpdateMovement calls Stop even
		/// if the last waypoint was not reached.
		/// </summary>
		private int AutoMoveRemainingFrames
		{
			get;
			set;
		}

		/// <summary>
		/// Route being followed. Each PointF holds X in X and the world Z coordinate in Y.
		/// </summary>
		private PointF[] CurrentWaypoints
		{
			get;
			set;
		}

		private int CurrentWaypointIndex
		{
			get;
			set;
		}

		/// <summary>
		/// Weight from 0 to 1 used to mix headings around a waypoint switch. A value of 0 means no
		/// blend is in progress.
		/// </summary>
		private float CurrentWaypointBlend
		{
			get;
			set;
		}

		/// <summary>
		/// Target speed in units per second, before the slow-down factor and the walk/run band
		/// clamp.
		/// </summary>
		public float MoveVelocity
		{
			get;
			set;
		}

		#endregion Object instances and control

		#region Public properties

		/// <summary>
		/// Renderer scaling relative to 0.75; for example, scaling 0.75 gives a size of 1.0.
		/// Reading it requires a non-null Renderer.
		/// </summary>
		public float Size
		{
			get
			{
				return this.Renderer.Scaling / 0.75f;
			}
		}

		#endregion Public properties

		#region Private properties

		/// <summary>
		/// Handle returned by PlayAudio for the current voice. StopVoice passes it to StopAudio and
		/// clears it.
		/// </summary>
		private object CurrentVoice
		{
			get;
			set;
		}

		#endregion Private properties

		#region External data

		/// <summary>
		/// Chooses the footstep sound, and for snow the footprints. None, which ResetObjects sets,
		/// makes UpdateMotionSound produce nothing.
		/// </summary>
		public EnvironmentType CurrentEnvironment
		{
			get;
			set;
		}

		/// <summary>
		/// The character whose OnInteraction this one triggers while auto-moving inside that
		/// character's interaction circle.
		/// </summary>
		public Character InteractionCharacter
		{
			get;
			set;
		}

		/// <summary>
		/// Callback that another character invokes through its DoInteraction. ResetObjects clears
		/// it.
		/// </summary>
		public Action OnInteraction
		{
			get;
			set;
		}

		/// <summary>
		/// Prop model bindings attached in ProcessObjectsCommon. Reset hides them, and
		/// SetNodeVisibility toggles them by name.
		/// </summary>
		protected SkeletonModelBinding KomonoBokutoEntry
		{
			get;
			set;
		}

		protected SkeletonModelBinding KomonoBoxEntry
		{
			get;
			set;
		}

		protected SkeletonModelBinding KomonoCakeEntry
		{
			get;
			set;
		}

		protected SkeletonModelBinding KomonoCameraEntry
		{
			get;
			set;
		}

		protected SkeletonModelBinding KomonoCupEntry
		{
			get;
			set;
		}

		protected SkeletonModelBinding KomonoDenwaEntry
		{
			get;
			set;
		}

		protected SkeletonModelBinding KomonoEnpituEntry
		{
			get;
			set;
		}

		protected SkeletonModelBinding KomonoFukuroEntry
		{
			get;
			set;
		}

		protected SkeletonModelBinding KomonoGameEntry
		{
			get;
			set;
		}

		protected SkeletonModelBinding KomonoHonEntry
		{
			get;
			set;
		}

		protected SkeletonModelBinding KomonoKyoukasyoEntry
		{
			get;
			set;
		}

		protected SkeletonModelBinding KomonoOhasiEntry
		{
			get;
			set;
		}

		protected SkeletonModelBinding KomonoOmamoriEntry
		{
			get;
			set;
		}

		protected SkeletonModelBinding KomonoOtyawanEntry
		{
			get;
			set;
		}

		protected SkeletonModelBinding KomonoPresentEntry
		{
			get;
			set;
		}

		protected SkeletonModelBinding KomonoPresentBigEntry
		{
			get;
			set;
		}

		protected SkeletonModelBinding KomonoSpoonEntry
		{
			get;
			set;
		}

		protected SkeletonModelBinding KomonoCakePieceEntry
		{
			get;
			set;
		}

		protected SkeletonModelBinding KomonoOnigiriEntry
		{
			get;
			set;
		}

		protected SkeletonModelBinding KomonoMeganeEntry
		{
			get;
			set;
		}

		protected SkeletonModelBinding KomonoMeganeHandEntry
		{
			get;
			set;
		}

		protected SkeletonModelBinding KomonoMeganeFloorEntry
		{
			get;
			set;
		}

		protected SkeletonModelBinding KomonoTorizaraEntry
		{
			get;
			set;
		}

		/// <summary>
		/// Reset and UpdateEyes dereference the open and closed bindings for every type except
		/// Null, so they must be assigned before those run. EyesXXEntry is attached in
		/// ProcessObjectsCommon.
		/// </summary>
		protected SkeletonModelBinding EyesOpenEntry
		{
			get;
			set;
		}

		protected SkeletonModelBinding EyesClosedEntry
		{
			get;
			set;
		}

		protected SkeletonModelBinding EyesXXEntry
		{
			get;
			set;
		}

		/// <summary>
		/// Mouth shape models. At most one is visible at a time, and the Closed shape and the
		/// silent state hide all three.
		/// </summary>
		protected SkeletonModelBinding MouthUEntry
		{
			get;
			set;
		}

		protected SkeletonModelBinding MouthAEntry
		{
			get;
			set;
		}

		protected SkeletonModelBinding MouthIEntry
		{
			get;
			set;
		}

		/// <summary>
		/// Gates UpdateHeadDirection's turning toward Kaede. When it is false, the head eases back
		/// to 0 instead. Reset sets it to true.
		/// </summary>
		public bool AutoHeadEnabled
		{
			get;
			set;
		}

		#endregion External data

		#region Character properties

		/// <summary>
		/// The getter reports false when there is no renderer. The setter also toggles the shadow
		/// (only for non-Null types) and the collider entry, so hidden characters stop colliding as
		/// well as drawing.
		/// </summary>
		public bool Visible
		{
			get
			{
				return this.Renderer != null && this.Renderer.Enabled;
			}
			set
			{
				if (this.Renderer != null)
				{
					this.Renderer.Enabled = value;
				}

				if (this.ShadowEffect != null && Type != CharacterType.Null)
				{
					this.ShadowEffect.Enabled = value;
				}

				if (this.PrimaryColliderEntry != null)
				{
					this.PrimaryColliderEntry.Enabled = value;
				}
			}
		}

		/// <summary>
		/// The renderer is the source of truth for reads, giving 0 without one. Writes go to every
		/// collider first, then the renderer and the shadow, so colliders still move while the
		/// renderer is null.
		/// </summary>
		public float PositionX
		{
			get
			{
				if (this.Renderer != null)
				{
					return this.Renderer.PositionX;
				}
				else
				{
					return 0;
				}
			}
			set
			{
				if (this.PrimaryColliderEntry != null)
				{
					this.PrimaryColliderEntry.MainCollider.X = value;
					if (this.PrimaryColliderEntry.OtherColliders != null)
					{
						foreach (CollisionCircle collider in this.PrimaryColliderEntry.OtherColliders)
						{
							collider.X = value;
						}
					}
				}

				if (this.Renderer != null)
				{
					this.Renderer.PositionX = value;
				}

				if (this.ShadowEffect != null)
				{
					this.ShadowEffect.PositionX = value;
				}
			}
		}

		/// <summary>
		/// Height is visual only: the colliders are flat circles in X and Z and are not touched
		/// here. The shadow stays on the ground and reacts to the new height instead.
		/// </summary>
		public float PositionY
		{
			get
			{
				if (this.Renderer != null)
				{
					return this.Renderer.PositionY;
				}
				else
				{
					return 0;
				}
			}
			set
			{
				if (this.Renderer != null)
				{
					this.Renderer.PositionY = value;
				}

				if (this.ShadowEffect != null)
				{
					this.ShadowEffect.PositionY = 0;

					// shadow alpha and size depend on PositionY
					if (value < 0.8f)
					{
						this.ShadowEffect.ColorA = ShadowAlpha;
						this.ShadowEffect.SizeX = ShadowSize;
						this.ShadowEffect.SizeY = ShadowSize;
					}
					else if (value < 3.8f)
					{
						this.ShadowEffect.ColorA = UtilMath.Lerp(0.8f, 3.8f, 1, 0, value) * ShadowAlpha;
						this.ShadowEffect.SizeX = UtilMath.Lerp(0.8f, 3.8f, 1, 3, value) * ShadowSize;
						this.ShadowEffect.SizeY = this.ShadowEffect.SizeX;
					}
					else
					{
						this.ShadowEffect.ColorA = 0;
						this.ShadowEffect.SizeX = 3;
						this.ShadowEffect.SizeY = 3;
					}

					// The enabled flag is recomputed on every height write: the shadow shows only
					// at non-negative height and for non-Null types. The check reads the height
					// back through the getter, which returns the renderer's value.
					if (this.PositionY >= 0 && Type != CharacterType.Null)
					{
						this.ShadowEffect.Enabled = true;
					}
					else
					{
						this.ShadowEffect.Enabled = false;
					}
				}
			}
		}

		/// <summary>
		/// Mirrors PositionX for the Z axis: all colliders, the renderer and the shadow move
		/// together.
		/// </summary>
		public float PositionZ
		{
			get
			{
				if (this.Renderer != null)
				{
					return this.Renderer.PositionZ;
				}
				else
				{
					return 0;
				}
			}
			set
			{
				if (this.PrimaryColliderEntry != null)
				{
					this.PrimaryColliderEntry.MainCollider.Z = value;
					if (this.PrimaryColliderEntry.OtherColliders != null)
					{
						foreach (CollisionCircle collider in this.PrimaryColliderEntry.OtherColliders)
						{
							collider.Z = value;
						}
					}
				}

				if (this.Renderer != null)
				{
					this.Renderer.PositionZ = value;
				}

				if (this.ShadowEffect != null)
				{
					this.ShadowEffect.PositionZ = value;
				}
			}
		}

		/// <summary>
		/// Logical heading in the X-Z plane. The facing vector is (cos Rotation, sin Rotation),
		/// matching the Atan2Safe(VelocityZ, VelocityX) call in UpdateMovement.
		/// </summary>
		public float Rotation
		{
			get
			{
				if (this.Renderer != null)
				{
					return -(this.Renderer.Rotation - CharacterModelRotation);
				}
				else
				{
					return 0;
				}
			}
			set
			{
				if (this.Renderer != null)
				{
					// Wraps the value into the open range (-2π, 2π) before conversion; for
					// example, 7.0 becomes about 0.717. Without a renderer the write is dropped.
					while (value >= 2 * (float)Math.PI)
						value -= 2 * (float)Math.PI;
					while (value <= -2 * (float)Math.PI)
						value += 2 * (float)Math.PI;
					this.Renderer.Rotation = -(value - CharacterModelRotation);
				}
			}
		}

		#region Rotation downlevel definitions

		/// <summary>
		/// Every bone-angle property returns 0 and ignores writes while Renderer is null, so these
		/// angles are not kept across DeleteObjects and CreateObjects.
		/// </summary>
		public float HeadRotation
		{
			get
			{
				if (this.Renderer == null)
				{
					return 0;
				}
				return this.headRotation;
			}
			set
			{
				if (this.Renderer == null)
				{
					return;
				}

				this.headRotation = value;
				this.SetHeadAngles();
			}
		}

		public float HeadTilt
		{
			get
			{
				if (this.Renderer == null)
				{
					return 0;
				}
				return this.headTilt;
			}
			set
			{
				if (this.Renderer == null)
				{
					return;
				}

				this.headTilt = value;
				this.SetHeadAngles();
			}
		}

		public float HeadYaw
		{
			get
			{
				if (this.Renderer == null)
				{
					return 0;
				}
				return this.headYaw;
			}
			set
			{
				if (this.Renderer == null)
				{
					return;
				}

				this.headYaw = value;
				this.SetHeadAngles();
			}
		}

		public float LeftHandRotation
		{
			get
			{
				if (this.Renderer == null)
				{
					return 0;
				}
				return this.leftHandRotation;
			}
			set
			{
				if (this.Renderer == null)
				{
					return;
				}

				this.leftHandRotation = value;
				this.SetLeftHandAngles();
			}
		}

		public float LeftHandTilt
		{
			get
			{
				if (this.Renderer == null)
				{
					return 0;
				}
				return this.leftHandTilt;
			}
			set
			{
				if (this.Renderer == null)
				{
					return;
				}

				this.leftHandTilt = value;
				this.SetLeftHandAngles();
			}
		}

		public float LeftHandYaw
		{
			get
			{
				if (this.Renderer == null)
				{
					return 0;
				}
				return this.leftHandYaw;
			}
			set
			{
				if (this.Renderer == null)
				{
					return;
				}

				this.leftHandYaw = value;
				this.SetLeftHandAngles();
			}
		}

		public float RightHandRotation
		{
			get
			{
				if (this.Renderer == null)
				{
					return 0;
				}
				return this.rightHandRotation;
			}
			set
			{
				if (this.Renderer == null)
				{
					return;
				}

				this.rightHandRotation = value;
				this.SetRightHandAngles();
			}
		}

		public float RightHandTilt
		{
			get
			{
				if (this.Renderer == null)
				{
					return 0;
				}
				return this.rightHandTilt;
			}
			set
			{
				if (this.Renderer == null)
				{
					return;
				}

				this.rightHandTilt = value;
				this.SetRightHandAngles();
			}
		}

		public float RightHandYaw
		{
			get
			{
				if (this.Renderer == null)
				{
					return 0;
				}
				return this.rightHandYaw;
			}
			set
			{
				if (this.Renderer == null)
				{
					return;
				}

				this.rightHandYaw = value;
				this.SetRightHandAngles();
			}
		}

		public float SpineRotation
		{
			get
			{
				if (this.Renderer == null)
				{
					return 0;
				}
				return this.spineRotation;
			}
			set
			{
				if (this.Renderer == null)
				{
					return;
				}

				this.spineRotation = value;
				this.SetSpineAngles();
			}
		}

		public float SpineTilt
		{
			get
			{
				if (this.Renderer == null)
				{
					return 0;
				}
				return this.spineTilt;
			}
			set
			{
				if (this.Renderer == null)
				{
					return;
				}

				this.spineTilt = value;
				this.SetSpineAngles();
			}
		}

		public float SpineYaw
		{
			get
			{
				if (this.Renderer == null)
				{
					return 0;
				}
				return this.spineYaw;
			}
			set
			{
				if (this.Renderer == null)
				{
					return;
				}

				this.spineYaw = value;
				this.SetSpineAngles();
			}
		}

		#endregion Rotation downlevel definitions

		/// <summary>
		/// Horizontal distance only; the Y heights of both characters are ignored.
		/// </summary>
		public float DistanceTo(Character character)
		{
			return (float)Math.Sqrt(
				(this.PositionX - character.PositionX) * (this.PositionX - character.PositionX) +
				(this.PositionZ - character.PositionZ) * (this.PositionZ - character.PositionZ));
		}

		/// <summary>
		/// With all three angles zero, the local override is switched off so the animation alone
		/// drives the bone. Otherwise the override is RotationX * RotationZ * RotationY. Changing
		/// that order changes the pose whenever more than one angle is nonzero.
		/// </summary>
		private void SetHeadAngles()
		{
			if (this.headRotation == 0 && this.headTilt == 0 && this.headYaw == 0)
			{
				this.Renderer.SkeletonNodes["head"].UseLocalTransform = false;
			}
			else
			{
				this.Renderer.SkeletonNodes["head"].UseLocalTransform = true;
				this.Renderer.SkeletonNodes["head"].LocalTransform =
					Matrix.RotationX(this.headRotation) * Matrix.RotationZ(this.headTilt) * Matrix.RotationY(this.headYaw);
			}
		}

		/// <summary>
		/// Same rule as SetHeadAngles, applied to the "hand_left" node.
		/// </summary>
		private void SetLeftHandAngles()
		{
			if (this.leftHandRotation == 0 && this.leftHandTilt == 0 && this.leftHandYaw == 0)
			{
				this.Renderer.SkeletonNodes["hand_left"].UseLocalTransform = false;
			}
			else
			{
				this.Renderer.SkeletonNodes["hand_left"].UseLocalTransform = true;
				this.Renderer.SkeletonNodes["hand_left"].LocalTransform =
					Matrix.RotationX(this.leftHandRotation) * Matrix.RotationZ(this.leftHandTilt) * Matrix.RotationY(this.leftHandYaw);
			}
		}

		/// <summary>
		/// Same rule as SetHeadAngles, applied to the "hand_right" node.
		/// </summary>
		private void SetRightHandAngles()
		{
			if (this.rightHandRotation == 0 && this.rightHandTilt == 0 && this.rightHandYaw == 0)
			{
				this.Renderer.SkeletonNodes["hand_right"].UseLocalTransform = false;
			}
			else
			{
				this.Renderer.SkeletonNodes["hand_right"].UseLocalTransform = true;
				this.Renderer.SkeletonNodes["hand_right"].LocalTransform =
					Matrix.RotationX(this.rightHandRotation) * Matrix.RotationZ(this.rightHandTilt) * Matrix.RotationY(this.rightHandYaw);
			}
		}

		/// <summary>
		/// Same rule as SetHeadAngles, applied to the "Spine" node.
		/// </summary>
		private void SetSpineAngles()
		{
			if (this.spineRotation == 0 && this.spineTilt == 0 && this.spineYaw == 0)
			{
				this.Renderer.SkeletonNodes["Spine"].UseLocalTransform = false;
			}
			else
			{
				this.Renderer.SkeletonNodes["Spine"].UseLocalTransform = true;
				this.Renderer.SkeletonNodes["Spine"].LocalTransform =
					Matrix.RotationX(this.spineRotation) * Matrix.RotationZ(this.spineTilt) * Matrix.RotationY(this.spineYaw);
			}
		}

		/// <summary>
		/// The default limit of float.MaxValue means the computed angle is never clamped.
		/// </summary>
		public void HeadLookAt(Character character, float maxRotation = float.MaxValue)
		{
			this.HeadLookAt(character.PositionX, character.PositionZ, maxRotation);
		}

		/// <summary>
		/// Sets HeadRotation at once, with no easing. For example, facing Rotation 0 with the
		/// target straight ahead on +X gives dot -1, acos(1) = 0, and an angle of 0. A target on +Z
		/// gives dot 0 and sinTheta -1, so the angle is +π/2 before clamping.
		/// </summary>
		public void HeadLookAt(float x, float z, float maxRotation)
		{
			float cos = (float)Math.Cos(Rotation);
			float sin = (float)Math.Sin(Rotation);

			float diffX = this.PositionX - x;
			float diffZ = this.PositionZ - z;
			float distance = (float)Math.Sqrt(diffX * diffX + diffZ * diffZ);
			float normalDiffX = diffX / distance;
			float normalDiffZ = diffZ / distance;

			// dot is the dot product of the facing vector (cos, sin) with the normalized vector
			// running from the target to this character.
			float dot = cos * normalDiffX + sin * normalDiffZ;
			float sinTheta = cos * normalDiffZ - sin * normalDiffX;
			// Signed angle between the facing direction and the direction to the target. The diff
			// vector points from the target back to this character, so the code takes acos of
			// -dot to get the angle toward the target, and sinTheta picks the side. The result
			// is then clamped to ±maxRotation.
			float angle = -(float)Math.Acos(-dot) * Math.Sign(sinTheta);

			// Clamps to ±maxRotation. For example, +π/2 with a limit of 0.5236 becomes 0.5236.
			if (angle > maxRotation)
			{
				angle = maxRotation;
			}
			else if (angle < -maxRotation)
			{
				angle = -maxRotation;
			}

			HeadRotation = angle;
		}

		#endregion Character properties

		/// <summary>
		/// Restores the default walk and run loops and sets MoveVelocity to the run default of 2.4.
		/// SetWaypoints calls it for manual moves; UpdateMovement later lowers the speed to 1.0
		/// indoors in manual game mode.
		/// </summary>
		public void ResetMovement()
		{
			this.RunAction = RunAction.RunLoop;
			this.WalkAction = WalkAction.WalkLoop;
			MoveVelocity = DefaultRunVelocity;
		}

		/// <summary>
		/// Every model path read by ProcessObjectsCommon appears in this list, so keep the two in
		/// step when adding or removing props.
		/// </summary>
		protected List<string> GetCommonResources()
		{
			return new List<string>() {
				"character/character.ks", "character/idle.ka", "character/walk.ka", "character/run.ka",
				"effect/shadow.tex", "effect/footstep.tex",
				"character/komono_bokuto.km", "character/komono_box.km", "character/komono_cake.km", "character/komono_camera.km",
				"character/komono_cup.km", "character/komono_denwa.km", "character/komono_enpitu.km", "character/komono_fukuro.km",
				"character/komono_game.km", "character/komono_hon.km", "character/komono_kyoukasyo.km", "character/komono_ohasi.km",
				"character/komono_omamori.km", "character/komono_otyawan.km", "character/komono_present.km", "character/komono_present_big.km",
				"character/komono_spoon.km", "character/komono_cake_piece.km", "character/komono_onigiri.km", "character/komono_torizara.km",
				"character/kaede_megane.km",
				"character/kaede_megane_floor.km",
				"character/kaede_megane_hand.km", "character/character_eyes_xx.km",
				"character/character_komono.tex"
			};
		}

		/// <summary>
		/// Requires a live Renderer from CreateObjects and loaded resources. It attaches each prop
		/// model and keeps the binding so that Reset and SetNodeVisibility can toggle it, so it
		/// must run before Reset.
		/// </summary>
		protected void ProcessObjectsCommon()
		{
			this.KomonoBokutoEntry = this.Renderer.AttachModel(Resources["character/komono_bokuto.km"]);
			this.KomonoBoxEntry = this.Renderer.AttachModel(Resources["character/komono_box.km"]);
			this.KomonoCakeEntry = this.Renderer.AttachModel(Resources["character/komono_cake.km"]);
			this.KomonoCameraEntry = this.Renderer.AttachModel(Resources["character/komono_camera.km"]);
			this.KomonoCupEntry = this.Renderer.AttachModel(Resources["character/komono_cup.km"]);
			this.KomonoDenwaEntry = this.Renderer.AttachModel(Resources["character/komono_denwa.km"]);
			this.KomonoEnpituEntry = this.Renderer.AttachModel(Resources["character/komono_enpitu.km"]);
			this.KomonoFukuroEntry = this.Renderer.AttachModel(Resources["character/komono_fukuro.km"]);
			this.KomonoGameEntry = this.Renderer.AttachModel(Resources["character/komono_game.km"]);
			this.KomonoHonEntry = this.Renderer.AttachModel(Resources["character/komono_hon.km"]);
			this.KomonoKyoukasyoEntry = this.Renderer.AttachModel(Resources["character/komono_kyoukasyo.km"]);
			this.KomonoOhasiEntry = this.Renderer.AttachModel(Resources["character/komono_ohasi.km"]);
			this.KomonoOmamoriEntry = this.Renderer.AttachModel(Resources["character/komono_omamori.km"]);
			this.KomonoOtyawanEntry = this.Renderer.AttachModel(Resources["character/komono_otyawan.km"]);
			this.KomonoPresentEntry = this.Renderer.AttachModel(Resources["character/komono_present.km"]);
			this.KomonoPresentBigEntry = this.Renderer.AttachModel(Resources["character/komono_present_big.km"]);
			this.KomonoSpoonEntry = this.Renderer.AttachModel(Resources["character/komono_spoon.km"]);
			this.KomonoCakePieceEntry = this.Renderer.AttachModel(Resources["character/komono_cake_piece.km"]);
			this.KomonoOnigiriEntry = this.Renderer.AttachModel(Resources["character/komono_onigiri.km"]);
			this.KomonoMeganeEntry = this.Renderer.AttachModel(Resources["character/kaede_megane.km"]);
			this.KomonoMeganeFloorEntry = this.Renderer.AttachModel(Resources["character/kaede_megane_floor.km"]);
			this.KomonoMeganeHandEntry = this.Renderer.AttachModel(Resources["character/kaede_megane_hand.km"]);
			this.KomonoTorizaraEntry = this.Renderer.AttachModel(Resources["character/komono_torizara.km"]);
			this.EyesXXEntry = this.Renderer.AttachModel(Resources["character/character_eyes_xx.km"]);

			// Bind required textures
			this.Renderer.TextureDictionary["kaede"] = Resources["character/kaede.tex"];
			this.Renderer.TextureDictionary["character_komono"] = Resources["character/character_komono.tex"];
		}

		#region Initialization

		#region Constructor

		/// <summary>
		/// Builds the collider layout by type: Kaede gets one solid circle of radius 0.33; every
		/// other type gets a solid circle of 0.2 plus a non-solid interaction circle of 1.3. The
		/// entry starts disabled, and MoveVelocity starts at the walk default of 1.0.
		/// </summary>
		public Character(GameTask task, CharacterType type)
			: base(task)
		{
			Type = type;

			// Object instances and control fields
			this.Renderer = null;

			this.IsAutoMove = false;
			this.AutoMoveRemainingFrames = 0;

			this.currentActionType = ActionType.None;
			this.currentMotion = "";

			this.WalkAction = WalkAction.WalkLoop;
			this.RunAction = RunAction.RunLoop;

			this.MoveVelocity = DefaultWalkVelocity;

			// Collider entry
			this.PrimaryColliderEntry = new CollisionWorld.PrimaryColliderEntry();

			if (Type == CharacterType.Kaede)
			{
				this.PrimaryColliderEntry.MainCollider = new CollisionCircle(0, 0, CharacterRadius, true);
			}
			else
			{
				this.PrimaryColliderEntry.MainCollider = new CollisionCircle( 0, 0, OtherCharacterRadius, true);
				// The assignment inside the array initializer also stores the circle in
				// InteractionCollider. The same object is therefore moved by the position setters
				// and read by the interaction checks.
				this.PrimaryColliderEntry.OtherColliders = new CollisionCircle[] {
					this.InteractionCollider = new CollisionCircle(0, 0, Character.InteractionEnabledRadius, false)
				};
			}

			// Each circle gets the count CharacterType.Max. Elsewhere its Collision flags are
			// indexed by (int)CharacterType values.
			this.PrimaryColliderEntry.MainCollider.Initialize((int)CharacterType.Max);
			if (this.PrimaryColliderEntry.OtherColliders != null)
			{
				foreach (CollisionCircle collider in this.PrimaryColliderEntry.OtherColliders)
				{
					collider.Initialize((int)CharacterType.Max);
				}
			}
			// Stays disabled until CreateObjects sets Visible to true.
			this.PrimaryColliderEntry.Enabled = false;

			this.LoadedVoices = new List<string>();

			// External data fields
			this.InteractionCharacter = null;
			this.OnInteraction = null;
		}

		#endregion Constructor

		#region Objects

		/// <summary>
		/// Visible must be cleared before Renderer is set to null, because its setter only reaches
		/// the renderer while it exists. Nulling both renderers turns the per-frame updates into
		/// no-ops, and every preloaded voice is unloaded.
		/// </summary>
		public void DeleteObjects()
		{
			this.Visible = false;

			this.Graphics.RemoveRenderer(this.EffectRenderer);
			this.EffectRenderer = null;

			this.Graphics.RemoveRenderer(this.Renderer);
			this.Renderer = null;

			foreach (string voice in this.LoadedVoices)
			{
				this.UnloadResource(voice);
			}
			this.LoadedVoices.Clear();
		}

		/// <summary>
		/// Creates the skeleton renderer from the shared skeleton resource and an effect renderer
		/// holding the shadow; footprints are added to it later. Setting Visible at the end also
		/// enables the collider entry.
		/// </summary>
		public void CreateObjects()
		{
			#region Renderers

			this.Renderer = Graphics.CreateSkeletonRenderer(Resources["character/character.ks"]);
			this.Renderer.Camera = CameraObject;
			this.Renderer.Priority = LayerPriority.CharacterRendererPriority;
			Graphics.AddRenderer(this.Renderer);

			this.EffectRenderer = Graphics.CreateEffectRenderer();
			this.EffectRenderer.Camera = CameraObject;
			this.EffectRenderer.Priority = LayerPriority.CharacterEffectRendererPriority;

			this.EffectRenderer.AddEntry(this.ShadowEffect = new EffectEntry(Resources["effect/shadow.tex"], ShadowSize, ShadowSize));
			// Rotated 90 degrees about X so the shadow quad lies flat on the ground.
			this.ShadowEffect.RotationX = UtilMath.DegToRad(90);
			this.ShadowEffect.ColorA = ShadowAlpha;
			Graphics.AddRenderer(this.EffectRenderer);

			#endregion Renderers

			// Clearing currentMotion ensures the first SetAction after a re-create is not skipped
			// by the same-motion check in SetActionData.
			this.currentActionType = ActionType.None;
			this.currentMotion = "";

			this.WalkAction = WalkAction.WalkLoop;
			this.RunAction = RunAction.RunLoop;

			this.Visible = true;
		}

		/// <summary>
		/// Base cleanup between scenes. It sets the environment to None so no footstep sounds play,
		/// unloads preloaded voices, and drops the interaction callback.
		/// </summary>
		public virtual void ResetObjects()
		{
			this.CurrentEnvironment = EnvironmentType.None;

			foreach (string voice in this.LoadedVoices)
			{
				this.UnloadResource(voice);
			}
			this.LoadedVoices.Clear();

			this.OnInteraction = null;
		}

		#endregion Objects

		/// <summary>
		/// Requires the prop bindings from ProcessObjectsCommon and, for non-Null types, the eye
		/// and mouth bindings. It hides every prop, shows open eyes and the U mouth, and restarts
		/// automatic blinking.
		/// </summary>
		public virtual void Reset()
		{
			#region Reset models

			this.KomonoBokutoEntry.Visible = false;
			this.KomonoBoxEntry.Visible = false;
			this.KomonoCakeEntry.Visible = false;
			this.KomonoCameraEntry.Visible = false;
			this.KomonoCupEntry.Visible = false;
			this.KomonoDenwaEntry.Visible = false;
			this.KomonoEnpituEntry.Visible = false;
			this.KomonoFukuroEntry.Visible = false;
			this.KomonoGameEntry.Visible = false;
			this.KomonoHonEntry.Visible = false;
			this.KomonoKyoukasyoEntry.Visible = false;
			this.KomonoMeganeEntry.Visible = false;
			this.KomonoMeganeFloorEntry.Visible = false;
			this.KomonoMeganeHandEntry.Visible = false;
			this.KomonoOhasiEntry.Visible = false;
			this.KomonoOmamoriEntry.Visible = false;
			this.KomonoOtyawanEntry.Visible = false;
			this.KomonoPresentEntry.Visible = false;
			this.KomonoPresentBigEntry.Visible = false;
			this.KomonoCakePieceEntry.Visible = false;
			this.KomonoSpoonEntry.Visible = false;
			this.KomonoOnigiriEntry.Visible = false;
			this.KomonoTorizaraEntry.Visible = false;

			if (this.Type != CharacterType.Null)
			{
				this.EyesOpenEntry.Visible = true;
				this.EyesClosedEntry.Visible = false;
				this.MouthUEntry.Visible = true;
				this.MouthAEntry.Visible = false;
				this.MouthIEntry.Visible = false;
			}

			#endregion Reset models

			this.EyesBehavior = EyesBehaviorType.Auto;
			this.ResetEyeBlinkCounter();

			this.AutoHeadEnabled = true;
		}

		/// <summary>
		/// Random.Next(155, 270) yields 155 to 269 frames, which is about 2.6 to 4.5 seconds
		/// between blinks at 60 updates per second.
		/// </summary>
		private void ResetEyeBlinkCounter()
		{
			int min = 155;
			int max = 270;
			this.EyesBlinkRemainingFrames = Character.randomSource.Next(min, max);
		}

		/// <summary>
		/// Each mouth shape is held for 6 to 17 frames.
		/// </summary>
		private void ResetMouthCounter()
		{
			int min = 6;
			int max = 18;
			this.MouthChangeRemainingFrames = Character.randomSource.Next(min, max);
		}

		#endregion Initialization

		#region Actions

		/// <summary>
		/// A request for the clip already playing returns immediately, so any callback passed with
		/// it is dropped. Without a renderer nothing happens. Otherwise the clip is blended in, the
		/// height is set from the action type, and MotionSpeed returns to 1.
		/// </summary>
		private void SetActionData(string motion, bool isLoop, float blendDuration, ActionType actionType, Action callback)
		{
			if (this.currentMotion == motion)
			{
				return;
			}

			if (this.Renderer == null)
			{
				return;
			}

			this.Renderer.SetMotion(this.Resources[motion], blendDuration, !isLoop);

			// Routed through PositionY so the shadow's size and alpha update with the new pose
			// height.
			this.PositionY = this.StandPositionY * CharacterAction.GetActionTypeHeight(actionType);
			this.Renderer.Loop = isLoop;
			this.MotionSpeed = 1;

			this.currentMotion = motion;
			this.currentActionType = actionType;

			if (callback != null)
			{
				if (isLoop)
				{
					// A looping clip never reports Finished, so its callback could never fire; the
					// code rejects that combination.
					throw new NotSupportedException();
				}

				// Polls once per frame. It calls the callback once when the clip finishes, then
				// ends. If the renderer was deleted first, it ends silently without calling the
				// callback.
				AddTask(() => {
					if (this.Renderer == null)
					{
						return false;
					}
					if (this.Renderer.Finished)
					{
						callback();
						return false;
					}

					return true;
				});
			}
		}

		/// <summary>
		/// Each enum overload maps its action to a motion name, a loop flag and an ActionType. The
		/// overloads without a duration blend over DefaultBlendDuration, 0.15 seconds.
		/// </summary>
		public void SetAction(IdleAction action, Action callback = null)
		{
			this.SetAction(action, Character.DefaultBlendDuration, callback);
		}

		public const float DefaultBlendDuration = 0.15f;
		public const float DefaultBlendDurationScript = 0.5f;

		public void SetAction(IdleAction action, float blendDuration, Action callback = null)
		{
			this.SetActionData(CharacterAction.GetActionMotion(action), CharacterAction.IsActionLoop(action), blendDuration, ActionType.Idle, callback);
		}

		public void SetAction(WalkAction action, Action callback = null)
		{
			this.SetAction(action, Character.DefaultBlendDuration, callback);
		}

		public void SetAction(WalkAction action, float blendDuration, Action callback = null)
		{
			this.SetActionData(CharacterAction.GetActionMotion(action), CharacterAction.IsActionLoop(action), blendDuration, ActionType.Walk, callback);
		}

		public void SetAction(RunAction action, Action callback = null)
		{
			this.SetAction(action, Character.DefaultBlendDuration, callback);
		}

		public void SetAction(RunAction action, float blendDuration, Action callback = null)
		{
			this.SetActionData(CharacterAction.GetActionMotion(action), CharacterAction.IsActionLoop(action), blendDuration, ActionType.Run, callback);
		}

		public void SetAction(OnnasuwariAction action, Action callback = null)
		{
			this.SetAction(action, Character.DefaultBlendDuration, callback);
		}

		public void SetAction(OnnasuwariAction action, float blendDuration, Action callback = null)
		{
			this.SetActionData(CharacterAction.GetActionMotion(action), CharacterAction.IsActionLoop(action), blendDuration, ActionType.Onnasuwari, callback);
		}

		public void SetAction(AguraAction action, Action callback = null)
		{
			this.SetAction(action, Character.DefaultBlendDuration, callback);
		}

		public void SetAction(AguraAction action, float blendDuration, Action callback = null)
		{
			this.SetActionData(CharacterAction.GetActionMotion(action), CharacterAction.IsActionLoop(action), blendDuration, ActionType.Agura, callback);
		}

		public void SetAction(SeizaAction action, Action callback = null)
		{
			this.SetAction(action, Character.DefaultBlendDuration, callback);
		}

		public void SetAction(SeizaAction action, float blendDuration, Action callback = null)
		{
			this.SetActionData(CharacterAction.GetActionMotion(action), CharacterAction.IsActionLoop(action), blendDuration, ActionType.Seiza, callback);
		}

		public void SetAction(IsusuwariAction action, Action callback = null)
		{
			this.SetAction(action, Character.DefaultBlendDuration, callback);
		}

		public void SetAction(IsusuwariAction action, float blendDuration, Action callback = null)
		{
			this.SetActionData(CharacterAction.GetActionMotion(action), CharacterAction.IsActionLoop(action), blendDuration, ActionType.Isusuwari, callback);
		}

		public void SetAction(NeruAction action, Action callback = null)
		{
			this.SetAction(action, Character.DefaultBlendDuration, callback);
		}

		public void SetAction(NeruAction action, float blendDuration, Action callback = null)
		{
			this.SetActionData(CharacterAction.GetActionMotion(action), CharacterAction.IsActionLoop(action), blendDuration, ActionType.Neru, callback);
		}

		public void SetAction(SyagamiAction action, Action callback = null)
		{
			this.SetAction(action, Character.DefaultBlendDuration, callback);
		}

		public void SetAction(SyagamiAction action, float blendDuration, Action callback = null)
		{
			this.SetActionData(CharacterAction.GetActionMotion(action), CharacterAction.IsActionLoop(action), blendDuration, ActionType.Syagami, callback);
		}

		public void SetAction(SippoCopterAction action, Action callback = null)
		{
			this.SetAction(action, Character.DefaultBlendDuration, callback);
		}

		public void SetAction(SippoCopterAction action, float blendDuration, Action callback = null)
		{
			this.SetActionData(CharacterAction.GetActionMotion(action), CharacterAction.IsActionLoop(action), blendDuration, ActionType.SippoCopter, callback);
		}

		/// <summary>
		/// Dispatches on the runtime enum type. A value of any other type, such as a plain int,
		/// matches no branch and is ignored.
		/// </summary>
		public void SetAction(object action, Action callback = null)
		{
			this.SetAction(action, Character.DefaultBlendDuration, callback);
		}

		public void SetAction(object action, float blendDuration, Action callback = null)
		{
			if (action is IdleAction)
			{
				this.SetAction((IdleAction)action, blendDuration, callback);
			}
			else if (action is WalkAction)
			{
				this.SetAction((WalkAction)action, blendDuration, callback);
			}
			else if (action is RunAction)
			{
				this.SetAction((RunAction)action, blendDuration, callback);
			}
			else if (action is OnnasuwariAction)
			{
				this.SetAction((OnnasuwariAction)action, blendDuration, callback);
			}
			else if (action is AguraAction)
			{
				this.SetAction((AguraAction)action, blendDuration, callback);
			}
			else if (action is SeizaAction)
			{
				this.SetAction((SeizaAction)action, blendDuration, callback);
			}
			else if (action is IsusuwariAction)
			{
				this.SetAction((IsusuwariAction)action, blendDuration, callback);
			}
			else if (action is NeruAction)
			{
				this.SetAction((NeruAction)action, blendDuration, callback);
			}
			else if (action is SyagamiAction)
			{
				this.SetAction((SyagamiAction)action, blendDuration, callback);
			}
			else if (action is SippoCopterAction)
			{
				this.SetAction((SippoCopterAction)action, blendDuration, callback);
			}
		}

		#endregion Actions

		#region Update method

		/// <summary>
		/// Advances the clip by MotionSpeed * BreatheSpeed / 60 per call. A finished one-shot clip
		/// drops back to IdleLoop and skips sound checks that frame. Otherwise the normalized times
		/// before and after the step are compared to fire footstep events.
		/// </summary>
		private void UpdateMotion()
		{
			if (this.Renderer == null)
			{
				return;
			}

			float previousTime = this.Renderer.NormalizedTime;
			this.Renderer.Time += (this.MotionSpeed * this.BreatheSpeed / 60);

			if (!this.Renderer.Loop && this.Renderer.Finished)
			{
				this.SetAction(IdleAction.IdleLoop);
				return;
			}

			float newTime = this.Renderer.NormalizedTime;

			this.UpdateMotionSound(previousTime, newTime);
		}

		/// <summary>
		/// Not called from Update. While Kaede overlaps this character's interaction circle and
		/// AutoHeadEnabled is set, the head turns by 0.015 per call toward Kaede. The sign of
		/// sinTheta gives the side.
		/// </summary>
		public void UpdateHeadDirection()
		{
			if (this.Renderer == null)
			{
				return;
			}

			if (this.InteractionCollider.Collision[(int)CharacterType.Kaede] && this.AutoHeadEnabled)
			{
				float cos = (float)Math.Cos(this.Rotation + this.HeadRotation);
				float sin = (float)Math.Sin(this.Rotation + this.HeadRotation);
				float diffX = Kaede.PositionX - this.PositionX;
				float diffZ = Kaede.PositionZ - this.PositionZ;
				float sinTheta = sin * diffX - cos * diffZ;

				if (sinTheta > 0)
				{
					// The head steps only if Kaede is still on the same side after the trial step.
					// This keeps it from overshooting and flipping back and forth around the
					// target direction.
					float steppedAngle = this.HeadRotation - Character.HeadRotationVelocity;
					float cos2 = (float)Math.Cos(this.Rotation + steppedAngle);
					float sin2 = (float)Math.Sin(this.Rotation + steppedAngle);
					float sinTheta2 = sin2 * diffX - cos2 * diffZ;
					if (sinTheta2 > 0)
					{
						this.HeadRotation = steppedAngle;
						if (this.HeadRotation <= -MaxHeadRotation)
						{
							this.HeadRotation = -MaxHeadRotation;
						}
					}
				}
				else
				{
					float steppedAngle = this.HeadRotation + Character.HeadRotationVelocity;
					float cos2 = (float)Math.Cos(this.Rotation + steppedAngle);
					float sin2 = (float)Math.Sin(this.Rotation + steppedAngle);
					float sinTheta2 = sin2 * diffX - cos2 * diffZ;
					if (sinTheta2 < 0)
					{
						this.HeadRotation = steppedAngle;
						if (this.HeadRotation >= MaxHeadRotation)
						{
							this.HeadRotation = MaxHeadRotation;
						}
					}
				}
			}
			else
			{
				// With no one in range, the head eases toward 0 by 0.01 per call and snaps to 0
				// when it crosses. For example, 0.005 goes to -0.005 and is set to 0.
				if (this.HeadRotation != 0)
				{
					if (this.HeadRotation < 0)
					{
						this.HeadRotation += Character.HeadRotationReturnVelocity;
						if (this.HeadRotation >= 0)
						{
							this.HeadRotation = 0;
						}
					}
					else
					{
						this.HeadRotation -= Character.HeadRotationReturnVelocity;
						if (this.HeadRotation <= 0)
						{
							this.HeadRotation = 0;
						}
					}
				}
			}
		}

		/// <summary>
		/// A step fires when its time lies in (previousTime, newTime]. Walk and run share the same
		/// step times. On dirt, tatami and wood, the break allows at most one sound per frame.
		/// </summary>
		private void UpdateMotionSound(float previousTime, float newTime)
		{
			float[] stepTimes = null;
			if (currentActionType == ActionType.Walk)
			{
				stepTimes = Character.WalkStepTimes;
			}
			else if (currentActionType == ActionType.Run)
			{
				stepTimes = Character.WalkStepTimes;
			}

			if (stepTimes != null)
			{
				for (int i = 0; i < stepTimes.Length; i++)
				{
					if (this.CurrentEnvironment == EnvironmentType.Dirt)
					{
						if (previousTime < stepTimes[i] && newTime >= stepTimes[i] && this.IsSoundsEnabled())
						{
							// Step on dirt
							this.PlayAudio("sfx/foot_dirt.sfx", this.PositionX, this.PositionZ);
							break;
						}
					}
					else if (this.CurrentEnvironment == EnvironmentType.Tatami)
					{
						if (previousTime < stepTimes[i] && newTime >= stepTimes[i] && this.IsSoundsEnabled())
						{
							// step on tatami
							this.PlayAudio("sfx/foot_tatami.sfx", this.PositionX, this.PositionZ);
							break;
						}
					}
					else if (this.CurrentEnvironment == EnvironmentType.Snow)
					{
						// Snow has no break, so both feet can fire in the same frame. The
						// footprint is placed even when sounds are disabled.
						if (previousTime < stepTimes[i] + SnowStepSoundTimeDelta && newTime >= stepTimes[i] + SnowStepSoundTimeDelta && this.IsSoundsEnabled())
						{
							this.PlayAudio("sfx/foot_snow.sfx", this.PositionX, this.PositionZ);
						}
						if (previousTime < stepTimes[i] && newTime >= stepTimes[i])
						{
							// Show footstep print
							FootstepEntry footstepEntry = new FootstepEntry(
								this.PositionX, this.PositionZ, this.Rotation,
								Character.WalkStepTypes[i], Resources["effect/footstep.tex"]);
							this.EffectRenderer.AddEntry(footstepEntry.EffectEntry);

							// The footprint fades over its lifetime and then removes itself. The
							// null check covers an EffectRenderer that DeleteObjects has already
							// removed.
							this.AddTask(() => {
								if (!footstepEntry.Update())
								{
									if (this.EffectRenderer != null)
									{
										this.EffectRenderer.RemoveEntry(footstepEntry.EffectEntry);
									}
									return false;
								}

								return true;
							});
						}
					}
					else if (this.CurrentEnvironment == EnvironmentType.Wood)
					{
						if (previousTime < stepTimes[i] && newTime >= stepTimes[i] && this.IsSoundsEnabled())
						{
							// Step on wood
							this.PlayAudio("sfx/foot_wood.sfx", this.PositionX, this.PositionZ);
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Force at or below 0.2 is a dead zone: the waypoint is set at the current position, which
		/// is within the 0.1 stop distance, so the next update stops the character. Above that, the
		/// target lies one second's travel ahead; for example, force 1 outdoors puts it 2.4 units
		/// along the direction.
		/// </summary>
		public void MoveManual(float direction, float force)
		{
			if (force > 0.2f)
			{
				float velocity = this.CurrentStage.IsIndoors ? DefaultWalkVelocity : DefaultRunVelocity;

				float dX = (float)Math.Cos(direction) * UtilMath.Lerp(0.2f, 1, 0, 1, force) * velocity;
				float dZ = (float)Math.Sin(direction) * UtilMath.Lerp(0.2f, 1, 0, 1, force) * velocity;

				this.SetWaypoint(this.PositionX + dX, this.PositionZ + dZ, true);
			}
			else
			{
				this.SetWaypoint(this.PositionX, this.PositionZ, true);
			}
		}

		/// <summary>
		/// Same as Stop but switches to idle with no blend. The explicit height is needed because
		/// SetActionData skips everything, including the height, when idle is already playing.
		/// </summary>
		public void StopNow()
		{
			this.IsAutoMove = false;
			this.VelocityX = 0;
			this.VelocityZ = 0;

			this.SetAction(IdleAction.IdleLoop, 0, null);	// No blend
			this.PositionY = this.StandPositionY * CharacterAction.GetActionTypeHeight(ActionType.Idle);
			this.MotionSpeed = 1;
		}

		/// <summary>
		/// Cancels waypoint following, zeroes velocity and blends to idle. Setting the height
		/// explicitly covers the case where idle was already the current clip.
		/// </summary>
		public void Stop()
		{
			this.IsAutoMove = false;
			this.VelocityX = 0;
			this.VelocityZ = 0;

			this.SetAction(IdleAction.IdleLoop);
			this.PositionY = this.StandPositionY * CharacterAction.GetActionTypeHeight(ActionType.Idle);
			this.MotionSpeed = 1;
		}

		/// <summary>
		/// Movement runs first so that this frame's clip choice and MotionSpeed apply before the
		/// clip time advances.
		/// </summary>
		public void Update()
		{
			this.UpdateMovement();
			this.UpdateMotion();
			this.UpdateEyes();
			this.UpdateMouth();
		}

		/// <summary>
		/// In Auto mode, the eyes close when the counter reaches 0 and stay closed until it reaches
		/// -6, which is 7 frames (counter values 0 through -6). The fixed modes set the counter to
		/// int.MaxValue.
		/// </summary>
		private void UpdateEyes()
		{
			if (this.Renderer == null)
			{
				return;
			}

			if (this.Type == CharacterType.Null)
			{
				this.EyesXXEntry.Visible = false;
				return;
			}

			switch (this.EyesBehavior)
			{
				case EyesBehaviorType.Auto:
					if (this.EyesBlinkRemainingFrames == int.MaxValue)
					{
						this.ResetEyeBlinkCounter();
					}

					if (this.EyesBlinkRemainingFrames <= 0)
					{
						this.EyesClosedEntry.Visible = true;
						this.EyesOpenEntry.Visible = false;
						this.EyesXXEntry.Visible = false;

						if (this.EyesBlinkRemainingFrames <= -6)
						{
							this.ResetEyeBlinkCounter();
						}
					}
					else
					{
						this.EyesClosedEntry.Visible = false;
						this.EyesOpenEntry.Visible = true;
						this.EyesXXEntry.Visible = false;
					}
					this.EyesBlinkRemainingFrames--;
					break;

				case EyesBehaviorType.Closed:
					this.EyesBlinkRemainingFrames = int.MaxValue;
					this.EyesClosedEntry.Visible = true;
					this.EyesOpenEntry.Visible = false;
					this.EyesXXEntry.Visible = false;
					break;

				case EyesBehaviorType.Open:
					this.EyesBlinkRemainingFrames = int.MaxValue;
					this.EyesClosedEntry.Visible = false;
					this.EyesOpenEntry.Visible = true;
					this.EyesXXEntry.Visible = false;
					break;

				case EyesBehaviorType.XX:
					this.EyesBlinkRemainingFrames = int.MaxValue;
					this.EyesClosedEntry.Visible = false;
					this.EyesOpenEntry.Visible = false;
					this.EyesXXEntry.Visible = true;
					break;
			}
		}

		private void UpdateMouth()
		{
			if (this.Renderer == null)
			{
				return;
			}

			if (this.Type == CharacterType.Null)
			{
				return;
			}

			if (this.IsSpeaking)
			{
				if (this.MouthChangeRemainingFrames == int.MaxValue)
				{
					this.ResetMouthCounter();
					int rnd = Character.randomSource.Next(3);
					switch (rnd)
					{
						case 0:
							this.MouthBehavior = MouthBehaviorType.A;
							break;

						case 1:
							this.MouthBehavior = MouthBehaviorType.I;
							break;

						case 2:
							this.MouthBehavior = MouthBehaviorType.U;
							break;
					}
				}

				if (this.MouthChangeRemainingFrames <= 0)
				{
					this.ResetMouthCounter();
					switch (this.MouthBehavior)
					{
						case MouthBehaviorType.A:
							{
								int rnd = Character.randomSource.Next(3);
								switch (rnd)
								{
									case 0: this.MouthBehavior = MouthBehaviorType.Closed; break;
									case 1: this.MouthBehavior = MouthBehaviorType.I; break;
									case 2: this.MouthBehavior = MouthBehaviorType.U; break;
								}
							}
							break;

						case MouthBehaviorType.I:
							{
								int rnd = Character.randomSource.Next(3);
								switch (rnd)
								{
									case 0: this.MouthBehavior = MouthBehaviorType.A; break;
									case 1: this.MouthBehavior = MouthBehaviorType.Closed; break;
									case 2: this.MouthBehavior = MouthBehaviorType.U; break;
								}
							}
							break;

						case MouthBehaviorType.U:
							{
								int rnd = Character.randomSource.Next(3);
								switch (rnd)
								{
									case 0: this.MouthBehavior = MouthBehaviorType.A; break;
									case 1: this.MouthBehavior = MouthBehaviorType.I; break;
									case 2: this.MouthBehavior = MouthBehaviorType.Closed; break;
								}
							}
							break;

						case MouthBehaviorType.Closed:
							{
								int rnd = Character.randomSource.Next(3);
								switch (rnd)
								{
									case 0: this.MouthBehavior = MouthBehaviorType.A; break;
									case 1: this.MouthBehavior = MouthBehaviorType.I; break;
									case 2: this.MouthBehavior = MouthBehaviorType.U; break;
								}
							}
							break;
					}
				}

				switch (this.MouthBehavior)
				{
					case MouthBehaviorType.A:
						this.MouthUEntry.Visible = false;
						this.MouthAEntry.Visible = true;
						this.MouthIEntry.Visible = false;
						break;

					case MouthBehaviorType.I:
						this.MouthUEntry.Visible = false;
						this.MouthAEntry.Visible = false;
						this.MouthIEntry.Visible = true;
						break;

					case MouthBehaviorType.U:
						this.MouthUEntry.Visible = true;
						this.MouthAEntry.Visible = false;
						this.MouthIEntry.Visible = false;
						break;

					case MouthBehaviorType.Closed:
						this.MouthUEntry.Visible = false;
						this.MouthAEntry.Visible = false;
						this.MouthIEntry.Visible = false;
						break;
				}

				this.MouthChangeRemainingFrames--;
			}
			else
			{
				this.MouthUEntry.Visible = false;
				this.MouthAEntry.Visible = false;
				this.MouthIEntry.Visible = false;
				this.MouthChangeRemainingFrames = int.MaxValue;
			}
		}

		private void UpdateMovement()
		{
			if (this.IsAutoMove)
			{
				// Direction to the current waypoint. When the character stands exactly on it, the
				// current facing is used instead, so the heading stays and Atan2Safe never gets a
				// zero vector.
				float diffX = this.CurrentWaypoints[this.CurrentWaypointIndex].X - this.PositionX;
				float diffZ = this.CurrentWaypoints[this.CurrentWaypointIndex].Y - this.PositionZ;
				float remainingDistance = (float)Math.Sqrt(diffX * diffX + diffZ * diffZ);
				float normalDiffX = remainingDistance > 0 ? diffX / remainingDistance : (float)Math.Cos(this.Rotation);
				float normalDiffZ = remainingDistance > 0 ? diffZ / remainingDistance : (float)Math.Sin(this.Rotation);

				float newNormalDiffX = normalDiffX;
				float newNormalDiffZ = normalDiffZ;

				// Realign the velocity indoors in manual mode, in case a faster velocity was left over
				if (this.CurrentStage.IsIndoors == true
					&& MoveVelocity > DefaultWalkVelocity
					&& this.GameMode == GameMode.Manual)
				{
					MoveVelocity = DefaultWalkVelocity;
				}


				// Slow down factor
				float slowDownFactor = 1;
				if (remainingDistance <= AutoWalkStopDistance)
				{
					this.AutoMoveRemainingFrames = 0;
				}
				else if (this.MoveVelocity >= MinimumRunVelocity && remainingDistance <= RunSlowDownDistance && this.CurrentWaypointIndex == this.CurrentWaypoints.Length - 1)
				{
					slowDownFactor = remainingDistance / RunSlowDownDistance;
				}
				else if (this.MoveVelocity < MinimumRunVelocity && remainingDistance <= WalkSlowDownDistance && this.CurrentWaypointIndex == this.CurrentWaypoints.Length - 1)
				{
					slowDownFactor = remainingDistance / WalkSlowDownDistance;
				}
				else if (remainingDistance <= ChangeWaypointDistance && this.CurrentWaypointIndex < this.CurrentWaypoints.Length - 1)
				{
					// At a switch, the blend starts at MoveVelocity / 0.6 / 60 and this frame's
					// heading leans toward the next waypoint before the index advances. For
					// example, at 2.4 the blend grows by about 0.067 per frame, finishing in 15
					// frames; at 0.6 it takes 60 frames.
					float velocity = this.MoveVelocity / ChangeWaypointDistance;
					this.CurrentWaypointBlend = velocity / 60;

					float diffX2 = this.CurrentWaypoints[this.CurrentWaypointIndex + 1].X - this.PositionX;
					float diffZ2 = this.CurrentWaypoints[this.CurrentWaypointIndex + 1].Y - this.PositionZ;
					float remainingDistance2 = (float)Math.Sqrt(diffX2 * diffX2 + diffZ2 * diffZ2);
					float normalDiffX2 = diffX2 / remainingDistance2;
					float normalDiffZ2 = diffZ2 / remainingDistance2;
					newNormalDiffX = normalDiffX * (1 - this.CurrentWaypointBlend) + normalDiffX2 * this.CurrentWaypointBlend;
					newNormalDiffZ = normalDiffZ * (1 - this.CurrentWaypointBlend) + normalDiffZ2 * this.CurrentWaypointBlend;

					this.CurrentWaypointIndex++;
				}
				else if (this.CurrentWaypointBlend > 0 && this.CurrentWaypointIndex > 0)
				{
					float velocity = this.MoveVelocity / ChangeWaypointDistance;
					this.CurrentWaypointBlend += velocity / 60;

					if (this.CurrentWaypointBlend >= 1)
					{
						this.CurrentWaypointBlend = 0;
					}
					else
					{
						float diffX2 = this.CurrentWaypoints[this.CurrentWaypointIndex - 1].X - this.PositionX;
						float diffZ2 = this.CurrentWaypoints[this.CurrentWaypointIndex - 1].Y - this.PositionZ;
						float remainingDistance2 = (float)Math.Sqrt(diffX2 * diffX2 + diffZ2 * diffZ2);
						float normalDiffX2 = diffX2 / remainingDistance2;
						float normalDiffZ2 = diffZ2 / remainingDistance2;
						// The mixed heading is not renormalized, so its length can drop below 1
						// and the speed dips slightly while a blend is in progress.
						newNormalDiffX = normalDiffX2 * (1 - this.CurrentWaypointBlend) + normalDiffX * this.CurrentWaypointBlend;
						newNormalDiffZ = normalDiffZ2 * (1 - this.CurrentWaypointBlend) + normalDiffZ * this.CurrentWaypointBlend;
					}
				}

				// For example, MoveVelocity 2.4 with a factor of 0.7 gives 1.68, which is clamped
				// to 1.4 and walks. A factor of 0.9 gives 2.16, which stays a run.
				float moveVelocity = this.MoveVelocity * slowDownFactor;
				if (moveVelocity > MaximumWalkVelocity && moveVelocity < MinimumRunVelocity)
				{
					moveVelocity = MaximumWalkVelocity;
				}

				this.VelocityX = newNormalDiffX * moveVelocity;
				this.VelocityZ = newNormalDiffZ * moveVelocity;
				this.Rotation = UtilMath.Atan2Safe(this.VelocityZ, this.VelocityX);

				// The clip rate follows the speed. Walking at 1.4 plays at 1.4x the default walk
				// speed, and running at 2.16 plays at 0.9x the default run speed.
				if (moveVelocity >= MinimumRunVelocity)
				{
					this.SetAction(this.RunAction);
					this.MotionSpeed = moveVelocity / DefaultRunVelocity;
				}
				else
				{
					this.SetAction(this.WalkAction);
					this.MotionSpeed = moveVelocity / DefaultWalkVelocity;
				}

				// When the budget runs out, Stop zeroes the velocity before the position step
				// below, so the last frame does not move.
				this.AutoMoveRemainingFrames--;
				if (this.AutoMoveRemainingFrames <= 0)
				{
					this.Stop();
				}

				// Fires on every auto-move frame in which this character's type flag is set on the
				// other character's interaction circle, not just once.
				if (this.InteractionCharacter != null &&
					this.InteractionCharacter.OnInteraction != null &&
					this.InteractionCharacter.InteractionCollider.Collision[(int)this.Type])
				{
					this.DoInteraction();
				}
			}

			// Runs whether or not the character is auto-moving, converting units per second into
			// one 1/60 step.
			this.PositionX += this.VelocityX / 60;
			this.PositionZ += this.VelocityZ / 60;
		}

		/// <summary>
		/// Requires InteractionCharacter and its OnInteraction to be non-null.
		/// </summary>
		public void DoInteraction()
		{
			this.InteractionCharacter.OnInteraction();
		}

		#endregion Update method

		#region Character-specific methods

		/// <summary>
		/// Needs at least one waypoint and keeps the array by reference. The frame budget is the
		/// path length divided by MoveVelocity, plus 0.4. For example, 3 units at 0.6 gives 5.4
		/// seconds, or 324 frames.
		/// </summary>
		public void SetWaypoints(PointF[] waypoints, bool manual = false)
		{
			if (manual)
			{
				this.ResetMovement();
			}

			this.IsAutoMove = true;

			this.CurrentWaypoints = waypoints;
			this.CurrentWaypointIndex = 0;
			this.CurrentWaypointBlend = 0;

			float diffX = waypoints[0].X - this.PositionX;
			float diffZ = waypoints[0].Y - this.PositionZ;

			float distance = (float)Math.Sqrt(diffX * diffX + diffZ * diffZ);
			for (int i = 0; i < waypoints.Length - 1; i++)
			{
				float diffX2 = waypoints[i + 1].X - waypoints[i].X;
				float diffZ2 = waypoints[i + 1].Y - waypoints[i].Y;
				distance += (float)Math.Sqrt(diffX2 * diffX2 + diffZ2 * diffZ2);
			}

			float autoMoveSeconds = distance / this.MoveVelocity + Character.WalkSlowDownDistance;
			this.AutoMoveRemainingFrames = (int)(autoMoveSeconds * 60);
		}

		/// <summary>
		/// Wraps a single point in a one-element route.
		/// </summary>
		public void SetWaypoint(PointF point, bool manual = false)
		{
			this.SetWaypoints(new PointF[] { point }, manual);
		}

		public void SetWaypoint(float x, float z, bool manual = false)
		{
			this.SetWaypoints(new PointF[] { new PointF(x, z) }, manual);
		}


		public void PlaceAtDefault()
		{
			this.PlaceAt(0, 0, 0);
		}

		/// <summary>
		/// Moves the character at once and cancels waypoint following. The height and the stored
		/// velocity are left as they are.
		/// </summary>
		public void PlaceAt(float x, float z, float rotation)
		{
			this.IsAutoMove = false;
			this.PositionX = x;
			this.PositionZ = z;
			this.Rotation = rotation;
		}

		#endregion Character-specific methods

		#region Script methods

		/// <summary>
		/// Adds angle to the head over t seconds, one step per frame. When t is under 1/60, frames
		/// is 0 and the change applies at once. For example, angle 0.3 with t 0.5 takes 30 frames
		/// of 0.01 each when linear.
		/// </summary>
		public void RotateHead(float angle, float t, Func<float, float> interpolationFunction = null)
		{
			int currentFrame = 0;
			int frames = (int)(t * 60);
			float angleRad = angle;

			if (frames == 0)
			{
				this.HeadRotation += angleRad;
				return;
			}

			float fromAngle = this.HeadRotation;

			this.AddTask(() => {
				currentFrame++;
				float v = (float)currentFrame / frames;
				if (interpolationFunction != null)
				{
					v = interpolationFunction(v);
				}

				// Each frame writes the start angle captured at call time plus the interpolated
				// part, so other head changes made meanwhile are overwritten. The interpolation
				// function receives progress from 0 to 1.
				this.HeadRotation = fromAngle + angleRad * v;

				if (currentFrame < frames)
				{
					return true;
				}
				else
				{
					return false;
				}
			});
		}

		/// <summary>
		/// Same stepping as RotateHead, applied to the body Rotation. Each write passes through the
		/// Rotation setter's wrap.
		/// </summary>
		public void Rotate(float angle, float t, Func<float, float> interpolationFunction = null)
		{
			int currentFrame = 0;
			int frames = (int)(t * 60);
			float angleRad = angle;

			if (frames == 0)
			{
				this.Rotation += angleRad;
				return;
			}

			float fromAngle = this.Rotation;

			this.AddTask(() => {
				currentFrame++;
				float v = (float)currentFrame / frames;
				if (interpolationFunction != null)
				{
					v = interpolationFunction(v);
				}

				this.Rotation = fromAngle + angleRad * v;

				if (currentFrame < frames)
				{
					return true;
				}
				else
				{
					return false;
				}
			});
		}

		/// <summary>
		/// The default speed of 0.6 is below every threshold, so UpdateMovement plays the walk clip
		/// at 0.6x the default walk speed.
		/// </summary>
		public void WalkTo(float x, float z, float velocity = 0.6f)
		{
			this.MoveVelocity = velocity;
			this.SetWaypoint(x, z);
		}

		/// <summary>
		/// Walks in a straight line toward the character and stops slack units short. For example,
		/// a character 3 units away with slack 1 gives a target 2 units along the line.
		/// </summary>
		public void WalkTo(Character character, float slack, float velocity = 0.6f)
		{
			float diffX = character.PositionX - this.PositionX;
			float diffZ = character.PositionZ - this.PositionZ;
			float remainingDistance = (float)Math.Sqrt(diffX * diffX + diffZ * diffZ);
			float theta = UtilMath.Atan2Safe(diffZ, diffX);
			float newDistance = remainingDistance - slack;
			float newX = this.PositionX + newDistance * (float)Math.Cos(theta);
			float newZ = this.PositionZ + newDistance * (float)Math.Sin(theta);
			this.WalkTo(newX, newZ, velocity);
		}

		/// <summary>
		/// Takes flat x, z pairs. Integer division drops an odd trailing value; for example,
		/// [1,2,3,4,5] becomes (1,2) and (3,4).
		/// </summary>
		public void WalkToMultiple(float[] waypoints, float velocity = 0.6f)
		{
			this.MoveVelocity = velocity;
			PointF[] pointArray = new PointF[waypoints.Length / 2];
			for (int i = 0; i < waypoints.Length / 2; i++)
			{
				pointArray[i] = new PointF(waypoints[i * 2 + 0], waypoints[i * 2 + 1]);
			}
			this.SetWaypoints(pointArray);
		}

		/// <summary>
		/// Faces the target at once, using the same (cos, sin) heading convention as Rotation.
		/// </summary>
		public void PointTo(float x, float z)
		{
			float diffZ = z - this.PositionZ;
			float diffX = x - this.PositionX;
			this.Rotation = UtilMath.Atan2Safe(diffZ, diffX);
		}

		public void PointTo(Character character)
		{
			this.PointTo(character.PositionX, character.PositionZ);
		}

		/// <summary>
		/// LoadedVoices prevents loading the same voice twice and records it for later unloading.
		/// </summary>
		public void PreloadVoices(params string[] voices)
		{
			foreach (string voice in voices)
			{
				if (!this.LoadedVoices.Contains(voice))
				{
					this.LoadResource(voice);
					this.LoadedVoices.Add(voice);
				}
			}
		}

		/// <summary>
		/// The follow variant passes this character to PlayAudio; the NoFollow variant passes null.
		/// </summary>
		public void PlayVoice(string voice, string nextVoice, Action callback = null, float additionalTime = 0.3f, BaseTask surrogateTask = null)
		{
			this.PlayVoice(voice, true, nextVoice, callback, additionalTime, surrogateTask);
		}

		public void PlayVoiceNoFollow(string voice, string nextVoice, Action callback = null, float additionalTime = 0.3f, BaseTask surrogateTask = null)
		{
			this.PlayVoice(voice, false, nextVoice, callback, additionalTime, surrogateTask);
		}

		/// <summary>
		/// Stops any playing voice, then waits frame by frame until Resources.Ready before playing.
		/// The callback fires after the listed voice length plus additionalTime. Unless the next
		/// voice is the same one, this voice is unloaded and the next preloaded, or a surrogate
		/// task takes over both steps without touching LoadedVoices.
		/// </summary>
		private void PlayVoice(string voice, bool follow, string nextVoice, Action callback, float additionalTime, BaseTask surrogateTask)
		{
			this.StopVoice();

			this.AddTask(() => {
				if (!Resources.Ready)
				{
					return true;
				}

				this.CurrentVoice = PlayAudio(voice, follow ? this : null);
				if (callback != null)
				{
					this.Wait(VoiceLengths.GetVoiceLength(voice) + additionalTime, callback);
				}
				if (voice != nextVoice)
				{
					if (surrogateTask == null)
					{
						this.UnloadResource(voice);
						this.LoadedVoices.Remove(voice);
						if (nextVoice != null)
						{
							this.PreloadVoices(nextVoice);
						}
					}
					else
					{
						surrogateTask.UnloadResource(voice);

						if (nextVoice != null)
						{
							surrogateTask.LoadResource(nextVoice);
						}
					}
				}
				return false;
			});
		}

		/// <summary>
		/// Does nothing when no voice handle is held.
		/// </summary>
		public void StopVoice()
		{
			if (this.CurrentVoice == null)
			{
				return;
			}

			StopAudio(this.CurrentVoice);
			this.CurrentVoice = null;
		}

		/// <summary>
		/// Each setter rebuilds its bone in turn, so the intermediate calls apply partial angles.
		/// Once all three angles of a group are zero, that bone's local override is switched off.
		/// </summary>
		public void ResetRotations()
		{
			this.HeadRotation = 0;
			this.HeadTilt = 0;
			this.HeadYaw = 0;

			this.SpineRotation = 0;
			this.SpineTilt = 0;
			this.SpineYaw = 0;

			this.LeftHandRotation = 0;
			this.LeftHandTilt = 0;
			this.LeftHandYaw = 0;

			this.RightHandRotation = 0;
			this.RightHandTilt = 0;
			this.RightHandYaw = 0;
		}

		/// <summary>
		/// Matching is case-insensitive through ToLower. Unknown names do nothing, and eye and
		/// mouth models cannot be reached through this method.
		/// </summary>
		public void SetNodeVisibility(string name, bool visible)
		{
			switch (name.ToLower())
			{
				case "bokuto":
					this.KomonoBokutoEntry.Visible = visible;
					break;

				case "box":
					this.KomonoBoxEntry.Visible = visible;
					break;

				case "cake":
					this.KomonoCakeEntry.Visible = visible;
					break;

				case "cakepiece":
					this.KomonoCakePieceEntry.Visible = visible;
					break;

				case "camera":
					this.KomonoCameraEntry.Visible = visible;
					break;

				case "cup":
					this.KomonoCupEntry.Visible = visible;
					break;

				case "denwa":
					this.KomonoDenwaEntry.Visible = visible;
					break;

				case "enpitu":
					this.KomonoEnpituEntry.Visible = visible;
					break;

				case "fukuro":
					this.KomonoFukuroEntry.Visible = visible;
					break;

				case "game":
					this.KomonoGameEntry.Visible = visible;
					break;

				case "hon":
					this.KomonoHonEntry.Visible = visible;
					break;

				case "kyoukasyo":
					this.KomonoKyoukasyoEntry.Visible = visible;
					break;

				case "ohasi":
					this.KomonoOhasiEntry.Visible = visible;
					break;

				case "omamori":
					this.KomonoOmamoriEntry.Visible = visible;
					break;

				case "onigiri":
					this.KomonoOnigiriEntry.Visible = visible;
					break;

				case "otyawan":
					this.KomonoOtyawanEntry.Visible = visible;
					break;

				case "present":
					this.KomonoPresentEntry.Visible = visible;
					break;

				case "presentbig":
					this.KomonoPresentBigEntry.Visible = visible;
					break;

				case "spoon":
					this.KomonoSpoonEntry.Visible = visible;
					break;

				case "torizara":
					this.KomonoTorizaraEntry.Visible = visible;
					break;

				case "megane":
					this.KomonoMeganeEntry.Visible = visible;
					break;

				case "meganehand":
					this.KomonoMeganeHandEntry.Visible = visible;
					break;

				case "meganefloor":
					this.KomonoMeganeFloorEntry.Visible = visible;
					break;

			}
		}
		
		#endregion Script methods

		#region Footstep entry

		/// <summary>
		/// One fading footprint decal. It is placed FootstepLead ahead along the heading, then
		/// FootstepWidth to the side: left feet offset by (+sin, -cos) and right feet by the
		/// opposite. For example, at heading 0 a print sits 0.12 ahead on X, with left at z - 0.06
		/// and right at z + 0.06.
		/// </summary>
		private class FootstepEntry
		{
			#region Public constants

			public const float FootstepSizeX = 0.075f;
			public const float FootstepSizeZ = 0.045f;

			public const float FootstepWidth = 0.06f;
			public const float FootstepLead = 0.12f;

			public const float FootstepInitialAlpha = 1;
			public const float FootstepRemainTime = 5;
			/// <summary>
			/// A lifetime of 5 seconds at 60 frames, which is 300 frames.
			/// </summary>
			public const int FootstepTimeFrames = (int)(FootstepRemainTime * 60);

			#endregion Public constants

			#region Footstep types

			public enum FootstepType
			{
				Left,
				Right,
			}

			#endregion Footstep types

			#region Public fields

			public EffectEntry EffectEntry;
			public int RemainingFrames;

			#endregion Public fields

			public FootstepEntry(float x, float z, float theta, FootstepType type, object texture)
			{
				float cos = (float)Math.Cos(theta);
				float sin = (float)Math.Sin(theta);
				x += FootstepEntry.FootstepLead * cos;
				z += FootstepEntry.FootstepLead * sin;

				this.EffectEntry = new EffectEntry(texture, FootstepSizeX, FootstepSizeZ);
				this.EffectEntry.RotationX = UtilMath.DegToRad(90);
				this.EffectEntry.ColorA = FootstepInitialAlpha;
				if (type == FootstepType.Left)
				{
					this.EffectEntry.PositionX = x + FootstepEntry.FootstepWidth * sin;
					this.EffectEntry.PositionY = 0;
					this.EffectEntry.PositionZ = z - FootstepEntry.FootstepWidth * cos;
				}
				else
				{
					this.EffectEntry.PositionX = x - FootstepEntry.FootstepWidth * sin;
					this.EffectEntry.PositionY = 0;
					this.EffectEntry.PositionZ = z + FootstepEntry.FootstepWidth * cos;
				}
				// The decal is turned to match the heading, negated the same way the Rotation
				// setter negates it for the renderer.
				this.EffectEntry.RotationY = -theta;

				this.RemainingFrames = FootstepEntry.FootstepTimeFrames;
			}

			/// <summary>
			/// Returns false once the lifetime is used up, which tells the owning task to remove
			/// the decal. Before that, alpha falls linearly; for example, 150 frames left gives
			/// 0.5. The float constant keeps the alpha division from becoming integer division.
			/// </summary>
			public bool Update()
			{
				this.RemainingFrames--;
				if (this.RemainingFrames <= 0)
				{
					return false;
				}

				this.EffectEntry.ColorA = FootstepInitialAlpha * this.RemainingFrames / FootstepTimeFrames;
				return true;
			}
		}

		#endregion Footstep entry
	}
}
