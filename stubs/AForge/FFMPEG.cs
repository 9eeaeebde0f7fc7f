// Stand-in for AForge.NET's AForge.Video.FFMPEG: FFmpeg does not run here and this writer cannot
// encode MPEG-4, so it appends each frame to the file as a JPEG.
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace AForge.Video.FFMPEG
{
    public enum VideoCodec
    {
        MPEG4
    }

    public class VideoFileWriter
    {
        private FileStream _file;

        public void Open(string fileName, int width, int height, int frameRate, VideoCodec codec)
        {
            _file = new FileStream(fileName, FileMode.Create, FileAccess.Write);
        }

        public void WriteVideoFrame(Bitmap frame)
        {
            frame.Save(_file, ImageFormat.Jpeg);
        }

        public void Close()
        {
            _file?.Dispose();
            _file = null;
        }
    }
}
