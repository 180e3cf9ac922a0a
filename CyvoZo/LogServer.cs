/*
 * Shows a read-only, timestamped, colour-coded log that a background thread fills. start picks the
 * colour for type-0 messages and launches doWork. doWork polls two message sources every 5 ms and
 * hands each message to appShowMsg, which moves the work onto the UI thread to append, colour and
 * scroll. stop ends the polling thread; Dispose also calls it.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using static BCClrLib.bcclr2cs.csUse;

namespace CyvoZo
{
    public partial class LogServer : UserControl
    {
        private Thread mLogThread = null;
        private Color mDefaultColor = Color.Black;
        public LogServer(int aSceneWith = 400, int aSceneHeight = 70)
        {
            InitializeComponent();
        }
        /// <param name="aDefaultType">0:black 1:red 2:green 3:blue 4:yello 5:white</param>
        public void start(int aDefaultType = 0)
        {
            // Any value outside 0 to 5, for example 7, falls back to black.
            switch(aDefaultType)
            {
                case 0:mDefaultColor= Color.Black; break;
                case 1: mDefaultColor = Color.Red; break;
                case 2: mDefaultColor = Color.Green; break;
                case 3: mDefaultColor = Color.Blue; break;
                case 4: mDefaultColor = Color.Yellow; break;
                case 5: mDefaultColor = Color.White; break;
                default: mDefaultColor = Color.Black; break;
            }
            // A second start stops the earlier thread, and the thread ends with the process.
            stop();
            mLogThread = new Thread(doWork);
            mLogThread.IsBackground = true;
            mLogThread.Start();
        }

        public void stop()
        {
            if(mLogThread != null && mLogThread.IsAlive)
            {
                mLogThread.Abort();
            }
        }

        public void saveLogToFile(string aFilePath)
        {
            string dirPath = Path.GetDirectoryName(aFilePath);
            // For a bare name like "log.txt" the directory part is empty, so nothing is created
            // and the file goes to the current directory.
            if(!string.IsNullOrEmpty(dirPath) && !Directory.Exists(dirPath))
            {
                Directory.CreateDirectory(dirPath);
            }
            // Writes plain text only, so colours are lost; an existing file is overwritten.
            File.WriteAllText(aFilePath, richTextBox_Log.Text);
        }

        private void appShowMsg(string msg, int aType)
        {
            // BeginInvoke queues the update on the UI thread without making the polling thread
            // wait.
            this.BeginInvoke(new Action(() =>
            {
                string logMsg = DateTime.Now.ToString() + ": " + msg + "\n";
                richTextBox_Log.AppendText(logMsg);
                // Selects only the line just appended: if the text is 100 characters after
                // appending a 30-character line, characters 70 to 100 are selected.
                richTextBox_Log.Select(richTextBox_Log.Text.Length - logMsg.Length, logMsg.Length);
                // Type 0 uses the colour chosen in start; unknown types keep the current selection
                // colour.
                switch (aType)
                {
                    case  0:  richTextBox_Log.SelectionColor = mDefaultColor; break;
                    case 1: richTextBox_Log.SelectionColor = Color.Red; break;
                    case 2: richTextBox_Log.SelectionColor = Color.Green; break;
                    case 3: richTextBox_Log.SelectionColor = Color.Blue; break;
                    case 4: richTextBox_Log.SelectionColor = Color.Yellow; break;
                    case 5: richTextBox_Log.SelectionColor = Color.White; break;
                    default: break;
                }
                richTextBox_Log.SelectionStart = richTextBox_Log.Text.Length;
                richTextBox_Log.ScrollToCaret();
            }));
        }

        private unsafe void doWork()
        {
            while (true)
            {
                System.Threading.Thread.Sleep(5);
                int aType;
                string msg;
                // Each pass reads at most one message from each source.
                if (bcs.appGetMessage(out msg, out aType))
                {
                    appShowMsg(msg, aType);
                }

                int retType;
                string result = APPgetMessage(&retType);
                // A negative type means no message.
                if (retType >= 0)
                {
                    appShowMsg(result, retType);
                }
            }
        }
    }
}
