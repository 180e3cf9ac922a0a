using System;
using Aliyun.OSS;

namespace DalsaVia
{
    class TDalsaVia
    {
        /// <summary>
        /// Returns true once the object is stored and public, false when a name is empty or the
        /// upload failed.
        /// </summary>
        public bool uploadFile(string localFileName, string yunFileName)
        {
            if (localFileName == "") return false;
            if (yunFileName == "") return false;

            string endpoint = "oss-cn-shanghai.aliyuncs.com";

            TAliyunOssAccount account = new TAliyunOssAccount();
            string accessKeyId = account.getAliyunAccessKeyId();
            string accessKeySecret = account.getAliyunAccessKeySecret();
            string bucketName = account.getAliyunBucketName();

            string objectName = yunFileName;

            OssClient client = new OssClient(endpoint, accessKeyId, accessKeySecret);

            // 上传文件
            try
            {
                // The object is made public-read only after a successful put; a failure of either
                // step is written to the console and returns false.
                client.PutObject(bucketName, objectName, localFileName);
                client.SetObjectAcl(bucketName, objectName, CannedAccessControlList.PublicRead);
                Console.WriteLine("Put object succeeded");
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Put object failed, {0}", ex.Message);
            }
            return false;
        }
    }
}
