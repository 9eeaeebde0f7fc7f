/*
 * A user control that draws one integer centred in its own Font and ForeColor; setting Count
 * repaints it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace BiHuanClient
{
    /// <summary>
    /// Shows the number of finished capture cycles, centred, in ForeColor.
    /// </summary>
    public partial class CountControl : UserControl
    {
        private int _count;

        public CountControl()
        {
            InitializeComponent();
            // Double buffering stops the flicker of clearing and redrawing at every change of
            // Count.
            this.DoubleBuffered = true;
        }

        public int Count
        {
            get { return _count; }
            set
            {
                _count = value;
                this.Invalidate(false);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            string text = _count.ToString();
            using (var brush = new SolidBrush(ForeColor))
            {
                SizeF size = e.Graphics.MeasureString(text, this.Font);
                // The text is centred by its measured size: in a 150x49 control, text 40 wide and
                // 30 high is drawn at (55, 9.5).
                e.Graphics.DrawString(text, this.Font, brush, (this.Width - size.Width) / 2, (this.Height - size.Height) / 2);
            }
        }
    }
}
