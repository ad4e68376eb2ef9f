using System;

// The helpers Module1's other parts call: operator new/delete, vector growth, typed allocation,
// uninitialized copies, the int set, the uint-pair map, the list of int/float pairs, the wide
// string assignment and the small destructors; then UtilCapture and its stream location, the
// pipeline's release, UtilCaptureFile with its DiskIO, and the playback classes.
internal partial class Module1
{
    internal static unsafe void* @new(uint size)
    {
        return NativeModule.New(size);
    }

    internal static unsafe void delete(void* ptr)
    {
        NativeModule.Delete(ptr);
    }

    /// <summary>
    /// Placement delete: the memory belongs to the caller, so nothing is freed.
    /// </summary>
    internal static unsafe void delete(void* ptr, void* place)
    {
    }

    /// <summary>
    /// Frees a block whose address is held in a 4-byte slot.
    /// </summary>
    internal static unsafe void delete(int ptr)
    {
        NativeModule.Delete((void*)ptr);
    }

    /// <summary>
    /// This build keeps no iterator lists, so there is nothing to orphan before a block is freed.
    /// </summary>
    internal static unsafe void OrphanAllIterators(std._Container_base0* c)
    {
    }

    /// <summary>
    /// Nor any iterator lists to swap when a block moves from _Right to c.
    /// </summary>
    internal static unsafe void SwapIteratorLists(std._Container_base0* c, std._Container_base0* _Right)
    {
    }

    // A container or iterator base starts with no proxy and no node: its first slot is zero.
    internal static unsafe void ResetContainerBase(std.ContainerBase* c)
    {
        *(int*)c = 0;
    }

    internal static unsafe void ClearIteratorBase(std.TreeIteratorBase* c)
    {
        *(int*)c = 0;
    }

    /// <summary>
    /// n elements of size bytes, as the allocators' allocate does. A count whose byte size would
    /// pass 32 bits (above the Get*MaxSize of the type) fails instead of wrapping.
    /// </summary>
    private static unsafe void* AllocateElements(uint n, uint size)
    {
        if (n > uint.MaxValue / size)
        {
            throw new OutOfMemoryException("bad allocation: " + n + " elements of " + size + " bytes");
        }
        return @new(n * size);
    }

    internal static unsafe uint* AllocateUIntMemory(uint _Count, int _Ptr) { return (uint*)AllocateElements(_Count, 4u); }

    internal static unsafe uint** AllocateUIntPointerMemory(uint _Count, int _Ptr) { return (uint**)AllocateElements(_Count, 4u); }

    internal static unsafe PXCCapture.VideoStream.ProfileInfo* AllocateVideoProfileMemory(uint _Count, int _Ptr) { return (PXCCapture.VideoStream.ProfileInfo*)AllocateElements(_Count, 68u); }

    internal static unsafe PXCCapture.AudioStream.ProfileInfo* AllocateAudioProfileMemory(uint _Count, int _Ptr) { return (PXCCapture.AudioStream.ProfileInfo*)AllocateElements(_Count, 64u); }

    internal static unsafe PXCCapture.Device.StreamInfo* AllocateStreamInfoMemory(uint _Count, int _Ptr) { return (PXCCapture.Device.StreamInfo*)AllocateElements(_Count, 32u); }

    internal static unsafe PXCCapture.DeviceInfo* AllocateDeviceInfoMemory(uint _Count, int _Ptr) { return (PXCCapture.DeviceInfo*)AllocateElements(_Count, 1056u); }

    internal static unsafe std.SampleEntry* AllocateSampleEntryMemory(uint _Count, int _Ptr) { return (std.SampleEntry*)AllocateElements(_Count, 16u); }

    /// <summary>
    /// Int set nodes: links at 0, 4, 8, the key at 12, colour and is-nil bytes at 16 and 17.
    /// </summary>
    internal static unsafe std.IntTreeValue._Node* AllocateIntTreeNodeMemory(uint _Count, int _Ptr) { return (std.IntTreeValue._Node*)AllocateElements(_Count, 20u); }

    internal static unsafe WideString* AllocateWideStringMemory(uint _Count, int _Ptr) { return (WideString*)AllocateElements(_Count, 28u); }

    internal static unsafe char* AllocateCharMemory(uint _Count, int _Ptr) { return (char*)AllocateElements(_Count, 2u); }

    /// <summary>
    /// Uint-pair map nodes: links at 0, 4, 8, the pair at 12, colour and is-nil bytes at 20 and 21.
    /// </summary>
    internal static unsafe std.UIntTreeValue._Node* AllocateTreeNodeMemory(uint _Count, std.UIntTreeValue._Node* _Ptr)
    {
        return (std.UIntTreeValue._Node*)AllocateElements(_Count, 24u);
    }

    /// <summary>
    /// Makes room for n more elements of size bytes in the vector at v (begin +0, end +4, capacity
    /// end +8): capacity grows by half again, or to what is asked if that is more, and the elements
    /// move bytewise to the new block (none of them points into itself).
    /// </summary>
    private static unsafe void ReserveElements(void* v, uint n, uint size)
    {
        int begin = *(int*)v;
        uint count = (uint)(*(int*)((byte*)v + 4) - begin) / size;
        uint capacity = (uint)(*(int*)((byte*)v + 8) - begin) / size;
        uint max = uint.MaxValue / size;
        if (max - n < count)
        {
            throw new OutOfMemoryException("vector too long");
        }
        if (count + n <= capacity)
        {
            return;
        }
        uint grown = max - (capacity >> 1) < capacity ? 0u : capacity + (capacity >> 1);
        if (grown < count + n)
        {
            grown = count + n;
        }
        byte* block = (byte*)@new(grown * size);
        memmove(block, (void*)begin, count * size);
        if (begin != 0)
        {
            delete(begin);
        }
        *(int*)v = (int)block;
        *(int*)((byte*)v + 4) = (int)(block + count * size);
        *(int*)((byte*)v + 8) = (int)(block + grown * size);
    }

    internal static unsafe void ReserveInts(std.IntVector* c, uint _Count) { ReserveElements(c, _Count, 4u); }

    internal static unsafe void ReserveAudioDescs(std.AudioDescVector* c, uint _Count) { ReserveElements(c, _Count, 4u); }

    internal static unsafe void ReserveDataDescs(std.DataDescVector* c, uint _Count) { ReserveElements(c, _Count, 4u); }

    internal static unsafe void ReserveSampleEntries(std.SampleList* c, uint _Count) { ReserveElements(c, _Count, 16u); }

    internal static unsafe void ReserveWideStrings(WideStringVector* c, uint _Count) { ReserveElements(c, _Count, 28u); }

    // The copies below construct plain records in place and return the end of the destination.
    internal static unsafe PXCCapture.VideoStream.ProfileInfo* UninitializedCopyVideoProfiles(PXCCapture.VideoStream.ProfileInfo* _First, PXCCapture.VideoStream.ProfileInfo* _Last, PXCCapture.VideoStream.ProfileInfo* _Dest, std.Allocator* _Al, int _Hint, std._Nonscalar_ptr_iterator_tag _Tag)
    {
        uint n = (uint)((byte*)_Last - (byte*)_First) / 68u * 68u;
        return (PXCCapture.VideoStream.ProfileInfo*)((byte*)memmove(_Dest, _First, n) + n);
    }

    internal static unsafe PXCCapture.AudioStream.ProfileInfo* UninitializedCopyAudioProfiles(PXCCapture.AudioStream.ProfileInfo* _First, PXCCapture.AudioStream.ProfileInfo* _Last, PXCCapture.AudioStream.ProfileInfo* _Dest, std.AudioProfileAllocator* _Al, int _Hint, std._Nonscalar_ptr_iterator_tag _Tag)
    {
        uint n = (uint)((byte*)_Last - (byte*)_First) & ~63u;
        return (PXCCapture.AudioStream.ProfileInfo*)((byte*)memmove(_Dest, _First, n) + n);
    }

    internal static unsafe PXCCapture.Device.StreamInfo* UninitializedCopyStreamInfos(PXCCapture.Device.StreamInfo* _First, PXCCapture.Device.StreamInfo* _Last, PXCCapture.Device.StreamInfo* _Dest, std.StreamInfoAllocator* _Al, int _Hint, std._Nonscalar_ptr_iterator_tag _Tag)
    {
        uint n = (uint)((byte*)_Last - (byte*)_First) & ~31u;
        return (PXCCapture.Device.StreamInfo*)((byte*)memmove(_Dest, _First, n) + n);
    }

    internal static unsafe PXCCapture.DeviceInfo* UninitializedCopyDeviceInfos(PXCCapture.DeviceInfo* _First, PXCCapture.DeviceInfo* _Last, PXCCapture.DeviceInfo* _Dest, std.DeviceInfoAllocator* _Al, int _Hint, std._Nonscalar_ptr_iterator_tag _Tag)
    {
        uint n = (uint)((byte*)_Last - (byte*)_First) / 1056u * 1056u;
        return (PXCCapture.DeviceInfo*)((byte*)memmove(_Dest, _First, n) + n);
    }

    internal static unsafe std.Int64Pair* UninitializedCopyPairs(std.Int64Pair* _First, std.Int64Pair* _Last, std.Int64Pair* _Dest, std.Int64PairAllocator* _Al, int _Hint, std._Nonscalar_ptr_iterator_tag _Tag)
    {
        uint n = (uint)((byte*)_Last - (byte*)_First) & ~15u;
        return (std.Int64Pair*)((byte*)memmove(_Dest, _First, n) + n);
    }

    /// <summary>
    /// Builds a copy of each 28-byte string in the raw storage at _Dest.
    /// </summary>
    internal static unsafe WideString* UninitializedCopyStrings(WideString* _First, WideString* _Last, WideString* _Dest, WideStringAllocator* _Al, std._Nonscalar_ptr_iterator_tag _Tag)
    {
        for (; _First != _Last; _First = (WideString*)((byte*)_First + 28), _Dest = (WideString*)((byte*)_Dest + 28))
        {
            ConstructStringAt(_Al, _Dest, _First);
        }
        return _Dest;
    }

    /// <summary>
    /// Destroys the 24-byte containers between two addresses: each one's blocks (the map at +4
    /// holds +8 of them) and its map are freed, and it is left empty.
    /// </summary>
    internal static unsafe void DestroyBufferRange(int _First, int _Last, std.BufferAllocator* _Al, std._Nonscalar_ptr_iterator_tag _Tag)
    {
        for (int c = _First; c != _Last; c += 24)
        {
            int map = *(int*)(c + 4);
            if (map != 0)
            {
                for (int i = *(int*)(c + 8); i > 0; i--)
                {
                    delete(*(int*)(map + 4 * (i - 1)));
                }
                delete(map);
            }
            *(int*)(c + 4) = 0;
            *(int*)(c + 8) = 0;
            *(int*)(c + 12) = 0;
            *(int*)(c + 16) = 0;
        }
    }

    /// <summary>
    /// The element at a position of such a container: the index counts from the start of the map,
    /// two 4-byte elements to a block (DecrementContainerSize wraps at twice the map size), and
    /// wraps around the map.
    /// </summary>
    internal static unsafe uint* BufferIteratorElement(std.BufferConstIterator* c)
    {
        int container = *(int*)c;
        uint index = (uint)*(int*)((byte*)c + 8);
        uint block = (index >> 1) % (uint)*(int*)(container + 8);
        return (uint*)(*(int*)(*(int*)(container + 4) + 4 * (int)block) + 4 * (int)(index & 1u));
    }

    /// <summary>
    /// Keys compared as the tree keeps them: signed for the int set, unsigned for the uint map.
    /// </summary>
    private static bool IsKeyBelow(int left, int right, bool unsignedKeys)
    {
        return unsignedKeys ? (uint)left < (uint)right : left < right;
    }

    /// <summary>
    /// The node of tree (head at +4) whose key at +12 equals key, or the head when there is none.
    /// The is-nil byte follows the colour byte at offset colour.
    /// </summary>
    private static unsafe byte* FindTreeNode(void* tree, int key, int colour, bool unsignedKeys)
    {
        byte* head = (byte*)*(int*)((byte*)tree + 4);
        byte* found = head;
        for (byte* p = (byte*)*(int*)(head + 4); p[colour + 1] == 0;)
        {
            if (IsKeyBelow(*(int*)(p + 12), key, unsignedKeys))
            {
                p = (byte*)*(int*)(p + 8);
            }
            else
            {
                found = p;
                p = (byte*)*(int*)p;
            }
        }
        return found == head || IsKeyBelow(key, *(int*)(found + 12), unsignedKeys) ? head : found;
    }

    /// <summary>
    /// Links a bought node into the red-black tree at tree (+4 head, +8 count). Nodes have the left
    /// link at 0, the parent at 4 and the right link at 8; the head's parent is the root and its
    /// left and right links are the first and last nodes. Keys stay ordered and unique: a key
    /// already there frees the new node and gives the node holding it.
    /// </summary>
    private static unsafe byte* InsertTreeNode(void* tree, byte* node, int colour, bool unsignedKeys, out bool inserted)
    {
        const byte Red = 0, Black = 1;
        byte* head = (byte*)*(int*)((byte*)tree + 4);
        byte* where = head;
        byte* below = null;
        int key = *(int*)(node + 12);
        bool addLeft = true;
        for (byte* p = (byte*)*(int*)(head + 4); p[colour + 1] == 0; p = (byte*)*(int*)(addLeft ? p : p + 8))
        {
            where = p;
            addLeft = IsKeyBelow(key, *(int*)(p + 12), unsignedKeys);
            if (!addLeft)
            {
                below = p;
            }
        }
        // below holds the largest key not above the new one: equal means the key is taken.
        if (below != null && !IsKeyBelow(*(int*)(below + 12), key, unsignedKeys))
        {
            delete(node);
            inserted = false;
            return below;
        }

        *(int*)(node + 4) = (int)where;
        if (where == head)
        {
            *(int*)head = *(int*)(head + 4) = *(int*)(head + 8) = (int)node;
        }
        else if (addLeft)
        {
            *(int*)where = (int)node;
            if (*(int*)head == (int)where) *(int*)head = (int)node;
        }
        else
        {
            *(int*)(where + 8) = (int)node;
            if (*(int*)(head + 8) == (int)where) *(int*)(head + 8) = (int)node;
        }
        *(int*)((byte*)tree + 8) += 1;

        // Rebalance: side is the offset of the parent's link from the grandparent.
        for (byte* x = node; ;)
        {
            byte* p = (byte*)*(int*)(x + 4);
            if (p == head || p[colour] != Red) break;
            byte* g = (byte*)*(int*)(p + 4);
            int side = *(int*)g == (int)p ? 0 : 8;
            byte* uncle = (byte*)*(int*)(g + 8 - side);
            if (uncle[colour + 1] == 0 && uncle[colour] == Red)
            {
                p[colour] = Black;
                uncle[colour] = Black;
                g[colour] = Red;
                x = g;
                continue;
            }
            if (*(int*)(p + 8 - side) == (int)x)
            {
                Rotate(head, p, 8 - side, colour);
                p = x;
            }
            p[colour] = Black;
            g[colour] = Red;
            Rotate(head, g, side, colour);
            break;
        }
        ((byte*)*(int*)(head + 4))[colour] = Black;
        inserted = true;
        return node;

        // Lifts x's child at offset up (0: right rotation, 8: left rotation) into x's place.
        static void Rotate(byte* head, byte* x, int up, int colour)
        {
            int other = 8 - up;
            byte* y = (byte*)*(int*)(x + up);
            byte* moved = (byte*)*(int*)(y + other);
            *(int*)(x + up) = (int)moved;
            if (moved[colour + 1] == 0) *(int*)(moved + 4) = (int)x;
            byte* parent = (byte*)*(int*)(x + 4);
            *(int*)(y + 4) = (int)parent;
            if (parent == head) *(int*)(head + 4) = (int)y;
            else if (*(int*)parent == (int)x) *(int*)parent = (int)y;
            else *(int*)(parent + 8) = (int)y;
            *(int*)(y + other) = (int)x;
            *(int*)(x + 4) = (int)y;
        }
    }

    /// <summary>
    /// A new red node of the int set holding *_Val, its links at the head.
    /// </summary>
    internal static unsafe std.IntTreeValue._Node* BuyIntNode(std.IntTreeNodeSource* self, int* _Val)
    {
        byte* node = (byte*)AllocateIntTreeNodeMemory(1u, 0);
        int head = *(int*)((byte*)self + 4);
        *(int*)node = *(int*)(node + 4) = *(int*)(node + 8) = head;
        *(int*)(node + 12) = *_Val;
        return (std.IntTreeValue._Node*)node;
    }

    /// <summary>
    /// Writes the node holding the key at +0 of result and whether it is the new one at +4. The set
    /// keeps its keys unique, so _Leftish (where an equal key would go) changes nothing.
    /// </summary>
    internal static unsafe std.IntTreeInsertResult* InsertIntNode(std.IntTree* self, std.IntTreeInsertResult* result, std.IntTreeValue._Node* _Newnode, bool _Leftish)
    {
        bool inserted;
        *(int*)result = (int)InsertTreeNode(self, (byte*)_Newnode, 16, false, out inserted);
        *(bool*)((byte*)result + 4) = inserted;
        return result;
    }

    internal static unsafe std.UIntTreeValue._Node* BuyUIntPairNode(std.UIntTreeBase* self, std.UIntPair* _Val)
    {
        byte* node = (byte*)AllocateTreeNodeMemory(1u, null);
        int head = *(int*)((byte*)self + 4);
        *(int*)node = *(int*)(node + 4) = *(int*)(node + 8) = head;
        *(long*)(node + 12) = *(long*)_Val;
        return (std.UIntTreeValue._Node*)node;
    }

    /// <summary>
    /// The map places the node by its key; _Where is only a hint (and carries nothing here).
    /// </summary>
    internal static unsafe std.UIntTreeIterator* InsertUIntPairNode(std.UIntPairTree* self, std.UIntTreeIterator* result, std.UIntTreeConstIterator _Where, std.UIntTreeValue._Node* _Newnode)
    {
        bool inserted;
        *(int*)result = (int)InsertTreeNode(self, (byte*)_Newnode, 20, true, out inserted);
        return result;
    }

    internal static unsafe std.IntTreeValue._Node* FindIntTreeNode(std.IntTree* tree, int* _Keyval)
    {
        return (std.IntTreeValue._Node*)FindTreeNode(tree, *_Keyval, 16, false);
    }

    internal static unsafe std.UIntTreeValue._Node* FindMapNode(std.UIntPairTree* map, uint* _Keyval)
    {
        return (std.UIntTreeValue._Node*)FindTreeNode(map, *(int*)_Keyval, 20, true);
    }

    /// <summary>
    /// Frees every node of the map, then its head, and leaves it with no head and no elements. The
    /// walk is FreeMapNodes' (right subtree by recursion, left chain by the loop, up to the is-nil
    /// byte at +21), with the links read from their 4-byte slots.
    /// </summary>
    internal static unsafe void ReleaseMapNodes(std.UIntPairTree* map)
    {
        int head = *(int*)((byte*)map + 4);
        if (head != 0)
        {
            FreeNodes(*(int*)(head + 4));
            delete(head);
        }
        *(int*)((byte*)map + 4) = 0;
        *(int*)((byte*)map + 8) = 0;

        static void FreeNodes(int node)
        {
            while (*(byte*)(node + 21) == 0)
            {
                FreeNodes(*(int*)(node + 8));
                int left = *(int*)node;
                delete(node);
                node = left;
            }
        }
    }

    /// <summary>
    /// A new list node: next at 0, previous at 4, the int at 8 and the float at 12.
    /// </summary>
    internal static unsafe std.List._Node* BuyListNode(std.ListHead* self, std.IntFloatPair* _Val)
    {
        byte* node = (byte*)@new(16u);
        int head = *(int*)((byte*)self + 4);
        *(int*)node = *(int*)(node + 4) = head;
        *(long*)(node + 8) = *(long*)_Val;
        return (std.List._Node*)node;
    }

    /// <summary>
    /// Links the node before the list's head (+4), at the end, counts it at +8 and writes it to
    /// result. _Where is an empty struct here and carries no position, so end is the only place.
    /// </summary>
    internal static unsafe std.ListIterator* InsertListNode(std.LinkedList* self, std.ListIterator* result, std.ListConstIterator _Where, std.List._Node* _Newnode)
    {
        int head = *(int*)((byte*)self + 4);
        int last = *(int*)(head + 4);
        *(int*)_Newnode = head;
        *(int*)((byte*)_Newnode + 4) = last;
        *(int*)last = (int)_Newnode;
        *(int*)(head + 4) = (int)_Newnode;
        *(int*)((byte*)self + 8) += 1;
        *(int*)result = (int)_Newnode;
        return result;
    }

    /// <summary>
    /// Assigns count characters of _Right from _Roff (all up to its end for uint.MaxValue).
    /// </summary>
    internal static unsafe WideString* AssignChars(WideString* self, WideString* _Right, uint _Roff, uint _Count)
    {
        uint size = (uint)*(int*)((byte*)_Right + 16);
        if (size < _Roff)
        {
            throw new ArgumentOutOfRangeException(nameof(_Roff), "invalid string position");
        }
        if (size - _Roff < _Count)
        {
            _Count = size - _Roff;
        }
        char* chars = 8u <= (uint)*(int*)((byte*)_Right + 20) ? (char*)*(int*)_Right : (char*)_Right;
        return AssignChars(self, chars + _Roff, _Count);
    }

    /// <summary>
    /// Assigns _Count characters at _Ptr. Characters of self's own text move down in place;
    /// otherwise a text past the capacity at +20 gets a new heap block (capacity at least 15 and
    /// half again the old one), and the length at +16 and terminator are set by ResizeString.
    /// </summary>
    internal static unsafe WideString* AssignChars(WideString* self, char* _Ptr, uint _Count)
    {
        uint capacity = (uint)*(int*)((byte*)self + 20);
        uint size = (uint)*(int*)((byte*)self + 16);
        char* chars = 8u <= capacity ? (char*)*(int*)self : (char*)self;
        if (chars <= _Ptr && _Ptr < chars + size)
        {
            if (size - (uint)(_Ptr - chars) < _Count)
            {
                _Count = size - (uint)(_Ptr - chars);
            }
        }
        else if (capacity < _Count)
        {
            if (GetMaxStringSize(self) < _Count)
            {
                throw new ArgumentOutOfRangeException(nameof(_Count), "string too long");
            }
            uint grown = (_Count | 7u) < capacity + (capacity >> 1) ? capacity + (capacity >> 1) : _Count | 7u;
            char* block = AllocateCharMemory(grown + 1u, 0);
            if (8u <= capacity)
            {
                delete(*(int*)self);
            }
            *(int*)self = (int)block;
            *(int*)((byte*)self + 20) = (int)grown;
            chars = block;
        }
        memmove(chars, _Ptr, _Count << 1);
        ResizeString(self, _Count);
        return self;
    }

    /// <summary>
    /// Releases each non-null pointer of the array at +0 (+8 of them) and clears its slot.
    /// </summary>
    internal static unsafe void ReleasePointers(PointerVector* self)
    {
        int* items = (int*)*(int*)self;
        for (int i = 0; items != null && i < *(int*)((byte*)self + 8); i++)
        {
            if (items[i] != 0)
            {
                PXCBase.Release((PXCBase*)items[i]);
                items[i] = 0;
            }
        }
    }

    /// <summary>
    /// The exception keeps its message at +4 and, in the byte at +8, whether it owns it.
    /// </summary>
    internal static unsafe void DestroyException(exception* self)
    {
        if (*((byte*)self + 8) != 0)
        {
            delete(*(int*)((byte*)self + 4));
        }
        *(int*)((byte*)self + 4) = 0;
        *((byte*)self + 8) = 0;
    }

    /// <summary>
    /// The locale object counts its references at +4, after its vtable.
    /// </summary>
    internal static unsafe void IncrementLocaleRef(int _Ptr)
    {
        if (_Ptr != 0)
        {
            InterlockedIncrement((int*)(_Ptr + 4));
        }
    }

    // UtilCapture: +0 kind (1 for a UtilCaptureFile), +4 PXCSession*, +8 PXCCapture*,
    // +12 PXCCapture.Device*, +16 its audio stream, +20 mask of the device streams located,
    // +24..+84 the located streams.

    /// <summary>
    /// Opens the session's capture implementation and its first device, once; the constructor and
    /// the stream location both come here.
    /// </summary>
    internal static unsafe pxcStatus OpenCaptureDevice(UtilCapture* self)
    {
        pxcStatus sts = pxcStatus.PXC_STATUS_NO_ERROR;
        if (*(int*)((nint)self + 8) == 0)
        {
            PXCBase* capture;
            sts = PXCSession.CreateImpl((PXCSession*)*(int*)((nint)self + 4), PXCMCapture.CUID, &capture);
            if (sts < 0) return sts;
            *(int*)((nint)self + 8) = (int)capture;
        }
        if (*(int*)((nint)self + 12) == 0)
        {
            PXCCapture.Device* device;
            sts = PXCCapture.CreateDevice((PXCCapture*)*(int*)((nint)self + 8), 0u, &device);
            *(int*)((nint)self + 12) = (int)device;
        }
        return sts;
    }

    internal static unsafe PXCCapture* GetCaptureInstance(UtilCapture* self)
    {
        return (PXCCapture*)*(int*)((nint)self + 8);
    }

    internal static unsafe PXCCapture.Device* GetCaptureDevice(UtilCapture* self)
    {
        return (PXCCapture.Device*)*(int*)((nint)self + 12);
    }

    /// <summary>
    /// Made from the device's first audio stream on the first request, then kept.
    /// </summary>
    internal static unsafe PXCCapture.AudioStream* GetCaptureAudioStream(UtilCapture* self)
    {
        PXCCapture.Device* device = GetCaptureDevice(self);
        PXCMCapture.Device.StreamInfo info;
        for (uint sidx = 0u; *(int*)((nint)self + 16) == 0 && device != null && PXCCapture.Device.QueryStream(device, sidx, (PXCCapture.Device.StreamInfo*)&info) >= 0; sidx++)
        {
            if (info.cuid != PXCMCapture.AudioStream.CUID) continue;
            void* stream;
            PXCCapture.Device.CreateStream(device, sidx, info.cuid, &stream);
            *(int*)((nint)self + 16) = (int)stream;
        }
        return (PXCCapture.AudioStream*)*(int*)((nint)self + 16);
    }

    /// <summary>
    /// Finds a stream of the device that is not located yet and has a profile that fits the
    /// request (a StreamDesc of a video DataDesc, or the AudioInfo of an audio one), creates it and
    /// keeps it.
    /// </summary>
    internal static unsafe pxcStatus LocateStream(UtilCapture* self, int cuid, byte* request)
    {
        pxcStatus sts = OpenCaptureDevice(self);
        if (sts < 0) return sts;
        PXCCapture.Device* device = GetCaptureDevice(self);
        PXCMCapture.Device.StreamInfo info;
        byte* profile = stackalloc byte[68];
        for (uint sidx = 0u; PXCCapture.Device.QueryStream(device, sidx, (PXCCapture.Device.StreamInfo*)&info) >= 0; sidx++)
        {
            if (info.cuid != cuid || (*(int*)((nint)self + 20) & (1 << (int)sidx)) != 0) continue;
            void* stream;
            if (PXCCapture.Device.CreateStream(device, sidx, cuid, &stream) < 0) continue;
            for (uint pidx = 0u; ; pidx++)
            {
                bool fits;
                if (cuid == PXCMCapture.VideoStream.CUID)
                {
                    if (PXCCapture.VideoStream.QueryProfile((PXCCapture.VideoStream*)stream, pidx, (PXCCapture.VideoStream.ProfileInfo*)profile) < 0) break;
                    uint width = *(uint*)profile;
                    uint height = *(uint*)(profile + 4);
                    fits = *(int*)(profile + 8) == *(int*)(request + 16)
                        && (*(uint*)request == 0u || (width >= *(uint*)request && height >= *(uint*)(request + 4)))
                        && (*(uint*)(request + 8) == 0u || (width <= *(uint*)(request + 8) && height <= *(uint*)(request + 12)));
                }
                else
                {
                    if (PXCCapture.AudioStream.QueryProfile((PXCCapture.AudioStream*)stream, pidx, (PXCCapture.AudioStream.ProfileInfo*)profile) < 0) break;
                    fits = *(int*)profile == *(int*)request
                        && (*(int*)(request + 4) == 0 || *(int*)(profile + 4) == *(int*)(request + 4))
                        && (*(int*)(request + 8) == 0 || *(int*)(profile + 8) == *(int*)(request + 8));
                }
                if (!fits) continue;
                int slot = 24;
                while (*(int*)((nint)self + slot) != 0) slot += 4;
                *(int*)((nint)self + slot) = (int)stream;
                *(int*)((nint)self + 20) |= 1 << (int)sidx;
                return pxcStatus.PXC_STATUS_NO_ERROR;
            }
            PXCBase.Release((PXCBase*)stream);
        }
        return pxcStatus.PXC_STATUS_ITEM_UNAVAILABLE;
    }

    internal static unsafe pxcStatus LocateStreams(UtilCapture* self, PXCCapture.VideoStream.DataDesc* inputs)
    {
        for (int i = 0; i < 4; i++)
        {
            byte* request = (byte*)inputs + 64 * i;
            if (*(int*)(request + 16) == 0) continue;
            pxcStatus sts = LocateStream(self, PXCMCapture.VideoStream.CUID, request);
            if (sts < 0) return sts;
        }
        return pxcStatus.PXC_STATUS_NO_ERROR;
    }

    internal static unsafe pxcStatus LocateStreams(UtilCapture* self, PXCCapture.AudioStream.DataDesc* inputs)
    {
        return LocateStream(self, PXCMCapture.AudioStream.CUID, (byte*)inputs);
    }

    internal static unsafe pxcStatus LocateStreams(UtilCapture* self, std.DataDescVector* vinputs)
    {
        for (int p = *(int*)vinputs; p != *(int*)((nint)vinputs + 4); p += 4)
        {
            pxcStatus sts = LocateStreams(self, (PXCCapture.VideoStream.DataDesc*)*(int*)p);
            if (sts < 0) return sts;
        }
        return pxcStatus.PXC_STATUS_NO_ERROR;
    }

    internal static unsafe pxcStatus LocateStreams(UtilCapture* self, std.AudioDescVector* ainputs)
    {
        for (int p = *(int*)ainputs; p != *(int*)((nint)ainputs + 4); p += 4)
        {
            pxcStatus sts = LocateStreams(self, (PXCCapture.AudioStream.DataDesc*)*(int*)p);
            if (sts < 0) return sts;
        }
        return pxcStatus.PXC_STATUS_NO_ERROR;
    }

    internal static unsafe pxcStatus LocateStreams(UtilCapture* self, std.DataDescVector* vinputs, std.AudioDescVector* ainputs)
    {
        pxcStatus sts = LocateStreams(self, vinputs);
        return sts < 0 ? sts : LocateStreams(self, ainputs);
    }

    /// <summary>
    /// Releases all the UtilCapture holds (and a UtilCaptureFile's DiskIO), then its block.
    /// </summary>
    internal static unsafe void ReleaseUtilCapture(UtilCapture* self)
    {
        for (int slot = 84; slot >= 8; slot -= 4)
        {
            if (slot != 20 && *(int*)((nint)self + slot) != 0) PXCBase.Release((PXCBase*)*(int*)((nint)self + slot));
        }
        if (*(int*)self == 1 && *(int*)((nint)self + 1752) != 0)
        {
            DestroyDiskIO((UtilCaptureFile.DiskIO*)*(int*)((nint)self + 1752), 1u);
        }
        delete((void*)self);
    }

    /// <summary>
    /// Releases the pipeline's capture, the session when the pipeline created it, and its block.
    /// </summary>
    internal static unsafe void ReleaseUtilPipelineX(UtilPipelineX* self)
    {
        UtilCapture* capture = GetRawCapture((UtilPipelineRaw*)self);
        if (capture != null) ReleaseUtilCapture(capture);
        if (*(int*)((nint)self + 12) != 0) PXCBase.Release((PXCBase*)GetRawSession((UtilPipelineRaw*)self));
        delete((void*)self);
    }

    // UtilCaptureFile: the UtilCapture, then +1752 DiskIO*, +1760 recording flag, +1764 frame
    // count, +1768 image type mask, +1772 realtime flag.
    // DiskIO (128 bytes): +0 position, +8 file handle, +12 recording flag, +16 saved pause
    // position, +24 frame index (16-byte entries: position, time stamp), +28 frame count,
    // +96 pause flag.
    // A recording: a 128-byte header (RecordingMagic at +0), then records of a stream index, a
    // byte count, a time stamp and the data; a record of stream index -1 describes the device.
    private const int RecordingMagic = 0x43525850;

    internal static unsafe UtilCaptureFile* ConstructUtilCaptureFile(UtilCaptureFile* mem, PXCSession* session, char* filename, bool recording)
    {
        NativeModule.ConstructUtilCapture((UtilCapture*)mem, session);
        *(int*)mem = 1;
        *(int*)((nint)mem + 1760) = recording ? 1 : 0;
        UtilCaptureFile.DiskIO* diskIO = (UtilCaptureFile.DiskIO*)@new(128u);
        if (ConstructDiskIO(diskIO, filename, recording))
        {
            *(int*)((nint)mem + 1752) = (int)diskIO;
            SetRecordedFrames(mem, *(int*)((nint)diskIO + 28));
        }
        else
        {
            delete((void*)diskIO);
        }
        return mem;
    }

    /// <summary>
    /// Opens the file for reading, or creates it when recording, and reads or writes the header.
    /// A file that is not a recording is closed again and gives false.
    /// </summary>
    internal static unsafe bool ConstructDiskIO(UtilCaptureFile.DiskIO* diskIO, char* filename, bool recording)
    {
        int file = CreateFileW(filename, recording ? 0xC0000000u : 0x80000000u, recording ? 2u : 3u);
        if (file == -1) return false;
        *(int*)((nint)diskIO + 8) = file;
        *(int*)((nint)diskIO + 12) = recording ? 1 : 0;
        byte* header = stackalloc byte[128];
        new Span<byte>(header, 128).Clear();
        *(int*)header = RecordingMagic;
        InitializeDiskHeader(diskIO, (UtilCaptureFile.DiskIO.Header*)header);
        if (recording) return true;
        if (*(long*)diskIO != 128L || *(int*)header != RecordingMagic)
        {
            CloseDiskIO(diskIO);
            return false;
        }
        IndexDiskFrames(diskIO);
        SeekDiskFrame((uint)diskIO, 0);
        return true;
    }

    /// <summary>
    /// Walks the records after the header once and notes each frame's position and time stamp in
    /// the index at +24 (grown as a vector of 16-byte entries), and their count at +28.
    /// </summary>
    internal static unsafe void IndexDiskFrames(UtilCaptureFile.DiskIO* diskIO)
    {
        int* index = stackalloc int[3];
        index[0] = index[1] = index[2] = 0;
        byte* record = stackalloc byte[16];
        SeekDiskPosition(diskIO, 128ul);
        while (TransferDiskBytes(diskIO, record, 16u) == 16)
        {
            if (*(int*)record >= 0)
            {
                if (index[1] == index[2]) ReserveElements(index, 1u, 16u);
                *(long*)index[1] = *(long*)diskIO - 16;
                *(long*)(index[1] + 8) = *(long*)(record + 8);
                index[1] += 16;
            }
            AdvanceDiskPosition(diskIO, *(int*)(record + 4));
        }
        *(int*)((nint)diskIO + 24) = index[0];
        *(int*)((nint)diskIO + 28) = (index[1] - index[0]) / 16;
    }

    /// <summary>
    /// Moves n bytes between memory and the file at the current position, reading when playing
    /// and writing when recording, and moves the position by the bytes moved.
    /// </summary>
    internal static unsafe int TransferDiskBytes(UtilCaptureFile.DiskIO* diskIO, void* buffer, uint n)
    {
        int file = *(int*)((nint)diskIO + 8);
        long position;
        uint moved = 0u;
        SetFilePointerEx(file, *(long*)diskIO, &position, 0u);
        if (*(int*)((nint)diskIO + 12) != 0) WriteFile(file, buffer, n, &moved);
        else ReadFile(file, buffer, n, &moved);
        AdvanceDiskPosition(diskIO, (int)moved);
        return (int)moved;
    }

    internal static unsafe void CloseDiskIO(UtilCaptureFile.DiskIO* diskIO)
    {
        CloseHandle(*(int*)((nint)diskIO + 8));
        delete((void*)*(int*)((nint)diskIO + 24));
        *(int*)((nint)diskIO + 24) = 0;
        *(int*)((nint)diskIO + 28) = 0;
    }

    /// <summary>
    /// Goes to frame n, held within the recorded frames.
    /// </summary>
    internal static unsafe void SeekDiskFrame(uint diskHandle, int frame)
    {
        int count = *(int*)((nint)diskHandle + 28);
        if (count == 0) return;
        frame = Math.Clamp(frame, 0, count - 1);
        SeekDiskPosition((UtilCaptureFile.DiskIO*)diskHandle, (ulong)((long*)*(int*)((nint)diskHandle + 24))[2 * frame]);
    }

    /// <summary>
    /// Goes to the first frame at or after the time stamp; the last frame when all are earlier.
    /// </summary>
    internal static unsafe void SeekDiskTimestamp(uint diskHandle, ulong ts)
    {
        int count = *(int*)((nint)diskHandle + 28);
        long* index = (long*)*(int*)((nint)diskHandle + 24);
        int frame = 0;
        while (frame < count - 1 && (ulong)index[2 * frame + 1] < ts) frame++;
        SeekDiskFrame(diskHandle, frame);
    }

    /// <summary>
    /// The current frame: the last one that starts at or before the position.
    /// </summary>
    internal static unsafe int GetDiskFrameIndex(uint diskHandle)
    {
        long* index = (long*)*(int*)((nint)diskHandle + 24);
        int frame = *(int*)((nint)diskHandle + 28) - 1;
        while (frame > 0 && index[2 * frame] > *(long*)diskHandle) frame--;
        return Math.Max(frame, 0);
    }

    internal static unsafe ulong GetDiskFrameTimestamp(uint diskHandle)
    {
        if (*(int*)((nint)diskHandle + 28) == 0) return 0ul;
        return (ulong)((long*)*(int*)((nint)diskHandle + 24))[2 * GetDiskFrameIndex(diskHandle) + 1];
    }

    internal static unsafe ulong GetRecordedTimestamp(UtilCaptureFile* captureFile)
    {
        uint diskHandle = (uint)(*(int*)((nint)captureFile + 1752));
        return diskHandle != 0u ? GetDiskFrameTimestamp(diskHandle) : 0ul;
    }

    internal static unsafe UtilCaptureFile.DiskIO* GetCaptureFileDiskIO(UtilCaptureFile* captureFile)
    {
        return (UtilCaptureFile.DiskIO*)*(int*)((nint)captureFile + 1752);
    }

    /// <summary>
    /// Kept for reading frames: the image types read from the file.
    /// </summary>
    internal static unsafe void SetCaptureFileMask(UtilCaptureFile* captureFile, int mask)
    {
        *(int*)((nint)captureFile + 1768) = mask;
    }

    /// <summary>
    /// Kept for reading frames: whether they are paced by their time stamps.
    /// </summary>
    internal static unsafe void SetCaptureFileRealtime(UtilCaptureFile* captureFile, bool realtime)
    {
        *(int*)((nint)captureFile + 1772) = realtime ? 1 : 0;
    }

    /// <summary>
    /// After the streams are located for a recording: writes a record of stream index -1 holding
    /// the device's DeviceInfo and the StreamInfo of each of its streams.
    /// </summary>
    internal static unsafe void WriteDeviceRecord(UtilCaptureFile* captureFile)
    {
        UtilCaptureFile.DiskIO* diskIO = GetCaptureFileDiskIO(captureFile);
        PXCCapture.Device* device = GetCaptureDevice((UtilCapture*)captureFile);
        if (diskIO == null || device == null) return;
        byte* info = stackalloc byte[1056];
        int streams = 0;
        while (PXCCapture.Device.QueryStream(device, (uint)streams, (PXCCapture.Device.StreamInfo*)info) >= 0) streams++;
        long* record = stackalloc long[2];
        *(int*)record = -1;
        *((int*)record + 1) = 1056 + 32 * streams;
        record[1] = 0L;
        TransferDiskBytes(diskIO, record, 16u);
        PXCCapture.QueryDevice(GetCaptureInstance((UtilCapture*)captureFile), 0u, (PXCCapture.DeviceInfo*)info);
        TransferDiskBytes(diskIO, info, 1056u);
        for (uint sidx = 0u; sidx < (uint)streams; sidx++)
        {
            PXCCapture.Device.QueryStream(device, sidx, (PXCCapture.Device.StreamInfo*)info);
            TransferDiskBytes(diskIO, info, 32u);
        }
    }

    // The playback classes. UtilCaptureImpl: +16 its DeviceInfo vector (1056-byte entries), +32
    // reference count, +64 the file of a playback. DeviceImpl: +4 its UtilCaptureImpl, +12 its
    // StreamInfo vector (32-byte entries), +24 device index, +32 reference count, +36 stop flag,
    // +40 thread handle (-1 for none), +44.. the sample context waiting on each stream, +64 file;
    // a wave device's event at +176. A stream: +4 its device, +8 stream index.

    internal static unsafe UtilCaptureImpl.DeviceImpl* ConstructDeviceImpl(UtilCaptureImpl.DeviceImpl* self, UtilCaptureImpl* capture, int didx, int file)
    {
        *(int*)((nint)self + 4) = (int)capture;
        *(int*)((nint)self + 24) = didx;
        *(int*)((nint)self + 32) = 1;
        *(int*)((nint)self + 40) = -1;
        *(int*)((nint)self + 64) = file;
        AddCaptureRef(capture);
        return self;
    }

    internal static unsafe CapturePlayback.DevicePlayback* ConstructDevicePlayback(CapturePlayback.DevicePlayback* self, CapturePlayback* playback, int didx, int file)
    {
        return (CapturePlayback.DevicePlayback*)ConstructDeviceImpl((UtilCaptureImpl.DeviceImpl*)self, (UtilCaptureImpl*)playback, didx, file);
    }

    /// <summary>
    /// A wave file's device: one audio stream, and the event that tells of delivered samples.
    /// </summary>
    internal static unsafe WaveFilePlayback.DevicePlayback* ConstructWaveDevicePlayback(WaveFilePlayback.DevicePlayback* self, WaveFilePlayback* playback, int didx, int file)
    {
        ConstructDeviceImpl((UtilCaptureImpl.DeviceImpl*)self, (UtilCaptureImpl*)playback, didx, file);
        PXCMCapture.Device.StreamInfo* info = (PXCMCapture.Device.StreamInfo*)@new(32u);
        info->cuid = PXCMCapture.AudioStream.CUID;
        *(int*)((nint)self + 12) = (int)info;
        *(int*)((nint)self + 16) = *(int*)((nint)self + 20) = (int)(info + 1);
        *(int*)((nint)self + 176) = CreateEvent(false, false);
        return self;
    }

    internal static unsafe WaveFilePlayback.AudioStreamPlayback* ConstructWaveAudioStream(WaveFilePlayback.AudioStreamPlayback* self, WaveFilePlayback.DevicePlayback* device, int sidx)
    {
        *(int*)((nint)self + 4) = (int)device;
        *(int*)((nint)self + 8) = sidx;
        AddDeviceRef((UtilCaptureImpl.DeviceImpl*)device);
        return self;
    }

    /// <summary>
    /// Hands the sample to the context waiting on stream sidx.
    /// </summary>
    internal static unsafe void DeliverDeviceSample(UtilCaptureImpl.DeviceImpl* device, uint sidx, UtilCaptureImpl.DeviceImpl.SampleContext* context)
    {
        *(int*)((nint)device + 44 + 4 * (int)sidx) = (int)context;
    }

    /// <summary>
    /// Once the device is ready no context waits any more.
    /// </summary>
    internal static unsafe void SignalDeviceReady(UtilCaptureImpl.DeviceImpl* device)
    {
        new Span<byte>((byte*)device + 44, 16).Clear();
    }

    internal static unsafe void ReleaseVideoStreamImpl(UtilCaptureImpl.VideoStreamImpl* stream)
    {
        ReleaseAudioStreamImpl((UtilCaptureImpl.AudioStreamImpl*)stream);
    }

    /// <summary>
    /// A stream gives back its reference on the device.
    /// </summary>
    internal static unsafe void ReleaseAudioStreamImpl(UtilCaptureImpl.AudioStreamImpl* stream)
    {
        if (*(int*)((nint)stream + 4) != 0) System.Threading.Interlocked.Decrement(ref *(int*)(*(int*)((nint)stream + 4) + 32));
    }

    /// <summary>
    /// Frees the DeviceInfo vector at +16 and closes the file a playback reads.
    /// </summary>
    internal static unsafe void ReleaseUtilCaptureImpl(UtilCaptureImpl* capture)
    {
        delete((void*)*(int*)((nint)capture + 16));
        new Span<byte>((byte*)capture + 16, 12).Clear();
        if (*(int*)((nint)capture + 64) != 0) DestroyDiskIO((UtilCaptureFile.DiskIO*)*(int*)((nint)capture + 64), 1u);
        *(int*)((nint)capture + 64) = 0;
    }
}
