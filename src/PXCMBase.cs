/*
 * Holds one native pointer per wrapper and releases it through PXCBase.Release only when the
 * wrapper owns it. CreateWrapper turns a creator's status and pointer into the matching owned
 * wrapper by looking the class id up in s_wrappers; a negative status or a null pointer gives null
 * instead. Dispose and the finalizer share one path that releases, then clears both the pointer
 * and the ownership flag, so a second call releases nothing.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Base of every wrapper: holds the native object and releases it once when the wrapper owns it.
/// </summary>
public unsafe class PXCMBase : IDisposable
{
    internal PXCBase* m_instance;
    internal bool m_delete;

    internal PXCMBase(PXCBase* instance, bool b_delete)
    {
        m_instance = instance;
        m_delete = b_delete;
    }

    /// <summary>
    /// The finalizer passes false, but Dispose(bool) releases the same way either way, so an owned
    /// object left undisposed is still freed when the wrapper is collected.
    /// </summary>
    ~PXCMBase() { Dispose(false); }

    /// <summary>The wrapper class of each CUID, for the creators that hand back a PXCMBase.</summary>
    private static readonly Dictionary<int, Func<IntPtr, PXCMBase>> s_wrappers = new Dictionary<int, Func<IntPtr, PXCMBase>>
    {
        { PXCMCapture.CUID, p => new PXCMCapture((PXCBase*)p, true) },
        { PXCMCapture.Device.CUID, p => new PXCMCapture.Device((PXCBase*)p, true) },
        { PXCMCapture.VideoStream.CUID, p => new PXCMCapture.VideoStream((PXCBase*)p, true) },
        { PXCMCapture.AudioStream.CUID, p => new PXCMCapture.AudioStream((PXCBase*)p, true) },
        { PXCMAccelerator.CUID, p => new PXCMAccelerator((PXCBase*)p, true) },
        { PXCMProjection.CUID, p => new PXCMProjection((PXCBase*)p, true) },
        { PXCMScheduler.CUID, p => new PXCMScheduler((PXCBase*)p, true) },
        { PXCMScheduler.SyncPoint.CUID, p => new PXCMScheduler.SyncPoint((PXCBase*)p, true) },
        { PXCMFaceAnalysis.CUID, p => new PXCMFaceAnalysis((PXCBase*)p, true) },
        { PXCMFaceAnalysis.Detection.CUID, p => new PXCMFaceAnalysis.Detection((PXCBase*)p, true) },
        { PXCMFaceAnalysis.Landmark.CUID, p => new PXCMFaceAnalysis.Landmark((PXCBase*)p, true) },
        { PXCMFaceAnalysis.Recognition.CUID, p => new PXCMFaceAnalysis.Recognition((PXCBase*)p, true) },
        { PXCMFaceAnalysis.Recognition.Model.CUID, p => new PXCMFaceAnalysis.Recognition.Model((PXCBase*)p, true) },
        { PXCMMetadata.CUID, p => new PXCMMetadata((PXCBase*)p, true) },
        { PXCMPowerState.CUID, p => new PXCMPowerState((PXCBase*)p, true) },
        { PXCMVoiceRecognition.CUID, p => new PXCMVoiceRecognition((PXCBase*)p, true) },
        { PXCMSegmentation.CUID, p => new PXCMSegmentation((PXCBase*)p, true) },
    };

    /// <summary>Wraps, owned, a native object of class cuid that a creator made.</summary>
    internal static PXCMBase CreateWrapper(int cuid, pxcStatus sts, PXCBase* instance)
    {
        // A class id missing from s_wrappers makes the dictionary indexer throw
        // KeyNotFoundException even on success; e.g. PXCMCapture.CUID with status 0 and a non-null
        // pointer yields a PXCMCapture with m_delete true.
        return sts >= 0 && instance != null ? s_wrappers[cuid]((IntPtr)instance) : null;
    }

    public void Dispose()
    {
        Dispose(true);
        // After an explicit Dispose the finalizer has nothing left to release, so it is taken off
        // the finalization queue.
        GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
        if (m_delete && m_instance != null) PXCBase.Release(m_instance);
        m_delete = false;
        m_instance = null;
    }
}
