using System;
using System.Threading;
using System.Xml;
using DalsaVia;

namespace ValreDex
{
    /// <summary>
    /// Texts are picked with 1 - (int)m_language, so Chinese stands at index 0 of each text array.
    /// </summary>
    public enum TLanguageType
    {
        eEnglish = 0,
        eChinese = 1
    }

    public enum TProduct
    {
        eElse
    }

    internal class ParamChangedEventArgs : EventArgs
    {
        public VisionSysParamChanged Type;
        public int CameraIdx;
    }

    /// <summary>
    /// What the parts of the program share.
    /// </summary>
    internal static class Common
    {
        // One lock a camera around reading its frame; DetectManager's constructor fills them.
        public static Mutex[] getImgLock = new Mutex[4];
        public static languageSwitch LanSwitch = new languageSwitch();
        public static TLanguageType m_language = TLanguageType.eEnglish;
        public static TUserconfig UserConfig = new TUserconfig();
        public static TAliyunOssManager OssManager = new TAliyunOssManager();
        public static TVisionSystem VisionSystem = new TVisionSystem();
        public static CameraThread cameraThread = new CameraThread();
        public static TProduct m_product = TProduct.eElse;
        public static bool m_needPersonDetecte = true;

        /// <summary>
        /// Raised by frmCameraPara after it saved the settings; the main window handles it.
        /// </summary>
        public static event EventHandler<ParamChangedEventArgs> ParamChangedEvent;

        public static bool checkXMLAttributes(XmlNode aNode, string aXPath)
        {
            return aNode.SelectSingleNode(aXPath) != null;
        }

        public static void NewParamChangedEvent(ParamChangedEventArgs args)
        {
            ParamChangedEvent?.Invoke(null, args);
        }
    }
}
