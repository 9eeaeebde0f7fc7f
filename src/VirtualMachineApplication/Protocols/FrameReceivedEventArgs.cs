/*
 * Event payload that carries the ProbufferDatas decoded in one AddBytes call to FrameReceived
 * handlers; it cannot be changed after construction.
 */
using System;

namespace VirtualMachineApplication.Protocols
{
    #region 消息接收事件

    public class FrameReceivedEventArgs : EventArgs
    {
        #region 构造函数
        public FrameReceivedEventArgs(ProbufferDatas probufferDatas)
        {
            this.Datas = probufferDatas;
        }
        #endregion

        #region Message
        public ProbufferDatas Datas { get; private set; }
        #endregion
    }
    #endregion
}
