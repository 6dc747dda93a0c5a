/*
 * Holds two low-level helpers. DatasetPtr.Transfer moves a four-byte handle from one slot to
 * another and clears the source, so one slot owns it at a time. ModuleUninitializer is a single
 * stack of cleanup handlers, created by its static constructor and hooked to the app domain's
 * DomainUnload and ProcessExit events. AddHandler pushes under a lock, and the unload handler runs
 * every pushed handler under the same lock, newest first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Security;
using System.Threading;
namespace std
{
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    [NativeCppClass]
    internal struct DatasetPtr
    {

        [SpecialName]

        unsafe public static void Transfer(std.DatasetPtr* target, std.DatasetPtr* source)
        {

            // Reading before writing keeps Transfer(p, p) intact: num takes the value, the slot is
            // zeroed, then num is written back.
            int num = *(int*)source;

            *(int*)source = 0;

            *(int*)target = num;
        }
    }

}
namespace ModuleSupport
{
    internal class ModuleUninitializer : Stack
    {

        private static object @lock;

        internal static ModuleUninitializer _ModuleUninitializer;



        [SecuritySafeCritical]

        internal void AddHandler(EventHandler handler)
        {

            bool flag = false;

            RuntimeHelpers.PrepareConstrainedRegions();


            try
            {

                RuntimeHelpers.PrepareConstrainedRegions();

                // flag turns true only once the lock is held, so the finally releases the lock
                // only in that case.
                Monitor.Enter(@lock, ref flag);

                RuntimeHelpers.PrepareDelegate(handler);

                base.Push(handler);


            }

            finally
            {

                if (flag)
                {

                    Monitor.Exit(@lock);

                }

            }

        }



        [SecurityCritical]

        static ModuleUninitializer()
        {

            // The lock is created before the singleton, so AddHandler never finds it null.
            ModuleUninitializer.@lock = new object();

            ModuleUninitializer._ModuleUninitializer = new ModuleUninitializer();


        }



        [SecuritySafeCritical]

        private ModuleUninitializer()
        {

            EventHandler value = new EventHandler(this.SingletonDomainUnload);

            AppDomain.CurrentDomain.DomainUnload += value;

            AppDomain.CurrentDomain.ProcessExit += value;


        }



        [PrePrepareMethod, SecurityCritical]

        private void SingletonDomainUnload(object source, EventArgs arguments)
        {

            bool flag = false;

            RuntimeHelpers.PrepareConstrainedRegions();


            try
            {

                RuntimeHelpers.PrepareConstrainedRegions();

                Monitor.Enter(@lock, ref flag);

                IEnumerator enumerator = base.GetEnumerator();


                try
                {

                    // A Stack enumerates newest first, so handlers run in reverse order of
                    // AddHandler; one that throws ends the loop, and the finally blocks still
                    // dispose the enumerator and release the lock.
                    while (enumerator.MoveNext())
                    {

                        ((EventHandler)enumerator.Current)(source, arguments);


                    }


                }

                finally
                {

                    IDisposable disposable = enumerator as IDisposable;

                    if (disposable != null)
                    {

                        disposable.Dispose();


                    }


                }


            }

            finally
            {

                if (flag)
                {

                    Monitor.Exit(@lock);

                }

            }

        }

    }
}
