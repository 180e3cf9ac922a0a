/*
 * Manages one object-detection thread and one image-saving thread per camera slot, with four slots
 * of each, all addressed by the same camera index. Start and Stop methods consult and update a
 * parallel bool state array before calling Run/SaveImgRun or Stop, so repeated calls are ignored
 * and each change is logged once. Callers read detection results through the queue exposed by
 * GetDetectRes. ShutThread stops threads according to the user camera configuration.
 */
using System.Collections.Concurrent;
using System.Threading;
using valreVo;

namespace ValreDex
{
    /// <summary>
    /// 检测线程管理
    /// </summary>
    internal class DetectManager
    {
        //目标检测线程
        private readonly DetectThread[] _detectThreadList;
        // 图像保存线程
        private readonly SaveImgThread[] _saveImgThreadList;

        /// <summary>
        /// Set to true after StartDetect runs the thread at that index and back to false after
        /// StopDetect stops it.
        /// </summary>
        public bool[] DetectStateList;

        public bool[] SaveImgStateList;

        /// <summary>
        /// 构造函数，初始化线程
        /// </summary>
        public DetectManager()
        {

            // Fixed at four slots; an idx outside 0..3 passed to any method throws
            // IndexOutOfRangeException.
            _detectThreadList = new DetectThread[4];

            DetectStateList = new bool[4];
            for (var i = 0; i < 4; i++)
            {
                _detectThreadList[i] = new DetectThread(i);
                DetectStateList[i] = false;
            }

            _saveImgThreadList = new SaveImgThread[4];
            SaveImgStateList = new bool[4];
            for (var i = 0; i < 4; i++)
            {
                _saveImgThreadList[i] = new SaveImgThread(i);
                SaveImgStateList[i] = false;
            }
            // Every slot of the shared Common.getImgLock array gets a new Mutex, replacing any
            // previous one each time a manager is constructed.
            for (var i = 0; i < Common.getImgLock.Length; i++)
            {
                Common.getImgLock[i] = new Mutex();
            }
        }



        /// <summary>
        /// 开始检测
        /// </summary>
        /// <param name="idx"></param>
        public void StartDetect(int idx)
        {
            // Runs before the state check, so the confidence threshold is refreshed on every call,
            // even when detection is already running.
            _detectThreadList[idx].setConfthresh();
            if (DetectStateList[idx])
            {
                return;
            }
            // The message table is indexed by 1 minus the language value, so language 0 selects
            // entry 1 and language 1 selects entry 0; idx + 1 numbers cameras from 1.
            TLogView.log(TLogLevel.eInfo, string.Format(Common.LanSwitch.msgStartDetect[1 - (int)Common.m_language], idx + 1));
            _detectThreadList[idx].Run();
            DetectStateList[idx] = true;
        }


        /// <summary>
        /// 停止检测
        /// </summary>
        /// <param name="idx"></param>
        public void StopDetect(int idx)
        {
            if (!DetectStateList[idx])
                return;
            TLogView.log(TLogLevel.eInfo, string.Format(Common.LanSwitch.msgStopDetect[1 - (int)Common.m_language], idx + 1));
            _detectThreadList[idx].Stop();
            DetectStateList[idx] = false;
        }

        /// <summary>
        /// 获取检测结果
        /// </summary>
        /// <param name="idx"></param>
        /// <returns></returns>
        public ConcurrentQueue<TDetectePersonRes> GetDetectRes(int idx)
            => _detectThreadList[idx].DetectResList;

        /// <summary>
        /// 开始保存图像
        /// </summary>
        /// <param name="idx">相机idx</param>
        public void StartSaveImg(int idx)
        {
            if (SaveImgStateList[idx])
                return;
            TLogView.log(TLogLevel.eInfo, string.Format(Common.LanSwitch.msgStartSaveImg[1 - (int)Common.m_language], idx + 1));
            _saveImgThreadList[idx].SetIdx(idx);
            _saveImgThreadList[idx].SaveImgRun();
            SaveImgStateList[idx] = true;
        }

        /// <summary>
        /// 停止保存图像
        /// </summary>
        /// <param name="idx"></param>
        public void StopSaveImg(int idx)
        {
            if (!SaveImgStateList[idx])
                return;
            TLogView.log(TLogLevel.eInfo, string.Format(Common.LanSwitch.msgStopSaveImg[1 - (int)Common.m_language], idx + 1));
            _saveImgThreadList[idx].SetIdx(idx);
            _saveImgThreadList[idx].Stop();
            SaveImgStateList[idx] = false;
        }


        public void ShutThread()
        {
            // Chooses threads by each camera's config flags rather than by the state lists, and
            // leaves both state lists unchanged.
            for (var i = 0; i < Common.UserConfig.mCameraCnt; i++)
            {
                if (Common.UserConfig.GetCameraConfig(i).mNeedDetecte)
                {
                    _detectThreadList[i].Stop();
                }

                if (Common.UserConfig.GetCameraConfig(i).mNeedSaveImg)
                {
                    _saveImgThreadList[i].Stop();
                }
            }
        }
    }
}
