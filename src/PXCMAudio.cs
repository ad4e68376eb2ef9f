/*
 * Wraps a native audio object: QueryInstance hands back the held pointer as PXCAudio*, and
 * ownership follows b_delete as in PXCMBase.
 */
using System;

public unsafe partial class PXCMAudio : PXCMBase
{
    public enum AudioFormat
    {
        AUDIO_FORMAT_PCM = 1,
    }
    [Flags]
    public enum AudioOption { }
    public struct AudioInfo
    {
        public AudioFormat format;
        public uint sampleRate;
        public uint nchannels;
        public RawBlock20 reserved;
    }
    internal PXCMAudio(PXCBase* instance, bool b_delete) : base(instance, b_delete) { }
    internal PXCAudio* QueryInstance() { return (PXCAudio*)m_instance; }
}
