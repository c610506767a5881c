/*
 * Tests a rotated rectangle against a circular target. The base gets a circle of half the
 * diagonal, e.g. 2 × 2 gives about 1.414. Update finds the rectangle point nearest the target and
 * compares its distance with the target radius, storing the result per entry.
 */
using System;
using Mirai.Common.Util;

namespace Mirai.Common.Physics
{
    public class CollisionRectangle : CollisionShape
    {
        public readonly float Width;
        public readonly float Height;
        public float Rotation;

        public CollisionRectangle(
            float posX, float posY,
            float width, float height,
            float rotation,
            bool solid = true)
            : base(
            posX,
            posY,
            (float)Math.Sqrt((width * width) + (height * height)) / 2.0f,
            solid)
        {
            Width = width;
            Height = height;
            Rotation = rotation;
        }

        public override void Update(int entry)
        {
            base.Update(entry);

            if (!this.ConsideredForCollision[entry])
            {
                return;
            }
            
            // The target position in polar form, rotated by -Rotation into the rectangle's own
            // axes.
            float tR = (float)Math.Sqrt(this.TargetRSquared);
            float tT = UtilMath.Atan2Safe(this.TransformedZ, this.TransformedX);

            float rx = tR * (float)Math.Cos(tT - this.Rotation);
            float rz = tR * (float)Math.Sin(tT - this.Rotation);

            // Clamping to the half extents gives the nearest point: with width 2, height 1 and
            // rotation 0, a local point (3, 0.2) clamps to (1, 0.2).
            float cx = UtilMath.Clamp(-this.Width / 2.0f, this.Width / 2.0f, rx);
            float cz = UtilMath.Clamp(-this.Height / 2.0f, this.Height / 2.0f, rz);

            float cr = (float)Math.Sqrt(cx * cx + cz * cz);
            float ct = UtilMath.Atan2Safe(cz, cx);

            // The clamped point is rotated back by Rotation and offset by X, Z into world space.
            this.CollisionPointX = cr * (float)Math.Cos(ct + this.Rotation) + this.X;
            this.CollisionPointZ = cr * (float)Math.Sin(ct + this.Rotation) + this.Z;

            this.CollisionTargetX = this.CollisionPointX - this.Target.X;
            this.CollisionTargetZ = this.CollisionPointZ - this.Target.Z;

            this.CollisionTargetDistance = (float)Math.Sqrt(
                (this.CollisionTargetX * this.CollisionTargetX) +
                (this.CollisionTargetZ * this.CollisionTargetZ));

            // Strict comparison: a nearest point exactly at the target radius does not count as a
            // hit.
            this.Collision[entry] = this.CollisionTargetDistance < this.Target.R;
        }

    }
}
