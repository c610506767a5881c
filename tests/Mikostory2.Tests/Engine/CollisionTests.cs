/*
 * Checks CollisionWorld's push-out of a circle against rectangles, segments, circles and other
 * entries. Each test builds a world, adds colliders, calls Solve for one entry index and reads the
 * circle's new X and Z. The expected positions are worked out by hand from radius 0.5: a circle
 * pushed off a surface ends exactly one radius from it. The attempts count given to World limits
 * how many pushes one Solve may make, which the corner test uses to tell one capped push from a
 * fully resolved one.
 */
using System.Linq;
using Mirai.Common.Physics;
using Xunit;

namespace Mikostory2.Tests
{
    /// <summary>
    /// 当たり形状と CollisionWorld の押し出しの規則を確かめる。
    /// </summary>
    public class CollisionTests
    {
        private static CollisionWorld World(int attempts, params CollisionCircle[] entries)
        {
            // The world is sized for one primary slot per circle, and each circle is stored at its
            // own index, so Solve(i) addresses the i-th argument.
            var world = new CollisionWorld(attempts, entries.Length);
            for (int i = 0; i < entries.Length; i++)
            {
                // ゲーム (Character) と同じく、主当たりは呼び出し側が項目数で初期化する。
                entries[i].Initialize(entries.Length);
                world.PrimaryColliderEntries[i] = new CollisionWorld.PrimaryColliderEntry { Enabled = true, MainCollider = entries[i] };
            }
            return world;
        }

        [Theory]
        [InlineData(1.3f, 0f, 0f, 1.5f, 0f)]           // 2x4 の右辺から x 方向へ
        [InlineData(0f, 2.3f, 1.5707964f, 0f, 2.5f)]    // 90° 回した 4x2 の長辺の端から z 方向へ
        public void Circle_IsPushedOutOfRectangle(float x, float z, float rotation, float expectedX, float expectedZ)
        {
            var player = new CollisionCircle(x, z, 0.5f);
            var world = World(8, player);
            // Width 2 puts the right side at x = 1, so the circle at 1.3 overlaps by 0.2 and ends
            // at 1 + 0.5 = 1.5. The rotated 4x2 has its far end at z = 2, which gives 2.5 from
            // 2.3. Rotation 1.5707964 is π/2 as a float.
            world.AddCollider(rotation == 0f ? new CollisionRectangle(0, 0, 2, 4, 0) : new CollisionRectangle(0, 0, 4, 2, rotation));

            world.Solve(0);

            Assert.Equal(expectedX, player.X, 3);
            Assert.Equal(expectedZ, player.Z, 3);
        }

        [Theory]
        [InlineData(0.5f, 0.3f, 0.5f, 0.5f)]   // 線分の途中: 法線方向へ
        [InlineData(2.3f, 0f, 2.5f, 0f)]       // 端点の先: 端点から離れる方向へ
        public void Circle_IsPushedOffSegment(float x, float z, float expectedX, float expectedZ)
        {
            var player = new CollisionCircle(x, z, 0.5f);
            var world = World(8, player);
            // For (0.5, 0.3) the nearest point is (0.5, 0), 0.3 away, so only z moves, to 0.5. For
            // (2.3, 0) the nearest point is the endpoint (2, 0), and the push runs along +x to
            // 2.5.
            world.AddCollider(new CollisionSegment(-2, 0, 2, 0));

            world.Solve(0);

            Assert.Equal(expectedX, player.X, 3);
            Assert.Equal(expectedZ, player.Z, 3);
        }

        [Fact]
        public void Circle_IsPushedOutOfCircle()
        {
            var player = new CollisionCircle(1.2f, 0, 0.5f);
            var world = World(8, player);
            // Radii 1 and 0.5 sum to 1.5, so the circle at 1.2 is 0.3 too close and moves out to x
            // = 1.5.
            world.AddCollider(new CollisionCircle(0, 0, 1));

            world.Solve(0);

            Assert.Equal(1.5f, player.X, 3);
        }

        [Fact]
        public void NonSolidShape_ReportsContactWithoutBlocking()
        {
            var player = new CollisionCircle(1.2f, 0, 0.5f);
            var world = World(8, player);
            // The false argument makes the shape non-solid. AddCollider returns the collider so
            // its Collision flags can be read after Solve. The trigger at distance 1.2 is within
            // 1.5 and records contact for entry 0 without moving it, while the rectangle at x = 10
            // stays clear.
            var trigger = world.AddCollider(new CollisionCircle(0, 0, 1, false));
            var far = world.AddCollider(new CollisionRectangle(10, 0, 1, 1, 0, false));

            world.Solve(0);

            Assert.Equal(1.2f, player.X, 5);
            Assert.True(trigger.Collision[0]);
            Assert.False(far.Collision[0]);
        }

        [Fact]
        public void CornerPush_IsCappedAtLargestOverlap_AndRepeatsUntilResolved()
        {
            // 角で二本の壁に 0.2 ずつ食い込む: 一回の押し出しは最大の食い込み 0.2 の長さに抑えられ、残りは次の試行で解く。
            var walls = new float[] { 5, 0, 0, 0, 0, 5 };
            var once = new CollisionCircle(0.3f, 0.3f, 0.5f);
            var many = new CollisionCircle(0.3f, 0.3f, 0.5f);

            var w1 = World(1, once);
            w1.AddColliders(CollisionSegment.PolySegmentSolid(walls));
            w1.Solve(0);
            var w16 = World(16, many);
            w16.AddColliders(CollisionSegment.PolySegmentSolid(walls));
            w16.Solve(0);

            Assert.Equal(0.3f + 0.2f / 1.41421356f, once.X, 4);
            Assert.Equal(0.3f + 0.2f / 1.41421356f, once.Z, 4);
            Assert.Equal(0.5f, many.X, 3);
            Assert.Equal(0.5f, many.Z, 3);
        }

        [Fact]
        public void PolySegmentSolid_JoinsEachPointToTheNext()
        {
            // Three points (six floats) give two segments. Cast is needed because the segments are
            // read through CollisionSegment members.
            var segments = CollisionSegment.PolySegmentSolid(new float[] { 0, 0, 2, 0, 2, 2 }).Cast<CollisionSegment>().ToArray();

            Assert.Equal(2, segments.Length);
            Assert.All(segments, s => Assert.True(s.Solid));
            Assert.Equal(new[] { 0f, 0f, 2f, 0f }, new[] { segments[0].X1, segments[0].Z1, segments[0].X2, segments[0].Z2 });
            Assert.Equal(new[] { 2f, 0f, 2f, 2f }, new[] { segments[1].X1, segments[1].Z1, segments[1].X2, segments[1].Z2 });
        }

        [Fact]
        public void Solve_MovesOnlyTheMainEntry_AwayFromOtherEntries()
        {
            var main = new CollisionCircle(0, 0, 0.5f);
            var other = new CollisionCircle(0.8f, 0, 0.5f);
            var world = World(8, main, other);

            world.Solve(0);

            // Centres 0.8 apart with radii 0.5 overlap by 0.2. Only the solved entry 0 moves, by
            // the full 0.2, and entry 1 acts as a fixed obstacle.
            Assert.Equal(-0.2f, main.X, 3);
            Assert.Equal(0.8f, other.X, 5);
        }

        [Fact]
        public void DisabledEntry_NeitherBlocksNorIsSolved()
        {
            var main = new CollisionCircle(0, 0, 0.5f);
            var other = new CollisionCircle(0.8f, 0, 0.5f);
            var world = World(8, main, other);
            // Disabling entry 1 removes it as an obstacle, so main, 0.2 inside it, is not pushed.
            // The added circle at 1.8 with radius 1 is 1.8 from main and misses it.
            world.PrimaryColliderEntries[1].Enabled = false;
            world.AddCollider(new CollisionCircle(1.8f, 0, 1));

            world.Solve(0);
            Assert.Equal(0f, main.X, 5);

            // Entry 1 overlaps the added circle (distance 1.0 against 1.5) yet stays at 0.8,
            // because a disabled entry is not solved either.
            world.Solve(1);
            Assert.Equal(0.8f, other.X, 5);
        }
    }
}
