using System;
using Mirai.Common.Util;

namespace Mirai.Common.Physics
{
    /// <summary>
    /// Collision shape.
    /// </summary>
    public abstract class CollisionShape
    {
        /// <summary>
        /// X-coordinate in world space.
        /// </summary>
        public float X { get; set; }

        /// <summary>
        /// Z-coordinate in world space.
        /// </summary>
        public float Z { get; set; }

        /// <summary>
        /// Radius of the shape.
        /// </summary>
        public readonly float R;

        /// <summary>
        /// Whether to solidify the collision detection.
        /// </summary>
        public bool Solid { get; set; }

        /// <summary>
        /// Contact list for collisions.
        /// </summary>
        public bool[] Collision { get; protected set; }

        /// <summary>
        /// Contact list for each collider.
        /// </summary>
        public bool[] ConsideredForCollision { get; protected set; }

        /// <summary>
        /// Collision point, in world space, for the x-coordinate.
        /// </summary>
        public float CollisionPointX { get; protected set; }

        /// <summary>
        /// Collision point, in world space, for the z-coordinate.
        /// </summary>
        public float CollisionPointZ { get; protected set; }

        /// <summary>
        /// Collision vector.
        /// </summary>
        public float CollisionTargetX { get; protected set; }
        /// <summary>
        /// Vector from the target's centre to the contact point on this shape, set only when the
        /// shapes overlap.
        /// </summary>
        public float CollisionTargetZ { get; protected set; }

        /// <summary>
        /// Collision distance.
        /// </summary>
        public float CollisionTargetDistance { get; protected set; }

        /// <summary>
        /// Transformed x-coordinate after collision detection.
        /// </summary>
        protected float TransformedX { get; private set; }

        /// <summary>
        /// Transformed z-coordinate after collision detection.
        /// </summary>
        protected float TransformedZ { get; private set; }

        /// <summary>
        /// Distance to the target squared.
        /// </summary>
        protected float TargetRSquared { get; private set; }

        /// <summary>
        /// Target for collision.
        /// </summary>
        public CollisionCircle Target { get; set; }

        /// <summary>
        /// Construct a collision shape.
        /// </summary>
        /// <param name="x">X-coordinate in world space.</param>
        /// <param name="z">Z-coordinate in world space.</param>
        /// <param name="r">Radius of the shape.</param>
        /// <param name="solid">Whether to solidify the collision detection.</param>
        public CollisionShape(float x, float z, float r, bool solid)
        {
            // Collision arrays stay null until Initialize, so Update throws if called first.
            this.X = x;
            this.Z = z;
            this.R = r;
            this.Solid = solid;
            this.Collision = null;
            this.ConsideredForCollision = null;
            this.CollisionPointX = x;
            this.CollisionPointZ = z;
            this.CollisionTargetX = 0.0f;
            this.CollisionTargetZ = 0.0f;
            this.CollisionTargetDistance = 0.0f;
            this.Target = null;
        }

        /// <summary>
        /// Update the collider information.
        /// </summary>
        /// <param name="entry">Index into the collision target.</param>
        public virtual void Update(int entry)
        {
            // Transform x- and z-coordinates.
            this.TransformedX = this.Target.X - this.X;
            // Offset from this shape to the target, in the XZ plane only; height is ignored.
            this.TransformedZ = this.Target.Z - this.Z;

            // Compute the distance squared of the target.
            this.TargetRSquared = this.TransformedX * this.TransformedX + this.TransformedZ * this.TransformedZ;

            // Check whether the collision may be terminated early.
            if (this.TargetRSquared > (this.Target.R + this.R) * (this.Target.R + this.R))
            {
                // Squared distances avoid a square root: radii 1 and 2 give a threshold of 9, so
                // targets more than 3 units apart skip at once.
                this.ConsideredForCollision[entry] = false;
                this.Collision[entry] = false;
                return;
            }
            else
            {
                // Touching exactly at the combined radius still counts as considered.
                this.ConsideredForCollision[entry] = true;
            }
        }

        /// <summary>
        /// Initialize the collider.
        /// </summary>
        /// <param name="primaryColliderCount">Count of the collision targets.</param>
        public void Initialize(int primaryColliderCount)
        {
            // Both arrays hold one slot per primary collider, and Update's entry argument indexes
            // them.
            this.Collision = new bool[primaryColliderCount];
            this.ConsideredForCollision = new bool[primaryColliderCount];
        }
    }

    /// <summary>
    /// Collision circle with specified radii.
    /// </summary>
    public class CollisionCircle : CollisionShape
    {
        /// <summary>
        /// Construct a collision circle.
        /// </summary>
        /// <param name="x">X-coordinate in world space.</param>
        /// <param name="z">Z-coordinate in world space.</param>
        /// <param name="r">Radius of the shape.</param>
        /// <param name="solid">Whether to solidify the collision detection.</param>
        public CollisionCircle(float x, float z, float r, bool solid = true) : base(x, z, r, solid) { }

        /// <summary>
        /// Update the collider information.
        /// </summary>
        /// <param name="entry">Index into the collision target.</param>
        public override void Update(int entry)
        {
            // Update the continuation flag.
            base.Update(entry);

            // Check whether to continue.
            if (!this.ConsideredForCollision[entry]) { return; }

            // Compute the theta angle.
            float theta = UtilMath.Atan2Safe(this.TransformedZ, this.TransformedX);

            // Compute the pre-collision coordinates.
            this.CollisionPointX = this.R * (float)Math.Cos(theta) + this.X;
            // Contact point is this circle's rim in the direction of the target centre; Atan2Safe
            // is used so coincident centres still give an angle.
            this.CollisionPointZ = this.R * (float)Math.Sin(theta) + this.Z;

            // Compute the vector and scalar directions of the collision.
            this.CollisionTargetX = this.CollisionPointX - this.Target.X;
            this.CollisionTargetZ = this.CollisionPointZ - this.Target.Z;
            // With the target overlapping, this is the distance from the target's centre to the
            // rim point, for comparing with the target's own radius.
            this.CollisionTargetDistance = (float)Math.Sqrt(this.CollisionTargetX * this.CollisionTargetX + this.CollisionTargetZ * this.CollisionTargetZ);

            // Set the collision result.
            this.Collision[entry] = true;
        }
    }
}
