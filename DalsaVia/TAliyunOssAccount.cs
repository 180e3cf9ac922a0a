using System.Configuration;

namespace DalsaVia
{
    /// <summary>
    /// The cloud storage account, read from the appSettings of the program's settings file.
    /// </summary>
    class TAliyunOssAccount
    {
        public string getAliyunAccessKeyId()
        {
            return ConfigurationManager.AppSettings["AliyunAccessKeyId"];
        }

        public string getAliyunAccessKeySecret()
        {
            return ConfigurationManager.AppSettings["AliyunAccessKeySecret"];
        }

        public string getAliyunBucketName()
        {
            return ConfigurationManager.AppSettings["AliyunBucketName"];
        }
    }
}
