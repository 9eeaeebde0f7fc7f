/*
 * Lazily created singleton whose Log adds one line to ./log.txt per call: local time, the message
 * and, when an exception is passed, its message and stack trace. The private constructor registers
 * itself, so Current only has to construct it.
 */
using System;
using System.IO;

namespace VirtualMachineApplication
{
    public class Logger
    {
        static Logger sInstance;
        Logger() {
            sInstance = this;
        }

        public static Logger Current {
            get {
                if (sInstance == null) {
                    new Logger();
                }
                return sInstance;
            }
        }

        public void Log(String msg,Exception ex = null) {
            File.AppendAllText("./log.txt",DateTime.Now.ToString()+":"+msg+" "+(ex == null ? null : ex.Message) +" "+ (ex == null ? null : ex.StackTrace) + Environment.NewLine);
        }
    }
}
