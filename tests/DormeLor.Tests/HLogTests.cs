/*
 * xUnit tests for the HLog logging library as the program uses it. Console output is captured by
 * swapping Console.Out per test, and file output is checked in a temporary directory. Expected
 * lines are written as regular expressions, and the tests poll with WaitFor before asserting
 * because output can arrive after the logging call returns. Parallel runs are disabled for the
 * assembly because Console.Out and LogManager.Instance are process-wide, so concurrent tests would
 * read each other's output and settings.
 */
using HLog;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DormeLor.Tests
{
    public class HLogTests : IDisposable
    {
        /// <summary>
        /// Every console entry starts with five hashes and a time to the millisecond, as in "#####
        /// 14:03:07.125".
        /// </summary>
        private const string Prefix = @"^##### \d\d:\d\d:\d\d\.\d{3}";

        /// <summary>
        /// Settable settings, so that each test can choose the logger type, the enabled flag and
        /// the directory, which LoggerSettings fixes.
        /// </summary>
        private class TestSettings : ILoggerSettings
        {
            public TypeLogger TypeLogger { get; set; }

            public bool IsEnabled { get; set; }

            public string LogDirectory { get; set; }
        }

        /// <summary>
        /// Polls every 20 ms and gives up silently after ten seconds. Callers still assert
        /// afterwards, so a timeout shows up as a failed assertion, not a hang.
        /// </summary>
        private static void WaitFor(Func<bool> condition)
        {
            var watch = Stopwatch.StartNew();
            while (!condition() && watch.Elapsed < TimeSpan.FromSeconds(10))
            {
                Thread.Sleep(20);
            }
        }

        private readonly TextWriter originalOut = Console.Out;
        /// <summary>
        /// Swapped in by the constructor and restored by Dispose. xUnit creates a new instance for
        /// each test, so each test reads only its own output.
        /// </summary>
        private readonly StringWriter output = new StringWriter();

        public HLogTests()
        {
            Console.SetOut(output);
        }

        public void Dispose()
        {
            Console.SetOut(originalOut);
        }

        /// <summary>
        /// An enabled console manager; no log directory is needed.
        /// </summary>
        private static LogManager ConsoleManager()
        {
            return new LogManager(new TestSettings { TypeLogger = TypeLogger.Console, IsEnabled = true });
        }

        /// <summary>
        /// Returns the console's lines once every pattern has a line that matches it, or the bound
        /// runs out.
        /// </summary>
        private string[] WaitForLines(params string[] patterns)
        {
            string[] lines = null;
            WaitFor(() =>
            {
                // The whole output is re-read on each poll, since lines may still be arriving.
                lines = output.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.None);
                // Each pattern needs just one matching line, and a single line may satisfy several
                // patterns.
                return patterns.All(p => lines.Any(l => Regex.IsMatch(l, p)));
            });
            return lines;
        }

        private static void AssertLine(string[] lines, string pattern)
        {
            Assert.Contains(lines, l => Regex.IsMatch(l, pattern));
        }

        /// <summary>
        /// Covers the four console forms. Info gives a formatted entry with level, a bracketed
        /// number and the caller. Print has no level. FatalError prints FE__ with the exception's
        /// source and message. WriteLine has only the hash prefix.
        /// </summary>
        [Fact]
        public void ConsoleLoggerWritesBannerEntriesFatalErrorsAndRawLines()
        {
            // INFO is padded to five characters, hence the two spaces before the bracketed number.
            var entry = Prefix + @" INFO  \[\d+\]\(HLogTests\.ConsoleLoggerWritesBannerEntriesFatalErrorsAndRawLines\) - hello world$";
            var print = Prefix + @" \[\d+\]\(HLogTests\.ConsoleLoggerWritesBannerEntriesFatalErrorsAndRawLines\) - plain$";
            // Leaving the using block disposes the manager before the lines are awaited.
            using (var manager = ConsoleManager())
            {
                var log = manager.CreateLogger();
                log.Info("hello {0}", "world");
                log.Print("plain");
                log.FatalError(new InvalidOperationException("boom") { Source = "TestSource" });
                log.WriteLine("raw line");
            }
            var lines = WaitForLines(entry, print, "^##### raw line$", "START LOGGING");

            // Exactly one banner line, made of equals signs with START LOGGING set between two
            // spaces on each side.
            Assert.Single(lines, l => l.StartsWith("##### =====") && l.Contains("  START LOGGING  "));
            AssertLine(lines, entry);
            AssertLine(lines, print);
            AssertLine(lines, "^FE__##### TestSource - boom$");
            AssertLine(lines, "^##### raw line$");
        }

        /// <summary>
        /// Checks the file logger under a fresh temp root. Logs are expected in a subfolder named
        /// for the entry assembly's version, with one file per current UTC day named
        /// Log_version__dd_MM_yy.log. Each fatal error goes to its own FE_ file, and old daily logs
        /// are pruned by last-write time.
        /// </summary>
        [Fact]
        public void FileLoggerWritesDailyLogFatalErrorFilesAndKeepsTenLogs()
        {
            var root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            var version = Assembly.GetEntryAssembly().GetName().Version.ToString();
            var dir = Path.Combine(root, version);
            Directory.CreateDirectory(dir);
            // Twelve old daily logs across a month's end, so name order is not date order.
            var days = Enumerable.Range(0, 12).Select(i => new DateTime(2020, 1, 25).AddDays(i)).ToList();
            foreach (var day in days)
            {
                var old = Path.Combine(dir, $"Log_{version}__{day:dd_MM_yy}.log");
                File.WriteAllText(old, "old");
                // Last-write times follow the days, so pruning by age can be told from pruning by
                // name. With dd_MM_yy names, the early days of the next month sort before the last
                // days of this one.
                File.SetLastWriteTimeUtc(old, day);
            }
            // The finally block deletes the temp root even when an assertion fails.
            try
            {
                // The test expects today's file to carry the UTC date.
                var log = Path.Combine(dir, $"Log_{version}__{DateTime.UtcNow:dd_MM_yy}.log");
                using (var manager = new LogManager(new TestSettings { TypeLogger = TypeLogger.File, IsEnabled = true, LogDirectory = root }))
                {
                    var logger = manager.CreateLogger();
                    // A manager that is dropped without Dispose leaves the shared logger working.
                    DropManager();
                    // Forces the dropped manager to be collected and finalized now, so any
                    // finalizer it has runs before the logger is used.
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    logger.Error("file line {0}", 1);
                    logger.FatalError(new InvalidOperationException("fatal boom") { Source = "TestSource" });
                    // Waits for the first entry to land and for pruning to finish. The expected
                    // ten is the twelve planted logs minus the two oldest.
                    WaitFor(() => File.Exists(log) && Read(log).Contains("file line 1")
                        && Directory.GetFiles(dir, "Log_*_20.log").Length == 10);
                    // Dispose writes what was logged just before it.
                    for (var i = 2; i <= 1000; i++)
                    {
                        logger.Error("file line {0}", i);
                    }
                }

                Assert.Contains("START LOGGING", Read(log));
                // ERROR fills all five characters, so only one space precedes the bracket, unlike
                // INFO.
                Assert.Matches(@"\d\d:\d\d:\d\d\.\d{3} ERROR \[\d+\]\(HLogTests\.FileLoggerWritesDailyLogFatalErrorFilesAndKeepsTenLogs\) - file line 1", Read(log));
                // This read follows Dispose with no polling, so the last of the 999 queued lines
                // must already be on disk.
                Assert.Contains("file line 1000", Read(log));
                // One fatal error gives exactly one FE_ file, beginning with the source and then
                // the message.
                var fatal = Assert.Single(Directory.GetFiles(dir, "FE_*.log"));
                Assert.StartsWith("TestSource - fatal boom", File.ReadAllText(fatal));
                var kept = Directory.GetFiles(dir, "Log_*_20.log").Select(Path.GetFileName).OrderBy(s => s);
                // Both sides are sorted by name, so only the set of files is compared: all planted
                // days except the first two.
                Assert.Equal(days.Skip(2).Select(d => $"Log_{version}__{d:dd_MM_yy}.log").OrderBy(s => s), kept);
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }

        /// <summary>
        /// NoInlining keeps the unnamed manager inside this frame, so nothing in the test method
        /// holds it when GC.Collect runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void DropManager()
        {
            new LogManager(new TestSettings { TypeLogger = TypeLogger.File, IsEnabled = true });
        }

        private static string Read(string path)
        {
            // FileShare.ReadWrite allows reading a log the logger may still hold open for writing.
            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// TypeLogger.None gives no logger. A console manager gives one even while disabled, but
        /// LogManager.Instance follows IsEnabled on each read: null while it is false, and the
        /// created logger once it is true.
        /// </summary>
        [Fact]
        public void ManagerChoosesLoggerAndInstanceFollowsIsEnabled()
        {
            using (var none = new LogManager(new TestSettings { TypeLogger = TypeLogger.None, IsEnabled = true }))
            {
                Assert.Null(none.CreateLogger());
            }

            var settings = new TestSettings { TypeLogger = TypeLogger.Console, IsEnabled = false };
            using (var manager = new LogManager(settings))
            {
                var logger = manager.CreateLogger();
                Assert.NotNull(logger);
                Assert.Null(LogManager.Instance);
                settings.IsEnabled = true;
                Assert.Same(logger, LogManager.Instance);
            }
        }

        /// <summary>
        /// Each pattern is one formatting rule. A null argument prints NULL, and text without
        /// arguments keeps its braces. A lone value ends with a period, and an exception follows
        /// the text as Type: message. Sequences print bracketed and comma-separated, with an
        /// optional item selector, and dictionaries print as {key =&gt; value}. A bad format string
        /// yields a FormatException line.
        /// </summary>
        [Fact]
        public void EntriesFollowTheFormattingRules()
        {
            var context = Prefix + @" INFO  \[\d+\]\(HLogTests\.EntriesFollowTheFormattingRules\) - ";
            var patterns = new[]
            {
                context + "null NULL$",
                context + @"\{braces\} stay$",
                context + @"42\.$",
                context + @"NULL\.$",
                context + "failed x InvalidOperationException: bad$",
                context + "InvalidOperationException: alone$",
                context + @"\[a, b\]\.$",
                context + @"items \[#1, #2\]\.$",
                context + @"\[\]\.$",
                context + @"\[\{k => 1\}\]\.$",
                "^##### System.FormatException",
            };
            using (var manager = ConsoleManager())
            {
                var log = manager.CreateLogger();
                // Expected not to appear at all; checked by the last assertion.
                log.Debug("debug {0}", "hidden");
                log.Info("null {0}", (string)null);
                log.Info("{braces} stay");
                log.Info(42);
                log.Info((object)null);
                log.Info(new InvalidOperationException("bad"), "failed {0}", "x");
                log.Info(new InvalidOperationException("alone"));
                log.Info(new[] { "a", "b" });
                log.Info("items", new[] { 1, 2 }, i => "#" + i);
                log.Info(new int[0]);
                log.Info(new Dictionary<string, int> { { "k", 1 } });
                // Index 1 with a single argument makes string.Format throw. The logger is expected
                // to print the FormatException instead of throwing, or the test would fail here.
                log.Info("{1}", "one");
            }
            // All patterns are awaited together, then each is asserted separately so that a
            // failure names the missing one.
            var lines = WaitForLines(patterns);

            foreach (var pattern in patterns)
            {
                AssertLine(lines, pattern);
            }
            Assert.DoesNotContain(lines, l => l.Contains("hidden"));
        }
    }
}
