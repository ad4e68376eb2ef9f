/*
 * Fixed 960-byte buffer that exposes a DeviceCap table by index. Each entry is 8 bytes (a Property
 * label and a float value), so it holds 120 slots, matching DEVCAP_LIMIT.
 */
using System.Runtime.InteropServices;

#pragma warning disable 1591

#pragma warning restore 1591

    /// @cond EXCLUDE
    [StructLayout(LayoutKind.Explicit,Pack=8,Size=960)]
    [System.Runtime.CompilerServices.UnsafeValueType()]
    public unsafe struct DeviceCapBuffer
    {
        [FieldOffset(0)] PXCMCapture.Device.DeviceCap dummy;
        public PXCMCapture.Device.DeviceCap this[int _index]
        {
            // Pins slot 0 and reads at offset _index, so indices outside 0 to 119 fall outside the
            // 960 bytes.
            get { fixed (PXCMCapture.Device.DeviceCap* p = &dummy) { return p[_index]; } }
            set { fixed (PXCMCapture.Device.DeviceCap* p = &dummy) { p[_index] = value; } }
        }
    }
    /// @endcond
#pragma warning restore 1591
