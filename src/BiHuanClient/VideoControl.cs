using AForge.Video;
using AForge.Video.DirectShow;
using AForge.Video.FFMPEG;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace AforgeDemo
{
    /// <summary>
    /// Camera preview. Between SetFile and Flush the frames are also written to Dir/name.
    /// </summary>
    public partial class VideoControl : UserControl
    {
        private VideoCaptureDevice _camera;
        private VideoFileWriter _writer;
        private string _file;
        private Bitmap _frame;

        public VideoControl()
        {
            InitializeComponent();
            this.DoubleBuffered = true;
        }

        /// <summary>
        /// Folder of the video files.
        /// </summary>
        public string Dir { get; set; }

        /// <summary>
        /// Starts the first camera; with none the control stays blank.
        /// </summary>
        public void Open()
        {
            var cameras = new FilterInfoCollection(FilterCategory.VideoInputDevice);
            if (cameras.Count == 0)
            {
                return;
            }
            _camera = new VideoCaptureDevice(cameras[0].MonikerString);
            _camera.NewFrame += OnNewFrame;
            _camera.Start();
        }

        /// <summary>
        /// The frames that follow go into Dir/name; the file opens at the first of them.
        /// </summary>
        public void SetFile(string name)
        {
            Directory.CreateDirectory(Dir);
            lock (this)
            {
                Flush();
                _file = Path.Combine(Dir, name);
            }
        }

        public void Flush()
        {
            lock (this)
            {
                _writer?.Close();
                _writer = null;
                _file = null;
            }
        }

        public void FormClosing()
        {
            if (_camera != null)
            {
                _camera.SignalToStop();
                _camera.WaitForStop();
            }
            Flush();
        }

        /// <summary>
        /// Runs on the camera's thread; the frame is disposed after it returns, so the preview
        /// keeps a copy.
        /// </summary>
        private void OnNewFrame(object sender, NewFrameEventArgs eventArgs)
        {
            lock (this)
            {
                if (_file != null)
                {
                    if (_writer == null)
                    {
                        _writer = new VideoFileWriter();
                        _writer.Open(_file, eventArgs.Frame.Width, eventArgs.Frame.Height, 25, VideoCodec.MPEG4);
                    }
                    _writer.WriteVideoFrame(eventArgs.Frame);
                }
            }
            if (!IsHandleCreated || IsDisposed)
            {
                return;
            }
            var copy = (Bitmap)eventArgs.Frame.Clone();
            BeginInvoke(new MethodInvoker(() =>
            {
                _frame?.Dispose();
                _frame = copy;
                Invalidate(false);
            }));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_frame != null)
            {
                e.Graphics.DrawImage(_frame, new Rectangle(0, 0, this.Width, this.Height));
            }
        }
    }
}
