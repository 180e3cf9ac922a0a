/*
 * Runs the whole program in-process. newProgram gives each test a new settings folder, its own
 * frames and new Common objects. withMainWindow shows frmMain on an STA thread of its own, and
 * withDialog drives the modal frmCameraPara through a timer. The assertions read the saved XML
 * config, the shared memory file, the log files and the saved or uploaded pictures. The
 * program-wide state in Common and XmlBCVConfig.Xd carries over from test to test, so newProgram
 * resets it on every start; parallel test runs are turned off by an assembly attribute.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using CyvoZo;
using valreVo;
using Xunit;

namespace ValreDex.Tests
{
    public class ValreDexTests
    {
        private static readonly Rectangle[] mTwoPeople = { new Rectangle(20, 20, 40, 100), new Rectangle(200, 50, 60, 150) };

        public ValreDexTests()
        {
            TestEnv.Init();
            // English is set so the log texts checked later match; the window test switches to
            // Chinese itself.
            Common.m_language = TLanguageType.eEnglish;
        }

        /// <summary>
        /// A first start in a new settings folder, with virtual cameras on the frames given.
        /// </summary>
        private static void newProgram(string frames, Action<TUserconfig> setup = null)
        {
            // A new XDG_CONFIG_HOME makes this a first start, and clearing Xd drops the XML that
            // the previous program loaded into memory.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", TestEnv.NewFolder());
            Environment.SetEnvironmentVariable("VALREDEX_FRAMES", frames);
            XmlBCVConfig.Xd.RemoveAll();
            Common.VisionSystem = new TVisionSystem();
            Common.cameraThread = new CameraThread();
            Common.UserConfig = new TUserconfig();
            Common.UserConfig.LoadConfig();
            Common.UserConfig.mCameraType = 0;
            // setup runs after LoadConfig, so its values override the defaults, and SaveConfig
            // stores them before any window or dialog reads them.
            setup?.Invoke(Common.UserConfig);
            Common.UserConfig.SaveConfig();
            TLogView.initSaving(Path.Combine(Common.UserConfig.GAppDataDir, "Log"));
        }

        private static void withMainWindow(Action<frmMain> test)
        {
            TestEnv.OnOwnThread(() =>
            {
                frmMain form = new frmMain();
                // Each view's update timer forces a full garbage collection every 10 ms, which
                // stalls this test process under Mono; the window needs none of it.
                foreach (CameraView view in TestEnv.Field<CameraView[]>(form, "mCameraViews"))
                {
                    TestEnv.Field<Timer>(view, "tmrUpdate").Stop();
                }
                form.Show();
                try
                {
                    test(form);
                }
                finally
                {
                    // Closing in finally runs the window's shutdown even when an assertion fails;
                    // later checks read the log lines written at that point.
                    form.Close();
                }
            });
        }

        private static List<CameraView> shownViews(frmMain form)
        {
            return TestEnv.Field<TableLayoutPanel>(form, "mTlpViews").Controls.OfType<CameraView>().ToList();
        }

        private static Image shownImage(CameraView view)
        {
            return TestEnv.Field<PictureBox>(view, "pBShowImage").Image;
        }

        private static string configText()
        {
            return File.ReadAllText(Path.Combine(Common.UserConfig.GAppDataDir, "BCVConfig.xml"));
        }

        /// <summary>
        /// Runs the steps while the dialog is shown; ShowDialog returns when a step closes it.
        /// </summary>
        private static void withDialog(Action openDialog, Action<frmCameraPara> steps)
        {
            // The timer belongs to the calling thread, so it ticks inside ShowDialog's modal loop.
            // It stops on its first tick so the steps run once, 300 ms after the dialog opens.
            using (Timer timer = new Timer { Interval = 300 })
            {
                Exception failure = null;
                timer.Tick += (sender, e) =>
                {
                    timer.Stop();
                    // Single requires exactly one open settings dialog.
                    frmCameraPara dialog = Application.OpenForms.OfType<frmCameraPara>().Single();
                    try
                    {
                        steps(dialog);
                    }
                    catch (Exception ex)
                    {
                        // A failed step closes the dialog so that ShowDialog returns; the
                        // exception is then thrown on the calling thread.
                        failure = ex;
                        dialog.Close();
                    }
                };
                timer.Start();
                openDialog();
                if (failure != null)
                {
                    throw failure;
                }
            }
        }

        private static T control<T>(Form dialog, string name) where T : Control
        {
            // Find searches nested controls, and Single requires the name to be unique.
            return (T)dialog.Controls.Find(name, true).Single();
        }

        [Fact]
        public void FirstStartWritesTheDefaultsOrMigratesTheOlderSettings()
        {
            newProgram(null);
            XmlDocument written = new XmlDocument();
            written.LoadXml(configText());
            // A first start with default settings writes cameracnt 1, but still writes four camera
            // elements with an empty IP, a 1000 ms delay and threshold 0.7.
            Assert.Equal("1", written.SelectSingleNode("BCVConfig/@cameracnt").Value);
            Assert.Equal(4, written.SelectNodes("BCVConfig/*[@IP='' and @saveImgDelayTime='1000' and @ConfThresh='0.7']").Count);

            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", TestEnv.NewFolder());
            XmlBCVConfig.Xd.RemoveAll();
            TUserconfig config = new TUserconfig();
            Directory.CreateDirectory(config.GAppDataDir);
            // An older JSON config.xml is migrated: "camera2" maps to index 1, and cameras missing
            // from the file keep their defaults, as camera 4's empty IP shows.
            File.WriteAllText(Path.Combine(config.GAppDataDir, "config.xml"), "{\"cameraCnt\": 2, \"cameraType\": 2, \"isShowLog\": false, " +
                "\"camera2\": {\"Account\": \"admin\", \"AgreementType\": 1, \"ConfThresh\": 0.5, \"IP\": \"10.0.0.2\", \"SimulateVidio\": \"\", \"isSaveDetectePic\": false, " +
                "\"needDetecte\": true, \"needSaveImg\": true, \"passWord\": \"pw\", \"resolution\": 1, \"saveImgDelayTime\": 3000}}");
            config.LoadConfig();
            Assert.Equal((2, 2, false), (config.mCameraCnt, config.mCameraType, config.mShowLog));
            TCameraConfig camera2 = config.GetCameraConfig(1);
            Assert.Equal(("10.0.0.2", "admin", "pw", 1, 1, 3000, 0.5), (camera2.mIP, camera2.mAccount, camera2.mPassWord, camera2.mResolution, camera2.mAgreementType, camera2.mSaveDelay, camera2.mConfThresh));
            Assert.True(camera2.mNeedDetecte && camera2.mNeedSaveImg);
            Assert.Equal("", config.GetCameraConfig(3).mIP);

            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", TestEnv.NewFolder());
            XmlBCVConfig.Xd.RemoveAll();
            config = new TUserconfig();
            Directory.CreateDirectory(config.GDataDir);
            // An older Monitor.Config in GDataDir is read as well: User and Password become the
            // account fields, and the test expects camera type 1 with the log shown.
            File.WriteAllText(Path.Combine(config.GDataDir, "Monitor.Config"),
                "<AppConfiguration Count=\"1\"><Camera1 User=\"op\" Password=\"secret\" IP=\"10.0.0.9\" Resolution=\"2\" AgreementType=\"0\"/></AppConfiguration>");
            config.LoadConfig();
            Assert.Equal((1, 1, true), (config.mCameraCnt, config.mCameraType, config.mShowLog));
            Assert.Equal(("10.0.0.9", "op", "secret", 2), (config.GetCameraConfig(0).mIP, config.GetCameraConfig(0).mAccount, config.GetCameraConfig(0).mPassWord, config.GetCameraConfig(0).mResolution));
        }

        [Fact]
        public void WindowShowsOneViewACameraWithItsFramesInTheChosenLanguage()
        {
            // With four cameras there must be four views, indexed 0 to 3, each showing a 320x240
            // frame, and the view menu must have a single item, shown in Chinese.
            newProgram(TestEnv.Frames(mTwoPeople), config => config.mCameraCnt = 4);
            Common.m_language = TLanguageType.eChinese;
            withMainWindow(form =>
            {
                Assert.Equal("视频监控", form.Text);
                List<CameraView> views = shownViews(form);
                Assert.Equal(new[] { 0, 1, 2, 3 }, views.Select(x => x.CameraIdx));
                Assert.True(TestEnv.WaitFor(() => views.All(x => shownImage(x) != null)));
                Assert.Equal(new Size(320, 240), shownImage(views[3]).Size);
                ToolStripItem item = TestEnv.Field<ContextMenuStrip>(views[0], "contextMenuStrip").Items.Cast<ToolStripItem>().Single();
                Assert.Equal("相机参数设置", item.Text);
            });
        }

        [Fact]
        public void SettingsOpenWithTheCameraValuesAndOkAppliesThem()
        {
            // The default brand, Dahua, without an IP: the first camera fails to log in.
            newProgram(TestEnv.Frames(mTwoPeople), config =>
            {
                // Camera 1 has no IP under type 1, so it fails to log in; with the default count
                // there is one view, its state is false, and the log is visible.
                config.mCameraType = 1;
                config.mShowLog = true;
                config.GetCameraConfig(1).mIP = "192.168.1.64";
            });
            withMainWindow(form =>
            {
                Assert.Single(shownViews(form));
                Assert.False(Common.cameraThread.CameraStateList[0]);
                TLogView logView = TestEnv.Field<TLogView>(form, "mLogView");
                Assert.True(logView.Visible);
                // The second camera's settings, from the first view's menu after one camera more,
                // and the virtual brand, which opens the cameras again.
                withDialog(() => TestEnv.Field<ContextMenuStrip>(shownViews(form)[0], "contextMenuStrip").Items[0].PerformClick(), dialog =>
                {
                    // Index 1 selects two cameras. Choosing the demo type reopens both on the
                    // virtual frames and hides the log.
                    control<ComboBox>(dialog, "cbCameraCnt").SelectedIndex = 1;
                    control<CheckBox>(dialog, "ckShowMsg").Checked = false;
                    control<RadioButton>(dialog, "rbDemo").Checked = true;
                    control<Button>(dialog, "btnConfirm").PerformClick();
                });
                Assert.Equal(2, shownViews(form).Count);
                Assert.True(Common.cameraThread.CameraStateList[0] && Common.cameraThread.CameraStateList[1]);
                Assert.True(TestEnv.WaitFor(() => shownImage(shownViews(form)[0]) != null));
                Assert.False(logView.Visible);

                // The second camera's dialog must still show the IP set up before the type
                // changed.
                withDialog(() => new frmCameraPara(1).ShowDialog(form), dialog =>
                {
                    Assert.Equal("192.168.1.64", control<TextBox>(dialog, "txtIP").Text);
                    control<CheckBox>(dialog, "ckDetect").Checked = true;
                    control<CheckBox>(dialog, "ckSavePic").Checked = true;
                    control<Button>(dialog, "btnConfirm").PerformClick();
                });
                // The saved XML must hold both new flags, and byte 8+16 is camera 2's enable flag,
                // set once detection is turned on.
                Assert.Contains("cameracnt=\"2\"", configText());
                Assert.Contains("<camera2 Account=\"\" AgreementType=\"0\" ConfThresh=\"0.7\" IP=\"192.168.1.64\" SimulateVidio=\"\" isSaveDetectePic=\"false\" needDetecte=\"True\" needSaveImg=\"True\"", configText());
                Assert.Equal(1, TestEnv.ShareMem()[8 + 16]);
                // Turning on saving creates camera 2's SaveImg/camera2 folder, and the test waits
                // for it to appear.
                Assert.True(TestEnv.WaitFor(() => Directory.Exists(Path.Combine(Common.UserConfig.GAppDataDir, "SaveImg", "camera2"))));
            });
        }

        [Fact]
        public void SettingsCancelAndEscapeChangeNothingEnterSavesAndTheDelayShowsClamped()
        {
            // The saved delay of 50 must be shown as 100 in the dialog, and saving through Enter
            // must store 100.
            newProgram(null, config =>
            {
                config.GetCameraConfig(0).mNeedSaveImg = true;
                config.GetCameraConfig(0).mSaveDelay = 50;
            });
            string before = configText();
            // ProcessCmdKey is protected, so key presses are sent through reflection with a
            // WM_KEYDOWN (0x0100) message for the dialog's handle.
            System.Reflection.MethodInfo processCmdKey = typeof(frmCameraPara).GetMethod("ProcessCmdKey", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            Action<frmCameraPara, Keys> press = (dialog, key) =>
                processCmdKey.Invoke(dialog, new object[] { Message.Create(dialog.Handle, 0x0100, (IntPtr)key, IntPtr.Zero), key });

            withDialog(() => new frmCameraPara(0).ShowDialog(), dialog =>
            {
                Assert.Equal(100, control<NumericUpDown>(dialog, "nUDDelay").Value);
                control<TextBox>(dialog, "txtIP").Text = "10.1.1.1";
                control<Button>(dialog, "btnCancel").PerformClick();
            });
            withDialog(() => new frmCameraPara(0).ShowDialog(), dialog =>
            {
                control<TextBox>(dialog, "txtIP").Text = "10.1.1.1";
                press(dialog, Keys.Escape);
            });
            // Cancel and Escape must both leave the config file unchanged, byte for byte.
            Assert.Equal(before, configText());

            withDialog(() => new frmCameraPara(0).ShowDialog(), dialog =>
            {
                control<TextBox>(dialog, "txtIP").Text = "10.1.1.1";
                press(dialog, Keys.Enter);
            });
            Assert.Contains("IP=\"10.1.1.1\"", configText());
            Assert.Contains("saveImgDelayTime=\"100\"", configText());
        }

        [Fact]
        public void DetectionDrawsABoxRoundEachPersonAndClearsItOnAFrameWithout()
        {
            // The first frame has two people and the second none. Eight drawn entries means four
            // edges per box: the first runs from (20,20) to (60,20), the top edge of the 40-wide
            // box.
            newProgram(TestEnv.Frames(mTwoPeople, new Rectangle[0]), config => config.GetCameraConfig(0).mNeedDetecte = true);
            withMainWindow(form =>
            {
                CameraView view = shownViews(form)[0];
                // Byte 9 is camera 0's people flag, and the Int64 at 16 is its time, which must
                // grow when the people are gone.
                Assert.True(TestEnv.WaitFor(() => view.DrawDetResList.Count == 8 && TestEnv.ShareMem()[9] == 1));
                Assert.Equal(new PointF(20, 20), view.DrawDetResList[0].pointsList[0]);
                Assert.Equal(new PointF(60, 20), view.DrawDetResList[0].pointsList[1]);
                long time = BitConverter.ToInt64(TestEnv.ShareMem(), 16);
                Assert.True(TestEnv.WaitFor(() => view.DrawDetResList.Count == 0 && TestEnv.ShareMem()[9] == 0));
                Assert.True(BitConverter.ToInt64(TestEnv.ShareMem(), 16) > time);
                // The enable byte stays 1 while detection runs; once the window closes, both bytes
                // must read 0.
                Assert.Equal(1, TestEnv.ShareMem()[8]);
            });
            Assert.Equal(new byte[] { 0, 0 }, TestEnv.ShareMem().Skip(8).Take(2));

            // A frame that can't be read fails both detection and saving; the frame lock stays free.
            string broken = TestEnv.NewFolder();
            File.WriteAllText(Path.Combine(broken, "frame0.png"), "no image");
            newProgram(broken, config => config.GetCameraConfig(1).mSaveDelay = 100);
            // The manager is driven without a window; Common.getImgLock[1] is camera 2's frame
            // mutex. WaitOne(1000) succeeds only if no thread holds it, and the mutex is released
            // at once.
            DetectManager manager = new DetectManager();
            Common.cameraThread.OpenCamera(1);
            manager.StartDetect(1);
            manager.StartSaveImg(1);
            TestEnv.WaitFor(() => false, 500);
            bool isLockFree = Common.getImgLock[1].WaitOne(1000);
            if (isLockFree)
            {
                Common.getImgLock[1].ReleaseMutex();
            }
            // Detection, saving and the camera stop before the assertion, so no thread outlives
            // the test even when the lock check fails.
            manager.StopDetect(1);
            manager.StopSaveImg(1);
            Common.cameraThread.CloseCamera(1);
            Assert.True(isLockFree);
        }

        [Fact]
        public void DetectionOnTheFirstCameraUploadsThePicturesOfPeopleAppearing()
        {
            // Detection on camera 1 must upload exactly one picture into this test's storage
            // folder and leave no local copy in GAppSaveImgDir; the upload gets 10 s.
            string oss = TestEnv.NewFolder();
            Environment.SetEnvironmentVariable("VALREDEX_OSS", oss);
            newProgram(TestEnv.Frames(mTwoPeople), config => config.GetCameraConfig(0).mNeedDetecte = true);
            withMainWindow(form =>
            {
                Assert.True(TestEnv.WaitFor(() => Directory.Exists(oss) && Directory.GetFiles(oss, "*.jpg", SearchOption.AllDirectories).Length == 1, 10000));
                Assert.True(TestEnv.WaitFor(() => Directory.GetFiles(Common.UserConfig.GAppSaveImgDir, "*.jpg").Length == 0));
            });
        }

        [Fact]
        public void SavingWritesAPictureAboutEverySaveDelay()
        {
            // A 200 ms delay over 1500 ms allows about seven pictures, and the range of 4 to 8
            // leaves room for start-up and timer drift.
            newProgram(TestEnv.Frames(mTwoPeople), config =>
            {
                config.GetCameraConfig(0).mNeedSaveImg = true;
                config.GetCameraConfig(0).mSaveDelay = 200;
            });
            string folder = Path.Combine(Common.UserConfig.GAppDataDir, "SaveImg", "camera1");
            withMainWindow(form =>
            {
                TestEnv.WaitFor(() => false, 1500);
                Assert.InRange(Directory.GetFiles(folder, "*.jpg").Length, 4, 8);
            });
        }

        [Fact]
        public void AlarmTestSetsAndClearsTheCameraFlagsInTheSharedMemory()
        {
            // With mAlarmTestVisible set, the dialog shows the alarm checkbox and hides the
            // detection one. Camera index 2 uses bytes 40 and 41, enable and people, which must
            // both follow the checkbox.
            newProgram(null, config => config.mAlarmTestVisible = true);
            withDialog(() => new frmCameraPara(2).ShowDialog(), dialog =>
            {
                CheckBox alarmTest = control<CheckBox>(dialog, "ckAlarmTest");
                Assert.True(alarmTest.Visible);
                Assert.False(control<CheckBox>(dialog, "ckDetect").Visible);
                alarmTest.Checked = true;
                Assert.True(TestEnv.WaitFor(() => TestEnv.ShareMem().Skip(8 + 32).Take(2).SequenceEqual(new byte[] { 1, 1 })));
                alarmTest.Checked = false;
                Assert.True(TestEnv.WaitFor(() => TestEnv.ShareMem().Skip(8 + 32).Take(2).SequenceEqual(new byte[] { 0, 0 })));
                alarmTest.Checked = true;
                Assert.True(TestEnv.WaitFor(() => TestEnv.ShareMem().Skip(8 + 32).Take(2).SequenceEqual(new byte[] { 1, 1 })));
                dialog.Close();
            });
            // Closed while checked, the dialog clears the flags too.
            Assert.Equal(new byte[] { 0, 0 }, TestEnv.ShareMem().Skip(8 + 32).Take(2));
        }

        [Fact]
        public void LogShowsCameraAndDetectionMessagesInTheWindowAndTheDayFile()
        {
            // The "Closed" and "Exit Program" lines are written during window shutdown, so the day
            // file, Log/yyyy-MM-dd.log, is read after withMainWindow returns.
            newProgram(TestEnv.Frames(mTwoPeople), config =>
            {
                config.mShowLog = true;
                config.GetCameraConfig(0).mNeedDetecte = true;
            });
            withMainWindow(form =>
            {
                RichTextBox box = TestEnv.Field<TLogView>(form, "mLogView").Controls.OfType<RichTextBox>().Single();
                Assert.True(TestEnv.WaitFor(() => box.Text.Contains("Camera 1: Open Succeed") && box.Text.Contains("Camera 1: Start Detect")));
            });
            string logFile = Path.Combine(Common.UserConfig.GAppDataDir, "Log", DateTime.Now.ToString("yyyy-MM-dd") + ".log");
            string log = File.ReadAllText(logFile);
            Assert.Contains("[info] Camera 1: Start Detect", log);
            Assert.Contains("[info] Camera 1: Closed", log);
            Assert.Contains("[info] Exit Program", log);
        }
    }
}
