// Own native types of the module. Module1 reaches them by byte offset, so they are declared empty.

public struct UtilCapture { }
/// <summary>
/// ConstructUtilPipelineX builds one of these in a 1776-byte NativeModule block through
/// Module1.ConstructUtilCaptureFile when it gets a file name, and stores the result at +16 as its
/// capture.
/// </summary>
public struct UtilCaptureFile { public struct DiskIO { public struct Header { } } }
public struct UtilCaptureImpl
{
    public struct DeviceImpl { public struct SampleContext { } public struct StreamProfile { } }
    public struct VideoStreamImpl { }
    public struct AudioStreamImpl { }
}
public struct CapturePlayback
{
    public struct DevicePlayback { }
    public struct VideoStreamPlayback { }
    public struct AudioStreamPlayback { }
}
public struct CaptureRecording
{
    public struct VideoStreamRecording { }
    public struct AudioStreamRecording { }
}
public struct WaveFilePlayback
{
    public struct DevicePlayback { }
    public struct AudioStreamPlayback { }
}
public struct RealtimeSync { }
public struct SampleCallbacks { public struct CallbackImpl { } }
public struct FrameCallbacks { public struct CallbackImpl { } }
public struct SampleCallbackPtr { }
public struct FrameCallbackPtr { }
public struct SyncPointHolder { }
public struct BoolHandle { }
public struct ImageSlot { }
public struct AudioSlot { }
public struct AudioStreamHandle { }
public struct PointerVector { }
public struct ContainerHeader { }
public struct WideString { }
public struct WideStringVector { }
public struct WideStringVectorBase { }
public struct WideStringIterator { }
public struct WideStringConstIterator { }
public struct WideStringAllocator { }
public struct WideCharAllocator { }
public struct WideCharAllocatorHolder { }
public struct AllocatorBase { }
public struct a { public struct NameBuffer { } }
public struct AlertHandler { }
public struct CommandHandler { }
/// <summary>
/// Reached through pointers cast to byte*: ConstructUtilPipelineX lays its five stages at offsets
/// 0, 2428, 4372, 6340 and 8428 of the caller's 10552-byte block, so the struct's one-byte C# size
/// plays no part in its layout.
/// </summary>
public struct UtilPipelineX { }
public struct UtilPipelineRaw { }
public struct UtilPipelineFace { }
public struct UtilPipelineGesture { }
public struct UtilPipelineSegmentation { }
public struct UtilPipelineVoice { }
public struct locale { }
public struct exception { }
public struct runtime_error { }
public struct system_error { }
public struct ios_base { public struct failure { } }
public struct PXCCallbackBase { }
/// <summary>
/// QueryPerformanceFrequency and QueryPerformanceCounter write a full 8-byte long through a pointer
/// to this type, so callers must point at 8 writable bytes.
/// </summary>
public struct _LARGE_INTEGER { }
