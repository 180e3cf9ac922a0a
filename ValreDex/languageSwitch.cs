/*
 * Holds the paired interface texts and the one XML document shared by the settings classes. Each
 * text array has two entries, Chinese at index 0 and English at index 1, and callers pick one by
 * index, as the detection thread does with 1 - m_language. Texts containing {0} are format strings
 * that take a camera number. XmlBCVConfig keeps one XmlDocument for the whole process, so
 * TUserconfig and every TCameraConfig read and write the same in-memory tree.
 */
using System;
using DalsaVia;
using CyvoZo;
using System.Timers;
using System.IO;
using Newtonsoft.Json.Linq;
using System.Xml;

namespace ValreDex
{
    /// <summary>
    /// The fields are instance members, so code reaches them through an instance such as
    /// Common.LanSwitch.
    /// </summary>
    public class languageSwitch
    {
        //frmMain
       public  string[] frmMainText = {"视频监控", "ValreDex"};

        //frmcamParaset
       public  string[] frmCamParaText = {"相机参数设置", "Parameter Setting"};
       public  string[] gbGlobalText = {"全局参数", "Global Parameters"};
       public  string[] lblCameraCntText = {"相机个数", "Cam Num"};
       public  string[] ckShowMsgText = {"显示日志", "Log Show"};
       public  string[] gbCameraBrandText = {"相机品牌","Camera Brand"};
       public  string[] rbHIKText = { "海康","Hik" };
       public  string[] rbDaHuaText = {"大华","Ahua"};
       public  string[] rbDemoText = {"虚拟","Virtual"};
       public  string[] gbCameraParamsText = {"相机","Camera"};
       public  string[] ckDetectText = {"行人检测","Pedestrain Detection"};
       public  string[] ckDetRegionText = {"检测区域","Detect Region"};
       public  string[] ckSavePicText = {"保存图片","Save Pic"};
       public  string[] ckSaveDetectPicText = {"保存检测图片","Save Detection Pics"};
       public  string[] lblSaveDelayText = {"保存图片延时", "Saving Pics Delay"};
       public  string[] lblDetectRateText = {"检测灵敏度","Detection Sensitivity "};
       public  string[] lblAccountText = {"账号", "Account"};
       public  string[] lblPasswordText = {"密码", "Password"};
       public  string[] ckMainStreamText = {"主码流", "Main Stream"};
       public  string[] lblDefinitionText = {"清晰度", "Resolution"};
       public  string[] gbProtocolTypeText = {"协议类型", "Agreement Type"};
       public  string[] btnConfirmText = {"确定", "Ensure"};
       public  string[] btnCancelText = {"取消", "Cancel"};
        //清晰度下拉列表
       public  string[] cbDefinitionText1 = {"普通", "Normal"};
       public  string[] cbDefinitionText2 = { "高清", "Medium" };
       public  string[] cbDefinitionText3 = {"超清", "High"};

        /// <summary>
        /// These two texts end with a colon so that a size value can follow them.
        /// </summary>
        public string[] msgMinWidth = {"限制窗体最小宽度：", "Minimum Allowed Window Width:"};
        public string[] msgMinHeight = { "限制窗体最小高度：", "Minimum Allowed Window Height:" };
       public  string[] msgProgramExit = {"程序退出", "Exit Program"};
       /// <summary>
       /// Used with string.Format; for example, camera 2 with the English entry yields "Camera 2
       /// has been open".
       /// </summary>
       public  string[] msgCameraMultiOpen = {"相机{0}: 已打开", "Camera {0} has been open"};
       public  string[] msgCameraLoginFailed = {"相机{0}: 登录失败", "Camera {0} Login failed"};
       public  string[] msgCameraPlayFailed = {"相机{0}: 播放失败", "Camera {0} Play failed"};
       public  string[] msgCameraCloseFailed = {"相机{0}: 关闭失败", "Camera {0} Close failed" };
       public  string[] msgCameraMultiClose = {"相机{0}: 已关闭", "Camera {0} has been closed"};
       public  string[] msgStartDetect = {"相机{0}: 开始检测", "Camera {0}: Start Detect"};
       public  string[] msgStopDetect = {"相机{0}: 停止检测", "Camera {0}: Stop Detect" };
       public  string[] msgStartSaveImg = {"相机{0}: 开始存图", "Camera {0}: Start Save Image" };
       public  string[] msgStopSaveImg = {"相机{0}: 停止存图", "Camera {0}: Stop Save Image" };
       public  string[] msgStartUpload = {"开始上传图片", "Start to upload pictures"};
       public  string[] msgCameraOpen = {"相机{0}: 打开成功 ","Camera {0}: Open Succeed"};
       public  string[] msgCameraClose = {"相机{0}: 关闭", "Camera {0}: Closed"};
    }

    /// <summary>
    /// 程序配置文件/应用文件等读取
    /// </summary>
    public static class XmlBCVConfig
    {
        /// <summary>
        /// 全局xml对象
        /// </summary>
        public static XmlDocument Xd
        {
            get { return xd; }
        }
        /// <summary>
        /// There is no setter, so every caller shares this one object. Load replaces its content,
        /// and nodes taken from it before a reload, such as root or cameraNode, are no longer part
        /// of the loaded tree.
        /// </summary>
        private static XmlDocument xd = new XmlDocument();

        /// <summary>
        /// A fixed path under d:, separate from the path TUserconfig builds from the drives it
        /// finds.
        /// </summary>
        public  static string ConfigPath = @"d:\fsdata\BCV\ValreDex\BCVConfig.xml";
    }

}
