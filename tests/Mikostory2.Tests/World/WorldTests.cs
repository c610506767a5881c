/*
 * Each test builds a new TestWorld, enters a stage with its characters, places them, and steps
 * frames to check walking and collision, two-person camera framing, the entrance door and its
 * exit, and room detection.
 */
using Mikostory2.GameObjects.Characters;
using Mikostory2.GameObjects.Stages;
using Mikostory2.Util;
using Xunit;

namespace Mikostory2.Tests
{
    /// <summary>
    /// ステージに入った GameTask で、歩行と当たり、DynamicCamera の二人撮り、扉（Syouji）の開閉と出口、部屋の判定を確かめる。
    /// </summary>
    public class WorldTests
    {
        private readonly TestWorld world = new TestWorld();

        private CharacterKaede Kaede => world.Task.Kaede;

        [Fact]
        public void Kaede_WalksToAPoint_AndStopsAtTheYardWall()
        {
            world.Enter(world.Task.DormitoryArea, StageTime.Day, Kaede);
            Kaede.PlaceAt(0, 0, 0);

            // 目標 (0, -6) は寮の前の塀 (z = -4.4) の向こう
            Kaede.WalkTo(0, -6);
            world.Frames(700);

            // Kaede stops with her centre CharacterRadius away from the wall at z = -4.4, and 700
            // frames give the walk room to reach it.
            Assert.Equal(-4.4f + Character.CharacterRadius, Kaede.PositionZ, 2);
            Assert.Equal(0f, Kaede.PositionX, 2);
            // Once she is blocked, her velocity toward the wall is zero.
            Assert.Equal(0f, Kaede.VelocityZ);

            // スティックが遊び (0.2) の内なら、その場で止まり、向きは変わらない。
            float rotation = Kaede.Rotation;
            Kaede.MoveManual(0, 0.1f);
            world.Frames(2);
            Assert.Equal(rotation, Kaede.Rotation, 3);
            Assert.Equal(0f, Kaede.VelocityX);
        }

        [Fact]
        public void DynamicCamera_PlacesForTwo_WithTheLeftCharacterOnTheLeft()
        {
            var yuu = world.Task.Yuu;
            world.Enter(world.Task.DormitoryArea, StageTime.Day, Kaede, yuu);
            Kaede.PlaceAt(-2, 1, 0);
            yuu.PlaceAt(0, 1, 0);
            var camera = new DynamicCamera(CameraShakiness.None, CameraShakinessAmplitude.None, CameraShakinessResistance.Default);

            // The expected values fit x = -2 + 0.25 × (0 − (−2)) = −1.5, a quarter of the way from
            // Kaede to Yuu, and z = 1 + 3 = 4, three units past the pair.
            camera.PlaceForTwo(Kaede, yuu, 3, 0.25f);
            camera.PointAtTwo(Kaede, yuu, 0.25f);

            Assert.Equal(new[] { -1.5f, CameraHeight.Default, 4f }, new[] { camera.PositionX, camera.PositionY, camera.PositionZ });
            Assert.Equal(new[] { -1.5f, CameraHeight.Default, 1f }, new[] { camera.LookAtX, camera.LookAtY, camera.LookAtZ });
            world.Task.Camera.SetCamera(camera, 0);
            // With this camera active, on a 1280-wide screen Kaede projects left of the centre at
            // 640 and Yuu to its right.
            Assert.True(Kaede.Renderer.ProjectPosition(1280, 720, 0.7f).X < 640);
            Assert.True(yuu.Renderer.ProjectPosition(1280, 720, 0.7f).X > 640);
        }

        [Fact]
        public void Genkan_OpensForThePlayer_ClosesBehindHer_AndTakesHerIn()
        {
            var area = world.Task.DormitoryArea;
            world.Enter(area, StageTime.Night, Kaede);
            bool entered = false;
            area.OnMoveToDormitory = () => entered = true;
            // The closed position is kept so the open and closed positions can be compared with
            // it.
            float closedX = area.DormitoryGenkanR.Collider.X;

            // 戸の前に立つと左の戸の上へ開き切る
            Kaede.PlaceAt(-6.6f, -3.6f, 0);
            world.Frames(45);
            // After 45 frames the right door has moved one Syouji.DefaultSize to the left, which
            // means it is fully open.
            Assert.Equal(closedX - Syouji.DefaultSize, area.DormitoryGenkanR.Collider.X, 3);
            Assert.False(entered);

            // 玄関へ入ると出口が呼ばれ、戸は後ろで閉まる
            Kaede.WalkTo(-6.6f, -4.9f);
            world.Frames(200);
            Assert.True(entered);
            // Once she is inside, the exit callback has run and the door is back at its closed X.
            Assert.Equal(closedX, area.DormitoryGenkanR.Collider.X, 3);
        }

        [Fact]
        public void Dormitory_CurrentRoom_FollowsThePlayerThroughTheSyouji()
        {
            var dormitory = world.Task.Dormitory;
            world.Enter(dormitory, StageTime.Day, Kaede);
            Kaede.PlaceAt(-2.25f, 0.9f, 0);
            world.Frames(1);
            // One frame is enough to set the room from her starting place in the Ima.
            Assert.Equal(StageDormitory.RoomType.Ima, dormitory.CurrentRoom);

            // 居間から座敷 (左) へ、間の障子を開けて入る
            Kaede.WalkTo(-2.25f, -1.75f);
            // 400 frames give time to open the syouji between the rooms and walk through it.
            world.Frames(400);

            Assert.Equal(StageDormitory.RoomType.ZashikiL, dormitory.CurrentRoom);
        }
    }
}
