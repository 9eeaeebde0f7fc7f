/*
 * Rebuilds frames from a byte stream. Each frame is FF FF, a type byte, a length byte, a 4-byte
 * frame number, the payload, then EE EE, and the length covers the frame number plus the payload.
 * AddBytes appends each chunk to a shared buffer and rescans it from the start. It tallies
 * complete frames by type and records their numbers. It then cuts the span from the first header
 * to the last closed frame, passes it to ProbufferDatas.SetBytes, and keeps the tail for the next
 * call. Counters change under the buffer lock, and cache drains the frame-number lists to text
 * files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;


namespace VirtualMachineApplication.Protocols
{
    public class Probuffer
    {
        #region 下标
        private int _currentIndex;
        private int _index;
        #endregion

        #region 数据
        /// <summary>
        /// Holds bytes that are not consumed yet. It is also the lock for AddBytes, the counter
        /// resets and GetZhens.
        /// </summary>
        private List<byte> _buffer = new List<byte>();
        #endregion

        #region 添加数据
        /// <summary>
        /// Example: a length byte of 22 with an 18-byte payload makes a 28-byte frame. FF FF sits
        /// at 0-1, the type at 2, the length at 3, the number at 4-7, the payload at 8-25 and EE EE
        /// at 26-27; jumping 22 from position 4 lands on 26. The event fires only when at least one
        /// frame was cut.
        /// </summary>
        public void AddBytes(byte[] bytes, int length)
        {
            var data = new ProbufferDatas();
            lock (_buffer)
            {
                string time_now;
                // One timestamp per call, formatted with two decimals and shared by every frame
                // cut from this chunk.
                time_now = Helper.UnixStamp(DateTime.UtcNow).ToString("f2");
                //先加
                _buffer.AddRange(bytes.Take(length));
                // Position of the second EE of the last closed frame; it stays -1 if no frame
                // closes in this scan.
                int index = -1;
                bool begin = false;
                // Start of the first header seen, where the cut begins; any bytes before it are
                // dropped along with the cut.
                int beginIndex = -1;
                // Becomes true at the first header, so the branch below runs once per call and
                // sets beginIndex only once.
                bool zhenBegin = false;
                int _zhenCount = 0;
                int _jiDianCount = 0;
                int _mpuCount = 0;
                int _imuCount = 0;
                int _dianCount = 0;
                int type = -1;
                int frameLength = 0;
                uint frameNumbers = 0;

                #region 直接检索最后一个帧
                // The bound Count - 1 keeps i + 1 valid for every pair check.
                for (int i = 0; i < _buffer.Count - 1; i++)
                {
                    if (!zhenBegin && _buffer[i] == 0xFF && _buffer[i + 1] == 0xFF)
                    {
                        zhenBegin = true;
                        begin = true;
                        beginIndex = i;
                        if (i + 2 < _buffer.Count)
                        {
                            type = _buffer[i + 2];
                        }
                        //变长偏移添加
                        i = i + 2;
                        i++;
                        // Breaking leaves the incomplete frame in the buffer for the next call,
                        // while frames already closed are still cut.
                        if (i > _buffer.Count - 1)
                        {
                            break;
                        }
                        frameLength = _buffer[i];
                        i++;
                        // Requires the four frame-number bytes at i..i+3 to lie inside the buffer.
                        if (i >= _buffer.Count - 1 - 2)
                        {
                            break;
                        }
                        byte[] _bytes = new byte[] { _buffer[i], _buffer[i + 1], _buffer[i + 2], _buffer[i + 3] };
                        // After the reversal, BitConverter on a little-endian host reads the
                        // number high byte first: 00 00 01 02 gives 258.
                        Array.Reverse(_bytes, 0, 4);
                        frameNumbers = BitConverter.ToUInt32(_bytes, 0);
                        // Jumps straight to where EE EE should be. The end-marker check below runs
                        // in this same pass, before the loop increments i.
                        i += frameLength;
                        if (i >= _buffer.Count - 1)
                        {
                            break;
                        }
                    }
                    // Handles headers after the first. beginIndex does not move here, so the cut
                    // covers every frame found.
                    if (!begin && _buffer[i] == 0xFF && _buffer[i + 1] == 0xFF)
                    {
                        begin = true;
                        if (i + 2 < _buffer.Count)
                        {
                            type = _buffer[i + 2];
                        }
                        i = i + 2;
                        i++;
                        if (i > _buffer.Count - 1)
                        {
                            break;
                        }
                        frameLength = _buffer[i];
                        i++;
                        if (i >= _buffer.Count - 1 - 2)
                        {
                            break;
                        }
                        byte[] _bytes = new byte[] { _buffer[i], _buffer[i + 1], _buffer[i + 2], _buffer[i + 3] };
                        Array.Reverse(_bytes, 0, 4);
                        frameNumbers = BitConverter.ToUInt32(_bytes, 0);
                        i += frameLength;
                        if (i >= _buffer.Count - 1)
                        {
                            break;
                        }
                    }
                    // If the expected position does not hold EE EE, begin stays true and the scan
                    // moves one byte at a time. The next EE EE anywhere then closes the frame, and
                    // an FF FF in between is not taken as a header.
                    if (begin && _buffer[i] == 0xEE && _buffer[i + 1] == 0xEE)
                    {
                        switch (type)
                        {
                            // Types 1 to 3 record their frame number. Type 4 is only counted, and
                            // any other type adds only to the overall total.
                            case 1:
                                _jiDianCount++;
                                lock (_numLock1)
                                {
                                    _frameNumList1.Add(frameNumbers);
                                }
                                
                                break;
                            case 2:
                                _imuCount++;
                                lock (_numLock2)
                                {
                                    _frameNumList2.Add(frameNumbers);
                                }
                                break;
                            case 3:    
                                _mpuCount++;
                                lock (_numLock3)
                                {
                                    _frameNumList3.Add(frameNumbers);
                                }
                                break;
                            case 4:
                                _dianCount++;
                                break;
                        }
                        // index is the second EE, the last byte included in the cut.
                        index = i + 1;
                        begin = false;
                        _zhenCount++;
                    }
                }
                #endregion

                // Matches _total but is cleared separately by RestartCount.
                _count += _zhenCount;

                #region 统计数
                _total += _zhenCount;
                _jiDianTotal += _jiDianCount;
                _mpuTotal += _mpuCount;
                _imu += _imuCount;
                _dian += _dianCount;
                #endregion

                //没有找到帧
                if (index < 0)
                {
                    return;
                }

                //取数包
                var subList = _buffer.GetRange(beginIndex, index - beginIndex + 1);
                data.SetBytes(subList.ToArray(),time_now);

                //清除多余数据
                var subCount = _buffer.Count - index - 1;
                var subBuffer = _buffer.GetRange(index + 1, subCount);
                _buffer.Clear();
                if (subBuffer != null)
                {
                    _buffer.AddRange(subBuffer);
                }
            }
            //有值通知
            var eve = FrameReceived;
            if (eve != null)
            {
                eve(this, new FrameReceivedEventArgs(data));
            }
        }
        #endregion

        #region 消息接收事件

        /// <summary>
        /// Raised on the thread that called AddBytes, after the buffer lock is released.
        /// </summary>
        public event EventHandler<FrameReceivedEventArgs> FrameReceived;
        #endregion

        #region 总包数
        private int _total;

        public int Total
        {
            get { return _total; }
        }
        #endregion

        #region 总极电包
        private int _jiDianTotal;

        public int JiDianTotal
        {
            get { return _jiDianTotal; }
        }
        #endregion

        #region 总Mpu包
        private int _mpuTotal;

        public int MpuTotal
        {
            get { return _mpuTotal; }
        }
        #endregion

        #region Imu
        private int _imu;

        public int Imu
        {
            get { return _imu; }
        }
        #endregion

        #region Dian
        private int _dian;

        public int Dian
        {
            get { return _dian; }
        }
        #endregion

        #region 重置流量统计
        /// <summary>
        /// Clears the five running totals but not _count, which RestartCount clears.
        /// </summary>
        public void ResetTotal()
        {
            lock (_buffer)
            {
                _total = 0;
                _jiDianTotal = 0;
                _mpuTotal = 0;
                _imu = 0;
                _dian = 0;
            }
        }
        #endregion

        #region 重新计数
        /// <summary>
        /// 重新计数
        /// </summary>
        public void RestartCount()
        {
            lock (_buffer)
            {
                _count = 0;
            }
        }
        #endregion

        int _count;

        #region 获取数据帧数
        /// <summary>
        /// Number of frames closed since the last RestartCount.
        /// </summary>
        public int GetZhens()
        {
            lock (_buffer)
            {
                return _count;
            }
        }
        #endregion

        #region 缓存框号
        /// <summary>
        /// Each frame-number list has its own lock, so cache can drain one list while AddBytes,
        /// holding the buffer lock, appends to another.
        /// </summary>
        private object _numLock1 = new object();
        private object _numLock2 = new object();
        private object _numLock3 = new object();
        private List<uint> _frameNumList1 = new List<uint>();
        private List<uint> _frameNumList2 = new List<uint>();
        private List<uint> _frameNumList3 = new List<uint>();

        /// <summary>
        /// For types 1, 2 and 3 in turn, builds a line of space-separated frame numbers ending in
        /// CRLF under that list's lock and empties the list. The line is appended to a file in the
        /// working directory after the lock is released. An empty list still writes a blank line.
        /// </summary>
        public void cache()
        {
            string file;
            string contentString;

            file = "frame_num1.txt";
            contentString = "";
            lock(_numLock1)
            {
                foreach (uint n in _frameNumList1)
                {
                    contentString += n.ToString();
                    contentString += " ";
                }
                contentString += "\r\n";
                _frameNumList1.Clear();
            }
            File.AppendAllText(file, contentString);

            file = "frame_num2.txt";
            contentString = "";
            lock(_numLock2)
            {
                foreach (uint n in _frameNumList2)
                {
                    contentString += n.ToString();
                    contentString += " ";
                }
                contentString += "\r\n";
                _frameNumList2.Clear();
            }
            File.AppendAllText(file, contentString);

            file = "frame_num3.txt";
            contentString = "";
            lock(_numLock3)
            {
                foreach (uint n in _frameNumList3)
                {
                    contentString += n.ToString();
                    contentString += " ";
                }
                contentString += "\r\n";
                _frameNumList3.Clear();
            }
            File.AppendAllText(file, contentString);

        }
        #endregion 
    }
}
