/*
 * Runs registered EventHandler callbacks once the current AppDomain unloads or the process exits.
 * The static constructor builds the shared lock and the single instance. That instance's
 * constructor subscribes SingletonDomainUnload to both DomainUnload and ProcessExit. AddHandler
 * pushes callbacks under the lock, and SingletonDomainUnload invokes them under the same lock,
 * newest first, because Stack enumeration starts at the top.
 */
namespace CrtImplementationDetails
{
	using System;
	using System.Collections;
	using System.Runtime.CompilerServices;
	using System.Runtime.ConstrainedExecution;
	using System.Runtime.ExceptionServices;
	using System.Runtime.Versioning;
	using System.Security;
	using System.Security.Permissions;
	using System.Threading;
	using System.Windows;
    internal class ModuleUninitializer : Stack
    {
        static private object @lock;
        static internal ModuleUninitializer _ModuleUninitializer;
       
        /// <summary>
        /// PrepareDelegate readies the handler ahead of time so it can run on the constrained
        /// shutdown path. fLockTaken lets the finally block release the lock only if Monitor.Enter
        /// actually took it.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        internal void AddHandler(System.EventHandler handler) {
            bool fLockTaken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try {
                RuntimeHelpers.PrepareConstrainedRegions();
                Monitor.Enter(@lock, ref fLockTaken);
                RuntimeHelpers.PrepareDelegate(handler);
                this.Push(handler);
            }
            finally {
                if (fLockTaken)
                {
                    Monitor.Exit(@lock);
                }
            }
        }
        [System.Security.SecurityCritical]
        static ModuleUninitializer()
        {
            @lock = new Object();
            _ModuleUninitializer = new ModuleUninitializer();
	    }

        [System.Security.SecuritySafeCritical]
        private ModuleUninitializer()
        {
            EventHandler handler = new EventHandler(SingletonDomainUnload);
            AppDomain domain = AppDomain.CurrentDomain;
            domain.DomainUnload += handler;
            domain.ProcessExit += handler;
        }



        [System.Security.SecurityCritical]
        [PrePrepareMethod]
        void SingletonDomainUnload(Object source, EventArgs arguments)
        {
            bool fLockTaken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try {
                RuntimeHelpers.PrepareConstrainedRegions();
                Monitor.Enter(@lock, ref fLockTaken);
                // An exception thrown by one handler ends the loop, so handlers pushed earlier do
                // not run; the finally block still releases the lock.
                foreach (EventHandler handler in this)
                {
                    handler(source, arguments);
                }
            }
            finally {
                if (fLockTaken)
                {
                    Monitor.Exit(@lock);
                }
            }
        }

    }
}
