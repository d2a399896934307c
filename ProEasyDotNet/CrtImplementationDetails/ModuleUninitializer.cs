/*
 * Keeps one process-wide stack of EventHandler callbacks and runs them when the current AppDomain
 * unloads or the process exits. The static constructor creates the lock and the single instance,
 * and that instance subscribes one method to both events. AddHandler pushes callbacks under the
 * shared lock, and the unload method walks the stack under the same lock, so the two never
 * interleave.
 */
using System.Security;
using System.Security.Permissions;
using System;
using System.Reflection.Emit;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;

namespace CrtImplementationDetails
{
    internal class ModuleUninitializer : Stack
    {
        // Fields
        private static object _lock;
        internal static ModuleUninitializer _ModuleUninitializer;

        // Methods
        [System.Security.SecurityCritical]
        static ModuleUninitializer()
        {
            _lock = new object();
            _ModuleUninitializer = new ModuleUninitializer();
        }

        [System.Security.SecuritySafeCritical]
        ModuleUninitializer()
        {
            EventHandler handler = new EventHandler(this.SingletonDomainUnload);
            AppDomain.CurrentDomain.DomainUnload += handler;
            AppDomain.CurrentDomain.ProcessExit += handler;
        }

        [System.Security.SecuritySafeCritical]
        internal void AddHandler(System.EventHandler handler)
        {
            lock (ModuleUninitializer._lock)
            {
                // Prepares the delegate's target ahead of time, so that it is ready when shutdown
                // later invokes it.
                RuntimeHelpers.PrepareDelegate(handler);
                this.Push(handler);
            }
        }

        [SecurityCritical, PrePrepareMethod]
        private void SingletonDomainUnload(object source, EventArgs arguments)
        {
            lock (ModuleUninitializer._lock)
            {
                IEnumerator enumerator = base.GetEnumerator();
                try
                {
                    // A Stack enumerates from its top, so the handler added last runs first, in
                    // reverse order of registration.
                    while (enumerator.MoveNext())
                    {
                        ((EventHandler)enumerator.Current)(source, arguments);
                    }
                }
                finally
                {
                    IDisposable disposable;
                    if ((disposable = enumerator as IDisposable) != null)
                    {
                        disposable.Dispose();
                    }
                }
            }
        }
    }
}
