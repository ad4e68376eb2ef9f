/*
 * Reads and writes fields of unmanaged pipeline objects at fixed byte offsets, and supplies the
 * wide-string, string-vector and pointer-vector helpers those objects rely on. The gesture, voice
 * and segmentation pipelines each get a pause flag, a session getter, and module id and name
 * setters that also raise a flag byte. The raw pipeline records up to four stream profiles and one
 * audio request. Every WideString helper uses one layout: characters inline or a heap pointer at
 * offset 0, length at 16 and capacity at 20, where capacity 7 is the empty inline state and 8 or
 * more means a heap buffer is owned. Vectors keep first, last and end-of-storage pointers at 0, 4
 * and 8, and push operations reserve room before they construct at the last pointer and advance
 * it.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using std;

internal partial class Module1
{
    /// <summary>
    /// Stores the pause flag as a single byte at offset 1964 of the gesture pipeline; nothing else
    /// is touched.
    /// </summary>
    internal static unsafe void SetGesturePaused(UtilPipelineGesture* self, [MarshalAs(UnmanagedType.U1)] bool pause)
    {
        *(bool*)((IntPtr)(void*)self + 1964) = pause;
    }

    /// <summary>
    /// Empty handler: the profile is ignored and the pipeline is left unchanged.
    /// </summary>
    internal static unsafe void HandleGestureProfile(UtilPipelineGesture* self, PXCGesture.ProfileInfo* profile)
    {
    }

    /// <summary>
    /// Empty handler: gesture results are dropped here.
    /// </summary>
    internal static unsafe void HandleGestureResult(UtilPipelineGesture* self, PXCGesture.Gesture* gesture)
    {
    }

    /// <summary>
    /// Empty handler: alerts are dropped here.
    /// </summary>
    internal static unsafe void HandleGestureAlert(UtilPipelineGesture* self, PXCGesture.Alert* alert)
    {
    }

    internal static unsafe PXCGesture* GetGestureSession(UtilPipelineGesture* self)
    {
        // Offset 16 holds a 32-bit value that is reinterpreted as the session pointer, so pointers
        // in this layout are 4 bytes wide; a zero there yields null.
        return (PXCGesture*)(*(int*)((IntPtr)(void*)self + 16));
    }

    /// <summary>
    /// Both this setter and SetGestureModuleName set the byte at 1348 to 1, so either way of
    /// choosing a module leaves the same flag raised; the id goes to 1368.
    /// </summary>
    internal static unsafe void SetGestureModuleId(UtilPipelineGesture* self, int iuid)
    {
        *(sbyte*)((IntPtr)(void*)self + 1348) = 1;
        *(int*)((IntPtr)(void*)self + 1368) = iuid;
    }

    internal static unsafe void SetGestureModuleName(UtilPipelineGesture* self, char* name)
    {
        *(sbyte*)((IntPtr)(void*)self + 1348) = 1;
        // Copies the name into the 256-character buffer at offset 1404 with wcscpy_s, which checks
        // the destination size, so names must fit in 255 characters plus the terminator.
        wcscpy_s((char*)((IntPtr)(void*)self + 1404), 256u, name);
    }

    /// <summary>
    /// Does nothing; the raw pipeline keeps whatever state it had.
    /// </summary>
    internal static unsafe void ResetRawPipeline(UtilPipelineRaw* self)
    {
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsRawPipelineReady(UtilPipelineRaw* self)
    {
        // Always reports ready; no field is inspected.
        return true;
    }

    /// <summary>
    /// Empty handler: images passed here are ignored.
    /// </summary>
    internal static unsafe void HandleRawImage(UtilPipelineRaw* self, PXCImage* image)
    {
    }

    /// <summary>
    /// Empty handler: audio passed here is ignored.
    /// </summary>
    internal static unsafe void HandleRawAudio(UtilPipelineRaw* self, PXCAudio* audio)
    {
    }

    internal static unsafe PXCSession* GetRawSession(UtilPipelineRaw* self)
    {
        // Reads the 32-bit session pointer stored at offset 8 of the raw pipeline.
        return (PXCSession*)(*(int*)((IntPtr)(void*)self + 8));
    }

    internal static unsafe UtilCapture* GetRawCapture(UtilPipelineRaw* self)
    {
        // Reads the capture pointer at offset 16; the session pointer sits at 8 and the audio
        // pointer at 32.
        return (UtilCapture*)(*(int*)((IntPtr)(void*)self + 16));
    }

    internal static unsafe PXCAudio* GetRawAudio(UtilPipelineRaw* self)
    {
        // Returns the audio pointer at offset 32 as stored, with no check for zero.
        return (PXCAudio*)(*(int*)((IntPtr)(void*)self + 32));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsRawStateOne(UtilPipelineRaw* self)
    {
        // The int at offset 52 is a state code; this getter and the two after it each compare it
        // with one constant, so at most one of them is true at a time.
        return *(int*)((IntPtr)(void*)self + 52) == 1;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsRawStateFour(UtilPipelineRaw* self)
    {
        // True only when the state code at offset 52 equals 4.
        return *(int*)((IntPtr)(void*)self + 52) == 4;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsRawStateThree(UtilPipelineRaw* self)
    {
        // True only when the state code at offset 52 equals 3.
        return *(int*)((IntPtr)(void*)self + 52) == 3;
    }

    internal static unsafe void AddRawStreamProfile(UtilPipelineRaw* self, int format, uint width, uint height)
    {
        // Offset 2424 counts the profiles recorded so far; each profile occupies a 64-byte slot.
        int num = *(int*)((IntPtr)(void*)self + 2424);
        // Only four slots exist, so once the count reaches 4 further calls are ignored without
        // error and the count stays at 4.
        if (num < 4)
        {
            *(int*)((IntPtr)(void*)self + 64 * num + 72) = format;
            // Format is always stored, but sizes only when both are non-zero; a zero width or
            // height leaves the slot's size fields as they were. For count 0: format goes to
            // offset 72, width to 64 and 56, height to 68 and 60, and the count becomes 1.
            if (width > 0u && height > 0u)
            {
                *(int*)((IntPtr)(void*)self + (*(int*)((IntPtr)(void*)self + 2424) + 1) * 64) = (int)width;
                *(int*)((IntPtr)(void*)self + 64 * *(int*)((IntPtr)(void*)self + 2424) + 56) = (int)width;
                *(int*)((IntPtr)(void*)self + 64 * *(int*)((IntPtr)(void*)self + 2424) + 68) = (int)height;
                *(int*)((IntPtr)(void*)self + 64 * *(int*)((IntPtr)(void*)self + 2424) + 60) = (int)height;
            }
            *(int*)((IntPtr)(void*)self + 2424) = *(int*)((IntPtr)(void*)self + 2424) + 1;
        }
    }

    /// <summary>
    /// Writes the audio request's format, sample rate and channel count into the AudioInfo of the
    /// audio DataDesc at offset 1336.
    /// </summary>
    internal static unsafe void SetRawAudioInfo(UtilPipelineRaw* self, int format, uint sampleRate, uint nchannels)
    {
        *(int*)((IntPtr)(void*)self + 1336) = format;
        *(int*)((IntPtr)(void*)self + 1340) = (int)sampleRate;
        *(int*)((IntPtr)(void*)self + 1344) = (int)nchannels;
    }

    /// <summary>
    /// Sleeps for 10 milliseconds and then reports success; the pipeline is not touched.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool WaitBriefly(UtilPipelineRaw* self)
    {
        Sleep(10u);
        return true;
    }

    internal static unsafe int GetContainerSize(ContainerHeader* self)
    {
        // Returns the int stored at offset 8 of the header.
        return *(int*)((IntPtr)(void*)self + 8);
    }

    /// <summary>
    /// Builds a vector of size pointer slots: stores size at offset 8, allocates size × 4 bytes,
    /// zeroes every slot, and clears the field at offset 4. Returns self for chaining.
    /// </summary>
    internal static unsafe PointerVector* InitPointerVector(PointerVector* self, int size)
    {
        *(int*)((IntPtr)(void*)self + 8) = size;
        int num;
        // Guards the shift below: for sizes above 1073741823 the product size × 4 would not fit,
        // so -1 is used as the byte count instead of a wrapped value.
        if ((uint)size <= 1073741823u)
        {
            // Each slot is 4 bytes; for size 3 this requests 12 bytes.
            num = size << 2;
        }
        else
        {
            num = -1;
        }
        int num2;
        // The array pointer is stored at offset 0 even when allocation returns null, so later
        // readers see zero in that case.
        void* value = @new((uint)num);
        *(int*)(void*)self = (int)value;
        // Slots are zeroed only when allocation succeeded; with size 0 or a negative size the loop
        // body never runs.
        if (value != null)
        {
            num2 = 0;
            if (0 < size)
            {
                do
                {
                    *(int*)((void*)((IntPtr)value + 4 * num2)) = 0;
                    num2++;
                }
                while (num2 < size);
            }
        }
        *(int*)((IntPtr)(void*)self + 4) = 0;
        return self;
    }

    /// <summary>
    /// Releases both the array pointer at offset 0 and the second pointer at offset 4 when they are
    /// non-zero, after the ReleasePointers step has run on the object.
    /// </summary>
    internal static unsafe void DisposePointerVector(PointerVector* self)
    {
        // ReleasePointers is called while both stored pointers are still in place, before either
        // is freed below.
        ReleasePointers(self);
        // A zero array pointer is skipped, so disposing a vector whose allocation returned null
        // frees nothing at offset 0.
        uint num = (uint)(*(int*)(void*)self);
        if (num != 0u)
        {
            delete((void*)num);
        }
        num = (uint)(*(int*)((IntPtr)(void*)self + 4));
        if (num != 0u)
        {
            delete((void*)num);
        }
    }

    /// <summary>
    /// Appends the pointer *_Val at the end of the vector (first, last and end-of-storage at 0, 4
    /// and 8), growing by one slot first when last equals end-of-storage.
    /// </summary>
    internal static unsafe void InsertDataDescAtPosition(AudioDescVector* self, PXCCapture.AudioStream.DataDesc** _Val)
    {
        uint num = (uint)(*(int*)((IntPtr)(void*)self + 4));
        // Checks whether _Val points outside [first, last); only an element inside the vector can
        // be moved by the reserve below, so the two branches differ just in how the value is
        // fetched afterwards.
        if ((uint)_Val >= num || (uint)(*(int*)(void*)self) > (uint)_Val)
        {
            // A full vector is grown before the slot at last is written.
            if ((int)num == *(int*)((IntPtr)(void*)self + 8))
            {
                ReserveAudioDescs(self, 1u);
            }
            PXCCapture.AudioStream.DataDesc** ptr = (PXCCapture.AudioStream.DataDesc**)(*(int*)((IntPtr)(void*)self + 4));
            PXCCapture.AudioStream.DataDesc** ptr2 = ptr;
            bool flag = false;
            try
            {
                // A null last pointer means nothing is constructed, yet the end still advances by
                // one slot below.
                if (ptr == null)
                {
                    flag = true;
                }
                else
                {
                    *(int*)((void*)ptr) = *(int*)((void*)_Val);
                    flag = true;
                }
            }
            finally
            {
                // The flag is set on both paths in the try block, so this delete runs only if an
                // exception leaves the try before the flag is set.
                if (!flag)
                {
                    @delete((void*)ptr2, (void*)ptr);
                }
            }
            *(int*)((IntPtr)(void*)self + 4) = *(int*)((IntPtr)(void*)self + 4) + 4;
        }
        else
        {
            // _Val lies inside the vector, so its index is saved before ReserveAudioDescs, which
            // may move the storage; for first 0x1000 and _Val 0x1008 the index is (8 >> 2) = 2.
            int num2 = ((int)_Val - *(int*)(void*)self) >> 2;
            if ((int)num == *(int*)((IntPtr)(void*)self + 8))
            {
                ReserveAudioDescs(self, 1u);
            }
            PXCCapture.AudioStream.DataDesc** ptr3 = (PXCCapture.AudioStream.DataDesc**)(*(int*)((IntPtr)(void*)self + 4));
            PXCCapture.AudioStream.DataDesc** ptr4 = ptr3;
            bool flag2 = false;
            try
            {
                if (ptr3 == null)
                {
                    flag2 = true;
                }
                else
                {
                    *(int*)((void*)ptr3) = *(int*)((void*)(num2 * 4 + *(int*)(void*)self));
                    flag2 = true;
                }
            }
            finally
            {
                if (!flag2)
                {
                    @delete((void*)ptr4, (void*)ptr3);
                }
            }
            *(int*)((IntPtr)(void*)self + 4) = *(int*)((IntPtr)(void*)self + 4) + 4;
        }
    }

    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    internal static unsafe PXCCapture.AudioStream.DataDesc** ForwardDataDescPointer(PXCCapture.AudioStream.DataDesc** _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    internal static unsafe PXCCapture.AudioStream.DataDesc** ForwardDataDescArgument(PXCCapture.AudioStream.DataDesc** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Copies the 4-byte pointer at _Src into _Pdest; a null destination is skipped, and the
    /// allocator argument is not used.
    /// </summary>
    internal static unsafe void ConstructDataDescPointer(AudioDescAllocator* _Alval, PXCCapture.AudioStream.DataDesc** _Pdest, PXCCapture.AudioStream.DataDesc** _Src)
    {
        PXCCapture.AudioStream.DataDesc** ptr = _Pdest;
        bool flag = false;
        try
        {
            if (_Pdest == null)
            {
                flag = true;
            }
            else
            {
                *(int*)((void*)_Pdest) = *(int*)((void*)_Src);
                flag = true;
            }
        }
        finally
        {
            if (!flag)
            {
                @delete((void*)ptr, (void*)_Pdest);
            }
        }
    }

    /// <summary>
    /// Same copy as ConstructDataDescPointer: writes *_Val into *_Ptr unless _Ptr is null, ignoring
    /// the allocator.
    /// </summary>
    internal static unsafe void ConstructDataDescValue(AudioDescAllocator* allocator, PXCCapture.AudioStream.DataDesc** _Ptr, PXCCapture.AudioStream.DataDesc** _Val)
    {
        PXCCapture.AudioStream.DataDesc** ptr = _Ptr;
        bool flag = false;
        try
        {
            if (_Ptr == null)
            {
                flag = true;
            }
            else
            {
                *(int*)((void*)_Ptr) = *(int*)((void*)_Val);
                flag = true;
            }
        }
        finally
        {
            if (!flag)
            {
                @delete((void*)ptr, (void*)_Ptr);
            }
        }
    }

    /// <summary>
    /// Stores the pause flag at offset 2068 of the segmentation pipeline.
    /// </summary>
    internal static unsafe void SetSegmentationPaused(UtilPipelineSegmentation* self, [MarshalAs(UnmanagedType.U1)] bool pause)
    {
        *(bool*)((IntPtr)(void*)self + 2068) = pause;
    }

    /// <summary>
    /// Empty handler: the profile is ignored.
    /// </summary>
    internal static unsafe void HandleSegmentationProfile(UtilPipelineSegmentation* self, PXCSegmentation.ProfileInfo* profile)
    {
    }

    internal static unsafe PXCSegmentation* GetSegmentationSession(UtilPipelineSegmentation* self)
    {
        // Offset 12 holds the segmentation pointer; SetSegmentationBlendMode tests this same field
        // before it does anything.
        return (PXCSegmentation*)(*(int*)((IntPtr)(void*)self + 12));
    }

    internal static unsafe PXCImage* GetSegmentationInputImage(UtilPipelineSegmentation* self)
    {
        // Returns the 32-bit pointer stored at offset 2076.
        return (PXCImage*)(*(int*)((IntPtr)(void*)self + 2076));
    }

    internal static unsafe PXCImage* GetSegmentationOutputImage(UtilPipelineSegmentation* self)
    {
        // Returns the 32-bit pointer stored at offset 2084.
        return (PXCImage*)(*(int*)((IntPtr)(void*)self + 2084));
    }

    /// <summary>
    /// Raises the flag at 1452 and clears the byte at 2069, which SetSegmentationBlendMode sets for
    /// non-zero modes, so choosing a module resets that flag until a blend mode is set again.
    /// </summary>
    internal static unsafe void SetSegmentationModuleId(UtilPipelineSegmentation* self, int iuid)
    {
        *(sbyte*)((IntPtr)(void*)self + 1452) = 1;
        *(sbyte*)((IntPtr)(void*)self + 2069) = 0;
        *(int*)((IntPtr)(void*)self + 1472) = iuid;
    }

    internal static unsafe void SetSegmentationModuleName(UtilPipelineSegmentation* self, char* name)
    {
        *(sbyte*)((IntPtr)(void*)self + 1452) = 1;
        *(sbyte*)((IntPtr)(void*)self + 2069) = 0;
        // Copies the name into the 256-character buffer at offset 1508 with a size-checked copy,
        // after the same flag updates as SetSegmentationModuleId.
        wcscpy_s((char*)((IntPtr)(void*)self + 1508), 256u, name);
    }

    /// <summary>
    /// Does nothing while the pointer at offset 12 is zero, so the mode is dropped if set before
    /// that field is filled.
    /// </summary>
    internal static unsafe void SetSegmentationBlendMode(UtilPipelineSegmentation* self, PXCSegmentation.BlendMode mode)
    {
        if (*(int*)((IntPtr)(void*)self + 12) != 0)
        {
            // Mode 0 stores the value but leaves the 2069 flag alone; any other mode raises it.
            // Once raised, only the module setters clear it.
            if ((uint)mode != 0u)
            {
                *(sbyte*)((IntPtr)(void*)self + 2069) = 1;
            }
            *(int*)((IntPtr)(void*)self + 2072) = (int)mode;
        }
    }

    internal static unsafe PXCImage* GetImageSlotImage(ImageSlot* self)
    {
        // Returns the image pointer held in the slot's first field.
        return (PXCImage*)(*(int*)(void*)self);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasHandleValue(BoolHandle* self)
    {
        // True when the first 32-bit field is non-zero.
        return ((*(int*)(void*)self != 0) ? 1 : 0) != 0;
    }

    internal static unsafe char* wmemmove(char* _S1, char* _S2, uint _N)
    {
        // Lengths here count 16-bit characters, so the byte count is _N × 2; for _N = 5 memmove
        // moves 10 bytes. memmove allows the two ranges to overlap.
        return (char*)memmove(_S1, _S2, _N << 1);
    }

    internal static unsafe char* CopyWideChars(char* _First1, char* _First2, uint _Count)
    {
        // Same byte arithmetic as wmemmove: _Count characters become _Count × 2 bytes passed to
        // memmove.
        return (char*)memmove(_First1, _First2, _Count << 1);
    }

    /// <summary>
    /// Copies exactly one 16-bit character unit.
    /// </summary>
    internal static unsafe void CopyWideChar(char* _Left, char* _Right)
    {
        *(ushort*)_Left = *(ushort*)_Right;
    }

    internal static unsafe void DestroyRuntimeError(runtime_error* self)
    {
        // Passes the object to DestroyException as its exception base.
        DestroyException((exception*)self);
    }

    [SpecialName]
    internal static unsafe locale* AssignLocale(locale* self, locale* _Right)
    {
        // Copies the implementation pointer and then calls IncrementLocaleRef on it, so that both
        // locales reference the same object.
        int num = *(int*)(void*)_Right;
        *(int*)(void*)self = num;
        // Returns self so assignments can be chained.
        IncrementLocaleRef(num);
        return self;
    }

    internal static unsafe void DestroySystemError(system_error* self)
    {
        // Passes the object to DestroyException as its exception base.
        DestroyException((exception*)self);
    }

    internal static unsafe void DestroyIosFailure(ios_base.failure* self)
    {
        // Passes the object to DestroyException as its exception base.
        DestroyException((exception*)self);
    }

    /// <summary>
    /// Stores the pause flag at offset 2060 of the voice pipeline.
    /// </summary>
    internal static unsafe void SetVoicePaused(UtilPipelineVoice* self, [MarshalAs(UnmanagedType.U1)] bool pause)
    {
        *(bool*)((IntPtr)(void*)self + 2060) = pause;
    }

    /// <summary>
    /// Empty handler: the profile is ignored.
    /// </summary>
    internal static unsafe void HandleVoiceProfile(UtilPipelineVoice* self, PXCVoiceRecognition.ProfileInfo* profile)
    {
    }

    /// <summary>
    /// Empty handler: recognition results are dropped here.
    /// </summary>
    internal static unsafe void HandleVoiceRecognition(UtilPipelineVoice* self, PXCVoiceRecognition.Recognition* recognition)
    {
    }

    /// <summary>
    /// Empty handler: alerts are dropped here.
    /// </summary>
    internal static unsafe void HandleVoiceAlert(UtilPipelineVoice* self, PXCVoiceRecognition.Alert* alert)
    {
    }

    internal static unsafe PXCVoiceRecognition* GetVoiceSession(UtilPipelineVoice* self)
    {
        // Returns the 32-bit recognition pointer stored at offset 16.
        return (PXCVoiceRecognition*)(*(int*)((IntPtr)(void*)self + 16));
    }

    /// <summary>
    /// Raises the flag byte at 1428 and stores the id at 1444; SetVoiceModuleName raises the same
    /// flag.
    /// </summary>
    internal static unsafe void SetVoiceModuleId(UtilPipelineVoice* self, int iuid)
    {
        *(sbyte*)((IntPtr)(void*)self + 1428) = 1;
        *(int*)((IntPtr)(void*)self + 1444) = iuid;
    }

    internal static unsafe void SetVoiceModuleName(UtilPipelineVoice* self, char* name)
    {
        *(sbyte*)((IntPtr)(void*)self + 1428) = 1;
        // Copies the name into the 256-character buffer at 1480 with a size-checked copy.
        wcscpy_s((char*)((IntPtr)(void*)self + 1480), 256u, name);
    }

    /// <summary>
    /// Treats self as uninitialized: sets it to the empty inline state (capacity 7, length 0,
    /// terminator at offset 0) and then copies all of _Right through AssignChars, starting at
    /// position 0 with the largest count.
    /// </summary>
    [SpecialName]
    internal static unsafe WideString* AssignString(WideString* self, WideString* _Right)
    {
        *(int*)((IntPtr)(void*)self + 20) = 7;
        *(int*)((IntPtr)(void*)self + 16) = 0;
        *(short*)(void*)self = 0;
        AssignChars(self, _Right, 0u, uint.MaxValue);
        return self;
    }

    /// <summary>
    /// Frees the heap buffer when capacity is 8 or more, then returns to the empty inline state.
    /// Smaller capacities mean the characters live inside the object, so nothing is freed.
    /// </summary>
    internal static unsafe void ResetString(WideString* self)
    {
        if (8u <= (uint)(*(int*)((IntPtr)(void*)self + 20)))
        {
            @delete(*(int*)(void*)self);
        }
        *(int*)((IntPtr)(void*)self + 20) = 7;
        *(int*)((IntPtr)(void*)self + 16) = 0;
        *(short*)(void*)self = 0;
    }

    internal static unsafe uint GetStringLength(WideString* self)
    {
        // The length at offset 16 counts characters, not bytes, and excludes the terminator.
        return (uint)(*(int*)((IntPtr)(void*)self + 16));
    }

    /// <summary>
    /// Sets first, last and end-of-storage to zero, the state DestroyVectorContents also leaves
    /// behind.
    /// </summary>
    internal static unsafe WideStringVector* InitVectorEmpty(WideStringVector* self)
    {
        *(int*)(void*)self = 0;
        *(int*)((IntPtr)(void*)self + 4) = 0;
        *(int*)((IntPtr)(void*)self + 8) = 0;
        return self;
    }

    internal static unsafe void ClearVector(WideStringVector* self)
    {
        // Destroys every element and frees the storage; the vector ends up all zero.
        DestroyVectorContents(self);
    }

    internal static unsafe uint GetVectorCount(WideStringVector* self)
    {
        // Element count is (last − first) / 28 because each WideString takes 28 bytes; for first
        // 0x1000 and last 0x1038 the result is 2.
        return (uint)(*(int*)((IntPtr)(void*)self + 4) - *(int*)(void*)self) / 28u;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsVectorEmpty(WideStringVector* self)
    {
        // Empty exactly when first equals last, including the all-zero state.
        return ((*(int*)(void*)self == *(int*)((IntPtr)(void*)self + 4)) ? 1 : 0) != 0;
    }

    internal static unsafe WideString* GetVectorElementAt(WideStringVector* self, uint _Pos)
    {
        // No bounds check is made; _Pos must be below GetVectorCount, and the result is first + 28
        // × _Pos.
        return (WideString*)((int)(28u * _Pos) + *(int*)(void*)self);
    }

    /// <summary>
    /// Returns self without copying anything.
    /// </summary>
    [SpecialName]
    internal static unsafe AllocatorBase* SelfAssign(AllocatorBase* self, AllocatorBase* other)
    {
        return self;
    }

    /// <summary>
    /// Moves _Right into self and leaves _Right empty. Assigning a string to itself changes
    /// nothing.
    /// </summary>
    internal static unsafe WideString* AssignStringFrom(WideString* self, WideString* _Right)
    {
        if ((IntPtr)(void*)self != (IntPtr)(void*)_Right)
        {
            // Frees self's own heap buffer first; its old contents are dropped.
            if (8u <= (uint)(*(int*)((IntPtr)(void*)self + 20)))
            {
                @delete(*(int*)(void*)self);
            }
            *(int*)((IntPtr)(void*)self + 20) = 7;
            *(int*)((IntPtr)(void*)self + 16) = 0;
            *(short*)(void*)self = 0;
            // A small source keeps its characters inline, so they are copied: length + 1
            // characters including the terminator, e.g. 8 bytes for length 3. A heap source hands
            // over its pointer instead, and its pointer field is zeroed so the buffer is not freed
            // twice.
            if ((uint)(*(int*)((IntPtr)(void*)_Right + 20)) < 8u)
            {
                memmove((void*)self, (void*)_Right, (uint)(2 * *(int*)((IntPtr)(void*)_Right + 16) + 2));
            }
            else
            {
                *(int*)(void*)self = *(int*)(void*)_Right;
                *(int*)(void*)_Right = 0;
            }
            *(int*)((IntPtr)(void*)self + 16) = *(int*)((IntPtr)(void*)_Right + 16);
            *(int*)((IntPtr)(void*)self + 20) = *(int*)((IntPtr)(void*)_Right + 20);
            *(int*)((IntPtr)(void*)_Right + 20) = 7;
            *(int*)((IntPtr)(void*)_Right + 16) = 0;
            *(short*)(void*)_Right = 0;
        }
        return self;
    }

    /// <summary>
    /// Returns self; the allocator argument is not stored.
    /// </summary>
    internal static unsafe WideCharAllocatorHolder* ConstructAllocatorRef(WideCharAllocatorHolder* self, WideCharAllocator* _Al)
    {
        return self;
    }

    /// <summary>
    /// Does nothing.
    /// </summary>
    internal static unsafe void ReleaseAllocator(WideCharAllocatorHolder* self)
    {
    }

    [SpecialName]
    internal static unsafe WideCharAllocator* AssignAllocator(WideCharAllocator* self, WideCharAllocator* other)
    {
        // Returns self without copying anything.
        return self;
    }

    internal static unsafe uint GetVectorSize(WideStringVector* self)
    {
        // Uses end-of-storage at offset 8 instead of last, so this is capacity in elements, not
        // count: (end − first) / 28.
        return (uint)(*(int*)((IntPtr)(void*)self + 8) - *(int*)(void*)self) / 28u;
    }

    internal static unsafe WideStringIterator* GetVectorBeginIterator(WideStringVector* self, WideStringIterator* result)
    {
        *(int*)(void*)result = *(int*)(void*)self;
        return result;
    }

    internal static unsafe WideStringIterator* GetVectorEndIterator(WideStringVector* self, WideStringIterator* result)
    {
        *(int*)(void*)result = *(int*)((IntPtr)(void*)self + 4);
        return result;
    }

    /// <summary>
    /// Resets every string in [_First, _Last) to empty and frees any heap buffers, stepping 28
    /// bytes each time; the element memory itself stays allocated and _First == _Last does nothing.
    /// </summary>
    internal static unsafe void FillStringRange(WideStringVector* self, WideString* _First, WideString* _Last)
    {
        WideString* ptr = _First;
        if ((IntPtr)(void*)_First != (IntPtr)(void*)_Last)
        {
            do
            {
                if (8u <= (uint)(*(int*)((IntPtr)(void*)ptr + 20)))
                {
                    @delete(*(int*)(void*)ptr);
                }
                *(int*)((IntPtr)(void*)ptr + 20) = 7;
                *(int*)((IntPtr)(void*)ptr + 16) = 0;
                *(short*)(void*)ptr = 0;
                ptr = (WideString*)((IntPtr)(void*)ptr + 28);
            }
            while ((IntPtr)(void*)ptr != (IntPtr)(void*)_Last);
        }
    }

    internal static unsafe void DestroyVectorContents(WideStringVector* self)
    {
        // A vector whose first pointer is zero has no storage, so only the zeroing at the end
        // runs.
        if (*(int*)(void*)self != 0)
        {
            // OrphanAllIterators runs on the container base before any element is torn down.
            OrphanAllIterators((_Container_base0*)self);
            // Each element is reset before the array is freed, so no string heap buffer is left
            // owned by freed memory.
            WideString* ptr = (WideString*)(*(int*)((IntPtr)(void*)self + 4));
            WideString* ptr2 = (WideString*)(*(int*)(void*)self);
            if ((IntPtr)(void*)ptr2 != (IntPtr)(void*)ptr)
            {
                do
                {
                    if (8u <= (uint)(*(int*)((IntPtr)(void*)ptr2 + 20)))
                    {
                        @delete(*(int*)(void*)ptr2);
                    }
                    *(int*)((IntPtr)(void*)ptr2 + 20) = 7;
                    *(int*)((IntPtr)(void*)ptr2 + 16) = 0;
                    *(short*)(void*)ptr2 = 0;
                    ptr2 = (WideString*)((IntPtr)(void*)ptr2 + 28);
                }
                while ((IntPtr)(void*)ptr2 != (IntPtr)(void*)ptr);
            }
            // Frees the element array once every string in it has been emptied.
            @delete(*(int*)(void*)self);
        }
        *(int*)(void*)self = 0;
        *(int*)((IntPtr)(void*)self + 4) = 0;
        *(int*)((IntPtr)(void*)self + 8) = 0;
    }

    /// <summary>
    /// Zeroes the three pointers; the allocator argument is not used.
    /// </summary>
    internal static unsafe WideStringVectorBase* InitContainerBase(WideStringVectorBase* self, WideStringAllocator* _Al)
    {
        *(int*)(void*)self = 0;
        *(int*)((IntPtr)(void*)self + 4) = 0;
        *(int*)((IntPtr)(void*)self + 8) = 0;
        return self;
    }

    /// <summary>
    /// Does nothing.
    /// </summary>
    internal static unsafe void ReleaseContainerBase(WideStringVectorBase* self)
    {
    }

    internal static unsafe WideStringAllocator* GetAllocator(WideStringAllocator* self)
    {
        // Returns self.
        return self;
    }

    [SpecialName]
    internal static unsafe WideStringAllocator* AssignAllocatorRef(WideStringAllocator* self, WideStringAllocator* other)
    {
        // Returns self without copying anything.
        return self;
    }

    internal static unsafe void DeallocateString(WideStringAllocator* self, WideString* _Ptr, uint count)
    {
        // The count is ignored; the block is freed with a single delete.
        @delete((void*)_Ptr);
    }

    internal static unsafe WideString* AssignStringCopy(WideString* self, WideString* _Right)
    {
        // Copies all of _Right into an already valid self through AssignChars; unlike
        // AssignString, self is not reset first.
        return AssignChars(self, _Right, 0u, uint.MaxValue);
    }

    internal static unsafe WideCharAllocator* ReturnIterator(WideString* self, WideCharAllocator* allocator)
    {
        // Returns the allocator argument; self is not used.
        return allocator;
    }

    /// <summary>
    /// Sets the length and writes a terminator at the new end; no capacity check is made, so
    /// _Newsize must not exceed the current capacity.
    /// </summary>
    internal static unsafe void ResizeString(WideString* self, uint _Newsize)
    {
        *(int*)((IntPtr)(void*)self + 16) = (int)_Newsize;
        char* ptr;
        // The terminator goes to the heap buffer when capacity is 8 or more, otherwise into the
        // inline characters at offset 0; for _Newsize 3 inline it lands at byte 6.
        if (8u <= (uint)(*(int*)((IntPtr)(void*)self + 20)))
        {
            ptr = (char*)(*(int*)(void*)self);
        }
        else
        {
            ptr = (char*)(void*)self;
        }
        *(short*)((char*)((IntPtr)(void*)ptr + 2 * (int)_Newsize)) = 0;
    }

    internal static unsafe void DeallocateCharBuffer(WideCharAllocator* self, char* _Ptr, uint count)
    {
        // The count is ignored; the buffer is freed with a single delete.
        @delete((void*)_Ptr);
    }

    internal static unsafe uint GetMaxVectorSize(WideStringVector* self)
    {
        // Constant element limit, the same value that GetMaxAllocSize returns and
        // GrowVectorCapacity checks against.
        return 153391689u;
    }

    internal static unsafe WideString* AllocateString(WideStringAllocator* self, uint _Count)
    {
        // Allocates room for _Count strings through AllocateWideStringMemory; nothing is
        // constructed in it.
        return AllocateWideStringMemory(_Count, 0);
    }

    /// <summary>
    /// Stores the element pointer only; the vector argument is not kept.
    /// </summary>
    internal static unsafe WideStringIterator* ConstructVectorIterator(WideStringIterator* self, WideString* _Parg, _Container_base0* _Pvector)
    {
        *(int*)(void*)self = (int)_Parg;
        return self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsIteratorNotEqual(WideStringConstIterator* self, WideStringConstIterator* _Right)
    {
        // Compares the raw element pointers.
        return ((*(int*)(void*)self != *(int*)(void*)_Right) ? 1 : 0) != 0;
    }

    internal static unsafe WideString* AssignStringMove(WideString* self, WideString* _Right)
    {
        // Copies all of _Right through AssignChars; despite the argument's role, _Right is left
        // intact.
        return AssignChars(self, _Right, 0u, uint.MaxValue);
    }

    internal static unsafe uint GetMaxStringSize(WideString* self)
    {
        // Constant length limit for a WideString.
        return 2147483646u;
    }

    internal static unsafe uint GetMaxAllocSize(WideStringAllocator* self)
    {
        // Same constant as GetMaxVectorSize.
        return 153391689u;
    }

    /// <summary>
    /// Stores the element pointer only; the vector argument is not kept.
    /// </summary>
    internal static unsafe WideStringConstIterator* ConstructIterator(WideStringConstIterator* self, WideString* _Parg, _Container_base0* _Pvector)
    {
        *(int*)(void*)self = (int)_Parg;
        return self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsIteratorEqual(WideStringConstIterator* self, WideStringConstIterator* _Right)
    {
        // Equal when both iterators hold the same element pointer.
        return ((*(int*)(void*)self == *(int*)(void*)_Right) ? 1 : 0) != 0;
    }

    internal static unsafe char* AllocateCharBuffer(WideCharAllocator* self, uint _Count)
    {
        // Allocates room for _Count characters through AllocateCharMemory.
        return AllocateCharMemory(_Count, 0);
    }

    internal static unsafe uint GetMaxCharBufferSize(WideCharAllocator* self)
    {
        // Constant character limit, one more than GetMaxStringSize.
        return 2147483647u;
    }

    /// <summary>
    /// Does nothing.
    /// </summary>
    internal static unsafe void NoOpIteratorCopy(WideStringConstIterator* self, WideStringConstIterator* other)
    {
    }

    /// <summary>
    /// Copies each source string into the already constructed destination at the same index, 28
    /// bytes per step, leaving the sources intact. Returns one past the last destination written,
    /// or _Dest when the range is empty.
    /// </summary>
    internal static unsafe WideString* CopyStringRange(WideString* _First, WideString* _Last, WideString* _Dest)
    {
        WideString* ptr3 = _Dest;
        WideString* ptr = _First;
        WideString* ptr2 = _Last;
        if ((IntPtr)(void*)ptr != (IntPtr)(void*)ptr2)
        {
            do
            {
                AssignChars(ptr3, ptr, 0u, uint.MaxValue);
                ptr3 = (WideString*)((IntPtr)(void*)ptr3 + 28);
                IntPtr intPtr = (IntPtr)(void*)ptr + 28;
                ptr = (WideString*)(void*)intPtr;
            }
            while ((IntPtr)(void*)ptr != (IntPtr)(void*)ptr2);
        }
        return ptr3;
    }

    /// <summary>
    /// Builds copies of [_First, _Last) in raw memory at _Ptr, passing the vector's allocator,
    /// which sits at offset 12.
    /// </summary>
    internal static unsafe WideString* InsertRangeAt(WideStringVector* self, WideString* _First, WideString* _Last, WideString* _Ptr)
    {
        _Nonscalar_ptr_iterator_tag nonscalar_ptr_iterator_tag = default(_Nonscalar_ptr_iterator_tag);
        return UninitializedCopyStrings(_First, _Last, _Ptr, (WideStringAllocator*)((IntPtr)(void*)self + 12), nonscalar_ptr_iterator_tag);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AreAllocatorsEqual(WideCharAllocator* _Left, WideCharAllocator* _Right)
    {
        // Always false, whatever allocators are passed.
        return false;
    }

    /// <summary>
    /// Same walk as CopyStringRange, but through AssignStringFrom, so each source string is moved
    /// and left empty.
    /// </summary>
    internal static unsafe WideString* CopyStringRangeForward(WideString* _First, WideString* _Last, WideString* _Dest)
    {
        WideString* ptr3 = _Dest;
        WideString* ptr = _First;
        WideString* ptr2 = _Last;
        if ((IntPtr)(void*)ptr != (IntPtr)(void*)ptr2)
        {
            do
            {
                AssignStringFrom(ptr3, ptr);
                ptr3 = (WideString*)((IntPtr)(void*)ptr3 + 28);
                IntPtr intPtr = (IntPtr)(void*)ptr + 28;
                ptr = (WideString*)(void*)intPtr;
            }
            while ((IntPtr)(void*)ptr != (IntPtr)(void*)ptr2);
        }
        return ptr3;
    }

    /// <summary>
    /// Empties every string in the range and frees heap buffers; _Al is not used and the element
    /// memory stays allocated.
    /// </summary>
    internal static unsafe void DestroyStringRange(WideString* _First, WideString* _Last, WideStringAllocator* _Al)
    {
        WideString* ptr = _First;
        if ((IntPtr)(void*)_First != (IntPtr)(void*)_Last)
        {
            do
            {
                if (8u <= (uint)(*(int*)((IntPtr)(void*)ptr + 20)))
                {
                    @delete(*(int*)(void*)ptr);
                }
                *(int*)((IntPtr)(void*)ptr + 20) = 7;
                *(int*)((IntPtr)(void*)ptr + 16) = 0;
                *(short*)(void*)ptr = 0;
                ptr = (WideString*)((IntPtr)(void*)ptr + 28);
            }
            while ((IntPtr)(void*)ptr != (IntPtr)(void*)_Last);
        }
    }

    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    internal static unsafe WideString* ReturnStringArg(WideString* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Returns a default tag value; the range is not inspected.
    /// </summary>
    internal static unsafe _Nonscalar_ptr_iterator_tag GetIteratorTag(WideString* first, WideString* last)
    {
        _Nonscalar_ptr_iterator_tag nonscalar_ptr_iterator_tag = default(_Nonscalar_ptr_iterator_tag);
        return nonscalar_ptr_iterator_tag;
    }

    /// <summary>
    /// Copies strings element by element into existing destinations through AssignChars; the tag
    /// only selects this overload. Returns the advanced destination.
    /// </summary>
    internal static unsafe WideString* CopyStringRangeTagged(WideString* _First, WideString* _Last, WideString* _Dest, _Nonscalar_ptr_iterator_tag tag)
    {
        if ((IntPtr)(void*)_First != (IntPtr)(void*)_Last)
        {
            do
            {
                AssignChars(_Dest, _First, 0u, uint.MaxValue);
                _Dest = (WideString*)((IntPtr)(void*)_Dest + 28);
                _First = (WideString*)((IntPtr)(void*)_First + 28);
            }
            while ((IntPtr)(void*)_First != (IntPtr)(void*)_Last);
        }
        return _Dest;
    }

    /// <summary>
    /// Forwards to UninitializedCopyStrings with a default tag.
    /// </summary>
    internal static unsafe WideString* CopyStringRangeWithAllocator(WideString* _First, WideString* _Last, WideString* _Dest, WideStringAllocator* _Al)
    {
        _Nonscalar_ptr_iterator_tag nonscalar_ptr_iterator_tag = default(_Nonscalar_ptr_iterator_tag);
        return UninitializedCopyStrings(_First, _Last, _Dest, _Al, nonscalar_ptr_iterator_tag);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AreAllocatorsSame(WideCharAllocator* self, WideCharAllocator* other)
    {
        // Always true, unlike AreAllocatorsEqual, which always returns false.
        return true;
    }

    /// <summary>
    /// Moves each source string into its destination through AssignStringFrom, leaving the sources
    /// empty, and returns the advanced destination.
    /// </summary>
    internal static unsafe WideString* CopyStringRangeTaggedForward(WideString* _First, WideString* _Last, WideString* _Dest, _Nonscalar_ptr_iterator_tag tag)
    {
        if ((IntPtr)(void*)_First != (IntPtr)(void*)_Last)
        {
            do
            {
                AssignStringFrom(_Dest, _First);
                _Dest = (WideString*)((IntPtr)(void*)_Dest + 28);
                _First = (WideString*)((IntPtr)(void*)_First + 28);
            }
            while ((IntPtr)(void*)_First != (IntPtr)(void*)_Last);
        }
        return _Dest;
    }

    /// <summary>
    /// Same element reset as DestroyStringRange; the allocator and tag are unused.
    /// </summary>
    internal static unsafe void DestroyStringRangeTagged(WideString* _First, WideString* _Last, WideStringAllocator* _Al, _Nonscalar_ptr_iterator_tag tag)
    {
        if ((IntPtr)(void*)_First != (IntPtr)(void*)_Last)
        {
            do
            {
                if (8u <= (uint)(*(int*)((IntPtr)(void*)_First + 20)))
                {
                    @delete(*(int*)(void*)_First);
                }
                *(int*)((IntPtr)(void*)_First + 20) = 7;
                *(int*)((IntPtr)(void*)_First + 16) = 0;
                *(short*)(void*)_First = 0;
                _First = (WideString*)((IntPtr)(void*)_First + 28);
            }
            while ((IntPtr)(void*)_First != (IntPtr)(void*)_Last);
        }
    }

    internal static unsafe WideString* AssignStringFromRef(WideString* self, WideString* _Right)
    {
        // Forwards to AssignStringFrom, so _Right ends up empty.
        return AssignStringFrom(self, _Right);
    }

    internal static unsafe WideString* ReturnStringPointer(WideString* _Arg)
    {
        // Returns its argument unchanged.
        return _Arg;
    }

    /// <summary>
    /// Resets one string in place and frees any heap buffer; the allocator is unused.
    /// </summary>
    internal static unsafe void ResetStringAt(WideStringAllocator* _Alval, WideString* _Pdest)
    {
        if (8u <= (uint)(*(int*)((IntPtr)(void*)_Pdest + 20)))
        {
            @delete(*(int*)(void*)_Pdest);
        }
        *(int*)((IntPtr)(void*)_Pdest + 20) = 7;
        *(int*)((IntPtr)(void*)_Pdest + 16) = 0;
        *(short*)(void*)_Pdest = 0;
    }

    /// <summary>
    /// Same single-string reset as ResetStringAt.
    /// </summary>
    internal static unsafe void ResetStringPointer(WideStringAllocator* allocator, WideString* _Ptr)
    {
        if (8u <= (uint)(*(int*)((IntPtr)(void*)_Ptr + 20)))
        {
            @delete(*(int*)(void*)_Ptr);
        }
        *(int*)((IntPtr)(void*)_Ptr + 20) = 7;
        *(int*)((IntPtr)(void*)_Ptr + 16) = 0;
        *(short*)(void*)_Ptr = 0;
    }

    /// <summary>
    /// Constructs a copy of _Src in raw memory at _Pdest: empty inline state first, then
    /// AssignChars. A null destination is skipped.
    /// </summary>
    internal static unsafe void ConstructStringAt(WideStringAllocator* _Alval, WideString* _Pdest, WideString* _Src)
    {
        WideString* ptr = _Pdest;
        bool flag = false;
        try
        {
            if (_Pdest == null)
            {
                flag = true;
            }
            else
            {
                *(int*)((IntPtr)(void*)_Pdest + 20) = 7;
                *(int*)((IntPtr)(void*)_Pdest + 16) = 0;
                *(short*)(void*)_Pdest = 0;
                AssignChars(_Pdest, _Src, 0u, uint.MaxValue);
                flag = true;
            }
        }
        finally
        {
            // The flag is set on both paths in the try block, so this delete runs only when an
            // exception escapes before construction finishes.
            if (!flag)
            {
                @delete((void*)ptr, (void*)_Pdest);
            }
        }
    }

    /// <summary>
    /// Resets one string and frees any heap buffer it owns.
    /// </summary>
    internal static unsafe void ResetStringValue(WideString* _Ptr)
    {
        if (8u <= (uint)(*(int*)((IntPtr)(void*)_Ptr + 20)))
        {
            @delete(*(int*)(void*)_Ptr);
        }
        *(int*)((IntPtr)(void*)_Ptr + 20) = 7;
        *(int*)((IntPtr)(void*)_Ptr + 16) = 0;
        *(short*)(void*)_Ptr = 0;
    }

    /// <summary>
    /// Empties the string and frees its heap buffer, then frees the object itself when bit 0 of
    /// flags is set. The returned pointer is self either way, so after bit 0 it must not be
    /// dereferenced.
    /// </summary>
    internal static unsafe void* FreeStringBuffer(WideString* self, uint flags)
    {
        if (8u <= (uint)(*(int*)((IntPtr)(void*)self + 20)))
        {
            @delete(*(int*)(void*)self);
        }
        *(int*)((IntPtr)(void*)self + 20) = 7;
        *(int*)((IntPtr)(void*)self + 16) = 0;
        *(short*)(void*)self = 0;
        if ((flags & 1) != 0)
        {
            @delete((void*)self);
        }
        return (void*)self;
    }

    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    internal static unsafe WideString* ReturnStringRef(WideString* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Constructs a copy of _Val in raw memory at _Ptr, in the same way as ConstructStringAt; a
    /// null _Ptr is skipped.
    /// </summary>
    internal static unsafe void ConstructStringFromValue(WideStringAllocator* allocator, WideString* _Ptr, WideString* _Val)
    {
        WideString* ptr = _Ptr;
        bool flag = false;
        try
        {
            if (_Ptr == null)
            {
                flag = true;
            }
            else
            {
                *(int*)((IntPtr)(void*)_Ptr + 20) = 7;
                *(int*)((IntPtr)(void*)_Ptr + 16) = 0;
                *(short*)(void*)_Ptr = 0;
                AssignChars(_Ptr, _Val, 0u, uint.MaxValue);
                flag = true;
            }
        }
        finally
        {
            if (!flag)
            {
                @delete((void*)ptr, (void*)_Ptr);
            }
        }
    }

    /// <summary>
    /// Scans 16-bit units up to the first zero and returns the count of units before it; "ab"
    /// advances 2 units, i.e. 4 bytes, and 4 &gt;&gt; 1 = 2. An empty string gives 0.
    /// </summary>
    internal static unsafe uint GetCStringLength(char* _First)
    {
        char* ptr = _First;
        if (*(short*)(void*)_First != 0)
        {
            do
            {
                ptr = (char*)((IntPtr)(void*)ptr + 2);
            }
            while (*(short*)(void*)ptr != 0);
        }
        return (uint)(((int)ptr - (int)_First) >> 1);
    }

    /// <summary>
    /// Treats self as uninitialized: sets the empty inline state, measures _Ptr up to its zero
    /// terminator, and assigns that many characters.
    /// </summary>
    internal static unsafe WideString* AssignCString(WideString* self, char* _Ptr)
    {
        *(int*)((IntPtr)(void*)self + 20) = 7;
        *(int*)((IntPtr)(void*)self + 16) = 0;
        *(short*)(void*)self = 0;
        char* ptr = _Ptr;
        if (*(short*)(void*)_Ptr != 0)
        {
            do
            {
                ptr = (char*)((IntPtr)(void*)ptr + 2);
            }
            while (*(short*)(void*)ptr != 0);
        }
        uint num = (uint)(((int)ptr - (int)_Ptr) >> 1);
        // The measured length excludes the terminator; AssignChars receives just the character
        // count.
        AssignChars(self, _Ptr, num);
        return self;
    }

    /// <summary>
    /// Appends a string to the end of the vector by moving *_Val in with AssignStringFrom, so the
    /// source string is left empty. Capacity grows by one element when the vector is full.
    /// </summary>
    internal static unsafe void InsertStringIntoVector(WideStringVector* self, WideString* _Val)
    {
        uint num = (uint)(*(int*)((IntPtr)(void*)self + 4));
        // Checks whether _Val lies outside [first, last). Only an element inside the vector can
        // move when ReserveWideStrings reallocates, so that case takes the index path.
        if ((uint)_Val >= num || (uint)(*(int*)(void*)self) > (uint)_Val)
        {
            if ((int)num == *(int*)((IntPtr)(void*)self + 8))
            {
                ReserveWideStrings(self, 1u);
            }
            WideString* ptr = (WideString*)(*(int*)((IntPtr)(void*)self + 4));
            WideString* ptr2 = ptr;
            bool flag = false;
            try
            {
                if (ptr == null)
                {
                    flag = true;
                }
                else
                {
                    *(int*)((IntPtr)(void*)ptr + 20) = 7;
                    *(int*)((IntPtr)(void*)ptr + 16) = 0;
                    *(short*)(void*)ptr = 0;
                    // The slot at last is raw memory, so it is set to the empty inline state
                    // before the move; otherwise AssignStringFrom would read garbage as a capacity
                    // and might free it.
                    AssignStringFrom(ptr, _Val);
                    flag = true;
                }
            }
            finally
            {
                if (!flag)
                {
                    @delete((void*)ptr2, (void*)ptr);
                }
            }
            *(int*)((IntPtr)(void*)self + 4) = *(int*)((IntPtr)(void*)self + 4) + 28;
        }
        else
        {
            // The element's index is taken before reserving, because the reserve may move storage;
            // for first 0x1000 and _Val 0x1038 the index is 56 / 28 = 2.
            int num2 = ((int)_Val - *(int*)(void*)self) / 28;
            if ((int)num == *(int*)((IntPtr)(void*)self + 8))
            {
                ReserveWideStrings(self, 1u);
            }
            WideString* ptr3 = (WideString*)(*(int*)((IntPtr)(void*)self + 4));
            WideString* ptr4 = ptr3;
            bool flag2 = false;
            try
            {
                if (ptr3 == null)
                {
                    flag2 = true;
                }
                else
                {
                    *(int*)((IntPtr)(void*)ptr3 + 20) = 7;
                    *(int*)((IntPtr)(void*)ptr3 + 16) = 0;
                    *(short*)(void*)ptr3 = 0;
                    // Re-derives the source from the current first pointer, so the move reads from
                    // the storage that exists after any reserve.
                    AssignStringFrom(ptr3, (WideString*)(num2 * 28 + *(int*)(void*)self));
                    flag2 = true;
                }
            }
            finally
            {
                if (!flag2)
                {
                    @delete((void*)ptr4, (void*)ptr3);
                }
            }
            *(int*)((IntPtr)(void*)self + 4) = *(int*)((IntPtr)(void*)self + 4) + 28;
        }
    }

    /// <summary>
    /// Measures _Ptr up to its zero terminator and assigns that many characters. Unlike
    /// AssignCString, self must already be a valid string.
    /// </summary>
    internal static unsafe WideString* AssignCStringFrom(WideString* self, char* _Ptr)
    {
        char* ptr = _Ptr;
        if (*(short*)(void*)_Ptr != 0)
        {
            do
            {
                ptr = (char*)((IntPtr)(void*)ptr + 2);
            }
            while (*(short*)(void*)ptr != 0);
        }
        uint num = (uint)(((int)ptr - (int)_Ptr) >> 1);
        return AssignChars(self, _Ptr, num);
    }

    internal static unsafe WideCharAllocator* GetAllocatorRef(WideCharAllocator* self)
    {
        // Returns self.
        return self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsPointerInVector(WideStringVector* self, WideString* _Ptr)
    {
        // True when _Ptr lies in [first, last), with unsigned comparisons; an empty vector
        // contains nothing.
        return (((uint)_Ptr < (uint)(*(int*)((IntPtr)(void*)self + 4)) && (uint)(*(int*)(void*)self) <= (uint)_Ptr) ? 1 : 0) != 0;
    }

    /// <summary>
    /// Does nothing.
    /// </summary>
    internal static unsafe void NoOpVectorRange(WideStringVector* self, WideString* first, WideString* last)
    {
    }

    /// <summary>
    /// Treats self as raw memory: sets the empty inline state and then moves _Right in, so _Right
    /// ends up empty.
    /// </summary>
    internal static unsafe WideString* AssignStringCopyRef(WideString* self, WideString* _Right)
    {
        *(int*)((IntPtr)(void*)self + 20) = 7;
        *(int*)((IntPtr)(void*)self + 16) = 0;
        *(short*)(void*)self = 0;
        AssignStringFrom(self, _Right);
        return self;
    }

    /// <summary>
    /// Returns a new capacity: the current capacity grown by half, but never less than _Count. For
    /// capacity 10 this gives 15; with _Count 20 it gives 20.
    /// </summary>
    internal static unsafe uint GrowVectorCapacity(WideStringVector* self, uint _Count)
    {
        // Capacity in elements, from end-of-storage at offset 8 minus first, divided by the
        // 28-byte element size.
        uint num = (uint)(*(int*)((IntPtr)(void*)self + 8) - *(int*)(void*)self) / 28u;
        uint num2 = num >> 1;
        uint num3;
        // If adding half would pass the size limit, growth is dropped to 0, so the result falls
        // back to _Count.
        if (153391689u - num2 < num)
        {
            num3 = 0u;
        }
        else
        {
            num3 = num2 + num;
        }
        uint num4 = num3;
        // A request larger than the grown size wins; from capacity 0 the growth is 0, so _Count is
        // returned.
        if (num3 < _Count)
        {
            num4 = _Count;
        }
        return num4;
    }
}
