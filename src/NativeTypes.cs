// Types that appear only in the signatures of Module1's native declarations. Nothing here reads
// their fields, so they are opaque.

internal struct WSAData { }
internal struct _s__ThrowInfo { }
internal struct _RTL_CRITICAL_SECTION { }
internal struct _iobuf { }
internal struct HINSTANCE__ { }
internal struct HWND__ { }
internal struct _SECURITY_ATTRIBUTES { }
internal struct _STARTUPINFOW { }
internal struct _STARTUPINFOA { }
internal struct _PROCESS_INFORMATION { }
internal struct _OVERLAPPED { }
internal struct _EXCEPTION_POINTERS { }
internal struct sockaddr { }
internal struct fd_set { }
internal struct timeval { }
internal struct _WSAPROTOCOL_INFOW { }
internal struct _SYSTEM_INFO { }

/// <summary>
/// How far the module's native part has come: needsInitialization looks for __uninitialized, and
/// onProcessExit puts it back there.
/// </summary>
internal enum __enative_startup_state
{
    __uninitialized,
    __initialized
}

namespace std
{
    internal struct exception { }
    internal struct _Container_base0 { }
}
