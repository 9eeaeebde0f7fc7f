/*
 * Process-wide registry that maps each device key to one DeviceFilesystem, creating it on first
 * use, and passes times, the base folder and frame batches on to it. The usual order is
 * CreateNewBaseFolder once per session, SetStartTime per device to fix the CSV name, then repeated
 * SerializeJidian and SerializeMpu calls, which stamp the current base folder on the device before
 * each write. Every write method swallows its exceptions, so IO failures are silent, and
 * GetDeviceFileSystem returns null on failure.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Windows.Forms;
using static VirtualMachineApplication.Protocols.ProbufferDatas;

namespace VirtualMachineApplication
{
    public class FileSystem
    {
        /// <summary>
        /// Created lazily on the first read of Instance.
        /// </summary>
        static FileSystem sInstance;
        /// <summary>
        /// Holds the most recent time passed to SetStartTime, whichever device it was for.
        /// </summary>
        DateTime _startTime;
        /// <summary>
        /// Keyed by the device string exactly as given; that string also becomes the device's
        /// folder name.
        /// </summary>
        ConcurrentDictionary<String, DeviceFilesystem> _map = new ConcurrentDictionary<string, DeviceFilesystem>();
        public static FileSystem Instance
        {

            get
            {
                if (sInstance == null)
                {
                    sInstance = new FileSystem();
                }
                return sInstance;
            }
        }
        private FileSystem()
        {
        }

        /// <summary>
        /// Uses DeviceFilesystem.Serialize, which ignores the base folder.
        /// </summary>
        public void Serialize(String device, Protocols.ProbufferDatas data)
        {
            try
            {
                DeviceFilesystem dir = null;
                // Look up the device, or create and store it when it is missing.
                if (!_map.ContainsKey(device))
                {
                    dir = new DeviceFilesystem(device);
                    _map[device] = dir;
                }
                else
                {
                    dir = _map[device];
                }
                dir.Serialize(data);
            }
            catch
            {
            }
        }


        string _baseFolder;
        /// <summary>
        /// Builds the name from local time to the second; a time of 14:05:09 gives a name ending in
        /// _140509, so two calls within the same second produce the same folder.
        /// </summary>
        public void CreateNewBaseFolder() {

            _baseFolder = DateTime.Now.ToString("yyMMdd_HHmmss");
        }
        public DeviceFilesystem GetDeviceFileSystem(String device) {

            try
            {
                DeviceFilesystem dir = null;
                if (!_map.ContainsKey(device))
                {
                    dir = new DeviceFilesystem(device);
                    _map[device] = dir;
                }
                else
                {
                    dir = _map[device];
                }
                return dir;
            }
            catch (Exception) {
                return null;
            }
        }

        /// <summary>
        /// Sets the time that names this device's CSV files; batches written until the next call
        /// share those files.
        /// </summary>
        public void SetStartTime(string device, DateTime time)
        {
            try
            {
                _startTime = time;
                DeviceFilesystem dir = null;
                if (!_map.ContainsKey(device))
                {
                    dir = new DeviceFilesystem(device);
                    _map[device] = dir;
                }
                else
                {
                    dir = _map[device];
                }
                dir.SetFileTime(time);
            }
            catch
            {
            }
        }

        public void SerializeJidian(string device, List<JiDianFrame> datas)
        {
            try
            {
                DeviceFilesystem dir = null;
                if (!_map.ContainsKey(device))
                {
                    dir = new DeviceFilesystem(device);
                    _map[device] = dir;
                }
                else
                {
                    dir = _map[device];
                }
                // The base folder is applied again on every batch, so a new CreateNewBaseFolder
                // takes effect at the next write; before any call it is null.
                dir.SetBaseDir(_baseFolder);
                dir.SerializeJiDian(datas);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same path as SerializeJidian, but for MPU9250 frames.
        /// </summary>
        public void SerializeMpu(string device, List<MPU9250Frame> datas)
        {
            try
            {
                DeviceFilesystem dir = null;
                if (!_map.ContainsKey(device))
                {
                    dir = new DeviceFilesystem(device);
                    _map[device] = dir;
                }
                else
                {
                    dir = _map[device];
                }
                dir.SetBaseDir(_baseFolder);
                dir.SerializeMpu(datas);
            }
            catch
            {
            }
        }
    }
}
