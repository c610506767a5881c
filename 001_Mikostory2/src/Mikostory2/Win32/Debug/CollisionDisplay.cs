/*
 * Draws a live top-down debug map of a collision world and copies collider data to the clipboard
 * on mouse clicks. Every drawing call converts world X/Z through WorldToScreen, centred on the
 * first primary collider's main circle, so the view follows that collider. The paint handler
 * clears to black, then draws a grid, every collider, the enabled primary colliders with their
 * other colliders, and a coordinate readout. UpdateMap forces a repaint, and World must be
 * assigned before the form paints or is clicked.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Text;
using Mirai.Common.Physics;
using Mirai.Common.Util;
using System.Drawing;
using System.Drawing.Imaging;
using PointF = System.Drawing.PointF;

namespace Mikostory2.Win32.Debug
{
	public class CollisionDisplay : Form
	{
		/// <summary>
		/// Scale for every conversion: one world unit becomes 30 pixels, so grid lines sit 30 px
		/// apart and a circle with R 0.5 is drawn 15 px in radius.
		/// </summary>
		const float PixelsPerUnit = 30.0f;
		Font font;

		PictureBox pictureBox;
		System.ComponentModel.IContainer components;

		Pen gridPen;
		Pen gridWidePen;
		Pen gridOriginPen;

		/// <summary>
		/// Entry 0 is re-read on every access, so each paint centres on wherever that collider is
		/// at that moment.
		/// </summary>
		CollisionCircle PlayerCollider { get { return this.World.PrimaryColliderEntries[0].MainCollider; } }

		public CollisionWorld World { get; set; }

		public CollisionDisplay(Control parentControl)
			: base()
		{
			this.font = new Font("MS Gothic", 16.0f);

			this.pictureBox = new PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// pictureBox
			// 
			this.pictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureBox.Location = new System.Drawing.Point(0, 0);
			this.pictureBox.Name = "pictureBox";
			this.pictureBox.Size = new System.Drawing.Size(712, 480);
			this.pictureBox.TabIndex = 0;
			this.pictureBox.TabStop = false;
			this.pictureBox.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox_Paint);
			this.pictureBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox_Click);
			// 
			// CollisionDisplay
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(712, 480);
			this.Controls.Add(this.pictureBox);
			// On Load the form is centred on the first screen other than the one showing
			// parentControl; with a single monitor the fallback keeps it on that screen. Example:
			// a 1920-wide screen at Left 1920 and a form Width of 718 gives Left = 1920 + 601 =
			// 2521.
			this.Load += (sender, e) => {
				var parentScreen = Screen.FromControl(parentControl);
				var distScreen = Screen.AllScreens.FirstOrDefault(s => s != parentScreen) ?? parentScreen;
				this.Left = distScreen.Bounds.Left + (distScreen.Bounds.Width - this.Width) / 2;
				this.Top = distScreen.Bounds.Top + (distScreen.Bounds.Height - this.Height) / 2;
			};
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "CollisionDisplay";
			this.Text = "CollisionDisplay";
			((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
			this.ResumeLayout(false);

			// Grid pens: the plain pen marks each unit, the light pen marks multiples of 10, and
			// the 2-pixel pen marks the axis through 0.
			this.gridPen = new Pen(Color.DimGray, 1);
			this.gridWidePen = new Pen(Color.LightGray, 1);
			this.gridOriginPen = new Pen(Color.LightGray, 2);
		}

		private void pictureBox_Click(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				// Left click copies the centre collider's X and Z to three decimals, separated by
				// a tab.
				Clipboard.SetText(string.Format("{0:0.000}\t{1:0.000}", PlayerCollider.X, PlayerCollider.Z));
			}
			else if (e.Button == MouseButtons.Right)
			{
				// Right click copies one line per collider. Any type other than circle or
				// rectangle throws before SetText, so the clipboard is not changed.
				var sb = new System.Text.StringBuilder();
				foreach (var collider in this.World.Colliders)
				{
					var solid = collider.Solid ? "SOLID" : "NOSOLID";

					if (collider is CollisionCircle)
					{
						var c = collider as CollisionCircle;
						sb.AppendFormat("CIRCLE {0} {1} {2} {3}\r\n",
							solid, c.X, c.Z, c.R);
					}
					else if (collider is CollisionRectangle)
					{
						var r = collider as CollisionRectangle;
						sb.AppendFormat("RECTANGLE {0} {1} {2} {3} {4} {5}\r\n",
							solid, r.X, r.Z, r.Width, r.Height, r.Rotation);
					}
					else
						throw new InvalidOperationException();
				}
				Clipboard.SetText(sb.ToString());
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// With height equal to the picture box height, newY reduces to height/2 + dy*30, so larger
		/// world Z is drawn lower. Example: 712x480 box, centre (0,0), point (1,2) gives (386,
		/// 300). The cast to int truncates toward zero.
		/// </summary>
		Point WorldToScreen(PointF worldPoint, PointF center, float width, float height)
		{
			var newX = (width / 2.0f) + (worldPoint.X - center.X) * PixelsPerUnit;
			var newY = this.pictureBox.Height - (((height / 2.0f) - (worldPoint.Y - center.Y) * PixelsPerUnit));
			return new Point((int)newX, (int)newY);
		}

		/// <summary>
		/// Each corner is placed at the half-diagonal distance from the centre, along a direction
		/// built from the half extents via UtilMath.Atan2Safe plus Rotation. Example: 4 by 2 gives
		/// a radius of sqrt(5) ≈ 2.236.
		/// </summary>
		private void DrawRectangle(Graphics g, CollisionRectangle rectangle)
		{
			var width = rectangle.Width / 2.0f;
			var height = rectangle.Height / 2.0f;

			var square = width * width + height * height;
			var radius = (float)Math.Sqrt(square);

			// The fifth angle repeats the first so DrawLines closes the outline.
			var angles = new float[] {
				rectangle.Rotation + UtilMath.Atan2Safe(+height, +width),
				rectangle.Rotation + UtilMath.Atan2Safe(+height, -width),
				rectangle.Rotation + UtilMath.Atan2Safe(-height, -width),
				rectangle.Rotation + UtilMath.Atan2Safe(-height, +width),
				rectangle.Rotation + UtilMath.Atan2Safe(+height, +width),
			};

			var points = angles.Select(theta => WorldToScreen(new PointF(
				rectangle.X + radius * (float)Math.Cos(theta),
				rectangle.Z + radius * (float)Math.Sin(theta)),
				new PointF(PlayerCollider.X, PlayerCollider.Z),
				this.pictureBox.Width, this.pictureBox.Height)).ToArray();

			// Collision[0] set draws red; otherwise white marks solid shapes and light green marks
			// non-solid ones. DrawCircle uses the same colours.
			if (rectangle.Collision[0])
			{
				g.DrawLines(Pens.Red, points);
			}
			else
			{
				g.DrawLines(rectangle.Solid ? Pens.White : Pens.LightGreen, points);
			}
		}

		private void DrawCircle(Graphics g, CollisionCircle circle)
		{
			var center = WorldToScreen(
				new PointF(circle.X, circle.Z),
				new PointF(PlayerCollider.X, PlayerCollider.Z),
				this.pictureBox.Width,
				this.pictureBox.Height);

			// The radius is truncated to whole pixels, and the ellipse is drawn inside the square
			// of side 2*radius around the centre.
			var radius = (int)(circle.R * PixelsPerUnit);

			var rc = new Rectangle(
				center.X - radius,
				center.Y - radius,
				radius * 2,
				radius * 2
				);

			if (circle.Collision[0])
			{
				g.DrawEllipse(Pens.Red, rc);
			}
			else
			{
				g.DrawEllipse(circle.Solid ? Pens.White : Pens.LightGreen, rc);
			}
		}

		public void UpdateMap()
		{
			// Refresh invalidates the picture box and repaints it at once, running
			// pictureBox_Paint.
			this.pictureBox.Refresh();
		}

		private void pictureBox_Paint(object sender, PaintEventArgs e)
		{
			var g = e.Graphics;

			g.Clear(Color.Black);

			// Without a centre collider there is nothing to centre on, so only the black
			// background is shown.
			if (PlayerCollider == null)
				return;

			// The grid spans -40 to 40 world units on both axes, giving 81 lines per direction.
			var leftMost = -40;
			var rightMost = 40;
			var topMost = -40;
			var bottomMost = 40;

			for (int x = leftMost; x <= rightMost; x++)
			{
				var topStart = WorldToScreen(new PointF(x, topMost), new PointF(PlayerCollider.X, PlayerCollider.Z),
					pictureBox.Width, pictureBox.Height);

				var topEnd = WorldToScreen(new PointF(x, bottomMost), new PointF(PlayerCollider.X, PlayerCollider.Z),
					pictureBox.Width, pictureBox.Height);

				g.DrawLine(
					x == 0 ? gridOriginPen :
					x % 10 == 0 ? gridWidePen :
						gridPen,
					topStart, topEnd);
			}
			for (int y = topMost; y <= bottomMost; y++)
			{
				var leftStart = WorldToScreen(new PointF(leftMost, y), new PointF(PlayerCollider.X, PlayerCollider.Z),
					pictureBox.Width, pictureBox.Height);

				var leftEnd = WorldToScreen(new PointF(rightMost, y), new PointF(PlayerCollider.X, PlayerCollider.Z),
					pictureBox.Width, pictureBox.Height);

				g.DrawLine(
					y == 0 ? gridOriginPen : 
					y % 10 == 0 ? gridWidePen :
						gridPen,
					leftStart, leftEnd);
			}

			// Colliders of any other type are skipped here, whereas the right-click export throws
			// on them.
			foreach (var col in this.World.Colliders)
			{
				if (col is CollisionRectangle)
					DrawRectangle(g, col as CollisionRectangle);
				else if (col is CollisionCircle)
					DrawCircle(g, col as CollisionCircle);
			}

			//Primary collider detection circles
			for (var i = 0; i < this.World.PrimaryColliderCount; i++)
			{
				// Disabled entries draw nothing, and neither do their other colliders.
				if (!this.World.PrimaryColliderEntries[i].Enabled)
					continue;

				var center = WorldToScreen(
					new PointF(this.World.PrimaryColliderEntries[i].MainCollider.X, this.World.PrimaryColliderEntries[i].MainCollider.Z),
					new PointF(PlayerCollider.X, PlayerCollider.Z),
					pictureBox.Width, pictureBox.Height);

				var radius = (int)(this.World.PrimaryColliderEntries[i].MainCollider.R * PixelsPerUnit);

				var rc = new Rectangle(
					center.X - radius,
					center.Y - radius,
					radius * 2,
					radius * 2
					);

				// The main detection circle is always yellow, whatever its collision state. The
				// other colliders then use DrawCircle's colours.
				g.DrawEllipse(Pens.Yellow, rc);

				if (this.World.PrimaryColliderEntries[i].OtherColliders != null)
				{
					foreach (var otherCollider in this.World.PrimaryColliderEntries[i].OtherColliders)
						DrawCircle(g, otherCollider);
				}
			}

			// The readout is drawn last so it stays above the grid and the shapes.
			var str = string.Format("x={0:0.000} z={1:0.000}", PlayerCollider.X, PlayerCollider.Z);
			g.DrawString(str, this.font, Brushes.White, new PointF(5.0f, 5.0f));
		}
	}
}
