#pragma warning disable 1591

#pragma warning restore 1591

    /** @class PXCMProjection
    This interface defines the methods to support 2D to 3D conversions and vice versa.
    Use PXCMSession.CreateImpl to create this instance and set DesiredCUID to PXCMProjection.CUID.
    for input parameter.
    This class provides the depth-to-color and depth-to-3d coordinates conversion support,
    which can be used to create color and depth mapping tables.
    */
    public class PXCMProjection : PXCMBase
    {
      /// <summary>
      /// Below 0x80000000, so this fits in an int without unchecked, unlike the capture
      /// identifiers.
      /// </summary>
      public static int CUID = (int)0x494A8537;
    #pragma warning disable 1591
      internal unsafe PXCMProjection(PXCBase *instance, bool b_delete):base(instance,b_delete) {}
      /// <summary>
      /// Casts m_instance to the native projection type without any check; it is whatever pointer
      /// the constructor received.
      /// </summary>
      internal unsafe PXCProjection *QueryInstance() { return (PXCProjection*)m_instance; }
    #pragma warning restore 1591
    }
#pragma warning restore 1591
