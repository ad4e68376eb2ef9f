using Xunit;

public unsafe class NativeTests
{
    [Fact]
    public void IteratorsAndVectorsKeepPointersInFourByteSlots()
    {
        int* slots = stackalloc int[] { 0, 7, 5, 8 };
        Module1.InitIteratorFromNode((std.TreeIteratorBase*)slots, (std.UIntTreeValue._Node*)5, null);
        Assert.Equal(7, slots[1]);
        Module1.InitIteratorFromPointer((std.Int64PairIterator*)slots, (std.Int64Pair*)5, null);
        Assert.Equal(7, slots[1]);
        Assert.True(Module1.AreIteratorsEqual((std.Int64PairIterator*)slots, (std.Int64PairIterator*)(slots + 2)));
        Assert.Equal(5L, (long)Module1.GetImageArray((PointerVector*)(slots + 2)));
    }
}
