using System;

public unsafe partial class PXCMImage : PXCMBase
{
    /// <summary>
    /// An image type fills the upper 16 bits; the colour formats of a type add low bits to it.
    /// </summary>
    [Flags]
    public enum ImageType
    {
        IMAGE_TYPE_COLOR = 0x00010000,
        IMAGE_TYPE_DEPTH = 0x00020000,
    }
    public enum ColorFormat
    {
        COLOR_FORMAT_RGB24 = ImageType.IMAGE_TYPE_COLOR + 1,
        COLOR_FORMAT_RGB32 = ImageType.IMAGE_TYPE_COLOR + 2,
        COLOR_FORMAT_DEPTH = ImageType.IMAGE_TYPE_DEPTH + 1,
    }
    [Flags]
    public enum ImageOption { }
    public struct ImageInfo
    {
        public uint width;
        public uint height;
        public ColorFormat format;
        public uint reserved;
    }
    public virtual ImageInfo info
    {
        get { ImageInfo i; PXCImage.QueryInfo(QueryInstance(), &i); return i; }
    }
    internal PXCMImage(PXCBase* instance, bool b_delete) : base(instance, b_delete) { }
    internal PXCImage* QueryInstance() { return (PXCImage*)m_instance; }
}
