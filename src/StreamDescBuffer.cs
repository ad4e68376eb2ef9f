/*
 * Fixed 256-byte buffer that exposes a table of StreamDesc entries by index. It is embedded inline
 * as the streams field of VideoStream.DataDesc.
 */
using System.Runtime.InteropServices;

#pragma warning disable 1591

#pragma warning restore 1591

    /// @cond EXCLUDE
    [StructLayout(LayoutKind.Explicit,Pack=8,Size=256)]
    [System.Runtime.CompilerServices.UnsafeValueType()]
    public unsafe struct StreamDescBuffer
    {
        /// <summary>
        /// The only declared field marks slot 0, and later slots are reached only through pointer
        /// offsets from its address.
        /// </summary>
        [FieldOffset(0)] PXCMCapture.VideoStream.DataDesc.StreamDesc dummy;
        public PXCMCapture.VideoStream.DataDesc.StreamDesc this[int _index]
        {
            get { fixed (PXCMCapture.VideoStream.DataDesc.StreamDesc* p = &dummy) { return p[_index]; } }
            set { fixed (PXCMCapture.VideoStream.DataDesc.StreamDesc* p = &dummy) { p[_index] = value; } }
        }
    }
    /// @endcond
#pragma warning restore 1591
