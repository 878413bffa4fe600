/*
 * Tests the static Logger by sending its callback output into a list owned by each test instance
 * and writing log files under a unique temporary folder. Logger's level, flags, path, callback and
 * thread mode are static, so Dispose puts each back to its default after every test. It clears the
 * private path_ field through reflection. The assembly-wide attribute that disables test
 * parallelization keeps these tests from changing that shared state at the same time.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace Utils.Tests
{
    public class LoggerTests : IDisposable
    {
        readonly List<string> seen_ = new List<string>();
        /// <summary>
        /// The Guid in the folder name keeps runs from sharing a folder. Dispose deletes the folder
        /// recursively.
        /// </summary>
        readonly string folder_ = Path.Combine(Path.GetTempPath(), "utils-log-" + Guid.NewGuid());

        public LoggerTests()
        {
            // Every message that reaches the callback is added to seen_, which the tests compare
            // in order.
            Logger.func = s => seen_.Add(s);
        }

        public void Dispose()
        {
            Logger.func = null;
            Logger.Level = 0;
            Logger.Flags.Clear();
            Logger.MultiThread = false;
            typeof(Logger).GetField("path_", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            if (Directory.Exists(folder_)) Directory.Delete(folder_, true);
        }

        [Fact]
        public void Log_WritesLevelsUpToLevelToTheCallbackAndTheFile()
        {
            // The sub folder does not exist yet, so the later file read only succeeds if Logger
            // creates it before writing.
            Logger.Path = Path.Combine(folder_, "sub", "app.log");
            Logger.Log("kept");
            // At the default Level 0, a level-5 message is dropped. Once Level is 5 it passes, so
            // a message passes when its level is at most Level.
            Logger.Log("dropped", 5);
            Logger.Level = 5;
            Logger.Log("kept at 5", 5);
            Assert.Equal(new[] { "kept", "kept at 5" }, seen_);

            // File lines end in CRLF. Each line is a MM/dd/yyyy hh:mm AM/PM timestamp, a tab, then
            // the message.
            var lines = File.ReadAllText(Logger.Path).Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(2, lines.Length);
            Assert.Matches(new Regex(@"^\d\d/\d\d/\d{4} \d\d:\d\d (AM|PM)\tkept$"), lines[0]);
            Assert.StartsWith(DTime.ToMMddyyyy(DateTime.Now), lines[1]);
        }

        [Fact]
        public void Trace_PassesOnlyFlaggedFiltersAtLevel100()
        {
            // Trace passes nothing below Level 100. With a filter number, a message passes only
            // when Flags holds that number set to true; a missing key and a false value both drop
            // it.
            Logger.Trace("too low");
            Logger.Level = 100;
            Logger.Trace("unfiltered");
            Logger.Trace("unflagged", 3);
            Logger.Flags[3] = false;
            Logger.Trace("flag off", 3);
            Logger.Flags[3] = true;
            Logger.Trace("flag on", 3);
            Assert.Equal(new[] { "unfiltered", "flag on" }, seen_);
        }

        [Fact]
        public void MultiThread_KeepsEveryLine()
        {
            // The callback is removed, so only the file records the 40 parallel lines.
            Logger.func = null;
            Logger.Path = Path.Combine(folder_, "threads.log");
            Logger.MultiThread = true;
            Assert.True(Logger.MultiThread);
            Parallel.For(0, 40, i => Logger.Log("line " + i));
            var lines = File.ReadAllLines(Logger.Path);
            // Counting the distinct texts after the tab checks that none of the 40 concurrent
            // appends was lost or merged into another.
            Assert.Equal(40, lines.Select(l => l.Split('\t')[1]).Distinct().Count());

            // Pointing Path at a folder makes the append throw. The next log, on another thread,
            // must then finish within 5 seconds, which checks that the failed append does not
            // leave later writers blocked in multithread mode.
            Logger.Path = folder_;
            Assert.ThrowsAny<Exception>(() => Logger.Log("a folder takes no lines"));
            Logger.Path = Path.Combine(folder_, "threads.log");
            var other = new Thread(() => Logger.Log("after a failed append")) { IsBackground = true };
            other.Start();
            Assert.True(other.Join(5000));
        }

        [Fact]
        public void Output_GoesToTraceListenersIndentedBetweenFuncStartAndEnd()
        {
            var text = new StringWriter();
            var listener = new TextWriterTraceListener(text);
            Trace.Listeners.Add(listener);
            try
            {
                Logger.FuncStart();
                Logger.Output("inside", "cat");
                Logger.FuncEnd();
                Logger.Output("outside");
                Trace.Flush();
            }
            finally
            {
                Trace.Listeners.Remove(listener);
            }
            var lines = text.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            // FuncStart and FuncEnd name the calling method, which here is this test, so its own
            // name is expected in the first and third lines.
            var traced = MethodBase.GetCurrentMethod().Name;
            Assert.StartsWith(traced + " called by ", lines[0]);
            // Between FuncStart and FuncEnd, Output is indented by one Trace.IndentSize and
            // prefixed with the category and a colon.
            Assert.Equal(new string(' ', Trace.IndentSize) + "cat: inside", lines[1]);
            Assert.Equal("End of " + traced, lines[2]);
            Assert.Equal("outside", lines[3]);
            // Output writes only to Trace listeners and never reaches the callback.
            Assert.Empty(seen_);
        }
    }
}
