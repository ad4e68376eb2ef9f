/*
 * Checks the capture helper built on a pipeline's session: its capture and device carry the
 * expected class ids, its audio stream is stream 2 and the same native object on each read, it
 * picks images by type group or by exact format, and Dispose leaves no instance. Also checks that
 * a device creates a stream only when the index exists and the class id matches that stream.
 */
using Xunit;

public unsafe class CaptureTests
{
    /// <summary>
    /// Wraps a 320x240 stub image of the given format, so tests can check which wrapper a lookup
    /// returns with Assert.Same.
    /// </summary>
    static PXCMImage Image(PXCMImage.ColorFormat format)
    {
        PXCMImage.ImageInfo info = new PXCMImage.ImageInfo { width = 320, height = 240, format = format };
        return new PXCMImage((PXCBase*)PXCImage.Create(&info), true);
    }

    [Fact]
    public void CaptureHelperGivesTheSessionsCameraAndPicksImages()
    {
        using (UtilMPipeline pp = new UtilMPipeline())
        using (UtilMCapture capture = new UtilMCapture(pp.session))
        {
            Assert.Equal(PXCMCapture.CUID, capture.capture.m_instance->cuid);
            Assert.Equal(PXCMCapture.Device.CUID, capture.device.m_instance->cuid);
#pragma warning disable 618
            PXCMCapture.AudioStream audio = capture.audioStream;
            Assert.Equal(2u, ((PXCCapture.AudioStream*)audio.m_instance)->sidx);
            Assert.Equal((nint)audio.m_instance, (nint)capture.audioStream.m_instance);
#pragma warning restore 618
            // The depth image comes first, so a colour lookup has to skip it; the test expects
            // RGB24, the first colour image, even though RGB32 is also colour.
            PXCMImage[] images = { Image(PXCMImage.ColorFormat.COLOR_FORMAT_DEPTH), Image(PXCMImage.ColorFormat.COLOR_FORMAT_RGB24), Image(PXCMImage.ColorFormat.COLOR_FORMAT_RGB32) };
            Assert.Same(images[1], capture.QueryImage(images, PXCMImage.ImageType.IMAGE_TYPE_COLOR));
            Assert.Same(images[2], capture.QueryImageByFormat(images, PXCMImage.ColorFormat.COLOR_FORMAT_RGB32));
            // Disposing here, inside the using block, means the block's own Dispose runs on an
            // already emptied helper.
            capture.Dispose();
            Assert.True(capture.QueryInstance() == null);
        }
    }

    [Fact]
    public void ImagesArePickedByTypeGroupOrByExactFormat()
    {
        using (UtilMPipeline pp = new UtilMPipeline())
        using (UtilMCapture capture = new UtilMCapture(pp.session))
        {
            PXCMImage[] images = { Image(PXCMImage.ColorFormat.COLOR_FORMAT_DEPTH), Image(PXCMImage.ColorFormat.COLOR_FORMAT_RGB24) };
            // A colour format cast to an image type still picks the depth image.
            Assert.Same(images[0], capture.QueryImage(images, (PXCMImage.ImageType)PXCMImage.ColorFormat.COLOR_FORMAT_DEPTH));
            // With no RGB32 image, and no depth image in a colour-only array, lookups give null;
            // an empty array gives null rather than throwing.
            Assert.Null(capture.QueryImageByFormat(images, PXCMImage.ColorFormat.COLOR_FORMAT_RGB32));
            Assert.Null(capture.QueryImage(new[] { images[1] }, PXCMImage.ImageType.IMAGE_TYPE_DEPTH));
            Assert.Null(capture.QueryImage(new PXCMImage[0], PXCMImage.ImageType.IMAGE_TYPE_COLOR));
        }
    }

    [Fact]
    public void DeviceCreatesTypedStreams()
    {
        using (UtilMPipeline pp = new UtilMPipeline())
        {
            PXCMCapture.Device device = pp.capture.device;
            PXCMCapture.VideoStream video;
            PXCMCapture.AudioStream audio;
            Assert.Equal(pxcmStatus.PXCM_STATUS_NO_ERROR, device.CreateStream(0, PXCMCapture.VideoStream.CUID, out video));
            Assert.Equal(pxcmStatus.PXCM_STATUS_NO_ERROR, device.CreateStream(2, PXCMCapture.AudioStream.CUID, out audio));
            Assert.NotNull(video);
            Assert.NotNull(audio);
            video.Dispose();
            audio.Dispose();
        }
    }

    [Fact]
    public void StreamCreationFailsPastTheLastStreamAndForTheOtherKind()
    {
        using (UtilMPipeline pp = new UtilMPipeline())
        {
            PXCMCapture.Device device = pp.capture.device;
            PXCMCapture.VideoStream video;
            PXCMCapture.AudioStream audio;
            // Stream 5 is past the last of the three streams, and stream 0 is video, not audio;
            // both fail with a negative status and a null stream.
            Assert.True(device.CreateStream(5, PXCMCapture.VideoStream.CUID, out video) < 0);
            Assert.Null(video);
            Assert.True(device.CreateStream(0, PXCMCapture.AudioStream.CUID, out audio) < 0);
            Assert.Null(audio);
        }
    }
}
