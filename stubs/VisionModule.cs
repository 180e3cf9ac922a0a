// Stand-in for the native vision module that TVisionSystem wraps: the cameras (devices), the
// person detectors (a neural network) and the shared-memory block that a host program reads.
// Cameras serve image files from VALREDEX_FRAMES, or a grey frame; the detector reports red
// regions; the shared memory is a mapped file. See the README for the details and the layout.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Linq;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential)]
public struct TCamera
{
    public int mHandle;
    // Byte offset 4: TVisionSystem.setCameraType writes here (0 virtual, 1 Dahua, 2 Hik).
    public int mCameraType;
}

[StructLayout(LayoutKind.Sequential)]
public struct TSaveImg
{
    public int mHandle;
}

[StructLayout(LayoutKind.Sequential)]
public struct TPersonDetecte
{
    public int mHandle;
    public double mConfidence;
}

/// <summary>
/// Byte 0 is the host's (nonzero: show the detection layer); camera i's TShareSlot starts at byte
/// 8 + 16 * i.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 72)]
public struct TShareMem
{
    [FieldOffset(0)] public byte mShowDetectLayer;
}

[StructLayout(LayoutKind.Explicit, Size = 16)]
public struct TShareSlot
{
    [FieldOffset(0)] public byte mEnable;
    [FieldOffset(1)] public byte mPeople;
    // Milliseconds since 1970-01-01 UTC, little-endian.
    [FieldOffset(8)] public long mTime;
}

public static unsafe class Module1
{
    private class CameraSlot
    {
        public bool mIsOpen;
        public string[] mFiles;
        public int mResolution;
        public DateTime mOpenTime;
        public long mFrameNo = -1;
        public Bitmap mFrame;
    }

    private class DetectCache
    {
        public Bitmap mFrame;
        public double mConfidence;
        public Rectangle[] mResult;
    }

    private static readonly Dictionary<int, object> mObjects = new Dictionary<int, object>();
    private static readonly Dictionary<IntPtr, MemoryMappedViewAccessor> mShareViews = new Dictionary<IntPtr, MemoryMappedViewAccessor>();
    private static int mNextHandle;
    private static int mLanguage;

    private static int add(object aState)
    {
        lock (mObjects)
        {
            mObjects[++mNextHandle] = aState;
            return mNextHandle;
        }
    }

    private static T get<T>(int aHandle)
    {
        lock (mObjects)
        {
            return (T)mObjects[aHandle];
        }
    }

    private static T* alloc<T>(int aHandle) where T : unmanaged
    {
        T* p = (T*)Marshal.AllocHGlobal(sizeof(T));
        *p = default(T);
        *(int*)p = aHandle;
        return p;
    }

    private static void free(void* p)
    {
        lock (mObjects)
        {
            mObjects.Remove(*(int*)p);
        }
        Marshal.FreeHGlobal((IntPtr)p);
    }

    public static TCamera* createCamera()
    {
        CameraSlot[] slots = new CameraSlot[4];
        for (int i = 0; i < slots.Length; i++)
        {
            slots[i] = new CameraSlot();
        }
        return alloc<TCamera>(add(slots));
    }

    public static TSaveImg* createSaveImg()
    {
        return alloc<TSaveImg>(add(new string[1]));
    }

    public static TPersonDetecte* createPersonDetecte()
    {
        TPersonDetecte* p = alloc<TPersonDetecte>(add(new DetectCache()));
        p->mConfidence = 0.3;
        return p;
    }

    /// <summary>
    /// Maps the file named by VALREDEX_SHAREMEM, else ValreDex.sharemem in the temp folder.
    /// </summary>
    public static TShareMem* createShareMem()
    {
        string path = Environment.GetEnvironmentVariable("VALREDEX_SHAREMEM");
        if (string.IsNullOrEmpty(path))
        {
            path = Path.Combine(Path.GetTempPath(), "ValreDex.sharemem");
        }
        using (FileStream file = new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite))
        {
            if (file.Length < sizeof(TShareMem))
            {
                file.SetLength(sizeof(TShareMem));
            }
        }
        MemoryMappedViewAccessor view = MemoryMappedFile.CreateFromFile(path, FileMode.Open, null, sizeof(TShareMem)).CreateViewAccessor(0, sizeof(TShareMem));
        byte* p = null;
        view.SafeMemoryMappedViewHandle.AcquirePointer(ref p);
        p += view.PointerOffset;
        lock (mShareViews)
        {
            mShareViews[(IntPtr)p] = view;
        }
        return (TShareMem*)p;
    }

    public static void loadMsgStrByLanguage(int aLan)
    {
        mLanguage = aLan;
    }

    /// <summary>
    /// Returns 0 opened, 1 already open, 2 login failed, 3 play failed.
    /// </summary>
    public static int openCamera(TCamera* aCamera, int aIdx, string aIP, string aAccount, string aPassword, int aResolution, int aAgreementType)
    {
        if (aIdx < 0 || aIdx > 3)
        {
            return 3;
        }
        CameraSlot slot = get<CameraSlot[]>(aCamera->mHandle)[aIdx];
        lock (slot)
        {
            if (slot.mIsOpen)
            {
                return 1;
            }
            string[] parts = (aIP ?? "").Split('.');
            if ((aCamera->mCameraType == 1 || aCamera->mCameraType == 2) && (parts.Length != 4 || !parts.All(x => byte.TryParse(x, out _))))
            {
                return 2;
            }
            string folder = Environment.GetEnvironmentVariable("VALREDEX_FRAMES");
            string[] files = null;
            if (!string.IsNullOrEmpty(folder))
            {
                string cameraFolder = Path.Combine(folder, "camera" + (aIdx + 1));
                if (Directory.Exists(cameraFolder))
                {
                    folder = cameraFolder;
                }
                string[] imageTypes = { ".jpg", ".png", ".bmp" };
                files = Directory.Exists(folder) ? Directory.GetFiles(folder).Where(x => imageTypes.Contains(Path.GetExtension(x).ToLowerInvariant())).OrderBy(x => x, StringComparer.Ordinal).ToArray() : new string[0];
                if (files.Length == 0)
                {
                    return 3;
                }
            }
            slot.mFiles = files;
            slot.mResolution = aResolution;
            slot.mOpenTime = DateTime.Now;
            slot.mFrameNo = -1;
            slot.mIsOpen = true;
            return 0;
        }
    }

    /// <summary>
    /// Returns 0 closed, 1 already closed, 2 close failed.
    /// </summary>
    public static int closeCamera(TCamera* aCamera, int aIdx)
    {
        if (aIdx < 0 || aIdx > 3)
        {
            return 2;
        }
        CameraSlot slot = get<CameraSlot[]>(aCamera->mHandle)[aIdx];
        lock (slot)
        {
            if (!slot.mIsOpen)
            {
                return 1;
            }
            slot.mIsOpen = false;
            slot.mFrame = null;
            return 0;
        }
    }

    public static bool getCameraStatus(TCamera* aCamera, int aIdx)
    {
        return get<CameraSlot[]>(aCamera->mHandle)[aIdx].mIsOpen;
    }

    public static void closeAllCameras(TCamera* aCamera)
    {
        for (int i = 0; i < 4; i++)
        {
            closeCamera(aCamera, i);
        }
    }

    /// <summary>
    /// The frame of the moment, ten a second; the same object until the next one. Call under the
    /// slot's lock.
    /// </summary>
    private static Bitmap currentFrame(CameraSlot aSlot, int aIdx)
    {
        if (!aSlot.mIsOpen)
        {
            return null;
        }
        long frameNo = (long)(DateTime.Now - aSlot.mOpenTime).TotalMilliseconds / 100;
        if (frameNo == aSlot.mFrameNo)
        {
            return aSlot.mFrame;
        }
        Bitmap full;
        if (aSlot.mFiles != null)
        {
            using (Image image = Image.FromFile(aSlot.mFiles[frameNo % aSlot.mFiles.Length]))
            {
                full = new Bitmap(image);
            }
        }
        else
        {
            full = new Bitmap(1280, 720);
            using (Graphics g = Graphics.FromImage(full))
            using (Font font = new Font(FontFamily.GenericSansSerif, 40))
            {
                g.Clear(Color.Gray);
                string name = mLanguage == 1 ? "相机" : "Camera ";
                g.DrawString(name + (aIdx + 1) + "  " + DateTime.Now.ToString("HH:mm:ss.f"), font, Brushes.White, 40, 40);
            }
        }
        // Resolution 0 is the full size, 1 two thirds, 2 and 3 half.
        double scale = aSlot.mResolution == 1 ? 2.0 / 3 : (aSlot.mResolution == 2 || aSlot.mResolution == 3) ? 0.5 : 1;
        aSlot.mFrame = scale == 1 ? full : new Bitmap(full, (int)(full.Width * scale), (int)(full.Height * scale));
        aSlot.mFrameNo = frameNo;
        return aSlot.mFrame;
    }

    public static Bitmap getImage(TCamera* aCamera, int aIdx)
    {
        CameraSlot slot = get<CameraSlot[]>(aCamera->mHandle)[aIdx];
        lock (slot)
        {
            Bitmap frame = currentFrame(slot, aIdx);
            return frame == null ? null : new Bitmap(frame);
        }
    }

    public static void setConfidence(TPersonDetecte* aDetector, double aConfidence)
    {
        aDetector->mConfidence = aConfidence;
    }

    /// <summary>
    /// Each 4-connected region of strongly red pixels (R at least 200, G and B at most 80) of at
    /// least 50 pixels is a person, scored as its pixels over its bounding box's; regions scoring
    /// under the confidence don't count.
    /// </summary>
    public static Rectangle[] detectePerson(TPersonDetecte* aDetector, TCamera* aCamera, int aIdx)
    {
        DetectCache cache = get<DetectCache>(aDetector->mHandle);
        CameraSlot slot = get<CameraSlot[]>(aCamera->mHandle)[aIdx];
        lock (slot)
        {
            Bitmap frame = currentFrame(slot, aIdx);
            if (frame == null)
            {
                return new Rectangle[0];
            }
            if (cache.mFrame == frame && cache.mConfidence == aDetector->mConfidence)
            {
                return cache.mResult;
            }
            int w = frame.Width, h = frame.Height;
            bool[] red = new bool[w * h];
            BitmapData data = frame.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            for (int y = 0; y < h; y++)
            {
                byte* row = (byte*)data.Scan0 + y * data.Stride;
                for (int x = 0; x < w; x++)
                {
                    red[y * w + x] = row[x * 4 + 2] >= 200 && row[x * 4 + 1] <= 80 && row[x * 4] <= 80;
                }
            }
            frame.UnlockBits(data);

            List<Rectangle> result = new List<Rectangle>();
            Stack<int> stack = new Stack<int>();
            for (int start = 0; start < red.Length; start++)
            {
                if (!red[start])
                {
                    continue;
                }
                red[start] = false;
                stack.Push(start);
                int count = 0, left = w, top = h, right = 0, bottom = 0;
                while (stack.Count > 0)
                {
                    int p = stack.Pop();
                    int x = p % w, y = p / w;
                    count++;
                    left = Math.Min(left, x);
                    right = Math.Max(right, x);
                    top = Math.Min(top, y);
                    bottom = Math.Max(bottom, y);
                    pushRed(red, stack, x > 0 ? p - 1 : -1);
                    pushRed(red, stack, x < w - 1 ? p + 1 : -1);
                    pushRed(red, stack, p - w);
                    pushRed(red, stack, p + w);
                }
                Rectangle box = new Rectangle(left, top, right - left + 1, bottom - top + 1);
                if (count >= 50 && (double)count / (box.Width * box.Height) >= aDetector->mConfidence)
                {
                    result.Add(box);
                }
            }
            cache.mFrame = frame;
            cache.mConfidence = aDetector->mConfidence;
            cache.mResult = result.ToArray();
            return cache.mResult;
        }
    }

    /// <summary>
    /// Takes pixel n into the region being filled when it is red and not taken yet.
    /// </summary>
    private static void pushRed(bool[] aRed, Stack<int> aStack, int n)
    {
        if (n >= 0 && n < aRed.Length && aRed[n])
        {
            aRed[n] = false;
            aStack.Push(n);
        }
    }

    public static void setSaveImgPath(TSaveImg* aSaveImg, string aPath)
    {
        get<string[]>(aSaveImg->mHandle)[0] = aPath;
    }

    /// <summary>
    /// Saves camera idx's current frame under [path]/SaveImg/camera[idx + 1]/.
    /// </summary>
    public static bool saveImage(TSaveImg* aSaveImg, TCamera* aCamera, int aIdx)
    {
        string path = get<string[]>(aSaveImg->mHandle)[0];
        return saveImage(aCamera, aIdx, Path.Combine(path, "SaveImg", "camera" + (aIdx + 1)));
    }

    /// <summary>
    /// Saves camera idx's current frame into the folder as a .jpg named by its time to the
    /// millisecond. It is written under another name first, so a reader of .jpg files never sees
    /// half a file.
    /// </summary>
    public static bool saveImage(TCamera* aCamera, int aIdx, string aDir)
    {
        CameraSlot slot = get<CameraSlot[]>(aCamera->mHandle)[aIdx];
        lock (slot)
        {
            Bitmap frame = currentFrame(slot, aIdx);
            if (frame == null)
            {
                return false;
            }
            Directory.CreateDirectory(aDir);
            string fileName = Path.Combine(aDir, DateTime.Now.ToString("yyyyMMdd-HHmmss-fff"));
            frame.Save(fileName + ".part", ImageFormat.Jpeg);
            File.Delete(fileName + ".jpg");
            File.Move(fileName + ".part", fileName + ".jpg");
            return true;
        }
    }

    private static TShareSlot* slotOf(TShareMem* aShareMem, int aIdx)
    {
        return (TShareSlot*)((byte*)aShareMem + 8) + aIdx;
    }

    public static void writeEnable(TShareMem* aShareMem, int aIdx, bool aEnable)
    {
        slotOf(aShareMem, aIdx)->mEnable = (byte)(aEnable ? 1 : 0);
    }

    public static void writePeople(TShareMem* aShareMem, int aIdx, bool aIsHave)
    {
        slotOf(aShareMem, aIdx)->mPeople = (byte)(aIsHave ? 1 : 0);
    }

    public static void writeTime(TShareMem* aShareMem, int aIdx)
    {
        slotOf(aShareMem, aIdx)->mTime = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalMilliseconds;
    }

    public static void deleteCamera(TCamera* aCamera, uint aFlags)
    {
        free(aCamera);
    }

    public static void deletePersonDetecte(TPersonDetecte* aDetector, uint aFlags)
    {
        free(aDetector);
    }

    public static void deleteShareMem(TShareMem* aShareMem, uint aFlags)
    {
        MemoryMappedViewAccessor view;
        lock (mShareViews)
        {
            view = mShareViews[(IntPtr)aShareMem];
            mShareViews.Remove((IntPtr)aShareMem);
        }
        view.SafeMemoryMappedViewHandle.ReleasePointer();
        view.Dispose();
    }
}
