/*
 * Declares fixed-size opaque value types, small geometry and range structs, and the status codes
 * returned by native calls. Each RawBlock struct fixes its size through StructLayout and declares
 * one field at offset 0. It therefore occupies exactly that many bytes inside other layouts
 * without naming the native fields.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// Size counts bytes: 16 here, of which the int field takes the first 4. UnsafeValueType marks the
/// struct as holding an unmanaged buffer that may overrun.
/// </summary>
[StructLayout(LayoutKind.Explicit, Pack=8, Size=16)]
[UnsafeValueType]
public struct RawBlock16
{    
    [FieldOffset(0)]
    int dummy;
}

[StructLayout(LayoutKind.Explicit, Pack=8, Size=40)]
[UnsafeValueType]
public struct RawBlock40
{    
    [FieldOffset(0)]
    uint dummy;
}

[StructLayout(LayoutKind.Explicit, Pack=8, Size=48)]
[UnsafeValueType]
public struct RawBlock48
{    
    [FieldOffset(0)]
    uint dummy;
}

[StructLayout(LayoutKind.Explicit, Pack=8, Size=64)]
[UnsafeValueType]
public struct RawBlock64
{    
    [FieldOffset(0)]
    uint dummy;
}

[StructLayout(LayoutKind.Explicit, Pack=8, Size=1052)]
[UnsafeValueType]
public struct RawBlock1052
{    
    [FieldOffset(0)]
    uint dummy;
}

[StructLayout(LayoutKind.Explicit, Pack=8, Size=104)]
[UnsafeValueType]
public struct RawBlock104
{    
    [FieldOffset(0)]
    uint dummy;
}

[StructLayout(LayoutKind.Explicit, Pack=8, Size=128)]
[UnsafeValueType]
public struct RawBlock128
{    
    [FieldOffset(0)]
    uint dummy;
}

[StructLayout(LayoutKind.Explicit, Pack=8, Size=12)]
[UnsafeValueType]
public struct RawBlock12
{    
    [FieldOffset(0)]
    uint dummy;
}

/// <summary>
/// This has the same 16-byte size as RawBlock16; only the field type differs, uint instead of int.
/// </summary>
[StructLayout(LayoutKind.Explicit, Pack=8, Size=16)]
[UnsafeValueType]
public struct RawBlock16Alt
{    
    [FieldOffset(0)]
    uint dummy;
}

[StructLayout(LayoutKind.Explicit, Pack=8, Size=20)]
[UnsafeValueType]
public struct RawBlock20
{    
    [FieldOffset(0)]
    uint dummy;
}

[StructLayout(LayoutKind.Explicit, Pack=8, Size=24)]
[UnsafeValueType]
public struct RawBlock24
{    
    [FieldOffset(0)]
    uint dummy;
}

[StructLayout(LayoutKind.Explicit, Pack=8, Size=28)]
[UnsafeValueType]
public struct RawBlock28
{    
    [FieldOffset(0)]
    uint dummy;
}

[StructLayout(LayoutKind.Explicit, Pack=8, Size=32)]
[UnsafeValueType]
public struct RawBlock32
{    
    [FieldOffset(0)]
    uint dummy;
}

[StructLayout(LayoutKind.Explicit, Pack=8, Size=36)]
[UnsafeValueType]
public struct RawBlock36
{    
    [FieldOffset(0)]
    uint dummy;
}
/// <summary>
/// The default sequential layout keeps fields in declared order, so x, y and z sit at byte offsets
/// 0, 4 and 8.
/// </summary>
public struct PXCMPoint3DF32 { public float x; public float y; public float z; }
public struct PXCMPointF32 { public float x; public float y; }
public struct PXCMPointU32 { public uint x; public uint y; }
public struct PXCMRangeF32 { public float min; public float max; }
public struct PXCMRangeI32 { public int min; public int max; }
public struct PXCMRangeU32 { public uint min; public uint max; }
/// <summary>
/// Both ratio types declare denominator before numerator, so the denominator comes first in memory.
/// </summary>
public struct PXCMRatioF32 { public float denominator; public float numerator; }
public struct PXCMRatioU32 { public uint denominator; public uint numerator; }
public struct PXCMRectU32 { public uint x; public uint y; public uint w; public uint h; }
public struct PXCMSizeU32 { public uint width; public uint height; }

/// <summary>
/// The size is in bytes whatever the field type: 256 here and 512 below.
/// </summary>
[StructLayout(LayoutKind.Explicit, Pack=8, Size=256)]
[UnsafeValueType]
public struct RawBlock256
{    
    [FieldOffset(0)]
    char dummy;
}

[StructLayout(LayoutKind.Explicit, Pack=8, Size=512)]
[UnsafeValueType]
public struct RawBlock512
{    
    [FieldOffset(0)]
    char dummy;
}
/// <summary>
/// Zero means no error. Negative values are failures grouped by hundreds: parameter and feature at
/// -1 to -3, handle and allocation in the -100s, device in the -200s and execution in the -300s.
/// The positive values 101 and 102 are conditions that are not failures.
/// </summary>
public enum pxcmStatus { 
	PXCM_STATUS_PARAM_INPLACE       = 102, 
	PXCM_STATUS_TIME_GAP            = 101,  
	PXCM_STATUS_EXEC_TIMEOUT        = -303, 
	PXCM_STATUS_EXEC_INPROGRESS     = -302,
    PXCM_STATUS_EXEC_ABORTED        = -301,
    PXCM_STATUS_DEVICE_BUSY         = -203,
    PXCM_STATUS_DEVICE_LOST         = -202,
    PXCM_STATUS_DEVICE_FAILED       = -201,
    PXCM_STATUS_ALLOC_FAILED        = -102,
    PXCM_STATUS_HANDLE_INVALID      = -101,
    PXCM_STATUS_ITEM_UNAVAILABLE    = -3,
	PXCM_STATUS_PARAM_UNSUPPORTED   = -2, 
	PXCM_STATUS_FEATURE_UNSUPPORTED = -1, 
    PXCM_STATUS_NO_ERROR = 0 
};
