/*
 * Builds the main window and drives the cameras from it: at start it lays out one view a camera,
 * opens the configured cameras and starts their detection and saving as each camera's config asks.
 * A 100 ms timer then takes each open camera's frame under that camera's getImgLock mutex, keeps
 * only the newest queued detection result, writes it to the shared memory and turns its boxes into
 * edge lines for the view. When frmCameraPara raises ParamChangedEvent, the window lays the views
 * out again, opens or closes cameras for a new count, reopens cameras for a new brand or changed
 * settings, and applies their jobs again. Closing stops the timer and detection before the cameras
 * close.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CyvoZo;
using valreVo;

namespace ValreDex
{
    /// <summary>
    /// The main window: one CameraView a camera, showing its frames and the detected people, and
    /// the log under them.
    /// </summary>
    internal class frmMain : Form
    {
        /// <summary>
        /// Four slots, as in CameraStateList and getImgLock, so camera indexes must stay under 4
        /// and mCameraCnt at most 4.
        /// </summary>
        private readonly CameraView[] mCameraViews = new CameraView[4];
        private readonly TableLayoutPanel mTlpViews = new TableLayoutPanel { Dock = DockStyle.Fill };
        private readonly TLogView mLogView = new TLogView { Dock = DockStyle.Bottom, Height = 160 };
        /// <summary>
        /// A Windows Forms timer, so showCameras runs on the UI thread and can touch the views
        /// directly.
        /// </summary>
        private readonly Timer mTimerShow = new Timer { Interval = 100 };
        private readonly DetectManager mDetectManager;
        // The brand the cameras were opened with.
        private int mCameraType;

        public frmMain()
        {
            // English (0) gives index 1 and Chinese (1) gives index 0 of each text array.
            int lanSelect = 1 - (int)Common.m_language;
            Text = Common.LanSwitch.frmMainText[lanSelect];
            TopMost = Common.UserConfig.mSetOnTop;
            Size = new Size(1024, 768);
            for (int i = 0; i < mCameraViews.Length; i++)
            {
                // A copy for each pass: without it the lambda would capture the single loop
                // variable i, and every menu would open frmCameraPara(4).
                int idx = i;
                mCameraViews[i] = new CameraView { CameraIdx = i, Dock = DockStyle.Fill };
                ContextMenuStrip menu = new ContextMenuStrip();
                menu.Items.Add(Common.LanSwitch.frmCamParaText[lanSelect], null, (sender, e) =>
                {
                    // Shown modally and disposed on return; the saved settings come back later
                    // through ParamChangedEvent.
                    using (frmCameraPara dialog = new frmCameraPara(idx))
                    {
                        dialog.ShowDialog(this);
                    }
                });
                mCameraViews[i].SetMenuStrip(menu);
            }
            Controls.Add(mTlpViews);
            Controls.Add(mLogView);
            mLogView.startDisplay();
            mLogView.Visible = Common.UserConfig.mShowLog;
            layoutCameraViews();

            // DetectManager comes first: it fills getImgLock.
            mDetectManager = new DetectManager();
            // Kept so that onParamChanged can tell whether a save changed the brand.
            mCameraType = Common.UserConfig.mCameraType;
            Common.VisionSystem.setCameraType(mCameraType);
            for (int i = 0; i < Common.UserConfig.mCameraCnt; i++)
            {
                // Only the first mCameraCnt cameras open here, each before its jobs start, so
                // detection and saving begin on an opened camera.
                Common.cameraThread.OpenCamera(i);
                applyCameraJobs(i);
            }
            Common.ParamChangedEvent += onParamChanged;
            FormClosing += onClosing;
            mTimerShow.Tick += showCameras;
            mTimerShow.Start();
        }

        /// <summary>
        /// One view for 1 camera, 2 side by side, 4 in two rows.
        /// </summary>
        private void layoutCameraViews()
        {
            int cameraCnt = Common.UserConfig.mCameraCnt;
            mTlpViews.SuspendLayout();
            // Old views are removed first, since this also runs after the count changes.
            mTlpViews.Controls.Clear();
            mTlpViews.ColumnStyles.Clear();
            mTlpViews.RowStyles.Clear();
            // Example: 3 cameras give 2 columns and 2 rows, with cell (1,1) left empty; 0 cameras
            // give one empty row of 2 columns.
            mTlpViews.ColumnCount = cameraCnt == 1 ? 1 : 2;
            mTlpViews.RowCount = cameraCnt <= 2 ? 1 : 2;
            for (int i = 0; i < mTlpViews.ColumnCount; i++)
            {
                mTlpViews.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            }
            for (int i = 0; i < mTlpViews.RowCount; i++)
            {
                mTlpViews.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            }
            for (int i = 0; i < cameraCnt; i++)
            {
                // Column i % 2, row i / 2: camera 2 goes to column 0, row 1.
                mTlpViews.Controls.Add(mCameraViews[i], i % 2, i / 2);
            }
            mTlpViews.ResumeLayout();
        }

        /// <summary>
        /// Starts or stops the camera's detection and saving as its config asks; a camera beyond
        /// the count does neither.
        /// </summary>
        private void applyCameraJobs(int idx)
        {
            TCameraConfig config = Common.UserConfig.GetCameraConfig(idx);
            // False for cameras that the count dropped below, so onParamChanged can use this to
            // stop their jobs too.
            bool isUsed = idx < Common.UserConfig.mCameraCnt;
            if (isUsed && config.mNeedDetecte)
            {
                mDetectManager.StartDetect(idx);
                Common.VisionSystem.writeEnable(idx, true);
            }
            else
            {
                mDetectManager.StopDetect(idx);
                Common.VisionSystem.writeEnable(idx, false);
                // A fresh empty list removes boxes left from the last detection, since showCameras
                // replaces the list only when a new result arrives for a detecting camera.
                mCameraViews[idx].DrawDetResList = new List<TDetectRes>();
            }
            if (isUsed && config.mNeedSaveImg)
            {
                mDetectManager.StartSaveImg(idx);
            }
            else
            {
                mDetectManager.StopSaveImg(idx);
            }
        }

        /// <summary>
        /// Shows each open camera's latest frame, and passes its latest detection result on to the
        /// shared memory and, while the host shows the detection layer, to the view.
        /// </summary>
        private void showCameras(object sender, EventArgs e)
        {
            // Read once a tick and applied to every camera.
            bool isLayerShow = Common.VisionSystem.readDetectLayerShow();
            for (int i = 0; i < Common.UserConfig.mCameraCnt; i++)
            {
                if (!Common.cameraThread.CameraStateList[i])
                {
                    continue;
                }
                // getImage runs while holding the same mutex that the detection side takes, and
                // the release has to happen on this thread, which owns it; a missed release would
                // block that camera's other users.
                Common.getImgLock[i].WaitOne();
                Bitmap image = Common.VisionSystem.getImage(i);
                Common.getImgLock[i].ReleaseMutex();

                TDetectePersonRes latest = null;
                // Drains the queue and keeps the last result, so results that piled up between
                // ticks are dropped and the view doesn't lag behind.
                while (mDetectManager.GetDetectRes(i).TryDequeue(out TDetectePersonRes res))
                {
                    latest = res;
                }
                // Results are used only while the camera's detection runs; any drained after
                // StopDetect are discarded.
                if (latest != null && mDetectManager.DetectStateList[i])
                {
                    Common.VisionSystem.writePeople(i, latest.isHavePerson);
                    Common.VisionSystem.writeTime(i);
                    mCameraViews[i].DrawDetResList = toBoxLines(latest);
                }
                if (!isLayerShow)
                {
                    // Cleared in place on every tick while the host hides the layer; the people
                    // flag and time above are still written.
                    mCameraViews[i].DrawDetResList.Clear();
                }
                mCameraViews[i].ShowImage(image);
            }
        }

        /// <summary>
        /// Turns each box into its four edges as separate lines, clockwise on screen from the
        /// top-left. Example: X 10, Y 20, width 30, height 40 gives (10,20)-(40,20),
        /// (40,20)-(40,60), (40,60)-(10,60), and (k + 1) % 4 wraps the last edge back, giving
        /// (10,60)-(10,20).
        /// </summary>
        private static List<TDetectRes> toBoxLines(TDetectePersonRes aRes)
        {
            List<TDetectRes> lines = new List<TDetectRes>();
            foreach (Rectangle box in aRes.personRects)
            {
                PointF[] corners = { new PointF(box.Left, box.Top), new PointF(box.Right, box.Top), new PointF(box.Right, box.Bottom), new PointF(box.Left, box.Bottom) };
                for (int k = 0; k < 4; k++)
                {
                    TDetectRes line = new TDetectRes();
                    line.setLinePara(corners[k], corners[(k + 1) % 4]);
                    lines.Add(line);
                }
            }
            return lines;
        }

        /// <summary>
        /// frmCameraPara has saved the settings of one camera.
        /// </summary>
        private void onParamChanged(object sender, ParamChangedEventArgs e)
        {
            int cameraCnt = Common.UserConfig.mCameraCnt;
            // The count before this save; together with cameraCnt it bounds the cameras to open or
            // close.
            int lastCameraCnt = Common.UserConfig.mlastCameraCnt;
            Common.VisionSystem.setCameraType(Common.UserConfig.mCameraType);
            if ((e.Type & VisionSysParamChanged.cameraNumChange) != 0)
            {
                layoutCameraViews();
                // The count rose, for example from 2 to 4: cameras 2 and 3 open and get their
                // jobs.
                for (int i = lastCameraCnt; i < cameraCnt; i++)
                {
                    Common.cameraThread.OpenCamera(i);
                    applyCameraJobs(i);
                }
                // The count fell, for example from 4 to 1: cameras 1 to 3 first have detection and
                // saving stopped, because applyCameraJobs now sees them beyond the count, and only
                // then close.
                for (int i = cameraCnt; i < lastCameraCnt; i++)
                {
                    applyCameraJobs(i);
                    Common.cameraThread.CloseCamera(i);
                }
            }
            // The brand is one setting for all cameras, read when a camera opens: the cameras that
            // were open before this save open again with it, the one changed among them too.
            if (Common.UserConfig.mCameraType != mCameraType)
            {
                // Cameras opened just above already used the new brand set at the start of this
                // handler, so only those below both counts reopen.
                for (int i = 0; i < Math.Min(cameraCnt, lastCameraCnt); i++)
                {
                    Common.cameraThread.CloseCamera(i);
                    Common.cameraThread.OpenCamera(i);
                }
                mCameraType = Common.UserConfig.mCameraType;
            }
            else if ((e.Type & VisionSysParamChanged.cameraParamChange) != 0 && e.CameraIdx < cameraCnt)
            {
                // With the brand unchanged, only the edited camera reopens, and only when it lies
                // within the count.
                Common.cameraThread.CloseCamera(e.CameraIdx);
                Common.cameraThread.OpenCamera(e.CameraIdx);
            }
            // Runs for the edited camera in every case, so its detect and save settings take
            // effect even without a reopen.
            applyCameraJobs(e.CameraIdx);
            mLogView.Visible = Common.UserConfig.mShowLog;
        }

        private void onClosing(object sender, FormClosingEventArgs e)
        {
            // Stopped first so that no tick reads a camera being closed or the disposed vision
            // system.
            mTimerShow.Stop();
            Common.ParamChangedEvent -= onParamChanged;
            // Detection threads stop before the cameras close.
            mDetectManager.ShutThread();
            for (int i = 0; i < Common.UserConfig.mCameraCnt; i++)
            {
                // Clears each camera's enable flag so that readers of the shared memory no longer
                // see its detection as on.
                Common.VisionSystem.writeEnable(i, false);
                Common.cameraThread.CloseCamera(i);
            }
            TLogView.log(TLogLevel.eInfo, Common.LanSwitch.msgProgramExit[1 - (int)Common.m_language]);
            // Disposed last, after every camera has been closed through it.
            Common.VisionSystem.Dispose();
        }
    }
}
