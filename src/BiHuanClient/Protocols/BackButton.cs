/*
 * Panel that paints only the shared corner-bracket border from Region.RenderBorder, inset 5 pixels
 * on every side, with double buffering to avoid flicker.
 */
using System.Drawing;
using System.Windows.Forms;

namespace BiHuanClient.Protocols
{
	public partial class BackButton : Panel
	{
		public BackButton()
		{
			InitializeComponent();
			this.DoubleBuffered = true;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			int margin = 5;
			VirtualMachineApplication.Renders.Region.RenderBorder(e.Graphics, new Rectangle(margin, margin, this.Width - margin * 2, this.Height - margin * 2));
		}
	}
}
