/*
 * Feeds hand-built armband frames to Probuffer and checks what FrameReceived carries. It covers
 * EMG values read after the frame number, signed MPU axes taken high byte first, and a frame split
 * across AddBytes calls that is reassembled. It also checks the per-type counters and the
 * frame-number files that cache writes.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using VirtualMachineApplication.Protocols;
using Xunit;

namespace BiHuanClient.Tests
{
    public class ProbufferTests
    {
        [Fact]
        public void Emg_values_start_after_the_frame_number()
        {
            // 0x06A4 is 1700 and 0x07A4 is 1956, so the expected 0 and 256 show each channel is
            // read as a two-byte value less 1700, starting after the four frame-number bytes 00 00
            // 01 02.
            var datas = Frames.Parse(Frames.Frame(1, 0x0102, 0x06, 0xA4, 0x07, 0xA4));

            Assert.Equal(new float[] { 0, 256 }, datas.jiDianFrames.Single().values);
        }

        [Fact]
        public void Mpu_axes_are_read_in_order_and_signed()
        {
            // The last axis bytes FF FF must come out as -1, so each axis is read as a signed
            // 16-bit value, high byte first.
            var datas = Frames.Parse(Frames.Frame(3, 7, 0, 1, 0, 2, 0, 3, 0, 4, 0, 5, 0, 6, 0, 7, 0, 8, 0xFF, 0xFF));

            var f = datas.mPU9250Frames.Single();
            Assert.Equal(new float[] { 1, 2, 3, 4, 5, 6, 7, 8, -1 },
                new[] { f.XAccelerate, f.YAccelerate, f.ZAccelerate, f.XAngleSpeed, f.YAngleSpeed, f.ZAngleSpeed, f.XMagnetometer, f.YMagnetometer, f.ZMagnetometer });
        }

        [Fact]
        public void A_frame_split_over_two_calls_is_raised_once_whole_and_the_bytes_before_it_are_dropped()
        {
            var probuffer = new Probuffer();
            var raised = new List<ProbufferDatas>();
            probuffer.FrameReceived += (s, e) => raised.Add(e.Datas);
            // Two stray bytes come before a 42-byte EMG frame (8 head bytes, 32 data bytes, 2 tail
            // bytes), 44 bytes in all. The first call passes only 20 of them, which ends inside
            // the frame.
            var bytes = new byte[] { 0x12, 0x34 }.Concat(Frames.Emg(5)).ToArray();

            probuffer.AddBytes(bytes, 20);
            Assert.Empty(raised);
            probuffer.AddBytes(bytes.Skip(20).ToArray(), bytes.Length - 20);

            Assert.Equal(Enumerable.Range(0, 16).Select(j => (float)j), raised.Single().jiDianFrames.Single().values);
            // The leftover buffer is empty, so both the stray bytes and the consumed frame were
            // removed.
            Assert.Empty(Ui.Field<List<byte>>(probuffer, "_buffer"));
        }

        [Fact]
        public void Frames_are_counted_by_type_and_cache_writes_their_numbers()
        {
            using (new TempDir())
            {
                var probuffer = new Probuffer();
                // One frame each of types 1 to 4. The type-4 frame carries a single data byte.
                var bytes = Frames.Frame(1, 258, 0x06, 0xA4).Concat(Frames.Frame(2, 9, 0, 1, 0, 2, 0, 3))
                    .Concat(Frames.Mpu(7)).Concat(Frames.Frame(4, 1, 0)).ToArray();

                probuffer.AddBytes(bytes, bytes.Length);
                probuffer.cache();

                // Total counts all four frames, and each per-type counter sees exactly one.
                Assert.Equal(new[] { 4, 1, 1, 1, 1 }, new[] { probuffer.Total, probuffer.JiDianTotal, probuffer.Imu, probuffer.MpuTotal, probuffer.Dian });
                // cache writes each frame number, followed by a space and CRLF, into frame_num1 to
                // frame_num3 by type. Here 258 is the EMG frame's number, 0x0102.
                Assert.Equal("258 \r\n", File.ReadAllText("frame_num1.txt"));
                Assert.Equal("9 \r\n", File.ReadAllText("frame_num2.txt"));
                Assert.Equal("7 \r\n", File.ReadAllText("frame_num3.txt"));
            }
        }
    }
}
