using System.Runtime.InteropServices;

public class TVisionSystem : System.IDisposable
{
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        // Resources are released only on an explicit Dispose, never on the false path.
        if (disposing)
        {
            releaseResources();
        }
    }

    private void releaseResources()
    {
        unsafe
        {
            Module1.st(mCamera);
            {
                var camera = mCamera;
                // Null pointers are skipped, so a slot that was never set is not passed on.
                if (camera != null)
                {
                    Module1.tn(camera, 1u);
                }
            }
            {
                var detector = mDetectePerson0;
                if (detector != null)
                {
                    Module1.to(detector, 1u);
                }
            }
            {
                var detector = mDetectePerson1;
                if (detector != null)
                {
                    Module1.to(detector, 1u);
                }
            }
            {
                var detector = mDetectePerson2;
                if (detector != null)
                {
                    Module1.to(detector, 1u);
                }
            }
            {
                var detector = mDetectePerson3;
                if (detector != null)
                {
                    Module1.to(detector, 1u);
                }
            }
            {
                var shareMem = mShareMM;
                if (shareMem != null)
                {
                    Module1.tp(shareMem, 1u);
                }
            }
        }
        // Keeps this instance reachable until the native calls above have returned.
        System.GC.KeepAlive(this);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public bool init([MarshalAs(UnmanagedType.U1)] bool aIsOpenByprocess)
    {
        // This only stores the flag that readDetectLayerShow checks. It always returns true.
        mIsOpenByProcess = aIsOpenByprocess;
        bool functionReturnValue = true;
        return functionReturnValue;
    }

    public void languageSwitch(int aLan)
    {
        Module1.loadMsgStrByLanguage(aLan);
        System.GC.KeepAlive(this);
    }

    /// <summary>
    /// Writes the camera type straight into the int at byte offset 4 of the camera structure,
    /// without going through Module1.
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
        bool functionReturnValue = false;
        functionReturnValue = Module1.ss(mCamera, cameraidx);
        System.GC.KeepAlive(this);
        return functionReturnValue;
    }

    public void setConfidence(int cameraidx, double confidence)
    {
        unsafe
        {
            // Indices outside 0 to 3 match no branch and are ignored without error.
            if (cameraidx == 0)
            {
                Module1.tf(mDetectePerson0, confidence);
            }
            if (cameraidx == 1)
            {
                Module1.tf(mDetectePerson1, confidence);
            }
            if (cameraidx == 2)
            {
                Module1.tf(mDetectePerson2, confidence);
            }
            if (cameraidx == 3)
            {
                Module1.tf(mDetectePerson3, confidence);
            }
        }
        System.GC.KeepAlive(this);
    }

    public void writeEnable(int idx, [MarshalAs(UnmanagedType.U1)] bool enable)
    {
        unsafe
        {
            Module1.tv(mShareMM, idx, enable);
            // Disabling a slot also writes false through the same call writePeople uses, so a
            // disabled slot does not keep a stale presence value.
            if ((enable) == false)
            {
                Module1.tx(mShareMM, idx, false);
            }
        }
        System.GC.KeepAlive(this);
    }

    public void writePeople(int idx, [MarshalAs(UnmanagedType.U1)] bool isHave)
    {
        unsafe
        {
            Module1.tx(mShareMM, idx, isHave);
        }
        System.GC.KeepAlive(this);
    }

    public void writeTime(int idx)
    {
        unsafe
        {
            Module1.tw(mShareMM, idx);
        }
        System.GC.KeepAlive(this);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public bool readDetectLayerShow()
    {
        bool functionReturnValue = false;
        // Only when opened by a process is the shared block read. Otherwise the overlay is always
        // reported as shown.
        if ((mIsOpenByProcess) == true)
        {
            unsafe
            {
                // Any nonzero first byte of the shared block counts as shown.
                functionReturnValue = *(byte*)mShareMM != 0;
                return functionReturnValue;
            }
        }
        else
        {
            functionReturnValue = true;
        }
        return functionReturnValue;
    }

    unsafe private TCamera* mCamera;
    unsafe private TSaveImg* mSaveImg;
    unsafe private TPersonDetecte* mDetectePerson0;
    unsafe private TPersonDetecte* mDetectePerson1;
    unsafe private TPersonDetecte* mDetectePerson2;
    unsafe private TPersonDetecte* mDetectePerson3;
    unsafe private TShareMem* mShareMM;
    private bool mIsOpenByProcess;


    public void Dispose()
    {
        Dispose(true);
        System.GC.SuppressFinalize(this);
    }
}
