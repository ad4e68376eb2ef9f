/*
 * Wraps native SDK objects in managed classes: face analysis with detection, landmarks and
 * recognition, metadata, power state, voice recognition, segmentation, and a capture utility with
 * a file-playback subclass. Each class derived from PXCMBase passes a native pointer and a
 * b_delete flag to the base, and its QueryInstance casts the stored m_instance to the matching
 * native type for each call. The structs mirror native memory layouts, some with explicit byte
 * offsets. Voice recognition also holds GCHandles and native handler pointers, which its Dispose
 * releases before base cleanup. UtilMCapture allocates and builds a native UtilCapture itself, or
 * wraps one it is given, and releases it on dispose only when it owns it; UtilMCaptureFile treats
 * the same pointer as a file capture and forwards playback controls.
 */
using System;
using System.Runtime.InteropServices;

public partial class PXCMFaceAnalysis: PXCMBase {
    /// <summary>
    /// Fields sit at fixed byte offsets to match the native layout: inputs takes bytes 0 to 1279,
    /// so the tracking flag starts at 1280 and the reserved block 4 bytes later at 1284.
    /// </summary>
    [StructLayout(LayoutKind.Explicit,Pack=8)]
    public struct ProfileInfo {
        [FieldOffset(0)]
        public PXCMCapture.VideoStream.DataDesc inputs;
        [FieldOffset(1280)]
        public Boolean iftracking;
        [FieldOffset(1284)]
        public RawBlock28 reserved;
    }
    internal unsafe PXCMFaceAnalysis(PXCBase* instance,Boolean b_delete):base(instance,b_delete){}
    /// <summary>
    /// The cast is unchecked, so the result is only meaningful while the base still holds a valid
    /// native pointer.
    /// </summary>
    internal unsafe PXCFaceAnalysis* QueryInstance() {return (PXCFaceAnalysis*)m_instance;}
    public static int CUID=1397637446;
    
    public class Detection: PXCMBase {
        public struct Data {
            public PXCMRectU32 rectangle;
            public int     fid;
            public uint confidence;
            public ViewAngle viewAngle;
            public RawBlock16Alt reserved;
        }
        public struct ProfileInfo {
            public PXCMSizeU32 minFaceSize;
            public PXCMSizeU32 maxFaceSize;
            public UInt64      reserved;
            public ViewAngle viewAngles;
            public uint responsiveness;
        }
        /// <summary>
        /// Composite members are unions of the single bits below: MULTI 0x1F is
        /// 0x1|0x2|0x4|0x8|0x10, HALF_MULTI 0xE is 0x2|0x4|0x8, FRONTALROLL 0x1E4 is FRONTAL 0x4
        /// plus the four roll bits 0x20|0x40|0x80|0x100, and OMNI (-1) sets every bit.
        /// </summary>
        [FlagsAttribute]
        public enum ViewAngle {
            VIEW_ANGLE_OMNI       = -1,
            VIEW_ANGLE_FRONTALROLL= 0x1E4,
            VIEW_ANGLE_MULTI      = 0x1F,
            VIEW_ANGLE_HALF_MULTI = 0xE,
            VIEW_ROLL_60N         = 0x100,
            VIEW_ROLL_60          = 0x80,
            VIEW_ROLL_30N         = 0x40,
            VIEW_ROLL_30          = 0x20,
            VIEW_ANGLE_180        = 0x10,
            VIEW_ANGLE_135        = 0x8,
            VIEW_ANGLE_FRONTAL    = 0x4,
            VIEW_ANGLE_45         = 0x2,
            VIEW_ANGLE_0          = 0x1
         }
         internal unsafe Detection(PXCBase* instance,Boolean b_delete):base(instance,b_delete){}
         internal unsafe PXCFaceAnalysis.Detection* QueryInstance() {return (PXCFaceAnalysis.Detection*)m_instance;}
         public static int CUID=1413694788;
    }

    public partial class Landmark: PXCMBase {
        public struct LandmarkData {
            public PXCMPoint3DF32 position;
            public int    fid;
            public Label  label;
            public uint   lidx;
            public RawBlock24 reserved;
        }
        public struct PoseData {
            public int    fid;
            public float  yaw;
            public float  roll;
            public float  pitch;
            public RawBlock16Alt reserved;
        }
        public struct ProfileInfo {
            public Label labels;
            public RawBlock28 reserved;
        }
        /// <summary>
        /// The low 12 bits, selected by LABEL_SIZE_MASK, hold the point count, and the higher bits
        /// name the points: LABEL_7POINTS 0x7F007 is count 7 plus bits 0x1000 through 0x40000,
        /// while LABEL_6POINTS 0x3F006 is count 6 plus the same bits without NOSE_TIP 0x40000.
        /// </summary>
        [FlagsAttribute]
        public enum Label {
            LABEL_SIZE_MASK            = 0xFFF,
            LABEL_7POINTS              = 0x7F007,
            LABEL_6POINTS              = 0x3F006,
            LABEL_NOSE_TIP             = 0x040000,
            LABEL_MOUTH_RIGHT_CORNER   = 0x020000,
            LABEL_MOUTH_LEFT_CORNER    = 0x010000,
            LABEL_RIGHT_EYE_INNER_CORNER=0x008000,
            LABEL_RIGHT_EYE_OUTER_CORNER=0x004000,
            LABEL_LEFT_EYE_INNER_CORNER=0x002000,
            LABEL_LEFT_EYE_OUTER_CORNER=0x001000
        }
        /// <summary>
        /// Fills slot i by querying landmark index i through the single-item overload below. It
        /// returns NO_ERROR if at least one slot succeeded, and ITEM_UNAVAILABLE if none did or the
        /// array is empty. For example, with three slots where only index 0 succeeds, the result is
        /// NO_ERROR and slots 1 and 2 have label 0. A null array throws when Length is read.
        /// </summary>
        public virtual pxcmStatus QueryLandmarkData(int fid,Label landmark,LandmarkData[] data){
            int i;
            pxcmStatus ret=pxcmStatus.PXCM_STATUS_ITEM_UNAVAILABLE;
            for (i=0;i<data.Length;i++){
                // Any non-negative status counts as success; failed slots have their label cleared
                // to 0 so callers can tell them apart from filled ones.
                if(QueryLandmarkData(fid,landmark,(uint)i,out data[i])>=0) ret=pxcmStatus.PXCM_STATUS_NO_ERROR;
                else data[i].label=0;
            }
            return ret;
        }
        internal unsafe Landmark(PXCBase* instance,Boolean b_delete):base(instance,b_delete){}
        internal unsafe PXCFaceAnalysis.Landmark* QueryInstance() {return (PXCFaceAnalysis.Landmark*)m_instance;}
        /// <summary>
        /// Pinning the out struct lets the native call write straight into the caller's storage;
        /// idx picks which matching landmark to return.
        /// </summary>
        public virtual unsafe pxcmStatus QueryLandmarkData(int fid,Label landmark,uint idx,out LandmarkData data){
            fixed (LandmarkData* p=&data) return (pxcmStatus)PXCFaceAnalysis.Landmark.QueryLandmarkData(QueryInstance(),fid,landmark,idx,p);
        }
        public static int CUID=1380795468;
    }

    public class Recognition : PXCMBase {
        public struct ProfileInfo {
            public uint modelSize;
            public float threshold;
            public RawBlock24 reserved;
        }
        internal unsafe Recognition(PXCBase* instance,Boolean b_delete):base(instance,b_delete){}
        internal unsafe PXCFaceAnalysis.Recognition* QueryInstance() {return (PXCFaceAnalysis.Recognition*)m_instance;}
        public static int CUID=1128616518;
        public class Model: PXCMBase {
            internal unsafe Model(PXCBase* instance,Boolean b_delete):base(instance,b_delete){}
            internal unsafe PXCFaceAnalysis.Recognition.Model* QueryInstance() {return (PXCFaceAnalysis.Recognition.Model*)m_instance;}
            public static int CUID=1296257606;
        }
    }
}

public partial class PXCMMetadata : PXCMBase {
    /// <summary>
    /// Assigns the wrapper from the non-generic overload and casts it to TT. A wrong wrapper type
    /// throws InvalidCastException, while null casts to null, so callers must still check the
    /// returned status.
    /// </summary>
    public unsafe pxcmStatus CreateSerializable<TT>(int id,int cuid,out TT instance) where TT : PXCMBase {
        PXCMBase base_instance=null;
        pxcmStatus status=CreateSerializable(id,cuid,out base_instance);
        instance=(TT)base_instance;
        return status;
    }
    /// <summary>
    /// Reads the native uid field on every access; nothing is cached.
    /// </summary>
    public virtual int uid {
        get { return QueryUID(); }
    }
    internal unsafe PXCMMetadata(PXCBase* instance,Boolean b_delete):base(instance,b_delete){}
    internal unsafe PXCMetadata* QueryInstance() {return (PXCMetadata*)m_instance;}
    public unsafe int QueryUID() {return QueryInstance()->uid;}
    /// <summary>
    /// The native call writes the new object pointer into p. Both the status and the pointer go to
    /// CreateWrapper, and the native status is returned converted to pxcmStatus.
    /// </summary>
    public unsafe pxcmStatus CreateSerializable(int id,int cuid,out PXCMBase instance) {
        PXCBase* p;
        pxcStatus sts=PXCMetadata.CreateSerializable(QueryInstance(),id,cuid,&p);
        instance=CreateWrapper(cuid,sts,p);
        return (pxcmStatus)sts;
    }
    public static int CUID=1647936547;
}

public partial class PXCMPowerState : PXCMBase {
    /// <summary>
    /// ADAPTIVE is 0 and C0 to C3 run from 1 to 4, so these values are not bit flags.
    /// </summary>
    public enum State {
        STATE_C0       = 0x0001,
        STATE_C1       = 0x0002,
        STATE_C2       = 0x0003,
        STATE_C3       = 0x0004,
        STATE_ADAPTIVE = 0x0000,
    }
    public virtual State state {
        set {SetState(value);}
        // Reads both states and returns only the first.
        get {State s,si;QueryState(out s,out si);return s;}
    }
    public virtual State istate {
        // The out arguments are passed in swapped order, so s receives istate; this property has
        // no setter.
        get {State s,si;QueryState(out si,out s);return s;}
    }
    internal unsafe PXCMPowerState(PXCBase* instance,Boolean b_delete):base(instance,b_delete){}
    internal unsafe PXCPowerState* QueryInstance() {return (PXCPowerState*)m_instance;}
    /// <summary>
    /// Writes the native field directly and always reports NO_ERROR, without checking the value.
    /// </summary>
    public unsafe pxcmStatus SetState(State state) {QueryInstance()->state=state;return pxcmStatus.PXCM_STATUS_NO_ERROR;}
    public unsafe pxcmStatus QueryState(out State state,out State istate) {
        state=QueryInstance()->state;
        istate=QueryInstance()->istate;
        return pxcmStatus.PXCM_STATUS_NO_ERROR;
    }
    public static int CUID=1196250960; 
}

public partial class PXCMVoiceRecognition : PXCMBase {
    /// <summary>
    /// Offsets: inputs fills bytes 0 to 1087, the 256-byte speaker block runs 1088 to 1343, then
    /// language, alerts, endOfSentence and threshold take 4 bytes each from 1344, and reserved
    /// starts at 1360.
    /// </summary>
    [StructLayout(LayoutKind.Explicit,Pack=8)]
    public struct ProfileInfo {
        [FieldOffset(0)]
        public PXCMCapture.AudioStream.DataDesc inputs;
        [FieldOffset(1088)]
        public RawBlock256 speaker;
        [FieldOffset(1344)]
        public Language language;
        [FieldOffset(1348)]
        public Alert.Label alerts;
        [FieldOffset(1352)]
        public uint endOfSentence;
        [FieldOffset(1356)]
        public uint threshold;
        [FieldOffset(1360)]
        public RawBlock48 reserved;
        /// <summary>
        /// Values are passed to native code as they stand and are not interpreted here.
        /// </summary>
        public enum Language {
            LANGUAGE_US_ENGLISH        = 1398107749,
            LANGUAGE_GB_ENGLISH        = 1111977573,
            LANGUAGE_DE_GERMAN         = 1162110308,
            LANGUAGE_US_SPANISH        = 1398109029,
            LANGUAGE_FR_FRENCH         = 1380348518,
            LANGUAGE_IT_ITALIAN        = 1414100073,
            LANGUAGE_JP_JAPANESE       = 1347051882,
            LANGUAGE_CN_CHINESE        = 1313040506,
            LANGUAGE_BR_PORTUGUESE     = 1380086896
        }
    }
    /// <summary>
    /// The fixed 2112-byte size adds up: an 8-byte timestamp, then 4 NBest entries of 8 bytes each
    /// (int plus uint) at 8 to 39, 16 reserved bytes at 40, grammar at 56, duration at 60, and
    /// dictation at 64 as 1024 Unicode chars (2048 bytes), for 64 + 2048 = 2112.
    /// </summary>
    [StructLayout(LayoutKind.Explicit,Size=2112,CharSet=CharSet.Unicode,Pack=8)]
    public struct Recognition {
        [FieldOffset(0)]
        public UInt64 timeStamp;
        [FieldOffset(8)]
        [MarshalAs(UnmanagedType.ByValArray,SizeConst=4)]
        public NBest[] nBest;
        [FieldOffset(40)]
        public RawBlock16Alt reserved;
        [FieldOffset(56)]
        public int grammar;
        [FieldOffset(60)]
        public uint duration;
        [FieldOffset(64)]
        [MarshalAs(UnmanagedType.ByValTStr,SizeConst=1024)]
        public string dictation;
        /// <summary>
        /// label and confidence are shortcuts to the first n-best entry. On a default-constructed
        /// struct nBest is null, so both throw NullReferenceException.
        /// </summary>
        public int label {
            set {nBest[0].label=value;}
            get {return nBest[0].label;}
        }
        public uint confidence {
            set {nBest[0].confidence=value;}
            get {return nBest[0].confidence;}
        }
        public struct NBest {
            public int label;
            public uint confidence;
        }
        public delegate void OnRecognized(ref Recognition data);
    }
    public struct Alert {
        public UInt64 timeStamp;
        public Label label;
        public RawBlock24 reserved;
        /// <summary>
        /// Each label is a distinct power of two, so values can be combined, as ProfileInfo.alerts
        /// does.
        /// </summary>
        public enum Label {
            LABEL_VOLUME_HIGH             = 0x0001,
            LABEL_VOLUME_LOW              = 0x0002,
            LABEL_SNR_LOW                 = 0x0004,
            LABEL_SPEECH_UNRECOGNIZABLE   = 0x0008
        }
        public delegate void OnAlert(ref Alert data);
    }
    /// <summary>
    /// The GCHandles keep managed callback targets reachable while native handler objects refer to
    /// them. Each handle is paired with a native handler pointer and freed with it.
    /// </summary>
    internal GCHandle m_alert_gch;
    internal unsafe AlertHandler* m_alert_handler_unmanaged;
    internal GCHandle m_recognized_gch;
    internal unsafe CommandHandler* m_command_handler_unmanaged;
    [System.Obsolete("Use ProcessAudioEOS instead")]
    public pxcmStatus ProcessAudioAsync() {
        return ProcessAudioEOS();
    }
    /// <summary>
    /// Handler pointers start null, so the delete methods skip native deletion until a handler has
    /// been assigned.
    /// </summary>
    internal unsafe PXCMVoiceRecognition(PXCBase* instance,Boolean b_delete):base(instance,b_delete){
            m_command_handler_unmanaged=null;
            m_alert_handler_unmanaged=null;
    }
    internal unsafe PXCVoiceRecognition* QueryInstance() {return (PXCVoiceRecognition*)m_instance;}
    public unsafe pxcmStatus ProcessAudioEOS() {return (pxcmStatus)PXCVoiceRecognition.ProcessAudioEOS(QueryInstance());}
    public static int CUID=-2146187993;
    /// <summary>
    /// Frees the handle only if it was allocated and nulls the pointer after deletion, so calling
    /// this again does nothing.
    /// </summary>
    internal unsafe void DeleteCommandHandler() {
        if (m_recognized_gch.IsAllocated) m_recognized_gch.Free();
        CommandHandler* v=m_command_handler_unmanaged;
        if (v!=null) {
            NativeModule.Delete((void*)v);
            m_command_handler_unmanaged=null;
        }
    }
    internal unsafe void DeleteAlertHandler() {
        if (m_alert_gch.IsAllocated) m_alert_gch.Free();
        AlertHandler* v=m_alert_handler_unmanaged;
        if (v!=null) {
            NativeModule.Delete((void*)v);
            m_alert_handler_unmanaged=null;
        }
    }
    /// <summary>
    /// Both branches release the native handlers and then run the base cleanup; the finally blocks
    /// make the base Dispose run even if releasing a handler throws.
    /// </summary>
    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions] protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] Boolean disposing) {
        if (disposing) {
                try {
                    DisposeManaged();
                }
                finally {
                base.Dispose(true);
                }
            }
        else {
            try {
            DisposeUnmanaged();
            }
            finally {
            base.Dispose(false);
            }
        }
    }
    /// <summary>
    /// The handlers are native resources, so the managed path runs the same release as the
    /// finalizer path.
    /// </summary>
    private void DisposeManaged() {
        DisposeUnmanaged();
    }
    private void DisposeUnmanaged() {
    DeleteCommandHandler();
    DeleteAlertHandler();
    }
}

public class PXCMSegmentation : PXCMBase {
    public enum FaceMode {
        FACE_ANY       = 0x0000,
        FACE_ALG_DEFAULT = 0x0001
    }
    public enum BlendMode {
        BLEND_ANY         = 0x0000,
        BLEND_BG_WHITE    = 0x0001,
        BLEND_BG_BLUE     = 0x0002,
        BLEND_BG_IMAGE    = 0x0003,
        BLEND_ALPHA_CHANNEL=0x0004
    }
    /// <summary>
    /// The depth thresholds bound a range: max and min are separate fields, and their relation is
    /// not checked here.
    /// </summary>
    public struct ProfileInfo {
        public PXCMCapture.VideoStream.DataDesc inputs;
        public FaceMode faceMode;
        public uint maxDepthThreshold;
        public uint minDepthThreshold;
        public float filterFactor;
        public uint contourSmoothness;
        public uint minPerimeter;
        public BlendMode blendMode;
        public RawBlock128 reserved;
    }
    public struct Segment {
        public UInt64 timeStamp;
        public uint user;
        public RawBlock32 reserved;
    }
    internal unsafe PXCMSegmentation(PXCBase* instance,Boolean b_delete):base(instance,b_delete){}
    internal unsafe PXCSegmentation* QueryInstance() {return (PXCSegmentation*)m_instance;}
    public static int CUID=1296516435;
    /// <summary>
    /// Same pattern as voice recognition, but DisposeUnmanaged is empty, so only the base cleanup
    /// does any work.
    /// </summary>
    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions] protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] Boolean disposing) {
            if (disposing) {
                try {
                    DisposeManaged();
                }
                finally {
                base.Dispose(true);
                }
            }
            else {
                try {
                DisposeUnmanaged();
                }
                finally {
                base.Dispose(false);
                }
            }
    }
    private void DisposeManaged() {
        DisposeUnmanaged();
    }
    private void DisposeUnmanaged() {    }
}
public unsafe partial class UtilMCapture : System.IDisposable {
    /// <summary>
    /// Holds a BSTR freed with Marshal.FreeBSTR on dispose; it starts as zero, and zero means
    /// nothing to free.
    /// </summary>
    protected IntPtr m_name_filter;
    protected UtilCapture* m_instance;
    protected Boolean m_instance_delete;
    /// <summary>
    /// Wraps an existing native pointer; b_delete decides whether DisposeUnmanaged releases it.
    /// </summary>
    internal UtilMCapture(UtilCapture* instance, Boolean b_delete) {
        m_instance=instance;
        IntPtr value=new IntPtr(0);
        m_name_filter=value;
        m_instance_delete=b_delete;
    }
    /// <summary>
    /// Allocates 1752 bytes of native memory and constructs a UtilCapture in place. flag becomes
    /// true only after construction returns, so if ConstructUtilCapture throws, the finally block
    /// deletes the raw memory. If allocation returns null, construction is skipped and m_instance
    /// stays null. This wrapper always marks itself as owner.
    /// </summary>
    public UtilMCapture(PXCMSession session){
        UtilCapture* mem=(UtilCapture*)NativeModule.New(1752u);
        UtilCapture* inst=null;
        bool flag=false;
        try {
            if (mem!=null) {
                PXCSession* z=(PXCSession*)session.m_instance;
                inst=NativeModule.ConstructUtilCapture(mem,z);
            }
            flag=true;
        }
        finally {
// Cleanup code
            if (!flag) NativeModule.Delete((void*)mem);
        }
        m_instance=inst;
        IntPtr value=new IntPtr(0);
        m_name_filter=value;
        m_instance_delete=true;
    }
    public virtual PXCMCapture capture {
        get {return QueryCapture();}
    }
    public virtual PXCMCapture.Device device {
        get {return QueryDevice();}
    }
    [System.Obsolete("Use QueryAudioStream() instead")]
    public virtual PXCMCapture.AudioStream audioStream {
        get {return QueryAudioStream();}
    }
    /// <summary>
    /// Matches on the top 16 bits only: the mask is type AND 0xFFFF0000, compared with the format's
    /// top 16 bits. For example, type 0x00010000 matches formats 0x00010003 and 0x00010004 alike,
    /// and the first such image in array order wins. It returns null for an empty array or no
    /// match, and a null element throws.
    /// </summary>
    public virtual PXCMImage QueryImage(PXCMImage[] src,PXCMImage.ImageType type) {
        PXCMImage image;
        int i;
        int mask=(int)type&unchecked((int)0xFFFF0000);
        for (i=0;i<src.Length;i++) {
            image=src[i];
            PXCMImage.ImageInfo info=image.info;
            if (((int)info.format&unchecked((int)0xFFFF0000))==mask) return image;
        }
        return null;
    }
    /// <summary>
    /// Needs an exact format match and returns the first such image, or null.
    /// </summary>
    public virtual PXCMImage QueryImageByFormat(PXCMImage[] src,PXCMImage.ColorFormat format) {
        PXCMImage image;
        int i;
        for (i=0;i<src.Length;i++) {
            image=src[i];
            PXCMImage.ImageInfo info=image.info;
            if (info.format==format) return image;
        }
        return null;
    }
    public void Dispose() {
        Dispose(true);
        System.GC.SuppressFinalize(this);
    }
    private void DisposeManaged() {
        DisposeUnmanaged();
        System.GC.SuppressFinalize(this);
    }
    internal UtilCapture* QueryInstance() { return m_instance; }
    /// <summary>
    /// The finalizer takes the unmanaged-only path, which releases the same native resources.
    /// </summary>
    ~UtilMCapture() { Dispose(false); }
    /// <summary>
    /// Each call builds a new wrapper with b_delete false around the native pointer, and returns
    /// null when the native lookup gives none.
    /// </summary>
    public PXCMCapture QueryCapture() {
        PXCCapture* p=Module1.GetCaptureInstance(m_instance);
        return p!=null ? new PXCMCapture((PXCBase*)p,false) : null;
    }
    public PXCMCapture.Device QueryDevice() {
        PXCCapture.Device* p=Module1.GetCaptureDevice(m_instance);
        return p!=null ? new PXCMCapture.Device((PXCBase*)p,false) : null;
    }
    public PXCMCapture.AudioStream QueryAudioStream() {
        PXCCapture.AudioStream* p=Module1.GetCaptureAudioStream(m_instance);
        return p!=null ? new PXCMCapture.AudioStream((PXCBase*)p,false) : null;
    }
    /// <summary>
    /// Releases the native UtilCapture when this wrapper owns it, and the name filter, once.
    /// </summary>
    private void DisposeUnmanaged() {
        // Releases only an owned instance, then clears both fields so a second dispose, or the
        // finalizer after Dispose, does nothing.
        if (m_instance!=null && m_instance_delete) Module1.ReleaseUtilCapture(m_instance);
        m_instance=null;
        if (m_name_filter!=IntPtr.Zero) Marshal.FreeBSTR(m_name_filter);
        m_name_filter=IntPtr.Zero;
    }
    /// <summary>
    /// Both branches run the same release; only the explicit path also suppresses the finalizer.
    /// </summary>
    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions] protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] Boolean disposing) {
                if (disposing) {
                    DisposeUnmanaged();
                    System.GC.SuppressFinalize(this);
                }
                else {
                    DisposeUnmanaged();
                }
            }
}
public unsafe partial class UtilMCaptureFile : UtilMCapture {
    /// <summary>
    /// Reuses the base pointer field; QueryInstance below reinterprets it as a file capture.
    /// </summary>
    internal UtilMCaptureFile(UtilCaptureFile* instance,Boolean b_delete):base((UtilCapture*)instance,b_delete){}
    internal new UtilCaptureFile* QueryInstance() { return (UtilCaptureFile*)m_instance; }
    public void SetMask(PXCMImage.ImageType types) { Module1.SetCaptureFileMask(QueryInstance(),(int)types); }
    public void SetRealtime(Boolean realtime) { Module1.SetCaptureFileRealtime(QueryInstance(),realtime); }
    /// <summary>
    /// If the capture has no disk I/O object, the pause request is dropped silently; the flag goes
    /// to native code as 1 or 0.
    /// </summary>
    public void SetPause(Boolean pause) {
        UtilCaptureFile.DiskIO* diskIO=Module1.GetCaptureFileDiskIO(QueryInstance());
        if (diskIO!=null) Module1.SetPauseState(diskIO,pause?1:0);
    }
    /// <summary>
    /// Seeks by frame index, while SetTimePosition seeks by timestamp; the matching Query methods
    /// read the current position back from native code.
    /// </summary>
    public void SetPosition(int frame) { Module1.SeekRecordedFrame(QueryInstance(),frame); }
    public int QueryPosition() { return Module1.GetRecordedFrameIndex(QueryInstance()); }
    public void SetTimePosition(ulong ts) { Module1.SeekRecordedTimestamp(QueryInstance(),ts); }
    public ulong QueryTimePosition() { return Module1.GetRecordedTimestamp(QueryInstance()); }
    /// <summary>
    /// The mask, pause and realtime properties are write-only and forward to the setters above.
    /// </summary>
    public virtual PXCMImage.ImageType mask {
        set {SetMask(value);}
    }
    public virtual Boolean pause {
        set {SetPause(value);}
    }
    public virtual Boolean realtime {
        set {SetRealtime(value);}
    }
    public virtual int position {
        set {SetPosition(value);}
        get {return QueryPosition();}
    }
    public virtual ulong timePosition {
        set {SetTimePosition(value);}
        get {return QueryTimePosition();}
    }
}
