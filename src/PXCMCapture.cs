using System;
using System.Runtime.InteropServices;

#pragma warning disable 1591

#pragma warning restore 1591

    /** @class PXCMCapture
    This class encapsulates capture device functionalities.  It is used to enumerate
    and create instances of capture devices, and the video and audio streams of the
    capture device.
    */
    public partial class PXCMCapture : PXCMBase
    {
      /// <summary>
      /// Written unchecked because 0xD8971845 exceeds int.MaxValue, so the stored value is
      /// negative.
      /// </summary>
      public static int CUID = unchecked((int)0xD8971845);
      /** @class Device
      This class encapsulates the basic properties of capture devices.
      */
      public partial class Device : PXCMBase
      {
      /** @brief Number of caps **/
      public static int DEVCAP_LIMIT = 120;
      /// <summary>
      /// Set by the static constructor below. C# runs that constructor before any access to this
      /// field, so readers never see 0.
      /// </summary>
      public static int CUID;

      /** @enum Property 
      This enum describes the properties of IVCAM Device.
      */
      public enum Property {
        /// <summary>
        /// Plain color controls occupy 1 to 10, audio uses 100 (0x64), and depth controls use 200
        /// to 204 (0xc8 to 0xcc).
        /// </summary>
        PROPERTY_COLOR_EXPOSURE             = 0x00000001, /**< Exposure setting. */
        PROPERTY_COLOR_BRIGHTNESS           = 0x00000002, /**< Brightness setting. */
        PROPERTY_COLOR_CONTRAST             = 0x00000003, /**< Contrast setting. */
        PROPERTY_COLOR_SATURATION           = 0x00000004, /**< Saturation setting. */
        PROPERTY_COLOR_HUE                  = 0x00000005, /**< Hue setting. */
        PROPERTY_COLOR_GAMMA                = 0x00000006, /**< Display gamma setting. */
        PROPERTY_COLOR_WHITE_BALANCE        = 0x00000007, /**< White balance setting. */
        PROPERTY_COLOR_SHARPNESS            = 0x00000008, /**< Sharpness setting. */
        PROPERTY_COLOR_BACK_LIGHT_COMPENSATION = 0x00000009, /**< Back light compensation setting. */
        PROPERTY_COLOR_GAIN                 = 0x0000000a, /**< The luminance gain. */

        PROPERTY_AUDIO_MIX_LEVEL            = 0x00000064, /**< Audio mixing level setting. */

        PROPERTY_DEPTH_SATURATION_VALUE     = 0x000000c8, /**< Saturation value setting. */
        PROPERTY_DEPTH_LOW_CONFIDENCE_VALUE = 0x000000c9, /**< Confident value setting. */
        PROPERTY_DEPTH_CONFIDENCE_THRESHOLD = 0x000000ca, /**< Confidence Threshold setting. */
        PROPERTY_DEPTH_SMOOTHING            = 0x000000cb, /**< Intra-frame smoothness between pixels. */
        PROPERTY_DEPTH_UNIT                 = 0x000000cc, /**< Depth unit setting. */

        PROPERTY_CAMERA_MODEL               = 0x0000012c, /**< Returns the camera model. */
        PROPERTY_ACCELEROMETER_READING      = 0x00000bb8, /**< Returns the three axis accelerometer reading. */

        /// <summary>
        /// Color calibration values start at 1000. Each depth counterpart below is the same value
        /// plus 1000, e.g. 0x3ee (1006) and 0x7d6 (2006).
        /// </summary>
        PROPERTY_COLOR_FIELD_OF_VIEW        = 0x000003e8, /**< Returns the FOV coordinated (Horizontal, Vertical) in degree. */
        PROPERTY_COLOR_SENSOR_RANGE         = 0x000003ea, /**< Returns the sensor resolution (width, height) in pixels. */
        PROPERTY_COLOR_FOCAL_LENGTH         = 0x000003ee, /**< The camera’s characteristic length. */
        PROPERTY_COLOR_PRINCIPAL_POINT      = 0x000003f0, /**< The principal point of the camera. */

        PROPERTY_DEPTH_FIELD_OF_VIEW        = 0x000007d0, /**< Returns the FOV coordinated (Horizontal, Vertical) in degree. */
        PROPERTY_DEPTH_SENSOR_RANGE         = 0x000007d2, /**< Returns the sensor resolution (width, height) in pixels. */
        PROPERTY_DEPTH_FOCAL_LENGTH         = 0x000007d6, /**< The camera’s characteristic length. */
        PROPERTY_DEPTH_PRINCIPAL_POINT      = 0x000007d8, /**< The principal point of the camera. */

        PROPERTY_PROJECTION_SERIALIZABLE    = 0x00000bbb, /**< Returns the projection properties. */

        /// <summary>
        /// This is a lower bound, not a single value: anything of 0x04000000 or more is customized,
        /// so code that handles it needs a &gt;= test rather than an equality match.
        /// </summary>
        PROPERTY_CUSTOMIZED                 = 0x04000000 /**< 0x04000000 or greater. Customized property. */
      };
      /** @struct DeviceCap
      it contains the description for the device cap
      */
      public struct DeviceCap {
        /// <summary>
        /// An int-sized enum followed by a float makes this struct 8 bytes. DeviceCapBuffer's
        /// 960-byte size depends on that, so keep the field order and types.
        /// </summary>
        public PXCMCapture.Device.Property label; /**< The device cap */
        public float value; /**< The value of device cap */
      };
      /// @cond EXCLUDE
      static Device()
      {
        // Unchecked because 0x938401C4 exceeds int.MaxValue; the stored result is negative.
        CUID=unchecked((int)0x938401C4);
      }
      /**
      it defines the camera models
      */
      public enum CameraModel {
          CAMERA_MODEL_DS325              = 0x00100245, 
      };
      /**
      @struct StreamInfo
      This struct contains information about video/audio streams.
      */
      public struct StreamInfo
      {
        public UInt32 sidx; /**< The stream index */
        public Int32 cuid; /**< Stream class identifier */
        public PXCMImage.ImageType imageType; /**< The image type */
        /// <summary>
        /// The reserved block is part of the layout; removing or resizing it changes the size of
        /// the struct.
        /// </summary>
        public RawBlock20 reserved;
      };
      /// @endcond
        /** @fn pxcmStatus CreateStream(UInt32 sidx, Int32 cuid, out PXCMBase stream)
        This function creates a video/audio stream.
        @param[in] sidx         the stream index (0 based).
        @param[in] cuid         the stream CUID
        @param[out] stream       the output stream created.
        @return PXC_STATUS enum value
        */
      public pxcmStatus CreateStream<TT>(UInt32 sidx, int cuid, out TT stream) where TT:PXCMBase
      {
        PXCMBase stream1 = null;
        pxcmStatus sts=CreateStream(sidx,cuid,out stream1);
        // A null stream passes through as null. A non-null stream that is not of type TT throws
        // InvalidCastException, and the status is then never returned.
        stream=(TT)(object)stream1;
        return sts;
      }
    #pragma warning disable 1591
        /// <summary>
        /// These wrapper constructors take a native pointer and pass b_delete to the base
        /// unchanged. QueryInstance casts m_instance without any type check.
        /// </summary>
        internal unsafe Device(PXCBase *instance, bool b_delete):base(instance,b_delete) {}
        internal unsafe PXCCapture.Device *QueryInstance() { return (PXCCapture.Device*)m_instance; }
        public unsafe pxcmStatus CreateStream(UInt32 sidx, int cuid, out PXCMBase stream)
        {
          void* p;
          pxcStatus sts = PXCCapture.Device.CreateStream(QueryInstance(), sidx, cuid, &p);
          stream = CreateWrapper(cuid, sts, (PXCBase*)p);
          return (pxcmStatus)sts;
        }
    #pragma warning restore 1591
      }
    #pragma warning disable 1591
      internal unsafe PXCMCapture(PXCBase *instance, bool b_delete):base(instance,b_delete) {}
      internal unsafe PXCCapture *QueryInstance() { return (PXCCapture*)m_instance; }
    #pragma warning restore 1591
    /** @class VideoStream
    This class encapsulates video streams.
    It provides APIs to manage and read video streams.
    */
    public class VideoStream : PXCMBase
    {
      /// @cond EXCLUDE
      public static int CUID = unchecked((int)0x83A60463);
      public static int STREAM_LIMIT=4;
      /** @struct DataDesc
      This structure describes a device's data properties.
      A camera is expected to provide multiple video streams in different resolution and color formats,
      so that it can be operated in different use scenarios.
      */
      public struct DataDesc {
    #pragma warning disable 1591
        /// <summary>
        /// These are inline fixed-size buffers: the struct stores 256 bytes of stream descriptions
        /// and 960 bytes of device caps itself rather than referring to them.
        /// </summary>
        public StreamDescBuffer streams;
        public DeviceCapBuffer devCaps;
    #pragma warning restore 1591
        /** @var streams
        The video streams supported by the device.
        This table describes all the combinations of a stream type and its resolution and color format.
        */
        /** @var devCaps
        The video device settable and gettable properties. With default value.
        */
        public RawBlock64 reserved;
    #pragma warning disable 1591
        /** @struct StreamDesc
        This struct describes the data stream description.
        */
        public struct StreamDesc {
          /// @cond EXCLUDE
          public PXCMSizeU32 sizeMin; /**< The Minimum stream frame size */
          public PXCMSizeU32 sizeMax; /**< The Maximum stream frame size */
          /// @endcond
          public PXCMImage.ColorFormat format; /**< The supported color format */
          public PXCMImage.ImageOption options; /**< The supported image options */
          public RawBlock40 reserved;
        };
    #pragma warning restore 1591
      };
      /** @struct ProfileInfo
      This struct describes the data properties of a video stream.
      A video stream has multiple profiles. Each profile is represented by an instance of
      this structure.
      */
        /** @var imageInfo
        The image information.
        */
        /** @var frameRateMin
        The minimum suppored frame rate.
        */
        /** @var frameRateMax
        The suppored maximum frame rate.
        */
        /** @var imageOptions
        The extra image options.
        */
      public struct ProfileInfo {
    #pragma warning disable 1591
        public PXCMImage.ImageInfo imageInfo;
        public PXCMRatioU32 frameRateMin;
        public PXCMRatioU32 frameRateMax;
        public PXCMImage.ImageOption imageOptions;
        public RawBlock32 reserved;
    #pragma warning restore 1591
      };
    #pragma warning disable 1591
      internal unsafe VideoStream(PXCBase *instance, bool b_delete):base(instance,b_delete){}
      internal unsafe PXCCapture.VideoStream *QueryInstance() { return (PXCCapture.VideoStream*)m_instance; }
    #pragma warning restore 1591
      /// @endcond
    }
    /** @class AudioStream
    This class encapsulates audio streams.
    */
    public class AudioStream : PXCMBase
    {
      /// <summary>
      /// Unchecked because 0x8C951392 exceeds int.MaxValue.
      /// </summary>
      public static int CUID = unchecked((int)0x8C951392);
      /** @struct DataDesc
      This structure describes a device's data properties.
      A capture device may provide multiple audio streams in different channels and frequencies,
      so that it can be operated in different use scenarios.
      @see PXCMCapture.VideoStream.DataDesc
	    */
      /// @cond EXCLUDE
      public struct DataDesc {
    #pragma warning disable 1591
        public PXCMAudio.AudioInfo info;
        public PXCMAudio.AudioOption options;
        public RawBlock1052 reserved;
    #pragma warning restore 1591
      };
    #pragma warning disable 1591
      internal unsafe AudioStream(PXCBase *instance, bool b_delete):base(instance,b_delete){}
      internal unsafe PXCCapture.AudioStream *QueryInstance() { return (PXCCapture.AudioStream*)m_instance; }
    #pragma warning restore 1591
      /// @endcond
      /** @struct ProfileInfo
      This struct describes the data properties of an audio stream.
      An audio stream has multiple profiles. Each profile is represented by an instance of
      this structure.
      */
      public struct ProfileInfo {
    #pragma warning disable 1591
        public PXCMAudio.AudioInfo audioInfo;
        public Int32 audioOptions;
        public RawBlock28 reserved;
    #pragma warning restore 1591
      };
    };
    /** @struct DeviceInfo
    Different audio/video streams can be accessed through the same capture device.
    */
    [StructLayout(LayoutKind.Explicit,Pack=8)]
    public struct DeviceInfo
    {
    #pragma warning disable 1591
        /// <summary>
        /// The explicit offsets must add up. Each RawBlock512 spans 512 bytes, room for 256
        /// two-byte characters, so DeviceId starts at 512 and didx at 1024.
        /// </summary>
        [FieldOffset(0)] public RawBlock512 name;
        [FieldOffset(512)] public RawBlock512 DeviceId;
        [FieldOffset(1024)] public uint didx;
        [FieldOffset(1028)] public Int32 options;
        /// <summary>
        /// didx and options take 4 bytes each (at 1024 and 1028), so reserved starts at 1032. An
        /// earlier field that grows past its slot would overlap the next field.
        /// </summary>
        [FieldOffset(1032)] public RawBlock24 reserved;
    #pragma warning restore 1591
        /** @var name [256] char
        The device name. This is a null terminated string.
        */
        /** @var DeviceId [256] char
        The persistent device identifier. It is NULL or a null terminated string.
        If there is a device that is attached and detached from the computer,
        it can be identified of having the same device id.
        */
        /** @var didx uint
        This device index at the time of enumeration, 0 based.
        */
        /** @var options Int32
        Flags describing various properties of the device.
        */
    }
    }
#pragma warning restore 1591
