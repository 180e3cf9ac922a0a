/*
 * Drives TVisionSystem directly through camera type 0, which reads PNG frames from the folder
 * named in VALREDEX_FRAMES. The tests cover the open and close result codes, detection of red
 * regions, the sensitivity set through DetectThread, saving and upload pictures, and the shared
 * memory layout. Each test gets a new TVisionSystem, which xUnit disposes through Dispose
 * afterwards.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using Xunit;

namespace ValreDex.Tests
{
    public class PartTests : IDisposable
    {
        /// <summary>
        /// Two filled red boxes inside the 320x240 frame; detection is expected to return exactly
        /// these rectangles.
        /// </summary>
        private static readonly Rectangle[] mTwoPeople = { new Rectangle(20, 20, 40, 100), new Rectangle(200, 50, 60, 150) };
        private readonly TVisionSystem mVision;

        public PartTests()
        {
            TestEnv.Init();
            mVision = new TVisionSystem();
        }

        public void Dispose()
        {
            mVision.Dispose();
        }

        /// <summary>
        /// The frame folder must be set before the camera opens; a result of 0 from openCamera
        /// means success.
        /// </summary>
        private void openVirtualCamera(string frames, int resolution = 0)
        {
            Environment.SetEnvironmentVariable("VALREDEX_FRAMES", frames);
            mVision.setCameraType(0);
            Assert.Equal(0, mVision.openCamera(0, "", "", "", resolution, 0));
        }

        [Fact]
        public void CameraOpensServesTheFramesAndCloses()
        {
            openVirtualCamera(TestEnv.Frames(mTwoPeople));
            Assert.True(mVision.getCameraStatus(0));
            Bitmap frame = mVision.getImage(0);
            Assert.Equal(new Size(320, 240), frame.Size);
            Assert.Equal(Color.Red.ToArgb(), frame.GetPixel(30, 30).ToArgb());
            // Opening a camera that is already open gives 1, closing gives 0 and then 1 a second
            // time, and type 1 with no IP gives 2 and leaves the camera closed.
            Assert.Equal(1, mVision.openCamera(0, "", "", "", 0, 0));

            Assert.Equal(0, mVision.closeCamera(0));
            Assert.False(mVision.getCameraStatus(0));
            Assert.Null(mVision.getImage(0));
            Assert.Equal(1, mVision.closeCamera(0));

            mVision.setCameraType(1);
            Assert.Equal(2, mVision.openCamera(0, "", "admin", "", 0, 0));
            Assert.False(mVision.getCameraStatus(0));
        }

        [Fact]
        public void DetectionBoxesEachRedRegionAndNothingOnAFrameWithout()
        {
            openVirtualCamera(TestEnv.Frames(mTwoPeople));
            TDetectePersonRes res = mVision.detectePerson(0);
            Assert.True(res.isHavePerson);
            // The results are sorted by X because the test does not depend on the order detection
            // returns.
            Assert.Equal(mTwoPeople, res.personRects.OrderBy(x => x.X));

            mVision.closeCamera(0);
            openVirtualCamera(TestEnv.Frames(new Rectangle[0]));
            res = mVision.detectePerson(0);
            Assert.False(res.isHavePerson);
            Assert.Empty(res.personRects);
        }

        [Fact]
        public void SensitivityFromTheConfigDecidesWhetherSparseRegionsCount()
        {
            Common.UserConfig.LoadConfig();
            TVisionSystem programVision = Common.VisionSystem;
            // DetectThread.setConfthresh is expected to act on the program-wide
            // Common.VisionSystem, so this test's instance is swapped in and the original is
            // restored in finally.
            Common.VisionSystem = mVision;
            try
            {
                // The width-0 box is drawn as a hollow 60x60 square, a sparse region. At 0.2 only
                // the filled box counts, and at 0.9 both count.
                openVirtualCamera(TestEnv.Frames(new[] { new Rectangle(20, 20, 40, 100), new Rectangle(200, 50, 0, 0) }));
                Common.UserConfig.GetCameraConfig(0).mConfThresh = 0.2;
                new DetectThread(0).setConfthresh();
                Assert.Single(mVision.detectePerson(0).personRects);

                Common.UserConfig.GetCameraConfig(0).mConfThresh = 0.9;
                new DetectThread(0).setConfthresh();
                Assert.Equal(2, mVision.detectePerson(0).personRects.Count);
            }
            finally
            {
                Common.VisionSystem = programVision;
            }
        }

        [Fact]
        public void SavingWritesTheFrameAndPeopleAppearingWriteOneUploadPicture()
        {
            string path = TestEnv.NewFolder();
            string uploadDir = TestEnv.NewFolder();
            // saveImage(0) writes under SaveImg/camera1, one above the camera index, as a 320x240
            // .jpg.
            mVision.setSaveImgPath(path);
            openVirtualCamera(TestEnv.Frames(mTwoPeople));

            mVision.saveImage(0);
            string saved = Directory.GetFiles(Path.Combine(path, "SaveImg", "camera1")).Single();
            Assert.Equal(".jpg", Path.GetExtension(saved));
            Assert.Equal(new Size(320, 240), Image.FromFile(saved).Size);

            mVision.setNeedUploadImg(true, uploadDir);
            // Two detections of the same two people must produce one upload picture, not one per
            // detection.
            mVision.detectePerson(0);
            mVision.detectePerson(0);
            Assert.Single(Directory.GetFiles(uploadDir, "*.jpg"));
        }

        [Fact]
        public void SharedMemoryHoldsTheFlagsAndTheTimeAndGivesTheLayerFlag()
        {
            // Lower bound for the written time, in milliseconds since the Unix epoch; the upper
            // bound allows 5000 ms.
            long before = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalMilliseconds;
            mVision.writeEnable(3, true);
            mVision.writePeople(3, true);
            mVision.writeTime(3);
            byte[] shared = TestEnv.ShareMem();
            // Each camera has a 16-byte block: the enable byte at 8+16*i, the people byte right
            // after it, and an Int64 time at 16+16*i. For camera 3 the bytes are 56 and 57 and the
            // time is at 64, which ends at byte 72, the length ShareMem reads.
            Assert.Equal(new byte[] { 1, 1 }, shared.Skip(8 + 16 * 3).Take(2));
            Assert.InRange(BitConverter.ToInt64(shared, 16 + 16 * 3), before, before + 5000);

            // Clearing the enable flag clears the people byte as well.
            mVision.writeEnable(3, false);
            Assert.Equal(new byte[] { 0, 0 }, TestEnv.ShareMem().Skip(8 + 16 * 3).Take(2));

            // Byte 0 is set to 0, yet readDetectLayerShow stays true until init(true); after that
            // it reads false, and true again once the byte is 1.
            using (FileStream file = new FileStream(Environment.GetEnvironmentVariable("VALREDEX_SHAREMEM"), FileMode.Open, FileAccess.Write, FileShare.ReadWrite))
            {
                file.WriteByte(0);
            }
            Assert.True(mVision.readDetectLayerShow());
            mVision.init(true);
            Assert.False(mVision.readDetectLayerShow());
            using (FileStream file = new FileStream(Environment.GetEnvironmentVariable("VALREDEX_SHAREMEM"), FileMode.Open, FileAccess.Write, FileShare.ReadWrite))
            {
                file.WriteByte(1);
            }
            Assert.True(mVision.readDetectLayerShow());
        }
    }
}
