/*
 * Builds the header control and turns on double buffering so its image and number painting does
 * not flicker.
 */
using System.Windows.Forms;

namespace BiHuanClient.Renders
{
	public partial class UserControl1 : UserControl
	{
		public UserControl1()
		{
			InitializeComponent();
			this.DoubleBuffered = true;
		}
	}
}
