/*
 * Helpers that work on native containers and capture objects through raw 32-bit pointer offsets.
 * Most container helpers treat a vector as three words: buffer start at offset 0, end of used
 * elements at +4 and end of allocated capacity at +8. Counts divide the used span by an element
 * size, and indexers add the position times that size to the start. The free helpers orphan
 * iterators, delete the buffer and zero all three words, so a repeated free finds a zero start and
 * skips the delete. Construct helpers copy into caller-supplied memory inside try/finally, and a
 * separate group handles device objects through reference counts and a worker thread handle.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Does nothing with the range, the allocator or the tag, so the descriptors the pointers refer
    /// to are left untouched.
    /// </summary>
    internal static unsafe void DestroyAudioDescRange(PXCCapture.AudioStream.DataDesc** _First, PXCCapture.AudioStream.DataDesc** _Last, std.AudioDescAllocator* _Al, std._Scalar_ptr_iterator_tag _Tag)
    {
    }

    /// <summary>
    /// Identity helper that returns the pointer it was given, so a value can be passed through
    /// where a forwarded reference is expected.
    /// </summary>
    internal static unsafe sbyte* ForwardSByteRef(sbyte* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void DestroyNode(std.List._Node* _Ptr)
    {
    }

    internal static unsafe void DestroyPair(std.NodeValue* _Ptr)
    {
    }

    /// <summary>
    /// Copies one 32-bit word from _Val into the slot at _Ptr and skips the write when _Ptr is
    /// null. flag is set only after the write, so it stays false only if the write throws; in that
    /// case the finally block passes the target to delete before the exception propagates.
    /// </summary>
    internal static unsafe void ConstructVideoDescAt(PXCCapture.VideoStream.DataDesc** _Ptr, PXCCapture.VideoStream.DataDesc** _Val)
    {
        PXCCapture.VideoStream.DataDesc** ptr;
        void* ptr2 = _Ptr;
        ptr = _Ptr;
        bool flag = false;
        try
        {
            if (_Ptr == null)
            {
                flag = true;
            }
            else
            {
                *(int*)_Ptr = *(int*)_Val;
                flag = true;
            }
        }
        finally
        {
            // Only an exception raised before flag is set can reach this branch, because both
            // paths in the try block set flag.
            if (!flag)
            {
                delete((void*)ptr, ptr2);
            }
        }
    }

    /// <summary>
    /// Same guarded single-word copy as ConstructVideoDescAt, applied to an audio descriptor slot:
    /// a null target is a no-op, and any other target receives the word read from _Val.
    /// </summary>
    internal static unsafe void ConstructAudioDescAt(PXCCapture.AudioStream.DataDesc** _Ptr, PXCCapture.AudioStream.DataDesc** _Val)
    {
        PXCCapture.AudioStream.DataDesc** ptr;
        void* ptr2 = _Ptr;
        ptr = _Ptr;
        bool flag = false;
        try
        {
            if (_Ptr == null)
            {
                flag = true;
            }
            else
            {
                *(int*)_Ptr = *(int*)_Val;
                flag = true;
            }
        }
        finally
        {
            if (!flag)
            {
                delete((void*)ptr, ptr2);
            }
        }
    }

    internal static unsafe std.ListIterator* ForwardListIteratorRef(std.ListIterator* _Arg)
    {
        return _Arg;
    }

    internal static unsafe bool* ForwardBoolRef(bool* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Writes zero to the start, used-end and capacity-end words and returns c. No buffer is freed,
    /// so this must only run on raw storage that does not own one yet.
    /// </summary>
    internal static unsafe std.IntVector* ResetVectorFields(std.IntVector* c)
    {
        *(int*)c = 0;
        *(int*)((IntPtr)c + 4) = 0;
        *(int*)((IntPtr)c + 8) = 0;
        return c;
    }

    /// <summary>
    /// Move-assigns _Right into c through MoveVectorFrom, then returns c so the call can be
    /// chained.
    /// </summary>
    internal static unsafe std.IntVector* AssignVector(std.IntVector* c, std.IntVector* _Right)
    {
        MoveVectorFrom(c, _Right);
        return c;
    }

    /// <summary>
    /// Frees the buffer only when the start word is nonzero, so an empty or already freed vector
    /// skips the delete. The three words are zeroed in every case.
    /// </summary>
    internal static unsafe void FreeVector(std.IntVector* c)
    {
        if (*(int*)c != 0)
        {
            // Iterators are orphaned while the buffer is still allocated, before delete releases
            // it.
            OrphanAllIterators((std._Container_base0*)c);
            delete((void*)*(int*)c);
        }
        *(int*)c = 0;
        *(int*)((IntPtr)c + 4) = 0;
        *(int*)((IntPtr)c + 8) = 0;
    }

    /// <summary>
    /// Moves ownership of _Right's buffer into c. A self-move is a no-op; without the address
    /// check, c would free its buffer and then copy back the words that pointed to it. c releases
    /// its own buffer first, the iterator lists are swapped, the three words are copied, and _Right
    /// is zeroed so only c later frees the buffer. Example: _Right {0x1000, 0x100C, 0x1010} leaves
    /// c holding those words and _Right holding {0, 0, 0}.
    /// </summary>
    internal static unsafe void MoveVectorFrom(std.IntVector* c, std.IntVector* _Right)
    {
        if ((IntPtr)c != (IntPtr)_Right)
        {
            if (*(int*)c != 0)
            {
                OrphanAllIterators((std._Container_base0*)c);
                delete((void*)*(int*)c);
            }
            *(int*)c = 0;
            *(int*)((IntPtr)c + 4) = 0;
            *(int*)((IntPtr)c + 8) = 0;
            SwapIteratorLists((std._Container_base0*)c, (std._Container_base0*)_Right);
            *(int*)c = *(int*)_Right;
            *(int*)((IntPtr)c + 4) = *(int*)((IntPtr)_Right + 4);
            *(int*)((IntPtr)c + 8) = *(int*)((IntPtr)_Right + 8);
            *(int*)_Right = 0;
            *(int*)((IntPtr)_Right + 4) = 0;
            *(int*)((IntPtr)_Right + 8) = 0;
        }
    }

    /// <summary>
    /// Same effect as FreeVector: any buffer is released, and all three words end at zero.
    /// </summary>
    internal static unsafe void ClearVector(std.IntVector* c)
    {
        if (*(int*)c != 0)
        {
            OrphanAllIterators((std._Container_base0*)c);
            delete((void*)*(int*)c);
        }
        *(int*)c = 0;
        *(int*)((IntPtr)c + 4) = 0;
        *(int*)((IntPtr)c + 8) = 0;
    }

    /// <summary>
    /// Zeroes the three storage words and returns c; the allocator argument is never read.
    /// </summary>
    internal static unsafe std.IntVectorStorage* InitEmptyBuffer(std.IntVectorStorage* c, std.IntAllocator* _Al)
    {
        *(int*)c = 0;
        *(int*)((IntPtr)c + 4) = 0;
        *(int*)((IntPtr)c + 8) = 0;
        return c;
    }

    /// <summary>
    /// Empty body: the storage is left as it is.
    /// </summary>
    internal static unsafe void ReleaseBuffer(std.IntVectorStorage* c)
    {
    }

    internal static unsafe std.IntAllocator* ForwardIntRef(std.IntAllocator* c)
    {
        return c;
    }

    /// <summary>
    /// Two-argument overload that returns c and ignores _Other.
    /// </summary>
    [SpecialName]
    internal static unsafe std.IntAllocator* ForwardIntRef(std.IntAllocator* c, std.IntAllocator* _Other)
    {
        return c;
    }

    /// <summary>
    /// Appends a copy of *_Val at the used end and grows by one slot first when the used end has
    /// reached capacity. If _Val points into this vector's own elements, ReserveInts may move the
    /// buffer and leave _Val dangling. The element's index is therefore taken before growth and the
    /// value is re-read from the current buffer. Example: start 0x1000 and _Val 0x1008 give index
    /// 2, and after growth the value is read from the new start + 8.
    /// </summary>
    internal static unsafe void InsertIntAtEnd(std.IntVector* c, int* _Val)
    {
        uint last = (uint)(*(int*)((IntPtr)c + 4));
        // True when start <= _Val < used end, the same half-open test as IsPointerInRange,
        // evaluated before any growth.
        bool inside = !((uint)_Val >= last) && !((uint)(*(int*)c) > (uint)_Val);
        if (inside)
        {
            // Byte distance from the start divided by 4, the size of one int.
            int index = (int)_Val - *(int*)c >> 2;
            if ((int)last == *(int*)((IntPtr)c + 8))
            {
                // Growth may relocate the elements, so the start and used-end words are read again
                // below instead of reusing last.
                ReserveInts(c, 1u);
            }
            // Built from the current start word and the saved index, not from _Val, so it stays
            // valid after a reallocation.
            int* src = (int*)(index * 4 + *(int*)c);
            int* ptr3 = (int*)(*(int*)((IntPtr)c + 4));
            int* ptr2 = ptr3;
            bool flag3 = false;
            try
            {
                // A null slot skips the write. The finally block deletes the slot only if the
                // write throws, and the used end then advances by 4 bytes.
                if (ptr3 == null)
                {
                    flag3 = true;
                }
                else
                {
                    *ptr3 = *src;
                    flag3 = true;
                }
            }
            finally
            {
                if (!flag3)
                {
                    delete((void*)ptr2, ptr3);
                }
            }
            *(int*)((IntPtr)c + 4) = *(int*)((IntPtr)c + 4) + 4;
        }
        else
        {
            // _Val lies outside the elements, so growth cannot move it and it is read directly
            // after the reserve.
            if ((int)last == *(int*)((IntPtr)c + 8))
            {
                ReserveInts(c, 1u);
            }
            int* ptr3 = (int*)(*(int*)((IntPtr)c + 4));
            int* ptr = ptr3;
            bool flag7 = false;
            try
            {
                if (ptr3 == null)
                {
                    flag7 = true;
                }
                else
                {
                    *ptr3 = *_Val;
                    flag7 = true;
                }
            }
            finally
            {
                if (!flag7)
                {
                    delete((void*)ptr, ptr3);
                }
            }
            *(int*)((IntPtr)c + 4) = *(int*)((IntPtr)c + 4) + 4;
        }
    }

    /// <summary>
    /// Returns d and never reads c.
    /// </summary>
    internal static unsafe std.IntAllocator* ForwardIntRefAsResult(std.IntVector* c, std.IntAllocator* d)
    {
        return d;
    }

    /// <summary>
    /// The iterator's single word is the address of the current element.
    /// </summary>
    internal static unsafe int* IteratorCurrent(std.IntConstIterator* c)
    {
        return (int*)*(int*)c;
    }

    /// <summary>
    /// Advances the iterator in place by one int (4 bytes) and returns it for chaining; there is no
    /// check against the end.
    /// </summary>
    internal static unsafe std.IntConstIterator* IteratorAdvance(std.IntConstIterator* c)
    {
        *(int*)c = *(int*)c + 4;
        return c;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsPointerInRange(std.IntVector* c, int* _Ptr)
    {
        // Half-open test start <= _Ptr < used end, comparing addresses as unsigned 32-bit values.
        // Example: with start 0x1000 and used end 0x100C, 0x1008 is inside and 0x100C is not.
        return !((uint)_Ptr >= (uint)(*(int*)((IntPtr)c + 4))) && !((uint)(*(int*)c) > (uint)_Ptr);
    }

    /// <summary>
    /// Takes a range and checks nothing.
    /// </summary>
    internal static unsafe void NoOpRangeCheck(std.IntVector* c, int* _First, int* _Last)
    {
    }

    internal static unsafe int* IteratorCurrent(std.IntIterator* c)
    {
        return (int*)*(int*)c;
    }

    internal static unsafe std.IntIterator* IteratorAdvance(std.IntIterator* c)
    {
        *(int*)c = *(int*)c + 4;
        return c;
    }

    /// <summary>
    /// Copies the int at offset 0 and the float at +4 from _Src into _Pdest. A null _Pdest is
    /// skipped, and the finally block deletes the target only if the copy throws.
    /// </summary>
    internal static unsafe void ConstructPairAt(std.ListAllocator* _Alval, std.NodeValue* _Pdest, std.NodeValue* _Src)
    {
        std.NodeValue* ptr = _Pdest;
        bool flag = false;
        try
        {
            if (_Pdest == null)
            {
                flag = true;
            }
            else
            {
                *(int*)_Pdest = *(int*)_Src;
                *(float*)((IntPtr)_Pdest + 4) = *(float*)((IntPtr)_Src + 4);
                flag = true;
            }
        }
        finally
        {
            if (!flag)
            {
                delete((void*)ptr, (void*)_Pdest);
            }
        }
    }

    /// <summary>
    /// The target is zeroed before the move so that MoveVectorFrom sees a zero start word and does
    /// not delete whatever bytes the raw memory held.
    /// </summary>
    internal static unsafe void ConstructVectorAt(std.IntVectorAllocator* _Alval, std.IntVector* _Pdest, std.IntVector* _Src)
    {
        std.IntVector* ptr = _Pdest;
        bool flag = false;
        try
        {
            if (_Pdest == null)
            {
                flag = true;
            }
            else
            {
                *(int*)_Pdest = 0;
                *(int*)((IntPtr)_Pdest + 4) = 0;
                *(int*)((IntPtr)_Pdest + 8) = 0;
                // Takes _Src's buffer and leaves _Src with three zero words.
                MoveVectorFrom(_Pdest, _Src);
                flag = true;
            }
        }
        finally
        {
            if (!flag)
            {
                delete((void*)ptr, (void*)_Pdest);
            }
        }
    }

    /// <summary>
    /// Same release-and-zero sequence as FreeVector, run in place on the vector at _Pdest; the
    /// allocator argument is unused.
    /// </summary>
    internal static unsafe void DestroyVectorAt(std.IntVectorAllocator* _Alval, std.IntVector* _Pdest)
    {
        if (*(int*)_Pdest != 0)
        {
            OrphanAllIterators((std._Container_base0*)_Pdest);
            delete((void*)*(int*)_Pdest);
        }
        *(int*)_Pdest = 0;
        *(int*)((IntPtr)_Pdest + 4) = 0;
        *(int*)((IntPtr)_Pdest + 8) = 0;
    }

    /// <summary>
    /// Writes *_Val into _Count consecutive ints starting at _Dest. A count of 0 writes nothing
    /// because of the outer check. A count of 3 writes three slots: num takes the values 3, 2 and
    /// 1, and the loop stops after num was 1.
    /// </summary>
    internal static unsafe void FillIntRange(int* _Dest, uint _Count, int* _Val)
    {
        if (_Count > 0u)
        {
            uint num;
            do
            {
                *(int*)_Dest = *(int*)_Val;
                num = _Count;
                _Count = num - 1u;
                _Dest = (int*)((IntPtr)_Dest + 4);
            }
            while (num > 1u);
        }
    }

    internal static unsafe std.IntVector* ForwardVectorRef(std.IntVector* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Returns null whatever c holds.
    /// </summary>
    internal static unsafe PXCCapture.VideoStream** NullVideoStreamPtr(PXCCapture.VideoStream** c)
    {
        return null;
    }

    /// <summary>
    /// Copies the pointers in [_First, _Last) to _Dest with memmove, so overlapping ranges are
    /// allowed, and returns the address just past the last written pointer. The byte count is the
    /// element count times 4. Example: a 12-byte span gives 3 pointers, n = 12, and a result of
    /// _Dest + 12. The allocator, hint and tag arguments are unused.
    /// </summary>
    internal static unsafe PXCCapture.VideoStream** CopyVideoStreams(PXCCapture.VideoStream** _First, PXCCapture.VideoStream** _Last, PXCCapture.VideoStream** _Dest, std.BlockAllocator* _Al, PXCCapture.VideoStream** _Hint, std._Scalar_ptr_iterator_tag _Tag)
    {
        uint n = (uint)(((int)_Last - (int)_First >> 2) * 4);
        return (PXCCapture.VideoStream**)((IntPtr)memmove(_Dest, _First, n) + (int)n);
    }

    internal static unsafe PXCCapture.VideoStream.DataDesc** NullVideoDescPtr(PXCCapture.VideoStream.DataDesc** c)
    {
        return null;
    }

    /// <summary>
    /// Same memmove copy as CopyVideoStreams, applied to video descriptor pointers; it returns
    /// _Dest advanced by the bytes copied.
    /// </summary>
    internal static unsafe PXCCapture.VideoStream.DataDesc** CopyVideoDescs(PXCCapture.VideoStream.DataDesc** _First, PXCCapture.VideoStream.DataDesc** _Last, PXCCapture.VideoStream.DataDesc** _Dest, std.DataDescAllocator* _Al, PXCCapture.VideoStream.DataDesc** _Hint, std._Scalar_ptr_iterator_tag _Tag)
    {
        uint n = (uint)(((int)_Last - (int)_First >> 2) * 4);
        return (PXCCapture.VideoStream.DataDesc**)((IntPtr)memmove(_Dest, _First, n) + (int)n);
    }

    /// <summary>
    /// Same memmove copy for ints. Example: _First 0x2000 and _Last 0x2010 copy 16 bytes (4 ints)
    /// and return _Dest + 16.
    /// </summary>
    internal static unsafe int* CopyInts(int* _First, int* _Last, int* _Dest, std.IntAllocator* _Al, int* _Hint, std._Scalar_ptr_iterator_tag _Tag)
    {
        uint n = (uint)(((int)_Last - (int)_First >> 2) * 4);
        return (int*)((IntPtr)memmove(_Dest, _First, n) + (int)n);
    }

    internal static unsafe PXCCapture.AudioStream.DataDesc** NullAudioDescPtr(PXCCapture.AudioStream.DataDesc** c)
    {
        return null;
    }

    /// <summary>
    /// Same memmove copy, applied to audio descriptor pointers.
    /// </summary>
    internal static unsafe PXCCapture.AudioStream.DataDesc** CopyAudioDescs(PXCCapture.AudioStream.DataDesc** _First, PXCCapture.AudioStream.DataDesc** _Last, PXCCapture.AudioStream.DataDesc** _Dest, std.AudioDescAllocator* _Al, PXCCapture.AudioStream.DataDesc** _Hint, std._Scalar_ptr_iterator_tag _Tag)
    {
        uint n = (uint)(((int)_Last - (int)_First >> 2) * 4);
        return (PXCCapture.AudioStream.DataDesc**)((IntPtr)memmove(_Dest, _First, n) + (int)n);
    }

    internal static unsafe std.ListIterator* ForwardListIteratorRefAgain(std.ListIterator* _Arg)
    {
        return _Arg;
    }

    internal static unsafe bool* ForwardBoolRefAgain(bool* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.IntVector* ForwardVectorRefAgain(std.IntVector* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Reports the two allocators as unequal for any arguments.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool NeverEqualInts(std.IntAllocator* _Left, std.IntAllocator* _Right)
    {
        return false;
    }

    internal static unsafe int* ForwardIntPtr(int* _Arg)
    {
        return _Arg;
    }

    internal static unsafe int* ForwardIntPtrVal(int* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Copies one int from _Src into _Pdest. A null _Pdest is skipped, and the finally block
    /// deletes the target only if the write throws.
    /// </summary>
    internal static unsafe void ConstructIntAt(std.IntAllocator* _Alval, int* _Pdest, int* _Src)
    {
        int* ptr = _Pdest;
        bool flag = false;
        try
        {
            if (_Pdest == null)
            {
                flag = true;
            }
            else
            {
                *_Pdest = *_Src;
                flag = true;
            }
        }
        finally
        {
            if (!flag)
            {
                delete((void*)ptr, (void*)_Pdest);
            }
        }
    }

    /// <summary>
    /// Same int-plus-float copy as ConstructPairAt, with the allocator passed first and never read.
    /// </summary>
    internal static unsafe void ConstructPairValueAt(std.ListAllocator* c, std.NodeValue* _Ptr, std.NodeValue* _Val)
    {
        std.NodeValue* ptr = _Ptr;
        bool flag = false;
        try
        {
            if (_Ptr == null)
            {
                flag = true;
            }
            else
            {
                *(int*)_Ptr = *(int*)_Val;
                *(float*)((IntPtr)_Ptr + 4) = *(float*)((IntPtr)_Val + 4);
                flag = true;
            }
        }
        finally
        {
            if (!flag)
            {
                delete((void*)ptr, (void*)_Ptr);
            }
        }
    }

    /// <summary>
    /// Zeroes the raw target and then moves _Val's buffer into it, the same steps as
    /// ConstructVectorAt.
    /// </summary>
    internal static unsafe void ConstructVectorValueAt(std.IntVectorAllocator* c, std.IntVector* _Ptr, std.IntVector* _Val)
    {
        std.IntVector* ptr = _Ptr;
        bool flag = false;
        try
        {
            if (_Ptr == null)
            {
                flag = true;
            }
            else
            {
                *(int*)_Ptr = 0;
                *(int*)((IntPtr)_Ptr + 4) = 0;
                *(int*)((IntPtr)_Ptr + 8) = 0;
                MoveVectorFrom(_Ptr, _Val);
                flag = true;
            }
        }
        finally
        {
            if (!flag)
            {
                delete((void*)ptr, (void*)_Ptr);
            }
        }
    }

    /// <summary>
    /// Releases the buffer and zeroes the words, the same as DestroyVectorAt; the allocator
    /// argument is unused.
    /// </summary>
    internal static unsafe void DestroyVectorPtrAt(std.IntVectorAllocator* c, std.IntVector* _Ptr)
    {
        if (*(int*)_Ptr != 0)
        {
            OrphanAllIterators((std._Container_base0*)_Ptr);
            delete((void*)*(int*)_Ptr);
        }
        *(int*)_Ptr = 0;
        *(int*)((IntPtr)_Ptr + 4) = 0;
        *(int*)((IntPtr)_Ptr + 8) = 0;
    }

    /// <summary>
    /// Guarded single-int copy, the same as ConstructIntAt.
    /// </summary>
    internal static unsafe void ConstructIntValueAt(std.IntAllocator* c, int* _Ptr, int* _Val)
    {
        int* ptr = _Ptr;
        bool flag = false;
        try
        {
            if (_Ptr == null)
            {
                flag = true;
            }
            else
            {
                *_Ptr = *_Val;
                flag = true;
            }
        }
        finally
        {
            if (!flag)
            {
                delete((void*)ptr, (void*)_Ptr);
            }
        }
    }

    /// <summary>
    /// Move construction: the raw memory at c is zeroed first so MoveVectorFrom has nothing to
    /// free, then c takes _Right's buffer and c is returned.
    /// </summary>
    internal static unsafe std.IntVector* MoveConstructVector(std.IntVector* c, std.IntVector* _Right)
    {
        *(int*)c = 0;
        *(int*)((IntPtr)c + 4) = 0;
        *(int*)((IntPtr)c + 8) = 0;
        MoveVectorFrom(c, _Right);
        return c;
    }

    /// <summary>
    /// Reports equality for any arguments.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AlwaysEqualInts(std.IntAllocator* c, std.IntAllocator* _Right)
    {
        return true;
    }

    /// <summary>
    /// Copies the int at offset 0 and the float at +4, the two fields the Construct pair helpers
    /// write, and returns c.
    /// </summary>
    internal static unsafe std.NodeValue* CopyPair(std.NodeValue* c, std.NodeValue* _Right)
    {
        *(int*)c = *(int*)_Right;
        *(float*)((IntPtr)c + 4) = *(float*)((IntPtr)_Right + 4);
        return c;
    }

    internal static unsafe void DestroyVectorStorage(std.IntVector* _Ptr)
    {
        if (*(int*)_Ptr != 0)
        {
            OrphanAllIterators((std._Container_base0*)_Ptr);
            delete((void*)*(int*)_Ptr);
        }
        *(int*)_Ptr = 0;
        *(int*)((IntPtr)_Ptr + 4) = 0;
        *(int*)((IntPtr)_Ptr + 8) = 0;
    }

    /// <summary>
    /// Releases the buffer and zeroes the words as FreeVector does. When bit 0 of __flags is set,
    /// the vector object itself is also passed to delete. c is returned in both cases.
    /// </summary>
    internal static unsafe void* ReleaseVectorMemory(std.IntVector* c, uint __flags)
    {
        if (*(int*)c != 0)
        {
            OrphanAllIterators((std._Container_base0*)c);
            delete((void*)*(int*)c);
        }
        *(int*)c = 0;
        *(int*)((IntPtr)c + 4) = 0;
        *(int*)((IntPtr)c + 8) = 0;
        // Only bit 0 is tested: 0 just empties the vector, and 1 also frees the object.
        if ((__flags & 1u) > 0u)
        {
            delete(c);
        }
        return c;
    }

    /// <summary>
    /// Builds a pair from the property word at offset 0 and the float at +4.
    /// </summary>
    internal static unsafe std.PropertyPair* MakePropertyValue(std.PropertyPair* c, PXCCapture.Device.Property* _Val1, float* _Val2)
    {
        *(int*)c = *(int*)_Val1;
        *(float*)((IntPtr)c + 4) = *_Val2;
        return c;
    }

    internal static unsafe PXCCapture.Device.Property* ForwardPropertyRef(PXCCapture.Device.Property* _Arg)
    {
        return _Arg;
    }

    internal static unsafe float* ForwardFloatRef(float* _Arg)
    {
        return _Arg;
    }

    internal static unsafe PXCCapture.Device.Property* ForwardPropertyRefAgain(PXCCapture.Device.Property* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Zeroes both words of the proxy and returns it.
    /// </summary>
    internal static unsafe std._Container_proxy* ResetContainerProxy(std._Container_proxy* c)
    {
        *(int*)c = 0;
        *(int*)((IntPtr)c + 4) = 0;
        return c;
    }

    /// <summary>
    /// Zeroes both words of the iterator base and returns it.
    /// </summary>
    internal unsafe static std._Iterator_base12* ResetIteratorBase(std._Iterator_base12* _Val)
    {
        *(int*)_Val = 0;
        *(int*)((IntPtr)_Val + 4) = 0;
        return _Val;
    }

    internal static unsafe void NoOpIteratorBase(std._Iterator_base12* c)
    {
    }

    /// <summary>
    /// Always returns FEATURE_UNSUPPORTED and writes nothing to range, first, second or flags, so
    /// callers must check the status before reading them.
    /// </summary>
    internal static unsafe pxcStatus QueryPropertyRange(PXCCapture.Device* c, PXCCapture.Device.Property property, PXCRangeF32* range, float* first, float* second, int* flags)
    {
        return pxcStatus.PXC_STATUS_FEATURE_UNSUPPORTED;
    }

    /// <summary>
    /// Returns FEATURE_UNSUPPORTED without reading value or changing the device.
    /// </summary>
    internal static unsafe pxcStatus SetPropertyFloat(PXCCapture.Device* c, PXCCapture.Device.Property property, float* value)
    {
        return pxcStatus.PXC_STATUS_FEATURE_UNSUPPORTED;
    }

    /// <summary>
    /// Returns FEATURE_UNSUPPORTED for any property and value.
    /// </summary>
    internal static unsafe pxcStatus SetPropertyInt(PXCCapture.Device* c, PXCCapture.Device.Property property, int value)
    {
        return pxcStatus.PXC_STATUS_FEATURE_UNSUPPORTED;
    }

    /// <summary>
    /// Returns FEATURE_UNSUPPORTED for any property and value.
    /// </summary>
    internal static unsafe pxcStatus SetPropertyFloatValue(PXCCapture.Device* c, PXCCapture.Device.Property property, float value)
    {
        return pxcStatus.PXC_STATUS_FEATURE_UNSUPPORTED;
    }

    /// <summary>
    /// Atomically increments the reference count kept at offset 32, so concurrent callers do not
    /// lose increments.
    /// </summary>
    internal static unsafe void AddDeviceRef(UtilCaptureImpl.DeviceImpl* c)
    {
        InterlockedIncrement((int*)((IntPtr)c + 32));
    }

    /// <summary>
    /// Returns FEATURE_UNSUPPORTED and leaves outImage and outPreviouslyConsumed unwritten.
    /// </summary>
    internal unsafe static pxcStatus ReadDeviceImage(UtilCaptureImpl.DeviceImpl* c, uint sidx, PXCImage* outImage, int* outPreviouslyConsumed)
    {
        return pxcStatus.PXC_STATUS_FEATURE_UNSUPPORTED;
    }

    /// <summary>
    /// Atomic increment of the count at offset 32 of the capture object, the same step AddDeviceRef
    /// performs on a device.
    /// </summary>
    internal static unsafe void AddCaptureRef(UtilCaptureImpl* c)
    {
        InterlockedIncrement((int*)((IntPtr)c + 32));
    }

    /// <summary>
    /// Sets the word at +36 to 1. Then, if a handle is stored at +40, it waits with no timeout for
    /// that handle, closes it and stores -1. Because -1 means no handle, a second call only sets
    /// the flag and returns.
    /// </summary>
    internal static unsafe void StopDeviceThread(UtilCaptureImpl.DeviceImpl* c)
    {
        *(int*)((IntPtr)c + 36) = 1;
        uint handle = (uint)(*(int*)((IntPtr)c + 40));
        if (handle != uint.MaxValue)
        {
            // uint.MaxValue is the infinite timeout for WaitForSingleObject, so this blocks until
            // the handle is signalled.
            WaitForSingleObject(handle, uint.MaxValue);
            CloseHandle(*(int*)((IntPtr)c + 40));
            *(int*)((IntPtr)c + 40) = -1;
        }
    }

    internal static unsafe void NoOpBufferIterator(std.BufferIterator* c)
    {
    }

    internal static unsafe void NoOpBufferConstIterator(std.BufferConstIterator* c)
    {
    }

    /// <summary>
    /// Returns bits 3 through 7 of format as a value from 0 to 31. Example: 72 (binary 1001000)
    /// shifted right by 3 is 9, and 9 &amp; 31 is 9.
    /// </summary>
    internal static uint ExtractFormatBits(int format)
    {
        return (uint)(format >> 3 & 31);
    }

    /// <summary>
    /// Reads the holder's first word as a sync point pointer.
    /// </summary>
    internal static unsafe PXCScheduler.SyncPoint* ReadSyncPoint(SyncPointHolder* c)
    {
        return (PXCScheduler.SyncPoint*)*(int*)c;
    }

    internal static unsafe std.VideoProfileVector* ResetProfileVector(std.VideoProfileVector* c)
    {
        *(int*)c = 0;
        *(int*)((IntPtr)c + 4) = 0;
        *(int*)((IntPtr)c + 8) = 0;
        return c;
    }

    /// <summary>
    /// Releases the profile buffer when the start word is nonzero, then zeroes all three words.
    /// </summary>
    internal static unsafe void FreeProfileVector(std.VideoProfileVector* c)
    {
        if (*(int*)c != 0)
        {
            OrphanAllIterators((std._Container_base0*)c);
            delete((void*)*(int*)c);
        }
        *(int*)c = 0;
        *(int*)((IntPtr)c + 4) = 0;
        *(int*)((IntPtr)c + 8) = 0;
    }

    /// <summary>
    /// Points d at the first element by copying the start word.
    /// </summary>
    internal static unsafe std.VideoProfileIterator* BeginProfileIterator(std.VideoProfileVector* c, std.VideoProfileIterator* d)
    {
        *(int*)d = *(int*)c;
        return d;
    }

    /// <summary>
    /// Points d one past the last used element by copying the used-end word.
    /// </summary>
    internal static unsafe std.VideoProfileIterator* EndProfileIterator(std.VideoProfileVector* c, std.VideoProfileIterator* d)
    {
        *(int*)d = *(int*)((IntPtr)c + 4);
        return d;
    }

    /// <summary>
    /// Element count at 68 bytes per profile. Example: a used span of 204 bytes gives 3.
    /// </summary>
    internal static unsafe uint ProfileCount(std.VideoProfileVector* c)
    {
        return (uint)((*(int*)((IntPtr)c + 4) - *(int*)c) / 68);
    }

    /// <summary>
    /// Address of element _Pos, computed as start + _Pos * 68. There is no bounds check, so _Pos
    /// must stay below ProfileCount.
    /// </summary>
    internal static unsafe PXCCapture.VideoStream.ProfileInfo* ProfileAt(std.VideoProfileVector* c, uint _Pos)
    {
        return (PXCCapture.VideoStream.ProfileInfo*)((int)(_Pos * 68u) + *(int*)c);
    }

    internal static unsafe std.AudioProfileVector* ResetAudioProfileVector(std.AudioProfileVector* c)
    {
        *(int*)c = 0;
        *(int*)((IntPtr)c + 4) = 0;
        *(int*)((IntPtr)c + 8) = 0;
        return c;
    }

    internal static unsafe void FreeAudioProfileVector(std.AudioProfileVector* c)
    {
        if (*(int*)c != 0)
        {
            OrphanAllIterators((std._Container_base0*)c);
            delete((void*)*(int*)c);
        }
        *(int*)c = 0;
        *(int*)((IntPtr)c + 4) = 0;
        *(int*)((IntPtr)c + 8) = 0;
    }

    internal static unsafe uint AudioProfileCount(std.AudioProfileVector* c)
    {
        // Shifting right by 6 divides by 64, the audio profile size. Example: a span of 192 bytes
        // gives 3.
        return (uint)(*(int*)((IntPtr)c + 4) - *(int*)c >> 6);
    }

    internal static unsafe PXCCapture.AudioStream.ProfileInfo* AudioProfileAt(std.AudioProfileVector* c, uint _Pos)
    {
        // start + _Pos * 64, with no bounds check against AudioProfileCount.
        return (PXCCapture.AudioStream.ProfileInfo*)((int)(_Pos * 64u) + *(int*)c);
    }

    internal static unsafe std.StreamInfoVector* ResetStreamInfoVector(std.StreamInfoVector* c)
    {
        *(int*)c = 0;
        *(int*)((IntPtr)c + 4) = 0;
        *(int*)((IntPtr)c + 8) = 0;
        return c;
    }

    internal static unsafe void FreeStreamInfoVector(std.StreamInfoVector* c)
    {
        if (*(int*)c != 0)
        {
            OrphanAllIterators((std._Container_base0*)c);
            delete((void*)*(int*)c);
        }
        *(int*)c = 0;
        *(int*)((IntPtr)c + 4) = 0;
        *(int*)((IntPtr)c + 8) = 0;
    }

    internal static unsafe uint StreamInfoCount(std.StreamInfoVector* c)
    {
        // Shifting right by 5 divides by 32. Example: a span of 96 bytes gives 3 stream entries.
        return (uint)(*(int*)((IntPtr)c + 4) - *(int*)c >> 5);
    }

    internal static unsafe PXCCapture.Device.StreamInfo* StreamInfoAt(std.StreamInfoVector* c, uint _Pos)
    {
        // start + _Pos * 32, with no bounds check against StreamInfoCount.
        return (PXCCapture.Device.StreamInfo*)((int)(_Pos * 32u) + *(int*)c);
    }

    internal unsafe static std.BufferVector* ResetBufferVector(std.BufferVector* c)
    {
        *(int*)c = 0;
        *(int*)((IntPtr)c + 4) = 0;
        *(int*)((IntPtr)c + 8) = 0;
        return c;
    }

    /// <summary>
    /// Unlike the other frees, this one hands the element range and the object at +12 to
    /// DestroyBufferRange while the block is still allocated. The delete must stay after that call.
    /// </summary>
    internal unsafe static void FreeBufferVector(std.BufferVector* c)
    {
        if (*(int*)c != 0)
        {
            // Iterators are orphaned before the elements or the buffer are torn down.
            OrphanAllIterators((std._Container_base0*)c);
            std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
            DestroyBufferRange(*(int*)c, *(int*)((IntPtr)c + 4), (std.BufferAllocator*)((IntPtr)c + 12), tag);
            delete((void*)*(int*)c);
        }
        *(int*)c = 0;
        *(int*)((IntPtr)c + 4) = 0;
        *(int*)((IntPtr)c + 8) = 0;
    }

    internal static unsafe std.Buffer* BufferAt(std.BufferVector* c, uint _Pos)
    {
        // 24 bytes per element, the same stride BufferCount divides by.
        return (std.Buffer*)((int)(_Pos * 24u) + *(int*)c);
    }

    internal static unsafe std.StreamProfileVector* ResetProfileListVector(std.StreamProfileVector* c)
    {
        *(int*)c = 0;
        *(int*)((IntPtr)c + 4) = 0;
        *(int*)((IntPtr)c + 8) = 0;
        return c;
    }

    internal static unsafe void FreeProfileListVector(std.StreamProfileVector* c)
    {
        if (*(int*)c != 0)
        {
            OrphanAllIterators((std._Container_base0*)c);
            delete((void*)*(int*)c);
        }
        *(int*)c = 0;
        *(int*)((IntPtr)c + 4) = 0;
        *(int*)((IntPtr)c + 8) = 0;
    }

    internal static unsafe UtilCaptureImpl.DeviceImpl.StreamProfile* ProfileListAt(std.StreamProfileVector* c, uint _Pos)
    {
        // 68 bytes per entry, the stride ProfileListCount divides by; no bounds check.
        return (UtilCaptureImpl.DeviceImpl.StreamProfile*)((int)(_Pos * 68u) + *(int*)c);
    }

    /// <summary>
    /// Stores the accelerator pointer in the handle's first word and returns the handle.
    /// </summary>
    internal static unsafe BoolHandle* StoreAccelerator(BoolHandle* c, PXCAccelerator* _Val)
    {
        *(int*)c = (int)_Val;
        return c;
    }

    /// <summary>
    /// Returns the address of that word so a caller can read or replace the stored pointer through
    /// it.
    /// </summary>
    internal static unsafe PXCAccelerator** AcceleratorSlot(BoolHandle* c)
    {
        return (PXCAccelerator**)c;
    }

    /// <summary>
    /// Reads back the pointer that StoreAccelerator wrote.
    /// </summary>
    internal static unsafe PXCAccelerator* LoadAccelerator(BoolHandle* c)
    {
        return (PXCAccelerator*)*(int*)c;
    }

    internal static unsafe std.DeviceInfoVector* ResetDeviceInfoVector(std.DeviceInfoVector* c)
    {
        *(int*)c = 0;
        *(int*)((IntPtr)c + 4) = 0;
        *(int*)((IntPtr)c + 8) = 0;
        return c;
    }

    internal static unsafe void FreeDeviceInfoVector(std.DeviceInfoVector* c)
    {
        if (*(int*)c != 0)
        {
            OrphanAllIterators((std._Container_base0*)c);
            delete((void*)*(int*)c);
        }
        *(int*)c = 0;
        *(int*)((IntPtr)c + 4) = 0;
        *(int*)((IntPtr)c + 8) = 0;
    }

    internal static unsafe uint DeviceInfoCount(std.DeviceInfoVector* c)
    {
        // 1056 bytes per device entry. Example: a used span of 2112 bytes gives 2.
        return (uint)((*(int*)((IntPtr)c + 4) - *(int*)c) / 1056);
    }

    internal static unsafe PXCCapture.DeviceInfo* DeviceInfoAt(std.DeviceInfoVector* c, uint _Pos)
    {
        // start + _Pos * 1056, with no bounds check against DeviceInfoCount.
        return (PXCCapture.DeviceInfo*)((int)(_Pos * 1056u) + *(int*)c);
    }

    internal static unsafe uint ContainerSize(std.Buffer* c)
    {
        // Returns the element count kept at offset 16.
        return (uint)(*(int*)((IntPtr)c + 16));
    }

    /// <summary>
    /// Removes one element from the front. The start index at +12 moves forward by one and wraps to
    /// 0 once it reaches twice the word at +8, and the count at +16 drops by one. When the count
    /// reaches 0, the start index is reset to 0. A count of 0 leaves everything unchanged. Example:
    /// +8 holds 4, start 7 and count 2 give start 8, which wraps to 0, and count 1.
    /// </summary>
    internal static unsafe void DecrementContainerSize(std.Buffer* c)
    {
        uint size = (uint)(*(int*)((IntPtr)c + 16));
        if (size != 0u)
        {
            *(int*)((IntPtr)c + 12) = *(int*)((IntPtr)c + 12) + 1;
            uint condition = (uint)(*(int*)((IntPtr)c + 12));
            if ((uint)(*(int*)((IntPtr)c + 8) << 1) <= condition)
            {
                *(int*)((IntPtr)c + 12) = 0;
            }
            uint num = size - 1u;
            *(int*)((IntPtr)c + 16) = (int)num;
            if (num == 0u)
            {
                *(int*)((IntPtr)c + 12) = 0;
            }
        }
    }

    /// <summary>
    /// The iterator holds the container's first word, a zero second word and a position equal to
    /// the start index at +12.
    /// </summary>
    internal static unsafe std.BufferIterator* CopyRangeStart(std.Buffer* c, std.BufferIterator* d)
    {
        uint val = (uint)(*(int*)((IntPtr)c + 12));
        *(int*)((IntPtr)d + 4) = 0;
        *(int*)d = *(int*)c;
        *(int*)((IntPtr)d + 8) = (int)val;
        return d;
    }

    internal static unsafe std.BufferIterator* CopyRangeEnd(std.Buffer* c, std.BufferIterator* d)
    {
        // The position is start index plus count, one past the last element. Example: start 3 and
        // count 5 give 8.
        uint val = (uint)(*(int*)((IntPtr)c + 16) + *(int*)((IntPtr)c + 12));
        *(int*)((IntPtr)d + 4) = 0;
        *(int*)d = *(int*)c;
        *(int*)((IntPtr)d + 8) = (int)val;
        return d;
    }

    internal static unsafe uint* RangeIterator(std.BufferIterator* c)
    {
        // Reads the element through the const-iterator accessor, treating this iterator as const.
        return BufferIteratorElement((std.BufferConstIterator*)c);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsDifferentBufferIterator(std.BufferConstIterator* c, std.BufferConstIterator* _Right)
    {
        // Compares only the position word at +8. For one container, the iterators from
        // CopyRangeStart and CopyRangeEnd differ exactly when the count is nonzero.
        return *(int*)((IntPtr)c + 8) != *(int*)((IntPtr)_Right + 8);
    }

    internal static unsafe PXCCapture.VideoStream.ProfileInfo* ProfileInfoPtr(std.VideoProfileIterator* c)
    {
        return (PXCCapture.VideoStream.ProfileInfo*)*(int*)c;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsDifferentGf(std.gf* c, std.gf* _Right)
    {
        // Two values differ when their first words differ.
        return *(int*)c != *(int*)_Right;
    }

    /// <summary>
    /// Writes the image pointer into the slot's only word and returns the slot.
    /// </summary>
    internal static unsafe ImageSlot* StoreImage(ImageSlot* c, PXCImage* _Val)
    {
        *(int*)c = (int)_Val;
        return c;
    }

    internal static unsafe PXCImage** ImageSlot(ImageSlot* c)
    {
        return (PXCImage**)c;
    }

    internal static unsafe PXCImage* LoadImage(ImageSlot* c)
    {
        return (PXCImage*)*(int*)c;
    }

    /// <summary>
    /// Returns the stored pointer and clears the slot, so a later LoadImage returns null.
    /// </summary>
    internal static unsafe PXCImage* TakeImage(ImageSlot* c)
    {
        int result = *(int*)c;
        *(int*)c = 0;
        return (PXCImage*)result;
    }

    /// <summary>
    /// Writes the audio pointer into the slot's only word.
    /// </summary>
    internal static unsafe AudioSlot* StoreAudio(AudioSlot* c, PXCAudio* _Val)
    {
        *(int*)c = (int)_Val;
        return c;
    }

    internal static unsafe PXCAudio** AudioSlot(AudioSlot* c)
    {
        return (PXCAudio**)c;
    }

    internal static unsafe PXCAudio* LoadAudio(AudioSlot* c)
    {
        return (PXCAudio*)*(int*)c;
    }

    /// <summary>
    /// Returns the stored pointer and zeroes the slot, the same steps TakeImage performs on images.
    /// </summary>
    internal static unsafe PXCAudio* TakeAudio(AudioSlot* c)
    {
        int result = *(int*)c;
        *(int*)c = 0;
        return (PXCAudio*)result;
    }

    internal static unsafe void NoOpGs(std.gs* c)
    {
    }

    internal static unsafe void NoOpGx(std.gx* c)
    {
    }

    /// <summary>
    /// Same release-and-zero sequence as FreeProfileVector.
    /// </summary>
    internal unsafe static void FreeProfileVectorAgain(std.VideoProfileVector* c)
    {
        if (*(int*)c != 0)
        {
            OrphanAllIterators((std._Container_base0*)c);
            delete((void*)*(int*)c);
        }
        *(int*)c = 0;
        *(int*)((IntPtr)c + 4) = 0;
        *(int*)((IntPtr)c + 8) = 0;
    }

    /// <summary>
    /// Zeroes the three storage words; the allocator argument is never read.
    /// </summary>
    internal static unsafe std.VideoProfileVectorStorage* ResetVideoProfileVectorStorage(std.VideoProfileVectorStorage* c, std.Allocator* _Al)
    {
        *(int*)c = 0;
        *(int*)((IntPtr)c + 4) = 0;
        *(int*)((IntPtr)c + 8) = 0;
        return c;
    }

    internal static unsafe void NoOpVideoProfileVectorStorage(std.VideoProfileVectorStorage* c)
    {
    }

    /// <summary>
    /// Same as FreeAudioProfileVector: the buffer is deleted only when the start word is nonzero.
    /// </summary>
    internal unsafe static void FreeAudioProfileVectorAgain(std.AudioProfileVector* c)
    {
        if (*(int*)c != 0)
        {
            OrphanAllIterators((std._Container_base0*)c);
            delete((void*)*(int*)c);
        }
        *(int*)c = 0;
        *(int*)((IntPtr)c + 4) = 0;
        *(int*)((IntPtr)c + 8) = 0;
    }

    internal static unsafe std.AudioProfileVectorStorage* ResetAudioProfileVectorStorage(std.AudioProfileVectorStorage* c, std.AudioProfileAllocator* _Al)
    {
        *(int*)c = 0;
        *(int*)((IntPtr)c + 4) = 0;
        *(int*)((IntPtr)c + 8) = 0;
        return c;
    }

    internal static unsafe void NoOpAudioProfileVectorStorage(std.AudioProfileVectorStorage* c)
    {
    }

    internal static unsafe std.AudioProfileAllocator* ForwardAudioProfileAllocatorRef(std.AudioProfileAllocator* c)
    {
        return c;
    }

    [SpecialName]
    internal static unsafe std.AudioProfileAllocator* ForwardAudioProfileAllocatorRef(std.AudioProfileAllocator* c, std.AudioProfileAllocator* _Other)
    {
        return c;
    }

    /// <summary>
    /// Same as FreeStreamInfoVector.
    /// </summary>
    internal static unsafe void FreeStreamInfoVectorAgain(std.StreamInfoVector* c)
    {
        if (*(int*)c != 0)
        {
            OrphanAllIterators((std._Container_base0*)c);
            delete((void*)*(int*)c);
        }
        *(int*)c = 0;
        *(int*)((IntPtr)c + 4) = 0;
        *(int*)((IntPtr)c + 8) = 0;
    }

    internal static unsafe std.StreamInfoVectorStorage* ResetStreamInfoVectorStorage(std.StreamInfoVectorStorage* c, std.StreamInfoAllocator* _Al)
    {
        *(int*)c = 0;
        *(int*)((IntPtr)c + 4) = 0;
        *(int*)((IntPtr)c + 8) = 0;
        return c;
    }

    internal static unsafe void NoOpStreamInfoVectorStorage(std.StreamInfoVectorStorage* c)
    {
    }

    internal static unsafe std.StreamInfoAllocator* ForwardStreamInfoAllocatorRef(std.StreamInfoAllocator* c)
    {
        return c;
    }

    [SpecialName]
    internal static unsafe std.StreamInfoAllocator* ForwardStreamInfoAllocatorRef(std.StreamInfoAllocator* c, std.StreamInfoAllocator* _Other)
    {
        return c;
    }

    /// <summary>
    /// The begin iterator holds the start word.
    /// </summary>
    internal static unsafe std.BufferVectorIterator* BeginBufferIterator(std.BufferVector* c, std.BufferVectorIterator* d)
    {
        *(int*)d = *(int*)c;
        return d;
    }

    /// <summary>
    /// The end iterator holds the used-end word.
    /// </summary>
    internal static unsafe std.BufferVectorIterator* EndBufferIterator(std.BufferVector* c, std.BufferVectorIterator* d)
    {
        *(int*)d = *(int*)((IntPtr)c + 4);
        return d;
    }

    internal static unsafe uint BufferCount(std.BufferVector* c)
    {
        // 24 bytes per buffer element. Example: a used span of 72 bytes gives 3.
        return (uint)((*(int*)((IntPtr)c + 4) - *(int*)c) / 24);
    }

    /// <summary>
    /// Same order as FreeBufferVector: DestroyBufferRange on the range first, the delete after.
    /// </summary>
    internal unsafe static void FreeBufferVectorAgain(std.BufferVector* c)
    {
        if (*(int*)c != 0)
        {
            // Iterators are orphaned first, then the elements are destroyed, and only then is the
            // buffer deleted.
            OrphanAllIterators((std._Container_base0*)c);
            std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
            DestroyBufferRange(*(int*)c, *(int*)((IntPtr)c + 4), (std.BufferAllocator*)((IntPtr)c + 12), tag);
            delete((void*)*(int*)c);
        }
        *(int*)c = 0;
        *(int*)((IntPtr)c + 4) = 0;
        *(int*)((IntPtr)c + 8) = 0;
    }

    /// <summary>
    /// Zeroes the three words of the buffer vector storage.
    /// </summary>
    internal unsafe static std.BufferVectorStorage* ResetBufferVectorStorage(std.BufferVectorStorage* c, std.BufferAllocator* _Al)
    {
        *(int*)c = 0;
        *(int*)((IntPtr)c + 4) = 0;
        *(int*)((IntPtr)c + 8) = 0;
        return c;
    }

    internal unsafe static void NoOpBufferVectorStorage(std.BufferVectorStorage* c)
    {
    }

    internal unsafe static std.BufferAllocator* ForwardBufferAllocatorRef(std.BufferAllocator* c)
    {
        return c;
    }

    [SpecialName]
    internal unsafe static std.BufferAllocator* ForwardBufferAllocatorRef(std.BufferAllocator* c, std.BufferAllocator* _Other)
    {
        return c;
    }

    /// <summary>
    /// Begin iterator from the start word of the stream profile vector.
    /// </summary>
    internal unsafe static std.StreamProfileIterator* BeginProfileListIterator(std.StreamProfileVector* c, std.StreamProfileIterator* d)
    {
        *(int*)d = *(int*)c;
        return d;
    }

    /// <summary>
    /// End iterator from the used-end word.
    /// </summary>
    internal unsafe static std.StreamProfileIterator* EndProfileListIterator(std.StreamProfileVector* c, std.StreamProfileIterator* d)
    {
        *(int*)d = *(int*)((IntPtr)c + 4);
        return d;
    }

    internal static unsafe uint ProfileListCount(std.StreamProfileVector* c)
    {
        // 68 bytes per stream profile, the same stride ProfileListAt uses.
        return (uint)((*(int*)((IntPtr)c + 4) - *(int*)c) / 68);
    }

    /// <summary>
    /// Same release-and-zero sequence as FreeProfileListVector.
    /// </summary>
    internal static unsafe void FreeProfileListVectorAgain(std.StreamProfileVector* c)
    {
        if (*(int*)c != 0)
        {
            OrphanAllIterators((std._Container_base0*)c);
            delete((void*)*(int*)c);
        }
        *(int*)c = 0;
        *(int*)((IntPtr)c + 4) = 0;
        *(int*)((IntPtr)c + 8) = 0;
    }

    /// <summary>
    /// Zeroes the three storage words and returns c.
    /// </summary>
    internal static unsafe std.StreamProfileVectorStorage* ResetStreamProfileVectorStorage(std.StreamProfileVectorStorage* c, std.StreamProfileAllocator* _Al)
    {
        *(int*)c = 0;
        *(int*)((IntPtr)c + 4) = 0;
        *(int*)((IntPtr)c + 8) = 0;
        return c;
    }

    internal static unsafe void NoOpStreamProfileVectorStorage(std.StreamProfileVectorStorage* c)
    {
    }

    internal static unsafe std.StreamProfileAllocator* ForwardStreamProfileAllocatorRef(std.StreamProfileAllocator* c)
    {
        return c;
    }

    /// <summary>
    /// Returns c and ignores _Other.
    /// </summary>
    [SpecialName]
    internal static unsafe std.StreamProfileAllocator* ForwardStreamProfileAllocatorRef(std.StreamProfileAllocator* c, std.StreamProfileAllocator* _Other)
    {
        return c;
    }
}
