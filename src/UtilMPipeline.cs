/*
 * Wraps a native pipeline object that Setup allocates as 10552 raw bytes and constructs through
 * NativeModule, with an optional BSTR file name and an optional session. SetupDelegates then
 * stores function pointers to fifteen managed delegates in the last bytes of that object, so
 * native code calls the virtual On* methods that subclasses override. The Enable* and Query*
 * methods reach one stage of the native object through the pointer walk in QueryStage and call
 * Module1 helpers on it. GCHandles keep the delegates alive until ReleaseResources, reached from
 * Dispose or the finalizer, frees them, the native object and the strings.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

public unsafe partial class UtilMPipeline :IDisposable
{
    /// <summary>
    /// Points at the native object constructed in Setup until ReleaseResources resets it to null;
    /// SetupDelegates and QueryStage require it to be non-null.
    /// </summary>
    internal unsafe UtilPipelineX* m_instance = null;
    /// <summary>
    /// Holds every BSTR that Setup allocates, and ReleaseResources frees them; Setup adds one only
    /// when a file name is given, which QueryCapture relies on.
    /// </summary>
    internal List<IntPtr> m_strings;
    /// <summary>
    /// Each handle roots one delegate whose function pointer sits inside the native object, so the
    /// garbage collector cannot reclaim the delegate while native code may still call it.
    /// </summary>
    internal System.Runtime.InteropServices.GCHandle m_OnGestureSetup_gch;
    internal System.Runtime.InteropServices.GCHandle m_OnSegmentationSetup_gch;
    internal System.Runtime.InteropServices.GCHandle m_OnFaceSetup_gch;
    internal System.Runtime.InteropServices.GCHandle m_OnFaceDetectionSetup_gch;
    internal System.Runtime.InteropServices.GCHandle m_OnFaceLandmarkSetup_gch;
    internal System.Runtime.InteropServices.GCHandle m_OnGesture_gch;
    internal System.Runtime.InteropServices.GCHandle m_OnAlertG_gch;
    internal System.Runtime.InteropServices.GCHandle m_OnReconnect_gch;
    internal System.Runtime.InteropServices.GCHandle m_OnDisconnect_gch;
    internal System.Runtime.InteropServices.GCHandle m_OnNewFrame_gch;
    internal System.Runtime.InteropServices.GCHandle m_OnImageX_gch;
    internal System.Runtime.InteropServices.GCHandle m_OnAudioX_gch;
    internal System.Runtime.InteropServices.GCHandle m_OnVoiceRecognitionSetup_gch;
    internal System.Runtime.InteropServices.GCHandle m_OnRecognized_gch;
    internal System.Runtime.InteropServices.GCHandle m_OnAlertVR_gch;

    /// <summary>
    /// Each read calls QueryCapture again and builds a fresh wrapper, so two reads return two
    /// distinct wrapper objects.
    /// </summary>
    public virtual UtilMCapture capture { get { return QueryCapture(); } }
    public virtual PXCMSession session { get { return QuerySession(); } }

    public virtual void OnReconnect() { }
    [ return: MarshalAs(UnmanagedType.U1) ] 
    public virtual bool OnDisconnect() { System.Threading.Thread.Sleep(10); return true; }
    [ return: MarshalAs(UnmanagedType.U1) ] 
    public virtual bool OnNewFrame() { return true; }
    public virtual void OnImage(PXCMImage image) { }
    public virtual void OnAudio(PXCMAudio audio) { }

    /// <summary>
    /// These and the parameterless Enable* methods below pass zeros for the remaining numeric
    /// arguments of the full overloads further down.
    /// </summary>
    public virtual void EnableImage(PXCMImage.ColorFormat format) { EnableImage(format, 0, 0); }
    public virtual void EnableAudio(PXCMAudio.AudioFormat format) { EnableAudio(format, 0, 0); }

    public virtual void EnableFaceLocation() { EnableFaceLocation(0); }
    public virtual void EnableFaceLandmark() { EnableFaceLandmark(0); }
    public virtual void OnFaceSetup(ref PXCMFaceAnalysis.ProfileInfo finfo) { }
    public virtual void OnFaceDetectionSetup(ref PXCMFaceAnalysis.Detection.ProfileInfo finfo) { }
    public virtual void OnFaceLandmarkSetup(ref PXCMFaceAnalysis.Landmark.ProfileInfo finfo) { }

    public virtual void EnableGesture() { EnableGesture(0); }
    public virtual void OnGestureSetup(ref PXCMGesture.ProfileInfo pinfo) { }
    public virtual void OnGesture(ref PXCMGesture.Gesture gesture) { }
    public virtual void OnAlert(ref PXCMVoiceRecognition.Alert data) { }
    public virtual void OnAlert(ref PXCMGesture.Alert alert) { }

    public virtual void EnableSegmentation() { EnableSegmentation(0); }
    public virtual void OnSegmentationSetup(ref PXCMSegmentation.ProfileInfo pinfo) { }

    public virtual void EnableVoiceRecognition() { EnableVoiceRecognition(0); }
    public virtual void OnVoiceRecognitionSetup(ref PXCMVoiceRecognition.ProfileInfo finfo) { }
    public virtual void OnRecognized(ref PXCMVoiceRecognition.Recognition data) { }

    /// <summary>
    /// Every constructor funnels into Setup. Omitting session passes null to the native
    /// constructor, omitting filename allocates no BSTR, and recording defaults to false.
    /// </summary>
    public UtilMPipeline(string filename)
    { Setup(null, filename, false); }
    public UtilMPipeline(PXCMSession session, string filename)
    { Setup(session, filename, false); }
    public UtilMPipeline(string filename, [MarshalAs(UnmanagedType.U1)] bool recording) // with recording request
    { Setup(null, filename, recording); }
    public UtilMPipeline(PXCMSession session, string filename, [MarshalAs(UnmanagedType.U1)] bool recording) // with recording request
    { Setup(session, filename, recording); }
    public UtilMPipeline() { Setup(null, null, false); }
    public UtilMPipeline(PXCMSession session) { Setup(session, null, false); }
 
    /// <summary>
    /// If Dispose was never called, the finalizer still releases native memory and handles through
    /// Dispose(false).
    /// </summary>
    ~UtilMPipeline() { this.Dispose(false); }

    internal unsafe UtilPipelineX* QueryInstance() { return this.m_instance; }

    internal unsafe delegate void OnImageXDelegate(IntPtr image);
    /// <summary>
    /// Native code calls this through the function pointer stored at offset 10532. It wraps the raw
    /// pointer in a PXCMImage built with false, as QuerySession does, and hands it to OnImage.
    /// </summary>
    internal unsafe void OnImageX(IntPtr image) 
    { 
        PXCMImage ii = new PXCMImage((PXCBase*)image.ToPointer(), false); 
        OnImage(ii); 
    }

    internal unsafe delegate void OnAudioXDelegate(IntPtr audio); 
    /// <summary>
    /// Follows the same pattern as OnImageX, for audio, through the slot at offset 10536.
    /// </summary>
    internal unsafe void OnAudioX(IntPtr audio) 
    {
        PXCMAudio ai = new PXCMAudio((PXCBase*)audio.ToPointer(), false);
        OnAudio(ai); 
    }

    /// <summary>
    /// Must run after m_instance points at the native object. For each callback it creates a
    /// delegate, allocates a GCHandle for it, and writes the delegate's function pointer into a
    /// slot of the native object.
    /// </summary>
    internal unsafe void SetupDelegates()
    {
         // Slots start at byte offset 10492 and advance by four: gesture setup is at 10492,
         // segmentation setup at 10496, and so on.
         OnGestureSetupDelegate od_OnGestureSetup = OnGestureSetup;
         m_OnGestureSetup_gch = System.Runtime.InteropServices.GCHandle.Alloc(od_OnGestureSetup);
         *(IntPtr*)((byte*)m_instance+10492) = Marshal.GetFunctionPointerForDelegate(od_OnGestureSetup);
         OnSegmentationSetupDelegate od_OnSegmentationSetup = OnSegmentationSetup;
         m_OnSegmentationSetup_gch = System.Runtime.InteropServices.GCHandle.Alloc(od_OnSegmentationSetup);
         *(IntPtr*)((byte*)m_instance+10496) = Marshal.GetFunctionPointerForDelegate(od_OnSegmentationSetup);
         OnFaceSetupDelegate od_OnFaceSetup = OnFaceSetup;
         m_OnFaceSetup_gch = System.Runtime.InteropServices.GCHandle.Alloc(od_OnFaceSetup);
         *(IntPtr*)((byte*)m_instance+10500) = Marshal.GetFunctionPointerForDelegate(od_OnFaceSetup);
         OnFaceDetectionSetupDelegate od_OnFaceDetectionSetup = OnFaceDetectionSetup;
         m_OnFaceDetectionSetup_gch = System.Runtime.InteropServices.GCHandle.Alloc(od_OnFaceDetectionSetup);
         *(IntPtr*)((byte*)m_instance+10504) = Marshal.GetFunctionPointerForDelegate(od_OnFaceDetectionSetup);
         OnFaceLandmarkSetupDelegate od_OnFaceLandmarkSetup = OnFaceLandmarkSetup;
         m_OnFaceLandmarkSetup_gch = System.Runtime.InteropServices.GCHandle.Alloc(od_OnFaceLandmarkSetup);
         *(IntPtr*)((byte*)m_instance+10508) = Marshal.GetFunctionPointerForDelegate(od_OnFaceLandmarkSetup);
         OnGestureDelegate od_OnGesture = OnGesture;
         m_OnGesture_gch = System.Runtime.InteropServices.GCHandle.Alloc(od_OnGesture);
         *(IntPtr*)((byte*)m_instance+10512) = Marshal.GetFunctionPointerForDelegate(od_OnGesture);
         // The delegate type picks the gesture overload of OnAlert; the voice alert slot further
         // down picks the other overload.
         OnAlertGDelegate od_OnAlertG = OnAlert;
         m_OnAlertG_gch = System.Runtime.InteropServices.GCHandle.Alloc(od_OnAlertG);
         *(IntPtr*)((byte*)m_instance+10516) = Marshal.GetFunctionPointerForDelegate(od_OnAlertG);
         OnReconnectDelegate od_OnReconnect = OnReconnect;
         m_OnReconnect_gch = System.Runtime.InteropServices.GCHandle.Alloc(od_OnReconnect);
         *(IntPtr*)((byte*)m_instance+10520) = Marshal.GetFunctionPointerForDelegate(od_OnReconnect);
         OnDisconnectDelegate od_OnDisconnect = OnDisconnect;
         m_OnDisconnect_gch = System.Runtime.InteropServices.GCHandle.Alloc(od_OnDisconnect);
         *(IntPtr*)((byte*)m_instance+10524) = Marshal.GetFunctionPointerForDelegate(od_OnDisconnect);
         OnNewFrameDelegate od_OnNewFrame = OnNewFrame;
         m_OnNewFrame_gch = System.Runtime.InteropServices.GCHandle.Alloc(od_OnNewFrame);
         *(IntPtr*)((byte*)m_instance+10528) = Marshal.GetFunctionPointerForDelegate(od_OnNewFrame);
         OnImageXDelegate od_OnImageX = OnImageX;
         m_OnImageX_gch = System.Runtime.InteropServices.GCHandle.Alloc(od_OnImageX);
         *(IntPtr*)((byte*)m_instance+10532) = Marshal.GetFunctionPointerForDelegate(od_OnImageX);
         OnAudioXDelegate od_OnAudioX = OnAudioX;
         m_OnAudioX_gch = System.Runtime.InteropServices.GCHandle.Alloc(od_OnAudioX);
         *(IntPtr*)((byte*)m_instance+10536) = Marshal.GetFunctionPointerForDelegate(od_OnAudioX);
         OnVoiceRecognitionSetupDelegate od_OnVoiceRecognitionSetup = OnVoiceRecognitionSetup;
         m_OnVoiceRecognitionSetup_gch = System.Runtime.InteropServices.GCHandle.Alloc(od_OnVoiceRecognitionSetup);
         *(IntPtr*)((byte*)m_instance+10540) = Marshal.GetFunctionPointerForDelegate(od_OnVoiceRecognitionSetup);
         OnRecognizedDelegate od_OnRecognized = OnRecognized;
         m_OnRecognized_gch = System.Runtime.InteropServices.GCHandle.Alloc(od_OnRecognized);
         *(IntPtr*)((byte*)m_instance+10544) = Marshal.GetFunctionPointerForDelegate(od_OnRecognized);
         // The last slot is at 10548, and 10548 + 4 = 10552, the byte count Setup allocates, so
         // the callback slots fill the tail of the native object.
         OnAlertVRDelegate od_OnAlertVR = OnAlert;
         m_OnAlertVR_gch = System.Runtime.InteropServices.GCHandle.Alloc(od_OnAlertVR);
         *(IntPtr*)((byte*)m_instance+10548) = Marshal.GetFunctionPointerForDelegate(od_OnAlertVR);
    }

    /// <summary>
    /// These delegate signatures fix how the runtime marshals each callback; ref parameters arrive
    /// from native code as pointers to the structs.
    /// </summary>
    internal delegate void OnGestureSetupDelegate(ref PXCMGesture.ProfileInfo pinfo);

    internal delegate void OnSegmentationSetupDelegate(ref PXCMSegmentation.ProfileInfo pinfo);

    internal delegate void OnFaceSetupDelegate(ref PXCMFaceAnalysis.ProfileInfo finfo);
    internal delegate void OnFaceDetectionSetupDelegate(ref PXCMFaceAnalysis.Detection.ProfileInfo finfo);
    internal delegate void OnFaceLandmarkSetupDelegate(ref PXCMFaceAnalysis.Landmark.ProfileInfo finfo);

    internal delegate void OnGestureDelegate(ref PXCMGesture.Gesture gesture);
    internal delegate void OnAlertGDelegate(ref PXCMGesture.Alert alert);

    internal delegate void OnReconnectDelegate();
    [ return: MarshalAs(UnmanagedType.U1) ] 
    internal delegate bool OnDisconnectDelegate();
    [ return: MarshalAs(UnmanagedType.U1) ] 
    internal delegate bool OnNewFrameDelegate();

    internal delegate void OnVoiceRecognitionSetupDelegate(ref PXCMVoiceRecognition.ProfileInfo finfo);

    internal delegate void OnRecognizedDelegate(ref PXCMVoiceRecognition.Recognition data);
    internal delegate void OnAlertVRDelegate(ref PXCMVoiceRecognition.Alert data);

    /// <summary>
    /// The IsAllocated guards skip handles that were never allocated, such as when Setup threw
    /// before SetupDelegates ran. Free clears each handle, so a repeated call frees nothing twice.
    /// </summary>
    internal void FreeDelegates()
    {
        if (m_OnGestureSetup_gch.IsAllocated) m_OnGestureSetup_gch.Free();
        if (m_OnSegmentationSetup_gch.IsAllocated) m_OnSegmentationSetup_gch.Free();
        if (m_OnFaceSetup_gch.IsAllocated) m_OnFaceSetup_gch.Free();
        if (m_OnFaceDetectionSetup_gch.IsAllocated) m_OnFaceDetectionSetup_gch.Free();
        if (m_OnFaceLandmarkSetup_gch.IsAllocated) m_OnFaceLandmarkSetup_gch.Free();
        if (m_OnGesture_gch.IsAllocated) m_OnGesture_gch.Free();
        if (m_OnAlertG_gch.IsAllocated) m_OnAlertG_gch.Free();
        if (m_OnReconnect_gch.IsAllocated) m_OnReconnect_gch.Free();
        if (m_OnDisconnect_gch.IsAllocated) m_OnDisconnect_gch.Free();
        if (m_OnNewFrame_gch.IsAllocated) m_OnNewFrame_gch.Free();
        if (m_OnImageX_gch.IsAllocated) m_OnImageX_gch.Free();
        if (m_OnAudioX_gch.IsAllocated) m_OnAudioX_gch.Free();
        if (m_OnVoiceRecognitionSetup_gch.IsAllocated) m_OnVoiceRecognitionSetup_gch.Free();
        if (m_OnRecognized_gch.IsAllocated) m_OnRecognized_gch.Free();
        if (m_OnAlertVR_gch.IsAllocated) m_OnAlertVR_gch.Free();
    }

    /// <summary>
    /// The order matters: the BSTR must exist before the native constructor receives its pointer,
    /// and the native object must exist before SetupDelegates writes into it.
    /// </summary>
    internal unsafe void Setup(PXCMSession session, string filename, [MarshalAs(UnmanagedType.U1)] bool recording)
    {
        m_strings = new List<IntPtr>();
        // A null session passes a null PXCSession pointer through to the native constructor.
        PXCSession* se = (session!=null) ? (PXCSession*)session.m_instance : null;
        char* fn = null;
        if (filename!=null)
        {
            // The BSTR stays allocated in m_strings for the life of the pipeline, since the native
            // constructor receives only its raw pointer.
            IntPtr fn2 = Marshal.StringToBSTR(filename);
            m_strings.Add(fn2);
            fn = (char*)fn2.ToPointer();
        }
        {
            UtilPipelineX* instance;
             unsafe {
                 // 10552 bytes covers the native object, including the callback slots that
                 // SetupDelegates writes. If allocation returns null, instance stays null; if the
                 // constructor throws, the buffer is deleted and the exception rethrown so the
                 // memory is not lost.
                 UtilPipelineX* buffer = (UtilPipelineX*)NativeModule.New(10552);
                 try {
                     if (buffer != null) {
                         instance = NativeModule.ConstructUtilPipelineX(buffer, se, fn, recording);
                     }
                     else instance = null;
                 } catch { NativeModule.Delete(buffer); throw; }
             };
             m_instance = instance;
        }
         SetupDelegates();
    }
  
    /// <summary>
    /// Both branches release the same resources; only explicit disposal suppresses finalization, so
    /// an explicitly disposed object is not finalized again.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool explicitDisposing)
    {
        if (explicitDisposing)
        {
            this.ReleaseResources();
            System.GC.SuppressFinalize(this);
        }
        else
        {
            this.ReleaseResources();
        }
    }
    /// <summary>
    /// Calling SuppressFinalize a second time here has no further effect.
    /// </summary>
    public void Dispose() { this.Dispose(true); System.GC.SuppressFinalize(this); }

    /// <summary>
    /// The n-th stage of the native pipeline (0 Raw, 1 Face, 2 Gesture, 3 Segmentation, 4 Voice):
    /// each stage's +4 points to the next.
    /// </summary>
    internal unsafe void* QueryStage(int n)
    {
        // For n = 2, stage starts at m_instance and reads the 32-bit value at +4 to reach stage 1,
        // then reads the value at stage 1 + 4 to reach stage 2. A zero or negative n returns
        // m_instance itself.
        byte* stage = (byte*)m_instance;
        while (n-- > 0) stage = (byte*)*(int*)(stage + 4);
        return stage;
    }

    /// <summary>
    /// Each Enable method below casts its target stage to the native type matching the index listed
    /// on QueryStage, and forwards any enum value as an int.
    /// </summary>
    public virtual void EnableImage(PXCMImage.ColorFormat format, uint width, uint height)
    { Module1.AddRawStreamProfile((UtilPipelineRaw*)QueryStage(0), (int)format, width, height); }
    public virtual void EnableAudio(PXCMAudio.AudioFormat format, uint sampleRate, uint nchannels)
    { Module1.SetRawAudioInfo((UtilPipelineRaw*)QueryStage(0), (int)format, sampleRate, nchannels); }
    public virtual void EnableFaceLocation(int iuid) { Module1.SetModuleIuid((UtilPipelineFace*)QueryStage(1), iuid); }
    public virtual void EnableFaceLandmark(int iuid) { Module1.SetSecondaryModuleIuid((UtilPipelineFace*)QueryStage(1), iuid); }
    public virtual void EnableGesture(int iuid) { Module1.SetGestureModuleId((UtilPipelineGesture*)QueryStage(2), iuid); }
    public virtual void EnableSegmentation(int iuid) { Module1.SetSegmentationModuleId((UtilPipelineSegmentation*)QueryStage(3), iuid); }
    public virtual void EnableVoiceRecognition(int iuid) { Module1.SetVoiceModuleId((UtilPipelineVoice*)QueryStage(4), iuid); }

    public virtual PXCMSession QuerySession()
    {
        // Returns null when the raw stage reports no session; otherwise it returns a new wrapper
        // created with false.
        PXCSession* session = Module1.GetRawSession((UtilPipelineRaw*)QueryStage(0));
        return session != null ? new PXCMSession((PXCBase*)session, false) : null;
    }

    /// <summary>
    /// The pipeline's own capture, not owned by the wrapper: a UtilMCaptureFile when the pipeline
    /// reads or records a file.
    /// </summary>
    public virtual UtilMCapture QueryCapture()
    {
        UtilCapture* capture = Module1.GetRawCapture((UtilPipelineRaw*)QueryStage(0));
        if (capture == null) return null;
        // m_strings is non-empty only when a file name was passed. So a pipeline built with a file
        // name yields a UtilMCaptureFile, and one built with UtilMPipeline() yields a plain
        // UtilMCapture.
        return m_strings.Count > 0 ? new UtilMCaptureFile((UtilCaptureFile*)capture, false) : new UtilMCapture(capture, false);
    }

    /// <summary>
    /// Runs from Dispose and from the finalizer; a second call finds nothing left to release.
    /// </summary>
    internal void ReleaseResources()
    {
        // Setting m_instance and m_strings to null after release is what makes a repeat call skip
        // them. The null checks also cover a Setup that threw before m_instance was assigned.
        FreeDelegates();
        if (m_instance != null) Module1.ReleaseUtilPipelineX(m_instance);
        m_instance = null;
        if (m_strings != null) foreach (IntPtr s in m_strings) Marshal.FreeBSTR(s);
        m_strings = null;
    }
}
