/*
 * Draws a speech mark over each visible character that has an OnInteraction handler, and over
 * extra world points that callers register, keeping each mark inside the screen and turning it to
 * point back at its target. The constructor takes a copy of the game task's characters and sets
 * UpdateFunction to Initialize. Initialize loads the GUI resource, builds a fixed pool of 21
 * renderers and then switches to Update. Renderer slots are shared: slot k belongs to the k-th
 * character, and additional points use the slots after the last character. Marks are drawn only
 * while Enabled is set, and End removes the pool from the graphics system.
 */
using System.Collections.Generic;
using System.Linq;
using Mirai.Common;
using Mirai.Common.Data;
using Mirai.Common.Graphics;
using Mirai.Common.Resources;
using Mirai.Common.Input;
using Mirai.Common.Util;
using Mirai.Common.System;
using Mirai.Common.Mathematics;
using Mikostory2.GameObjects.Characters;

namespace Mikostory2.Tasks.Game
{
    public class TalkMarkTask : BaseTask
    {
        /// <summary>Indicates whether this mark will be rendered.</summary>
        private bool enabled;

        /// <summary>Gets or sets a value indicating whether the task will be rendered.</summary>
        public bool Enabled { get { return enabled; } set { enabled = value; } }

        /// <summary>
        /// Pool of mark renderers, null until the GUI resource has loaded and null again after End.
        /// </summary>
        private GUIRenderer[] talkRenderers;

        /// <summary>Gets the characters.</summary>
        private List<Character> Characters { get; set; }

        private List<Vector3> AdditionalPoints { get; set; }

        /// <summary>Initializes a new instance of the <see cref="TalkMarkTask"/> class.</summary>
        /// <param name="task">The game task.</param>
        public TalkMarkTask(GameTask task)
            : base(null)
        {
            UpdateFunction = Initialize;
            // ToList takes a copy, so characters added to the game task later get no mark, and
            // slot indices stay stable.
            Characters = task.Characters.ToList();
            AdditionalPoints = new List<Vector3>();
            Enabled = false;
        }

        /// <summary>Initializes the task.</summary>
        private void Initialize()
        {
            LoadResource("gui/talk.gui", () =>
            {
                // Each renderer's priority is one above the previous slot's, so overlapping marks
                // stack in slot order.
                int maxCharacters = 21;
                talkRenderers = new GUIRenderer[maxCharacters];
                for (int i = 0; i < maxCharacters; i++)
                {
                    talkRenderers[i] = Graphics.CreateGUIRenderer(Resources["gui/talk.gui"]);
                    talkRenderers[i].Priority = LayerPriority.TalkRendererPriorityBase + i;
                    Graphics.AddRenderer(talkRenderers[i]);
                    talkRenderers[i].Enabled = false;
                }
             // Switching here, inside the load callback, means Update never reads talkRenderers
             // before the pool exists.
             UpdateFunction = Update;
            });
            // Until the load callback switches to Update, this no-op stops Initialize from
            // starting another load on each later frame.
            UpdateFunction = () => { };
        }

        /// <summary>Updates the task.</summary>
        private void Update()
        {
            if (Enabled)
                UpdateEnabled();
            else
            {
                foreach (GUIRenderer r in talkRenderers)
                    r.Enabled = false;
            }
        }

        /// <summary>
        /// Places slot k's mark at a position given in device pixels. The position is rescaled so
        /// the shorter screen side is 720 units, moved to a centre origin with Y pointing up,
        /// raised by 40, and clamped 32 units inside each edge. The clamp offset then picks one of
        /// 36 ten-degree frames, so the mark points toward where it would have been.
        /// </summary>
        private void AddMark(int k, PointF projected)
        {
            float projectedX, projectedY, width, height, projectedRotX, projectedRotY;
            int frame = 18;

            // Get projection
            if (Graphics.DeviceWidth > Graphics.DeviceHeight)
            {
                // On a 1920x1080 device the scale is 720/1080, so a point at (1920, 540) becomes
                // (1280, 360) in a 1280x720 space.
                projectedX = projected.X * 720 / Graphics.DeviceHeight;
                projectedY = projected.Y * 720 / Graphics.DeviceHeight;
                width = Graphics.DeviceWidth * 720f / Graphics.DeviceHeight;
                height = 720;
            }
            else
            {
                projectedX = projected.X * 720 / Graphics.DeviceWidth;
                projectedY = projected.Y * 720 / Graphics.DeviceWidth;
                width = 720;
                height = Graphics.DeviceHeight * 720f / Graphics.DeviceWidth;
            }

            // Move projected position relative to the center
            projectedRotX = projectedX - width / 2;
            // Continuing the example, the centre origin gives (640, 0), and the flip makes larger
            // Y mean higher.
            projectedRotY = -(projectedY - height / 2);

            // Set the true position of the talk-mark
            projectedX = projectedRotX;
            projectedY = projectedRotY + 40;

            // Get edge
            int EDGE = 32;
            bool CROSS_LEFT = (projectedX - EDGE < -width / 2);
            bool CROSS_RIGHT = (projectedX + EDGE > width / 2);
            bool CROSS_TOP = (projectedY - EDGE < -height / 2);
            bool CROSS_DOWN = (projectedY + EDGE > height / 2);

            // If there's a crossing
            if (CROSS_LEFT)
                projectedX = -width / 2 + EDGE;
            else if (CROSS_RIGHT)
                projectedX = width / 2 - EDGE;

            if (CROSS_TOP)
                projectedY = -height / 2 + EDGE;
            else if (CROSS_DOWN)
                projectedY = height / 2 - EDGE;

            // Get the offset from the projected position
            float adjustY = projectedY - projectedRotY;
            // With no clamping, the offset is (0, 40) from the raise alone. In the example, X 640
            // crosses the right edge and is moved to 608, which gives an offset of (-32, 40).
            float adjustX = projectedX - projectedRotX;

            // Calculate the angle
            frame = (int)(UtilMath.RadToDeg(UtilMath.Atan2Safe(adjustY, adjustX)) / 10);
            // Dividing degrees by 10 and truncating gives a frame step, and adding 9 puts the
            // unclamped 90-degree case on frame 18. For (-32, 40) the angle is about 128.7
            // degrees, so the frame is 12 + 9 = 21.
            frame += 9;

            // Fix rotation
            while (frame < 0)
                frame += 36;
            // The loops wrap any result into 0..35; for example, -3 becomes 33.
            while (frame >= 36)
                frame -= 36;

            // Update renderer
            talkRenderers[k].Hierarchy.RootItem.LocalTransformEnabled = true;
            talkRenderers[k].Hierarchy.RootItem.LocalTransform = Matrix3x2.Translation(projectedX, projectedY);
            talkRenderers[k].Frame = frame;
        }

        /// <summary>Updates the task.</summary>
        private void UpdateEnabled()
        {
            int i = 0;

            // Draw one mark for each visible person
            foreach (Character c in Characters)
            {
         // A character that is hidden or has no OnInteraction still uses up its slot index, and
         // that slot's renderer is turned off.
         if (c.Visible && c.OnInteraction != null)
                {
                    // Get projection
                    PointF projected = c.Renderer.ProjectPosition(Graphics.DeviceWidth, Graphics.DeviceHeight, 1.5f);

                    talkRenderers[i].Enabled = true;
                    AddMark(i, projected);
                }
                else if (talkRenderers != null)
                    talkRenderers[i].Enabled = false;
                i++;
            }
            // Additional points start at slot Characters.Count. They borrow the first character's
            // renderer only to project, so this loop needs at least one character. Each point's
            // components are passed in X, Z, Y order.
            foreach (Vector3 p in AdditionalPoints)
            {
                // Get projection
                PointF projected = Characters[0].Renderer.ProjectPosition(
                    Graphics.DeviceWidth, Graphics.DeviceHeight, p.X, p.Z, p.Y);

                talkRenderers[i].Enabled = true;
                AddMark(i, projected);
                i++;
            }
        }

        ///<summary>Ends the task.</summary>
        public override void End()
        {
            if (talkRenderers != null)
            {
                foreach (GUIRenderer r in talkRenderers)
                    Graphics.RemoveRenderer(r);
                // Setting the pool to null makes a repeated End skip removal and tells
                // ClearAdditionalPoints there is nothing left to hide.
                talkRenderers = null;
            }
            base.End();
        }

        /// <summary>Adds a new additional mark.</summary>
        /// <param name="point">The point of the mark.</param>
        public void AddAdditionalPoint(Vector3 point)
        {
            AdditionalPoints.Add(point);
        }

        public void ClearAdditionalPoints()
        {
            AdditionalPoints.Clear();
            // UpdateEnabled only touches slots for points still in the list, so the slots of
            // cleared points are turned off here; otherwise their marks would stay on screen.
            if (talkRenderers != null)
                for (int i = Characters.Count; i < talkRenderers.Length; i++)
                    talkRenderers[i].Enabled = false;
        }
    }
}
