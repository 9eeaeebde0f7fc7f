/*
 * Drives a shown ShowView that is connected over loopback to an ArmbandListener. Private fields
 * and controls are reached by reflection, and the WinForms message loop is pumped so timers and UI
 * updates run. Packets counts the packets the view's Probuffer raises, so each send can wait for
 * its own packet. The tests check chart layout and panning, the per-second header counts, pause
 * and resume, and stopping video with the recording. They also check a start whose wait is not a
 * number, the disconnect timeout, and what closing the view stops. PublicCallTests calls
 * FileSystem.Serialize and Logger directly.
 */
using BiHuanClient.Renders;
using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using VirtualMachineApplication;
using VirtualMachineApplication.Protocols;
using VirtualMachineApplication.Renders;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace BiHuanClient.Tests
{
    public class ShowViewTests
    {
        /// <summary>
        /// Counts the packets that the view's Probuffer raises; Send waits for one more.
        /// </summary>
        private sealed class Packets
        {
            private readonly Socket _link;
            private int _count;

            public Packets(ShowView view, Socket link)
            {
                _link = link;
                // FrameReceived may be raised off the test thread, hence the interlocked increment
                // here and the volatile read in Count.
                Ui.Field<Probuffer>(view, "probuffer").FrameReceived += (s, e) => Interlocked.Increment(ref _count);
            }

            public int Count
            {
                get { return Volatile.Read(ref _count); }
            }

            public void Send(params byte[][] frames)
            {
                // Takes the count before sending, then pumps for up to five seconds until at least
                // one more packet is raised, so the view has handled the bytes before the caller
                // asserts.
                int before = Count;
                _link.Send(frames.SelectMany(f => f).ToArray());
                Assert.True(Ui.PumpUntil(() => Count > before));
            }
        }

        [Fact]
        public void Charts_grid_16_channels_in_4_columns_and_pan_one_interval_per_packet()
        {
            using (new TempDir())
            using (var armband = new ArmbandListener())
            using (var view = Ui.OpenView(armband, out var protocol, out var link))
            {
                var packets = new Packets(view, link);
                // Sends four packets, each holding one EMG frame and one MPU frame.
                for (uint n = 0; n < 4; n++)
                {
                    packets.Send(Frames.Emg(n), Frames.Mpu(n));
                }

                var upper = (Map)Ui.Field<Panel>(view, "panelJiDian").Controls[0];
                var lower = (Map)Ui.Field<Panel>(view, "panelMpu").Controls[0];
                // The EMG map lays out 16 regions in 4 columns. The MPU map has two regions, whose
                // items xac and zan are labelled X and Z.
                Assert.Equal(new[] { 16, 4 }, new[] { upper.RegionCount, upper.ColumnCount });
                Assert.Equal(2, lower.RegionCount);
                Assert.Equal("X", lower[0].Find("xac").Text);
                Assert.Equal("Z", lower[1].Find("zan").Text);
                foreach (var region in Enumerable.Range(0, 16).Select(i => upper[i]).Concat(new[] { lower[0], lower[1] }))
                {
                    // Every region's XMax starts at 1500 and moves by one IntervalMS per raised
                    // packet. With an interval of 20, four packets give 1500 + 4 × 20 = 1580,
                    // compared here to three decimal places.
                    Assert.Equal(1500 + packets.Count * protocol.IntervalMS, region.XMax, 3);
                }
            }
        }

        [Fact]
        public void The_header_shows_the_frames_of_the_last_second()
        {
            using (new TempDir())
            using (var armband = new ArmbandListener())
            using (var view = Ui.OpenView(armband, out var protocol, out var link))
            {
                // The header control is the first control in paneltop.
                var header = (UserControl1)Ui.Field<Panel>(view, "paneltop").Controls[0];

                // Sends three EMG frames and two MPU frames in one send, so the header's
                // per-second counts should read 3 and 2.
                link.Send(new[] { Frames.Emg(1), Frames.Emg(2), Frames.Emg(3), Frames.Mpu(1), Frames.Mpu(2) }.SelectMany(f => f).ToArray());

                // Waits up to 3 s for ZhenLV to leave 0, which marks the header's first update
                // after these frames.
                Assert.True(Ui.PumpUntil(() => header.ZhenLV != 0, 3000));
                Assert.Equal(new[] { 3, 2 }, new[] { header.ZhenLV, header.MpuLv });
            }
        }

        [Fact]
        public void Frames_while_paused_are_neither_drawn_nor_recorded()
        {
            using (new TempDir())
            using (var armband = new ArmbandListener())
            using (var view = Ui.OpenView(armband, out var protocol, out var link))
            {
                // Recording on, as button1 turns it on after its folder dialog.
                typeof(ShowView).GetField("caiji", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(view, true);
                // The Buffers counts show what the recording took in.
                var buffer = Ui.Field<Buffers>(view, "buffer");
                var lower = (Map)Ui.Field<Panel>(view, "panelMpu").Controls[0];
                var packets = new Packets(view, link);
                packets.Send(Frames.Emg(1), Frames.Mpu(1));
                double xMax = lower[0].XMax;

                // Clicking button2 pauses the view. The next packet leaves XMax where it was and
                // adds nothing to the buffer, which still holds only the first EMG frame and MPU
                // frame.
                Ui.Click(Ui.Field<ButtonX>(view, "button2"));
                packets.Send(Frames.Emg(2), Frames.Mpu(2));
                Assert.Equal(xMax, lower[0].XMax);
                Assert.Equal(new[] { 1, 1 }, new[] { buffer.JiDianCount, buffer.MpusCount });

                // Space resumes the view. The next packet pans by one interval, and both buffer
                // counts reach 2.
                Ui.Press(view, Keys.Space);
                packets.Send(Frames.Emg(3), Frames.Mpu(3));
                Assert.Equal(xMax + protocol.IntervalMS, lower[0].XMax, 3);
                Assert.Equal(new[] { 2, 2 }, new[] { buffer.JiDianCount, buffer.MpusCount });
            }
        }

        [Fact]
        public void Stopping_the_recording_ends_the_captures_open_video_file()
        {
            using (var dir = new TempDir())
            using (var armband = new ArmbandListener())
            using (var view = Ui.OpenView(armband, out var protocol, out var link))
            {
                // Recording on with 视频采集 checked, in a capture whose video file is open.
                typeof(ShowView).GetField("caiji", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(view, true);
                // checkBox1 is the video capture box. VideoControl writes into a folder under the
                // temporary folder.
                Ui.Field<CheckBox>(view, "checkBox1").Checked = true;
                var video = Ui.Field<AforgeDemo.VideoControl>(view, "videoControl");
                video.Dir = Path.Combine(dir.Path, "video");
                video.SetFile("cut.mp4");
                var file = new FileInfo(Path.Combine(video.Dir, "cut.mp4"));
                // Waits until frames have actually been written, so a length that stays the same
                // later shows the stop took effect.
                Assert.True(Ui.PumpUntil(() => { file.Refresh(); return file.Exists && file.Length > 0; }));

                // With caiji already true, Enter stops the recording. The file length read right
                // after must not grow over the next 300 ms of pumping.
                Ui.Press(view, Keys.Enter);
                file.Refresh();
                long stopped = file.Length;
                Ui.PumpUntil(() => false, 300);
                file.Refresh();
                Assert.Equal(stopped, file.Length);
            }
        }

        [Fact]
        public void Starting_with_a_wait_that_is_not_a_number_writes_no_capture()
        {
            using (new TempDir())
            using (var armband = new ArmbandListener())
            using (var view = Ui.OpenView(armband, out var protocol, out var link))
            {
                // textBoxInterval holds a value that is not a number, while the length is a valid
                // number.
                Ui.Field<TextBox>(view, "textBoxInterval").Text = "abc";
                Ui.Field<TextBox>(view, "textBoxLength").Text = "1";
                // Enter opens a PathSelector before Press returns, so only a timer ticking inside
                // that dialog's loop can press its accept button. The timer is disposed once Press
                // returns.
                using (var ok = new Timer { Interval = 100, Enabled = true })
                {
                    ok.Tick += (s, e) => Application.OpenForms.OfType<PathSelector>().FirstOrDefault()?.AcceptButton.PerformClick();
                    Ui.Press(view, Keys.Enter);
                }
                // Pumps for 300 ms so anything the start would set off gets a chance to run before
                // the view closes.
                Ui.PumpUntil(() => false, 300);
                view.Close();

                // The private count stays 0, and no CSV file exists anywhere under data.
                Assert.Equal(0, Ui.Field<int>(view, "count"));
                Assert.False(Directory.Exists("data") && Directory.EnumerateFiles("data", "*.csv", SearchOption.AllDirectories).Any());
            }
        }

        [Fact]
        public void Six_seconds_without_frames_close_the_view_and_raise_DeviceDisConnect_once()
        {
            using (new TempDir())
            using (var armband = new ArmbandListener())
            using (var view = Ui.OpenView(armband, out var protocol, out var link))
            {
                int raised = 0;
                // Counts each raise of DeviceDisConnect. No frames are ever sent on the link.
                view.DeviceDisConnect += () => raised++;

                // The view must still be open after 4.5 s and disposed by 8.5 s, which brackets
                // the six-second timeout.
                Assert.False(Ui.PumpUntil(() => view.IsDisposed, 4500));
                Assert.True(Ui.PumpUntil(() => view.IsDisposed, 4000));
                // A further 1.5 s of pumping catches a second raise of DeviceDisConnect if one
                // came.
                Ui.PumpUntil(() => false, 1500);
                Assert.Equal(1, raised);
            }
        }

        [Fact]
        public void Closing_the_view_closes_the_link_and_stops_the_timers()
        {
            using (new TempDir())
            using (var armband = new ArmbandListener())
            using (var view = Ui.OpenView(armband, out var protocol, out var link))
            {
                var zhenlv = Ui.Field<Timer>(view, "zhenlv");
                // zhenlv is running while the view is open.
                Assert.True(zhenlv.Enabled);
                // The receive loop has taken a packet and waits in Receive for the next.
                new Packets(view, link).Send(Frames.Emg(1));
                Ui.PumpUntil(() => false, 100);

                // Close on a shown modeless form also disposes it, so the Disposed handler from
                // OpenView closes the protocol.
                view.Close();

                // Receive returning 0 means the view's side shut the connection.
                Assert.Equal(0, link.Receive(new byte[1]));
                // No new connection reaches the listener within a second, so the closed protocol
                // does not connect again.
                Assert.False(Ui.PumpUntil(() => Ui.Field<TcpListener>(armband, "_listener").Pending(), 1000), "the closed link connected again");
                // Both the zhenlv timer and the timer field are off after closing.
                Assert.False(zhenlv.Enabled);
                Assert.False(Ui.Field<Timer>(view, "timer").Enabled);
            }
        }
    }

    public class PublicCallTests
    {
        [Fact]
        public void FileSystem_Serialize_writes_a_parsed_packet_into_the_device_csv_files()
        {
            using (new TempDir())
            {
                var datas = Frames.Parse(Frames.Emg(1), Frames.Mpu(1));
                string time = datas.jiDianFrames[0].time_now;

                FileSystem.Instance.Serialize("Packet 1", datas);

                // No start time was set for "Packet 1", and the expected names match DateTime's
                // default value in the start-time name form.
                string jidian = "data/Packet_1/jidian/010101_00-00-00.csv";
                string mpu = "data/Packet_1/mpu/010101_00-00-00.csv";
                // Waits up to five seconds for the mpu file to have content before reading both
                // files.
                Assert.True(Ui.PumpUntil(() => File.Exists(mpu) && File.ReadAllText(mpu).Length > 0));
                Assert.Equal(new[] { time + "," + string.Join(",", Enumerable.Range(0, 16)) }, File.ReadAllLines(jidian));
                Assert.Equal(new[] { time + ",1,2,3,4,5,6,7,8,9" }, File.ReadAllLines(mpu));
            }
        }

        [Fact]
        public void Logger_appends_the_message_and_the_exception_to_log_txt()
        {
            using (new TempDir())
            {
                // A log line ends with a colon, the message, a space, the exception message and a
                // space.
                Logger.Current.Log("连接失败", new InvalidOperationException("超时"));
                Logger.Current.Log("重连");

                var lines = File.ReadAllLines("log.txt");
                Assert.Equal(2, lines.Length);
                Assert.EndsWith(":连接失败 超时 ", lines[0]);
                // Without an exception that part is empty, which leaves two trailing spaces.
                Assert.EndsWith(":重连  ", lines[1]);
            }
        }
    }
}
