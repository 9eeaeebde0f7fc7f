/*
 * Runs VideoControl after Open. Frames between SetFile and Flush go into the named file, and after
 * FormClosing a new SetFile writes no file at all.
 */
using AforgeDemo;
using System.IO;
using System.Threading;
using Xunit;

namespace BiHuanClient.Tests
{
    public class VideoControlTests
    {
        [Fact]
        public void Frames_between_SetFile_and_Flush_go_into_the_file_until_the_camera_stops()
        {
            using (var dir = new TempDir())
            using (var video = new VideoControl())
            {
                video.Open();
                video.Dir = Path.Combine(dir.Path, "video");

                video.SetFile("a.mp4");
                Thread.Sleep(300);
                video.Flush();
                var written = File.ReadAllBytes(Path.Combine(video.Dir, "a.mp4"));
                // The file starts with FF D8, the JPEG start-of-image marker, so the frames are
                // stored as JPEG data.
                Assert.Equal(new byte[] { 0xFF, 0xD8 }, new[] { written[0], written[1] });

                video.FormClosing();
                video.SetFile("b.mp4");
                Thread.Sleep(300);
                // FormClosing has stopped the camera, so 300 ms later b.mp4 still does not exist.
                Assert.False(File.Exists(Path.Combine(video.Dir, "b.mp4")));
            }
        }
    }
}
