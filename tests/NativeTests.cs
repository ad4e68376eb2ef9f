/*
 * Runs Module1's native tree, iterator and vector helpers on 32-bit layouts built by hand, where
 * each pointer takes a four-byte slot. Keys 2, 1 and 3 go into a map tree and a set tree; the
 * map's links are checked, then both trees are freed.
 */
using Xunit;

public unsafe class NativeTests
{
    // A tree of Module1 (head at +4, count at +8) whose head node links to itself and is nil.
    static byte* Tree(byte* head, int isNil)
    {
        byte* tree = (byte*)NativeModule.New(12u);
        *(int*)head = *(int*)(head + 4) = *(int*)(head + 8) = (int)head;
        // isNil is the byte offset of the nil flag inside a node: 21 for map nodes and 17 for set
        // nodes.
        head[isNil] = 1;
        *(int*)(tree + 4) = (int)head;
        return tree;
    }

    [Fact]
    public void MapAndSetNodesAreLinkedAndFreedThroughTheirFourByteSlots()
    {
        byte* map = Tree((byte*)Module1.AllocateTreeNodeMemory(1u, null), 21);
        byte* set = Tree((byte*)Module1.AllocateIntTreeNodeMemory(1u, 0), 17);
        int[] nodes = new int[4];
        foreach (int key in new[] { 2, 1, 3 })
        {
            // The key goes in the low 32 bits and ten times the key in the high 32 bits; key 2
            // gives 2 | 20 << 32.
            long pair = key | (long)(10 * key) << 32;
            int iterator;
            Module1.InsertCopyAt((std.UIntPairTree*)map, (std.UIntTreeIterator*)&iterator, default, (std.UIntPair*)&pair);
            nodes[key] = iterator;
            long result;
            Module1.InsertWithHint((std.IntTree*)set, (std.IntTreeInsertResult*)&result, &key);
        }
        // Key 2 was inserted first, so its node is the root, with 1 as its left child and 3 as its
        // right.
        std.UIntTreeValue._Node* root = (std.UIntTreeValue._Node*)nodes[2];
        Assert.Equal(nodes[1], *(int*)Module1.GetLeftChildLink(root));
        Assert.Equal(nodes[3], *(int*)Module1.GetRightChildLink(root));
        Module1.FreeMapNodes((std.UIntPairTree*)map, root);
        // The set's root is read through the head pointer at tree+4, then through the head's own
        // slot at +4.
        Module1.FreeTreeNodes((std.IntTree*)set, (std.IntTreeValue._Node*)*(int*)(*(int*)(set + 4) + 4));
    }

    [Fact]
    public void IteratorsAndVectorsKeepPointersInFourByteSlots()
    {
        int* slots = stackalloc int[] { 0, 7, 5, 8 };
        Module1.InitIteratorFromNode((std.TreeIteratorBase*)slots, (std.UIntTreeValue._Node*)5, null);
        // Slot 1 must still hold 7 after both inits. The iterators at slots 0 and 2 must compare
        // equal even though their second slots hold 7 and 8.
        Assert.Equal(7, slots[1]);
        Module1.InitIteratorFromPointer((std.Int64PairIterator*)slots, (std.Int64Pair*)5, null);
        Assert.Equal(7, slots[1]);
        Assert.True(Module1.AreIteratorsEqual((std.Int64PairIterator*)slots, (std.Int64PairIterator*)(slots + 2)));
        Assert.Equal(5L, (long)Module1.GetImageArray((PointerVector*)(slots + 2)));
    }
}
