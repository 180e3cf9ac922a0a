/*
 * Saves images from one camera on a background thread, waiting mSaveDelay milliseconds before each
 * save. Start and stop work like the detection thread, and each save holds the camera's image
 * mutex.
 */
using System;
using System.Linq;
using System.Threading;

namespace ValreDex
{
    class SaveImgThread
    {
        private int _cameraIdx;

        private Thread _SaveImgThread;

        private AutoResetEvent _exitEvent;

        public bool _isRunning;

        public SaveImgThread(int camereIdx = 0)
        {
            _cameraIdx = camereIdx;
            _isRunning = false;
        }

        private void SaveImgProcess()
        {
            while (_isRunning)
            {
                Thread.Sleep(10);
                if (!Common.cameraThread.CameraStateList[_cameraIdx])
                    continue;

                // The delay is read from config on every pass, so a changed mSaveDelay applies to
                // the next save. Stop's Set ends the wait at once and the thread returns.
                if (_exitEvent.WaitOne(Common.UserConfig.GetCameraConfig(_cameraIdx).mSaveDelay))
                    return;
                try
                {
                    Common.getImgLock[_cameraIdx].WaitOne();

                    Common.VisionSystem.saveImage(_cameraIdx);
                }
                catch
                {
                    // A failed save is skipped, and finally still releases the mutex.
                    continue;
                }
                finally
                {
                    Common.getImgLock[_cameraIdx].ReleaseMutex();
                }

                
            }
        }
        public void SetIdx(int cameraIdx)
        {
            _cameraIdx = cameraIdx;
        }

        public void SaveImgRun()
        {
            if (_isRunning)
                return;
            _isRunning = true;
            _exitEvent = new AutoResetEvent(false);
            _SaveImgThread = new Thread(new ThreadStart(SaveImgProcess));
            _SaveImgThread.IsBackground = true;
            _SaveImgThread.Start();
        }

        public void Stop()
        {
            if (_isRunning)
            {
                _isRunning = false;
                _exitEvent.Set();   
                _SaveImgThread.Join(TimeSpan.FromSeconds(10));
            }
        }
    }
}
