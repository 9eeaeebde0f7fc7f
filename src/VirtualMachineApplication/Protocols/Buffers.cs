/*
 * Keeps two growing lists of decoded frames, JiDian and MPU9250, and locks each list on itself.
 * Add appends both frame lists from a ProbufferDatas and keeps its IMU frames nowhere. The getters
 * return copies made under the lock, so callers can enumerate them while more frames arrive.
 * Frames leave the lists only through Clear.
 */
using System.Collections.Generic;
using System.Linq;

namespace VirtualMachineApplication.Protocols
{
    class Buffers
    {
        #region 清空
        /// <summary>
        /// Takes both list locks, the ones the count, get and add methods take.
        /// </summary>
        public void Clear()
        {
            // Add takes these locks one at a time and never holds both, so this nested order
            // cannot deadlock against it.
            lock (_jidians)
            lock (_mpus)
            {
                _jidians.Clear();
                _mpus.Clear();
            }
        }
        #endregion

        #region 个数
        public int JiDianCount
        {
            get
            {
                lock (_jidians)
                {
                    return _jidians.Count;
                }
            }
        }

        public int MpusCount
        {
            get
            {
                lock (_mpus)
                {
                    return _mpus.Count;
                }
            }
        }
        #endregion

        #region 获取子数据
        /// <summary>
        /// Returns the oldest count frames. A count larger than the list returns every frame, and
        /// zero or a negative count returns an empty list.
        /// </summary>
        public List<ProbufferDatas.JiDianFrame> GetJiDianFrames(int count)
        {
            lock (_jidians)
            {
                return new List<ProbufferDatas.JiDianFrame>(_jidians.Take(count));
            }
        }

        public List<ProbufferDatas.JiDianFrame> GetJiDianFrames()
        {
            lock (_jidians)
            {
                return new List<ProbufferDatas.JiDianFrame>(_jidians);
            }
        }

        public List<ProbufferDatas.MPU9250Frame> GetMpuFrames(int count)
        {
            lock (_mpus)
            {
                return new List<ProbufferDatas.MPU9250Frame>(_mpus.Take(count));
            }
        }

        public List<ProbufferDatas.MPU9250Frame> GetMpuFrames()
        {
            lock (_mpus)
            {
                return new List<ProbufferDatas.MPU9250Frame>(_mpus);
            }
        }
        #endregion

        #region 写入数据
        /// <summary>
        /// A null argument is ignored. The lists are filled under separate locks, so a reader can
        /// briefly see the new JiDian frames before the matching MPU ones.
        /// </summary>
        public void Add(ProbufferDatas data)
        {
            if (data == null)
            {
                return;
            }
            lock (_jidians)
            {
                _jidians.AddRange(data.jiDianFrames);
            }
            lock (_mpus)
            {
                _mpus.AddRange(data.mPU9250Frames);
            }
        }

        private List<ProbufferDatas.JiDianFrame> _jidians = new List<ProbufferDatas.JiDianFrame>();
        private List<ProbufferDatas.MPU9250Frame> _mpus = new List<ProbufferDatas.MPU9250Frame>();
        #endregion
    }
}
