using System;
using Aliyun.OSS;

namespace DalsaVia
{
    class TDalsaVia
    {
        /// <summary>
        /// Always returns false, whether or not the upload worked, so callers cannot use the
        /// result.
        /// </summary>
        public bool uploadFile(string localFileName, string yunFileName)
        {
            if (localFileName == "") return false;
            if (localFileName == "") return false;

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
                // step is only written to the console.
                client.PutObject(bucketName, objectName, localFileName);
                client.SetObjectAcl(bucketName, objectName, CannedAccessControlList.PublicRead);
                Console.WriteLine("Put object succeeded");
            }
            catch (Exception ex)
            {
                Console.WriteLine("Put object failed, {0}", ex.Message);
            }
            return false;
        }
    }
}
