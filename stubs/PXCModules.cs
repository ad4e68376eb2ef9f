// Stand-in for the runtime's session, images, audio and the modules a session creates: not the
// runtime itself. Each object holds what its caller gives it and hands it back.

public unsafe struct PXCSession
{
    public PXCBase header;

    /// <summary>Opens a session of the runtime.</summary>
    public static PXCSession* Create() { return (PXCSession*)PXCBase.New(0, sizeof(PXCSession)); }

    public static pxcStatus CreateImpl(PXCSession* self, int cuid, PXCBase** instance)
    {
        return PXCBase.Create(cuid, instance);
    }
}

public unsafe struct PXCImage
{
    public PXCBase header;
    public PXCMImage.ImageInfo info;

    /// <summary>Makes an image of the given size and format.</summary>
    public static PXCImage* Create(PXCMImage.ImageInfo* info)
    {
        PXCImage* image = (PXCImage*)PXCBase.New(0, sizeof(PXCImage));
        image->info = *info;
        return image;
    }

    public static void QueryInfo(PXCImage* self, PXCMImage.ImageInfo* info) { *info = self->info; }
}

public unsafe struct PXCAudio { public PXCBase header; }

public unsafe struct PXCAccelerator
{
    public PXCBase header;
    public PXCMAccelerator.AccelType accelType;
    public PXCMAccelerator.Device device;
}

public unsafe struct PXCProjection { public PXCBase header; }

public unsafe struct PXCScheduler
{
    public PXCBase header;
    public PXCMScheduler.Priority priority;

    /// <summary>Makes the sync point of a task; it completes when the task is marked done.</summary>
    public static SyncPoint* CreateSyncPoint(PXCScheduler* self)
    {
        SyncPoint* sp = (SyncPoint*)PXCBase.New(PXCMScheduler.SyncPoint.CUID, sizeof(SyncPoint));
        sp->evt = Module1.CreateEvent(true, false);
        return sp;
    }

    public unsafe struct SyncPoint
    {
        public PXCBase header;
        public int evt;

        public static void MarkDone(SyncPoint* self) { Module1.SetEvent(self->evt); }

        public static pxcStatus Synchronize(SyncPoint* self, uint timeout)
        {
            return Module1.WaitForSingleObject(self->evt, timeout) == 0 ? pxcStatus.PXC_STATUS_NO_ERROR : pxcStatus.PXC_STATUS_EXEC_TIMEOUT;
        }
    }
}

public unsafe struct PXCFaceAnalysis
{
    public PXCBase header;
    public struct ProfileInfo { }
    public unsafe struct Detection { public PXCBase header; public struct ProfileInfo { } }
    public unsafe struct Recognition { public PXCBase header; public unsafe struct Model { public PXCBase header; } }

    public unsafe struct Landmark
    {
        public const int PointLimit = 32;
        public PXCBase header;
        public int count;
        public fixed byte points[PointLimit * 48];
        public struct ProfileInfo { }

        /// <summary>Gives the face fid a landmark point.</summary>
        public static pxcStatus AddPoint(Landmark* self, PXCMFaceAnalysis.Landmark.LandmarkData* point)
        {
            if (self->count == PointLimit) return pxcStatus.PXC_STATUS_ALLOC_FAILED;
            ((PXCMFaceAnalysis.Landmark.LandmarkData*)self->points)[self->count++] = *point;
            return pxcStatus.PXC_STATUS_NO_ERROR;
        }

        /// <summary>The idx-th point of face fid whose label is one of the landmark set's points.</summary>
        public static pxcStatus QueryLandmarkData(Landmark* self, int fid, PXCMFaceAnalysis.Landmark.Label landmark, uint idx, PXCMFaceAnalysis.Landmark.LandmarkData* data)
        {
            PXCMFaceAnalysis.Landmark.LandmarkData* p = (PXCMFaceAnalysis.Landmark.LandmarkData*)self->points;
            for (int i = 0; i < self->count; i++)
            {
                if (p[i].fid != fid || (p[i].label & landmark & ~PXCMFaceAnalysis.Landmark.Label.LABEL_SIZE_MASK) == 0) continue;
                if (idx-- == 0) { *data = p[i]; return pxcStatus.PXC_STATUS_NO_ERROR; }
            }
            return pxcStatus.PXC_STATUS_ITEM_UNAVAILABLE;
        }
    }
}

public unsafe struct PXCMetadata
{
    public const int ItemLimit = 16;
    internal static int s_lastUid;
    public PXCBase header;
    public int uid;
    public int count;
    public fixed int items[ItemLimit * 2];

    /// <summary>Attaches item id, a serialized object of class cuid.</summary>
    public static pxcStatus AttachSerializable(PXCMetadata* self, int id, int cuid)
    {
        if (self->count == ItemLimit) return pxcStatus.PXC_STATUS_ALLOC_FAILED;
        self->items[2 * self->count] = id;
        self->items[2 * self->count++ + 1] = cuid;
        return pxcStatus.PXC_STATUS_NO_ERROR;
    }

    /// <summary>Creates the object item id holds, when it is of class cuid.</summary>
    public static pxcStatus CreateSerializable(PXCMetadata* self, int id, int cuid, PXCBase** instance)
    {
        *instance = null;
        for (int i = 0; i < self->count; i++)
            if (self->items[2 * i] == id && self->items[2 * i + 1] == cuid) return PXCBase.Create(cuid, instance);
        return pxcStatus.PXC_STATUS_ITEM_UNAVAILABLE;
    }
}

public unsafe struct PXCPowerState
{
    public PXCBase header;
    public PXCMPowerState.State state;
    public PXCMPowerState.State istate;
}

public unsafe struct PXCVoiceRecognition
{
    public PXCBase header;
    public int endOfAudio;
    public struct ProfileInfo { }
    public struct Recognition { }
    public struct Alert { }

    public static pxcStatus ProcessAudioEOS(PXCVoiceRecognition* self)
    {
        self->endOfAudio = 1;
        return pxcStatus.PXC_STATUS_NO_ERROR;
    }
}

public unsafe struct PXCSegmentation
{
    public PXCBase header;
    public struct ProfileInfo { }
    public enum BlendMode { }
}

public unsafe struct PXCGesture
{
    public PXCBase header;
    public struct ProfileInfo { }
    public struct Gesture { }
    public struct Alert { }
}
