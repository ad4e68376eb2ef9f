public unsafe partial class PXCMSession : PXCMBase
{
    internal PXCMSession(PXCBase* instance, bool b_delete) : base(instance, b_delete) { }
    internal PXCSession* QueryInstance() { return (PXCSession*)m_instance; }

    /// <summary>Creates the runtime's implementation of class cuid on this session.</summary>
    public pxcmStatus CreateImpl(int cuid, out PXCMBase instance)
    {
        PXCBase* p;
        pxcStatus sts = PXCSession.CreateImpl(QueryInstance(), cuid, &p);
        // CreateWrapper gives null on a negative status or a null pointer, so instance is null
        // whenever the creation fails.
        instance = CreateWrapper(cuid, sts, p);
        return (pxcmStatus)sts;
    }

    public pxcmStatus CreateImpl<TT>(int cuid, out TT instance) where TT : PXCMBase
    {
        PXCMBase base_instance = null;
        pxcmStatus status = CreateImpl(cuid, out base_instance);
        // A wrapper of a class other than TT throws InvalidCastException here; a null one casts to
        // null.
        instance = (TT)base_instance;
        return status;
    }
}
