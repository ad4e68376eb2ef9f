// Stand-in for the OS and C runtime calls the native code makes (memory and string copies, the
// performance counter, Sleep, events, files and handles, interlocked increment): not the OS itself.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;

internal partial class Module1
{
    private const uint WaitObject0 = 0u;
    private const uint WaitTimeout = 258u;
    private const uint WaitFailed = uint.MaxValue;
    private const uint Infinite = uint.MaxValue;

    /// <summary>The open handles by number; 0 and -1 are never handed out.</summary>
    private static readonly Dictionary<int, IDisposable> s_handles = new Dictionary<int, IDisposable>();
    private static int s_lastHandle;

    /// <summary>Copies n bytes; overlapping ranges keep the source bytes. Returns the destination.</summary>
    internal static unsafe void* memmove(void* _Dst, void* _Src, uint _Size)
    {
        Buffer.MemoryCopy(_Src, _Dst, _Size, _Size);
        return _Dst;
    }

    /// <summary>
    /// Copies the text and its terminator. A text that does not fit _SizeInWords characters leaves
    /// an empty string and gives ERANGE (34); a null argument or size gives EINVAL (22).
    /// </summary>
    internal static unsafe int wcscpy_s(char* _Dst, uint _SizeInWords, char* _Src)
    {
        if (_Dst == null || _SizeInWords == 0u) return 22;
        if (_Src == null)
        {
            *_Dst = '\0';
            return 22;
        }
        uint length = 0u;
        while (_Src[length] != '\0') length++;
        if (length >= _SizeInWords)
        {
            *_Dst = '\0';
            return 34;
        }
        memmove(_Dst, _Src, (length + 1u) << 1);
        return 0;
    }

    internal static unsafe int QueryPerformanceFrequency(_LARGE_INTEGER* lpFrequency)
    {
        *(long*)lpFrequency = Stopwatch.Frequency;
        return 1;
    }

    internal static unsafe int QueryPerformanceCounter(_LARGE_INTEGER* lpPerformanceCount)
    {
        *(long*)lpPerformanceCount = Stopwatch.GetTimestamp();
        return 1;
    }

    private static int ToTimeout(uint milliseconds)
    {
        return milliseconds == Infinite ? Timeout.Infinite : (int)Math.Min(milliseconds, (uint)int.MaxValue);
    }

    internal static void Sleep(uint dwMilliseconds)
    {
        Thread.Sleep(ToTimeout(dwMilliseconds));
    }

    internal static unsafe int InterlockedIncrement(int* lpAddend)
    {
        return Interlocked.Increment(ref *lpAddend);
    }

    /// <summary>Enters an object in the handle table and gives its number.</summary>
    private static int OpenHandle(IDisposable target)
    {
        lock (s_handles)
        {
            s_handles[++s_lastHandle] = target;
            return s_lastHandle;
        }
    }

    private static IDisposable FindHandle(int handle)
    {
        lock (s_handles)
        {
            IDisposable target;
            s_handles.TryGetValue(handle, out target);
            return target;
        }
    }

    /// <summary>Makes an event: a manual-reset one stays signalled until reset, an auto-reset one
    /// releases one wait and resets.</summary>
    internal static int CreateEvent(bool manualReset, bool initialState)
    {
        return OpenHandle(new EventWaitHandle(initialState, manualReset ? EventResetMode.ManualReset : EventResetMode.AutoReset));
    }

    internal static int SetEvent(int hEvent)
    {
        EventWaitHandle e = FindHandle(hEvent) as EventWaitHandle;
        if (e == null) return 0;
        e.Set();
        return 1;
    }

    /// <summary>
    /// 0 when the object is signalled, 258 (WAIT_TIMEOUT) when the time ran out, WAIT_FAILED for a
    /// number that is not an open waitable handle. uint.MaxValue (INFINITE) waits without limit.
    /// </summary>
    internal static uint WaitForSingleObject(int hHandle, uint dwMilliseconds)
    {
        WaitHandle h = FindHandle(hHandle) as WaitHandle;
        if (h == null) return WaitFailed;
        return h.WaitOne(ToTimeout(dwMilliseconds)) ? WaitObject0 : WaitTimeout;
    }

    internal static uint WaitForSingleObject(uint hHandle, uint dwMilliseconds)
    {
        return WaitForSingleObject((int)hHandle, dwMilliseconds);
    }

    internal static int CloseHandle(int hObject)
    {
        IDisposable target;
        lock (s_handles)
        {
            if (!s_handles.Remove(hObject, out target)) return 0;
        }
        target.Dispose();
        return 1;
    }

    /// <summary>
    /// Opens a file by name for GENERIC_READ (0x80000000) and/or GENERIC_WRITE (0x40000000), as
    /// CREATE_ALWAYS (2) or OPEN_EXISTING (3); -1 (INVALID_HANDLE_VALUE) when it cannot.
    /// </summary>
    internal static unsafe int CreateFileW(char* lpFileName, uint dwDesiredAccess, uint dwCreationDisposition)
    {
        FileAccess access = (dwDesiredAccess & 0x40000000u) != 0u ? FileAccess.ReadWrite : FileAccess.Read;
        try
        {
            return OpenHandle(new FileStream(new string(lpFileName), dwCreationDisposition == 2u ? FileMode.Create : FileMode.Open, access));
        }
        catch (IOException) { return -1; }
        catch (UnauthorizedAccessException) { return -1; }
    }

    internal static unsafe int ReadFile(int hFile, void* lpBuffer, uint nNumberOfBytesToRead, uint* lpNumberOfBytesRead)
    {
        FileStream f = FindHandle(hFile) as FileStream;
        if (f == null) return 0;
        *lpNumberOfBytesRead = (uint)f.Read(new Span<byte>(lpBuffer, (int)nNumberOfBytesToRead));
        return 1;
    }

    internal static unsafe int WriteFile(int hFile, void* lpBuffer, uint nNumberOfBytesToWrite, uint* lpNumberOfBytesWritten)
    {
        FileStream f = FindHandle(hFile) as FileStream;
        if (f == null) return 0;
        f.Write(new ReadOnlySpan<byte>(lpBuffer, (int)nNumberOfBytesToWrite));
        *lpNumberOfBytesWritten = nNumberOfBytesToWrite;
        return 1;
    }

    /// <summary>Moves the file pointer from the start (0), the current place (1) or the end (2).</summary>
    internal static unsafe int SetFilePointerEx(int hFile, long liDistanceToMove, long* lpNewFilePointer, uint dwMoveMethod)
    {
        FileStream f = FindHandle(hFile) as FileStream;
        if (f == null) return 0;
        *lpNewFilePointer = f.Seek(liDistanceToMove, (SeekOrigin)dwMoveMethod);
        return 1;
    }
}
