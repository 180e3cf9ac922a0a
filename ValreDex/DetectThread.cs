/*
 * Runs person detection for one camera on a background thread and queues each result in
 * DetectResList for other code to read. Run starts the loop once, and Stop clears the flag,
 * signals the exit event and waits up to 10 seconds for the thread. Before the loop, camera index
 * 0 also prepares image upload, and every start sends the configured confidence to the vision
 * system. Each detection holds the camera's image mutex, so it takes turns with the image-saving
 * thread on the same camera.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace ValreDex
{
    class DetectThread
    {
        private int _cameraIdx;

        private Thread _detectThread;

        private bool _runDetect;
        
        private AutoResetEvent _exitEvent;

        //行人检测结果队列
        public ConcurrentQueue<TDetectePersonRes> DetectResList;

        /// <summary>
        /// Thread body: frames are skipped while the camera is not marked open.
        /// </summary>
        private void DetectPersonProcess()
        {
           
            if (_cameraIdx == 0) {
                // Upload setup runs once per start, and only for camera index 0. The log text is
                // entry 1 - m_language of a two-entry array, so 0 picks the second entry and 1
                // picks the first.
                if (Common.OssManager.getUploadPermission("ValreDex")) {
                    
                    valreVo.TLogView.log(valreVo.TLogLevel.eInfo, Common.LanSwitch.msgStartUpload[1 - (int)Common.m_language]);
                    //保存图片
                    string uploadDir = Common.UserConfig.GAppSaveImgDir;
                    if (!System.IO.Directory.Exists(uploadDir))
                    {
                        System.IO.Directory.CreateDirectory(uploadDir);
                    }
                    Common.VisionSystem.setNeedUploadImg(true, uploadDir);
                    Common.OssManager.setUploadDir(uploadDir, "ValreDex");
                }
            }
            
            setConfthresh();
            while (_runDetect)
            {
                Thread.Sleep(10);
                if (!Common.cameraThread.CameraStateList[_cameraIdx])
                    continue;

                // The 5 ms wait paces the loop and checks for Stop. On exit, this way or through
                // the loop's flag, writePeople is called with false before returning.
                if (_exitEvent.WaitOne(5))
                {
                    Common.VisionSystem.writePeople(_cameraIdx, false);
                    return;
                }
                try
                {   
                    //行人检测需要获取一帧图像
                    Common.getImgLock[_cameraIdx].WaitOne();
                    // Runs with the mutex held, so no other holder of this camera's getImgLock
                    // uses the frame at the same time.
                    TDetectePersonRes taskres = Common.VisionSystem.detectePerson(_cameraIdx);
        
                    DetectResList.Enqueue(taskres);
                }
                catch
                {
                    // A failed detection drops only that frame, and finally still releases the
                    // mutex before the loop goes on.
                    continue;
                }
                finally
                {
                    Common.getImgLock[_cameraIdx].ReleaseMutex();
                }

                
            }
            Common.VisionSystem.writePeople(_cameraIdx, false);
        }

        public DetectThread(int camereIdx = 0)
        {
            DetectResList = new ConcurrentQueue<TDetectePersonRes>();
            _cameraIdx = camereIdx;
            _runDetect = false;
        }

        public void SetIdx(int cameraIdx)
        {
            _cameraIdx = cameraIdx;
        }

        public void Run()
        {
            if (_runDetect)
                return;
            _runDetect = true;
            // Each start gets a fresh event, so a Set left over from an earlier Stop cannot end
            // the new loop at once.
            _exitEvent = new AutoResetEvent(false);
            _detectThread = new Thread(new ThreadStart(DetectPersonProcess));
            _detectThread.IsBackground = true;
            _detectThread.Start();
        }

        public void Stop()
        {
            if (_runDetect)
            {
                _runDetect = false;
                _exitEvent.Set();
                // Stop returns after at most 10 seconds, even if the thread is still inside
                // detectePerson.
                _detectThread.Join(TimeSpan.FromSeconds(10));
            }
        }

       public void setConfthresh()
        {
            //qtUi 中 sethreshold
           
            double conftreshold = Common.UserConfig.GetCameraConfig(_cameraIdx).mConfThresh;
            // A higher configured confidence gives a lower value here, clamped to [0.1, 1]. For
            // example, 0.7 gives about 0.3, 0.95 gives 0.05 raised to 0.1, and -0.2 gives 1.2 cut
            // to 1.
            double threshold = 1 - conftreshold; 
            if (threshold < 0.1)
            {
                threshold = 0.1;
            }
            if (threshold >= 1)
            {
                threshold = 1;
            }
            Common.VisionSystem.setConfidence(_cameraIdx, threshold);
        }

    }
}
