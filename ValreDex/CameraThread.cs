using valreVo;

namespace ValreDex
{
    /// <summary>
    /// Opens and closes the cameras through the vision system and keeps which are open.
    /// </summary>
    internal class CameraThread
    {
        public bool[] CameraStateList = new bool[4];

        public void OpenCamera(int idx)
        {
            TCameraConfig config = Common.UserConfig.GetCameraConfig(idx);
            int status = Common.VisionSystem.openCamera(idx, config.mIP, config.mAccount, config.mPassWord, config.mResolution, config.mAgreementType);
            // Indexed by the status: opened, already open, login failed, play failed.
            string[][] texts = { Common.LanSwitch.msgCameraOpen, Common.LanSwitch.msgCameraMultiOpen, Common.LanSwitch.msgCameraLoginFailed, Common.LanSwitch.msgCameraPlayFailed };
            CameraStateList[idx] = status <= 1;
            TLogView.log(CameraStateList[idx] ? TLogLevel.eInfo : TLogLevel.eError, string.Format(texts[status][1 - (int)Common.m_language], idx + 1));
        }

        public void CloseCamera(int idx)
        {
            int status = Common.VisionSystem.closeCamera(idx);
            // Indexed by the status: closed, already closed, close failed.
            string[][] texts = { Common.LanSwitch.msgCameraClose, Common.LanSwitch.msgCameraMultiClose, Common.LanSwitch.msgCameraCloseFailed };
            if (status <= 1)
            {
                CameraStateList[idx] = false;
            }
            TLogView.log(status <= 1 ? TLogLevel.eInfo : TLogLevel.eError, string.Format(texts[status][1 - (int)Common.m_language], idx + 1));
        }
    }
}
