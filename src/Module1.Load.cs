using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using b;

internal unsafe partial class Module1
{
    /// <summary>
    /// How many loads are live. The unload that brings it to 0 runs agd.
    /// </summary>
    [FixedAddressValueType]
    internal static int ty;

    /// <summary>
    /// tu: the process-wide part is set up. tx: the native part is set up. ub: the native part
    /// was set up by this module's load, so onProcessExit has to take it down. tw: the module's
    /// load in this process is done.
    /// </summary>
    [FixedAddressValueType]
    internal static bool tu;

    [FixedAddressValueType]
    internal static bool tx;

    [FixedAddressValueType]
    internal static bool ub;

    [FixedAddressValueType]
    internal static bool tw;

    [FixedAddressValueType]
    internal static __enative_startup_state __native_startup_state;

    /// <summary>
    /// The process exit list, kept like the domain's: ui entries of room, uj its encoded begin and
    /// uk its encoded end.
    /// </summary>
    [FixedAddressValueType]
    internal static ulong ui;

    [FixedAddressValueType]
    internal static void** uj;

    [FixedAddressValueType]
    internal static void** uk;

    /// <summary>
    /// The DllMain call under way, uint.MaxValue when there is none. No DllMain runs this module,
    /// so they stay at that value.
    /// </summary>
    [FixedAddressValueType]
    internal static uint __native_dllmain_reason = uint.MaxValue;

    [FixedAddressValueType]
    internal static uint __native_vcclrit_reason = uint.MaxValue;

    /// <summary>
    /// The module's start: the first use of Module1 loads it, as loading the library does.
    /// </summary>
    [SecuritySafeCritical]
    static Module1()
    {
        LanguageSupport languageSupport;
        Module1.constructLanguageSupport(&languageSupport);
        try
        {
            Module1.initializeLanguageSupport(&languageSupport);
        }
        finally
        {
            Module1.destroyLanguageSupport(&languageSupport);
        }
    }

    [SecurityCritical]
    internal static void aga(LanguageSupport* t)
    {
        Module1.initializeDefaultAppDomain(t);
        // The domain's exit list exists before the unload handler that runs it is registered.
        Module1.thirdInitState = Progress.State.Started;
        Module1._initatexit_app_domain();
        Module1.thirdInitState = Progress.State.Completed;
        Module1.fourthInitState = Progress.State.Started;
        Module1.registerForUnloadEvents(t);
        Module1.fourthInitState = Progress.State.Completed;
        Module1.initialized = 1;
    }

    internal static bool afi()
    {
        // The module keeps a process exit list, its process-wide part.
        return true;
    }

    internal static bool afj()
    {
        // The module has a native part, taken down by _cexit at process exit.
        return true;
    }

    [SecurityCritical]
    internal static void afm()
    {
        if (Module1.needsInitialization())
        {
            if (Module1.afi() && (!Module1.tu))
            {
                Module1.firstInitState = Progress.State.Started;
                Module1._initatexit_m();
                Module1.tu = true;
                Module1.firstInitState = Progress.State.Completed;
            }
            if (Module1.afj() && (!Module1.tx))
            {
                Module1.secondInitState = Progress.State.Started;
                // Only a native part that nobody set up yet becomes this module's to take down.
                if (Module1.__native_startup_state == __enative_startup_state.__uninitialized)
                {
                    Module1.__native_startup_state = __enative_startup_state.__initialized;
                    Module1.ub = true;
                }
                Module1.tx = true;
                Module1.secondInitState = Progress.State.Completed;
            }
            Module1.tw = true;
        }
    }

    [SecurityCritical]
    internal static void agd()
    {
        Module1.onProcessExit(null);
    }

    [SecurityCritical]
    internal static void _app_exit_callback()
    {
        Module1.runExitList(ref Module1.__onexitbegin_app_domain, ref Module1.__onexitend_app_domain);
    }

    [SecurityCritical]
    internal static void _exit_callback()
    {
        Module1.runExitList(ref Module1.uj, ref Module1.uk);
    }

    /// <summary>
    /// Calls each entry of an exit list, the last added first, then frees the list and leaves begin
    /// and end equal, so it reads empty. begin, end and the entries are kept encoded.
    /// </summary>
    [SecurityCritical]
    internal static void runExitList(ref void** begin, ref void** end)
    {
        void** first;
        void** last;
        void* entry;
        // A list that was never set up has nothing to run or free.
        if (begin == null)
        {
            return;
        }
        first = (void**)Module1.DecodePointer((void*)begin);
        last = (void**)Module1.DecodePointer((void*)end);
        while (last > first)
        {
            last--;
            // The shorter end is stored before the call, so an entry that throws is not run again.
            end = (void**)Module1.EncodePointer((void*)last);
            entry = Module1.DecodePointer((*last));
            ((delegate*<void>)entry)();
        }
        Marshal.FreeHGlobal(new System.IntPtr((void*)first));
        begin = (void**)Module1._encoded_null();
        end = begin;
    }

    [SecurityCritical]
    internal static void agq(object value)
    {
        GCHandle handle;
        handle = GCHandle.Alloc(value);
        Module1.lockHandle = GCHandle.ToIntPtr(handle).ToPointer();
    }

    [SecurityCritical]
    internal static object agr()
    {
        System.ValueType handle;
        object result;
        handle = Module1.getLockHandle();
        result = ((handle != null) ? ((GCHandle)handle).Target : null);
        return result;
    }

    [SecurityCritical]
    internal static void ags()
    {
        System.ValueType handle;
        handle = Module1.getLockHandle();
        if (handle != null)
        {
            ((GCHandle)handle).Free();
            Module1.lockHandle = null;
        }
    }
}
