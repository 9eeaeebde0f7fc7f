/*
 * Draws a circular progress ring: an arc whose sweep is Value as a share of the Maximum − Minimum
 * span, starting at the bottom and running clockwise, with Text centred inside in LineColor.
 * Minimum, Maximum, Value and LineWidth are plain fields, so changing them does not repaint;
 * callers must invalidate the control afterwards.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Drawing.Imaging;
namespace BiHuanClient
{
    [DesignTimeVisible(true)]
    [ToolboxItem(true)]
    public class MyProgreesBar : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        public Color LineColor { get; set; } = Color.SkyBlue;
        public float Minimum;
        public float Maximum = 100;
        public float Step = 1;
        public float Value;
        public int LineWidth = 6;

        public MyProgreesBar()
        {
            InitializeComponent();
            this.BackColor = Color.Transparent;
            // Double buffering keeps the frequent repaints from flickering.
            DoubleBuffered = true;
            this.Font = new Font("Arial", 20);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            // The ring diameter is the shorter side less four line widths; at the default 205×174
            // size with width 6 that is 174 − 24 = 150, centred on (102, 87).
            int LineLength = this.Width > this.Height ? this.Height : this.Width;

            LineLength -= LineWidth * 4;
            int halfWidth = this.Width / 2;
            int halfHeight = this.Height / 2;
            // Example: Value 2500 with range 0..5000 gives 0.5, a 180° sweep.
            float per = Value / (Maximum - Minimum);
            // Any exception from drawing the arc is swallowed, so the centred text is still drawn.
            try
            {
                using (var pen = new Pen(LineColor, LineWidth))
                {
                    e.Graphics.DrawArc(pen, halfWidth - LineLength / 2, halfHeight - LineLength / 2, LineLength, LineLength, 90, 360 * per);
                }
            }
            catch
            {
            }
            if (!string.IsNullOrEmpty(Text))
            {
                using (var brush = new SolidBrush(LineColor))
                {
                    SizeF size = e.Graphics.MeasureString(Text, this.Font);
                    e.Graphics.DrawString(this.Text, this.Font, brush, halfWidth - size.Width / 2, halfHeight - size.Height / 2);
                }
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

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "MyProgreesBar";
            this.Size = new System.Drawing.Size(205, 174);
            this.ResumeLayout(false);
        }
    }
}
