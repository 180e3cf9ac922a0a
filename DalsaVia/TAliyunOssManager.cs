using System.Collections.Generic;
using System.Threading;
using CyvoZo;
using System.Collections.Concurrent;


// 批量文件上传的时候，如果不打开阿里云，却有请求权限，这样子会造成检查外网状态，检查权限，这些请求没必要发，返回即可。
namespace DalsaVia
{
    public class TAliyunOssManager
    {
        private TEnumNetworkStatus mNetworkStatus;
        private bool mHaveCheckNet=false;
        TUploadPermission mPermission = new TUploadPermission();
        TCheckNetworkStatus mCheckNetworkStatus = new TCheckNetworkStatus();
        TDalsaVia mDalsaVia = new TDalsaVia();

        private ConcurrentQueue<string> m_dirUploadFileList=new ConcurrentQueue<string>();

        private bool m_uploadDirThreadRunning = false;

        // The upload threads started by the folder loop that may still run.
        private List<Thread> m_dirUploadThreads = new List<Thread>();

        //公开的方法，判断相关参数，调用线程上传文件
        public bool uploadFile(string localFileName, string key) {
            if(!getUploadPermission(key)){
                return false;
            }

            // If the network status is neither external nor internal, the cloud name comes back
            // empty.
            string yunFileName = createYunFileName(localFileName, key);

            // 创建线程上传文件
            TUpLoadOneThread aUpLoadOneThread = new TUpLoadOneThread();
            aUpLoadOneThread.startUpload(localFileName, yunFileName);
            return true;
        }

        // 创建线程，不停的上传文件
        string mDir;
        string mKey;
        /// <summary>
        /// Each call replaces the folder and key the running loop reads, so a later call redirects
        /// it without starting a second thread.
        /// </summary>
        public void setUploadDir(string dir, string key) {
            this.mDir = dir;
            this.mKey = key;
            // The running flag is set before the thread starts, so a second call at once starts
            // no second loop. The loop ends with the process.
            if (this.m_uploadDirThreadRunning == false)
            {
                this.m_uploadDirThreadRunning = true;
                // 创建线程轮询上传文件
                Thread uploadThread = new Thread(new ThreadStart(doUploadThreadWork));
                uploadThread.IsBackground = true;
                uploadThread.Start();
            }
        }

        public bool getUploadPermission(string key) {// 上传图片到阿里云要各种检查，下载图片不用这个方法
            // 判断是否先要检查网络
            if (!mHaveCheckNet) {
                mNetworkStatus = mCheckNetworkStatus.checkNetwork();
                mHaveCheckNet = true;
            }

            if (mNetworkStatus == TEnumNetworkStatus.eOutline)
            {
                return false;
            }

            // 判断是否可以上传
            if (!mPermission.getPermission(key)) {
                return false;
            }

            return true;
        }

        // 创建一个阿里云的文件名
        private string createYunFileName(string srcFileName, string key) {
            // The cloud name is key/ExtraNet or key/FsNet, then date and time joined, then a
            // millisecond value plus the original extension.
            string curDate = bcs.getCurrentTime(3);
            string curTime = bcs.getCurrentTime(4);
            string ms = bcs.getCurrentTime(5);
            string curMsec = bcs.getCurrentTime(1);
            //获取文件后缀，key/yyyymmdd/hhmmsszz/YYYY.jpg
            string ext = System.IO.Path.GetExtension(srcFileName);

            // Repeats the one-time probe so a name can be built even when no permission check ran
            // first.
            if (!mHaveCheckNet)
            {
                mNetworkStatus = mCheckNetworkStatus.checkNetwork();
                mHaveCheckNet = true;
            }


            if ( mNetworkStatus == TEnumNetworkStatus.eExtraNet ) { 
                return key+"/ExtraNet/"+ curDate + curTime + "/" + curMsec + ext;
            }

            if (mNetworkStatus == TEnumNetworkStatus.eFsNet) {
                return key + "/FsNet/" + curDate + curTime + "/" + curMsec + ext;
            }

            return "";

        }


        private void doUploadThreadWork()
        {
            bcs.appShowMessage("上传图片线程启动");
            m_uploadDirThreadRunning = true;

            // 首先要获取上传权限
            if (!this.getUploadPermission(mKey))
            {
                bcs.appShowMessage("上传图片线程已停止");
                m_uploadDirThreadRunning = false;
                return;
            }

            // The loop never ends once permission is granted; it checks the folder about once a
            // second.
            while (true)
            {
                Thread.Sleep(1000);// 休眠1秒
                // The folder is rescanned only after the queue is empty and the uploads started
                // from it have ended, as a file stays in the folder while it uploads; only one file
                // is sent per pass, so at most about one upload starts each second.
                m_dirUploadThreads.RemoveAll(x => !x.IsAlive);
                if (m_dirUploadFileList.Count == 0 && m_dirUploadThreads.Count == 0) { // 创建一个新的上传列表
                    List<string> fileList = bcs.getFileList(mDir, ".jpg", false);
                    for (int i = 0; i < fileList.Count; i++) { 
                        m_dirUploadFileList.Enqueue(fileList[i]);
                    }
                }

                if (m_dirUploadFileList.Count > 0)
                {// 创建一个文件传输线程
                    string localFileName;
                    m_dirUploadFileList.TryDequeue( out localFileName);

                    string yunFileName = createYunFileName(localFileName, mKey);
                    TUpLoadOneThread aUpLoadOneThread = new TUpLoadOneThread();
                    m_dirUploadThreads.Add(aUpLoadOneThread.startUpload(localFileName, yunFileName));
                }


            }


        }


    }
}
