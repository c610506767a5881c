using System;
using System.Collections.Generic;
using Mirai.Common.Util;

namespace Mirai.Common.Physics
{
    /// <summary>
    /// Line segment collider, such as a wall. Its center is the midpoint and its bounding radius
    /// half its length.
    /// </summary>
    public class CollisionSegment : CollisionShape
    {
        public readonly float X1;
        public readonly float Z1;
        public readonly float X2;
        public readonly float Z2;

        public CollisionSegment(
            float x1, float z1,
            float x2, float z2,
            bool solid = true)
            : base(
            (x1 + x2) / 2.0f,
            (z1 + z2) / 2.0f,
            (float)Math.Sqrt(((x2 - x1) * (x2 - x1)) + ((z2 - z1) * (z2 - z1))) / 2.0f,
            solid)
        {
            X1 = x1;
            Z1 = z1;
            X2 = x2;
            Z2 = z2;
        }

        /// <summary>
        /// Solid segments joining each point of a flat x, z list to the next one.
        /// </summary>
        public static IEnumerable<CollisionShape> PolySegmentSolid(float[] xzPairs)
        {
            var segments = new List<CollisionShape>();
            for (int i = 0; i + 3 < xzPairs.Length; i += 2)
            {
                segments.Add(new CollisionSegment(xzPairs[i], xzPairs[i + 1], xzPairs[i + 2], xzPairs[i + 3], true));
            }

            return segments;
        }

        public override void Update(int entry)
        {
            base.Update(entry);

            if (!this.ConsideredForCollision[entry])
            {
                return;
            }

            // The closest point is the target's center projected onto the segment, clamped to its
            // ends.
            float dx = this.X2 - this.X1;
            float dz = this.Z2 - this.Z1;
            float lengthSquared = (dx * dx) + (dz * dz);
            float t = lengthSquared == 0.0f ? 0.0f : UtilMath.Clamp(0.0f, 1.0f, (((this.Target.X - this.X1) * dx) + ((this.Target.Z - this.Z1) * dz)) / lengthSquared);

            this.CollisionPointX = this.X1 + (t * dx);
            this.CollisionPointZ = this.Z1 + (t * dz);

            this.CollisionTargetX = this.CollisionPointX - this.Target.X;
            this.CollisionTargetZ = this.CollisionPointZ - this.Target.Z;

            this.CollisionTargetDistance = (float)Math.Sqrt(
                (this.CollisionTargetX * this.CollisionTargetX) +
                (this.CollisionTargetZ * this.CollisionTargetZ));

            this.Collision[entry] = this.CollisionTargetDistance < this.Target.R;
        }
    }
}
