using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BCClrLib;

namespace valreVo
{
    /// <summary>
    /// Values are cast to TLogLevel by number, so this order must stay in step with it.
    /// </summary>
    public enum TLogLevelRef
    {
        eTrace,
        eDebug,
        eInfo,
        eWarn,
        eError,
        eCritical,
        eOff
    }

    /// <summary>
    /// One log entry as the log system keeps it.
    /// </summary>
    public class TMsgCache
    {
        public string mTimeStr;
        public TLogLevelRef mLogLevel;
        public string mMessage;
    }

    /// <summary>
    /// The program's log system: keeps the recent entries for TLogView and appends each entry at
    /// or above the saving level to the day's log file once init has named the folder.
    /// </summary>
    public static class TLogSystemRef
    {
        private const int mRecentLogCapacity = 1000;
        private static readonly string[] mLevelNames = { "trace", "debug", "info", "warn", "error", "critical", "off" };
        private static readonly object mLock = new object();
        private static readonly Queue<TMsgCache> mRecentLogs = new Queue<TMsgCache>();
        private static string mLogFolder;
        private static TLogLevel mSavingLogLevel = TLogLevel.eInfo;
        [ThreadStatic]
        private static string mThreadName;

        public static void init(string aLogFolder)
        {
            lock (mLock)
            {
                mLogFolder = aLogFolder;
            }
        }

        public static bool log(TLogLevel aLogLevel, string aContent)
        {
            if (aLogLevel == TLogLevel.eOff)
            {
                return false;
            }
            DateTime now = DateTime.Now;
            TMsgCache entry = new TMsgCache
            {
                mTimeStr = now.ToString("yyyy-MM-dd HH:mm:ss.fff"),
                mLogLevel = (TLogLevelRef)aLogLevel,
                mMessage = aContent
            };
            lock (mLock)
            {
                mRecentLogs.Enqueue(entry);
                if (mRecentLogs.Count > mRecentLogCapacity)
                {
                    mRecentLogs.Dequeue();
                }
                if (mLogFolder != null && aLogLevel >= mSavingLogLevel)
                {
                    string threadName = mThreadName == null ? "" : " [" + mThreadName + "]";
                    File.AppendAllText(Path.Combine(mLogFolder, now.ToString("yyyy-MM-dd") + ".log"),
                        "[" + entry.mTimeStr + "]" + threadName + " [" + logLevelToString(entry.mLogLevel) + "] " + aContent + Environment.NewLine);
                }
            }
            return true;
        }

        public static bool log2Host(TLogLevel aLogLevel, string aContent, THostSoftware aHostSoftware,
            TEmbeddedSoftware aEmbeddedSoftware)
        {
            return log(aLogLevel, "[" + aHostSoftware + "][" + aEmbeddedSoftware + "] " + aContent);
        }

        public static bool setThreadName(string aThreadName)
        {
            mThreadName = aThreadName;
            return true;
        }

        public static bool setLogLevel(TLogLevel aLogLevel)
        {
            mSavingLogLevel = aLogLevel;
            return true;
        }

        /// <summary>
        /// The recent entries at or above the level, oldest first; the same objects on every call.
        /// </summary>
        public static List<TMsgCache> getRecentLog(TLogLevel aLogLevel)
        {
            lock (mLock)
            {
                return mRecentLogs.Where(x => x.mLogLevel >= (TLogLevelRef)aLogLevel).ToList();
            }
        }

        /// <summary>
        /// Takes the next message of bcs.appShowMessage: type 1 is an error, 4 a warning and any
        /// other type information. With none waiting, the level is eOff.
        /// </summary>
        public static unsafe TMsgCache getAPPshowMessageLog()
        {
            int type;
            string msg = bcclr2cs.csUse.APPgetMessage(&type);
            TLogLevelRef level = TLogLevelRef.eInfo;
            if (type == -1)
            {
                level = TLogLevelRef.eOff;
            }
            else if (type == 1)
            {
                level = TLogLevelRef.eError;
            }
            else if (type == 4)
            {
                level = TLogLevelRef.eWarn;
            }
            return new TMsgCache { mTimeStr = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"), mLogLevel = level, mMessage = msg };
        }

        public static string logLevelToString(TLogLevelRef aLogLevel)
        {
            return mLevelNames[(int)aLogLevel];
        }
    }
}
