// Stand-in for the runtime: the native interface types the managed wrappers and Module1 point at.
// Not the runtime itself: each stand-in object lives in NativeModule memory, starts with a PXCBase
// header naming its class, and holds only what its callers give it.
using System.Collections.Generic;

public enum pxcStatus
{
    PXC_STATUS_NO_ERROR = 0,
    PXC_STATUS_FEATURE_UNSUPPORTED = -1,
    PXC_STATUS_PARAM_UNSUPPORTED = -2,
    PXC_STATUS_ITEM_UNAVAILABLE = -3,
    PXC_STATUS_ALLOC_FAILED = -102,
    PXC_STATUS_EXEC_TIMEOUT = -303,
}

public struct PXCRangeF32 { public float min; public float max; }

public unsafe struct PXCBase
{
    /// <summary>The class this object was made as.</summary>
    public int cuid;

    /// <summary>The size of the stand-in object of each class the runtime can create.</summary>
    private static readonly Dictionary<int, int> s_sizes = new Dictionary<int, int>
    {
        { PXCMCapture.CUID, sizeof(PXCCapture) },
        { PXCMAccelerator.CUID, sizeof(PXCAccelerator) },
        { PXCMProjection.CUID, sizeof(PXCProjection) },
        { PXCMScheduler.CUID, sizeof(PXCScheduler) },
        { PXCMFaceAnalysis.CUID, sizeof(PXCFaceAnalysis) },
        { PXCMFaceAnalysis.Detection.CUID, sizeof(PXCFaceAnalysis.Detection) },
        { PXCMFaceAnalysis.Landmark.CUID, sizeof(PXCFaceAnalysis.Landmark) },
        { PXCMFaceAnalysis.Recognition.CUID, sizeof(PXCFaceAnalysis.Recognition) },
        { PXCMFaceAnalysis.Recognition.Model.CUID, sizeof(PXCFaceAnalysis.Recognition.Model) },
        { PXCMMetadata.CUID, sizeof(PXCMetadata) },
        { PXCMPowerState.CUID, sizeof(PXCPowerState) },
        { PXCMVoiceRecognition.CUID, sizeof(PXCVoiceRecognition) },
        { PXCMSegmentation.CUID, sizeof(PXCSegmentation) },
    };

    internal static PXCBase* New(int cuid, int size)
    {
        PXCBase* p = (PXCBase*)NativeModule.New((uint)size);
        p->cuid = cuid;
        return p;
    }

    /// <summary>Creates the runtime's implementation of class cuid.</summary>
    public static pxcStatus Create(int cuid, PXCBase** instance)
    {
        int size;
        *instance = s_sizes.TryGetValue(cuid, out size) ? New(cuid, size) : null;
        if (*instance == null) return pxcStatus.PXC_STATUS_ITEM_UNAVAILABLE;
        if (cuid == PXCMMetadata.CUID) ((PXCMetadata*)*instance)->uid = System.Threading.Interlocked.Increment(ref PXCMetadata.s_lastUid);
        return pxcStatus.PXC_STATUS_NO_ERROR;
    }

    /// <summary>Frees the object and what it holds.</summary>
    public static void Release(PXCBase* self)
    {
        if (self->cuid == PXCMScheduler.SyncPoint.CUID) Module1.CloseHandle(((PXCScheduler.SyncPoint*)self)->evt);
        NativeModule.Delete(self);
    }
}
