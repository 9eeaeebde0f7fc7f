// Stand-in for AForge.NET's AForge.Video.DirectShow: DirectShow does not run here, so the video
// input category lists one stand-in camera, which makes 320x240 frames at 25 fps showing the
// time on a clock face and a moving bar.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;

namespace AForge.Video.DirectShow
{
    public static class FilterCategory
    {
        public static readonly Guid VideoInputDevice = new Guid("860BB310-5D01-11D0-BD3B-00A0C911CE86");
    }

    public class FilterInfo
    {
        public FilterInfo(string name, string monikerString)
        {
            Name = name;
            MonikerString = monikerString;
        }

        public string Name { get; private set; }

        public string MonikerString { get; private set; }
    }

    public class FilterInfoCollection : List<FilterInfo>
    {
        public FilterInfoCollection(Guid category)
        {
            // Real AForge enumerates the DirectShow devices of the category; here the video
            // category always yields this one entry, and any other category gives an empty list.
            if (category == FilterCategory.VideoInputDevice)
            {
                Add(new FilterInfo("Stand-in camera", "stand-in-camera-0"));
            }
        }
    }

    public class VideoCaptureDevice
    {
        private Thread _thread;
        private volatile bool _stop;

        /// <summary>
        /// The moniker is ignored, so every instance draws the same frames, unlike AForge, which
        /// opens the device the moniker names.
        /// </summary>
        public VideoCaptureDevice(string deviceMoniker)
        {
        }

        public event NewFrameEventHandler NewFrame;

        public void Start()
        {
            if (_thread != null)
            {
                return;
            }
            _stop = false;
            _thread = new Thread(Run) { IsBackground = true };
            _thread.Start();
        }

        public void SignalToStop()
        {
            _stop = true;
        }

        public void WaitForStop()
        {
            _thread?.Join();
            _thread = null;
        }

        private void Run()
        {
            for (int index = 0; !_stop; index++)
            {
                using (var frame = new Bitmap(320, 240))
                {
                    using (var g = Graphics.FromImage(frame))
                    {
                        g.Clear(Color.FromArgb(20, 30, 40));
                        g.FillRectangle(Brushes.SkyBlue, index * 8 % 320, 180, 40, 40);
                        DrawClock(g, DateTime.Now);
                    }
                    NewFrame?.Invoke(this, new NewFrameEventArgs(frame));
                }
                Thread.Sleep(40);
            }
        }

        /// <summary>
        /// The time as a clock face with hands: text drawn off the UI thread is not safe here.
        /// </summary>
        private static void DrawClock(Graphics g, DateTime now)
        {
            var centre = new PointF(160, 90);
            g.DrawEllipse(Pens.White, centre.X - 70, centre.Y - 70, 140, 140);
            double seconds = now.Second + now.Millisecond / 1000.0;
            DrawHand(g, centre, 40, (now.Hour % 12 + now.Minute / 60.0) / 12);
            DrawHand(g, centre, 55, (now.Minute + seconds / 60) / 60);
            DrawHand(g, centre, 65, seconds / 60);
        }

        private static void DrawHand(Graphics g, PointF centre, float length, double turn)
        {
            double angle = turn * 2 * Math.PI;
            g.DrawLine(Pens.White, centre, new PointF(centre.X + (float)(length * Math.Sin(angle)), centre.Y - (float)(length * Math.Cos(angle))));
        }
    }
}
