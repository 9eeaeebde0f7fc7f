/*
 * Static utilities; UnixStamp returns whole milliseconds from the Unix epoch to the given time
 * from raw ticks, so one second after the epoch gives 1000.
 */
using System;
using System.Windows.Forms;

namespace VirtualMachineApplication
{
    class Helper
    {
        public static void SafeThreadCall(Action action) {
        }

        public static long UnixStamp(DateTime time)
        {
            DateTime dtStart = new DateTime(1970, 1, 1, 0, 0, 0, 0);
            return (time.Ticks - dtStart.Ticks) / TimeSpan.TicksPerMillisecond;
        }
    }
}
