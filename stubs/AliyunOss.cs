// Stand-in for the Aliyun OSS SDK (no package of it is served here), with the members that
// TDalsaVia calls. Objects are stored as files under a local folder, not in the cloud: the folder
// named by VALREDEX_OSS, else ValreDex.oss in the temp folder.
using System;
using System.IO;

namespace Aliyun.OSS
{
    public enum CannedAccessControlList
    {
        PublicRead
    }

    public class OssClient
    {
        private readonly string mRoot;

        public OssClient(string endpoint, string accessKeyId, string accessKeySecret)
        {
            mRoot = Environment.GetEnvironmentVariable("VALREDEX_OSS");
            if (string.IsNullOrEmpty(mRoot))
            {
                mRoot = Path.Combine(Path.GetTempPath(), "ValreDex.oss");
            }
        }

        private string objectPath(string bucketName, string key)
        {
            return Path.Combine(mRoot, bucketName, key);
        }

        /// <summary>
        /// Stores a copy of the file as [root]/[bucket]/[key].
        /// </summary>
        public void PutObject(string bucketName, string key, string fileToUpload)
        {
            if (!File.Exists(fileToUpload))
            {
                throw new FileNotFoundException("The file to upload does not exist", fileToUpload);
            }
            string path = objectPath(bucketName, key);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.Copy(fileToUpload, path, true);
        }

        /// <summary>
        /// Records the ACL beside the object, as [key].acl.
        /// </summary>
        public void SetObjectAcl(string bucketName, string key, CannedAccessControlList acl)
        {
            string path = objectPath(bucketName, key);
            if (!File.Exists(path))
            {
                throw new InvalidOperationException("NoSuchKey: " + key);
            }
            File.WriteAllText(path + ".acl", acl.ToString());
        }
    }
}
