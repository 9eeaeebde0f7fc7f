/*
 * Custom button drawn as a filled polygon with a bevelled top-right corner and an optional caption
 * centred from Des. Mouse down and mouse up set or clear a pressed flag and repaint, so the fill
 * colour switches while the button is held and returns on release.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VirtualMachineApplication.Renders;
namespace BiHuanClient.Renders
{
	public class ButtonX : UserControl
	{
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Fraction of the inner width cut off along the top edge by the bevel.
		/// </summary>
		private float scale = 0.15f;

		/// <summary>
		/// Fraction of the inner height the bevel drops down the right edge.
		/// </summary>
		private float scaleh = 0.25f;

		private int padding = 6;

		public string Des;

		public ButtonX() {
			InitializeComponent();
			this.DoubleBuffered = true;
		}

		protected override void OnPaint(PaintEventArgs e) {
			{
				int x = padding;
				int y = padding;
				int width = this.Width - padding * 2;
				int height = this.Height - padding * 2;
				// Points run from top-left down, across the bottom, up the right side, across the
				// bevel and back to the start, so the polygon closes at top-left; at the default
				// 245×105 size the inner box is 233×93 and the bevel runs from (204.05, 6) to
				// (239, 29.25).
				PointF[] points = new PointF[]
				{
					new PointF(x, y),
					new PointF(x, y + height),
					new PointF(x + width, y + height),
					new PointF(x + width, y + scaleh*height),
					new PointF(x + width - width*scale, y),
					new PointF(x, y)
				};

				using (System.Drawing.SolidBrush b1 = new SolidBrush(mouseDown? Color.FromArgb(78, 182, 32):Color.FromArgb(72, 127, 140)))
				{
					e.Graphics.FillPolygon(b1, points);
				}
				using (Pen p = new Pen(Color.FromArgb(45, 228, 255), 2))
				{
					e.Graphics.DrawPolygon(p, points);
				}
			}


			// With no caption only the shape is drawn.
			if (String.IsNullOrEmpty(Des))
				return;
			using (Brush b = new SolidBrush(Color.White))
			{
				using (var font = new System.Drawing.Font("宋体", 14, FontStyle.Bold))
				{
					var f = e.Graphics.MeasureString(Des, font);
					float x = (this.Width - f.Width) / 2;
					// The caption is centred, then moved down by padding/2, which is 3 pixels with
					// the default padding of 6 because of integer division.
					float y = (this.Height - f.Height) / 2 + padding/2 ;
					e.Graphics.DrawString(Des, font, b, x, y);
				}
			}
		}
		protected override void OnMouseDown(MouseEventArgs e) {
			mouseDown = true;
			base.OnMouseDown(e);
			// Passing false repaints this control without invalidating its child controls.
			this.Invalidate(false);
		}

		protected override void OnMouseUp(MouseEventArgs e) {
			mouseDown = false;
			
			base.OnMouseUp(e);
			this.Invalidate(false);
		}
		bool mouseDown = false;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// ButtonX
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "ButtonX";
			this.Size = new System.Drawing.Size(245, 105);
			this.ResumeLayout(false);
		}
	}
}
