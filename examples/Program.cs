/*
 * Main opens a pipeline for RGB24 640x480 images, two-channel 44100 Hz PCM audio and gestures, and
 * prints the types behind its session, capture and device. It asks device stream 0 for a video
 * stream and then an audio stream, and sets and reads back a scheduler's priority. It then records
 * to a temp file, plays it back, overwrites it with text, plays that back, and deletes the file.
 */
using System;
using System.IO;

// Uses the library as a caller would, on the runtime's stand-in, and prints what comes back.
class Program
{
    static void Main()
    {
        using (UtilMPipeline pp = new UtilMPipeline())
        {
            pp.EnableImage(PXCMImage.ColorFormat.COLOR_FORMAT_RGB24, 640, 480);
            pp.EnableAudio(PXCMAudio.AudioFormat.AUDIO_FORMAT_PCM, 44100, 2);
            pp.EnableGesture();
            PXCMSession session = pp.session;
            PXCMCapture.Device device = pp.capture.device;
            Console.WriteLine("pipeline: session " + session.GetType().Name + ", capture " + pp.capture.GetType().Name + ", device " + device.GetType().Name);

            PXCMCapture.VideoStream video;
            pxcmStatus sts = device.CreateStream(0, PXCMCapture.VideoStream.CUID, out video);
            Console.WriteLine("stream 0 as a video stream: " + sts + ", " + video.GetType().Name);
            PXCMCapture.AudioStream audio;
            sts = device.CreateStream(0, PXCMCapture.AudioStream.CUID, out audio);
            // The audio stream may come back null, so the null case is printed as none.
            Console.WriteLine("stream 0 as an audio stream: " + sts + ", " + (audio == null ? "none" : audio.GetType().Name));

            PXCMScheduler scheduler;
            sts = session.CreateImpl(PXCMScheduler.CUID, out scheduler);
            scheduler.priority = PXCMScheduler.Priority.PRIORITY_HIGH;
            Console.WriteLine("scheduler: " + sts + ", priority " + scheduler.priority);
            // The scheduler is not in a using block, so it is disposed here, before the pipeline
            // and its session.
            scheduler.Dispose();
        }

        string file = Path.Combine(Path.GetTempPath(), "example-recording.bin");
        // The recorder is only opened and disposed, so the file holds just what that writes.
        using (UtilMPipeline recorder = new UtilMPipeline(file, true)) { }
        using (UtilMPipeline player = new UtilMPipeline(file))
        {
            // The cast throws unless the capture of a pipeline opened on a file is a
            // UtilMCaptureFile.
            UtilMCaptureFile capture = (UtilMCaptureFile)player.capture;
            Console.WriteLine("recording of " + new FileInfo(file).Length + " bytes: position " + capture.position + ", time " + capture.timePosition);
        }
        // The file is overwritten with text to show what playback reports for a file that is not a
        // recording.
        File.WriteAllText(file, "not a recording");
        using (UtilMPipeline player = new UtilMPipeline(file))
        {
            Console.WriteLine("a text file: position " + ((UtilMCaptureFile)player.capture).position);
        }
        File.Delete(file);
    }
}
