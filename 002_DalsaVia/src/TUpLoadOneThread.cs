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
        /// The local file is deleted right after the upload call, even when the upload failed,
        /// because uploadFile swallows its errors.
        /// </summary>
        private void doWork() {
            try
            {

                TDalsaVia aliyun = new TDalsaVia();
                aliyun.uploadFile(localFileName, yunFileName);

                //删除文件
                System.IO.File.Delete(localFileName);

            }
            catch {
                bcs.outputDebugString("catch uploadOss exception(...)");
            }
        }

        /// <summary>
        /// Each call starts one new thread with no limit on how many run at once.
        /// </summary>
        public void startUpload(string alocalFileName, string ayunFileName) {
            this.localFileName = alocalFileName;
            this.yunFileName = ayunFileName;

            // 创建线程
            Thread uploadOssThread = new Thread(new ThreadStart(doWork));
            uploadOssThread.Start();
            
        }
    }
}
