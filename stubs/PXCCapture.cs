// Stand-in for the runtime's capture interface and the one camera behind it: not a device driver.
// The camera has one device whose streams are 0: colour video, 1: depth video, 2: audio.
using System.Runtime.InteropServices;

public unsafe struct PXCCapture
{
    public PXCBase header;

    private static readonly PXCMImage.ImageType[] s_streamTypes =
        { PXCMImage.ImageType.IMAGE_TYPE_COLOR, PXCMImage.ImageType.IMAGE_TYPE_DEPTH, 0 };
    private static readonly PXCMCapture.VideoStream.ProfileInfo[][] s_videoProfiles =
    {
        new[] { VideoProfile(640, 480, PXCMImage.ColorFormat.COLOR_FORMAT_RGB24), VideoProfile(1280, 720, PXCMImage.ColorFormat.COLOR_FORMAT_RGB32) },
        new[] { VideoProfile(320, 240, PXCMImage.ColorFormat.COLOR_FORMAT_DEPTH) },
    };
    private static readonly PXCMCapture.AudioStream.ProfileInfo[] s_audioProfiles =
        { AudioProfile(44100, 2), AudioProfile(48000, 1) };

    private static PXCMCapture.VideoStream.ProfileInfo VideoProfile(uint width, uint height, PXCMImage.ColorFormat format)
    {
        PXCMCapture.VideoStream.ProfileInfo p = default;
        p.imageInfo.width = width;
        p.imageInfo.height = height;
        p.imageInfo.format = format;
        p.frameRateMin.numerator = p.frameRateMax.numerator = 30;
        p.frameRateMin.denominator = p.frameRateMax.denominator = 1;
        return p;
    }

    private static PXCMCapture.AudioStream.ProfileInfo AudioProfile(uint sampleRate, uint nchannels)
    {
        PXCMCapture.AudioStream.ProfileInfo p = default;
        p.audioInfo.format = PXCMAudio.AudioFormat.AUDIO_FORMAT_PCM;
        p.audioInfo.sampleRate = sampleRate;
        p.audioInfo.nchannels = nchannels;
        return p;
    }

    private static void CopyText(void* dst, string text)
    {
        fixed (char* s = text) System.Buffer.MemoryCopy(s, dst, 512, text.Length * 2);
    }

    public static pxcStatus QueryDevice(PXCCapture* self, uint didx, DeviceInfo* dinfo)
    {
        if (didx != 0) return pxcStatus.PXC_STATUS_ITEM_UNAVAILABLE;
        PXCMCapture.DeviceInfo* info = (PXCMCapture.DeviceInfo*)dinfo;
        *info = default;
        CopyText(&info->name, "Stand-in camera");
        CopyText(&info->DeviceId, "stand-in-0");
        info->didx = didx;
        return pxcStatus.PXC_STATUS_NO_ERROR;
    }

    public static pxcStatus CreateDevice(PXCCapture* self, uint didx, Device** device)
    {
        *device = didx == 0 ? (Device*)PXCBase.New(PXCMCapture.Device.CUID, sizeof(Device)) : null;
        return *device != null ? pxcStatus.PXC_STATUS_NO_ERROR : pxcStatus.PXC_STATUS_ITEM_UNAVAILABLE;
    }

    public unsafe struct Device
    {
        public PXCBase header;
        public enum Property { }
        [StructLayout(LayoutKind.Sequential, Size = 32)] public struct StreamInfo { }

        public static pxcStatus QueryStream(Device* self, uint sidx, StreamInfo* sinfo)
        {
            if (sidx >= s_streamTypes.Length) return pxcStatus.PXC_STATUS_ITEM_UNAVAILABLE;
            PXCMCapture.Device.StreamInfo* info = (PXCMCapture.Device.StreamInfo*)sinfo;
            *info = default;
            info->sidx = sidx;
            info->imageType = s_streamTypes[sidx];
            info->cuid = info->imageType != 0 ? PXCMCapture.VideoStream.CUID : PXCMCapture.AudioStream.CUID;
            return pxcStatus.PXC_STATUS_NO_ERROR;
        }

        /// <summary>Creates stream sidx when it is of class cuid.</summary>
        public static pxcStatus CreateStream(Device* self, uint sidx, int cuid, void** stream)
        {
            PXCMCapture.Device.StreamInfo info;
            *stream = null;
            if (QueryStream(self, sidx, (StreamInfo*)&info) < 0 || info.cuid != cuid) return pxcStatus.PXC_STATUS_ITEM_UNAVAILABLE;
            uint* s = (uint*)PXCBase.New(cuid, cuid == PXCMCapture.VideoStream.CUID ? sizeof(VideoStream) : sizeof(AudioStream));
            ((VideoStream*)s)->sidx = sidx;
            *stream = s;
            return pxcStatus.PXC_STATUS_NO_ERROR;
        }
    }

    public unsafe struct VideoStream
    {
        public PXCBase header;
        public uint sidx;
        [StructLayout(LayoutKind.Sequential, Size = 1280)] public struct DataDesc { }
        [StructLayout(LayoutKind.Sequential, Size = 68)] public struct ProfileInfo { }

        public static pxcStatus QueryProfile(VideoStream* self, uint pidx, ProfileInfo* pinfo)
        {
            PXCMCapture.VideoStream.ProfileInfo[] profiles = s_videoProfiles[self->sidx];
            if (pidx >= profiles.Length) return pxcStatus.PXC_STATUS_ITEM_UNAVAILABLE;
            *(PXCMCapture.VideoStream.ProfileInfo*)pinfo = profiles[pidx];
            return pxcStatus.PXC_STATUS_NO_ERROR;
        }
    }

    public unsafe struct AudioStream
    {
        public PXCBase header;
        public uint sidx;
        [StructLayout(LayoutKind.Sequential, Size = 1088)] public struct DataDesc { }
        [StructLayout(LayoutKind.Sequential, Size = 64)] public struct ProfileInfo { }

        public static pxcStatus QueryProfile(AudioStream* self, uint pidx, ProfileInfo* pinfo)
        {
            if (pidx >= s_audioProfiles.Length) return pxcStatus.PXC_STATUS_ITEM_UNAVAILABLE;
            *(PXCMCapture.AudioStream.ProfileInfo*)pinfo = s_audioProfiles[pidx];
            return pxcStatus.PXC_STATUS_NO_ERROR;
        }
    }

    [StructLayout(LayoutKind.Sequential, Size = 1056)] public struct DeviceInfo { }
}
