/*
 * Tests capture from a file. Record writes frames into a temp file through a recording pipeline's
 * DiskIO. A reading pipeline then opens the file as a UtilMCaptureFile, and tests seek it by
 * frame, by time and with pause. xUnit makes one instance of the class per test and calls Dispose
 * after it, which deletes that test's temp files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

public unsafe class RecordingTests : IDisposable
{
    /// <summary>
    /// Frame i gets Stamps[i], so frames 0 to 4 are stamped 1000 to 5000.
    /// </summary>
    static readonly ulong[] Stamps = { 1000, 2000, 3000, 4000, 5000 };
    readonly List<string> m_files = new List<string>();

    public void Dispose() { foreach (string path in m_files) File.Delete(path); }

    string TempFile()
    {
        // GetTempFileName creates an empty file. Its path is kept so that Dispose deletes it.
        m_files.Add(Path.GetTempFileName());
        return m_files[m_files.Count - 1];
    }

    /// <summary>Records a frame of each time stamp through the pipeline's DiskIO.</summary>
    string Record(params ulong[] stamps)
    {
        string path = TempFile();
        using (UtilMPipeline pp = new UtilMPipeline(path, true))
        {
            UtilCaptureFile.DiskIO* diskIO = Module1.GetCaptureFileDiskIO(((UtilMCaptureFile)pp.capture).QueryInstance());
            // Each 24-byte record is built in three longs: two ints (i % 2 and 8), then the time
            // stamp, then the frame index i.
            long* record = stackalloc long[3];
            for (int i = 0; i < stamps.Length; i++)
            {
                *(int*)record = i % 2;
                *((int*)record + 1) = 8;
                record[1] = (long)stamps[i];
                record[2] = i;
                Module1.TransferDiskBytes(diskIO, record, 24u);
            }
        }
        return path;
    }

    [Fact]
    public void RecordingCreatesTheFileWithItsHeader()
    {
        string path = Record();
        // With no frames, the recording holds only its header: 128 bytes.
        Assert.Equal(128L, new FileInfo(path).Length);
        using (UtilMPipeline pp = new UtilMPipeline(path))
        {
            UtilMCaptureFile file = (UtilMCaptureFile)pp.capture;
            // An empty recording reads with the int at byte 1764 of the native object at 0 and the
            // position at frame 0.
            Assert.Equal(0, *(int*)((byte*)file.QueryInstance() + 1764));
            Assert.Equal(0, file.position);
        }
    }

    [Fact]
    public void ReadingSeeksByFrameAndByTime()
    {
        using (UtilMPipeline pp = new UtilMPipeline(Record(Stamps)))
        {
            UtilMCaptureFile file = (UtilMCaptureFile)pp.capture;
            Assert.Equal(0, file.position);
            file.position = 3;
            Assert.Equal(3, file.position);
            // Seeking to 3000, frame 2's stamp, moves the position to frame 2, and timePosition
            // reads back the exact stamp.
            file.timePosition = Stamps[2];
            Assert.Equal(2, file.position);
            Assert.Equal(Stamps[2], file.timePosition);
        }
    }

    [Fact]
    public void SeeksStayWithinTheRecordedFrames()
    {
        using (UtilMPipeline pp = new UtilMPipeline(Record(Stamps)))
        {
            UtilMCaptureFile file = (UtilMCaptureFile)pp.capture;
            // Frame positions are clamped to the recorded range: 99 gives the last frame, 4, and
            // -2 gives 0.
            file.position = 99;
            Assert.Equal(4, file.position);
            file.position = -2;
            Assert.Equal(0, file.position);
            // 2500 falls between frame 1 (2000) and frame 2 (3000) and lands on frame 2. 9000 is
            // past the last stamp, 5000, and lands on frame 4.
            file.timePosition = 2500;
            Assert.Equal(2, file.position);
            file.timePosition = 9000;
            Assert.Equal(4, file.position);
        }
    }

    [Fact]
    public void PauseKeepsThePosition()
    {
        using (UtilMPipeline pp = new UtilMPipeline(Record(Stamps)))
        {
            UtilMCaptureFile file = (UtilMCaptureFile)pp.capture;
            file.position = 3;
            // Pausing keeps frame 3 and sets the DiskIO int at +96 to 1.
            file.pause = true;
            Assert.Equal(3, file.position);
            Assert.Equal(1, *(int*)((byte*)Module1.GetCaptureFileDiskIO(file.QueryInstance()) + 96));
        }
    }

    [Fact]
    public void AFileThatIsNotARecordingReadsAsNoFile()
    {
        string path = TempFile();
        File.WriteAllText(path, "not a recording");
        using (UtilMPipeline pp = new UtilMPipeline(path))
        {
            UtilMCaptureFile file = (UtilMCaptureFile)pp.capture;
            // On a file that is not a recording, seeking and pausing must not throw. The position
            // then reads -1 and timePosition reads 0.
            file.position = 2;
            file.timePosition = 100;
            file.pause = true;
            Assert.Equal(-1, file.position);
            Assert.Equal(0ul, file.timePosition);
        }
    }
}
