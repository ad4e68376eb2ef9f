/*
 * Tests the pipeline wrapper. Its Enable calls must write each request at fixed byte offsets into
 * the raw native pipeline and its stage objects, and image requests stop at four. A pipeline must
 * release only a session it created itself, and disposing again or running the finalizer path
 * afterwards must do nothing. FreedLast reads which block NativeModule freed last, and tests
 * running at the same time would change that, so the assembly attribute turns parallel runs off.
 */
using System;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public unsafe class PipelineTests
{
    /// <summary>True when p is the block NativeModule freed last of its size.</summary>
    internal static bool FreedLast(void* p)
    {
        // Allocates and frees a 4-byte probe block. The probe lands on p only if p was the block
        // of that size freed most recently.
        void* q = NativeModule.New(4u);
        NativeModule.Delete(q);
        return q == p;
    }

    [Fact]
    public void PipelineTakesRequestsAndGivesItsSessionAndCapture()
    {
        using (UtilMPipeline pp = new UtilMPipeline())
        {
            pp.EnableImage(PXCMImage.ColorFormat.COLOR_FORMAT_RGB24, 640, 480);
            pp.EnableAudio(PXCMAudio.AudioFormat.AUDIO_FORMAT_PCM, 44100, 2);
            pp.EnableFaceLandmark();
            pp.EnableGesture(7);
            pp.EnableSegmentation(3);
            pp.EnableVoiceRecognition(5);
            byte* raw = (byte*)pp.QueryStage(0);
            // Stage 0 is the raw pipeline itself; the voice stage, stage 4, is expected 8428 bytes
            // into it.
            Assert.Equal((nint)(raw + 8428), (nint)pp.QueryStage(4));
            // The int at +2424 counts image requests: 1 here, and 4 after five calls in the next
            // test.
            Assert.Equal(1, *(int*)(raw + 2424));
            Assert.Equal((int)PXCMImage.ColorFormat.COLOR_FORMAT_RGB24, *(int*)(raw + 72));
            // The requested 640x480 shows up twice, in the four ints from +56, with the format
            // just after them at +72.
            Assert.Equal(new[] { 640, 480, 640, 480 }, new[] { *(int*)(raw + 56), *(int*)(raw + 60), *(int*)(raw + 64), *(int*)(raw + 68) });
            Assert.Equal(new[] { (int)PXCMAudio.AudioFormat.AUDIO_FORMAT_PCM, 44100, 2 }, new[] { *(int*)(raw + 1336), *(int*)(raw + 1340), *(int*)(raw + 1344) });
            byte* face = (byte*)pp.QueryStage(1);
            // Landmark requests set byte 1325 and leave byte 1324 and the int at 1344 at 0.
            // Gesture, segmentation and voice each set a flag byte and store the number passed in:
            // 7, 3 and 5.
            Assert.Equal(new[] { 0, 1, 0 }, new[] { face[1324], face[1325], *(int*)(face + 1344) });
            byte* gesture = (byte*)pp.QueryStage(2);
            Assert.Equal(new[] { 1, 7 }, new[] { gesture[1348], *(int*)(gesture + 1368) });
            byte* segmentation = (byte*)pp.QueryStage(3);
            Assert.Equal(new[] { 1, 3 }, new[] { segmentation[1452], *(int*)(segmentation + 1472) });
            byte* voice = (byte*)pp.QueryStage(4);
            Assert.Equal(new[] { 1, 5 }, new[] { voice[1428], *(int*)(voice + 1444) });
            Assert.Equal((nint)Module1.GetRawSession((UtilPipelineRaw*)raw), (nint)pp.session.m_instance);
            Assert.IsType<UtilMCapture>(pp.capture);
        }
    }

    [Fact]
    public void ImageRequestsStopAtFourAndMayLeaveTheSizeOpen()
    {
        using (UtilMPipeline pp = new UtilMPipeline())
        {
            pp.EnableImage(PXCMImage.ColorFormat.COLOR_FORMAT_RGB24, 640, 480);
            pp.EnableImage(PXCMImage.ColorFormat.COLOR_FORMAT_DEPTH);
            byte* raw = (byte*)pp.QueryStage(0);
            // Each image request takes 64 bytes: the second format is at +136, 64 bytes after the
            // first at +72. Its four size ints stay 0 when no size is given.
            Assert.Equal((int)PXCMImage.ColorFormat.COLOR_FORMAT_DEPTH, *(int*)(raw + 136));
            Assert.Equal(new[] { 0, 0, 0, 0 }, new[] { *(int*)(raw + 120), *(int*)(raw + 124), *(int*)(raw + 128), *(int*)(raw + 132) });
            // These three calls bring the total to five, but the count stays at 4.
            for (int i = 0; i < 3; i++) pp.EnableImage(PXCMImage.ColorFormat.COLOR_FORMAT_RGB32, 320, 240);
            Assert.Equal(4, *(int*)(raw + 2424));
        }
    }

    [Fact]
    public void PipelineReleasesOnlyTheSessionItMade()
    {
        UtilMPipeline own = new UtilMPipeline();
        PXCBase* ownSession = own.session.m_instance;
        // given shares own's session, so disposing given must not free that session; disposing own
        // must.
        UtilMPipeline given = new UtilMPipeline(own.session);
        Assert.Equal((nint)ownSession, (nint)given.session.m_instance);
        given.Dispose();
        Assert.False(FreedLast(ownSession));
        own.Dispose();
        Assert.True(FreedLast(ownSession));
    }

    class Finalized : UtilMPipeline
    {
        /// <summary>
        /// Exposes the protected Dispose(false), the path a finalizer takes.
        /// </summary>
        public void Finalize2() { Dispose(false); }
    }

    [Fact]
    public void DisposeTwiceAndTheFinalizerAfterItDoNothing()
    {
        Finalized pp = new Finalized();
        pp.Dispose();
        pp.Dispose();
        pp.Finalize2();
        Assert.True(pp.QueryInstance() == null);
    }
}
