/*
 * Implements the low-level parts of a capture playback and recording layer by reading and writing
 * native structures at fixed byte offsets, with every pointer held as 32 bits. Playback objects
 * count their devices and streams from begin and end pointers. They then allocate a device or
 * stream object with @new, construct it, and free the memory if construction throws. Disk I/O
 * keeps a 64-bit position at offset 0, plus a pause flag and a saved position that
 * ResumeDiskPlayback and SetPauseState keep in step, while RealtimeSync paces delivery against
 * QueryPerformanceCounter. The remaining helpers maintain contiguous sample and profile arrays
 * with their growth limits, and tree nodes whose links, key and flags sit at fixed offsets.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Status values returned as pxcStatus; zero is success, and SubmitInputs treats any
    /// non-negative status as success.
    /// </summary>
    private const int StatusNoError = 0;
    private const int StatusFeatureUnsupported = -1;
    /// <summary>
    /// Returned when a device or stream index is past the end of its table.
    /// </summary>
    private const int StatusItemUnavailable = -3;
    private const int StatusAllocFailed = -102;
    /// <summary>
    /// The only property code the two property setters act on; they ignore any other code.
    /// </summary>
    private const int CustomPlaybackProperty = 67108864;

    /// <summary>
    /// Returns its argument unchanged; nothing is copied.
    /// </summary>
    internal static unsafe UtilCaptureImpl.DeviceImpl.StreamProfile* IdentityStreamProfile(UtilCaptureImpl.DeviceImpl.StreamProfile* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Reports every pair of arguments as equivalent without reading either.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AreEquivalent(std.hg* left, std.hg* right)
    {
        return true;
    }

    internal static unsafe void ReleaseVideoProfileInfo(PXCCapture.VideoStream.ProfileInfo* _Ptr)
    {
    }

    internal static unsafe void ReleaseAudioProfileInfo(PXCCapture.AudioStream.ProfileInfo* _Ptr)
    {
    }

    internal static unsafe void ReleaseStreamInfo(PXCCapture.Device.StreamInfo* _Ptr)
    {
    }

    internal static unsafe void ReleaseStreamProfile(UtilCaptureImpl.DeviceImpl.StreamProfile* _Ptr)
    {
    }

    internal static unsafe void ReleaseDeviceInfo(PXCCapture.DeviceInfo* _Ptr)
    {
    }

    internal static unsafe void ReleaseSampleContext(UtilCaptureImpl.DeviceImpl.SampleContext** _Ptr)
    {
    }

    /// <summary>
    /// Stores the frame count at offset 1764 of the capture file object, next to the recording flag
    /// at 1760 and the disk handle at 1752 that other methods here read.
    /// </summary>
    internal static unsafe void SetRecordedFrames(UtilCaptureFile* captureFile, int frames)
    {
        *(int*)((nint)captureFile + 1764) = frames;
    }

    /// <summary>
    /// Each Submit overload only reinterprets the capture file as its UtilCapture base and forwards
    /// to LocateStreams; unlike SubmitInputs, none of them writes a device record.
    /// </summary>
    internal static unsafe pxcStatus SubmitAudioDataDesc(UtilCaptureFile* captureFile, PXCCapture.AudioStream.DataDesc* inputs)
    {
        return LocateStreams((UtilCapture*)captureFile, inputs);
    }

    internal static unsafe pxcStatus SubmitVideoDataDesc(UtilCaptureFile* captureFile, PXCCapture.VideoStream.DataDesc* inputs)
    {
        return LocateStreams((UtilCapture*)captureFile, inputs);
    }

    internal static unsafe pxcStatus SubmitVideoInputs(UtilCaptureFile* captureFile, std.DataDescVector* vinputs)
    {
        return LocateStreams((UtilCapture*)captureFile, vinputs);
    }

    internal static unsafe pxcStatus SubmitAudioInputs(UtilCaptureFile* captureFile, std.AudioDescVector* ainputs)
    {
        return LocateStreams((UtilCapture*)captureFile, ainputs);
    }

    /// <summary>
    /// Sets the disk position held in the first 8 bytes of DiskIO to an absolute value and returns
    /// it; the value is not checked against anything.
    /// </summary>
    internal static unsafe ulong SeekDiskPosition(UtilCaptureFile.DiskIO* diskIO, ulong pos)
    {
        *(long*)diskIO = (long)pos;
        return pos;
    }

    /// <summary>
    /// Adds a signed byte count to the stored position, so a negative nbytes moves backwards; for
    /// example, position 1000 with nbytes -200 gives 800, which is returned as unsigned.
    /// </summary>
    internal static unsafe ulong AdvanceDiskPosition(UtilCaptureFile.DiskIO* diskIO, int nbytes)
    {
        *(long*)diskIO = *(long*)diskIO + nbytes;
        return (ulong)(*(long*)diskIO);
    }

    /// <summary>
    /// Rewinds to offset 0 before passing the header and its fixed size of 128 bytes to
    /// TransferDiskBytes, so the header always corresponds to the start of the file.
    /// </summary>
    internal static unsafe void InitializeDiskHeader(UtilCaptureFile.DiskIO* diskIO, UtilCaptureFile.DiskIO.Header* header)
    {
        *(long*)diskIO = 0L;
        TransferDiskBytes(diskIO, (void*)header, 128u);
    }

    /// <summary>
    /// Offset 16 holds the position saved at pause time, and the int at 96 holds the pause flag. A
    /// saved position is restored first, then dropped if playback is no longer paused. While
    /// paused, every call therefore rewinds to the same point.
    /// </summary>
    internal static unsafe void ResumeDiskPlayback(UtilCaptureFile.DiskIO* diskIO)
    {
        ulong pausedPosition = (ulong)(*(long*)((nint)diskIO + 16));
        if (pausedPosition > 0ul)
        {
            *(long*)diskIO = (long)pausedPosition;
            if (*(int*)((nint)diskIO + 96) == 0)
            {
                *(long*)((nint)diskIO + 16) = 0L;
            }
        }

        // Runs after the restore step, so the first paused call captures the position at which
        // pausing took effect; for example, pausing at 4096 with nothing saved stores 4096, and
        // the next call resets the position to 4096.
        if (*(int*)((nint)diskIO + 96) != 0 && *(long*)((nint)diskIO + 16) == 0L)
        {
            *(long*)((nint)diskIO + 16) = *(long*)diskIO;
        }
    }

    /// <summary>
    /// Clearing the flag also discards the saved position, so ResumeDiskPlayback stops rewinding.
    /// Setting the flag keeps any saved value, and the next ResumeDiskPlayback call fills an empty
    /// one.
    /// </summary>
    internal static unsafe void SetPauseState(UtilCaptureFile.DiskIO* diskIO, int pause)
    {
        *(int*)((nint)diskIO + 96) = pause;
        if (pause == 0)
        {
            *(long*)((nint)diskIO + 16) = 0L;
        }
    }

    /// <summary>
    /// Both Return…RecordingStatus methods pass the status through unchanged and ignore the
    /// recording argument.
    /// </summary>
    internal static unsafe pxcStatus ReturnVideoRecordingStatus(CaptureRecording.VideoStreamRecording* recording, pxcStatus sts)
    {
        return sts;
    }

    internal static unsafe pxcStatus ReturnAudioRecordingStatus(CaptureRecording.AudioStreamRecording* recording, pxcStatus sts)
    {
        return sts;
    }

    /// <summary>
    /// RealtimeSync holds the last timestamp at offset 0, the counter frequency at 8 and the last
    /// counter reading at 16. The last timestamp starts at -1, which is the maximum as an unsigned
    /// value, so the first wait call cannot wait and only samples the counter.
    /// </summary>
    internal static unsafe RealtimeSync* InitializeRealtimeSync(RealtimeSync* sync)
    {
        QueryPerformanceFrequency((_LARGE_INTEGER*)((nint)sync + 8));
        *(long*)sync = -1L;
        return sync;
    }

    /// <summary>
    /// Timestamp steps are divided by 1e7 to get seconds and multiplied by the counter frequency to
    /// get ticks. The wait is measured from the counter reading stored by the previous call, not
    /// from now, so time already spent since then is subtracted. Every branch stores ts as the new
    /// last timestamp, so a backwards step resets the reference.
    /// </summary>
    internal static unsafe void WaitForRealtimeTimestamp(RealtimeSync* sync, ulong ts)
    {
        ulong lastTimestamp = (ulong)(*(long*)sync);
        if (ts > lastTimestamp)
        {
            long frequency = *(long*)((nint)sync + 8);
            // For example, a frequency of 10,000,000 and a step of 333,333 give 0.0333333 s, or
            // 333,333 ticks.
            long ticks = (long)((ts - lastTimestamp) / 1e+07 * frequency);
            // Caps a single wait at one second of counter ticks, however far the timestamp jumps.
            if (ticks > frequency)
            {
                ticks = frequency;
            }

            long* counter = (long*)((nint)sync + 16);
            long start = *counter;
            long target = start + ticks;
            // When the step truncates to zero ticks, the loop is skipped and the counter is not
            // re-read, so the reading at offset 16 keeps its older value.
            if (start < target)
            {
                // Busy-waits, yielding the rest of the time slice with Sleep(0) on each pass; the
                // last counter value read stays at offset 16 for the next call.
                do
                {
                    QueryPerformanceCounter((_LARGE_INTEGER*)counter);
                    Sleep(0u);
                }
                while (*counter < target);
            }
        }
        else
        {
            // A timestamp equal to or older than the last one, including the first call after
            // initialization, waits for nothing and only refreshes the counter reading.
            QueryPerformanceCounter((_LARGE_INTEGER*)((nint)sync + 16));
        }

        *(long*)sync = (long)ts;
    }

    /// <summary>
    /// Frees the map's nodes through its tree base.
    /// </summary>
    internal static unsafe void ReleaseNodeCollection(std.UIntPairMap* collection)
    {
        ReleaseMapNodes((std.UIntPairTree*)collection);
    }

    /// <summary>
    /// Playback streams and playback objects are released through the implementation base they are
    /// cast to; no playback-specific cleanup happens here.
    /// </summary>
    internal static unsafe void ReleaseVideoStreamPlayback(CapturePlayback.VideoStreamPlayback* stream)
    {
        ReleaseVideoStreamImpl((UtilCaptureImpl.VideoStreamImpl*)stream);
    }

    internal static unsafe void ReleaseAudioStreamPlayback(CapturePlayback.AudioStreamPlayback* stream)
    {
        ReleaseAudioStreamImpl((UtilCaptureImpl.AudioStreamImpl*)stream);
    }

    internal static unsafe void ReleaseCapturePlayback(CapturePlayback* playback)
    {
        ReleaseUtilCaptureImpl((UtilCaptureImpl*)playback);
    }

    /// <summary>
    /// The device table holds 1056-byte entries, with begin and end pointers at offsets 16 and 20;
    /// for example, a span of 2112 bytes gives two devices, so didx 2 returns
    /// StatusItemUnavailable. The int at offset 64 of the playback is passed on to the constructor.
    /// </summary>
    internal static unsafe pxcStatus CreateDevicePlayback(CapturePlayback* playback, uint didx, PXCCapture.Device** instance)
    {
        if (didx >= (uint)((*(int*)((nint)playback + 16 + 4) - *(int*)((nint)playback + 16)) / 1056))
        {
            return (pxcStatus)StatusItemUnavailable;
        }

        // If @new returns null, construction is skipped and device stays null, which leads to
        // StatusAllocFailed below.
        CapturePlayback.DevicePlayback* memory = (CapturePlayback.DevicePlayback*)@new(256u);
        CapturePlayback.DevicePlayback* device = null;
        bool constructed = false;
        // The finally block frees the raw block only when the constructor throws; the exception
        // still propagates, and *instance is not written.
        try
        {
            if (memory != null)
            {
                device = ConstructDevicePlayback(memory, playback, (int)didx, *(int*)((nint)playback + 64));
            }

            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                DeleteCaptureBuffer(memory);
            }
        }

        *instance = (PXCCapture.Device*)device;
        // *instance has already been written, so on failure the caller sees null rather than an
        // older pointer.
        if (device == null)
        {
            return (pxcStatus)StatusAllocFailed;
        }
        else
        {
            return (pxcStatus)StatusNoError;
        }
    }

    /// <summary>
    /// Only CustomPlaybackProperty changes state: the float is truncated toward zero and stored as
    /// an int at offset 200, so 2.9 stores 2. The status returned is StatusFeatureUnsupported for
    /// every property, that one included.
    /// </summary>
    internal static unsafe pxcStatus SetPlaybackPropertyValue(CapturePlayback.DevicePlayback* device, PXCCapture.Device.Property pty, float value)
    {
        if (pty == (PXCCapture.Device.Property)CustomPlaybackProperty)
        {
            *(int*)((nint)device + 200) = (int)(double)value;
        }

        return (pxcStatus)StatusFeatureUnsupported;
    }

    /// <summary>
    /// The stream table at offsets 12 and 16 holds 32-byte entries, so (end - begin) &gt;&gt; 5 is
    /// the count; for example, 96 bytes give three streams. An out-of-range index and a failed
    /// allocation both leave created null and return StatusItemUnavailable. A constructor exception
    /// frees the 28-byte block and propagates.
    /// </summary>
    internal static unsafe pxcStatus CreateWaveStreamPlayback(WaveFilePlayback.DevicePlayback* device, uint sidx, int cuid, void** stream)
    {
        WaveFilePlayback.AudioStreamPlayback* created = null;
        if (sidx < (uint)(*(int*)((nint)device + 12 + 4) - *(int*)((nint)device + 12) >> 5))
        {
            WaveFilePlayback.AudioStreamPlayback* memory = (WaveFilePlayback.AudioStreamPlayback*)@new(28u);
            bool constructed = false;
            try
            {
                if (memory != null)
                {
                    created = ConstructWaveAudioStream(memory, device, (int)sidx);
                }

                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    DeleteWaveBuffer(memory);
                }
            }
        }

        *stream = created;
        if (created == null)
        {
            return (pxcStatus)StatusItemUnavailable;
        }
        else
        {
            return (pxcStatus)StatusNoError;
        }
    }

    /// <summary>
    /// The event whose handle sits at offset 176 is set only after DeliverDeviceSample returns.
    /// </summary>
    internal static unsafe void DeliverWaveSample(WaveFilePlayback.DevicePlayback* device, uint sidx, UtilCaptureImpl.DeviceImpl.SampleContext* context)
    {
        DeliverDeviceSample((UtilCaptureImpl.DeviceImpl*)device, sidx, context);
        SetEvent(*(int*)((nint)device + 176));
    }

    /// <summary>
    /// The order here is reversed from DeliverWaveSample: the event at offset 176 is set before the
    /// base SignalDeviceReady runs.
    /// </summary>
    internal static unsafe void SignalWaveDeviceReady(WaveFilePlayback.DevicePlayback* device)
    {
        SetEvent(*(int*)((nint)device + 176));
        SignalDeviceReady((UtilCaptureImpl.DeviceImpl*)device);
    }

    internal static unsafe void ReleaseWaveAudioStream(WaveFilePlayback.AudioStreamPlayback* stream)
    {
        ReleaseAudioStreamImpl((UtilCaptureImpl.AudioStreamImpl*)stream);
    }

    internal static unsafe void ReleaseWaveFilePlayback(WaveFilePlayback* playback)
    {
        ReleaseUtilCaptureImpl((UtilCaptureImpl*)playback);
    }

    /// <summary>
    /// Follows the same steps as CreateDevicePlayback, with a 192-byte wave device object, the same
    /// 1056-byte device table at offsets 16 and 20, and the int from offset 64.
    /// </summary>
    internal static unsafe pxcStatus CreateWaveDevicePlayback(WaveFilePlayback* playback, uint didx, PXCCapture.Device** instance)
    {
        if (didx >= (uint)((*(int*)((nint)playback + 16 + 4) - *(int*)((nint)playback + 16)) / 1056))
        {
            return (pxcStatus)StatusItemUnavailable;
        }

        WaveFilePlayback.DevicePlayback* memory = (WaveFilePlayback.DevicePlayback*)@new(192u);
        WaveFilePlayback.DevicePlayback* device = null;
        bool constructed = false;
        try
        {
            if (memory != null)
            {
                device = ConstructWaveDevicePlayback(memory, playback, (int)didx, *(int*)((nint)playback + 64));
            }

            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                DeleteCaptureBuffer(memory);
            }
        }

        *instance = (PXCCapture.Device*)device;
        if (device == null)
        {
            return (pxcStatus)StatusAllocFailed;
        }
        else
        {
            return (pxcStatus)StatusNoError;
        }
    }

    /// <summary>
    /// Same rule as SetPlaybackPropertyValue, but the truncated value is stored at offset 144 of
    /// the wave device.
    /// </summary>
    internal static unsafe pxcStatus SetWavePropertyValue(WaveFilePlayback.DevicePlayback* device, PXCCapture.Device.Property pty, float value)
    {
        if (pty == (PXCCapture.Device.Property)CustomPlaybackProperty)
        {
            *(int*)((nint)device + 144) = (int)(double)value;
        }

        return (pxcStatus)StatusFeatureUnsupported;
    }

    /// <summary>
    /// Locates video and audio streams in one call. The device record is written only on a
    /// non-negative status with the recording flag at offset 1760 set, so a failed locate never
    /// produces a record.
    /// </summary>
    internal static unsafe pxcStatus SubmitInputs(UtilCaptureFile* captureFile, std.DataDescVector* vinputs, std.AudioDescVector* ainputs)
    {
        pxcStatus status = LocateStreams((UtilCapture*)captureFile, vinputs, ainputs);
        if ((int)status >= 0 && *(int*)((nint)captureFile + 1760) != 0)
        {
            WriteDeviceRecord(captureFile);
        }

        return status;
    }

    /// <summary>
    /// Closes the disk I/O in every case but frees its memory only when bit 0 of flags is set; the
    /// pointer is returned either way and is dangling after a freeing call.
    /// </summary>
    internal static unsafe void* DestroyDiskIO(UtilCaptureFile.DiskIO* diskIO, uint flags)
    {
        CloseDiskIO(diskIO);
        if ((flags & 1u) != 0u)
        {
            delete((void*)diskIO);
        }

        return (void*)diskIO;
    }

    /// <summary>
    /// The disk handle at offset 1752 is zero when there is none; both seek methods then do
    /// nothing, and GetRecordedFrameIndex returns -1.
    /// </summary>
    internal static unsafe void SeekRecordedFrame(UtilCaptureFile* captureFile, int frame)
    {
        uint diskHandle = (uint)(*(int*)((nint)captureFile + 1752));
        if (diskHandle != 0u)
        {
            SeekDiskFrame(diskHandle, frame);
        }
    }

    internal static unsafe void SeekRecordedTimestamp(UtilCaptureFile* captureFile, ulong ts)
    {
        uint diskHandle = (uint)(*(int*)((nint)captureFile + 1752));
        if (diskHandle != 0u)
        {
            SeekDiskTimestamp(diskHandle, ts);
        }
    }

    internal static unsafe int GetRecordedFrameIndex(UtilCaptureFile* captureFile)
    {
        uint diskHandle = (uint)(*(int*)((nint)captureFile + 1752));
        if (diskHandle != 0u)
        {
            return GetDiskFrameIndex(diskHandle);
        }
        else
        {
            return -1;
        }
    }

    /// <summary>
    /// The four Delete…Buffer methods are identical and release a block with delete; the create
    /// methods above use them to free memory when a constructor throws.
    /// </summary>
    internal static unsafe void DeleteRawBuffer(void* pthis)
    {
        delete(pthis);
    }

    internal static unsafe void DeleteUnusedBuffer(void* pthis)
    {
        delete(pthis);
    }

    internal static unsafe void DeleteWaveBuffer(void* pthis)
    {
        delete(pthis);
    }

    internal static unsafe void DeleteCaptureBuffer(void* pthis)
    {
        delete(pthis);
    }

    /// <summary>
    /// Reads the first 32-bit field of the handle and returns it as the stream pointer.
    /// </summary>
    internal static unsafe PXCCapture.AudioStream* GetAudioStreamFromHandle(AudioStreamHandle* handle)
    {
        return (PXCCapture.AudioStream*)*(int*)handle;
    }

    /// <summary>
    /// A SampleList holds three 32-bit pointers: begin at 0, end of used entries at 4 and end of
    /// reserved storage at 8; all three at zero means empty with no storage.
    /// </summary>
    internal static unsafe std.SampleList* InitializeSampleList(std.SampleList* list)
    {
        *(int*)list = 0;
        *(int*)((nint)list + 4) = 0;
        *(int*)((nint)list + 8) = 0;
        return list;
    }

    /// <summary>
    /// Entries are 16 bytes. When _Val points into the list's own storage, its index is taken
    /// before ReserveSampleEntries may move that storage, and the source pointer is rebuilt from
    /// the new base. For example, base 0x1000 and _Val 0x1020 give index 2, so after a move to
    /// 0x2000 the source is 0x2020. Storage grows only when the used end equals the reserved end.
    /// </summary>
    internal static unsafe void AppendSampleEntry(std.SampleList* list, std.SampleEntry* _Val)
    {
        uint last = (uint)(*(int*)((nint)list + 4));
        bool insideList = (nuint)(nint)_Val < last && (uint)(*(int*)list) <= (nuint)(nint)_Val;
        std.SampleEntry* source = _Val;
        if (insideList)
        {
            nint index = (nint)_Val - *(int*)list >> 4;
            if ((int)last == *(int*)((nint)list + 8))
            {
                ReserveSampleEntries(list, 1u);
            }

            source = (std.SampleEntry*)(index * 16 + *(int*)list);
        }
        else if ((int)last == *(int*)((nint)list + 8))
        {
            ReserveSampleEntries(list, 1u);
        }

        // The 16 bytes are copied as two 64-bit words into the slot at the old used end, and then
        // the used end advances by one entry.
        std.SampleEntry* target = (std.SampleEntry*)*(int*)((nint)list + 4);
        if (target != null)
        {
            *(long*)target = *(long*)source;
            *(long*)((nint)target + 8) = *(long*)((nint)source + 8);
        }

        *(int*)((nint)list + 4) = *(int*)((nint)list + 4) + 16;
    }

    /// <summary>
    /// Orphans outstanding iterators before freeing the storage, then zeroes all three pointers;
    /// with a zero base nothing is freed and the list is just zeroed. ResetSampleList below takes
    /// the same steps.
    /// </summary>
    internal static unsafe void ClearSampleList(std.SampleList* list)
    {
        if (*(int*)list != 0)
        {
            OrphanAllIterators((std._Container_base0*)list);
            delete((void*)*(int*)list);
        }

        *(int*)list = 0;
        *(int*)((nint)list + 4) = 0;
        *(int*)((nint)list + 8) = 0;
    }

    /// <summary>
    /// Used entries are (end - begin) / 16; for example, 48 bytes give 3.
    /// </summary>
    internal static unsafe uint GetSampleListCount(std.SampleList* list)
    {
        return (uint)(*(int*)((nint)list + 4) - *(int*)list >> 4);
    }

    /// <summary>
    /// Has no bounds check: _Pos is scaled by 16 and added to begin, so callers keep _Pos below
    /// GetSampleListCount.
    /// </summary>
    internal static unsafe std.SampleEntry* GetSampleListEntry(std.SampleList* list, uint _Pos)
    {
        return (std.SampleEntry*)((int)(_Pos * 16u) + *(int*)list);
    }

    /// <summary>
    /// Iterators here are a single 32-bit node pointer, and this copies the node stored at offset 4
    /// of the tree into result, as GetNodeHeadIterator does for the map. The equality tests below
    /// compare only that pointer.
    /// </summary>
    internal static unsafe std.IntTreeIterator* CopyTreeRootIterator(std.IntTree* tree, std.IntTreeIterator* result)
    {
        *(int*)result = *(int*)((nint)tree + 4);
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsIteratorDifferent(std.IntTreeIterator* iterator, std.IntTreeIterator* _Right)
    {
        return *(int*)iterator != *(int*)_Right;
    }

    internal static unsafe std.SampleEntry* CopySampleEntry(std.SampleEntry* entry, std.SampleEntry* _Right)
    {
        *(long*)entry = *(long*)_Right;
        *(long*)((nint)entry + 8) = *(long*)((nint)_Right + 8);
        return entry;
    }

    internal static unsafe std.UIntTreeIterator* GetNodeHeadIterator(std.UIntPairTree* map, std.UIntTreeIterator* result)
    {
        *(int*)result = *(int*)((nint)map + 4);
        return result;
    }

    /// <summary>
    /// A node's value starts at offset 12, after its three links.
    /// </summary>
    internal static unsafe std.UIntPair* GetNodeValuePointer(std.UIntTreeIterator* iterator)
    {
        return (std.UIntPair*)(*(int*)iterator + 12);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsIteratorEqual(std.UIntTreeConstIterator* iterator, std.UIntTreeConstIterator* _Right)
    {
        return *(int*)iterator == *(int*)_Right;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsIteratorNotEqual(std.UIntTreeConstIterator* iterator, std.UIntTreeConstIterator* _Right)
    {
        return *(int*)iterator != *(int*)_Right;
    }

    /// <summary>
    /// True when _Ptr lies in [begin, end), with begin at offset 0 and end at offset 4;
    /// AppendSampleEntry uses the same test to spot an argument that aliases the container's own
    /// elements.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsVideoProfileInRange(std.VideoProfileVector* vector, PXCCapture.VideoStream.ProfileInfo* _Ptr)
    {
        return (nuint)(nint)_Ptr < (uint)(*(int*)((nint)vector + 4)) && (uint)(*(int*)vector) <= (nuint)(nint)_Ptr;
    }

    internal static unsafe void AssignVideoProfileRange(std.VideoProfileVector* vector, PXCCapture.VideoStream.ProfileInfo* first, PXCCapture.VideoStream.ProfileInfo* last)
    {
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsAudioProfileInRange(std.AudioProfileVector* vector, PXCCapture.AudioStream.ProfileInfo* _Ptr)
    {
        return (nuint)(nint)_Ptr < (uint)(*(int*)((nint)vector + 4)) && (uint)(*(int*)vector) <= (nuint)(nint)_Ptr;
    }

    internal static unsafe void AssignAudioProfileRange(std.AudioProfileVector* vector, PXCCapture.AudioStream.ProfileInfo* first, PXCCapture.AudioStream.ProfileInfo* last)
    {
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsStreamInfoInRange(std.StreamInfoVector* vector, PXCCapture.Device.StreamInfo* _Ptr)
    {
        return (nuint)(nint)_Ptr < (uint)(*(int*)((nint)vector + 4)) && (uint)(*(int*)vector) <= (nuint)(nint)_Ptr;
    }

    internal static unsafe void AssignStreamInfoRange(std.StreamInfoVector* vector, PXCCapture.Device.StreamInfo* first, PXCCapture.Device.StreamInfo* last)
    {
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsDeviceInfoInRange(std.DeviceInfoVector* vector, PXCCapture.DeviceInfo* _Ptr)
    {
        return (nuint)(nint)_Ptr < (uint)(*(int*)((nint)vector + 4)) && (uint)(*(int*)vector) <= (nuint)(nint)_Ptr;
    }

    internal static unsafe void AssignDeviceInfoRange(std.DeviceInfoVector* vector, PXCCapture.DeviceInfo* first, PXCCapture.DeviceInfo* last)
    {
    }

    /// <summary>
    /// The first and last iterators are the begin and used-end pointers at offsets 0 and 4.
    /// </summary>
    internal static unsafe std.SampleListIterator* GetSampleListFirst(std.SampleList* list, std.SampleListIterator* result)
    {
        *(int*)result = *(int*)list;
        return result;
    }

    internal static unsafe std.SampleListIterator* GetSampleListLast(std.SampleList* list, std.SampleListIterator* result)
    {
        *(int*)result = *(int*)((nint)list + 4);
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsSampleEntryInRange(std.SampleList* list, std.SampleEntry* _Ptr)
    {
        return (nuint)(nint)_Ptr < (uint)(*(int*)((nint)list + 4)) && (uint)(*(int*)list) <= (nuint)(nint)_Ptr;
    }

    internal static unsafe void ResetSampleList(std.SampleList* list)
    {
        if (*(int*)list != 0)
        {
            OrphanAllIterators((std._Container_base0*)list);
            delete((void*)*(int*)list);
        }

        *(int*)list = 0;
        *(int*)((nint)list + 4) = 0;
        *(int*)((nint)list + 8) = 0;
    }

    internal static unsafe void AssignSampleEntryRange(std.SampleList* list, std.SampleEntry* first, std.SampleEntry* last)
    {
    }

    /// <summary>
    /// Zeroes the three storage pointers; the allocator argument is not read.
    /// </summary>
    internal static unsafe std.SampleListStorage* InitializeRangeContainer(std.SampleListStorage* container, std.SampleEntryAllocator* _Al)
    {
        *(int*)container = 0;
        *(int*)((nint)container + 4) = 0;
        *(int*)((nint)container + 8) = 0;
        return container;
    }

    internal static unsafe void ReleaseRangeContainer(std.SampleListStorage* container)
    {
    }

    internal static unsafe std.SampleEntryAllocator* GetAllocatorReference(std.SampleEntryAllocator* allocator)
    {
        return allocator;
    }

    /// <summary>
    /// Returns the left allocator and copies nothing from other.
    /// </summary>
    [SpecialName]
    internal static unsafe std.SampleEntryAllocator* AssignAllocator(std.SampleEntryAllocator* allocator, std.SampleEntryAllocator* other)
    {
        return allocator;
    }

    /// <summary>
    /// Stores the node found by FindIntTreeNode as the iterator's pointer, held in 32 bits like
    /// every pointer here.
    /// </summary>
    internal static unsafe std.IntTreeIterator* FindTreeEntry(std.IntTree* tree, std.IntTreeIterator* result, int* _Keyval)
    {
        *(int*)result = (int)FindIntTreeNode(tree, _Keyval);
        return result;
    }

    /// <summary>
    /// Frees only the head node found at offset 4 of the tree base; other nodes are not walked
    /// here.
    /// </summary>
    internal static unsafe void ReleaseTreeHead(std.IntTreeBase* head)
    {
        delete((void*)*(int*)((nint)head + 4));
    }

    internal static unsafe int* GetNodeKeyPointer(std.IntTreeValue._Node* _Pnode)
    {
        return (int*)((nint)_Pnode + 12);
    }

    /// <summary>
    /// Plain less-than on signed keys sets the int tree's order. IsUnsignedKeyLess does the same on
    /// unsigned keys, so a bit pattern that sorts first here as -1 sorts last there.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsKeyLess(std.IntComparer* comparer, int* _Left, int* _Right)
    {
        return *_Left < *_Right;
    }

    internal static unsafe std.IntTreeIterator* CreateTreeIterator(std.IntTreeIterator* iterator, std.IntTreeValue._Node* _Pnode, std.IntTreeBase* _Plist)
    {
        *(int*)iterator = (int)_Pnode;
        return iterator;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsTreeIteratorEqual(std.IntTreeIterator* iterator, std.IntTreeIterator* _Right)
    {
        return *(int*)iterator == *(int*)_Right;
    }

    internal static unsafe std.IntTreeValue._Node* GetTreeHeadNode(std.IntTreeConstIterator* head)
    {
        return (std.IntTreeValue._Node*)*(int*)head;
    }

    internal static unsafe std.UIntTreeIterator* FindNodeByKey(std.UIntPairTree* map, std.UIntTreeIterator* result, uint* _Keyval)
    {
        *(int*)result = (int)FindMapNode(map, _Keyval);
        return result;
    }

    /// <summary>
    /// Returns the head node at offset 4 of the map, viewed as a pointer to its first link slot.
    /// </summary>
    internal static unsafe std.UIntTreeValue._Node** GetNodeChildrenPointer(std.UIntPairTree* map)
    {
        return (std.UIntTreeValue._Node**)*(int*)((nint)map + 4);
    }

    internal static unsafe void ReleaseNodeHead(std.UIntTreeBase* head)
    {
        delete((void*)*(int*)((nint)head + 4));
    }

    internal static unsafe uint* GetNodeKeyUnsigned(std.UIntTreeValue._Node* _Pnode)
    {
        return (uint*)((nint)_Pnode + 12);
    }

    internal static unsafe std.jw* ReturnSameIterator(std.jw* iterator)
    {
        return iterator;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsUnsignedKeyLess(std.UIntComparer* comparer, uint* _Left, uint* _Right)
    {
        return *_Left < *_Right;
    }

    internal static unsafe std.UIntTreeIterator* CreateNodeIterator(std.UIntTreeIterator* iterator, std.UIntTreeValue._Node* _Pnode, std.UIntTreeBase* _Plist)
    {
        *(int*)iterator = (int)_Pnode;
        return iterator;
    }

    internal static unsafe std.UIntPair* GetNodeValueRef(std.UIntTreeIterator* iterator)
    {
        return (std.UIntPair*)(*(int*)iterator + 12);
    }

    internal static unsafe std.UIntTreeIterator* ClearNodeIterator(std.UIntTreeIterator* iterator)
    {
        ClearIteratorBase((std.TreeIteratorBase*)iterator);
        return iterator;
    }

    internal static unsafe std.UIntTreeValue._Node* GetNodeHeadPointer(std.TreeIteratorBase* head)
    {
        return (std.UIntTreeValue._Node*)*(int*)head;
    }

    /// <summary>
    /// Packs two 32-bit values into the pair at offsets 0 and 4.
    /// </summary>
    internal static unsafe std.UIntPair* MakeNodePair(std.UIntPair* pair, uint* _Val1, uint* _Val2)
    {
        *(int*)pair = *(int*)_Val1;
        *(int*)((nint)pair + 4) = *(int*)_Val2;
        return pair;
    }

    internal static unsafe uint* AllocateUintBuffer(std.UIntAllocator* allocator, uint _Count)
    {
        return AllocateUIntMemory(_Count, 0);
    }

    /// <summary>
    /// The property code goes in as a 32-bit int at offset 0 and the float at offset 4, making an
    /// 8-byte pair; MakeStreamPropertyPair builds the same layout.
    /// </summary>
    internal static unsafe std.PropertyPair* MakePropertyValuePair(std.PropertyPair* pair, PXCCapture.Device.Property* _Val1, float* _Val2)
    {
        *(int*)pair = *(int*)_Val1;
        *(float*)((nint)pair + 4) = *_Val2;
        return pair;
    }

    /// <summary>
    /// The buffer pointer sits at offset 28 of the callback object, as it does for frame callbacks.
    /// </summary>
    internal static unsafe char* GetSampleCallbackBuffer(SampleCallbacks.CallbackImpl* callback)
    {
        return (char*)*(int*)((nint)callback + 28);
    }

    internal static unsafe SampleCallbackPtr* SetSampleCallback(SampleCallbackPtr* holder, SampleCallbacks.CallbackImpl* callback)
    {
        *(int*)holder = (int)callback;
        return holder;
    }

    internal static unsafe SampleCallbacks.CallbackImpl* GetSampleCallback(SampleCallbackPtr* holder)
    {
        return (SampleCallbacks.CallbackImpl*)*(int*)holder;
    }

    /// <summary>
    /// Returns the stored callback and zeroes the holder, so the caller takes ownership and the
    /// holder no longer refers to it; ReleaseFrameCallback works the same way.
    /// </summary>
    internal static unsafe SampleCallbacks.CallbackImpl* ReleaseSampleCallback(SampleCallbackPtr* holder)
    {
        int callback = *(int*)holder;
        *(int*)holder = 0;
        return (SampleCallbacks.CallbackImpl*)callback;
    }

    internal static unsafe char* GetFrameCallbackBuffer(FrameCallbacks.CallbackImpl* callback)
    {
        return (char*)*(int*)((nint)callback + 28);
    }

    internal static unsafe FrameCallbackPtr* SetFrameCallback(FrameCallbackPtr* holder, FrameCallbacks.CallbackImpl* callback)
    {
        *(int*)holder = (int)callback;
        return holder;
    }

    internal static unsafe FrameCallbacks.CallbackImpl* GetFrameCallback(FrameCallbackPtr* holder)
    {
        return (FrameCallbacks.CallbackImpl*)*(int*)holder;
    }

    internal static unsafe FrameCallbacks.CallbackImpl* ReleaseFrameCallback(FrameCallbackPtr* holder)
    {
        int callback = *(int*)holder;
        *(int*)holder = 0;
        return (FrameCallbacks.CallbackImpl*)callback;
    }

    /// <summary>
    /// Counts 68-byte entries between the pointers at offsets 0 and 8, the same span
    /// GrowVideoProfileCapacity starts from.
    /// </summary>
    internal static unsafe uint GetVideoProfileCount(std.VideoProfileVector* vector)
    {
        return (uint)((*(int*)((nint)vector + 8) - *(int*)vector) / 68);
    }

    /// <summary>
    /// 63161283 is 4294967295 / 68 rounded down, the most 68-byte entries a 32-bit address range
    /// holds.
    /// </summary>
    internal static unsafe uint GetVideoProfileMaxSize(std.VideoProfileVector* vector)
    {
        return 63161283u;
    }

    /// <summary>
    /// Grows by half the current span: 10 grows to 15, and if _Count is 20 the result is 20. If
    /// adding the half would pass the maximum, grown drops to 0, so _Count is returned as it is.
    /// The other Grow methods follow the same steps with their own entry sizes and maxima.
    /// </summary>
    internal static unsafe uint GrowVideoProfileCapacity(std.VideoProfileVector* vector, uint _Count)
    {
        uint grown;
        uint capacity = (uint)((*(int*)((nint)vector + 8) - *(int*)vector) / 68);
        uint half = capacity >> 1;
        if (63161283u - half < capacity)
        {
            grown = 0u;
        }
        else
        {
            grown = half + capacity;
        }

        uint result = grown;
        if (grown < _Count)
        {
            result = _Count;
        }

        return result;
    }

    /// <summary>
    /// Audio profile entries are 64 bytes, hence the shift by 6; the maximum 67108863 is 2^26 - 1.
    /// </summary>
    internal static unsafe uint GetAudioProfileCount(std.AudioProfileVector* vector)
    {
        return (uint)(*(int*)((nint)vector + 8) - *(int*)vector >> 6);
    }

    internal static unsafe uint GetAudioProfileMaxSize(std.AudioProfileVector* vector)
    {
        return 67108863u;
    }

    internal static unsafe uint GrowAudioProfileCapacity(std.AudioProfileVector* vector, uint _Count)
    {
        uint grown;
        uint capacity = (uint)(*(int*)((nint)vector + 8) - *(int*)vector >> 6);
        uint half = capacity >> 1;
        if (67108863u - half < capacity)
        {
            grown = 0u;
        }
        else
        {
            grown = half + capacity;
        }

        uint result = grown;
        if (grown < _Count)
        {
            result = _Count;
        }

        return result;
    }

    /// <summary>
    /// Stream info entries are 32 bytes, hence the shift by 5; the maximum 134217727 is 2^27 - 1.
    /// </summary>
    internal static unsafe uint GetStreamInfoCount(std.StreamInfoVector* vector)
    {
        return (uint)(*(int*)((nint)vector + 8) - *(int*)vector >> 5);
    }

    internal static unsafe uint GetStreamInfoMaxSize(std.StreamInfoVector* vector)
    {
        return 134217727u;
    }

    internal static unsafe uint GrowStreamInfoCapacity(std.StreamInfoVector* vector, uint _Count)
    {
        uint grown;
        uint capacity = (uint)(*(int*)((nint)vector + 8) - *(int*)vector >> 5);
        uint half = capacity >> 1;
        if (134217727u - half < capacity)
        {
            grown = 0u;
        }
        else
        {
            grown = half + capacity;
        }

        uint result = grown;
        if (grown < _Count)
        {
            result = _Count;
        }

        return result;
    }

    /// <summary>
    /// Device info entries are 1056 bytes, the same size the create methods divide by; 4067203 is
    /// 4294967295 / 1056 rounded down.
    /// </summary>
    internal static unsafe uint GetDeviceInfoCount(std.DeviceInfoVector* vector)
    {
        return (uint)((*(int*)((nint)vector + 8) - *(int*)vector) / 1056);
    }

    internal static unsafe uint GetDeviceInfoMaxSize(std.DeviceInfoVector* vector)
    {
        return 4067203u;
    }

    internal static unsafe uint GrowDeviceInfoCapacity(std.DeviceInfoVector* vector, uint _Count)
    {
        uint grown;
        uint capacity = (uint)((*(int*)((nint)vector + 8) - *(int*)vector) / 1056);
        uint half = capacity >> 1;
        if (4067203u - half < capacity)
        {
            grown = 0u;
        }
        else
        {
            grown = half + capacity;
        }

        uint result = grown;
        if (grown < _Count)
        {
            result = _Count;
        }

        return result;
    }

    /// <summary>
    /// Uses the reserved end at offset 8, whereas GetSampleListCount uses the used end at offset 4;
    /// the maximum 268435455 is 2^28 - 1 for 16-byte entries.
    /// </summary>
    internal static unsafe uint GetSampleListCapacity(std.SampleList* list)
    {
        return (uint)(*(int*)((nint)list + 8) - *(int*)list >> 4);
    }

    internal static unsafe uint GetSampleListMaxSize(std.SampleList* list)
    {
        return 268435455u;
    }

    internal static unsafe void ClearSampleRange(std.SampleList* list, std.SampleEntry* _First, std.SampleEntry* _Last)
    {
    }

    internal static unsafe uint GrowSampleListCapacity(std.SampleList* list, uint _Count)
    {
        uint grown;
        uint capacity = (uint)(*(int*)((nint)list + 8) - *(int*)list >> 4);
        uint half = capacity >> 1;
        if (268435455u - half < capacity)
        {
            grown = 0u;
        }
        else
        {
            grown = half + capacity;
        }

        uint result = grown;
        if (grown < _Count)
        {
            result = _Count;
        }

        return result;
    }

    /// <summary>
    /// Frees the block with delete; count is not used, and neither is it in the other Free methods.
    /// </summary>
    internal static unsafe void FreeSampleEntry(std.SampleEntryAllocator* allocator, std.SampleEntry* _Ptr, uint count)
    {
        delete((void*)_Ptr);
    }

    internal static unsafe int* GetTreeNodeKeyPointer(std.IntTreeValue._Node* _Pnode)
    {
        return (int*)((nint)_Pnode + 12);
    }

    internal static unsafe int* ReturnIntPointer(int* _Val)
    {
        return _Val;
    }

    internal static unsafe void FreeTreeNode(std.IntTreeNodeAllocator* allocator, std.IntTreeValue._Node* _Ptr, uint count)
    {
        delete((void*)_Ptr);
    }

    internal static unsafe std.IntTreeConstIterator* CreateTreeHeadIterator(std.IntTreeConstIterator* iterator, std.IntTreeValue._Node* _Pnode, std.IntTreeBase* _Plist)
    {
        *(int*)iterator = (int)_Pnode;
        return iterator;
    }

    internal static unsafe std.UIntTreeValue._Node** GetNodeChildrenPointerCast(std.UIntTreeValue._Node* _Pnode)
    {
        return (std.UIntTreeValue._Node**)_Pnode;
    }

    internal static unsafe std.UIntPair* GetNodeValueOffset(std.UIntTreeValue._Node* _Pnode)
    {
        return (std.UIntPair*)((nint)_Pnode + 12);
    }

    [SpecialName]
    internal static unsafe std.jw* AssignIterator(std.jw* iterator, std.jw* other)
    {
        return iterator;
    }

    internal static unsafe void FreeTreeNodeEntry(std.UIntTreeNodeAllocator* allocator, std.UIntTreeValue._Node* _Ptr, uint count)
    {
        delete((void*)_Ptr);
    }

    internal static unsafe std.UIntTreeConstIterator* CreateSetIterator(std.UIntTreeConstIterator* iterator, std.UIntTreeValue._Node* _Pnode, std.UIntTreeBase* _Plist)
    {
        *(int*)iterator = (int)_Pnode;
        return iterator;
    }

    internal static unsafe std.UIntPair* GetSetNodeValue(std.UIntTreeConstIterator* iterator)
    {
        return (std.UIntPair*)(*(int*)iterator + 12);
    }

    internal static unsafe std.UIntTreeConstIterator* ClearSetIterator(std.UIntTreeConstIterator* iterator)
    {
        ClearIteratorBase((std.TreeIteratorBase*)iterator);
        return iterator;
    }

    internal static unsafe std.UIntPairValue* MakeUintPair(std.UIntPairValue* pair, uint* _Val1, uint* _Val2)
    {
        *(int*)pair = *(int*)_Val1;
        *(int*)((nint)pair + 4) = *(int*)_Val2;
        return pair;
    }

    /// <summary>
    /// 1073741823 is 2^30 - 1, the most 4-byte elements in a 32-bit range.
    /// </summary>
    internal static unsafe uint GetMaxSizeUint(std.Buffer* allocator)
    {
        return 1073741823u;
    }

    internal static unsafe uint** AllocateUintArray(std.PointerAllocator* allocator, uint _Count)
    {
        return AllocateUIntPointerMemory(_Count, 0);
    }

    internal static unsafe std.PropertyPair* MakeStreamPropertyPair(std.PropertyPair* pair, PXCCapture.Device.Property* _Val1, float* _Val2)
    {
        *(int*)pair = *(int*)_Val1;
        *(float*)((nint)pair + 4) = *_Val2;
        return pair;
    }

    /// <summary>
    /// Stores the entry pointer; the container argument is not kept.
    /// </summary>
    internal static unsafe std.SampleListIterator* CreateSampleIterator(std.SampleListIterator* iterator, std.SampleEntry* _Parg, std._Container_base0* _Pvector)
    {
        *(int*)iterator = (int)_Parg;
        return iterator;
    }

    /// <summary>
    /// Compares only the first 32-bit field of each argument.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsHandleNotEqual(std.iu* handle, std.iu* _Right)
    {
        return *(int*)handle != *(int*)_Right;
    }

    /// <summary>
    /// Each Allocate wrapper passes the count and a zero second argument to its memory function;
    /// the allocator object itself is not read.
    /// </summary>
    internal static unsafe PXCCapture.VideoStream.ProfileInfo* AllocateVideoProfiles(std.Allocator* allocator, uint _Count)
    {
        return AllocateVideoProfileMemory(_Count, 0);
    }

    internal static unsafe PXCCapture.AudioStream.ProfileInfo* AllocateAudioProfiles(std.AudioProfileAllocator* allocator, uint _Count)
    {
        return AllocateAudioProfileMemory(_Count, 0);
    }

    internal static unsafe uint GetAudioProfileMaxCount(std.AudioProfileAllocator* allocator)
    {
        return 67108863u;
    }

    internal static unsafe PXCCapture.Device.StreamInfo* AllocateStreamInfos(std.StreamInfoAllocator* allocator, uint _Count)
    {
        return AllocateStreamInfoMemory(_Count, 0);
    }

    internal static unsafe uint GetStreamInfoMaxCount(std.StreamInfoAllocator* allocator)
    {
        return 134217727u;
    }

    internal static unsafe PXCCapture.DeviceInfo* AllocateDeviceInfos(std.DeviceInfoAllocator* allocator, uint _Count)
    {
        return AllocateDeviceInfoMemory(_Count, 0);
    }

    internal static unsafe uint GetDeviceInfoMaxCount(std.DeviceInfoAllocator* allocator)
    {
        return 4067203u;
    }

    internal static unsafe std.SampleEntry* AllocateSampleEntries(std.SampleEntryAllocator* allocator, uint _Count)
    {
        return AllocateSampleEntryMemory(_Count, 0);
    }

    internal static unsafe uint GetSampleEntryMaxCount(std.SampleEntryAllocator* allocator)
    {
        return 268435455u;
    }

    /// <summary>
    /// Both slot getters start from the head node at offset 4 of the tree: GetTreeRootSlot returns
    /// that node's link at offset 0, and GetTreeHeadSlot returns its link at offset 4.
    /// </summary>
    internal static unsafe std.IntTreeValue._Node** GetTreeRootSlot(std.IntTree* tree)
    {
        return (std.IntTreeValue._Node**)*(int*)((nint)tree + 4);
    }

    internal static unsafe std.IntTreeValue._Node** GetTreeHeadSlot(std.IntTree* tree)
    {
        return (std.IntTreeValue._Node**)(*(int*)((nint)tree + 4) + 4);
    }

    internal static unsafe sbyte* GetNodeColorPointer(std.IntTreeValue._Node* _Pnode)
    {
        // Node layout: three link pointers at 0, 4 and 8, the key or value at 12, the colour byte
        // at 16 and the is-nil byte at 17.
        return (sbyte*)((nint)_Pnode + 16);
    }

    internal static unsafe sbyte* GetNodeIsNilPointer(std.IntTreeValue._Node* _Pnode)
    {
        return (sbyte*)((nint)_Pnode + 17);
    }

    internal static unsafe std.IntTreeValue._Node** GetNodeLeftSlot(std.IntTreeValue._Node* _Pnode)
    {
        return (std.IntTreeValue._Node**)_Pnode;
    }

    internal static unsafe std.IntTreeValue._Node** GetNodeParentSlot(std.IntTreeValue._Node* _Pnode)
    {
        return (std.IntTreeValue._Node**)((nint)_Pnode + 4);
    }

    /// <summary>
    /// The left link is at offset 0, the parent at 4 and the right link at 8.
    /// </summary>
    internal static unsafe std.IntTreeValue._Node** GetNodeRightSlot(std.IntTreeValue._Node* _Pnode)
    {
        return (std.IntTreeValue._Node**)((nint)_Pnode + 8);
    }

    /// <summary>
    /// Returns the tree without reading the comparer or the allocator.
    /// </summary>
    internal static unsafe std.IntTreeValue* CreateTreeWithComparer(std.IntTreeValue* tree, std.IntComparer* _Parg, std.IntAllocator* _Al)
    {
        return tree;
    }

    internal static unsafe std.IntTreeValue._Node* AllocateTreeNodes(std.IntTreeNodeAllocator* allocator, uint _Count)
    {
        return AllocateIntTreeNodeMemory(_Count, 0);
    }
}
