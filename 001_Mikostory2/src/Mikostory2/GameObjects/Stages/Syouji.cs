/*
 * A sliding door whose model and rectangle collider move together along SlideDirection, driven by
 * openDistance from 0 (closed) to 1 (open). Create registers the collider with the stage. Given a
 * direction or an angle, it also adds a small open circle and enables sliding. UpdateManual opens
 * the door while that circle reports contact and closes it otherwise. Open and Close play a sound
 * and add a stage task that steps openDistance each frame. ForceOpen, ForceClose and Reset jump
 * straight to an end.
 */
using System;

using Mirai.Common;
using Mirai.Common.Graphics;
using Mirai.Common.Physics;
using Mirai.Common.System;
using Mirai.Common.Util;

namespace Mikostory2.GameObjects.Stages
{
	public class Syouji
	{
		public const float OpenColliderRadius = 0.2f;
		/// <summary>
		/// Seconds for a full slide. Each task step moves openDistance by 1 / (OpenDuration *
		/// Game.LogicFramerate); at a logic rate of 60 that is 1/42, so about 42 steps.
		/// </summary>
		public const float OpenDuration = 0.7f;

		/// <summary>
		/// DefaultSize is a const, so these use 0.9 even though it is declared below them.
		/// </summary>
		public static readonly PointF OpenUp = new PointF(0, -DefaultSize);
		public static readonly PointF OpenDown = new PointF(0, DefaultSize);
		public static readonly PointF OpenLeft = new PointF(-DefaultSize, 0);
		public static readonly PointF OpenRight = new PointF(DefaultSize, 0);
		public const float DefaultSize = 0.9f;

		enum SlideState
		{
			Closed,
			Open,
			Opening,
			Closing,
		}

		public enum SyoujiSlideType
		{
			Disabled, // not openable
			Enabled, // openable
			CloseOnly, // can only be closed
		}

		public enum SyoujiType
		{
			Syouji,
			Genkan,
		}

		float originalX;
		float originalZ;

		float openDistance;
		SlideState state;

		Stage stage;

		public StaticRenderingEntry RenderingEntry { get; private set; }

		public CollisionRectangle Collider { get; private set; }
		public CollisionShape OpenCollider { get; private set; }

		public PointF SlideDirection { get; private set; }
		public SyoujiSlideType SlideType { get; set; }
		public SyoujiType Type { get; set; }

		public bool Visible
		{
			get
			{
				if (RenderingEntry == null)
					return false;
				else
					return RenderingEntry.Visible;
			}
			set
			{
				if (RenderingEntry == null)
					return;
				else
					RenderingEntry.Visible = value;
			}
		}

		private Syouji(Stage stage, float x, float z, SyoujiType type)
		{
			this.stage = stage;

			this.originalX = x;
			this.originalZ = z;

			state = SlideState.Closed;
			openDistance = 0;

			Type = type;
		}

		public static Syouji Create(Stage stage, object renderingEntry, CollisionRectangle collider, SyoujiType type)
		{
			var syouji = new Syouji(stage, collider.X, collider.Z, type);
			syouji.RenderingEntry = stage.StageRenderer.AttachModel(renderingEntry);
			syouji.Collider = collider;

			stage.CollisionWorld.AddCollider(collider);

			// This overload makes no open collider, so UpdateManual returns at once for such a
			// door.
			syouji.SlideType = SyoujiSlideType.Disabled;
			return syouji;
		}

		public static Syouji Create(Stage stage, object renderingEntry, CollisionRectangle collider, PointF slideDirection, SyoujiType type)
		{
			var syouji = Create(stage, renderingEntry, collider, type);

			syouji.OpenCollider = new CollisionCircle(collider.X, collider.Z, OpenColliderRadius, false);
			stage.CollisionWorld.AddCollider(syouji.OpenCollider);

			syouji.SlideDirection = slideDirection;
			syouji.SlideType = SyoujiSlideType.Enabled;

			return syouji;
		}

		public static Syouji Create(Stage stage, object renderingEntry, CollisionRectangle collider, float slideAngle, SyoujiType type)
		{
			var syouji = Create(stage, renderingEntry, collider, type);

			syouji.OpenCollider = new CollisionCircle(collider.X, collider.Z, OpenColliderRadius, false);
			stage.CollisionWorld.AddCollider(syouji.OpenCollider);

			// The angle is in radians and the length is DefaultSize. An angle of 0 gives (0.9, 0),
			// the same as OpenRight.
			syouji.SlideDirection = new PointF(DefaultSize * (float)Math.Cos(slideAngle), DefaultSize * (float)Math.Sin(slideAngle));
			syouji.SlideType = SyoujiSlideType.Enabled;

			return syouji;
		}

		/// <summary>
		/// Sets the position of the slide door. 0 is closed, 1 is open.
		/// </summary>
		private void SetOpenPosition(float position)
		{
			openDistance = position;

			// The model gets the bare offset, while the collider gets originalX/Z plus the offset.
			// With direction (0.9, 0) and position 0.5, both move by 0.45 in X.
			var difX = SlideDirection.X * position;
			var difZ = SlideDirection.Y * position;

			RenderingEntry.PositionX = difX;
			RenderingEntry.PositionZ = difZ;

			Collider.X = originalX + difX;
			Collider.Z = originalZ + difZ;
		}

		public void ForceOpen()
		{
			SetOpenPosition(1);
			state = SlideState.Open;
		}

		public void ForceClose()
		{
			SetOpenPosition(0);
			state = SlideState.Closed;
		}

		public void Open()
		{
			// Calls while already opening or open return here, so Open can run every frame without
			// adding tasks or replaying the sound.
			if (state == SlideState.Opening || state == SlideState.Open)
				return;

			state = SlideState.Opening;

			if (stage.IsSoundsEnabled())
			{
				if (Type == SyoujiType.Syouji)
					stage.PlayAudio("sfx/syouji_open.sfx", this.originalX, this.originalZ, 0.6f);
				else if (Type == SyoujiType.Genkan)
					stage.PlayAudio("sfx/genkan_open.sfx", this.originalX, this.originalZ, 0.6f);
			}

			// The step returns false once state is no longer Opening, so a Close in mid-slide ends
			// this task and the closing task carries on from the current openDistance. Reaching 1
			// sets Open, and the step after that ends the task.
			stage.AddTask(() =>
			{
				if (state != SlideState.Opening)
					return false;

				openDistance += 1f / (OpenDuration * Game.LogicFramerate);

				if (openDistance >= 1)
				{
					openDistance = 1;
					state = SlideState.Open;
				}

				SetOpenPosition(openDistance); 

				return true;
			});
		}

		public void Close()
		{
			if (state == SlideState.Closing || state == SlideState.Closed)
				return;

			state = SlideState.Closing;

			if (stage.IsSoundsEnabled())
			{
				if (Type == SyoujiType.Syouji)
					stage.PlayAudio("sfx/syouji_close.sfx", this.originalX, this.originalZ, 0.6f);
				else if (Type == SyoujiType.Genkan)
					stage.PlayAudio("sfx/genkan_close.sfx", this.originalX, this.originalZ, 0.6f);
			}

			stage.AddTask(() =>
			{
				if (state != SlideState.Closing)
					return false;

				openDistance -= 1f / (OpenDuration * Game.LogicFramerate);

				if (openDistance <= 0)
				{
					openDistance = 0;
					state = SlideState.Closed;
				}

				SetOpenPosition(openDistance);

				return true;
			});
		}

		public void UpdateManual()
		{
			if (OpenCollider == null)
				return;

			// An Enabled door opens while slot 0 of its circle's Collision reports contact.
			// Otherwise Enabled and CloseOnly doors close, so a CloseOnly door left open closes on
			// the next call.
			if (SlideType == SyoujiSlideType.Enabled)
			{
				if (OpenCollider.Collision[0])
				{
					Open();
					return;
				}
			}

			if (SlideType != SyoujiSlideType.Disabled)
				Close();
		}

		internal void Reset()
		{
			// Snaps shut with no sound or task. A running slide task then finds its state changed
			// and stops.
			this.ForceClose();

			this.Visible = true;
		}
	}
}
