/*
 * Abstract base that holds a device's string Id and its display Name.
 */
namespace VirtualMachineApplication.Protocols
{
    public abstract class Device
    {
        #region 唯一Id
        public string Id { get; set; }
        #endregion

        #region 名称
        public string Name { get; set; }
        #endregion
    }
}
