/*
 * Shows recent log entries in a read-only rich text box that background loops refresh, and offers
 * static wrappers that forward logging, level and thread-name calls to TLogSystemRef. After
 * startDisplay, one loop takes messages from getAPPshowMessageLog and logs them again through log.
 * The other loop polls getRecentLog every 500 ms, adds unseen entries to a capped queue held by
 * TRtfLogList, and replaces the box's RTF on the UI thread. The queue, display level, color theme
 * and pause flag are shared between the UI-thread setters and the display loop. Colors come from a
 * fixed RTF color table with bright, dark and custom sections, and TCustomLogColor supplies the
 * custom section.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace valreVo
{
    /// <summary>
    /// 事件日志显示控制项
    /// </summary>
    public class TLogView : UserControl
    {
        public delegate void signalDoubleClick();

        /// <summary>
        /// This is a public field, not an event, so a caller assigns or replaces it. It stays null
        /// until set, and a double-click then does nothing.
        /// </summary>
        public signalDoubleClick DoubleClickSignal;
        // 
        //  这个类就是实现日志消息队列缓存的功能。
        //  在服务端接收到日志消息以后，就把 他们缓存到一个消息队列里，等该缓存队列长度到达500，也就是滚动显示的范围以后，
        //  就删除靠前的一条消息，并且把新消息添加到队列的尾部。
        private readonly TRtfLogList _mMsgCaches;

        //日志级别
        private TLogLevel _mCurDisplayLogLevel = TLogLevel.eInfo;
        //颜色主题
        private TLogColorTheme _mCurLogColorTheme;
        /// <summary>
        /// Both tasks stay null until startDisplay runs, which is why the finalizer waits on them
        /// with null-conditional calls.
        /// </summary>
        private Task _mDisplayTask;
        private Task _mLogTransferTask;

        /// <summary>
        /// It is added to Controls only in startDisplay, so until then the control shows nothing.
        /// </summary>
        private readonly RichTextBox _mRtb = new RichTextBox
        {
            Dock = DockStyle.Fill,
            ReadOnly = true
        };

        /// <summary>
        /// There is one cancellation source per loop. Each loop checks its token once per pass, so
        /// it stops only after its current sleep or Invoke returns.
        /// </summary>
        private readonly CancellationTokenSource _mDisplayTaskCancellationToken = new CancellationTokenSource();
        private readonly CancellationTokenSource _mLogTransferTaskCancellationToken = new CancellationTokenSource();

        /// <summary>
        /// While this is true, the display loop skips whole ticks: nothing is fetched, the cache is
        /// unchanged and the box keeps its text.
        /// </summary>
        private bool _mIsPauseRefresh;

        /// <summary>
        /// The same cap limits both the slice taken from getRecentLog and the size of the cache
        /// queue.
        /// </summary>
        private readonly uint _mDisplayLogNumbers;
        //日志显示的条数

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// If aDisplayLogNumbers is 0, each tick takes GetRange(Count, 0), which is empty, so
        /// nothing is ever shown.
        /// </summary>
        public TLogView(bool aShowLogLevelFlag = true, uint aDisplayLogNumbers = 500)
        {
            InitializeComponent();
            _mDisplayLogNumbers = aDisplayLogNumbers;
            _mMsgCaches = new TRtfLogList(aShowLogLevelFlag);

            _mRtb.DoubleClick += (sender, args) => DoubleClickSignal?.Invoke();
        }

        /// <summary>
        /// Cancels each loop and blocks until it has ended, transfer loop first; tasks that were
        /// never started are skipped.
        /// </summary>
        ~TLogView()
        {
            _mLogTransferTaskCancellationToken.Cancel();
            _mLogTransferTask?.Wait();

            _mDisplayTaskCancellationToken.Cancel();
            _mDisplayTask?.Wait();
        }

        /// <summary>
        /// Adds the box, then starts both polling loops as long-running tasks. Calling this again
        /// starts two more loops and replaces the stored task references.
        /// </summary>
        public void startDisplay()
        {
            Controls.Add(_mRtb);
            _mDisplayTask = Task.Factory.StartNew(displayRichTextBox, TaskCreationOptions.LongRunning);
            _mLogTransferTask = Task.Factory.StartNew(getLogMsgFromLogSystem, TaskCreationOptions.LongRunning);
        }

        /// <summary>
        /// 初始化日志存储路径和运行系统。
        /// </summary>
        public static void initSaving(String aLogFilePath)
        {
            // CreateDirectory also makes any missing parent folders, so the path passed to init
            // exists by then.
            if (!Directory.Exists(aLogFilePath))
            {
                Directory.CreateDirectory(aLogFilePath);
            }
            TLogSystemRef.init(aLogFilePath);
        }

        /// <summary>
        /// This is static, so code without a view instance can log; it returns whatever
        /// TLogSystemRef.log returns.
        /// </summary>
        public static bool log(TLogLevel aLogLevel, string aContent)
        {
            return TLogSystemRef.log(aLogLevel, aContent);
        }

        public static bool log2Host(TLogLevel aLogLevel, String aContent, THostSoftware aHostSoftware,
            TEmbeddedSoftware aEmbeddedSoftware)
        {
            return TLogSystemRef.log2Host(aLogLevel, aContent, aHostSoftware, aEmbeddedSoftware);
        }

        //Thread identify
        public static bool setThreadName(String aThreadName)
        {
            return TLogSystemRef.setThreadName(aThreadName);
        }

        /// <summary>
        /// 设置保存日志等级
        /// </summary>
        public static bool setSavingLogLevel(TLogLevel aLogLevel)
        {
            // Sets the level the log system keeps. It is separate from setDisplayLogLevel, which
            // only filters what this view fetches.
            return TLogSystemRef.setLogLevel(aLogLevel);
        }

        /// <summary>
        ///     设置显示日志等级
        /// </summary>
        public void setDisplayLogLevel(TLogLevel aLogLevel)
        {
            // The display loop reads this on its next tick and passes it to getRecentLog; entries
            // already in the cache stay on screen.
            _mCurDisplayLogLevel = aLogLevel;
        }

        /// <summary>
        ///     设置背景色
        /// </summary>
        public void setBackColor(Color aColor)
        {
            BackColor = aColor;
            _mRtb.BackColor = aColor;
        }

        /// <summary>
        ///     设置颜色主题
        /// </summary>
        public void setLogColorTheme(TLogColorTheme aTheme)
        {
            // Applied the next time RTF is built, which happens only when a new entry reaches the
            // cache, so a theme change appears with the next message.
            _mCurLogColorTheme = aTheme;
        }


        /// <summary>
        /// 设置自定义日志消息颜色
        /// </summary>
        public void setCustomLogColor(TCustomLogColor aCustomLogColor)
        {
            // The struct is copied in. Its colors fill color-table entries 13 to 19 on each
            // rebuild and are used only with eCustom.
            _mMsgCaches.mCustomLogColors = aCustomLogColor;
        }

        /// <summary>
        /// 设置页面是否停止滚动
        /// </summary>
        public void setRefreshStatus(bool aIsPauseRefresh)
        {
            _mIsPauseRefresh = aIsPauseRefresh;
        }

        /// <summary>
        /// 把光标设置到最终的位置，用于发生了鼠标左键单击事件以后。
        /// </summary>
        public void setCursorToLatest()
        {
            // Moving the caret to the end lets ScrollToCaret bring the newest line into view.
            _mRtb.SelectionStart = _mRtb.TextLength;
            _mRtb.ScrollToCaret();
        }

        /// <summary>
        /// Both polling loops end with the control; they are not waited for, as the display loop
        /// may be waiting for this thread.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _mLogTransferTaskCancellationToken.Cancel();
                _mDisplayTaskCancellationToken.Cancel();
            }
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "TLogView";
            Size = new Size(423, 184);
            ResumeLayout(false);
        }

        /// <summary>
        /// Every 500 ms this fetches entries at the display level and keeps at most
        /// _mDisplayLogNumbers of the newest. It queues those not yet cached and, if any were new,
        /// rebuilds the whole RTF and hands it to the UI thread.
        /// </summary>
        private void displayRichTextBox()
        {
            while (!_mDisplayTaskCancellationToken.Token.IsCancellationRequested)
            {
                // Because the sleep comes first, the first refresh arrives half a second after
                // startDisplay, and a cancel is noticed only after the sleep.
                Thread.Sleep(500);
                if (_mIsPauseRefresh) // 用户要求停止刷新
                {
                    continue;
                }

                // 从日志系统的主队列中获取最近一段时间内到达的日志，注意：这些日志都是经过筛选的。
                var recentLogInfos = TLogSystemRef.getRecentLog(_mCurDisplayLogLevel);
                List<TMsgCache> displayLogs;
                // Example with a cap of 500: 700 recent entries give GetRange(200, 500), the
                // newest 500, while 300 entries are used as they are.
                if (recentLogInfos.Count >= _mDisplayLogNumbers) // 检查是否超出界面最多显示能力
                {
                    displayLogs = recentLogInfos.GetRange(recentLogInfos.Count - (int)_mDisplayLogNumbers,
                        (int)_mDisplayLogNumbers).Select(x => x).ToList();
                }
                else
                {
                    displayLogs = recentLogInfos;
                }

                var lFlag = false;
                // Only entries not already in the queue are added, so an entry returned on several
                // ticks is shown once.
                foreach (var log in displayLogs.Where(isNotCached))
                {
                    // When the queue is full, the oldest entry is dropped before the new one goes
                    // in, so the count never exceeds the cap.
                    if (_mMsgCaches.mMsgCaches.Count >= _mDisplayLogNumbers)
                    {
                        _mMsgCaches.mMsgCaches.Dequeue();
                        _mMsgCaches.mMsgCaches.Enqueue(log);
                    }
                    else
                    {
                        _mMsgCaches.mMsgCaches.Enqueue(log);
                    }

                    lFlag = true;
                }

                // Invoke needs a window handle, so without one the rebuild is skipped. The entries
                // stay cached and appear with a later rebuild.
                if (!lFlag || !_mRtb.IsHandleCreated)
                {
                    continue;
                }

                string rtf = _mMsgCaches.getRtfFormatContents(_mCurLogColorTheme);
                // Invoke blocks this loop until the UI thread has run the block. Assigning Rtf
                // replaces all text, so every cached entry is redrawn, and then the caret moves to
                // the end.
                _mRtb.Invoke(new Action(() =>
                {
                    _mRtb.Rtf = rtf;
                    _mRtb.SelectionStart = _mRtb.TextLength;
                    _mRtb.ScrollToCaret();
                }));
            }
        }

        bool isNotCached(TMsgCache log)
        {
            return !_mMsgCaches.mMsgCaches.Contains(log);
        }

        /// <summary>
        /// About once a millisecond, this takes one message from getAPPshowMessageLog and passes it
        /// to log, the same entry point other callers use.
        /// </summary>
        private void getLogMsgFromLogSystem()
        {
            while (!_mLogTransferTaskCancellationToken.Token.IsCancellationRequested)
            {
                var logMsg = TLogSystemRef.getAPPshowMessageLog();
                // A message whose level is eOff is dropped instead of logged.
                if (logMsg.mLogLevel != TLogLevelRef.eOff)
                {
                    // The cast maps TLogLevelRef to TLogLevel by numeric value, so both enums must
                    // list the levels in the same order.
                    log((TLogLevel)logMsg.mLogLevel, logMsg.mMessage);
                }

                Thread.Sleep(1);
            }
        }

        /// <summary>
        /// Holds the display cache and renders it as one RTF document; the view changes the queue
        /// directly through mMsgCaches.
        /// </summary>
        private class TRtfLogList
        {
            readonly Queue<TMsgCache> _mLogList = new Queue<TMsgCache>();
            readonly bool _mShowLogLevelFlag = true;
            /// <summary>
            /// The defaults match the bright theme's six colors, and the six-argument constructor
            /// sets the timestamp color to the info color, Black.
            /// </summary>
            public TCustomLogColor mCustomLogColors = new TCustomLogColor(Color.BlueViolet, Color.DeepPink,
                Color.Black, Color.Orange, Color.Red, Color.Purple);

            public TRtfLogList(bool aShowLogLevelFlag = true)
            {
                _mShowLogLevelFlag = aShowLogLevelFlag;
            }

            /// <summary>
            /// Returns the queue itself, not a copy, so the display loop's Enqueue and Dequeue
            /// change what gets rendered.
            /// </summary>
            public Queue<TMsgCache> mMsgCaches => _mLogList;

            /// <summary>
            /// Builds a header, a one-font table and a color table with entry 0 plus 19 colors,
            /// then one paragraph per cached entry, oldest first, colored according to aColorTheme.
            /// </summary>
            public string getRtfFormatContents(TLogColorTheme aColorTheme)
            {
                var content = new StringBuilder();
                // The header declares ANSI code page 936 and default language codes, and \deff0
                // makes font 0 the default.
                content.Append("{"); //0
                content.Append("\\rtf1"); //1
                content.Append("\\ansi"); //2
                content.Append("\\ansicpg936"); //3
                content.Append("\\deff0"); //4
                content.Append("\\deflang1033"); //5
                content.Append("\\deflangfe2052"); //6
                {
                    //7
                    content.Append("{"); //8
                    // The font table holds a single font, \f0, with charset 134; its name is
                    // written as escaped bytes.
                    content.Append("\\fonttbl"); //9
                    {
                        //10
                        content.Append("{"); //11
                        content.Append("\\f0"); //12
                        content.Append("\\fnil\\fcharset134"); //13
                        content.Append("\\'cb\\'ce\\'cc\\'e5;"); //14
                        content.Append("}"); //27
                    }
                    content.Append("}"); //28
                }

                {
                    //15
                    content.Append("{"); //16
                    // The semicolon right after \colortbl leaves entry 0 as the default color, so
                    // the first RGB entry is \cf1. Each entry's position is its \cfN index, so
                    // reordering these appends changes every color.
                    content.Append("\\colortbl;"); //17  1 BlueViolet
                    content.Append($"\\red{Color.BlueViolet.R}" +
                                   $"\\green{Color.BlueViolet.G}" +
                                   $"\\blue{Color.BlueViolet.B};");
                    //bright
                    /*
                     * \cf1  BlueViolet
                     */
                    content.Append($"\\red{Color.DeepPink.R}" +
                                   $"\\green{Color.DeepPink.G}" +
                                   $"\\blue{Color.DeepPink.B};"); //18   2 DeepPink

                    /*
                     * \cf2  DeepPink
                     */

                    content.Append($"\\red{Color.Black.R}" +
                                   $"\\green{Color.Black.G}" +
                                   $"\\blue{Color.Black.B};"); //19  3 black
                    /*
                     * \cf3  Black
                     */

                    content.Append($"\\red{Color.Orange.R}" +
                                   $"\\green{Color.Orange.G}" +
                                   $"\\blue{Color.Orange.B};"); //20  4 orange
                    /*
                     * \cf4  Orange
                     */

                    content.Append($"\\red{Color.Red.R}" +
                                   $"\\green{Color.Red.G}" +
                                   $"\\blue{Color.Red.B};"); //21  5 Red
                    /*
                     * \cf5  Red
                     */

                    content.Append($"\\red{Color.Purple.R}" +
                                   $"\\green{Color.Purple.G}" +
                                   $"\\blue{Color.Purple.B};"); //22  6 Purple
                    /*
                     * \cf6  Purple
                     */
                    // dark
                    //
                    //  \cf7  Aqua
                    content.Append($"\\red{Color.Aqua.R}" +
                                   $"\\green{Color.Aqua.G}" +
                                   $"\\blue{Color.Aqua.B};");

                    /*
                     * \cf8 DeepPink
                     */
                    content.Append($"\\red{Color.DeepPink.R}" +
                                   $"\\green{Color.DeepPink.G}" +
                                   $"\\blue{Color.DeepPink.B};");
                    /*
                     * \cf9 White
                     */
                    content.Append($"\\red{Color.White.R}" +
                                   $"\\green{Color.White.G}" +
                                   $"\\blue{Color.White.B};");

                    // This is entry 10 of the dark block (7 to 12), where White at 9 serves both
                    // info text and timestamps.
                    content.Append($"\\red{Color.Orange.R}" +
                                   $"\\green{Color.Orange.G}" +
                                   $"\\blue{Color.Orange.B};");
                    /*
                     * \cf10 Orange
                     */

                    content.Append($"\\red{Color.Red.R}" +
                                   $"\\green{Color.Red.G}" +
                                   $"\\blue{Color.Red.B};");
                    /*
                     * \cf11 Red
                     */

                    content.Append($"\\red{Color.Purple.R}" +
                                   $"\\green{Color.Purple.G}" +
                                   $"\\blue{Color.Purple.B};");

                    /*
                     * \cf12 Purple
                     */
                    content.Append($"\\red{mCustomLogColors.traceLogColor.R}" +
                                   $"\\green{mCustomLogColors.traceLogColor.G}" +
                                   $"\\blue{mCustomLogColors.traceLogColor.B};");

                    // Entries 13 to 18 come from mCustomLogColors, which is read on each call, so
                    // setCustomLogColor applies at the next rebuild.
                    content.Append($"\\red{mCustomLogColors.debugLogColor.R}" +
                                   $"\\green{mCustomLogColors.debugLogColor.G}" +
                                   $"\\blue{mCustomLogColors.debugLogColor.B};");

                    content.Append($"\\red{mCustomLogColors.infoLogColor.R}" +
                                   $"\\green{mCustomLogColors.infoLogColor.G}" +
                                   $"\\blue{mCustomLogColors.infoLogColor.B};");
                    content.Append($"\\red{mCustomLogColors.warnLogColor.R}" +
                                   $"\\green{mCustomLogColors.warnLogColor.G}" +
                                   $"\\blue{mCustomLogColors.warnLogColor.B};");

                    content.Append($"\\red{mCustomLogColors.errorLogColor.R}" +
                                   $"\\green{mCustomLogColors.errorLogColor.G}" +
                                   $"\\blue{mCustomLogColors.errorLogColor.B};");

                    content.Append($"\\red{mCustomLogColors.criticalLogColor.R}" +
                                   $"\\green{mCustomLogColors.criticalLogColor.G}" +
                                   $"\\blue{mCustomLogColors.criticalLogColor.B};");

                    /*
                     * \cf13 Trace
                     * \cf14 Debug
                     * \cf15 Info
                     * \cf16 Warn
                     * \cf17 Error
                     * \cf18 Critical
                     */

                    // \cf19 is for timestamp
                    content.Append($"\\red{mCustomLogColors.timeStampColor.R}" +
                                   $"\\green{mCustomLogColors.timeStampColor.G}" +
                                   $"\\blue{mCustomLogColors.timeStampColor.B};");
                    content.Append("}"); //23
                }

                content.Append("\\viewkind4"); //24
                content.Append("\\uc1"); //25
                content.Append("\\pard"); //26
                content.Append("\\lang2052"); //27
                content.Append("\\f0"); //28
                // \fs20 is measured in half-points, so the text is 10 point.
                content.Append("\\fs20"); //29
                foreach (TMsgCache log in _mLogList)
                {
                    // Each case first writes the timestamp in its own color (entry 3, 9 or 19),
                    // then switches to the level's color.
                    switch (aColorTheme)
                    {
                        case TLogColorTheme.eBright:
                            // '[' is neither a letter nor a digit, so it ends the \cf3 control
                            // word without a space.
                            content.Append("\\cf3");
                            content.Append("[" + log.mTimeStr + "] ");

                            /*
                             * bright color theme
                             * cf1 Blueviolet
                             * cf2 deepPink
                             * cf3 Black
                             * cf4 orange
                             * cf5 Red
                             * cf6 Purple
                             */
                            switch (log.mLogLevel)
                            {
                                // A level not listed here, such as eOff, adds no color word, so
                                // the message keeps the timestamp color.
                                case TLogLevelRef.eTrace:
                                    content.Append("\\cf1");
                                    break;
                                case TLogLevelRef.eDebug:
                                    content.Append("\\cf2");
                                    break;
                                case TLogLevelRef.eInfo:
                                    content.Append("\\cf3");
                                    break;
                                case TLogLevelRef.eWarn:
                                    content.Append("\\cf4");
                                    break;
                                case TLogLevelRef.eError:
                                    content.Append("\\cf5");
                                    break;
                                case TLogLevelRef.eCritical:
                                    content.Append("\\cf6");
                                    break;
                            }

                            break;
                        case TLogColorTheme.eDark:
                            content.Append("\\cf9");
                            content.Append("[" + log.mTimeStr + "] ");
                            /*
                             * dark theme color definition.
                             * 
                             * \cf7 Aqua
                             * \cf8 deepPink
                             * \cf9 White
                             * \cf10 orange
                             * \cf11 Red
                             * \cf12 Purple
                             */
                            switch (log.mLogLevel)
                            {
                                case TLogLevelRef.eTrace:
                                    content.Append("\\cf7");
                                    break;
                                case TLogLevelRef.eDebug:
                                    content.Append("\\cf8");
                                    break;
                                case TLogLevelRef.eInfo:
                                    content.Append("\\cf9");
                                    break;
                                case TLogLevelRef.eWarn:
                                    content.Append("\\cf10");
                                    break;
                                case TLogLevelRef.eError:
                                    content.Append("\\cf11");
                                    break;
                                case TLogLevelRef.eCritical:
                                    content.Append("\\cf12");
                                    break;
                            }

                            break;
                        case TLogColorTheme.eCustom:
                            // The custom theme's timestamp uses entry 19, taken from
                            // timeStampColor.
                            content.Append("\\cf19");
                            content.Append("[" + log.mTimeStr + "] ");
                            switch (log.mLogLevel)
                            {
                                case TLogLevelRef.eTrace:
                                    content.Append("\\cf13");
                                    break;
                                case TLogLevelRef.eDebug:
                                    content.Append("\\cf14");
                                    break;
                                case TLogLevelRef.eInfo:
                                    content.Append("\\cf15");
                                    break;
                                case TLogLevelRef.eWarn:
                                    content.Append("\\cf16");
                                    break;
                                case TLogLevelRef.eError:
                                    content.Append("\\cf17");
                                    break;
                                case TLogLevelRef.eCritical:
                                    content.Append("\\cf18");
                                    break;
                            }

                            break;
                    }

                    // A space ends the level color's control word, so a message that follows it
                    // at once keeps a leading digit or space.
                    content.Append(" ");
                    if (_mShowLogLevelFlag)
                    {
                        content.Append("[");
                        content.Append(TLogSystemRef.logLevelToString(log.mLogLevel) + "] ");
                    }

                    string formatLogMessage = log.mMessage;
                    // Backslashes are doubled first; doing it after the brace steps would also
                    // double the escapes added there. Example: a{b}\c becomes a\{b\}\\c.
                    formatLogMessage = formatLogMessage.Replace("\\", "\\\\");
                    formatLogMessage = formatLogMessage.Replace("{", "\\{");
                    formatLogMessage = formatLogMessage.Replace("}", "\\}");
                    // Only CR LF pairs become paragraph breaks; a lone CR or LF stays in the text.
                    formatLogMessage = formatLogMessage.Replace("\r\n", "\\par ");
                    // Each character above 127 is written as \uN? (N its signed 16-bit value), so
                    // a reader that takes the RTF as ASCII still shows Chinese text.
                    foreach (char c in formatLogMessage)
                    {
                        content.Append(c > 127 ? "\\u" + (short)c + "?" : c.ToString());
                    }
                    content.Append("\\par");
                }

                content.Append("}"); //24
                return content.ToString();
            }
        }
    }

    /// <summary>
    /// Used only by the eCustom theme: one color per level plus the timestamp color.
    /// </summary>
    public struct TCustomLogColor
    {
        public Color traceLogColor;
        public Color debugLogColor;
        public Color infoLogColor;
        public Color warnLogColor;
        public Color errorLogColor;
        public Color criticalLogColor;

        public Color timeStampColor;

        public TCustomLogColor(Color aTraceLogColor, Color aDebugLogColor, Color aInfoLogColor, Color aWarnLogColor,
            Color aErrorLogColor, Color aCriticalLogColor)
        {
            traceLogColor = aTraceLogColor;
            debugLogColor = aDebugLogColor;
            infoLogColor = aInfoLogColor;
            warnLogColor = aWarnLogColor;
            errorLogColor = aErrorLogColor;
            criticalLogColor = aCriticalLogColor;
            // Without an explicit timestamp color, timestamps share the info color.
            timeStampColor = infoLogColor;
        }

        public TCustomLogColor(Color aTraceLogColor, Color aDebugLogColor, Color aInfoLogColor, Color aWarnLogColor,
            Color aErrorLogColor, Color aCriticalLogColor, Color aTimeStampColor)
        {
            traceLogColor = aTraceLogColor;
            debugLogColor = aDebugLogColor;
            infoLogColor = aInfoLogColor;
            warnLogColor = aWarnLogColor;
            errorLogColor = aErrorLogColor;
            criticalLogColor = aCriticalLogColor;
            timeStampColor = aTimeStampColor;
        }
    }
}
