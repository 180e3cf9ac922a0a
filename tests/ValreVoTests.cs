/*
 * These xUnit tests cover the log view and log system. The constructor gives each test its own
 * folder and points TLogView's file saving there. Each test then logs through TLogView's statics
 * and bcs.appShowMessage, and checks the view's RichTextBox (text, level tags and colours) and the
 * current day's log file.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using CyvoZo;
using valreVo;
using Xunit;

namespace ValreDex.Tests
{
    public class ValreVoTests
    {
        private readonly string mLogFolder;

        /// <summary>
        /// xUnit makes a new instance for each test, so every test starts with an empty folder, and
        /// saving is pointed at it before anything is logged.
        /// </summary>
        public ValreVoTests()
        {
            TestEnv.Init();
            mLogFolder = TestEnv.NewFolder();
            TLogView.initSaving(mLogFolder);
        }

        private string logFileText()
        {
            // The file name comes from the date at the time of reading, so a test that logs before
            // midnight and reads after it would look for the wrong file.
            return File.ReadAllText(Path.Combine(mLogFolder, DateTime.Now.ToString("yyyy-MM-dd") + ".log"));
        }

        [Fact]
        public void LogViewShowsLoggedAndQueuedMessagesByLevelInTheThemeColoursAndSavesThem()
        {
            TestEnv.OnOwnThread(() =>
            {
                TLogView logView = new TLogView { Dock = DockStyle.Fill };
                TLogView untagged = new TLogView(false) { Dock = DockStyle.Bottom };
                using (Form form = new Form())
                {
                    form.Controls.Add(logView);
                    form.Controls.Add(untagged);
                    form.Show();
                    logView.startDisplay();
                    untagged.startDisplay();
                    logView.setDisplayLogLevel(TLogLevel.eInfo);
                    logView.setLogColorTheme(TLogColorTheme.eDark);
                    // Raising the saving level to warn keeps the info entry out of the file
                    // (checked below). The finally block puts back eInfo, the log system's
                    // starting level, so the other test still finds its info line saved.
                    TLogView.setSavingLogLevel(TLogLevel.eWarn);
                    try
                    {
                        RichTextBox box = logView.Controls.OfType<RichTextBox>().Single();
                        TLogView.log(TLogLevel.eInfo, "相机1: 打开成功");
                        TLogView.log(TLogLevel.eDebug, "debug entry");
                        // getAPPshowMessageLog maps type 1 to error, 4 to warn and anything else,
                        // such as 3, to info.
                        bcs.appShowMessage("上传 failed", 1);
                        bcs.appShowMessage("disk nearly full", 4);
                        bcs.appShowMessage("upload thread started", 3);
                        Assert.True(TestEnv.WaitFor(() => box.Text.Contains("相机1: 打开成功") && box.Text.Contains("[info] upload thread started")));
                        Assert.Contains("[error] 上传 failed", box.Text);
                        Assert.Contains("[warn] disk nearly full", box.Text);
                        // Once the view has taken all three queued messages, none are waiting, so
                        // the next read reports eOff.
                        Assert.Equal(TLogLevelRef.eOff, TLogSystemRef.getAPPshowMessageLog().mLogLevel);
                        // Debug is below the info display level set above, so it is filtered from
                        // the view.
                        Assert.DoesNotContain("debug entry", box.Text);
                        box.Select(box.Text.IndexOf("上传 failed"), 2);
                        // Under the dark theme, an error shows in red and info in white; each
                        // check reads the colour of the first two characters of the message.
                        Assert.Equal(Color.Red.ToArgb(), box.SelectionColor.ToArgb());
                        box.Select(box.Text.IndexOf("相机1"), 2);
                        Assert.Equal(Color.White.ToArgb(), box.SelectionColor.ToArgb());

                        Assert.Contains("[error] 上传 failed", logFileText());
                        Assert.DoesNotContain("相机1", logFileText());

                        logView.setRefreshStatus(true);
                        TLogView.log(TLogLevel.eWarn, "while paused");
                        // The condition is never true, so this simply waits 1200 ms while paused.
                        // That gives the view time to show the entry if pausing did not hold it
                        // back.
                        TestEnv.WaitFor(() => false, 1200);
                        Assert.DoesNotContain("while paused", box.Text);
                        logView.setRefreshStatus(false);
                        Assert.True(TestEnv.WaitFor(() => box.Text.Contains("while paused")));

                        // Without the level tag, a message's leading digit stays.
                        TLogView.log(TLogLevel.eInfo, "4 cameras open");
                        RichTextBox untaggedBox = untagged.Controls.OfType<RichTextBox>().Single();
                        Assert.True(TestEnv.WaitFor(() => untaggedBox.Text.Contains("] 4 cameras open")));
                    }
                    finally
                    {
                        TLogView.setSavingLogLevel(TLogLevel.eInfo);
                    }
                }
                // Closed, the views' polling loops end.
                string[] loops = { "_mDisplayTask", "_mLogTransferTask" };
                // The private task fields are read by name. Disposing the form must let both loops
                // of both views finish within 2000 ms.
                Assert.True(TestEnv.WaitFor(() => loops.All(x => TestEnv.Field<Task>(logView, x).IsCompleted && TestEnv.Field<Task>(untagged, x).IsCompleted), 2000));
            });
        }

        [Fact]
        public void LogSystemKeepsTheRecentEntriesByLevelAndSavesTheThreadName()
        {
            // eOff is rejected before anything is stored or written, so "never" appears nowhere.
            Assert.False(TLogView.log(TLogLevel.eOff, "never"));
            Assert.True(TLogView.log(TLogLevel.eWarn, "first warning"));
            Assert.True(TLogView.log(TLogLevel.eInfo, "some information"));
            Thread thread = new Thread(() =>
            {
                TLogView.setThreadName("uploader");
                // The thread name is thread-static, so only this thread's line carries [uploader].
                // log2Host puts "[host][embedded] " in front of the message, using the enum names.
                TLogView.log2Host(TLogLevel.eCritical, "second warning", THostSoftware.eCypWeld, TEmbeddedSoftware.eBCVWeldTrack);
            });
            thread.Start();
            thread.Join();

            TMsgCache[] warnings = TLogSystemRef.getRecentLog(TLogLevel.eWarn).ToArray();
            // The recent log is static and shared by all tests, up to 1000 entries, so only the
            // last two are compared.
            Assert.Equal(new[] { "first warning", "[eCypWeld][eBCVWeldTrack] second warning" }, warnings.Skip(warnings.Length - 2).Select(x => x.mMessage));
            // getRecentLog returns the same entry objects on every call, so the two filtered lists
            // end in the identical instance.
            Assert.Same(warnings.Last(), TLogSystemRef.getRecentLog(TLogLevel.eCritical).Last());
            Assert.DoesNotContain(TLogSystemRef.getRecentLog(TLogLevel.eTrace), x => x.mMessage == "never");
            Assert.Equal("critical", TLogSystemRef.logLevelToString(warnings.Last().mLogLevel));

            string log = logFileText();
            Assert.Matches(@"(?m)^\[\d{4}-\d{2}-\d{2} \d{2}:\d{2}:\d{2}\.\d{3}\] \[warn\] first warning$", log);
            Assert.Contains("] [info] some information\n", log);
            Assert.Contains("] [uploader] [critical] [eCypWeld][eBCVWeldTrack] second warning\n", log);
            Assert.DoesNotContain("never", log);
        }
    }
}
