/*
 * Holds a small command-line parser and a static set of helpers. TCommandParser keeps the array
 * given to setArgs and answers key lookups against it, so setArgs must be called first. bcs sends
 * debug text to the Windows debug output, passes messages to and from bcclr2cs.csUse, formats the
 * current time, lists files by extension, and starts, checks or ends processes by name or path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using BCClrLib;
using System.IO;
using System.Diagnostics;

namespace CyvoZo
{
    public class TCommandParser
    {
        public void setArgs(String[] Args)
        {
            mArgs = Args;
        }

        /// <summary>
        /// Counts the arguments that contain key anywhere as a substring, skipping the last one,
        /// which has no value after it; only exactly one match returns true. With { "-p", "80" },
        /// isSet("-p") is true and isSet("80") is false. A key found in two arguments also gives
        /// false.
        /// </summary>
        public bool isSet(String key)
        {
            int aCount = 0;
            for (int i = 0; i < mArgs.Count() - 1; i++)
            {
                if (mArgs[i].IndexOf(key) != -1)
                {
                    aCount++;
                }
            }

            if (aCount == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public String getValue(String key)
        {
            if (!isSet(key))
            {
                return "";
            }

            // Returns the argument after the first match; the loop bound keeps i + 1 inside the
            // array.
            for (int i = 0; i < mArgs.Count() - 1; i++)
            {
                if (mArgs[i].IndexOf(key) != -1)
                {
                    return mArgs[i + 1];
                }
            }
            return "";

        }

        private String[] mArgs;


    }

    public static class bcs
    {
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        static extern void OutputDebugString(string message);

        public static void outputDebugString(string msg)
        {
            OutputDebugString("BCV---" + msg);
        }

        #region 信息消息队列
        public static void appShowMessage(String msg, int type = 0)
        {
            bcclr2cs.csUse.APPshowMessage(msg, type);
        }

        /// <summary>
        /// 获得提醒信息，如果为空，则返回false；
        /// </summary>
        /// <param name="aMsg"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static unsafe Boolean appGetMessage(out String aMsg, out int type)
        {
            aMsg = "";
            type = -1;
            int atype = -1;
            // The native call writes the type through the address of the local atype, which stays
            // -1 if the call does not set it; true means the type was changed.
            aMsg = bcclr2cs.csUse.APPgetMessage(&atype);
            type = atype;
            return (type != -1);

        }
        #endregion

        #region 杂项信息
        /// <summary>
        /// Type 0 gives "(yyyy-MM-dd hh:mm:ss)", 1 gives "yyyy-MM-dd-hh-mm-ss", and 2 joins the
        /// parts with no separators as yyyyMMddhhmmss. Types 3 to 5 give one part each, and any
        /// other value gives "hh-mm-ss". Each part reads DateTime.Now again.
        /// </summary>
        public static String getCurrentTime(int type)
        {
            if (type == 0)
            {
                return "(" + DateTime.Now.ToString("yyyy-MM-dd") + " " + DateTime.Now.ToString("hh:mm:ss") + ")";
            }
            else if (type == 1)
            {
                return DateTime.Now.ToString("yyyy-MM-dd") + "-" + DateTime.Now.ToString("hh-mm-ss");
            }
            else if (type == 2)  // 精确秒
            {
                return DateTime.Now.ToString("yyyy") + DateTime.Now.ToString("MM") + DateTime.Now.ToString("dd") + DateTime.Now.ToString("hh") + DateTime.Now.ToString("mm") + DateTime.Now.ToString("ss");
            }
            else if (type == 3)  // 年
            {
                return DateTime.Now.ToString("yyyy");
            }
            else if (type == 4)  // 月
            {
                return DateTime.Now.ToString("MM");
            }
            else if (type == 5)  // 日
            {
                return DateTime.Now.ToString("dd");
            }
            else
            {
                return DateTime.Now.ToString("hh-mm-ss");
            }
        }
        /// <summary>
        /// 获取目录下的文件列表，可以过滤后缀
        /// </summary>
        /// <param name="path"></param>
        /// <param name="suffix"></param>
        /// <param name="needSubDir"></param>
        /// <returns></returns>
        public static List<String> getFileList(string path, string suffix, bool needSubDir = false)
        {
            List<String> aFileList = new List<string>();
            if (Directory.Exists(path))
            {
                string[] imgFiles = Directory.GetFiles(path);

                foreach (String f in imgFiles)
                {
                    // The suffix is compared exactly with Path.GetExtension, which includes the
                    // dot and keeps case, so ".bmp" matches "a.bmp" but neither "a.BMP" nor a
                    // suffix of "bmp" matches. An empty suffix keeps every file.
                    if (suffix != "")
                    {
                        string fileType = Path.GetExtension(f);
                        if (suffix == fileType)
                        {
                            aFileList.Add(f);
                        }
                    }
                    else
                    {
                        aFileList.Add(f);
                    }
                }

                // Files of this folder come first, then each subfolder's files in the order
                // GetDirectories returns them; a path that does not exist gives an empty list.
                if (needSubDir)
                {
                    string[] subDir = Directory.GetDirectories(path);


                    foreach (String d in subDir)
                    {
                        aFileList.AddRange(getFileList(d, suffix, needSubDir));
                    }
                }

            }

            return aFileList;
        }
        #endregion

        #region 启动程序
        /// <summary>
        /// 判断任务管理器中程序是否已经在运行了
        /// </summary>
        /// <param name="processName"></param>
        /// <returns></returns>
        public static bool IsProcessStarted(string processName)
        {
            // The name is the process name without its ".exe" extension.
            if (Process.GetProcessesByName(processName).Length != 0)
                return true;
            else
                return false;
        }
        public static bool OpenProcess(string pathName)
        {
            if (!File.Exists(pathName))
            {
                return false;
            }
            else
            {
                Process.Start(pathName);
                return true;
            }
        }

        /// <summary>  
        /// 杀死所有此进程名字的进程  
        /// </summary>  
        /// <param name="processName"></param>  
        public static void KillProcess(string processName)
        {
            Process[] myproc = Process.GetProcessesByName(processName);
            foreach (Process item in myproc)
            {
                if (!item.HasExited)
                {
                    item.Kill();
                }
            }
        }

        #endregion
    }
}
