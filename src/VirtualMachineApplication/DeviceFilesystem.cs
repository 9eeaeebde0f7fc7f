/*
 * Manages one device's output on disk under ./data/<path name>, with spaces turned into
 * underscores. Every serialize call rebuilds the target folder, creates it when needed and names
 * the CSV file from the time given to SetFileTime, so each batch written after one SetFileTime
 * call appends to the same file. SerializeJiDian and SerializeMpu write under jidian/<base> and
 * mpu/<base> and record DeviceDir, which GetCurrentDirName then reports. SetFileTime and
 * SetBaseDir should be called first; otherwise the default DateTime names the file and an unset
 * base folder adds nothing to the path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Collections.Concurrent;
using System.Windows.Forms;

namespace VirtualMachineApplication
{
    public class DeviceFilesystem
    {
        /// <summary>
        /// Description and path name both start as the given string; DevicePathName can later be
        /// changed to move DeviceDir while DeviceDesc stays fixed.
        /// </summary>
        public DeviceFilesystem(String deviceDesc) {
            DeviceDesc = deviceDesc;
            DevicePathName = deviceDesc;
        }
        public String DeviceDesc { get;private set;}
        public String DevicePathName { get; set; }
        /// <summary>
        /// Adds the count as its own line to &lt;DeviceDir&gt;/&lt;description&gt;.txt, with spaces
        /// in the description replaced; File.AppendAllLines creates a missing file but not a
        /// missing folder.
        /// </summary>
        public void AppendCount(int count) {
            File.AppendAllLines(DeviceDir + "/" + HandleDir(DeviceDesc) + ".txt", new String[] { count.ToString() });
        }
        /// <summary>
        /// Makes sure DeviceDir exists, so AppendCount works before the first capture is written.
        /// </summary>
        public void UpdatePath()
        {
            Directory.CreateDirectory(DeviceDir);
        }
        /// <summary>
        /// Returns only the last segment of the folder name, not a full path.
        /// </summary>
        public String GetActualPath() {
            return GetCurrentDirName();
        }
        /// <summary>
        /// Resolved against the process working directory; for example a path name of "My Dev"
        /// gives ./data/My_Dev.
        /// </summary>
        public String DeviceDir {
            get {

                return HandleDir("./data/" + DevicePathName );
            }
        }
        /// <summary>
        /// Paths chosen by the most recent serialize call for each stream.
        /// </summary>
        String _currentjidianFile;
        String _currentmpuFile;
        /// <summary>
        /// Time that names new CSV files, set through SetFileTime.
        /// </summary>
        DateTime _fileTime;
        public void SetFileTime(DateTime time) {
            _fileTime = time;
        }
        /// <summary>
        /// Replaces spaces only and applies to the whole string given; every other character passes
        /// through unchanged.
        /// </summary>
        public static String HandleDir(string dir) {
            return dir.Replace(' ', '_');
        }
        /// <summary>
        /// Subfolder name placed under jidian and mpu by SerializeJiDian and SerializeMpu;
        /// Serialize does not use it.
        /// </summary>
        String _baseDir;
        public void SetBaseDir(String baseDir) {
            _baseDir = baseDir;
        }
        /// <summary>
        /// Folder last written by SerializeJiDian or SerializeMpu, or DeviceDir taken on the first
        /// GetCurrentDirName call.
        /// </summary>
        String _serializeDir;
        /// <summary>
        /// Once cached, a later change to DevicePathName is not reported until a serialize call
        /// refreshes the cache; for example ./data/My_Dev yields My_Dev.
        /// </summary>
        public String GetCurrentDirName() {
            if (_serializeDir == null) {
                _serializeDir = DeviceDir;
            }
            return new DirectoryInfo(_serializeDir).Name;
        }
        /// <summary>
        /// Writes into jidian and mpu folders with no base subfolder and leaves the writing itself
        /// to the data object, passing it both file paths.
        /// </summary>
        public void Serialize(Protocols.ProbufferDatas data)
        {
            String jidianDir = HandleDir(DeviceDir + "/jidian");
            if (!Directory.Exists(jidianDir))
            {

                Directory.CreateDirectory(jidianDir);
            }

            String mpuDir = HandleDir(DeviceDir + "/mpu");
            if (!Directory.Exists(mpuDir))
            {
                Directory.CreateDirectory(mpuDir);
            }
            // Both paths are rebuilt from _fileTime on every call, so repeated calls with the same
            // time reuse the same file names.
            UpdateCurrentFile(jidianDir, ref _currentjidianFile);
            UpdateCurrentFile(mpuDir, ref _currentmpuFile);
            
            data.SerializeDatas(_currentjidianFile, _currentmpuFile);
        }

        public void SerializeJiDian(List<Protocols.ProbufferDatas.JiDianFrame> datas) {
            _serializeDir = DeviceDir;
            String jidianDir = HandleDir(DeviceDir + "/jidian");
            if (!String.IsNullOrEmpty(jidianDir))
            {
                // For example the result is ./data/My_Dev/jidian/<base>.
                jidianDir = jidianDir + "/" + _baseDir;
            }
            if (!Directory.Exists(jidianDir))
            {

                Directory.CreateDirectory(jidianDir);
            }

            UpdateCurrentFile(jidianDir, ref _currentjidianFile);
            // Makes the relative path absolute against the current working directory.
            String JiDianPath = Path.GetFullPath(_currentjidianFile);
            if (!File.Exists(JiDianPath)) {
                using (FileStream fs = new FileStream(JiDianPath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite))
                {
                    fs.Flush();
                }
            }
            // Append mode adds each frame's CSV line after the existing content using the system
            // default code page, and disposing the writer flushes each batch to disk.
            using (StreamWriter sw = new StreamWriter(JiDianPath, true, Encoding.Default)) {
                foreach (var data in datas) {
                    sw.WriteLine(data.GetCSVLine());
                }
            }
        }
        /// <summary>
        /// Same steps as SerializeJiDian, but for the mpu folder and MPU9250 frames.
        /// </summary>
        public void SerializeMpu(List<Protocols.ProbufferDatas.MPU9250Frame> datas)
        {
            _serializeDir = DeviceDir;
            String mpuDir = HandleDir(DeviceDir + "/mpu");
            if (!String.IsNullOrEmpty(mpuDir))
            {
                mpuDir = mpuDir + "/" + _baseDir;
            }
            if (!Directory.Exists(mpuDir))
            {
                Directory.CreateDirectory(mpuDir);
            }
            UpdateCurrentFile(mpuDir, ref _currentmpuFile);
            String mpuPath = Path.GetFullPath(_currentmpuFile);
            if (!File.Exists(mpuPath))
            {
                using (FileStream fs = new FileStream(mpuPath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite))
                {
                    fs.Flush();
                }
            }
            using (StreamWriter sw = new StreamWriter(mpuPath, true, Encoding.Default))
            {
                foreach (var data in datas)
                {
                    sw.WriteLine(data.GetCSVLine());
                }
            }
        }

        /// <summary>
        /// The name depends only on _fileTime; a time of 14:05:09 gives a name ending in
        /// _14-05-09.csv, with hyphens because colons are not allowed in Windows file names.
        /// </summary>
        private String CreateNewFile(String dir,String indexFile)
        {
            string t = _fileTime.ToString("yyMMdd_HH-mm-ss")+".csv";
            return dir + "/"+t;
        }
        /// <summary>
        /// Reads the index as UTF-8, keeps non-empty lines that contain ".csv" and returns the last
        /// one, or null when there are none; StreamReader throws if the file does not exist.
        /// </summary>
        private String GetIndexLastFile(String indexFile)
        {
            List<String> files = new List<string>();
            using (StreamReader sr = new StreamReader(indexFile, Encoding.UTF8))
            {
                while (!sr.EndOfStream)
                {
                    String line = sr.ReadLine();
                    if (String.IsNullOrEmpty(line))
                        continue;
                    if (line.Contains(".csv"))
                    {
                        files.Add(line);
                    }
                }
            }
            if (files.Count > 0)
            {
                return files[files.Count - 1];
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Sets the referenced field to the time-named CSV path in dir; the file itself is not
        /// created here.
        /// </summary>
        private void UpdateCurrentFile(String dir,ref String currentFile)
        {
            String indexFile = dir + "/index.txt";
            currentFile = CreateNewFile(dir, indexFile);
        }
    }
}
