/*
 * Event payload for raw received bytes. Buffer is the whole array that was read into, and Length
 * is the count of valid bytes at its start, so handlers must use only the first Length bytes.
 */
using System;

namespace VirtualMachineApplication.Protocols
{
    #region 消息接收事件

    public class MessageReceivedEventArgs : EventArgs
    {
        #region 构造函数
        public MessageReceivedEventArgs(byte[] buffer, int length)
        {
            this.Buffer = buffer;
            Length = length;
        }
        #endregion

        #region Message
        public byte[] Buffer { get; private set; }
        #endregion

        #region Length
        public int Length { get; private set; }
        #endregion

    }
    #endregion
}
