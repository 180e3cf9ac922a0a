/*
 * Tests TAliyunOssManager: the per-key upload permission with its cache messages, single-file
 * uploads and a watched upload folder. The constructor points VALREDEX_OSS at a new local folder,
 * and storedPictures reads the month folder under test-bucket/ValreDex/ExtraNet there. The
 * manager's progress messages are read back from the shared bcs message queue.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CyvoZo;
using DalsaVia;
using Xunit;

namespace ValreDex.Tests
{
    /// <summary>
    /// These need the hosts lines and the permission server of the README.
    /// </summary>
    public class DalsaViaTests
    {
        private readonly string mOss;

        public DalsaViaTests()
        {
            TestEnv.Init();
            // xUnit creates a new instance for each test, so every test gets an empty storage
            // folder and storedPictures counts start at zero.
            mOss = TestEnv.NewFolder();
            Environment.SetEnvironmentVariable("VALREDEX_OSS", mOss);
        }

        /// <summary>
        /// Drains the whole shared queue and returns the texts oldest first, dropping the types.
        /// </summary>
        private static List<string> takeMessages()
        {
            List<string> messages = new List<string>();
            while (bcs.appGetMessage(out string msg, out _))
            {
                messages.Add(msg);
            }
            return messages;
        }

        private string[] storedPictures()
        {
            string folder = Path.Combine(mOss, "test-bucket", "ValreDex", "ExtraNet", DateTime.Now.ToString("yyyyMM"));
            return Directory.Exists(folder) ? Directory.GetFiles(folder, "*.jpg") : new string[0];
        }

        [Fact]
        public void PermissionFollowsTheServerTableAndASecondAskIsCached()
        {
            TAliyunOssManager manager = new TAliyunOssManager();
            // The queue is drained first so the comparison below sees only this test's four
            // messages, in order; the repeated ask for ValreDex produces the cached-permission
            // message.
            takeMessages();
            Assert.True(manager.getUploadPermission("ValreDex"));
            Assert.False(manager.getUploadPermission("ValreDexRefused"));
            Assert.True(manager.getUploadPermission("ValreDex"));
            Assert.Equal(new[]
            {
                "checkNetwork 外网",
                "ValreDex第一次获取此关键字的权限，为true",
                "ValreDexRefused第一次获取此关键字的权限，为false",
                "ValreDex已获取此关键字的权限，为true"
            }, takeMessages());
        }

        [Fact]
        public void UploadFileStoresThePublicPictureAndDeletesTheLocalOne()
        {
            string file = Path.Combine(TestEnv.NewFolder(), "picture.jpg");
            File.WriteAllText(file, "picture");
            Assert.True(new TAliyunOssManager().uploadFile(file, "ValreDex"));
            // The local file is deleted after the upload, not during the call, so the test waits
            // for it.
            Assert.True(TestEnv.WaitFor(() => !File.Exists(file)));

            string stored = storedPictures().Single();
            // The stored name is the upload time as yyyy-MM-dd-HH-mm-ss, and a ".acl" file next to
            // it holds the access setting.
            Assert.Matches(@"^\d{4}-\d{2}-\d{2}-\d{2}-\d{2}-\d{2}\.jpg$", Path.GetFileName(stored));
            Assert.Equal("picture", File.ReadAllText(stored));
            Assert.Equal("PublicRead", File.ReadAllText(stored + ".acl"));
            Assert.False(new TAliyunOssManager().uploadFile(file, "ValreDexRefused"));

            // A picture whose upload fails, here to storage that can't be written, stays.
            string storage = Path.Combine(TestEnv.NewFolder(), "storage");
            // An ordinary file at the storage path makes writing below it fail. uploadFile still
            // returns true, and after half a second the local picture must still exist.
            File.WriteAllText(storage, "");
            Environment.SetEnvironmentVariable("VALREDEX_OSS", storage);
            File.WriteAllText(file, "picture");
            Assert.True(new TAliyunOssManager().uploadFile(file, "ValreDex"));
            TestEnv.WaitFor(() => false, 500);
            Assert.True(File.Exists(file));
        }

        [Fact]
        public void UploadDirSendsEachJpgPutIntoTheFolderAndEmptiesIt()
        {
            string dir = TestEnv.NewFolder();
            File.WriteAllText(Path.Combine(dir, "a.jpg"), "a");
            File.WriteAllText(Path.Combine(dir, "note.txt"), "not a picture");
            // Only .jpg files are taken. b.jpg is written after the first upload, so the folder
            // must be watched continuously, while note.txt stays in place.
            new TAliyunOssManager().setUploadDir(dir, "ValreDex");
            Assert.True(TestEnv.WaitFor(() => storedPictures().Length == 1));
            File.WriteAllText(Path.Combine(dir, "b.jpg"), "b");

            Assert.True(TestEnv.WaitFor(() => Directory.GetFiles(dir, "*.jpg").Length == 0 && storedPictures().Length == 2));
            Assert.Equal(new[] { "a", "b" }, storedPictures().Select(File.ReadAllText).OrderBy(x => x));
            Assert.True(File.Exists(Path.Combine(dir, "note.txt")));
        }
    }
}
