/*
 * Low-level helpers that work directly on the memory of native containers and of a face-tracking
 * pipeline object, reading and writing fields at fixed byte offsets and holding pointers as 32-bit
 * ints. Tree helpers find the header node through the pointer at offset 4 of a tree and read the
 * element count at offset 8. They free subtrees by recursing on each node's link at offset 8 and
 * looping along its link at offset 0 until they reach a node whose stop byte is set. Pair builders
 * and the Construct* helpers copy small values into caller-given slots, skip null destinations,
 * and hand the slot to delete only if the copy throws. Range copiers either loop over 16-byte
 * pairs or memmove whole 4-byte slots, and the vector append reserves capacity before it writes at
 * the end. The pipeline setters store pause flags, module ids and a 256-character module name at
 * fixed offsets, some of which they share.
 */
using System.Runtime.InteropServices;

internal partial class Module1
{
	/// <summary>
	/// Reads the header-node pointer held as a 32-bit int at byte 4 of the tree and returns the
	/// address 4 bytes into that header node, the slot between the left link at 0 and the right
	/// link at 8. Because pointers are read and written as 4-byte ints here and throughout the
	/// file, these layouts hold only in a 32-bit process.
	/// </summary>
	internal unsafe static std.UIntTreeValue._Node** GetHeaderLink(std.UIntPairTree* self)
	{
		return (std.UIntTreeValue._Node**)(*(int*)((byte*)self + 4) + 4);
	}

	/// <summary>
	/// Byte 20 is a one-byte field sitting just before the byte at 21 that FreeMapNodes tests to
	/// end its walk.
	/// </summary>
	internal unsafe static sbyte* GetNodeColorPointer(std.UIntTreeValue._Node* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 20);
	}

	/// <summary>
	/// A node whose byte here is nonzero is never freed by FreeMapNodes and ends its loop, so
	/// whatever node the offset-0 chain finally reaches must carry a nonzero value here.
	/// </summary>
	internal unsafe static sbyte* GetNodeIsNilPointer(std.UIntTreeValue._Node* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 21);
	}

	/// <summary>
	/// The left child is at offset 0, the link that FreeMapNodes follows in its loop, and the right
	/// child at offset 8.
	/// </summary>
	internal unsafe static std.UIntTreeValue._Node** GetLeftChildLink(std.UIntTreeValue._Node* _Pnode)
	{
		return (std.UIntTreeValue._Node**)_Pnode;
	}

	/// <summary>
	/// FreeMapNodes recurses down this offset-8 link before it moves along the offset-0 link.
	/// </summary>
	internal unsafe static std.UIntTreeValue._Node** GetRightChildLink(std.UIntTreeValue._Node* _Pnode)
	{
		return (std.UIntTreeValue._Node**)((byte*)_Pnode + 8);
	}

	internal unsafe static std.UIntTreeValue* InitializeTree(std.UIntTreeValue* self, std.UIntComparer* _Parg, std.UIntPairAllocator* _Al)
	{
		std.UIntComparer comparer = *_Parg;
		return self;
	}

	/// <summary>
	/// The allocator object is not read; the count is forwarded with a null second argument to
	/// AllocateTreeNodeMemory and its result is returned as is.
	/// </summary>
	internal unsafe static std.UIntTreeValue._Node* AllocateNodes(std.UIntTreeNodeAllocator* self, uint _Count)
	{
		return AllocateTreeNodeMemory(_Count, null);
	}

	/// <summary>
	/// Only the node address is stored, in the iterator's first 4-byte word; the tree argument is
	/// not recorded, so the iterator carries nothing but the node.
	/// </summary>
	internal unsafe static std.TreeIteratorBase* InitIteratorFromNode(std.TreeIteratorBase* self, std.UIntTreeValue._Node* _Pnode, std.UIntTreeBase* _Plist)
	{
		*(int*)self = (int)_Pnode;
		return self;
	}

	/// <summary>
	/// Returns the fixed value 1073741823 whatever the allocator holds; GetMaxSizeTree returns the
	/// same figure, while the map and pair-allocator variants return 536870911.
	/// </summary>
	internal unsafe static uint GetMaxSize(std.UIntAllocator* self)
	{
		return 1073741823u;
	}

	/// <summary>
	/// Keeps only the element address in the first word, the same word AreIteratorsEqual compares.
	/// </summary>
	internal unsafe static std.Int64PairIterator* InitIteratorFromPointer(std.Int64PairIterator* self, std.Int64Pair* _Parg, std._Container_base0* _Pvector)
	{
		*(int*)self = (int)_Parg;
		return self;
	}

	/// <summary>
	/// Two iterators compare equal exactly when their stored 32-bit addresses match; the result is
	/// marshalled as a one-byte bool for native callers.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool AreIteratorsEqual(std.Int64PairIterator* self, std.Int64PairIterator* _Right)
	{
		return *(int*)self == *(int*)_Right;
	}

	/// <summary>
	/// Frees a whole int-tree subtree. If the starting node has its byte at offset 17 set, nothing
	/// is freed. Otherwise each pass recursively frees the subtree on the offset-8 link, reads the
	/// offset-0 link, deletes the current node and moves on. Recursion depth therefore follows the
	/// offset-8 links, while the offset-0 chain is walked by the loop until a node with byte 17 set
	/// is reached.
	/// </summary>
	internal unsafe static void FreeTreeNodes(std.IntTree* self, std.IntTreeValue._Node* _Rootnode)
	{
		std.IntTreeValue._Node* next = _Rootnode;
		if (*(sbyte*)((byte*)_Rootnode + 17) == 0)
		{
			do
			{
				FreeTreeNodes(self, (std.IntTreeValue._Node*)(*(int*)((byte*)next + 8)));
				// The next link is read before delete releases the node it lives in; swapping
				// these two steps would read freed memory.
				next = (std.IntTreeValue._Node*)(*(int*)next);
				delete((void*)_Rootnode);
				_Rootnode = next;
			}
			while (*(sbyte*)((byte*)next + 17) == 0);
		}
	}

	/// <summary>
	/// Uses the same header pointer at byte 4 as GetHeaderLink but returns the address 8 bytes into
	/// the header node, the position of the right link in the node layout.
	/// </summary>
	internal unsafe static std.IntTreeValue._Node** GetTreeHeadLink(std.IntTree* self)
	{
		return (std.IntTreeValue._Node**)(*(int*)((byte*)self + 4) + 8);
	}

	internal unsafe static std.IntComparerHolder* InitFromComparer(std.IntComparerHolder* self, std.IntComparer _Parg)
	{
		return self;
	}

	/// <summary>
	/// Resets the holder in place through ResetContainerBase; the cast passes the same address, so
	/// the base part must sit at the start of the holder.
	/// </summary>
	internal unsafe static std.ContainerHolder* ResetContainer(std.ContainerHolder* self)
	{
		ResetContainerBase((std.ContainerBase*)self);
		return self;
	}

	/// <summary>
	/// Does the same teardown as FreeTreeNodes for the uint-pair tree, with the stop byte at offset
	/// 21 instead of 17. Worked through: node A has its offset-8 link at a stop node and its
	/// offset-0 link at B, and B's offset-0 link leads to the header. The recursion on A's right
	/// returns at once, B is read, A is deleted, B passes the byte-21 test, B's right is handled
	/// the same way, the header is read, B is deleted, and the header's set byte ends the loop.
	/// </summary>
	internal unsafe static void FreeMapNodes(std.UIntPairTree* self, std.UIntTreeValue._Node* _Rootnode)
	{
		std.UIntTreeValue._Node* next = _Rootnode;
		if (*(sbyte*)((byte*)_Rootnode + 21) == 0)
		{
			do
			{
				FreeMapNodes(self, (std.UIntTreeValue._Node*)(*(int*)((byte*)next + 8)));
				next = (std.UIntTreeValue._Node*)(*(int*)next);
				delete((void*)_Rootnode);
				_Rootnode = next;
			}
			while (*(sbyte*)((byte*)next + 21) == 0);
		}
	}

	/// <summary>
	/// Returns the address 8 bytes into the map's header node, which is the right-link position in
	/// this node layout.
	/// </summary>
	internal unsafe static std.UIntTreeValue._Node** GetMapHeadLink(std.UIntPairTree* self)
	{
		return (std.UIntTreeValue._Node**)(*(int*)((byte*)self + 4) + 8);
	}

	internal unsafe static std.UIntComparerHolder* InitComparer(std.UIntComparerHolder* self, std.UIntComparer _Parg)
	{
		return self;
	}

	internal unsafe static void AssignIterator(std.Int64PairIterator* self, std.Int64PairIterator* other)
	{
	}

	/// <summary>
	/// Copies into the destination, which is taken to hold 256 wide characters including the
	/// terminator, and returns wcscpy_s's error code, zero when the copy succeeds.
	/// </summary>
	internal unsafe static int CopyNameToBuffer(a.NameBuffer* _Dest, char* _Source)
	{
		return wcscpy_s((char*)_Dest, 256u, _Source);
	}

	/// <summary>
	/// BuyIntNode builds a node holding a copy of *_Val, with the tree passed as the node source
	/// through a cast of the same pointer. InsertIntNode then links that node in and writes its
	/// outcome into result, which is returned to the caller.
	/// </summary>
	internal unsafe static std.IntTreeInsertResult* InsertWithHint(std.IntTree* self, std.IntTreeInsertResult* result, int* _Val)
	{
		InsertIntNode(self, result, BuyIntNode((std.IntTreeNodeSource*)self, _Val), false);
		return result;
	}

	/// <summary>
	/// Widens both ints into 8-byte fields at offsets 0 and 8, so the sign extends: -1 becomes all
	/// ones in its 64-bit field, and 5 stays 5.
	/// </summary>
	internal unsafe static std.Int64Pair* MakePairIntInt(std.Int64Pair* self, int* _Val1, int* _Val2)
	{
		*(long*)self = *_Val1;
		*(long*)((byte*)self + 8) = *_Val2;
		return self;
	}

	/// <summary>
	/// Both 64-bit values are copied bit for bit with no conversion.
	/// </summary>
	internal unsafe static std.Int64Pair* MakePairULongULong(std.Int64Pair* self, ulong* _Val1, ulong* _Val2)
	{
		*(long*)self = *(long*)_Val1;
		*(long*)((byte*)self + 8) = *(long*)_Val2;
		return self;
	}

	/// <summary>
	/// The first value is copied raw, while the second is sign-extended from int to 64 bits.
	/// </summary>
	internal unsafe static std.Int64Pair* MakePairULongInt(std.Int64Pair* self, ulong* _Val1, int* _Val2)
	{
		*(long*)self = *(long*)_Val1;
		*(long*)((byte*)self + 8) = *_Val2;
		return self;
	}

	internal unsafe static PXCCapture.VideoStream.ProfileInfo* GetVideoProfilePointer(PXCCapture.VideoStream.ProfileInfo* _Val)
	{
		return _Val;
	}

	internal unsafe static PXCCapture.AudioStream.ProfileInfo* GetAudioProfilePointer(PXCCapture.AudioStream.ProfileInfo* _Val)
	{
		return _Val;
	}

	internal unsafe static PXCCapture.Device.StreamInfo* GetStreamInfoPointer(PXCCapture.Device.StreamInfo* _Val)
	{
		return _Val;
	}

	internal unsafe static PXCCapture.DeviceInfo* GetDeviceInfoPointer(PXCCapture.DeviceInfo* _Val)
	{
		return _Val;
	}

	internal unsafe static PXCCapture.Device.Property* GetDevicePropertyPointer(PXCCapture.Device.Property* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// BuyListNode builds a list node holding a copy of *_Val. InsertListNode links it in at _Where
	/// and writes the resulting iterator into result.
	/// </summary>
	internal unsafe static std.ListIterator* EmplaceValueAt(std.LinkedList* self, std.ListIterator* result, std.ListConstIterator _Where, std.IntFloatPair* _Val)
	{
		InsertListNode(self, result, _Where, BuyListNode((std.ListHead*)self, _Val));
		return result;
	}

	internal unsafe static std.Int64Pair* GetPairPointer(std.Int64Pair* _Val)
	{
		return _Val;
	}

	internal unsafe static std.Int64Pair* GetPairPointerConst(std.Int64Pair* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Copies a 16-byte pair into _Pdest, and a null destination is skipped without writing
	/// anything. constructed becomes true on both paths, so the delete in finally runs only if the
	/// copy throws before that assignment. The same guard recurs in the other Construct* helpers,
	/// in AssignUIntChecked and in InsertDataDescAt.
	/// </summary>
	internal unsafe static void ConstructPairChecked(std.Int64PairAllocator* _Alval, std.Int64Pair* _Pdest, std.Int64Pair* _Src)
	{
		std.Int64Pair* target = _Pdest;
		bool constructed = false;
		try
		{
			if (_Pdest == null)
			{
				constructed = true;
			}
			else
			{
				*(long*)_Pdest = *(long*)_Src;
				*(long*)((byte*)_Pdest + 8) = *(long*)((byte*)_Src + 8);
				constructed = true;
			}
		}
		finally
		{
			if (!constructed)
			{
				delete((void*)target, (void*)_Pdest);
			}
		}
	}

	internal unsafe static ulong* GetULongPointer(ulong* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// BuyUIntPairNode builds a node holding a copy of *_Val, and InsertUIntPairNode inserts it
	/// using _Where as the position hint and writes the resulting iterator into result.
	/// </summary>
	internal unsafe static std.UIntTreeIterator* InsertCopyAt(std.UIntPairTree* self, std.UIntTreeIterator* result, std.UIntTreeConstIterator _Where, std.UIntPair* _Val)
	{
		InsertUIntPairNode(self, result, _Where, BuyUIntPairNode((std.UIntTreeBase*)self, _Val));
		return result;
	}

	internal unsafe static uint* GetUIntPointer(uint* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Copies one uint under the null-skip and failure guard described at ConstructPairChecked.
	/// </summary>
	internal unsafe static void ConstructUIntCopy(std.UIntAllocator* _Alval, uint* _Pdest, uint* _Src)
	{
		uint* target = _Pdest;
		bool constructed = false;
		try
		{
			if (_Pdest == null)
			{
				constructed = true;
			}
			else
			{
				*_Pdest = *_Src;
				constructed = true;
			}
		}
		finally
		{
			if (!constructed)
			{
				delete((void*)target, (void*)_Pdest);
			}
		}
	}

	/// <summary>
	/// Works like ConstructUIntCopy, except that the address given to delete on failure is captured
	/// in place before any write.
	/// </summary>
	internal unsafe static void ConstructUIntCopyGuarded(std.UIntAllocator* _Alval, uint* _Pdest, uint* _Src)
	{
		uint* target;
		void* place = (void*)_Pdest;
		target = _Pdest;
		bool constructed = false;
		try
		{
			if (_Pdest == null)
			{
				constructed = true;
			}
			else
			{
				*_Pdest = *_Src;
				constructed = true;
			}
		}
		finally
		{
			if (!constructed)
			{
				delete((void*)target, place);
			}
		}
	}

	/// <summary>
	/// Copies 16-byte pairs front to back from the range between _First and _Last into _Dest, and
	/// returns the address just past the last pair written, or _Dest when the range is empty.
	/// Because it copies forward, an overlapping destination must start at or before _First.
	/// </summary>
	internal unsafe static std.Int64Pair* CopyPairRange(std.Int64Pair* _First, std.Int64Pair* _Last, std.Int64Pair* _Dest)
	{
		std.Int64Pair* dest = _Dest;
		std.Int64Pair* source = _First;
		if (_First != _Last)
		{
			// The second half is read through dest plus this fixed distance, which equals the
			// current source address because both pointers advance by 16 together. With _First at
			// 0x1000 and _Dest at 0x3000, offset is -0x2000, so dest+offset+8 is source+8.
			int offset = (int)((byte*)_First - (byte*)_Dest);
			do
			{
				*(long*)dest = *(long*)source;
				*(long*)((byte*)dest + 8) = *(long*)((byte*)dest + offset + 8);
				dest = (std.Int64Pair*)((byte*)dest + 16);
				source = (std.Int64Pair*)((byte*)source + 16);
			}
			while (source != _Last);
		}
		return dest;
	}

	/// <summary>
	/// Returns the address of the pair's first field, the uint at offset 0.
	/// </summary>
	internal unsafe static uint* GetUIntPointerFromPair(std.UIntPair* _Val)
	{
		return (uint*)_Val;
	}

	internal unsafe static uint* GetUIntPointerId(uint* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// The shift and multiply round the byte length down to whole 4-byte slots; three pointers give
	/// 12 bytes. memmove allows the source and destination to overlap. The result is _Dest advanced
	/// by that length, the end of the copied block, and _Al is not read.
	/// </summary>
	internal unsafe static uint** CopyPointerRange(uint** _First, uint** _Last, uint** _Dest, std.PointerAllocator* _Al)
	{
		uint count = (uint)((int)(((byte*)_Last - (byte*)_First) >> 2) * 4);
		return (uint**)((byte*)memmove((void*)_Dest, (void*)_First, count) + (int)count);
	}

	internal unsafe static void DestroyPointerRange(uint** _First, uint** _Last, std.PointerAllocator* _Al)
	{
	}

	/// <summary>
	/// Forwards to UninitializedCopyVideoProfiles with the allocator stored at byte 12 of the
	/// vector, a zero argument and a default nonscalar tag; the three vector variants after it and
	/// CopyPairRangeAllocated use the same offset 12.
	/// </summary>
	internal unsafe static PXCCapture.VideoStream.ProfileInfo* CopyVideoProfileRange(std.VideoProfileVector* self, PXCCapture.VideoStream.ProfileInfo* _First, PXCCapture.VideoStream.ProfileInfo* _Last, PXCCapture.VideoStream.ProfileInfo* _Ptr)
	{
		std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
		std._Nonscalar_ptr_iterator_tag copyTag = tag;
		return UninitializedCopyVideoProfiles(_First, _Last, _Ptr, (std.Allocator*)((byte*)self + 12), 0, copyTag);
	}

	internal unsafe static PXCCapture.AudioStream.ProfileInfo* CopyAudioProfileRange(std.AudioProfileVector* self, PXCCapture.AudioStream.ProfileInfo* _First, PXCCapture.AudioStream.ProfileInfo* _Last, PXCCapture.AudioStream.ProfileInfo* _Ptr)
	{
		std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
		std._Nonscalar_ptr_iterator_tag copyTag = tag;
		return UninitializedCopyAudioProfiles(_First, _Last, _Ptr, (std.AudioProfileAllocator*)((byte*)self + 12), 0, copyTag);
	}

	internal unsafe static PXCCapture.Device.StreamInfo* CopyStreamInfoRange(std.StreamInfoVector* self, PXCCapture.Device.StreamInfo* _First, PXCCapture.Device.StreamInfo* _Last, PXCCapture.Device.StreamInfo* _Ptr)
	{
		std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
		std._Nonscalar_ptr_iterator_tag copyTag = tag;
		return UninitializedCopyStreamInfos(_First, _Last, _Ptr, (std.StreamInfoAllocator*)((byte*)self + 12), 0, copyTag);
	}

	internal unsafe static PXCCapture.DeviceInfo* CopyDeviceInfoRange(std.DeviceInfoVector* self, PXCCapture.DeviceInfo* _First, PXCCapture.DeviceInfo* _Last, PXCCapture.DeviceInfo* _Ptr)
	{
		std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
		std._Nonscalar_ptr_iterator_tag copyTag = tag;
		return UninitializedCopyDeviceInfos(_First, _Last, _Ptr, (std.DeviceInfoAllocator*)((byte*)self + 12), 0, copyTag);
	}

	internal unsafe static std.Int64Pair* CopyPairRangeAllocated(std.Int64PairVector* self, std.Int64Pair* _First, std.Int64Pair* _Last, std.Int64Pair* _Ptr)
	{
		std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
		std._Nonscalar_ptr_iterator_tag copyTag = tag;
		return UninitializedCopyPairs(_First, _Last, _Ptr, (std.Int64PairAllocator*)((byte*)self + 12), 0, copyTag);
	}

	internal unsafe static void DestroyPairRange(std.Int64Pair* _First, std.Int64Pair* _Last, std.Int64PairAllocator* _Al)
	{
	}

	internal unsafe static void DestroyIntSlot(std.IntAllocator* _Alval, int* _Pdest)
	{
	}

	internal unsafe static std.IntAllocatorRef* MakeAllocatorRef(std.IntAllocatorRef* self, std.IntAllocator* allocator)
	{
		return self;
	}

	internal unsafe static std.UIntPair* GetPairPointerFromAny(std.UIntPair* _Val)
	{
		return _Val;
	}

	internal unsafe static void DestroyUIntPair(std.UIntPairAllocator* _Alval, std.UIntPair* _Pdest)
	{
	}

	internal unsafe static std.UIntTreeNodeAllocator* GetAllocatorRef(std.UIntTreeNodeAllocator* self, std.UIntPairAllocator* allocator)
	{
		return self;
	}

	internal unsafe static void ConstructPairCopy(std.Int64PairAllocator* self, std.Int64Pair* _Ptr, std.Int64Pair* _Val)
	{
		std.Int64Pair* target = _Ptr;
		bool constructed = false;
		try
		{
			if (_Ptr == null)
			{
				constructed = true;
			}
			else
			{
				*(long*)_Ptr = *(long*)_Val;
				*(long*)((byte*)_Ptr + 8) = *(long*)((byte*)_Val + 8);
				constructed = true;
			}
		}
		finally
		{
			if (!constructed)
			{
				delete((void*)target, (void*)_Ptr);
			}
		}
	}

	internal unsafe static void DestroyIntPointer(std.IntAllocator* self, int* _Ptr)
	{
	}

	internal unsafe static void DestroyPairSlot(std.UIntPairAllocator* self, std.UIntPair* _Ptr)
	{
	}

	internal unsafe static void ConstructUIntAtPointer(std.UIntAllocator* self, uint* _Ptr, uint* _Val)
	{
		uint* target;
		void* place = (void*)_Ptr;
		target = _Ptr;
		bool constructed = false;
		try
		{
			if (_Ptr == null)
			{
				constructed = true;
			}
			else
			{
				*(int*)_Ptr = *(int*)_Val;
				constructed = true;
			}
		}
		finally
		{
			if (!constructed)
			{
				delete((void*)target, place);
			}
		}
	}

	internal unsafe static void ConstructUIntCopyAt(std.UIntAllocator* self, uint* _Ptr, uint* _Val)
	{
		uint* target = _Ptr;
		bool constructed = false;
		try
		{
			if (_Ptr == null)
			{
				constructed = true;
			}
			else
			{
				*(int*)_Ptr = *(int*)_Val;
				constructed = true;
			}
		}
		finally
		{
			if (!constructed)
			{
				delete((void*)target, (void*)_Ptr);
			}
		}
	}

	internal unsafe static std.ContainerHolder* ResetContainerPair(std.ContainerHolder* self)
	{
		ResetContainerBase((std.ContainerBase*)self);
		return self;
	}

	/// <summary>
	/// The element count is the int at byte 8 of the tree object, next to the header pointer at
	/// byte 4.
	/// </summary>
	internal unsafe static uint GetTreeSize(std.UIntPairTree* self)
	{
		return (uint)(*(int*)((byte*)self + 8));
	}

	/// <summary>
	/// Sets the stored node pointer to null, so the iterator refers to no node.
	/// </summary>
	internal unsafe static std.UIntTreeConstIterator* ZeroIterator(std.UIntTreeConstIterator* self)
	{
		*(int*)self = 0;
		return self;
	}

	/// <summary>
	/// Clears through ClearIteratorBase, which works only because the iterator's base part starts
	/// at the same address.
	/// </summary>
	internal unsafe static std.UIntTreeConstIterator* ClearIteratorInstance(std.UIntTreeConstIterator* self)
	{
		ClearIteratorBase((std.TreeIteratorBase*)self);
		return self;
	}

	internal unsafe static uint GetMaxSizeTree(std.IntTree* self)
	{
		return 1073741823u;
	}

	/// <summary>
	/// The limit is fixed at 536870911, half the int tree's 1073741823 rounded down.
	/// </summary>
	internal unsafe static uint GetMaxSizeMap(std.UIntPairTree* self)
	{
		return 536870911u;
	}

	internal unsafe static std.UIntTreeIterator* ClearMapIterator(std.UIntTreeIterator* self)
	{
		ClearIteratorBase((std.TreeIteratorBase*)self);
		return self;
	}

	internal unsafe static std.TreeIteratorBase* ClearIteratorNode(std.TreeIteratorBase* self)
	{
		*(int*)self = 0;
		return self;
	}

	internal unsafe static uint GetMaxSizeAllocator(std.UIntPairAllocator* self)
	{
		return 536870911u;
	}

	internal unsafe static int* GetIntPointer(int* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Applies the same sign-extending widening as MakePairIntInt, but writes into the value-pair
	/// type.
	/// </summary>
	internal unsafe static std.Int64PairValue* MakePairIntIntValue(std.Int64PairValue* self, int* _Val1, int* _Val2)
	{
		*(long*)self = *_Val1;
		*(long*)((byte*)self + 8) = *_Val2;
		return self;
	}

	internal unsafe static ulong* GetULongPointerAlt(ulong* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.Int64PairValue* MakePairULongULongValue(std.Int64PairValue* self, ulong* _Val1, ulong* _Val2)
	{
		*(long*)self = *(long*)_Val1;
		*(long*)((byte*)self + 8) = *(long*)_Val2;
		return self;
	}

	internal unsafe static ulong* GetULongPointerId2(ulong* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.Int64PairValue* MakePairULongIntValue(std.Int64PairValue* self, ulong* _Val1, int* _Val2)
	{
		*(long*)self = *(long*)_Val1;
		*(long*)((byte*)self + 8) = *_Val2;
		return self;
	}

	internal unsafe static PXCCapture.VideoStream.ProfileInfo* GetVideoProfilePointerAlt(PXCCapture.VideoStream.ProfileInfo* _Arg)
	{
		return _Arg;
	}

	internal unsafe static PXCCapture.AudioStream.ProfileInfo* GetAudioProfilePointerAlt(PXCCapture.AudioStream.ProfileInfo* _Arg)
	{
		return _Arg;
	}

	internal unsafe static PXCCapture.AudioStream.ProfileInfo* GetAudioProfilePointerCopy(PXCCapture.AudioStream.ProfileInfo* _Arg)
	{
		return _Arg;
	}

	internal unsafe static PXCCapture.Device.StreamInfo* GetStreamInfoPointerAlt(PXCCapture.Device.StreamInfo* _Arg)
	{
		return _Arg;
	}

	internal unsafe static PXCCapture.Device.StreamInfo* GetStreamInfoPointerCopy(PXCCapture.Device.StreamInfo* _Arg)
	{
		return _Arg;
	}

	internal unsafe static PXCCapture.DeviceInfo* GetDeviceInfoPointerAlt(PXCCapture.DeviceInfo* _Arg)
	{
		return _Arg;
	}

	internal unsafe static PXCCapture.DeviceInfo* GetDeviceInfoPointerCopy(PXCCapture.DeviceInfo* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.IntFloatPair* GetFloatPairPointer(std.IntFloatPair* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.UIntPair* GetUIntPairPointer(std.UIntPair* _Arg)
	{
		return _Arg;
	}

	internal unsafe static uint* GetUIntPointerCopy(uint* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Returns a default tag value without reading either range pointer.
	/// </summary>
	internal unsafe static std._Nonscalar_ptr_iterator_tag GetNonscalarIteratorTag(std.Int64Pair* first, std.Int64Pair* last)
	{
		std._Nonscalar_ptr_iterator_tag result = default(std._Nonscalar_ptr_iterator_tag);
		return result;
	}

	/// <summary>
	/// Works like CopyPairRange but reads the source directly and advances the argument pointers.
	/// For example, two pairs spanning 0x1000 to 0x1020 land at _Dest and _Dest+16, and the method
	/// returns _Dest+32.
	/// </summary>
	internal unsafe static std.Int64Pair* CopyPairRangeTagged(std.Int64Pair* _First, std.Int64Pair* _Last, std.Int64Pair* _Dest, std._Nonscalar_ptr_iterator_tag tag)
	{
		if (_First != _Last)
		{
			do
			{
				*(long*)_Dest = *(long*)_First;
				*(long*)((byte*)_Dest + 8) = *(long*)((byte*)_First + 8);
				_Dest = (std.Int64Pair*)((byte*)_Dest + 16);
				_First = (std.Int64Pair*)((byte*)_First + 16);
			}
			while (_First != _Last);
		}
		return _Dest;
	}

	internal unsafe static std._Scalar_ptr_iterator_tag GetScalarIteratorTag(uint** first, uint** last)
	{
		std._Scalar_ptr_iterator_tag result = default(std._Scalar_ptr_iterator_tag);
		return result;
	}

	/// <summary>
	/// Performs the same rounded memmove as CopyPointerRange; the allocator and tag are not read.
	/// </summary>
	internal unsafe static uint** CopyPointerRangeTagged(uint** _First, uint** _Last, uint** _Dest, std.PointerAllocator* allocator, std._Scalar_ptr_iterator_tag tag)
	{
		uint count = (uint)((int)(((byte*)_Last - (byte*)_First) >> 2) * 4);
		return (uint**)((byte*)memmove((void*)_Dest, (void*)_First, count) + (int)count);
	}

	/// <summary>
	/// Returns null regardless of self.
	/// </summary>
	internal unsafe static uint** GetNullPointer(uint** self)
	{
		return null;
	}

	internal unsafe static void DestroyPointerRangeTagged(uint** _First, uint** _Last, std.PointerAllocator* _Al, std._Scalar_ptr_iterator_tag tag)
	{
	}

	internal unsafe static PXCCapture.VideoStream.ProfileInfo* CopyVideoProfileRangeAllocator(PXCCapture.VideoStream.ProfileInfo* _First, PXCCapture.VideoStream.ProfileInfo* _Last, PXCCapture.VideoStream.ProfileInfo* _Dest, std.Allocator* _Al)
	{
		std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
		std._Nonscalar_ptr_iterator_tag copyTag = tag;
		return UninitializedCopyVideoProfiles(_First, _Last, _Dest, _Al, 0, copyTag);
	}

	internal unsafe static PXCCapture.AudioStream.ProfileInfo* CopyAudioProfileRangeAllocator(PXCCapture.AudioStream.ProfileInfo* _First, PXCCapture.AudioStream.ProfileInfo* _Last, PXCCapture.AudioStream.ProfileInfo* _Dest, std.AudioProfileAllocator* _Al)
	{
		std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
		std._Nonscalar_ptr_iterator_tag copyTag = tag;
		return UninitializedCopyAudioProfiles(_First, _Last, _Dest, _Al, 0, copyTag);
	}

	internal unsafe static PXCCapture.Device.StreamInfo* CopyStreamInfoRangeAllocator(PXCCapture.Device.StreamInfo* _First, PXCCapture.Device.StreamInfo* _Last, PXCCapture.Device.StreamInfo* _Dest, std.StreamInfoAllocator* _Al)
	{
		std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
		std._Nonscalar_ptr_iterator_tag copyTag = tag;
		return UninitializedCopyStreamInfos(_First, _Last, _Dest, _Al, 0, copyTag);
	}

	internal unsafe static PXCCapture.DeviceInfo* CopyDeviceInfoRangeAllocator(PXCCapture.DeviceInfo* _First, PXCCapture.DeviceInfo* _Last, PXCCapture.DeviceInfo* _Dest, std.DeviceInfoAllocator* _Al)
	{
		std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
		std._Nonscalar_ptr_iterator_tag copyTag = tag;
		return UninitializedCopyDeviceInfos(_First, _Last, _Dest, _Al, 0, copyTag);
	}

	internal unsafe static std.Int64Pair* CopyPairRangeWithAllocator(std.Int64Pair* _First, std.Int64Pair* _Last, std.Int64Pair* _Dest, std.Int64PairAllocator* _Al)
	{
		std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
		std._Nonscalar_ptr_iterator_tag copyTag = tag;
		return UninitializedCopyPairs(_First, _Last, _Dest, _Al, 0, copyTag);
	}

	internal unsafe static void DestroyPairRangeTagged(std.Int64Pair* _First, std.Int64Pair* _Last, std.Int64PairAllocator* _Al, std._Nonscalar_ptr_iterator_tag tag)
	{
	}

	/// <summary>
	/// Copies both 8-byte halves and returns self so that calls can be chained.
	/// </summary>
	internal unsafe static std.Int64Pair* AssignPair(std.Int64Pair* self, std.Int64Pair* _Right)
	{
		*(long*)self = *(long*)_Right;
		*(long*)((byte*)self + 8) = *(long*)((byte*)_Right + 8);
		return self;
	}

	internal unsafe static void DestroyIntPointerNoop(int* _Ptr)
	{
	}

	internal unsafe static void DestroyUIntPairNoop(std.UIntPair* _Ptr)
	{
	}

	/// <summary>
	/// Needs no allocator: it writes one 4-byte value under the same guard, and a null _Ptr leaves
	/// memory untouched.
	/// </summary>
	internal unsafe static void AssignUIntChecked(uint* _Ptr, uint* _Val)
	{
		uint* target;
		void* place = (void*)_Ptr;
		target = _Ptr;
		bool constructed = false;
		try
		{
			if (_Ptr == null)
			{
				constructed = true;
			}
			else
			{
				*(int*)_Ptr = *(int*)_Val;
				constructed = true;
			}
		}
		finally
		{
			if (!constructed)
			{
				delete((void*)target, place);
			}
		}
	}

	internal unsafe static std.ContainerHolder* GetContainerPointer(std.ContainerHolder* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.UIntTreeIterator* GetIteratorPointer(std.UIntTreeIterator* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.Int64PairValue* MakePairULongULongCopy(std.Int64PairValue* self, ulong* _Val1, ulong* _Val2)
	{
		*(long*)self = *(long*)_Val1;
		*(long*)((byte*)self + 8) = *(long*)_Val2;
		return self;
	}

	internal unsafe static void ConstructIntCopy(std.IntAllocator* _Alval, int* _Pdest, int* _Src)
	{
		int* target = _Pdest;
		bool constructed = false;
		try
		{
			if (_Pdest == null)
			{
				constructed = true;
			}
			else
			{
				*_Pdest = *_Src;
				constructed = true;
			}
		}
		finally
		{
			if (!constructed)
			{
				delete((void*)target, (void*)_Pdest);
			}
		}
	}

	internal unsafe static void ConstructFloatPairCopy(std.ListAllocator* _Alval, std.NodeValue* _Pdest, std.IntFloatPair* _Src)
	{
		std.NodeValue* target = _Pdest;
		bool constructed = false;
		try
		{
			if (_Pdest == null)
			{
				constructed = true;
			}
			else
			{
				*(int*)_Pdest = *(int*)_Src;
				*(float*)((byte*)_Pdest + 4) = *(float*)((byte*)_Src + 4);
				constructed = true;
			}
		}
		finally
		{
			if (!constructed)
			{
				delete((void*)target, (void*)_Pdest);
			}
		}
	}

	internal unsafe static void ConstructUIntPairCopy(std.UIntPairAllocator* _Alval, std.UIntPair* _Pdest, std.UIntPair* _Src)
	{
		std.UIntPair* target = _Pdest;
		bool constructed = false;
		try
		{
			if (_Pdest == null)
			{
				constructed = true;
			}
			else
			{
				*(int*)_Pdest = *(int*)_Src;
				*(int*)((byte*)_Pdest + 4) = *(int*)((byte*)_Src + 4);
				constructed = true;
			}
		}
		finally
		{
			if (!constructed)
			{
				delete((void*)target, (void*)_Pdest);
			}
		}
	}

	internal unsafe static std.Int64Pair* GetPairPointerAlt(std.Int64Pair* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Writes the 4-byte value stored at *_Val, not the address _Val, into _Count consecutive
	/// 4-byte slots starting at _Dest. A count of 0 writes nothing, and a count of 3 fills three
	/// slots with the same value.
	/// </summary>
	internal unsafe static void FillPointerRange(uint** _Dest, uint _Count, uint** _Val)
	{
		if (_Count > 0u)
		{
			do
			{
				*(int*)_Dest = *(int*)_Val;
				_Count -= 1u;
				_Dest = (uint**)((byte*)_Dest + 4);
			}
			while (_Count != 0);
		}
	}

	/// <summary>
	/// Returns null regardless of the argument; the four null-returning helpers after it do the
	/// same for their types.
	/// </summary>
	internal unsafe static PXCCapture.VideoStream.ProfileInfo* GetNullVideoProfile(PXCCapture.VideoStream.ProfileInfo* self)
	{
		return null;
	}

	internal unsafe static PXCCapture.AudioStream.ProfileInfo* GetNullAudioProfile(PXCCapture.AudioStream.ProfileInfo* self)
	{
		return null;
	}

	internal unsafe static PXCCapture.Device.StreamInfo* GetNullStreamInfo(PXCCapture.Device.StreamInfo* self)
	{
		return null;
	}

	internal unsafe static PXCCapture.DeviceInfo* GetNullDeviceInfo(PXCCapture.DeviceInfo* self)
	{
		return null;
	}

	internal unsafe static std.Int64Pair* GetNullPair(std.Int64Pair* self)
	{
		return null;
	}

	internal unsafe static void DestroyPairAt(std.Int64PairAllocator* _Alval, std.Int64Pair* _Pdest)
	{
	}

	internal unsafe static std.ContainerHolder* GetContainerPointerCopy(std.ContainerHolder* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.UIntTreeIterator* GetIteratorPointerCopy(std.UIntTreeIterator* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void DestroyPairAtNoop(std.Int64PairAllocator* self, std.Int64Pair* _Ptr)
	{
	}

	internal unsafe static void ConstructUIntPairChecked(std.UIntPairAllocator* self, std.UIntPair* _Ptr, std.UIntPair* _Val)
	{
		std.UIntPair* target = _Ptr;
		bool constructed = false;
		try
		{
			if (_Ptr == null)
			{
				constructed = true;
			}
			else
			{
				*(int*)_Ptr = *(int*)_Val;
				*(int*)((byte*)_Ptr + 4) = *(int*)((byte*)_Val + 4);
				constructed = true;
			}
		}
		finally
		{
			if (!constructed)
			{
				delete((void*)target, (void*)_Ptr);
			}
		}
	}

	internal unsafe static void ConstructIntCopyChecked(std.IntAllocator* self, int* _Ptr, int* _Val)
	{
		int* target = _Ptr;
		bool constructed = false;
		try
		{
			if (_Ptr == null)
			{
				constructed = true;
			}
			else
			{
				*_Ptr = *_Val;
				constructed = true;
			}
		}
		finally
		{
			if (!constructed)
			{
				delete((void*)target, (void*)_Ptr);
			}
		}
	}

	internal unsafe static void ConstructFloatPairChecked(std.ListAllocator* self, std.NodeValue* _Ptr, std.IntFloatPair* _Val)
	{
		std.NodeValue* target = _Ptr;
		bool constructed = false;
		try
		{
			if (_Ptr == null)
			{
				constructed = true;
			}
			else
			{
				*(int*)_Ptr = *(int*)_Val;
				*(float*)((byte*)_Ptr + 4) = *(float*)((byte*)_Val + 4);
				constructed = true;
			}
		}
		finally
		{
			if (!constructed)
			{
				delete((void*)target, (void*)_Ptr);
			}
		}
	}

	internal unsafe static void DestroyPair(std.Int64Pair* _Ptr)
	{
	}

	/// <summary>
	/// Copies both 4-byte halves and returns self.
	/// </summary>
	internal unsafe static std.UIntPair* AssignUIntPair(std.UIntPair* self, std.UIntPair* _Right)
	{
		*(int*)self = *(int*)_Right;
		*(int*)((byte*)self + 4) = *(int*)((byte*)_Right + 4);
		return self;
	}

	/// <summary>
	/// Stores the two uint values at offsets 0 and 4 of the pair.
	/// </summary>
	internal unsafe static std.UIntPairValue* MakeUIntPair(std.UIntPairValue* self, uint* _Val1, uint* _Val2)
	{
		*(int*)self = *(int*)_Val1;
		*(int*)((byte*)self + 4) = *(int*)_Val2;
		return self;
	}

	/// <summary>
	/// Copies the int at offset 0 and the float at offset 4 separately, so each field keeps its own
	/// type.
	/// </summary>
	internal unsafe static std.NodeValue* AssignFloatPair(std.NodeValue* self, std.IntFloatPair* _Right)
	{
		*(int*)self = *(int*)_Right;
		*(float*)((byte*)self + 4) = *(float*)((byte*)_Right + 4);
		return self;
	}

	internal unsafe static PXCCapture.VideoStream.ProfileInfo* GetVideoProfilePointerCopy(PXCCapture.VideoStream.ProfileInfo* _Arg)
	{
		return _Arg;
	}

	internal unsafe static PXCCapture.AudioStream.ProfileInfo* GetAudioProfilePointerCopy2(PXCCapture.AudioStream.ProfileInfo* _Arg)
	{
		return _Arg;
	}

	internal unsafe static PXCCapture.Device.StreamInfo* GetStreamInfoPointerCopy2(PXCCapture.Device.StreamInfo* _Arg)
	{
		return _Arg;
	}

	internal unsafe static PXCCapture.DeviceInfo* GetDeviceInfoPointerCopy2(PXCCapture.DeviceInfo* _Arg)
	{
		return _Arg;
	}

	internal unsafe static uint* GetUIntPointerCopy2(uint* _Arg)
	{
		return _Arg;
	}

	internal unsafe static uint* GetUIntPointerCopy3(uint* _Arg)
	{
		return _Arg;
	}

	internal unsafe static PXCCapture.Device.Property* GetDevicePropertyPointerCopy(PXCCapture.Device.Property* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Stores the first 4 bytes of the property value at offset 0 and the float at offset 4.
	/// </summary>
	internal unsafe static std.PropertyPair* MakePropertyFloatPair(std.PropertyPair* self, PXCCapture.Device.Property* _Val1, float* _Val2)
	{
		*(int*)self = *(int*)_Val1;
		*(float*)((byte*)self + 4) = *_Val2;
		return self;
	}

	/// <summary>
	/// Writes the flag into byte 1940 of the pipeline object, while SetSecondaryPauseFlag writes
	/// the adjacent byte 1941.
	/// </summary>
	internal unsafe static void SetPauseFlag(UtilPipelineFace* self, [MarshalAs(UnmanagedType.U1)] bool pause)
	{
		*(bool*)((byte*)self + 1940) = pause;
	}

	internal unsafe static void SetSecondaryPauseFlag(UtilPipelineFace* self, [MarshalAs(UnmanagedType.U1)] bool pause)
	{
		*(bool*)((byte*)self + 1941) = pause;
	}

	internal unsafe static void ApplyFaceAnalysisProfile(UtilPipelineFace* self, PXCFaceAnalysis.ProfileInfo* profile)
	{
	}

	internal unsafe static void ApplyDetectionProfile(UtilPipelineFace* self, PXCFaceAnalysis.Detection.ProfileInfo* profile)
	{
	}

	internal unsafe static void ApplyLandmarkProfile(UtilPipelineFace* self, PXCFaceAnalysis.Landmark.ProfileInfo* profile)
	{
	}

	/// <summary>
	/// Reads the 32-bit pointer at byte 8 of the pipeline object and returns whatever is stored
	/// there, null included.
	/// </summary>
	internal unsafe static PXCFaceAnalysis* GetFaceAnalysis(UtilPipelineFace* self)
	{
		return (PXCFaceAnalysis*)(*(int*)((byte*)self + 8));
	}

	/// <summary>
	/// Sets marker byte 1324 and stores the id at byte 1344. SetModuleName sets the same marker
	/// byte, so either call marks it.
	/// </summary>
	internal unsafe static void SetModuleIuid(UtilPipelineFace* self, int iuid)
	{
		*(sbyte*)((byte*)self + 1324) = 1;
		*(int*)((byte*)self + 1344) = iuid;
	}

	/// <summary>
	/// Sets marker byte 1324 and copies the name into the 256-wide-character buffer at byte 1380;
	/// the result of wcscpy_s is not checked.
	/// </summary>
	internal unsafe static void SetModuleName(UtilPipelineFace* self, char* name)
	{
		*(sbyte*)((byte*)self + 1324) = 1;
		wcscpy_s((char*)((byte*)self + 1380), 256u, name);
	}

	/// <summary>
	/// Sets marker byte 1325 and stores the id in the field at 1344, the same field SetModuleIuid
	/// writes.
	/// </summary>
	internal unsafe static void SetSecondaryModuleIuid(UtilPipelineFace* self, int iuid)
	{
		*(sbyte*)((byte*)self + 1325) = 1;
		*(int*)((byte*)self + 1344) = iuid;
	}

	/// <summary>
	/// Sets marker byte 1325 and copies the name into the buffer at 1380, the same buffer
	/// SetModuleName writes.
	/// </summary>
	internal unsafe static void SetSecondaryModuleName(UtilPipelineFace* self, char* name)
	{
		*(sbyte*)((byte*)self + 1325) = 1;
		wcscpy_s((char*)((byte*)self + 1380), 256u, name);
	}

	/// <summary>
	/// Returns the vector's first word, the start address of its element storage.
	/// </summary>
	internal unsafe static PXCImage** GetImageArray(PointerVector* self)
	{
		return (PXCImage**)(*(int*)self);
	}

	/// <summary>
	/// Appends the pointer value *_Val at the end of the vector. In its layout, offset 0 holds the
	/// start, offset 4 the end of the used slots and offset 8 the end of capacity. When _Val itself
	/// lies between the start and the used end, its index is saved first, and the source is rebuilt
	/// from the start word read after ReserveDataDescs. For example, with the start at 0x100, the
	/// end at 0x10C and _Val at 0x104, the index is 1, and after a move to 0x200 the value is read
	/// from 0x204.
	/// </summary>
	internal unsafe static void InsertDataDescAt(std.DataDescVector* self, PXCCapture.VideoStream.DataDesc** _Val)
	{
		uint last = (uint)(*(int*)((byte*)self + 4));
		int inside;
		if ((uint)_Val < last && (uint)(*(int*)self) <= (uint)_Val)
		{
			inside = 1;
		}
		else
		{
			inside = 0;
		}
		if ((byte)inside != 0)
		{
			// The index is the byte distance from the start divided by 4.
			int index = ((int)_Val - *(int*)self) >> 2;
			// The storage is full when the used end equals the capacity word, and only then is one
			// more slot reserved.
			if ((int)last == *(int*)((byte*)self + 8))
			{
				ReserveDataDescs(self, 1u);
			}
			PXCCapture.VideoStream.DataDesc** source = (PXCCapture.VideoStream.DataDesc**)(index * 4 + *(int*)self);
			PXCCapture.VideoStream.DataDesc** slot = (PXCCapture.VideoStream.DataDesc**)(*(int*)((byte*)self + 4));
			PXCCapture.VideoStream.DataDesc** target = slot;
			bool constructed = false;
			try
			{
				if (slot == null)
				{
					constructed = true;
				}
				else
				{
					*(int*)slot = *(int*)source;
					constructed = true;
				}
			}
			finally
			{
				if (!constructed)
				{
					delete((void*)target, (void*)slot);
				}
			}
			*(int*)((byte*)self + 4) = *(int*)((byte*)self + 4) + 4;
			return;
		}
		// When _Val is outside the vector, it is read directly after the reserve, because its
		// storage is not the vector's.
		if ((int)last == *(int*)((byte*)self + 8))
		{
			ReserveDataDescs(self, 1u);
		}
		// The end word is reread here, after any reserve, instead of reusing last, which may
		// describe old storage.
		PXCCapture.VideoStream.DataDesc** slot2 = (PXCCapture.VideoStream.DataDesc**)(*(int*)((byte*)self + 4));
		PXCCapture.VideoStream.DataDesc** target2 = slot2;
		bool constructed2 = false;
		try
		{
			if (slot2 == null)
			{
				constructed2 = true;
			}
			else
			{
				*(int*)slot2 = *(int*)_Val;
				constructed2 = true;
			}
		}
		finally
		{
			if (!constructed2)
			{
				delete((void*)target2, (void*)slot2);
			}
		}
		*(int*)((byte*)self + 4) = *(int*)((byte*)self + 4) + 4;
	}

	internal unsafe static PXCCapture.VideoStream.DataDesc** GetDataDescPointer(PXCCapture.VideoStream.DataDesc** _Val)
	{
		return _Val;
	}

	internal unsafe static PXCCapture.VideoStream.DataDesc** GetDataDescPointerCopy(PXCCapture.VideoStream.DataDesc** _Arg)
	{
		return _Arg;
	}

	internal unsafe static void ConstructDataDescPointer(std.DataDescAllocator* _Alval, PXCCapture.VideoStream.DataDesc** _Pdest, PXCCapture.VideoStream.DataDesc** _Src)
	{
		PXCCapture.VideoStream.DataDesc** target = _Pdest;
		bool constructed = false;
		try
		{
			if (_Pdest == null)
			{
				constructed = true;
			}
			else
			{
				*(int*)_Pdest = *(int*)_Src;
				constructed = true;
			}
		}
		finally
		{
			if (!constructed)
			{
				delete((void*)target, (void*)_Pdest);
			}
		}
	}

	internal unsafe static void ConstructDataDescPointerAt(std.DataDescAllocator* self, PXCCapture.VideoStream.DataDesc** _Ptr, PXCCapture.VideoStream.DataDesc** _Val)
	{
		PXCCapture.VideoStream.DataDesc** target = _Ptr;
		bool constructed = false;
		try
		{
			if (_Ptr == null)
			{
				constructed = true;
			}
			else
			{
				*(int*)_Ptr = *(int*)_Val;
				constructed = true;
			}
		}
		finally
		{
			if (!constructed)
			{
				delete((void*)target, (void*)_Ptr);
			}
		}
	}

	/// <summary>
	/// Returns null for every size.
	/// </summary>
	internal unsafe static void* AllocateCallbackMemory(PXCCallbackBase* self, int size)
	{
		return null;
	}

	/// <summary>
	/// Releases the object itself through delete, so self must not be used once this returns.
	/// </summary>
	internal unsafe static void FreeCallbackMemory(PXCCallbackBase* self)
	{
		Module1.delete((void*)self);
	}
}
