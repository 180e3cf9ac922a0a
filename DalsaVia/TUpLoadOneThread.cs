using System.IO; 
using CyvoZo;
using System.Threading;


namespace DalsaVia
{
    class TUpLoadOneThread
    {
        private string localFileName;
        private string yunFileName;

        

        /// <summary>
        /// The local file is deleted once it is uploaded; after a failure it stays for a later
        /// try.
        /// </summary>
        private void doWork() {
            try
            {

                TDalsaVia aliyun = new TDalsaVia();
                if (aliyun.uploadFile(localFileName, yunFileName))
                {
                    //删除文件
                    System.IO.File.Delete(localFileName);
                }

            }
            catch {
                bcs.outputDebugString("catch uploadOss exception(...)");
            }
        }

        /// <summary>
        /// Each call starts one new thread with no limit on how many run at once, and returns it.
        /// </summary>
        public Thread startUpload(string alocalFileName, string ayunFileName) {
            this.localFileName = alocalFileName;
            this.yunFileName = ayunFileName;

            // 创建线程
            Thread uploadOssThread = new Thread(new ThreadStart(doWork));
            uploadOssThread.Start();
            return uploadOssThread;
        }
    }
}
