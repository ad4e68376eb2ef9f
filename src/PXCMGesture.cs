public unsafe partial class PXCMGesture : PXCMBase
{
    public struct ProfileInfo { }
    public struct Gesture { }
    public struct Alert { }
    internal PXCMGesture(PXCBase* instance, bool b_delete) : base(instance, b_delete) { }
    /// <summary>
    /// Hands back the held pointer unchanged; it is null after Dispose, which clears m_instance.
    /// </summary>
    internal PXCGesture* QueryInstance() { return (PXCGesture*)m_instance; }
}
