using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

/// <summary>
/// The module's native heap and the native constructors the wrappers call. Module1 keeps pointers
/// in 4-byte slots, so every block comes from one region reserved below 2^31.
/// </summary>
internal static unsafe class NativeModule
{
    private const int Header = 16;
    private const long RegionSize = 256L << 20;
    private static readonly object s_lock = new object();
    private static readonly Dictionary<long, Stack<IntPtr>> s_free = new Dictionary<long, Stack<IntPtr>>();
    private static byte* s_next;
    private static byte* s_end;

    [DllImport("libc", SetLastError = true)]
    private static extern IntPtr mmap(IntPtr addr, UIntPtr length, int prot, int flags, int fd, IntPtr offset);

    private static void Reserve()
    {
        // PROT_READ | PROT_WRITE; MAP_PRIVATE | MAP_ANONYMOUS | MAP_NORESERVE | MAP_FIXED_NOREPLACE
        IntPtr p = mmap(new IntPtr(0x10000000), (UIntPtr)(ulong)RegionSize, 3, 0x2 | 0x20 | 0x4000 | 0x100000, -1, IntPtr.Zero);
        if (p == new IntPtr(-1) || (long)p + RegionSize > int.MaxValue)
            throw new OutOfMemoryException("no native memory below 2^31");
        s_next = (byte*)p;
        s_end = s_next + RegionSize;
    }

    /// <summary>Zeroed, 16-byte aligned memory at an address below 2^31.</summary>
    internal static void* New(uint size)
    {
        long rounded = ((long)size + Header + 15) & ~15L;
        lock (s_lock)
        {
            byte* block;
            Stack<IntPtr> free;
            if (s_free.TryGetValue(rounded, out free) && free.Count > 0)
            {
                block = (byte*)free.Pop();
            }
            else
            {
                if (s_next == null) Reserve();
                if (s_next + rounded > s_end) throw new OutOfMemoryException();
                block = s_next;
                s_next += rounded;
            }
            new Span<byte>(block, (int)rounded).Clear();
            *(long*)block = rounded;
            return block + Header;
        }
    }

    internal static void* New(int size) { return New((uint)size); }

    /// <summary>Frees a block of New for reuse; null does nothing.</summary>
    internal static void Delete(void* p)
    {
        if (p == null) return;
        byte* block = (byte*)p - Header;
        lock (s_lock)
        {
            long rounded = *(long*)block;
            Stack<IntPtr> free;
            if (!s_free.TryGetValue(rounded, out free)) s_free[rounded] = free = new Stack<IntPtr>();
            free.Push((IntPtr)block);
        }
    }

    /// <summary>
    /// The native UtilCapture (1752 bytes): keeps the session and opens its capture implementation
    /// and first device.
    /// </summary>
    internal static UtilCapture* ConstructUtilCapture(UtilCapture* mem, PXCSession* session)
    {
        *(int*)((byte*)mem + 4) = (int)session;
        Module1.OpenCaptureDevice(mem);
        return mem;
    }

    /// <summary>
    /// The native UtilPipelineX in its 10552-byte block: the five stages back to back, each stage's
    /// +4 pointing to the next; the session (its own one when none is given, marked at +12) at +8
    /// and the capture, a UtilCaptureFile for a file name, at +16.
    /// </summary>
    internal static UtilPipelineX* ConstructUtilPipelineX(UtilPipelineX* buffer, PXCSession* session, char* filename, bool recording)
    {
        byte* p = (byte*)buffer;
        int[] stages = { 0, 2428, 4372, 6340, 8428 };
        for (int i = 0; i + 1 < stages.Length; i++) *(int*)(p + stages[i] + 4) = (int)(p + stages[i + 1]);
        if (session == null)
        {
            session = PXCSession.Create();
            *(int*)(p + 12) = 1;
        }
        *(int*)(p + 8) = (int)session;
        UtilCapture* capture = filename == null
            ? ConstructUtilCapture((UtilCapture*)New(1752u), session)
            : (UtilCapture*)Module1.ConstructUtilCaptureFile((UtilCaptureFile*)New(1776u), session, filename, recording);
        *(int*)(p + 16) = (int)capture;
        return buffer;
    }
}
