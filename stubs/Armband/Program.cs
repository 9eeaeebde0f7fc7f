// Stand-in for the armband, the hardware at the other end of the Bluetooth link.
// "Armband.exe PORT" listens on 127.0.0.1:PORT and streams to each connection, every 10 ms, one
// EMG frame (type 1, 16 channels) and one MPU9250 frame (type 3: accelerometer, gyroscope,
// magnetometer), each as FF FF type length frame-number(4 bytes, big-endian) data EE EE, with the
// length counting the frame number and the data. The values are moving waves.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Armband
{
    static class Program
    {
        static void Main(string[] args)
        {
            var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
            listener.Start();
            Console.WriteLine("armband listening on " + listener.LocalEndpoint);
            while (true)
            {
                var client = listener.AcceptTcpClient();
                new Thread(() => Stream(client)) { IsBackground = true }.Start();
            }
        }

        /// <summary>
        /// Sends until the connection closes.
        /// </summary>
        static void Stream(TcpClient client)
        {
            uint emgNumber = 0;
            uint mpuNumber = 0;
            var started = DateTime.UtcNow;
            try
            {
                using (client)
                {
                    var stream = client.GetStream();
                    while (true)
                    {
                        double t = (DateTime.UtcNow - started).TotalSeconds;
                        var emg = new int[16];
                        for (int j = 0; j < emg.Length; j++)
                        {
                            // Unsigned around 1700, each channel with its own phase.
                            emg[j] = (int)(1700 + 700 * Math.Sin(2 * Math.PI * 1.5 * t + j * 0.4));
                        }
                        var mpu = new int[9];
                        for (int j = 0; j < mpu.Length; j++)
                        {
                            // Signed: accelerometer, gyroscope, then magnetometer.
                            int amplitude = j < 3 ? 8000 : j < 6 ? 12000 : 3000;
                            mpu[j] = (int)(amplitude * Math.Sin(2 * Math.PI * 0.5 * t + j * 2.1));
                        }
                        var emgFrame = Frame(1, emgNumber++, emg);
                        var mpuFrame = Frame(3, mpuNumber++, mpu);
                        stream.Write(emgFrame, 0, emgFrame.Length);
                        stream.Write(mpuFrame, 0, mpuFrame.Length);
                        Thread.Sleep(10);
                    }
                }
            }
            catch (IOException)
            {
            }
        }

        /// <summary>
        /// Each value goes out as big-endian 16 bits; a negative value in two's complement.
        /// </summary>
        static byte[] Frame(byte type, uint number, int[] values)
        {
            var frame = new List<byte> { 0xFF, 0xFF, type, (byte)(4 + values.Length * 2) };
            frame.AddRange(new[] { (byte)(number >> 24), (byte)(number >> 16), (byte)(number >> 8), (byte)number });
            foreach (var value in values)
            {
                frame.Add((byte)(value >> 8));
                frame.Add((byte)value);
            }
            frame.Add(0xEE);
            frame.Add(0xEE);
            return frame.ToArray();
        }
    }
}
