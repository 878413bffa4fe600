/*
 * Routes log text to an optional callback and an optional file, gated by a numeric level, and
 * writes call-trace lines to System.Diagnostics.Trace. Log passes a message on only when its level
 * does not exceed Level. It goes first to func, then, when Path is set, to FileLog, which appends
 * a timestamped line under an optional in-process mutex. Trace logs at level 100, so it needs
 * Level raised to at least 100 and either a negative filter or a true entry in Flags.
 */
using System;
using System.Collections.Generic;

using System.IO;
using System.Diagnostics;
using System.Threading;

namespace Utils
{
    public class Logger
    {

        public bool TraceOn = false;

        public Logger()
        {
        }

        static uint indent_ = 0;
        public static Dictionary<int, bool> Flags = new Dictionary<int, bool>();
        public static Dictionary<int, bool> Filter = new Dictionary<int, bool>();

        public void ClearIndent()
        {
            indent_ = 0;
        }
        public void Indent(int step = 1)
        {
            indent_ = (uint)(indent_ + step);
        }

        public void Unindent(int step = 1)
        {
            indent_ = (uint)(indent_ - step);
        }

        // Read by FuncStart (both) and FuncEnd (MethodName): frame 0 is the getter, 1 FuncStart or FuncEnd,
        // 2 the traced method and 3 its caller.
        public static string MethodName
        {
            get
            {
                StackFrame stackFrame = new StackFrame(2);
                System.Reflection.MethodBase method = stackFrame.GetMethod();
                return method.Name;
            }
        }
        public static string CallerName
        {
            get
            {
                StackTrace s = new StackTrace();
                StackFrame stackFrame = s.GetFrame(3);
                System.Reflection.MethodBase method = stackFrame.GetMethod();
                return method.Name;
            }
        }


        /// <summary>
        /// Indents the System.Diagnostics.Trace output after writing. Pairing each call with
        /// FuncEnd keeps the indentation balanced.
        /// </summary>
        public static void FuncStart()
        {
            Logger.Output(MethodName + " called by " + CallerName);
            System.Diagnostics.Trace.Indent();
        }

        public static void FuncEnd()
        {
            System.Diagnostics.Trace.Unindent();
            Logger.Output("End of " + MethodName);
        }

        public static void Output(string s, string category = null)
        {
            System.Diagnostics.Trace.WriteLine(s, category);
        }

        public static string Path
        {
            get { return path_; }
            // Creates the file's directory when the file does not exist yet, so the first FileLog
            // can append to it.
            set { if (!File.Exists(value)) { FileInfo info = new FileInfo(value); Directory.CreateDirectory(info.DirectoryName); } path_ = value; }
        }

        public static bool MultiThread
        {
            get { return mut_ != null; }
            set
            {
                // Each true assignment creates a new unnamed Mutex, which coordinates only threads
                // of this process.
                if (value)
                {
                    mut_ = new Mutex();
                }
                else
                {
                    mut_ = null;
                }
            }
        }

        public static void FileLog(string s, string path)
        {
            if (mut_ != null) mut_.WaitOne();
            try
            {
                // Each line holds the date and a 12-hour time, such as 03/04/2024 03:07 PM, then a
                // tab, the message and CRLF.
                string s1 = string.Format("{0} {1}\t{2}\r\n", DTime.ToMMddyyyy(DateTime.Now.Date, "/"), DTime.ToPM_AM_Time(DateTime.Now.TimeOfDay), s);
                File.AppendAllText(path, s1);
            }
            finally
            {
                if (mut_ != null) mut_.ReleaseMutex();
            }
        }

        public static void Trace(string s)
        {
            Trace(s, -1);
        }

        public static void Trace(string s, int filter)
        {
            bool output = false;
            if ((filter < 0) || ((Flags.ContainsKey(filter) && Flags[filter])))
            {
                output = true;
            }
            if (output)
            {
                Log(s, 100);
            }
        }

        public static void Log(string s)
        {
            Log(s, 0);
        }

        public static void Log(string s, int level)
        {
            // With the default Level of 0, plain Log calls pass and level-100 Trace calls are
            // dropped.
            if (level > Level) return;
            if (func != null)
            {
                func(s);
            }
            if (Path != null)
            {
                FileLog(s, Path);
            }
        }

        public delegate void LogFunc(string s);
        static string path_ = null;
        static Mutex mut_ = null;

        public static LogFunc func = null;
        public static int Level = 0;
    }

}
