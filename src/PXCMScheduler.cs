#pragma warning disable 1591

#pragma warning restore 1591

    /** @class PXCMScheduler
    The interface manages Synchronization Points (SPs) and a worker thread to execute the tasks 
    submitted by applications.
    A caller must keep a SyncPoint object alive until the
    associated asynchronous computation is completed (either successfully or not) or until the
    object is canceled.**/
    public partial class PXCMScheduler : PXCMBase
    {
      public static int CUID = (int)0x44454853;
      /** @class SyncPoint
      This interface defines a synchronization point.
      */
      public partial class SyncPoint : PXCMBase
      {
        public static int CUID = (int)0x50534853;
        /// <summary>
        /// The overloads below cast this to uint, so -1 becomes 4294967295 (0xFFFFFFFF).
        /// </summary>
        public static int TIMEOUT_INFINITE = -1;
        public static int SYNCEX_LIMIT = 64;
        /** @fn static pxcmStatus SynchronizeEx(SyncPoint* sps[]);
        This function synchronizes a list of (SyncPoint array) with INFINITE time out value.
        \param[in] sps          the pointer of the input (SyncPoint array)
        \return PXC_STATUS enum value
        */
        /** @fn static pxcmStatus SynchronizeEx(SyncPoint sps[], uint timeoutInterval);
        This function synchronizes a list of (SyncPoint array).
        \param[in] sps          the pointer of the input (SyncPoint array)
        \param[in] timeoutInterval expiration time in millisecond (ms).
        \return PXC_STATUS enum value
        */
        /** @fn static pxcmStatus SynchronizeEx(SyncPoint sps[], uint *idx, uint timeoutInterval);
        This function synchronizes a list of (SyncPoint array).
        \param[in] sps          the pointer of the input (SyncPoint array)
        \param[out] idx         index of (SyncPoint array) which causes the current timeout event.
        \param[in] timeoutInterval expiration time in millisecond (ms).
        \return PXC_STATUS enum value
        */
        public static pxcmStatus SynchronizeEx(SyncPoint[] sps)
        {
          // The cast relies on the default unchecked context; with checked arithmetic enabled,
          // converting -1 to uint throws OverflowException.
          return SynchronizeEx(sps, (uint)(TIMEOUT_INFINITE));
        }
        /// <summary>
        /// Same infinite timeout as above; idx is assigned by the three-argument overload.
        /// </summary>
        public static pxcmStatus SynchronizeEx(SyncPoint[] sps, out uint idx)
        {
          return SynchronizeEx(sps, out idx, (uint)(TIMEOUT_INFINITE));
        }
        /** @fn static void Dispose(SyncPoint sps[]);
        This function disposes a list of (SyncPoint array).
        \param[in]  sps          the pointer of the input (SyncPoint array) pointer 
        */
        public static void Dispose(SyncPoint[] sps)
        {
          // A null array throws NullReferenceException, and null entries are skipped. The array
          // still holds the disposed objects afterwards, so a second call reaches each of them
          // again.
          for (int i = 0; i < sps.Length; i++) {
            SyncPoint sp = sps[i];
            if (sp != null) sp.Dispose();
          }
        }
    #pragma warning disable 1591
        internal unsafe SyncPoint(PXCBase *instance, bool b_delete):base(instance,b_delete){}
        internal unsafe PXCScheduler.SyncPoint *QueryInstance() { return (PXCScheduler.SyncPoint*)m_instance; }
        public static pxcmStatus SynchronizeEx(SyncPoint[] sps, uint timeout)
        {
          uint idx;
          return SynchronizeEx(sps, out idx, timeout);
        }
        /// <summary>
        /// Waits on each non-null sync point, at most SYNCEX_LIMIT of them, within one timeout for
        /// them all; idx tells the one whose wait failed.
        /// </summary>
        public static unsafe pxcmStatus SynchronizeEx(SyncPoint[] sps, out uint idx, uint timeout)
        {
          long deadline = System.Environment.TickCount64 + timeout;
          idx = 0;
          for (int i = 0; i < sps.Length && i < SYNCEX_LIMIT; i++) {
            if (sps[i] == null) continue;
            uint left = timeout == uint.MaxValue ? timeout : (uint)System.Math.Max(0, deadline - System.Environment.TickCount64);
            pxcStatus sts = PXCScheduler.SyncPoint.Synchronize(sps[i].QueryInstance(), left);
            if (sts < 0) { idx = (uint)i; return (pxcmStatus)sts; }
          }
          return pxcmStatus.PXCM_STATUS_NO_ERROR;
        }
    #pragma warning restore 1591
      }
    #pragma warning disable 1591
      /// <summary>
      /// Wraps a native scheduler pointer and passes b_delete to the base unchanged. QueryInstance
      /// casts m_instance without checking its type.
      /// </summary>
      internal unsafe PXCMScheduler(PXCBase *instance, bool b_delete):base(instance,b_delete) {}
      internal unsafe PXCScheduler *QueryInstance() { return (PXCScheduler*)m_instance; }
      public unsafe pxcmStatus QueryPriority(out Priority priority) { priority = QueryInstance()->priority; return pxcmStatus.PXCM_STATUS_NO_ERROR; }
      public unsafe pxcmStatus SetPriority(Priority priority) { QueryInstance()->priority = priority; return pxcmStatus.PXCM_STATUS_NO_ERROR; }
    #pragma warning restore 1591
    /** @enum Priority
    This enum describes the priority of the async task.
    */
      public enum Priority
      {
        /// <summary>
        /// Numeric order is not priority order: NORMAL is 0, LOW is 1 and HIGH is 2, so never
        /// compare priorities with &lt; or &gt;.
        /// </summary>
        PRIORITY_LOW = 1, /**< The low priority */
        PRIORITY_NORMAL = 0, /**< The normal priority */
        PRIORITY_HIGH = 2, /**< The high priority */
      };

      /** @var priority
      The default priority of the worker thread.
      */
      /** @fn Query(out Priority priority)
      This function queries the priority of the worker thread.
      @param[out] priority   Current priority.
      @return PXC_STATUS_NO_ERROR   Successful execution.*/
      /** @fn Set(Priority priority)
      This function sets the priority of the worker thread.
      @param[in] priority   The worker thread priority.
      @return PXC_STATUS_NO_ERROR   Successful execution.*/
      public virtual Priority priority
      {
        // Every read and write goes through QueryPriority or SetPriority; this wrapper keeps no
        // cached value.
        get {
          Priority p;
          QueryPriority(out p);
          return p;
        }
        set {
          SetPriority(value);
        }
      }
    }
#pragma warning restore 1591
