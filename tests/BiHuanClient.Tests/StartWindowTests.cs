/*
 * Walks the start window through search, selection and connect. The found armband appears in
 * listBox1 as name(address). Connecting hides the window and opens one ShowView fed by a new link,
 * and closing that view shows the window again.
 */
using BiHuanClient.Renders;
using System.Linq;
using System.Windows.Forms;
using VirtualMachineApplication.Renders;
using Xunit;

namespace BiHuanClient.Tests
{
    public class StartWindowTests
    {
        [Fact]
        public void Search_pick_and_connect_open_the_live_view_and_closing_it_brings_the_window_back()
        {
            using (new TempDir())
            using (var armband = new ArmbandListener())
            using (var start = new BluesManagerView())
            {
                start.Show();
                var list = Ui.Field<ListBox>(start, "listBox1");

                Ui.Click(Ui.Field<ButtonX>(start, "buttonSearch"));
                Assert.True(Ui.PumpUntil(() => list.Items.Count == 1));
                Assert.Equal("Test(001A7DDA7101)", list.Items[0].ToString());
                // Search's probe connection is accepted and closed here, so the next Accept gets
                // the link that Connect opens.
                armband.Accept().Close();
                list.SelectedIndex = 0;
                Ui.Click(Ui.Field<ButtonX>(start, "buttonConnect"));

                var view = Application.OpenForms.OfType<ShowView>().Single();
                Assert.False(start.Visible);
                armband.Accept().Send(Frames.Emg(1));
                var upper = (Map)Ui.Field<Panel>(view, "panelJiDian").Controls[0];
                // Waits for the EMG map to show 16 regions, which shows the sent frame reached the
                // view.
                Assert.True(Ui.PumpUntil(() => upper.RegionCount == 16));

                view.Close();
                Assert.True(Ui.PumpUntil(() => start.Visible));
            }
        }
    }
}
