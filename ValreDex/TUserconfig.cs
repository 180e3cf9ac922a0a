/*
 * Finds the data folders, makes sure the XML settings file exists, loads it into the shared
 * XmlBCVConfig document, and exposes the global options plus four per-camera settings objects. On
 * first run, CreateXML builds the file from one of two older settings files if either exists,
 * otherwise from defaults. LoadConfig must run before GetCameraConfig or SaveConfig, because it
 * fills root and the four camera objects. SaveConfig pushes every camera's fields and three global
 * values into the document, then writes it back to the same file. The static readers return the
 * text "false" on any failure, including a missing file or key.
 */
using CyvoZo;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace ValreDex
{
    class TUserconfig
    {
        /// <summary>
        /// These initial values are kept when the matching root attribute is absent.
        /// </summary>
        public  int mCameraCnt = 1;
        public  int mlastCameraCnt = 1;
        public  int mCameraType = 1;
        public  bool mShowLog = false;
        public  bool mAlarmTestVisible = false;
        public  bool mSetOnTop = false;                //是否置顶
        public  TCameraConfig camera1;
        public  TCameraConfig camera2;
        public  TCameraConfig camera3;
        public  TCameraConfig camera4;

        //D:\fsdata
        public string GDataDir;
        //D:\BCV
        public string GDataDir2;
        //D:\fsdata\BCV\ValreDex
        public string GAppDataDir;
        //D:\fsdata\BCV\ValreDex\SaveImg
        public string GAppSaveImgDir;
        
        /// <summary>
        /// The BCVConfig element; LoadConfig sets it and SaveConfig writes through it.
        /// </summary>
        private XmlNode root;
        private string ConfigPath;
        /// <summary>
        /// Static so the static readers can reach it; every constructor call overwrites it.
        /// </summary>
        private static string OldConfigPath;
        private static  string OldConfigPath2;
       
        /// <summary>
        /// Chooses the data root: a fixed D: drive if present, otherwise the roaming AppData
        /// folder. With D:, the settings file is D:\fsdata\BCV\ValreDex\BCVConfig.xml and the
        /// older JSON settings are config.xml in the same folder. The CypMonitor file is
        /// D:\fsdata\CypMonitor\Monitor.Config. Without D:, the same subfolders sit under GDataDir,
        /// and Monitor.Config sits directly in GDataDir.
        /// </summary>
        public TUserconfig()
        {
            // DriveInfo.Name normally ends with a separator, as in "D:\", so both forms are
            // compared.
            DriveInfo[] driveInfo = DriveInfo.GetDrives();// 调用GetDrives获取当前设备下的所有盘符
            bool isFind = false;
            foreach (DriveInfo d in driveInfo)
            {
                //如果找到D盘
                if (d.Name.Equals("D:", StringComparison.OrdinalIgnoreCase))
                {
                    // A D: drive that is not a fixed disk, such as a removable one, leads to the
                    // user-folder branch.
                    if (d.DriveType == DriveType.Fixed)
                        isFind = true;
                    // Stops at the first D: entry, whether or not it is fixed.
                    break; // 找到了，因为系统永远都只有一个D盘。
                }
                if (d.Name.Equals("D:\\", StringComparison.OrdinalIgnoreCase))
                {
                    if (d.DriveType == DriveType.Fixed)
                        isFind = true;
                    break; // 找到了，因为系统永远都只有一个D盘。
                }
            }
            if (isFind)
            {
                GDataDir = "D:" + Path.DirectorySeparatorChar + "fsdata";
                GDataDir2 = GDataDir + Path.DirectorySeparatorChar + "BCV";
                GAppDataDir = GDataDir2 + Path.DirectorySeparatorChar + "ValreDex";
                GAppSaveImgDir = GAppDataDir + Path.DirectorySeparatorChar + "SaveImg";
                OldConfigPath2 = GDataDir + Path.DirectorySeparatorChar + "CypMonitor" + Path.DirectorySeparatorChar + "Monitor.Config";
            }
            else//D盘不存在则保存至当前用户目录
            {
                string appData = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
                GDataDir = appData + Path.DirectorySeparatorChar + "Zenrotor" + Path.DirectorySeparatorChar + "0.0";
                GDataDir2 = GDataDir + Path.DirectorySeparatorChar + "BCV";
                GAppDataDir = GDataDir2 + Path.DirectorySeparatorChar + "ValreDex";
                GAppSaveImgDir = GAppDataDir + Path.DirectorySeparatorChar + "SaveImg";
                OldConfigPath2 = GDataDir + Path.DirectorySeparatorChar + "Monitor.Config";
            }
            //配置文件位置
            ConfigPath = GAppDataDir + Path.DirectorySeparatorChar + "BCVConfig.xml";
            OldConfigPath = GAppDataDir + Path.DirectorySeparatorChar + "config.xml";
        }

        /// <summary>
        /// Maps a zero-based index to camera1 to camera4. Any other index, negative or above 3,
        /// gets camera1. Returns null before LoadConfig has created the objects, or when the file
        /// had no BCVConfig root.
        /// </summary>
        public TCameraConfig GetCameraConfig(int Idx)
        {
            switch (Idx)
            {
                case 0:
                    return camera1;
                case 1:
                    return camera2;
                case 2:
                    return camera3;
                case 3:
                    return camera4;
                default:
                    return camera1;
                
            }
        }
        //兼容旧版本的ValreDexQt应用文件
        public static  string ReadjsonGlobalPara(string key)
        {
            // The whole file is reopened and parsed on every call. Building settings for four
            // cameras can read it up to 3 + 11 × 4 = 47 times.
            string filepath = OldConfigPath;
            try
            {
                using (StreamReader file = File.OpenText(filepath))
                using (Newtonsoft.Json.JsonTextReader reader = new Newtonsoft.Json.JsonTextReader(file))
                {
                    // The cast expects a JSON object at the top level; an array or malformed JSON
                    // ends in the catch.
                    JObject o2 = (JObject)JToken.ReadFrom(reader);

                    // A missing key gives null from the indexer, and the ToString call on it
                    // throws, so the result is "false" as well.
                    string result = o2[key].ToString();
                    return result;
                }
            }
            catch
            {
                bcs.outputDebugString("ReadjsonGlobalPara Exception:" + key);
                // "false" is returned for every failure, so callers cannot tell a failed read from
                // a stored value of false.
                return "false";
            }
        }

        public static  string ReadjsonCamPara(int cameraIdx, string key)
        {
            string filepath = OldConfigPath;
            // For example, index 2 reads o2["camera2"][key].
            string camera = "camera" + Convert.ToString(cameraIdx);
            try
            {
                using (StreamReader file = File.OpenText(filepath))
                using (Newtonsoft.Json.JsonTextReader reader = new Newtonsoft.Json.JsonTextReader(file))
                {
                    JObject o2 = (JObject)JToken.ReadFrom(reader);

                    // A missing camera object or key ends in the catch in the same way.
                    string result = o2[camera][key].ToString();
                    return result;
                }
            }
            catch {
                bcs.outputDebugString("ReadjsonCamPara Exception:" + key);
                return "false";
            }
        }

        //兼容旧版CypMonitor应用文件
        public static string ReadXMLGlobalPara(string key)
        {
            string filepath = OldConfigPath2;
            try
            {
                XmlDocument xdoc = new XmlDocument();
                xdoc.Load(filepath);
                // A missing AppConfiguration element leaves root null, and the attribute access
                // then throws, which also yields "false".
                XmlNode root = xdoc.SelectSingleNode("AppConfiguration");
                string res = root.Attributes[key].Value;

                return res;
            }
            catch {
                bcs.outputDebugString("ReadXMLGlobalPara Exception:" + key);
                return "false";
            }
        }

        public static  string ReadXMLCamPara(int cameraIdx,string key)
        {
            string filepath = OldConfigPath2;
            try
            {
                XmlDocument xdoc = new XmlDocument();
                xdoc.Load(filepath);
                // Index 2 reads the Camera2 child. XML names are case-sensitive, so this capital C
                // differs from the camera elements of the new file.
                XmlNode root = xdoc.SelectSingleNode("AppConfiguration/Camera" + Convert.ToString(cameraIdx));
                string res = root.Attributes[key].Value;

                return res;
            }
            catch
            {
                bcs.outputDebugString("ReadXMLCamPara Exception:" + key);
                return "false";
            }
        }



        /// <summary>
        /// Builds a new settings file in the shared document from the first source that exists: the
        /// older JSON file, then the older XML file, else built-in defaults. Each branch writes the
        /// same three root attributes and four camera elements with the same eleven attributes. The
        /// document is then saved to ConfigPath.
        /// </summary>
        private void CreateXML()
        {
            // The folder must exist before the Save at the end can write the file.
            string savePath = GAppDataDir;
            if (!Directory.Exists(savePath))
            {
                Directory.CreateDirectory(savePath);
            }

            //加载旧版本的ValreDexQt配置文件
            if (File.Exists(OldConfigPath))
            {
                bcs.outputDebugString("加载旧版本的ValreDexQt配置文件");

                XmlDeclaration xmldecl;
                xmldecl = XmlBCVConfig.Xd.CreateXmlDeclaration("1.0", "utf-8", null);
                // LoadConfig calls this only when the file is absent. Right afterwards it reloads
                // the document from disk, which replaces what is built here.
                XmlBCVConfig.Xd.AppendChild(xmldecl);
                XmlElement root = XmlBCVConfig.Xd.CreateElement("BCVConfig");
                XmlBCVConfig.Xd.AppendChild(root);
                
                //检测相机个数->相机个数
                string cameracnt= ReadjsonGlobalPara("cameraCnt");
                // The count must be numeric. A failed read returns "false", which Convert.ToInt32
                // rejects with an exception that this method does not catch.
                int camCount = Convert.ToInt32(cameracnt);
                root.SetAttribute("cameracnt", cameracnt);
                
                //相机显示类型->相机显示类型
                root.SetAttribute("cameraType", ReadjsonGlobalPara("cameraType"));
                
                //显示消息框
                root.SetAttribute("isShowLog", ReadjsonGlobalPara("isShowLog"));

                // Cameras up to the old count copy their values and the rest get defaults. With a
                // count of 2, camera1 and camera2 come from the old file, and camera3 and camera4
                // are filled with defaults. A count above 4 still yields only four elements.
                for (int i = 1; i <= 4; i++)
                {
                    if (i <= camCount)
                    {
                        XmlElement xchildElement = XmlBCVConfig.Xd.CreateElement("camera" + Convert.ToString(i));
                        root.AppendChild(xchildElement);

                        // Each value is stored as text exactly as read, so a failed read stores
                        // "false". A later numeric conversion of that text in
                        // TCameraConfig.LoadConfig throws and is caught there.
                        xchildElement.SetAttribute("Account", ReadjsonCamPara(i, "Account"));
                        xchildElement.SetAttribute("AgreementType", ReadjsonCamPara(i, "AgreementType"));
                        xchildElement.SetAttribute("ConfThresh", ReadjsonCamPara(i, "ConfThresh"));
                        xchildElement.SetAttribute("IP", ReadjsonCamPara(i, "IP"));
                        xchildElement.SetAttribute("SimulateVidio", ReadjsonCamPara(i, "SimulateVidio"));
                        xchildElement.SetAttribute("isSaveDetectePic", ReadjsonCamPara(i, "isSaveDetectePic"));
                        xchildElement.SetAttribute("needDetecte", ReadjsonCamPara(i, "needDetecte"));
                        xchildElement.SetAttribute("needSaveImg", ReadjsonCamPara(i, "needSaveImg"));
                        xchildElement.SetAttribute("passWord", ReadjsonCamPara(i, "passWord"));
                        xchildElement.SetAttribute("resolution", ReadjsonCamPara(i, "resolution"));
                        xchildElement.SetAttribute("saveImgDelayTime", ReadjsonCamPara(i, "saveImgDelayTime"));
                    }
                    else
                    {
                        XmlElement xchildElement = XmlBCVConfig.Xd.CreateElement("camera" + Convert.ToString(i));
                        root.AppendChild(xchildElement);

                        xchildElement.SetAttribute("Account", "");
                        xchildElement.SetAttribute("AgreementType", "0");
                        xchildElement.SetAttribute("ConfThresh", "0.7");
                        xchildElement.SetAttribute("IP", "");
                        xchildElement.SetAttribute("SimulateVidio", "");
                        xchildElement.SetAttribute("isSaveDetectePic", "false");
                        xchildElement.SetAttribute("needDetecte", "false");
                        xchildElement.SetAttribute("needSaveImg", "false");
                        xchildElement.SetAttribute("passWord", "");
                        xchildElement.SetAttribute("resolution", "0");
                        xchildElement.SetAttribute("saveImgDelayTime", "1000");
                    }
                }
            }
            else if (File.Exists(OldConfigPath2))
            {
                bcs.outputDebugString("加载旧版本的CypMonitor配置文件");

                XmlDeclaration xmldecl;
                xmldecl = XmlBCVConfig.Xd.CreateXmlDeclaration("1.0", "utf-8", null);
                XmlBCVConfig.Xd.AppendChild(xmldecl);
                XmlElement root = XmlBCVConfig.Xd.CreateElement("BCVConfig");
                XmlBCVConfig.Xd.AppendChild(root);
                
                //检测相机个数->相机个数
                string cameracnt = ReadXMLGlobalPara("Count");
                int camCount = Convert.ToInt32(cameracnt);
                root.SetAttribute("cameracnt", cameracnt);
                
                //相机显示类型->相机显示类型
                root.SetAttribute("cameraType", "1");

                //显示消息框
                root.SetAttribute("isShowLog", "true");

                for (int i = 1; i <= 4; i++)
                {
                    if (i <= camCount)
                    {
                        XmlElement xchildElement = XmlBCVConfig.Xd.CreateElement("camera" + Convert.ToString(i));
                        root.AppendChild(xchildElement);

                        // Several names differ from the new file: User becomes Account, Password
                        // becomes passWord, and Resolution becomes resolution. Values the old file
                        // does not hold are filled with defaults.
                        xchildElement.SetAttribute("Account", ReadXMLCamPara(i, "User"));
                        xchildElement.SetAttribute("AgreementType", ReadXMLCamPara(i, "AgreementType"));
                        xchildElement.SetAttribute("ConfThresh", "0.7");//默认值
                        xchildElement.SetAttribute("IP", ReadXMLCamPara(i, "IP"));
                        xchildElement.SetAttribute("SimulateVidio", "");//未知
                        xchildElement.SetAttribute("isSaveDetectePic", "false");//默认值
                        xchildElement.SetAttribute("needDetecte", "false");//默认值
                        xchildElement.SetAttribute("needSaveImg", "false");//默认值
                        xchildElement.SetAttribute("passWord", ReadXMLCamPara(i, "Password"));
                        xchildElement.SetAttribute("resolution", ReadXMLCamPara(i, "Resolution"));
                        xchildElement.SetAttribute("saveImgDelayTime", "1000");//默认值

                    }
                    else
                    {
                        XmlElement xchildElement = XmlBCVConfig.Xd.CreateElement("camera" + Convert.ToString(i));
                        root.AppendChild(xchildElement);

                        xchildElement.SetAttribute("Account", "");
                        xchildElement.SetAttribute("AgreementType", "0");
                        xchildElement.SetAttribute("ConfThresh", "0.7");
                        xchildElement.SetAttribute("IP", "");
                        xchildElement.SetAttribute("SimulateVidio", "");
                        xchildElement.SetAttribute("isSaveDetectePic", "false");
                        xchildElement.SetAttribute("needDetecte", "false");
                        xchildElement.SetAttribute("needSaveImg", "false");
                        xchildElement.SetAttribute("passWord", "");
                        xchildElement.SetAttribute("resolution", "0");
                        xchildElement.SetAttribute("saveImgDelayTime", "1000");
                    }
                }
            }
            else
            {
                bcs.outputDebugString("无需加载旧版配置文件");
                //程序默认参数设置
                XmlDeclaration xmldecl;
                xmldecl = XmlBCVConfig.Xd.CreateXmlDeclaration("1.0", "utf-8", null);
                XmlBCVConfig.Xd.AppendChild(xmldecl);
                //创建根节点
                XmlElement root = XmlBCVConfig.Xd.CreateElement("BCVConfig");
                XmlBCVConfig.Xd.AppendChild(root);

                //相机数【BCVGui不做，在ValreDex做】
                root.SetAttribute("cameracnt", "1");
                //相机显示类型
                root.SetAttribute("cameraType", "1");
                //显示消息框
                root.SetAttribute("isShowLog", "true");

                // With no old file, all four camera elements get defaults and the camera count is
                // 1.
                for (int i = 1; i <= 4; i++)
                {
                    {
                        XmlElement xchildElement = XmlBCVConfig.Xd.CreateElement("camera" + Convert.ToString(i));
                        root.AppendChild(xchildElement);

                        xchildElement.SetAttribute("Account", "");
                        xchildElement.SetAttribute("AgreementType", "0");
                        xchildElement.SetAttribute("ConfThresh", "0.7");
                        xchildElement.SetAttribute("IP", "");
                        xchildElement.SetAttribute("SimulateVidio", "");
                        xchildElement.SetAttribute("isSaveDetectePic", "false");
                        xchildElement.SetAttribute("needDetecte", "false");
                        xchildElement.SetAttribute("needSaveImg", "false");
                        xchildElement.SetAttribute("passWord", "");
                        xchildElement.SetAttribute("resolution", "0");
                        xchildElement.SetAttribute("saveImgDelayTime", "1000");
                    }
                }
            }
            // Only reached when no file exists at ConfigPath.
            XmlBCVConfig.Xd.Save(ConfigPath);
        }

        /// <summary>
        /// Creates the file if it is absent, loads it into the shared document, and reads the root
        /// attributes and each camera's settings.
        /// </summary>
        public void LoadConfig()
        {
            //配置文件不存在，先创建一个 ,一般情况下ConfigPath不会为空
            if (!File.Exists(ConfigPath))
            {
                CreateXML();
            }
            // Called before loading, so the save path is set even if the load fails.
            Common.VisionSystem.setSaveImgPath(GAppDataDir);//默认值也是这个，不需要修改
            // Load replaces the whole document, including anything CreateXML built in memory. A
            // malformed file throws here and is not caught.
            XmlBCVConfig.Xd.Load(ConfigPath);

            root = XmlBCVConfig.Xd.SelectSingleNode("BCVConfig");

            //后续遍历后，没有的配置项需要有默认赋值。
            if (root != null)
            {
                //相机数
                if (Common.checkXMLAttributes(root, "//BCVConfig/@cameracnt"))
                    mCameraCnt = Convert.ToInt32(root.Attributes["cameracnt"].Value);
                //相机显示类型
                if (Common.checkXMLAttributes(root, "//BCVConfig/@cameraType"))
                    mCameraType = Convert.ToInt32(root.Attributes["cameraType"].Value);
                //显示消息框
                if (Common.checkXMLAttributes(root, "//BCVConfig/@isShowLog"))
                    mShowLog = Convert.ToBoolean(root.Attributes["isShowLog"].Value);
                //测试报警按钮
                if (Common.checkXMLAttributes(root, "//BCVConfig/@isAlarmTestVisible"))
                    mAlarmTestVisible = Convert.ToBoolean(root.Attributes["isAlarmTestVisible"].Value);
                //是否窗置顶
                if (Common.checkXMLAttributes(root, "//BCVConfig/@isSetOnTop"))
                    mSetOnTop = Convert.ToBoolean(root.Attributes["isSetOnTop"].Value);

                // Indexes 1 to 4 here match the elements camera1 to camera4, while GetCameraConfig
                // takes 0 to 3 for the same objects. A missing root skips this step and leaves all
                // four null.
                camera1 = new TCameraConfig(1, ConfigPath);
                camera1.LoadConfig();
                camera2 = new TCameraConfig(2,ConfigPath);
                camera2.LoadConfig();
                camera3 = new TCameraConfig(3, ConfigPath);
                camera3.LoadConfig();
                camera4 = new TCameraConfig(4, ConfigPath);
                camera4.LoadConfig();
            }
        }


        /// <summary>
        /// Needs LoadConfig first, because it uses root and all four camera objects. Camera fields
        /// are written into their elements first, then three root values. mlastCameraCnt,
        /// mAlarmTestVisible and mSetOnTop are not written. The single Save writes everything to
        /// the file.
        /// </summary>
        public void SaveConfig()
        {
            camera1.SaveConfig();
            camera2.SaveConfig();
            camera3.SaveConfig();
            camera4.SaveConfig();

            // The indexer needs these attributes to exist on root. CreateXML always writes all
            // three, so a file it made has them.
            root.Attributes["cameracnt"].Value = Convert.ToString(mCameraCnt);
            root.Attributes["cameraType"].Value = Convert.ToString(mCameraType);
            root.Attributes["isShowLog"].Value = Convert.ToString(mShowLog);

            XmlBCVConfig.Xd.Save(ConfigPath);


        }
    }
}
