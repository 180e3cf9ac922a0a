/*
 * Holds one camera's settings and moves them between the fields and that camera's element in the
 * shared XmlBCVConfig document. LoadConfig resets the fields to defaults, then overwrites each one
 * whose attribute is present. SaveConfig writes the fields back into the same element, in memory
 * only. The document must already be loaded beforehand, and writing it to disk is left to the
 * caller, as TUserconfig does.
 */
using System;
using System.IO;
using CyvoZo;
using System.Xml;

namespace ValreDex
{
    class TCameraConfig
    {
        //行人检测开关
        public bool mNeedDetecte;
        //掩板开关：是否开启掩板功能
        public bool mNeedMask;
        //检测置信度 阈值[0 - 1]
        public double mConfThresh;
        //账号
        public string mAccount;
        //密码
        public string mPassWord;
        //ip地址
        public string mIP;
        //图像清晰度
        //0:标清 1:标准 2标高
        public int mResolution;
        //协议类型
        //0:tcp 1: udp
        public int mAgreementType;
        //保存其他图像延时
        public int mSaveDelay;
        //存图像开关
        public bool mNeedSaveImg;

        /// <summary>
        /// Used only to check that the settings file exists; the values themselves come from the
        /// shared document.
        /// </summary>
        private string ConfigPath;
        /// <summary>
        /// Set by LoadConfig and used by SaveConfig. It stays null when the element is missing, and
        /// then SaveConfig does nothing.
        /// </summary>
        private XmlNode cameraNode;

        /// <summary>
        /// TUserconfig passes 1 to 4, which matches the element names camera1 to camera4.
        /// </summary>
        public int mCameraIdx;

        public TCameraConfig(int Idx, string path)
        {
            mCameraIdx = Idx;
            ConfigPath = path;
        }

        /// <summary>
        /// These defaults remain for any attribute that is absent or is not reached because of a
        /// parse error.
        /// </summary>
        private void Initialize()
        {
            mNeedDetecte = false;
            mConfThresh = 0.7;
            mAccount = "";
            mPassWord = "";
            mIP = "";
            mResolution = 2;
            mAgreementType = 0;
            mSaveDelay = 1000;
            mNeedSaveImg = false;
            mNeedMask = false;
        }

        /// <summary>
        /// Must run after the shared document has been loaded from ConfigPath.
        /// </summary>
        public void LoadConfig()
        {
            Initialize();
            //配置文件不存在，不读取直接退出
            if (!File.Exists(ConfigPath))
                return;
            // Attributes are read in a fixed order from Account to ConfThresh. If one fails to
            // parse, such as a non-numeric resolution, the fields before it keep their read values
            // and the rest keep their defaults.
            try
            {
                // Finds the element for this index; for example, index 2 reads BCVConfig/camera2.
                cameraNode = XmlBCVConfig.Xd.SelectSingleNode("BCVConfig/camera" + Convert.ToString(mCameraIdx));
                if (cameraNode != null)
                {
                    //账号
                    if (Common.checkXMLAttributes(cameraNode, "//@Account"))
                        mAccount = cameraNode.Attributes["Account"].Value;
                    //网络协议
                    if (Common.checkXMLAttributes(cameraNode, "//@AgreementType"))
                        mAgreementType = Convert.ToInt32(cameraNode.Attributes["AgreementType"].Value);
                    //IP地址
                    if (Common.checkXMLAttributes(cameraNode, "//@IP"))
                        mIP = cameraNode.Attributes["IP"].Value;
                    //是否行人识别
                    if (Common.checkXMLAttributes(cameraNode, "//@needDetecte"))
                        mNeedDetecte = Convert.ToBoolean(cameraNode.Attributes["needDetecte"].Value);

                    //是否保存图像
                    if (Common.checkXMLAttributes(cameraNode, "//@needSaveImg"))
                        mNeedSaveImg = Convert.ToBoolean(cameraNode.Attributes["needSaveImg"].Value);

                    //密码
                    if (Common.checkXMLAttributes(cameraNode, "//@passWord"))
                        mPassWord = cameraNode.Attributes["passWord"].Value;

                    //分辨率
                    if (Common.checkXMLAttributes(cameraNode, "//@resolution"))
                        mResolution = Convert.ToInt32(cameraNode.Attributes["resolution"].Value);

                    //保存其他图像延时
                    if (Common.checkXMLAttributes(cameraNode, "//@saveImgDelayTime"))
                        mSaveDelay = Convert.ToInt32(cameraNode.Attributes["saveImgDelayTime"].Value);
                    
                    //是否需要掩板
                    if (Common.checkXMLAttributes(cameraNode, "//@needMask")) {
                        mNeedMask = Convert.ToBoolean(cameraNode.Attributes["needMask"].Value);
                    }
                    
                    //置信度
                    if (Common.checkXMLAttributes(cameraNode, "//@ConfThresh"))
                        mConfThresh = Convert.ToDouble(cameraNode.Attributes["ConfThresh"].Value);
                }
            }
            catch
            {
                // Any conversion failure ends up here. Only a debug message is written, and the
                // method returns normally.
                bcs.outputDebugString(string.Format("Load Camera{0} Config Exception", mCameraIdx));
            }
        }

        /// <summary>
        /// Writes each field into its attribute on cameraNode. An attribute that does not exist yet
        /// is created with a fixed default instead of the field value, so that field is stored only
        /// by a later call.
        /// </summary>
        public void SaveConfig()
        {
            if (cameraNode != null)
            {
                // The cast lets absent attributes be added with SetAttribute. The node came from
                // an element path, so it is an element.
                XmlElement element = (XmlElement)cameraNode;
                
                if (cameraNode.Attributes.GetNamedItem("Account") != null)
                {
                    cameraNode.Attributes["Account"].Value = mAccount;
                }
                else
                    element.SetAttribute("Account", "");
                
                if (cameraNode.Attributes.GetNamedItem("AgreementType") != null)
                {
                    cameraNode.Attributes["AgreementType"].Value = Convert.ToString(mAgreementType);
                }
                else
                    element.SetAttribute("AgreementType", "0");
                
                if (cameraNode.Attributes.GetNamedItem("IP") != null)
                {
                    cameraNode.Attributes["IP"].Value = mIP;
                }
                else
                    element.SetAttribute("IP", "");

                if (cameraNode.Attributes.GetNamedItem("ConfThresh") != null)
                {
                    cameraNode.Attributes["ConfThresh"].Value = Convert.ToString(mConfThresh);
                }
                else
                    element.SetAttribute("ConfThresh", "0.7");
                //是否行人识别
                if (cameraNode.Attributes.GetNamedItem("needDetecte") != null)
                {
                    // Booleans are stored as "True" or "False", and Convert.ToBoolean reads them
                    // back regardless of case.
                    cameraNode.Attributes["needDetecte"].Value = Convert.ToString(mNeedDetecte);
                }
                else
                    element.SetAttribute("needDetecte", "false");
                if (cameraNode.Attributes.GetNamedItem("passWord") != null)
                {
                    cameraNode.Attributes["passWord"].Value = mPassWord;
                }
                else
                    element.SetAttribute("passWord", "");

                if (cameraNode.Attributes.GetNamedItem("resolution") != null)
                {
                    cameraNode.Attributes["resolution"].Value = Convert.ToString(mResolution);
                }
                else
                    element.SetAttribute("resolution", "0");
 
                if (cameraNode.Attributes.GetNamedItem("saveImgDelayTime") != null)
                {
                    cameraNode.Attributes["saveImgDelayTime"].Value = Convert.ToString(mSaveDelay);
                }
                else
                    element.SetAttribute("saveImgDelayTime", "1000");
                
                if (cameraNode.Attributes.GetNamedItem("needSaveImg") != null)
                {
                    cameraNode.Attributes["needSaveImg"].Value = Convert.ToString(mNeedSaveImg);
                }
                else
                    element.SetAttribute("needSaveImg", "false");
                
                
                if (cameraNode.Attributes.GetNamedItem("needMask") != null)
                {
                    cameraNode.Attributes["needMask"].Value = Convert.ToString(mNeedMask);
                }
                else
                    element.SetAttribute("needMask", "false");
            }
        }
    }
}
