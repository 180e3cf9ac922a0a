/*
 * Wraps native camera, image-saving, person-detection and shared-memory objects, all created
 * through Module1, in one disposable managed class. The constructor creates every native object,
 * and the public methods pass a camera index through to them. `detectePerson` sends a frame from
 * the camera object to one of four detectors and keeps the last result for each camera. That
 * result decides when a frame is saved for upload. After most native calls, `GC.KeepAlive` keeps
 * this instance reachable until the call has returned.
 */
using System.Runtime.InteropServices;

public class TVisionSystem : System.IDisposable
{
    /// <summary>
    /// Creates one camera object, one image saver, four detectors (one for each camera index 0–3)
    /// and one shared-memory object. They live until releaseResources runs.
    /// </summary>
    public TVisionSystem()
    {
        unsafe
        {
            mCamera = Module1.createCamera();
            mSaveImg = Module1.createSaveImg();
            mDetectePerson0 = Module1.createPersonDetecte();
            mDetectePerson1 = Module1.createPersonDetecte();
            mDetectePerson2 = Module1.createPersonDetecte();
            mDetectePerson3 = Module1.createPersonDetecte();
            mShareMM = Module1.createShareMem();
        }
    }

    /// <summary>
    /// Native objects are freed only when disposing is true. The false path does nothing, so the
    /// public Dispose() is the only path shown that frees native memory.
    /// </summary>
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            releaseResources();
        }
    }

    /// <summary>
    /// Closes all cameras before deleting anything. It then deletes the camera, the four detectors
    /// and the shared memory, skipping any pointer that is null.
    /// </summary>
    private void releaseResources()
    {
        unsafe
        {
            Module1.closeAllCameras(mCamera);
            if (mCamera != null)
            {
                Module1.deleteCamera(mCamera, 1u);
            }
            if (mDetectePerson0 != null)
            {
                Module1.deletePersonDetecte(mDetectePerson0, 1u);
            }
            if (mDetectePerson1 != null)
            {
                Module1.deletePersonDetecte(mDetectePerson1, 1u);
            }
            if (mDetectePerson2 != null)
            {
                Module1.deletePersonDetecte(mDetectePerson2, 1u);
            }
            if (mDetectePerson3 != null)
            {
                Module1.deletePersonDetecte(mDetectePerson3, 1u);
            }
            if (mShareMM != null)
            {
                Module1.deleteShareMem(mShareMM, 1u);
            }
        }
        System.GC.KeepAlive(this);
    }

    /// <summary>
    /// Only records whether the shared-memory flag should be read and always returns true.
    /// readDetectLayerShow depends on this flag.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public bool init([MarshalAs(UnmanagedType.U1)] bool aIsOpenByprocess)
    {
        mIsOpenByProcess = aIsOpenByprocess;
        return true;
    }

    public void languageSwitch(int aLan)
    {
        Module1.loadMsgStrByLanguage(aLan);
        System.GC.KeepAlive(this);
    }

    /// <summary>
    /// Writes straight into the native camera object at byte offset 4 instead of calling Module1,
    /// so it depends on that object's memory layout.
    /// </summary>
    public void setCameraType(int cameraType)
    {
        unsafe
        {
            *(int*)((byte*)mCamera + 4) = cameraType;
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool getCameraStatus(int cameraidx)
    {
        bool isOpen = Module1.getCameraStatus(mCamera, cameraidx);
        System.GC.KeepAlive(this);
        return isOpen;
    }

    /// <summary>
    /// An index outside 0–3 matches no branch, so the call changes nothing.
    /// </summary>
    public void setConfidence(int cameraidx, double confidence)
    {
        unsafe
        {
            if (cameraidx == 0)
            {
                Module1.setConfidence(mDetectePerson0, confidence);
            }
            if (cameraidx == 1)
            {
                Module1.setConfidence(mDetectePerson1, confidence);
            }
            if (cameraidx == 2)
            {
                Module1.setConfidence(mDetectePerson2, confidence);
            }
            if (cameraidx == 3)
            {
                Module1.setConfidence(mDetectePerson3, confidence);
            }
        }
        System.GC.KeepAlive(this);
    }

    public void writeEnable(int idx, [MarshalAs(UnmanagedType.U1)] bool enable)
    {
        unsafe
        {
            Module1.writeEnable(mShareMM, idx, enable);
            // Disabling a slot also clears its people flag, so the shared record stops showing
            // people for that slot.
            if (!enable)
            {
                Module1.writePeople(mShareMM, idx, false);
            }
        }
        System.GC.KeepAlive(this);
    }

    public void writePeople(int idx, [MarshalAs(UnmanagedType.U1)] bool isHave)
    {
        unsafe
        {
            Module1.writePeople(mShareMM, idx, isHave);
        }
        System.GC.KeepAlive(this);
    }

    public void writeTime(int idx)
    {
        unsafe
        {
            Module1.writeTime(mShareMM, idx);
        }
        System.GC.KeepAlive(this);
    }

    /// <summary>
    /// Returns 0 opened, 1 already open, 2 login failed, 3 play failed.
    /// </summary>
    public int openCamera(int idx, string ip, string account, string password, int resolution, int agreementType)
    {
        int status;
        unsafe
        {
            status = Module1.openCamera(mCamera, idx, ip, account, password, resolution, agreementType);
        }
        System.GC.KeepAlive(this);
        return status;
    }

    /// <summary>
    /// Returns 0 closed, 1 already closed, 2 close failed.
    /// </summary>
    public int closeCamera(int idx)
    {
        int status;
        unsafe
        {
            status = Module1.closeCamera(mCamera, idx);
        }
        System.GC.KeepAlive(this);
        return status;
    }

    /// <summary>
    /// The latest frame of the camera, or null while it is closed.
    /// </summary>
    public System.Drawing.Bitmap getImage(int idx)
    {
        System.Drawing.Bitmap image;
        unsafe
        {
            image = Module1.getImage(mCamera, idx);
        }
        System.GC.KeepAlive(this);
        return image;
    }

    /// <summary>
    /// Detects people on the current frame of camera idx with detector idx. While setNeedUploadImg
    /// is set, the frame is also saved into the upload folder when people appear in a camera whose
    /// previous detection found none.
    /// </summary>
    public TDetectePersonRes detectePerson(int idx)
    {
        TDetectePersonRes result = new TDetectePersonRes();
        unsafe
        {
            // Indices 1–3 use their own detector and any other index uses detector 0.
            // mLastHavePerson has four entries, so an index outside 0–3 throws at the lookup
            // below.
            TPersonDetecte* detector = idx == 1 ? mDetectePerson1 : idx == 2 ? mDetectePerson2 : idx == 3 ? mDetectePerson3 : mDetectePerson0;
            result.personRects.AddRange(Module1.detectePerson(detector, mCamera, idx));
            result.isHavePerson = result.personRects.Count > 0;
            // A frame is saved only when people appear after a detection that found none. For
            // example: last=false with 2 rects saves; the next call with people does not; after an
            // empty frame, people save again.
            if (mNeedUploadImg && result.isHavePerson && !mLastHavePerson[idx])
            {
                // Saves to mUploadImgDir through the camera, not through the mSaveImg path set by
                // setSaveImgPath.
                Module1.saveImage(mCamera, idx, mUploadImgDir);
            }
        }
        // Updated even when uploading is off, so turning uploading on later compares against the
        // real last result.
        mLastHavePerson[idx] = result.isHavePerson;
        System.GC.KeepAlive(this);
        return result;
    }

    /// <summary>
    /// Takes effect on the next detectePerson call. The per-camera history is not reset here.
    /// </summary>
    public void setNeedUploadImg([MarshalAs(UnmanagedType.U1)] bool need, string dir)
    {
        mUploadImgDir = dir;
        mNeedUploadImg = need;
    }

    public void setSaveImgPath(string path)
    {
        unsafe
        {
            Module1.setSaveImgPath(mSaveImg, path);
        }
        System.GC.KeepAlive(this);
    }

    /// <summary>
    /// Saves the current frame of camera idx under [save path]/SaveImg/camera[idx + 1]/.
    /// </summary>
    public void saveImage(int idx)
    {
        unsafe
        {
            // Uses the base path given to setSaveImgPath through mSaveImg.
            Module1.saveImage(mSaveImg, mCamera, idx);
        }
        System.GC.KeepAlive(this);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public bool readDetectLayerShow()
    {
        if (mIsOpenByProcess)
        {
            unsafe
            {
                // Reads the first byte of the shared memory as a flag, where any non-zero value
                // means show.
                return *(byte*)mShareMM != 0;
            }
        }
        else
        {
            // Without a shared-memory owner, the layer is always shown.
            return true;
        }
    }

    unsafe private TCamera* mCamera;
    unsafe private TSaveImg* mSaveImg;
    unsafe private TPersonDetecte* mDetectePerson0;
    unsafe private TPersonDetecte* mDetectePerson1;
    unsafe private TPersonDetecte* mDetectePerson2;
    unsafe private TPersonDetecte* mDetectePerson3;
    unsafe private TShareMem* mShareMM;
    private bool mIsOpenByProcess;
    private bool mNeedUploadImg;
    private string mUploadImgDir;
    /// <summary>
    /// One entry per camera index 0–3, all false at first. Because of that, a first detection that
    /// finds people triggers an upload.
    /// </summary>
    private bool[] mLastHavePerson = new bool[4];


    /// <summary>
    /// SuppressFinalize follows Dispose(true) because the native objects have already been freed.
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        System.GC.SuppressFinalize(this);
    }
}
