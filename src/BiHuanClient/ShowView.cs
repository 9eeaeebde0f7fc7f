/*
 * Shows live sensor frames from a Bluetooth device on two charts and runs repeating timed capture
 * cycles that save the frames to disk. Raw bytes go from OnMessageReceived into probuffer, whose
 * FrameReceived handler plots each batch on the UI thread and, while a capture session is on, adds
 * it to buffer. A 10 ms timer alternates between a waiting phase and a capture phase, timed by the
 * sw stopwatch. At the end of each capture phase it serializes buffer and flushes video. A 1 s
 * timer publishes frame rates and closes the form when frames stop arriving. SetProtocol must be
 * called before any data is shown or captured.
 */
using AforgeDemo;
using BiHuanClient.Renders;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using VirtualMachineApplication;
using VirtualMachineApplication.Protocols;
using VirtualMachineApplication.Renders;
using static VirtualMachineApplication.Protocols.ProbufferDatas;
using Region = VirtualMachineApplication.Renders.Region;

namespace BiHuanClient
{
    public partial class ShowView : Form
    {
        /// <summary>
        /// When true, FrameReceived drops incoming frames: they are neither plotted nor buffered.
        /// Toggled by button2 and the Space key.
        /// </summary>
        private bool pause;
        /// <summary>
        /// Number of capture cycles completed in the current session; reset when a session starts
        /// and appended to the device file system when it stops.
        /// </summary>
        private int count;
        /// <summary>
        /// Initial X range, 1000..1500, shared by both charts; the charts then pan left as data
        /// arrives.
        /// </summary>
        private long start = 1000;
        private long end = 1500;
        /// <summary>
        /// Times the current phase; restarted at every switch between waiting and capturing, and by
        /// StartSerializeData.
        /// </summary>
        private System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
        private VideoControl videoControl = new VideoControl();
        public ShowView()
        {
            InitializeComponent();
            panel1.BackColor = Color.FromArgb(1, 2, 7);
            // The header shows the per-second counters that the zhenlv tick copies into it.
            UserControl1 header = new UserControl1();
            header.Dock = DockStyle.Fill;
            button1.Des = "开始采集";
            button2.Des = "暂停";
            label1.ForeColor = Color.White;
            label2.ForeColor = Color.White;
            checkBox1.ForeColor = Color.White;
            paneltop.Controls.Add(header);
            // The progress ring stays hidden until a capture session starts.
            SetProgressVisible(false);
            countControl1.Count = 0;
            countControl1.Visible = false;
            countControl1.ForeColor = blue;
            // Ticks every 10 ms; curIndex is stepped by this amount on each tick.
            timer.Interval = 10;
            myProgreesBar1.LineColor = cheng;
            myProgreesBar1.ForeColor = cheng;

            videoControl.Left = 10;
            videoControl.Top= button2.Bottom + 50;
            videoControl.Width = 256;
            videoControl.Height = 192;
            panel1.Controls.Add(videoControl);
            // The video control is opened once here and only writes files while a capture phase
            // has set one.
            videoControl.Open();
            sw.Start();
            // Phase machine: status false means waiting for _interval ms, true means capturing for
            // _length ms, both measured by sw. Example with 5 s wait and 10 s capture: _interval
            // 5000, _length 10000, so the timer waits 5000 ms, captures 10000 ms, saves, then
            // waits again. The end-of-capture check runs first, so with _interval 0 the next
            // capture begins in the same tick.
            timer.Tick += (s, e) =>
            {
                try
                {
                    //小于0不采集
                    if (_interval < 0 || _exitCaiji)
                    {
                        return;
                    }
                    if (status)
                    {
                        if (sw.ElapsedMilliseconds >= _length)
                        {
                            //序列化数据
                            FileSystem.Instance.SerializeJidian(_bluetoothProtocol.Device.Desc, buffer.GetJiDianFrames());
                            FileSystem.Instance.SerializeMpu(_bluetoothProtocol.Device.Desc, buffer.GetMpuFrames());
                            if (video)
                            {
                                videoControl.Flush();
                            }
                            count++;
                            UpdateCount();
                            curIndex = _interval;
                            // Switches the ring to the orange waiting look, sized to the wait
                            // interval.
                            SafeThreadCall(() =>
                            {
                                myProgreesBar1.ForeColor = cheng;
                                myProgreesBar1.LineColor = cheng;
                                if (myProgreesBar1.Maximum < _interval)
                                {
                                    myProgreesBar1.Maximum = _interval;
                                    myProgreesBar1.Value = _interval;
                                }
                                SetRange(0, _interval);
                                float remaining = _interval - sw.ElapsedMilliseconds;
                                SetProgress(remaining, remaining + ":" + (remaining % Unit).ToString());
                            });
                            // Back to waiting; restarting sw makes the wait count from now.
                            status = false;
                            sw.Restart();
                        }
                    }
                    if (!status)
                    {
                        if (sw.ElapsedMilliseconds >= _interval)
                        {
                            // Starting a capture phase empties buffer and restarts probuffer's
                            // count, so the saved files hold only frames that arrive from here on.
                            curIndex = 0;
                            buffer.Clear();
                            probuffer.RestartCount();
                            SafeThreadCall(() =>
                            {
                                myProgreesBar1.ForeColor = blue;
                                myProgreesBar1.LineColor = blue;
                                SetRange(0, _length);
                                SetProgress(sw.ElapsedMilliseconds, (sw.ElapsedMilliseconds / Unit).ToString() + ":" + (sw.ElapsedMilliseconds % Unit).ToString());
                            });
                            status = true;
                            // One timestamp serves both the recorded start time and the video file
                            // name (yyMMdd_HH-mm-ss.mp4), so the two match.
                            var t = DateTime.Now;
                            FileSystem.Instance.SetStartTime(_bluetoothProtocol.Device.Desc, t);
                            sw.Restart();
                            if (video)
                            {
                                videoControl.SetFile(t.ToString("yyMMdd_HH-mm-ss") + ".mp4");
                            }
                        }
                    }
                    // Per-tick display: capture shows elapsed time and waiting shows time left,
                    // both as seconds:milliseconds. Example: elapsed 2345 ms gives "2:345";
                    // waiting with _interval 5000 and 1200 ms elapsed gives remaining 3800 and
                    // "3:800". curIndex is stepped and clamped here, but the shown value comes
                    // from sw.
                    if (status)
                    {
                        if (_length > 0)
                        {
                            if (curIndex >= _length)
                            {
                                curIndex = _length;
                            }
                            // A Forms timer ticks on the UI thread, so the ring is updated
                            // directly here without SafeThreadCall.
                            SetProgress(sw.ElapsedMilliseconds, (sw.ElapsedMilliseconds / Unit).ToString() + ":" + (sw.ElapsedMilliseconds % Unit).ToString());
                            curIndex += timer.Interval;
                        }
                    }
                    else
                    {
                        if (_interval > 0)
                        {
                            if (curIndex <= 0)
                            {
                                curIndex = 0;
                            }
                            float remaining = _interval - sw.ElapsedMilliseconds;
                            SetProgress(remaining, ((int)remaining / Unit).ToString() + ":" + ((int)remaining % Unit).ToString());
                            curIndex -= timer.Interval;
                        }
                    }
                }
                catch
                {
                }
            };
            // Chart for the per-channel values; its regions are built lazily once the first frame
            // shows how many channels there are.
            Map map = new Map();
            map.Dock = DockStyle.Fill;
            panelJiDian.Controls.Add(map);

            // regions and renderers are parallel lists: entry j of each is channel j.
            var regions = new List<Region>();
            var renderers = new List<LineRenderer>();
            bool initializejidian = false;
            // Placeholder Y range; it becomes −2000..2000 once the channels are known.
            map.InitializeXYRange(start, end, -1, 1);
            // region1 holds the three acceleration axes and region2 the three angular-speed axes,
            // each with X/Y/Z colour-coded.
            VerticalRegion region1 = new VerticalRegion();
            LineRenderer axc = new LineRenderer() { Name = "xac", Text = "X", LineColor = cheng };
            LineRenderer ayc= new LineRenderer() { Name = "yac", Text = "Y", LineColor = green };
            LineRenderer azc= new LineRenderer() { Name = "zac", Text = "Z", LineColor = blue };
            region1.Add(axc);
            region1.Add(ayc);
            region1.Add(azc);

            VerticalRegion region2 = new VerticalRegion();
            LineRenderer axn = new LineRenderer() { Name = "xan", Text = "X", LineColor = cheng };
            LineRenderer ayn = new LineRenderer() { Name = "yan", Text = "Y", LineColor = green };
            LineRenderer azn = new LineRenderer() { Name = "zan", Text = "Z", LineColor = blue };
            region2.Add(axn);
            region2.Add(ayn);
            region2.Add(azn);

            VerticalRegion region3 = new VerticalRegion();
            LineRenderer axm = new LineRenderer() { Name = "xma", Text = "X", LineColor = Color.Red };
            LineRenderer aym = new LineRenderer() { Name = "yma", Text = "Y", LineColor = Color.Yellow };
            LineRenderer azm = new LineRenderer() { Name = "zma", Text = "Z", LineColor = Color.Blue };
            region3.Add(axm);
            region3.Add(aym);
            region3.Add(azm);

            // Second chart for the motion sensor, showing region1 and region2 with a ±20000 Y
            // range.
            Map bottomMap = new Map();
            bottomMap.Dock = DockStyle.Fill;
            panelMpu.Controls.Add(bottomMap);
         
            bottomMap.AddRegion(region1);
            bottomMap.AddRegion(region2);
            bottomMap.InitializeXYRange(start, end, -20000, 20000);
            // Unit is 1000, so this tick fires once per second and the counts it reads are
            // per-second rates.
            zhenlv.Interval = Unit;
            probuffer.ResetTotal();
            // Removes any frame_num files left in the working directory before new data starts.
            if (File.Exists("frame_num1.txt")) File.Delete("frame_num1.txt");
            if (File.Exists("frame_num2.txt")) File.Delete("frame_num2.txt");
            if (File.Exists("frame_num3.txt")) File.Delete("frame_num3.txt");
            // Once a second: counts ticks since the last frame and publishes the last second's
            // rates to the header. FrameReceived resets _disConnectCount, so 6 ticks without a
            // frame (about six seconds) close the form and raise DeviceDisConnect.
            zhenlv.Tick += (s, e) =>
            {
                try
                {
                    _disConnectCount++;
                    if (_disConnectCount >= 6)
                    {
                        this.Close();
                        DeviceDisConnect.Invoke();
                    }
                    header.ZhenLV = probuffer.JiDianTotal;
                    header.MpuLv = probuffer.MpuTotal;
                    header.ImuLv = probuffer.Imu;
                    header.Dian = probuffer.Dian;
                    header.Invalidate(false);
                    // Resetting after each publish makes every header value a count for the last
                    // second only.
                    probuffer.ResetTotal();
                    probuffer.cache();
                }
                catch
                {
                }
            };
            zhenlv.Enabled = true;



            // Number of channels per frame, taken from the first frame that carries any values.
            int jidianelements = 0;
            // Handles each parsed batch: plotting goes through SafeThreadCall so the charts change
            // on the UI thread, and buffering for capture happens after it.
            probuffer.FrameReceived += (s, e) =>
            {
                try
                {
                    // Frames are ignored until SetProtocol has been called.
                    if (_bluetoothProtocol == null) return;
                    // Any frame, even while paused, counts as proof the device is still connected.
                    _disConnectCount = 0;
                    if (pause)//暂停，这里将数据给去掉
                    {
                        return;
                    }
                    SafeThreadCall(() =>//这是分析的时候展示出来的
                    {
                     
                        var Count = e.Datas.jiDianFrames.Count;
                        var jiDianFrames = e.Datas.jiDianFrames;
                        // Each batch advances the X axis by the protocol's IntervalMS; CalX
                        // spreads the batch's points across that step.
                        float stepLength = _bluetoothProtocol.IntervalMS;
						for (int i = 0; i < Count; i++)
                        {
                            // One-time setup: one region and one line per channel. A frame with
                            // zero values leaves jidianelements at 0, so setup is retried on the
                            // next frame.
                            if (jidianelements == 0 && !initializejidian)
                            {
                                jidianelements = jiDianFrames[i].values.Count;

                                if (jidianelements > 0)
                                {
                                    initializejidian = true;
                                    for (int j = 0; j < jidianelements; j++)
                                    {
                                        Region region = new Region();
                                        LineRenderer lineRenderer = new LineRenderer() {Name="j"+j.ToString() };
                                        region.Add(lineRenderer);
                                        renderers.Add(lineRenderer);
                                        regions.Add(region);
                                        map.AddRegion(region);
                                    }
                                    // 16 channels are laid out as a 4×4 grid.
                                    if (jidianelements == 16)
                                    {
                                        map.ColumnCount = 4;
                                    }
                                    map.InitializeXYRange(start, end, -2000, 2000);
                                }
                            }
                            // Frames whose channel count differs from the set-up channel count are
                            // not plotted.
                            if (renderers.Count == jiDianFrames[i].values.Count)
                            {
                                for (int j = 0; j < renderers.Count; j++)
                                {
                                    renderers[j].Add(new PointF(CalX(Count, i, (float)regions[j].XMax, stepLength),  jiDianFrames[i].values[j]));
                                }
                            }
                        }
                        // Panning by the same step keeps the newest points in view.
                        map.PanLeft(stepLength);
                        map.Invalidate(false);
                        var Count2 = e.Datas.mPU9250Frames.Count;
                        var mPU9250Frames = e.Datas.mPU9250Frames;
                        for (int i = 0; i < Count2; i++)
                        {
                            // All motion series use region1's XMax as the base, so the series
                            // share the same X positions.
                            axc.Add(new PointF(CalX(Count2, i, (float)region1.XMax, stepLength), mPU9250Frames[i].XAccelerate));
                            ayc.Add(new PointF(CalX(Count2, i, (float)region1.XMax, stepLength), mPU9250Frames[i].YAccelerate));
                            azc.Add(new PointF(CalX(Count2, i, (float)region1.XMax, stepLength),mPU9250Frames[i].ZAccelerate));
                            axn.Add(new PointF(CalX(Count2, i, (float)region1.XMax, stepLength), mPU9250Frames[i].XAngleSpeed));
                            ayn.Add(new PointF(CalX(Count2, i, (float)region1.XMax, stepLength), mPU9250Frames[i].YAngleSpeed));
                            azn.Add(new PointF(CalX(Count2, i, (float)region1.XMax, stepLength), mPU9250Frames[i].ZAngleSpeed));
                            axm.Add(new PointF(CalX(Count2, i, (float)region1.XMax, stepLength), mPU9250Frames[i].XMagnetometer));
                            aym.Add(new PointF(CalX(Count2, i, (float)region1.XMax, stepLength), mPU9250Frames[i].YMagnetometer));
                            azm.Add(new PointF(CalX(Count2, i, (float)region1.XMax, stepLength), mPU9250Frames[i].ZMagnetometer));
                           
                        }
                        bottomMap.PanLeft(stepLength);
                        bottomMap.Invalidate(false);
                    });
                    // Frames are buffered for the whole session, waiting phases included; the
                    // buffer is cleared when each capture phase begins.
                    if (_bluetoothProtocol != null && _bluetoothProtocol.Device != null && caiji)
                    {
                        buffer.Add(e.Datas);
                    }
                }
                catch
                {
                }
            };
            this.SizeChanged += (s, e) =>
            {
                header.Invalidate(false);
            };
            // Closing the protocol and setting _exitCaiji stops both data input and the capture
            // timer's work.
            Closing += (s, e) =>
            {
                _bluetoothProtocol?.Close();
                _exitCaiji = true;
            };
            // Unhooks from the protocol so a closed form no longer receives bytes, then stops both
            // timers.
            FormClosed += (s, e) =>
            {
                if (_bluetoothProtocol != null)
                {
                    _bluetoothProtocol.MessageReceived -= OnMessageReceived;
                }
                _bluetoothProtocol?.Close();
                zhenlv.Enabled = false;
                _exitCaiji = true;
                timer.Enabled = false;
            };
            // KeyPreview lets OnKeyDown see Space and Enter even when a child control has focus.
            KeyPreview = true;
        }
        private void UpdateCount()
        {
            countControl1.Count = count;
        }

        /// <summary>
        /// Reads the wait and capture durations in seconds from the text boxes and starts in the
        /// waiting phase. If either value fails to parse it returns after enabling the timer, and
        /// _interval and _length keep their previous values; before the first valid start that is
        /// an interval of -1, which the timer takes as no capture.
        /// </summary>
        private void StartSerializeData()
        {
            timer.Enabled = true;
            _exitCaiji = false;
            if (!float.TryParse(textBoxInterval.Text, out float interval))
            {
                return;
            }
            if (!float.TryParse(textBoxLength.Text, out float length))
            {
                return;
            }
            // Seconds become milliseconds; for example 2.5 gives 2500.
            _interval = interval * Unit;
            _length = length * Unit;
            status = false;
            myProgreesBar1.ForeColor = cheng;
            myProgreesBar1.LineColor = cheng;
            SetRange(0, _interval);
            // The ring starts full, at the whole wait; with _interval 5000 the text is 5000/1000 =
            // 5 and 5000 % 1000 = 0, shown as "5:0".
            curIndex = _interval;
            SetProgress(curIndex, (curIndex / Unit).ToString() + ":" + (curIndex % Unit).ToString());
            // The first wait is timed from this call.
            sw.Restart();
        }
        /// <summary>
        /// Removing before adding keeps repeated calls with the same protocol from subscribing
        /// twice.
        /// </summary>
        internal void SetProtocol(BluetoothProtocol bluetoothProtocol)
        {
            _bluetoothProtocol = bluetoothProtocol;
            bluetoothProtocol.MessageReceived -= OnMessageReceived;
            bluetoothProtocol.MessageReceived += OnMessageReceived;
        }

        /// <summary>
        /// Raw bytes go to probuffer, which parses them into frames and raises FrameReceived.
        /// </summary>
        private void OnMessageReceived(object sender, MessageReceivedEventArgs e)
        {
            probuffer.AddBytes(e.Buffer, e.Length);
        }
        /// <summary>
        /// Places point index of count evenly in the step after right: (index + 1) / count × length
        /// + right. Example: count 4, length 20, right 100 gives 105, 110, 115 and 120, so the last
        /// point lands exactly one step past the previous edge.
        /// </summary>
        private float CalX(int count, int index, float right, float length)
        {
            return (index + 1) / (float)count * length + right;
        }
        /// <summary>
        /// Toggles a capture session. Starting asks for a target folder, points the device path and
        /// the video folder at it, resets the counter and starts the phase timer. Stopping stops
        /// the timer, flushes video and records the cycle count. Both branches read
        /// _bluetoothProtocol.Device, so a protocol with a device must be set first.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            caiji = !caiji;
            // The video choice is read once here and applies to the whole session.
            video = checkBox1.Checked;
            button1.Des = GetCaijiText();
            button1.Invalidate(false);
            if (caiji)
            {
                // The dialog is prefilled with the device's current path; whatever
                // SelectedDirectory holds after it closes becomes the folder under dir for data
                // and video.
                PathSelector pathSelector = new PathSelector();
                pathSelector.SelectedDirectory = FileSystem.Instance.GetDeviceFileSystem(_bluetoothProtocol.Device.Desc).GetActualPath();
                var dir = DeviceFilesystem.HandleDir(_bluetoothProtocol.Device.Desc);
                pathSelector.ShowDialog();
                FileSystem.Instance.GetDeviceFileSystem(_bluetoothProtocol.Device.Desc).DevicePathName = dir + "/" + pathSelector.SelectedDirectory;
               
                videoControl.Dir = "./data/" + dir + "/" + pathSelector.SelectedDirectory + "/video";
                pathSelector.Dispose();
                count = 0;
                UpdateCount();
                countControl1.Visible = true;
                timer.Enabled = true;
                StartSerializeData();
                SetProgressVisible(true);
                SetSettingVisible(false);

                FileSystem.Instance.CreateNewBaseFolder();


            }
            else
            {

                SetProgressVisible(false);
                SetSettingVisible(true);
                _exitCaiji = true;
                timer.Enabled = false;
                if (video)
                {
                    videoControl.Flush();
                }
                countControl1.Visible = false;
                FileSystem.Instance.GetDeviceFileSystem(_bluetoothProtocol.Device.Desc).UpdatePath();
                FileSystem.Instance.GetDeviceFileSystem(_bluetoothProtocol.Device.Desc).AppendCount(count);
            }
        }

        private string GetCaijiText()
        {
            if (caiji)
            {
                return "停止采集";
            }
            return "开始采集";
        }

        /// <summary>
        /// Same pause toggle as the Space key.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            pause = !pause;
            button2.Des = GetPauseText();
            button2.Invalidate(false);
        }
        private string GetPauseText()
        {
            if (pause)
            {
                return "继续";
            }
            return "暂停";
        }
        /// <summary>
        /// Runs action on the UI thread and waits for it; it does nothing once the form is
        /// disposed, and any exception, from the action or the marshalling, is swallowed.
        /// </summary>
        public void SafeThreadCall(Action action)
        {
            try
            {
                if (this.IsDisposed) return;
                this.Invoke(new Action(() =>
                {
                    action();
                }));
            }
            catch
            {
            }
        }
        /// <summary>
        /// Hides the interval, length and video inputs during a session, so they are only editable
        /// while stopped.
        /// </summary>
        private void SetSettingVisible(bool visible)

        {
            label1.Visible = visible;
            label2.Visible = visible;
            textBoxInterval.Visible = visible;
            textBoxLength.Visible = visible;
            checkBox1.Visible = visible;
        }
        private void SetProgressVisible(bool visible)
        {
            myProgreesBar1.Visible = visible;
        }
        /// <summary>
        /// Sets fields only; the ring repaints on the next SetProgress.
        /// </summary>
        private void SetRange(float min, float max)
        {
            myProgreesBar1.Minimum = min;
            myProgreesBar1.Maximum = max;
        }
        /// <summary>
        /// Clamps value into the ring's range before storing it; the text is used as given.
        /// Example: range 0..5000 and value −200 store 0. It invalidates the ring and writes min,
        /// max and value to the console.
        /// </summary>
        public void SetProgress(float value, string text)
        {
            myProgreesBar1.Text = text;
            if (value < myProgreesBar1.Minimum)
            {
                value = myProgreesBar1.Minimum;
            }
            if (value > myProgreesBar1.Maximum)
            {
                value = myProgreesBar1.Maximum;
            }
            myProgreesBar1.Value = value;
            myProgreesBar1.Invalidate(false);
            Console.WriteLine($"{myProgreesBar1.Minimum},{myProgreesBar1.Maximum},{myProgreesBar1.Value}");
        }
        /// <summary>
        /// Milliseconds per second; used both to convert the text-box seconds and as the 1 s stats
        /// interval.
        /// </summary>
        private readonly int Unit = 1000;
        /// <summary>
        /// −1 means no valid start yet; the capture tick returns at once while it is negative.
        /// </summary>
        private float _interval = -1;
        private float _length;
        private bool stop = false;
        private float curIndex = 1;
        /// <summary>
        /// Raised after about six seconds without a frame, right after the form is closed.
        /// </summary>
        public event SetDisConnect DeviceDisConnect;
        private int _disConnectCount;
        BluetoothProtocol _bluetoothProtocol;
        /// <summary>
        /// true during a capture phase, false while waiting for the next one.
        /// </summary>
        private bool status;
        /// <summary>
        /// Stops the capture tick's work; set on stop and on close, cleared by StartSerializeData.
        /// </summary>
        private bool _exitCaiji;
        /// <summary>
        /// True while a capture session is on; only then are frames added to buffer.
        /// </summary>
        private bool caiji;
        private bool video;
        /// <summary>
        /// Ring colours: cheng (orange) marks waiting, blue marks capturing.
        /// </summary>
        public static Color blue = Color.FromArgb(78, 182, 232);
        public static Color green = Color.FromArgb(115, 241, 95);
        public static Color cheng = Color.FromArgb(251, 151,43);

        /// <summary>
        /// Space toggles pause like button2; Enter starts or stops a session like button1.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Space)
            {
                pause = !pause;
                button2.Des = GetPauseText();
                button2.Invalidate(false);
            }
            if (e.KeyCode == Keys.Return)
            {
                button1_Click(this, new EventArgs());
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }

        /// <summary>
        /// Holds the frames of the current capture phase until they are serialized.
        /// </summary>
        Buffers buffer = new Buffers();
        /// <summary>
        /// timer drives the capture phases every 10 ms; zhenlv publishes rates every second.
        /// </summary>
        Timer timer = new Timer();
        Timer zhenlv = new Timer();
        /// <summary>
        /// Parses incoming bytes into frames and keeps the per-second counters shown in the header.
        /// </summary>
        Probuffer probuffer= new Probuffer();

        /// <summary>
        /// Lets the video control finish its work before the form closes.
        /// </summary>
        private void ShowView_FormClosing(object sender, FormClosingEventArgs e)
        {
            videoControl.FormClosing();
        }
    }
}
