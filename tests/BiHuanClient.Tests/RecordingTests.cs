/*
 * Exercises the recording side. FileSystem writes each parsed EMG and MPU frame as one CSV row
 * under data/<device>/<run>/jidian or mpu, in a file named by the capture's start time. Buffers
 * copies must stay free of null entries while another thread adds and clears. AppendCount writes
 * the frame count even when no capture has started.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using VirtualMachineApplication;
using VirtualMachineApplication.Protocols;
using Xunit;

namespace BiHuanClient.Tests
{
    public class RecordingTests
    {
        /// <summary>
        /// The space in this device name becomes an underscore in the folder paths the tests read
        /// back.
        /// </summary>
        private const string Device = "Rec 1(001A7DDA7101)";

        /// <summary>
        /// The path ShowView's cycle timer takes: start time at the capture's start, then the
        /// capture's frames into the jidian and mpu files.
        /// </summary>
        [Fact]
        public void A_capture_writes_one_row_per_frame_into_csv_files_named_by_its_start_time()
        {
            using (new TempDir())
            {
                // Points the device's folder at a run subfolder under its handled name.
                // CreateNewBaseFolder then makes the single base folder that Single expects under
                // each kind.
                FileSystem.Instance.GetDeviceFileSystem(Device).DevicePathName = DeviceFilesystem.HandleDir(Device) + "/run";
                FileSystem.Instance.CreateNewBaseFolder();
                var datas = Frames.Parse(Frames.Emg(1), Frames.Mpu(1), Frames.Emg(2));
                // Both expected EMG rows reuse the first frame's time_now, so the assertion holds
                // only if frames parsed in one AddBytes call share the same time text.
                string time = datas.jiDianFrames[0].time_now;

                // The start time names the CSV files: two-digit year, month and day, then
                // hours-minutes-seconds, as Single looks for them.
                FileSystem.Instance.SetStartTime(Device, new DateTime(2026, 12, 14, 9, 30, 5));
                FileSystem.Instance.SerializeJidian(Device, datas.jiDianFrames);
                FileSystem.Instance.SerializeMpu(Device, datas.mPU9250Frames);

                string emgRow = time + "," + string.Join(",", Enumerable.Range(0, 16));
                // Two EMG frames give two rows, each the time followed by channel values 0 to 15.
                // The one MPU frame gives one row with axes 1 to 9.
                Assert.Equal(new[] { emgRow, emgRow }, File.ReadAllLines(Single("jidian")));
                Assert.Equal(new[] { time + ",1,2,3,4,5,6,7,8,9" }, File.ReadAllLines(Single("mpu")));
            }
        }

        private static string Single(string kind)
        {
            // Exactly one base folder must exist per kind, and inside it exactly one file with the
            // start-time name.
            var baseDir = Directory.GetDirectories("data/Rec_1(001A7DDA7101)/run/" + kind).Single();
            return Directory.GetFiles(baseDir).Single(f => Path.GetFileName(f) == "261214_09-30-05.csv");
        }

        /// <summary>
        /// The receive thread adds each packet and the cycle timer clears and copies the buffer.
        /// </summary>
        [Fact]
        public void Frames_added_and_cleared_on_another_thread_are_copied_whole()
        {
            var buffer = new Buffers();
            var datas = Frames.Parse(Frames.Emg(1), Frames.Mpu(1));
            using (var done = new ManualResetEventSlim())
            {
                // Loops adding the packet twice and then clearing, as the receive thread and cycle
                // timer do, until the main thread signals it to stop.
                var receive = new Thread(() => { while (!done.IsSet) { buffer.Add(datas); buffer.Add(datas); buffer.Clear(); } });
                receive.Start();
                try
                {
                    var sw = Stopwatch.StartNew();
                    while (sw.ElapsedMilliseconds < 500)
                    {
                        // For 500 ms the test reads both the full copies and the copies taken with
                        // 2 while the other thread mutates the buffer. A null entry in any copy
                        // fails the test.
                        Assert.DoesNotContain(null, buffer.GetJiDianFrames().Concat(buffer.GetJiDianFrames(2)));
                        Assert.DoesNotContain(null, buffer.GetMpuFrames().Concat(buffer.GetMpuFrames(2)));
                    }
                }
                finally
                {
                    // Stops and joins the writer thread even when an assertion fails, so it does
                    // not keep running into later tests.
                    done.Set();
                    receive.Join();
                }
            }
        }

        [Fact]
        public void Stopping_before_the_first_capture_still_writes_the_count()
        {
            using (new TempDir())
            {
                var files = FileSystem.Instance.GetDeviceFileSystem(Device);
                files.DevicePathName = DeviceFilesystem.HandleDir(Device) + "/early";

                // UpdatePath runs with no capture started, then a count of 0 is appended. The
                // count file is named after the device inside the early folder and holds just that
                // line.
                files.UpdatePath();
                files.AppendCount(0);

                Assert.Equal(new[] { "0" }, File.ReadAllLines("data/Rec_1(001A7DDA7101)/early/Rec_1(001A7DDA7101).txt"));
            }
        }
    }
}
