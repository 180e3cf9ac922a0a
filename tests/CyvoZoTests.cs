/*
 * Tests the CyvoZo library's parts one at a time: the log control and the static message queue it
 * reads, the password dialog, the HTTP server with its client, the command parser, the file lister
 * and the camera view. The message queue is static state that every test shares, so the queue test
 * empties it before it checks the order. The GUI tests build real forms and pump window messages
 * through TestEnv.WaitFor, so timers and updates posted to the UI thread run. Private fields and
 * event handlers are reached by reflection.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using CyvoZo;
using Xunit;

namespace ValreDex.Tests
{
    public class CyvoZoTests
    {
        /// <summary>
        /// Init has an empty body; calling it forces TestEnv's static constructor to run, which
        /// sets the environment variables before any program code reads them.
        /// </summary>
        public CyvoZoTests()
        {
            TestEnv.Init();
        }

        [Fact]
        public void LogServerShowsMessagesInTheirColourAndSavesThem()
        {
            using (Form form = new Form())
            {
                // The form is shown so its controls get window handles, and the log box is found
                // as the control's single RichTextBox child.
                LogServer logServer = new LogServer { Dock = DockStyle.Fill };
                form.Controls.Add(logServer);
                form.Show();
                RichTextBox box = logServer.Controls.OfType<RichTextBox>().Single();
                // stop sits in the finally block so the log thread ends even when the wait times
                // out and the assertion throws.
                logServer.start();
                try
                {
                    bcs.appShowMessage("camera lost", 1);
                    Assert.True(TestEnv.WaitFor(() => box.Text.Contains("camera lost")));
                }
                finally
                {
                    logServer.stop();
                }
                box.Select(box.Text.IndexOf("camera lost"), 4);
                Assert.Equal(Color.Red.ToArgb(), box.SelectionColor.ToArgb());

                // The "sub" folder does not exist yet, so saveLogToFile must create it, and the
                // file must match the box text exactly.
                string file = Path.Combine(TestEnv.NewFolder(), "sub", "log.txt");
                logServer.saveLogToFile(file);
                Assert.Equal(box.Text, File.ReadAllText(file));
            }

            // A second start stops the first thread, and closing the form without stop the second.
            LogServer closed = new LogServer();
            // The first thread comes from the private mLogThread field before the second start
            // replaces it; Join(1000) returns false if a thread still runs after one second.
            System.Threading.Thread first;
            using (Form form = new Form())
            {
                form.Controls.Add(closed);
                closed.start();
                first = TestEnv.Field<System.Threading.Thread>(closed, "mLogThread");
                closed.start();
                Assert.True(first.Join(1000));
            }
            Assert.True(TestEnv.Field<System.Threading.Thread>(closed, "mLogThread").Join(1000));
        }

        [Fact]
        public void MessageQueueGivesTheOldestFirstAndMinusOneWhenEmpty()
        {
            // Messages left by earlier tests are drained first; the loop ends when appGetMessage
            // returns false.
            while (bcs.appGetMessage(out _, out _))
            {
            }
            bcs.appShowMessage("first", 2);
            bcs.appShowMessage("second");
            Assert.True(bcs.appGetMessage(out string msg, out int type));
            Assert.Equal(("first", 2), (msg, type));
            Assert.True(bcs.appGetMessage(out msg, out type));
            Assert.Equal(("second", 0), (msg, type));
            Assert.False(bcs.appGetMessage(out msg, out type));
            Assert.Equal(-1, type);
        }

        /// <summary>
        /// showInputDialog blocks in a modal message loop, so a WinForms Timer, which ticks on that
        /// loop, supplies the answer after 100 ms. Stopping the timer first makes the answer run
        /// once only.
        /// </summary>
        private static string runPasswordDialog(Action<TPasswordInputDialog> answer)
        {
            using (TPasswordInputDialog dialog = new TPasswordInputDialog("password"))
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += (sender, e) =>
                {
                    timer.Stop();
                    answer(dialog);
                };
                timer.Start();
                return dialog.showInputDialog();
            }
        }

        [Fact]
        public void PasswordDialogReturnsTheTypedTextOnOkAndCancelOnCancel()
        {
            Assert.Equal("abc123", runPasswordDialog(dialog =>
            {
                dialog.Controls.Find("tbPassword", true)[0].Text = "abc123";
                ((Button)dialog.Controls.Find("btnOk", true)[0]).PerformClick();
            }));
            // Cancel gives the literal text "Cancel!" rather than an empty string.
            Assert.Equal("Cancel!", runPasswordDialog(dialog => ((Button)dialog.Controls.Find("btnCancel", true)[0]).PerformClick()));
        }

        [Fact]
        public void HttpServerHandsThePostedBodyToTheSlotAndSendsTheReplyBack()
        {
            // Binding port 0 lets the system choose a free port, which is read and then released
            // so the server can take it.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            bcsHTTPServer server = new bcsHTTPServer(port);
            string received = null;
            // The slot gets the body and a client port, and the reply is sent from inside the slot
            // through that port.
            server.setGetCleintStrSlot((body, clientPort) =>
            {
                received = body;
                server.sendData("reply to " + body, clientPort);
            });
            Assert.True(server.startSever());

            Assert.Equal("reply to {\"cmd\":1}", bcsHTTPClient.Post("http://127.0.0.1:" + port + "/", "{\"cmd\":1}"));
            Assert.Equal("{\"cmd\":1}", received);
            // A Chinese reply is counted in bytes, and a client that closes its side, right after
            // its request, gets the reply and then finds the server's side closed too.
            using (TcpClient client = new TcpClient("127.0.0.1", port))
            {
                // The raw request has no headers. Its body is two characters but six UTF-8 bytes,
                // so the reply "reply to " (9 bytes) plus 6 bytes gives Content-Length 15.
                client.Client.Send(System.Text.Encoding.UTF8.GetBytes("POST / HTTP/1.1\r\n\r\n开始"));
                // Shutting down the send side marks the end of the request, and ReadToEnd returns
                // only once the server closes its side; the 2000 ms receive timeout bounds the
                // wait.
                client.Client.Shutdown(SocketShutdown.Send);
                client.Client.ReceiveTimeout = 2000;
                Assert.Equal("HTTP/1.1 200 OK\r\nContent-Length: 15\r\n\r\nreply to 开始", new StreamReader(client.GetStream()).ReadToEnd());
            }
            // The first server still holds the port, so a second server on it must fail to start.
            Assert.False(new bcsHTTPServer(port).startSever());
        }

        [Fact]
        public void CommandParserGivesTheValueAfterAKeyGivenOnce()
        {
            // A key given twice counts as unset with value "", the same as a key that never
            // appears.
            TCommandParser parser = new TCommandParser();
            parser.setArgs(new[] { "-port", "6678", "-name", "a", "-name", "b" });
            Assert.Equal("6678", parser.getValue("-port"));
            Assert.False(parser.isSet("-name"));
            Assert.Equal("", parser.getValue("-name"));
            Assert.Equal("", parser.getValue("-host"));
        }

        [Fact]
        public void FileListFiltersBySuffixAndGoesIntoSubFoldersOnlyWhenAsked()
        {
            string folder = TestEnv.NewFolder();
            Directory.CreateDirectory(Path.Combine(folder, "sub"));
            foreach (string name in new[] { "a.jpg", "b.png", Path.Combine("sub", "c.jpg") })
            {
                File.WriteAllText(Path.Combine(folder, name), "");
            }
            // Without recursion only a.jpg matches. With true, sub/c.jpg is added. An empty suffix
            // matches both top-level files, so the count is 2, and a missing folder gives an empty
            // list.
            Assert.Equal(new[] { "a.jpg" }, bcs.getFileList(folder, ".jpg").Select(Path.GetFileName));
            Assert.Equal(new[] { "a.jpg", "c.jpg" }, bcs.getFileList(folder, ".jpg", true).Select(Path.GetFileName));
            Assert.Equal(2, bcs.getFileList(folder, "").Count);
            Assert.Empty(bcs.getFileList(Path.Combine(folder, "none"), ""));
        }

        [Fact]
        public void CameraViewGivesRegionsInImagePixelsAndReportsADraggedRoi()
        {
            using (Form form = new Form { ClientSize = new Size(400, 400) })
            {
                CameraView view = new CameraView(400, 400) { CameraIdx = 2 };
                // Its update timer forces a full garbage collection every 10 ms, which stalls the
                // later tests of this process under Mono.
                TestEnv.Field<Timer>(view, "tmrUpdate").Stop();
                form.Controls.Add(view);
                form.Show();
                // Worked example: 1000/400 gives scale 2.5, so view rectangle (40,120,200,100)
                // becomes x 40*2.5=100, y (120-100)*2.5=50, and size 500x250.
                view.ShowImage(new Bitmap(1000, 500));
                view.SetPictureBoxInitPos();
                // A condition that never holds turns WaitFor into a 200 ms message pump, so the
                // layout is applied before anything is measured.
                TestEnv.WaitFor(() => false, 200);

                // The 1000x500 image fills the 400x400 view at scale 2.5 below a 100 pixel bar.
                view.OpenDetectRegion(new Rectangle(40, 120, 200, 100));
                Assert.Equal(new Rectangle(100, 50, 500, 250), view.DetectRegionOnPic);

                int reportedCamera = -1;
                Rectangle reported = Rectangle.Empty;
                view.SetModelSlotFunc((camIdx, rect) =>
                {
                    reportedCamera = camIdx;
                    reported = rect;
                });
                // The drag from (40,120) to (240,220) covers the same 200x100 view rectangle as
                // above, so it must come back as the same image rectangle. The private mouse
                // handlers are invoked by reflection, with the view as sender.
                view.GetRectROI();
                Action<string, int, int> mouse = (handler, x, y) => typeof(CameraView)
                    .GetMethod(handler, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(view, new object[] { view, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
                mouse("MouseDownOnPictureBoxDrawEvent", 40, 120);
                mouse("MouseMoveOnPictureBoxDrawEvent", 240, 220);
                mouse("MouseUpOnPictureBoxDrawEvent", 240, 220);
                Assert.Equal(2, reportedCamera);
                Assert.Equal(new Rectangle(100, 50, 500, 250), reported);
            }

            // The update timer goes with the view.
            CameraView closed = new CameraView();
            using (Form form = new Form())
            {
                form.Controls.Add(closed);
            }
            Assert.False(TestEnv.Field<Timer>(closed, "tmrUpdate").Enabled);
        }
    }
}
