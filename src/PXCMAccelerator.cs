using System;

#pragma warning disable 1591

#pragma warning restore 1591

    /** @class PXCMAccelerator
    This interface manages hardware accelerator devices.
    Use PXCSession.CreateImpl to create this instance and it expects none input parameter.
    */
    public partial class PXCMAccelerator : PXCMBase
    {
      public static int CUID = (int)0x492D6A23;
      /** @enum AccelType
      Specify the hardware acceleration mode. 
      */
      /** Specify flags representing hardware accelerator devices. */
      [Flags]
      public enum AccelType
      {
        ACCEL_TYPE_GPU_VIA_DX9  = 0x0100, /**< Enable GPU acceleration mode */
        /// <summary>
        /// Mask of the whole high byte 0xFF00. GPU_VIA_DX9 (0x0100) lies inside it, so (type &amp;
        /// ACCEL_TYPE_GPU) != 0 detects any GPU mode.
        /// </summary>
        ACCEL_TYPE_GPU          = 0xFF00, /**< Alias for ACCEL_TYPE_GPU_INTEL | ACCEL_TYPE_GPU_NVIDIA | ... */
        /// <summary>
        /// Low byte 0x00FF does not overlap the GPU mask, so one value can carry both a CPU bit and
        /// a GPU bit.
        /// </summary>
        ACCEL_TYPE_CPU          = 0x00FF, /**< Alias for ACCEL_TYPE_CPU_INTEL | ACCEL_TYPE_CPU_AMD_X64 | ... */
        /// <summary>
        /// Zero, so HasFlag(ACCEL_TYPE_ANY) is true for every value; test for it with == instead.
        /// </summary>
        ACCEL_TYPE_ANY          = 0x0000, /**< Any hardware supported by the system */
      };

      /** @enum HandleType
      The types of accelerator platform and device handles.
      */
      [Flags]
      public enum HandleType
      {
        HANDLE_TYPE_DX9_DEVICE  = 0x0002, /**< Represents IDirect3DDevice9Ex* */
        HANDLE_TYPE_DX11_DEVICE = 0x0008, /**< Represents ID3D11Device** */
        HANDLE_TYPE_OCL_DEVICE  = 0x0020, /**< Represents an OpenCL device */
      };

      /** @enum Device
      Specifies a predefined device selection.  Any unspecified constant indicates a reference to a specific device.
      */
      [Flags]
      public enum Device
      {
        DEVICE_0        = 0x00000001,     /**< A specific device 0 */
        DEVICE_1        = 0x00000002,     /**< A specific device 1 */
        DEVICE_2        = 0x00000004,     /**< A specific device 2 */
        DEVICE_3        = 0x00000008,     /**< A specific device 3 */
        DEVICE_ANY      = 0x7FFFFFFF,     /**< Any device supported by the system */
        /// <summary>
        /// Sign bit, written unchecked because 0x80000000 exceeds int.MaxValue. DEVICE_ANY covers
        /// every other bit, so ANY | CURRENT is -1.
        /// </summary>
        DEVICE_CURRENT  = unchecked((int)0x80000000), /**< Current device in use */
      };

      /** @var accelType
      The hardware acceleration type in use.
      */
      /**  @return The hardware acceleration type.*/
      public virtual AccelType accelType
      {
        get {
          return QueryAccelType();
        }
      }
      /** @var device
      A reference to one specified hardware device supported by the system for acceleration.
      */
      /**  @return The device index.*/
      public virtual Device device
      {
        get {
          return QueryDevice();
        }
      }
    #pragma warning disable 1591
      internal unsafe PXCMAccelerator(PXCBase *instance, bool b_delete):base(instance,b_delete) {}
      internal unsafe PXCAccelerator *QueryInstance() { return (PXCAccelerator*)m_instance; }
      public unsafe AccelType QueryAccelType() { return QueryInstance()->accelType; }
      public unsafe Device QueryDevice() { return QueryInstance()->device; }
    #pragma warning restore 1591
    }
#pragma warning restore 1591
