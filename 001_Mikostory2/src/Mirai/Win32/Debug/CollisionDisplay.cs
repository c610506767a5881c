/*
 * Draws a top-down debug map of a collision world, centred on the main collider of the first
 * primary entry. Each repaint clears to black, prints that collider's X and Z, draws a grid,
 * outlines every world collider, then outlines the enabled primary colliders in yellow along with
 * their other colliders. Shapes whose Collision[0] is set are red, solid ones white and the rest
 * light green. World must be set before the first paint, and UpdateMap repaints on demand.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Mirai.Common.Physics;

namespace Mirai.Win32.Debug {
	public class CollisionDisplay : Form {
		/// <summary>
		/// One world unit spans 50 pixels, so a circle with R = 0.5 is drawn with a 25-pixel
		/// radius.
		/// </summary>
		private const float PixelsPerUnit = 50;

		private PictureBox pictureBox;

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// This is read again on every use and serves as the camera centre, so World must hold at
		/// least one primary entry.
		/// </summary>
		private CollisionCircle PlayerCollider { get { return World.PrimaryColliderEntries[0].MainCollider; } }

		public CollisionWorld World { get; set; }

		public CollisionDisplay() {
			this.pictureBox = new PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
			this.SuspendLayout();

			// 
			// pictureBox
			// 
			this.pictureBox.Dock = DockStyle.Fill;
			this.pictureBox.Location = new Point(0, 0);
			this.pictureBox.Name = "pictureBox";
			this.pictureBox.Size = new Size(712, 480);
			this.pictureBox.TabIndex = 0;
			this.pictureBox.TabStop = false;
			this.pictureBox.Paint += this.pictureBox_Paint;

			// 
			// CollisionDisplay
			// 
			this.AutoScaleDimensions = new SizeF(6F, 12F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(712, 480);
			this.Controls.Add(this.pictureBox);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.Name = "CollisionDisplay";
			this.Text = "CollisionDisplay";
			this.StartPosition = FormStartPosition.CenterScreen;
			((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
			this.ResumeLayout(false);
		}

		protected override void Dispose(bool disposing) {
			if (disposing && (this.components != null)) {
				this.components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// World X runs right and the second coordinate (Z) runs down, offset from the box centre.
		/// Example: centre (0,0), box 712x480, point (1,2) gives X = 356 + 50 = 406 and Y = 480 -
		/// (240 - 100) = 340.
		/// </summary>
		private Point WorldToScreen(PointF worldPoint, PointF center, float width, float height) {
			int screenX = (int)(width / 2 + (worldPoint.X - center.X) * PixelsPerUnit);
			int screenY = (int)(this.pictureBox.Height - (height / 2 - (worldPoint.Y - center.Y) * PixelsPerUnit));

			return new Point(screenX, screenY);
		}

		private void DrawRectangle(Graphics g, CollisionRectangle rectangle) {
			// v is the half-diagonal, so every corner lies v from the centre at Rotation plus
			// atan2(±h/2, ±w/2). The fifth angle repeats the first so DrawLines closes the
			// outline. Example: a 2x2 box with Rotation 0 gives v ≈ 1.414, and the first corner is
			// at (X+1, Z+1).
			float v = (float)Math.Sqrt(Math.Pow(rectangle.Width / 2, 2) + Math.Pow(rectangle.Height / 2, 2));
			float[] thetaSegments = new float[] { rectangle.Rotation + (float)Math.Atan2(rectangle.Height / 2, rectangle.Width / 2), rectangle.Rotation + (float)Math.Atan2(rectangle.Height / 2, -rectangle.Width / 2), rectangle.Rotation + (float)Math.Atan2(-rectangle.Height / 2, -rectangle.Width / 2), rectangle.Rotation + (float)Math.Atan2(-rectangle.Height / 2, rectangle.Width / 2), rectangle.Rotation + (float)Math.Atan2(rectangle.Height / 2, rectangle.Width / 2) };
			Point[] screenPoints = thetaSegments.Select(theta => WorldToScreen(new PointF(rectangle.X + v * (float)Math.Cos(theta), rectangle.Z + v * (float)Math.Sin(theta)), new PointF(PlayerCollider.X, PlayerCollider.Z), this.pictureBox.Width, this.pictureBox.Height)).ToArray();

			// Only the first entry of Collision decides the red highlight.
			if (rectangle.Collision[0]) {
				g.DrawLines(Pens.Red, screenPoints);
			}
			else {
				g.DrawLines(rectangle.Solid ? Pens.White : Pens.LightGreen, screenPoints);
			}
		}

		private void DrawCircle(Graphics g, CollisionCircle circle) {
			Point screenPoint = WorldToScreen(new PointF(circle.X, circle.Z), new PointF(PlayerCollider.X, PlayerCollider.Z), this.pictureBox.Width, this.pictureBox.Height);
			// The radius is truncated to whole pixels, so circles smaller than 1/50 unit draw with
			// zero size.
			int radius = (int)(circle.R * PixelsPerUnit);
			Rectangle rect = new Rectangle(screenPoint.X - radius, screenPoint.Y - radius, radius * 2, radius * 2);

			if (circle.Collision[0]) {
				g.DrawEllipse(Pens.Red, rect);
			}
			else {
				g.DrawEllipse(circle.Solid ? Pens.White : Pens.LightGreen, rect);
			}
		}

		public void UpdateMap() {
			// Refresh invalidates the box and repaints it at once, so pictureBox_Paint runs before
			// this returns.
			this.pictureBox.Refresh();
		}

		private void pictureBox_Paint(object sender, PaintEventArgs e) {
			Graphics g = e.Graphics;

			g.Clear(Color.Black);

			// With no main collider there is no centre, so only the black background is shown.
			if (PlayerCollider == null) return;

			// Draw player position
			g.DrawString(string.Format("x={0:0.000} y={1:0.000}", PlayerCollider.X, PlayerCollider.Z), SystemFonts.DefaultFont, Brushes.White, new PointF(5, 5));

			// Draw a grid
			int minX = -10;
			// The grid covers world -10 to 10 on both axes. The lines through zero use a lighter
			// pen to mark the axes.
			int maxX = 10;
			int minZ = -10;
			int maxZ = 10;

			for (int x = minX; x <= maxX; x++) {
				Point screenPointMin = WorldToScreen(new PointF(x, minZ), new PointF(PlayerCollider.X, PlayerCollider.Z), this.pictureBox.Width, this.pictureBox.Height);
				Point screenPointMax = WorldToScreen(new PointF(x, maxZ), new PointF(PlayerCollider.X, PlayerCollider.Z), this.pictureBox.Width, this.pictureBox.Height);

				if (x == 0) {
					g.DrawLine(Pens.LightGray, screenPointMin, screenPointMax);
				}
				else {
					g.DrawLine(Pens.DimGray, screenPointMin, screenPointMax);
				}
			}

			for (int z = minZ; z <= maxZ; z++) {
				Point screenPointMin = WorldToScreen(new PointF(minX, z), new PointF(PlayerCollider.X, PlayerCollider.Z), this.pictureBox.Width, this.pictureBox.Height);
				Point screenPointMax = WorldToScreen(new PointF(maxX, z), new PointF(PlayerCollider.X, PlayerCollider.Z), this.pictureBox.Width, this.pictureBox.Height);

				if (z == 0) {
					g.DrawLine(Pens.LightGray, screenPointMin, screenPointMax);
				}
				else {
					g.DrawLine(Pens.DimGray, screenPointMin, screenPointMax);
				}
			}

			// Draw map
			foreach (CollisionShape collider in World.Colliders) {
				if (collider is CollisionRectangle) {
					DrawRectangle(g, collider as CollisionRectangle);
				}
				else if (collider is CollisionCircle) {
					DrawCircle(g, collider as CollisionCircle);
				}
			}

			// Draw our own collision
			for (int i = 0; i < World.PrimaryColliderCount; ++i) {
				if (World.PrimaryColliderEntries[i].Enabled) {
					Point screenPoint = WorldToScreen(new PointF(World.PrimaryColliderEntries[i].MainCollider.X, World.PrimaryColliderEntries[i].MainCollider.Z), new PointF(PlayerCollider.X, PlayerCollider.Z), this.pictureBox.Width, this.pictureBox.Height);
					int radius = (int)(World.PrimaryColliderEntries[i].MainCollider.R * PixelsPerUnit);
					Rectangle rect = new Rectangle(screenPoint.X - radius, screenPoint.Y - radius, radius * 2, radius * 2);

					g.DrawEllipse(Pens.Yellow, rect);

					if (World.PrimaryColliderEntries[i].OtherColliders != null) {
						foreach (CollisionCircle otherCollider in World.PrimaryColliderEntries[i].OtherColliders) {
							DrawCircle(g, otherCollider);
						}
					}
				}
			}
		}
	}
}
