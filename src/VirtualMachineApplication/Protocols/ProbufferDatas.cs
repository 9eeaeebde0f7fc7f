/*
 * Decodes one cut span into typed frame lists. SetBytes builds a JiDianFrame for type 1, an
 * IMUFrame for type 2 and an MPU9250Frame for type 3 from each payload slice, and makes nothing
 * for other types. JiDian payloads become 16-bit values, read high byte first and shifted down by
 * 1700. MPU9250 payloads become nine signed 16-bit readings. JiDian and MPU9250 frames in one
 * instance share the time_now string passed in. SerializeDatas appends these two kinds as CSV
 * lines to two files on a background task and does not write IMU frames.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.IO;

namespace VirtualMachineApplication.Protocols
{
    public class ProbufferDatas
    {
       /// <summary>
       /// Public lists that are filled only by SetBytes.
       /// </summary>
       public  List<JiDianFrame> jiDianFrames = new List<JiDianFrame>();
       public List<IMUFrame> iMUFrames = new List<IMUFrame>();
       public List<MPU9250Frame> mPU9250Frames = new List<MPU9250Frame>();

        #region 个数
        /// <summary>
        /// 返回的是激电包的总数
        /// </summary>
        public int Count
        {
            // MPU9250 and IMU frames are not counted here.
            get { return jiDianFrames.Count; }
        }
        #endregion

        #region 获取最大
        /// <summary>
        /// Starts from 0, so with no frames, or when every value is negative, the result is 0
        /// rather than the largest value.
        /// </summary>
        public float GetMax()
        {
            double max = 0;
            for (int i = 0; i < jiDianFrames.Count; i++)
            {
                var val = jiDianFrames[i].GetMax();
                if (max < val)
                {
                    max = val;
                }
            }
            return (float)max;
        }
        #endregion

        #region ToString
        /// <summary>
        /// Frame texts are joined with no separator between them, with one newline before and one
        /// after.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(Environment.NewLine);
            for (int i = 0; i < jiDianFrames.Count; i++)
            {
                sb.Append(jiDianFrames[i].ToString());
            }
            sb.Append(Environment.NewLine);
            return sb.ToString();
        }
        #endregion

        #region 设置数据
        /// <summary>
        /// Re-walks the range Probuffer cut. Each payload starts after the 4 frame-number bytes
        /// that follow the length byte, and runs to the byte before EE EE.
        /// </summary>
        public void SetBytes(byte[] bytes, string time_now)
        {
            if (bytes != null)
            {
                bool begin = false;
                int beginIndex = -1;
                int type = -1;
                int byteCount = 0;
                for (int i = 0; i < bytes.Length; i++)
                {
                    if (!begin)
                    {
                        // The i + 1 check keeps the pair test inside the array at its last byte.
                        if (bytes[i] == 0xFF && i + 1 < bytes.Length && bytes[i + 1] == 0xFF)
                        {
                            begin = true;
                            i++;
                            i++;
                            // The type and length bytes must both be present; a span that ends
                            // earlier yields no frame.
                            if (i + 1 >= bytes.Length)
                            {
                                break;
                            }
                            type = bytes[i];
                            i++;
                            byteCount = bytes[i];
                            i++;
                            beginIndex = i + 4;
                            // The length counts the frame number too; with the loop increment,
                            // the next check lands at the frame number + byteCount, where EE EE
                            // is expected.
                            i += (byteCount - 1);
                        }
                    }
                    else if (bytes[i] == 0xEE && i + 1 < bytes.Length && bytes[i + 1] == 0xEE)
                    {
                        // i is the first EE here, so i - 1 is the last payload byte. Types other
                        // than 1 to 3 produce no object, though Probuffer still counts them.
                        switch (type)
                        {
                            case 1:
                                jiDianFrames.Add(new JiDianFrame(bytes, beginIndex,i-1,time_now));
                                break;
                            case 2:
                                iMUFrames.Add(new IMUFrame(bytes, beginIndex, i - 1,time_now));
                                break;
                            case 3:
                                mPU9250Frames.Add(new MPU9250Frame(bytes, beginIndex, i - 1,time_now));
                                break;
                        }
                        // Scanning for FF FF resumes at the next byte, which is the second EE.
                        begin = false;
                    }
                }
            }
        }
        #endregion

        #region 序列化数据
        /// <summary>
        /// Returns at once. The task appends JiDian lines to jidianfile and then MPU9250 lines to
        /// mpufile, using the system default encoding. Relative paths resolve against the working
        /// directory when the task runs. No header line is written. The Task is not returned, so
        /// callers cannot wait on it or see its exceptions.
        /// </summary>
        public void SerializeDatas(string jidianfile, string mpufile)
        {
            Task.Factory.StartNew(() =>
            {
                //激电包
                #region 文件相对路径转绝对路径
                jidianfile = Path.GetFullPath(jidianfile);
                #endregion

                #region 如果文件不存在，就创建一个文件
                //如果文件流不存在，就创建一个空的文件流
                if (!File.Exists(jidianfile))
                {
                    using (var fileStream = new FileStream(jidianfile, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite))
                    {
                        fileStream.Flush();
                    }
                }
                #endregion
                #region 写入数据
                // Append mode keeps earlier content, and each frame adds one line.
                using (var fileStream = new StreamWriter(jidianfile, true, Encoding.Default))
                {
                    foreach (var data in jiDianFrames)
                    {
                        fileStream.WriteLine(data.GetCSVLine());
                    }
                }
                #endregion

                //Mpu包
                #region 文件相对路径转绝对路径
                mpufile = Path.GetFullPath(mpufile);
                #endregion
                #region 如果文件不存在，就创建一个文件
                //如果文件流不存在，就创建一个空的文件流
                if (!File.Exists(mpufile))
                {
                    using (var fileStream = new FileStream(mpufile, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite))
                    {
                        fileStream.Flush();
                    }
                }
                #endregion
                #region 写入数据
                using (var fileStream = new StreamWriter(mpufile, true, Encoding.Default))
                {
                    foreach (var data in mPU9250Frames)
                    {
                        fileStream.WriteLine(data.GetCSVLine());
                    }
                }
                #endregion
            });
        }
        #endregion

        #region 字节转换
        /// <summary>
        /// Combines two bytes high byte first into a value from 0 to 65535: 0x06 and 0xA4 give
        /// 6*256+164 = 1700.
        /// </summary>
        private static float ConvertBytesToFloat(byte high, byte low)
        {
            return high * 256 + low;
        }
        #endregion

        #region 偏移
        /// <summary>
        /// Subtracts half of max, which is 1700 by default: raw 0 becomes -1700, 1700 becomes 0,
        /// and 3400 becomes 1700.
        /// </summary>
        private static float GuiYi(float value, float max = 3400f)
        {
            return value - max / 2f;
        }
        #endregion

        #region 电池帧
        public class JiDianFrame
        {
            public JiDianFrame()
            {

            }

            /// <summary>
            /// Reads pairs high byte first. ++i inside the call and the loop increment together
            /// move two bytes per value. end is the last payload byte and the test is i &lt; end,
            /// so a 16-byte payload gives 8 values and an odd trailing byte is skipped. time_now is
            /// set inside the loop, so an empty payload leaves it null.
            /// </summary>
            public JiDianFrame(byte[] bytes, int start, int end, string time_now)
            {
                for (int i = start; i < end; i++)
                {
                    var value = ConvertBytesToFloat(bytes[i], bytes[++i]);
                    values.Add(GuiYi(value));

                    this.time_now = time_now;
                }
            }
            /// <summary>
            /// 激电值
            /// </summary>
            public List<float> values { get; private set; } = new List<float>();

            public string time_now;
        

            #region 获取最大值
            /// <summary>
            /// Starts at 0, so a frame whose values are all negative reports 0.
            /// </summary>
            public float GetMax()
            {
                double max = 0d;
                for (int i = 0; i < values.Count; i++)
                {
                    if (max < values[i])
                    {
                        max = values[i];
                    }
                }
                return (float)max;
            }
            #endregion

            #region ToString
            /// <summary>
            /// Writes 1-based index:value pairs, each followed by a comma, for example 1:0,2:-12,.
            /// </summary>
            public override string ToString()
            {
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < values.Count; i++)
                {
                    sb.Append(string.Format("{0}:{1},", (i + 1), values[i]));
                }
                return sb.ToString();
            }
            #endregion

            #region 获取CSV行
            /// <summary>
            /// Writes the time, then each value after a comma, with no trailing comma. Values use
            /// the current culture's number format.
            /// </summary>
            public string GetCSVLine()
            {
                StringBuilder sb = new StringBuilder();
                //以cvs方式写
                //首先写时间
                sb.Append(this.time_now);
                for (int i = 0; i < values.Count; i++)
                {
                    sb.Append(string.Format(",{0}", values[i]));
                }
                return sb.ToString();
            }
            #endregion

            #region 获取文件头
            /// <summary>
            /// Names eight value columns and has no time column, unlike the rows GetCSVLine builds.
            /// </summary>
            public static string GetHeader()
            {
                return "One,Two,Three,Four,Five,Six,Seven,Eight";
            }
            #endregion
        }
        #endregion

        #region IMU帧
        public class IMUFrame
        {
            public IMUFrame()
            {

            }

            /// <summary>
            /// Reads three unsigned high-byte-first values from the first six payload bytes; end
            /// and time_now are not used.
            /// </summary>
            public IMUFrame(byte[] bytes, int start, int end, string time_now)
            {
                X = ConvertBytesToFloat(bytes[start], bytes[start + 1]);
                Y = ConvertBytesToFloat(bytes[start + 2], bytes[start + 3]);
                Z = ConvertBytesToFloat(bytes[start + 4], bytes[start + 5]);
            }

            public float X;

            public float Y;

            public float Z;
        }
        #endregion

        #region MPU9250帧
        /// <summary>
        /// MPU9250帧
        /// </summary>
        public class MPU9250Frame
        {
            #region 构造函数
            public MPU9250Frame()
            {

            }

            /// <summary>
            /// Reads nine values at fixed offsets start..start+17, so the payload must hold 18
            /// bytes; end is not used.
            /// </summary>
            public MPU9250Frame(byte[] bytes, int start, int end, string time_now)
            {
                XAccelerate = ToSigned(ConvertBytesToFloat(bytes[start], bytes[start + 1]));
                YAccelerate = ToSigned(ConvertBytesToFloat(bytes[start + 2], bytes[start + 3]));
                ZAccelerate = ToSigned(ConvertBytesToFloat(bytes[start + 4], bytes[start + 5]));
                XAngleSpeed = ToSigned(ConvertBytesToFloat(bytes[start + 6], bytes[start + 7]));
                YAngleSpeed = ToSigned(ConvertBytesToFloat(bytes[start + 8], bytes[start + 9]));
                ZAngleSpeed = ToSigned(ConvertBytesToFloat(bytes[start + 10], bytes[start + 11]));
                XMagnetometer = ToSigned(ConvertBytesToFloat(bytes[start + 12], bytes[start + 13]));
                YMagnetometer = ToSigned(ConvertBytesToFloat(bytes[start + 14], bytes[start + 15]));
                ZMagnetometer = ToSigned(ConvertBytesToFloat(bytes[start + 16], bytes[start + 17]));

                this.time_now = time_now;
            }

            #endregion

            #region X轴加速度
            /// <summary>
            /// X轴加速度
            /// </summary>
            public float XAccelerate;
            #endregion

            #region Y轴加速度
            /// <summary>
            /// Y轴加速度
            /// </summary>
            public float YAccelerate;
            #endregion

            #region Z轴加速度
            /// <summary>
            /// Z轴加速度
            /// </summary>
            public float ZAccelerate;
            #endregion

            #region X轴角速度
            /// <summary>
            /// X轴角速度
            /// </summary>
            public float XAngleSpeed;
            #endregion

            #region Y轴角速度
            /// <summary>
            /// Y轴角速度
            /// </summary>
            public float YAngleSpeed;
            #endregion

            #region Z轴角速度
            /// <summary>
            /// Z轴角速度
            /// </summary>
            public float ZAngleSpeed;
            #endregion

            #region X轴磁力计
            /// <summary>
            /// X轴磁力计
            /// </summary>
            public float XMagnetometer;
            #endregion

            #region Y轴磁力计
            /// <summary>
            /// Y轴磁力计
            /// </summary>
            public float YMagnetometer;
            #endregion

            #region Z轴磁力计
            /// <summary>
            /// Z轴磁力计
            /// </summary>
            public float ZMagnetometer;
            #endregion

            public string time_now;

            #region 符号转换
            /// <summary>
            /// 将16位无符号值转换为有符号值
            /// </summary>
            /// <param name="value"></param>
            /// <returns></returns>
            private float ToSigned(float value)
            {
                // Two's complement: 65535 becomes -1, 32768 becomes -32768, and 32767 is
                // unchanged.
                if (value > 32767f)
                {
                    value -= 65536f;
                }
                return value;
            }
            #endregion

            #region 获取CSV行
            public string GetCSVLine()
            {
                // Ten fields: the time, then X, Y and Z for acceleration, angular speed and
                // magnetometer, formatted in the current culture.
                return string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9}",
                    this.time_now,
                    XAccelerate, YAccelerate, ZAccelerate,
                    XAngleSpeed, YAngleSpeed, ZAngleSpeed,
                    XMagnetometer, YMagnetometer, ZMagnetometer);
            }
            #endregion

            #region 获取文件头
            public static string GetHeader()
            {
                return "XAccelerate,YAccelerate,ZAccelerate,XAngleSpeed,YAngleSpeed,ZAngleSpeed,XMagnetometer,YMagnetometer,ZMagnetometer";
            }
            #endregion
        }
        #endregion
    }
}
