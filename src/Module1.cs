/*
 * Binds Win32, Winsock and C runtime functions, supplies fixed-result default behavior for
 * console-support, cooker, shader and Mac hooks, and runs C++/CLI module start-up and shutdown
 * bookkeeping. Several managed helpers sit directly on the bindings, such as moveChars and
 * moveWideChars on memmove and the two exit-list initializers on AllocHGlobal and EncodePointer.
 * initializeLanguageSupport keeps a failure message in a GCHandle slot, increments the shared
 * counter ty and turns any exception into a ModuleLoadException. onDomainUnload and onProcessExit
 * later clear that state. acquireLock and releaseLock must be paired, because only the release
 * that brings lockCount back to zero calls ags.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;
using b;

internal unsafe partial class Module1
{
    /// <summary>
    /// Progress flag for one start-up stage. FixedAddressValueType keeps this static at one address
    /// for the life of the domain, so native code can hold a pointer to it. resetFirstInitState
    /// puts it back to NotStarted.
    /// </summary>
    [FixedAddressValueType]
    internal static Progress.State firstInitState;
    
    /// <summary>
    /// Only resetDomainFlag writes this here, setting it to false; nothing in this class reads it.
    /// </summary>
    [FixedAddressValueType]
    internal static bool domainFlag;

    /// <summary>
    /// Second of four stage flags that follow the same NotStarted reset pattern;
    /// resetSecondInitState is the only writer in this class.
    /// </summary>
    [FixedAddressValueType]
    internal static Progress.State secondInitState;

    [FixedAddressValueType]
    internal static Progress.State thirdInitState;

    /// <summary>
    /// Once-only latch for onDomainUnload. Interlocked.Exchange sets it to 1, and the unload work
    /// runs only for the caller that saw 0. resetUninitialized reopens the latch.
    /// </summary>
    [FixedAddressValueType]
    internal static int uninitialized;

    /// <summary>
    /// Must be nonzero for onDomainUnload to do any work. While it holds 0, which resetInitialized
    /// writes, every unload call does nothing.
    /// </summary>
    [FixedAddressValueType]
    internal static int initialized;

    [FixedAddressValueType]
    internal static Progress.State fourthInitState;

    /// <summary>
    /// Capacity of the per-domain exit list in entries. _initatexit_app_domain sets it to 32, which
    /// matches its 256-byte buffer at 8 bytes per slot.
    /// </summary>
    [FixedAddressValueType]
    internal static ulong __exit_list_size_app_domain;

    /// <summary>
    /// Start of the per-domain exit list, stored in EncodePointer form, so it must pass through
    /// DecodePointer before being dereferenced.
    /// </summary>
    [FixedAddressValueType]
    internal static void** __onexitbegin_app_domain;

    /// <summary>
    /// End of the used part of the exit list, also encoded. Right after _initatexit_app_domain it
    /// equals the start pointer, which marks an empty list.
    /// </summary>
    [FixedAddressValueType]
    internal static void** __onexitend_app_domain;

    /// <summary>
    /// Nesting depth of acquireLock calls. It goes back to 0 only when a new lock object is
    /// created, and releaseLock calls ags when the count drops back to 0.
    /// </summary>
    [FixedAddressValueType]
    internal static int lockCount;

    /// <summary>
    /// Raw form of a GCHandle for the lock object; null means there is no handle. getLockHandle
    /// turns a non-null value back into a GCHandle, and setLockObject clears it before calling agq.
    /// </summary>
    [FixedAddressValueType]
    internal static void* lockHandle;

    /// <summary>
    /// Reverses EncodePointer. The exit-list pointers stored by the _initatexit methods can only be
    /// used after passing through this.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SuppressUnmanagedCodeSecurity]
    [SecurityCritical]
    public extern static void* DecodePointer(void* Ptr);

    /// <summary>
    /// Returns the C runtime's encoded form of a null pointer. Encoded pointers should be compared
    /// with this value rather than with a plain null.
    /// </summary>
    [DllImport("MSVCR100.dll", EntryPoint = "_encoded_null", CallingConvention = CallingConvention.Cdecl)]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SuppressUnmanagedCodeSecurity]
    [SecurityCritical]
    public extern static void* _encoded_null();

    /// <summary>
    /// Encodes a pointer with a per-process value. _initatexit_m and _initatexit_app_domain store
    /// their AllocHGlobal buffers only in this form.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SuppressUnmanagedCodeSecurity]
    [SecurityCritical]
    public extern static void* EncodePointer(void* Ptr);

    /// <summary>
    /// The @ prefix is the C# verbatim-identifier form, which allows the keyword new as a method
    /// name.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("MSVCR100.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static void* @new(ulong p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("MSVCR100.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static int __CxxQueryExceptionSize();

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("MSVCR100.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static int __CxxDetectRethrow(void* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("WS2_32.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static int WSAStartup(ushort p0, WSAData* p1);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("MSVCR100.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("WS2_32.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static uint inet_addr(sbyte* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("KERNEL32.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static void EnterCriticalSection(_RTL_CRITICAL_SECTION* p0);

    /// <summary>
    /// Converts a 16-bit value from host to network byte order. On a little-endian host, 0x1234
    /// becomes 0x3412.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("WS2_32.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static ushort htons(ushort p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("MSVCR100.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static void __CxxUnregisterExceptionObject(void* p0, int p1);

    /// <summary>
    /// Single-argument delete, used by deallocateNode and deallocateWords. The two-argument
    /// overload further down is a separate managed method with an empty body.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("MSVCR100.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static void delete(void* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("MSVCR100.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

    /// <summary>
    /// When the output size p5 is 0, the Win32 function returns the number of UTF-16 units needed
    /// instead of converting. That allows a size-first call followed by the real conversion.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("KERNEL32.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static int MultiByteToWideChar(uint p0, uint p1, sbyte* p2, int p3, char* p4, int p5);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("MSVCR100.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static void releaseArray(void* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("MSVCR100.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static _iobuf* fopen(sbyte* p0, sbyte* p1);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("MSVCR100.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static sbyte* fgets(sbyte* p0, int p1, _iobuf* p2);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("KERNEL32.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static void LeaveCriticalSection(_RTL_CRITICAL_SECTION* p0);

    /// <summary>
    /// As with the reverse conversion, an output size of 0 makes the function return the number of
    /// bytes needed without writing anything.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("KERNEL32.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static int WideCharToMultiByte(uint p0, uint p1, char* p2, int p3, sbyte* p4, int p5, sbyte* p6, int* p7);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("MSVCR100.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static int __CxxRegisterExceptionObject(void* p0, void* p1);

    /// <summary>
    /// memmove gives the correct result even when source and destination overlap. moveChars and
    /// moveWideChars both depend on this.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("MSVCR100.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static void* memmove(void* p0, void* p1, ulong p2);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("MSVCR100.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static void raiseLengthError(sbyte* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("MSVCR100.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static void raiseRangeError(sbyte* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("MSVCR100.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static std.exception* constructException(std.exception* p0, std.exception* p1);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("MSVCR100.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static std.exception* constructException(std.exception* p0, sbyte** p1);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("MSVCR100.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static void destroyException(std.exception* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("MSVCR100.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static char* _wcsdup(char* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("MSVCR100.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static long _time64(long* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("KERNEL32.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static int CloseHandle(void* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("WS2_32.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static int ioctlsocket(ulong p0, int p1, uint* p2);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("MSVCR100.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static int fclose(_iobuf* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("KERNEL32.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static void DeleteCriticalSection(_RTL_CRITICAL_SECTION* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("WS2_32.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static int connect(ulong p0, sockaddr* p1, int p2);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("WS2_32.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static int recvfrom(ulong p0, sbyte* p1, int p2, int p3, sockaddr* p4, int* p5);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("KERNEL32.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static void GetSystemInfo(_SYSTEM_INFO* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("WS2_32.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static uint ntohl(uint p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("WS2_32.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static uint htonl(uint p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("WS2_32.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static ulong WSASocketW(int p0, int p1, int p2, _WSAPROTOCOL_INFOW* p3, uint p4, uint p5);

    /// <summary>
    /// Under Winsock the first argument is ignored and kept only for compatibility, so any value
    /// works there.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("WS2_32.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static int select(int p0, fd_set* p1, fd_set* p2, fd_set* p3, timeval* p4);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("WS2_32.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static int WSAGetLastError();

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("WS2_32.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static ushort ntohs(ushort p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("KERNEL32.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static uint GetCurrentDirectoryW(uint p0, char* p1);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("KERNEL32.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static uint GetModuleFileNameW(HINSTANCE__* p0, char* p1, uint p2);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("KERNEL32.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static int GetExitCodeProcess(void* p0, uint* p1);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("WS2_32.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static int setsockopt(ulong p0, int p1, int p2, sbyte* p3, int p4);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("WS2_32.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static int sendto(ulong p0, sbyte* p1, int p2, int p3, sockaddr* p4, int p5);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("WS2_32.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static int WSACleanup();

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("WS2_32.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static int recv(ulong p0, sbyte* p1, int p2, int p3);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("WS2_32.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static int bind(ulong p0, sockaddr* p1, int p2);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("MSVCR100.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static char* _wcslwr(char* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("KERNEL32.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static void Sleep(uint p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("KERNEL32.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static void InitializeCriticalSection(_RTL_CRITICAL_SECTION* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("MSVCR100.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static _iobuf* _wfopen(char* p0, char* p1);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("WS2_32.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static int closesocket(ulong p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("KERNEL32.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static uint WaitForSingleObject(void* p0, uint p1);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("MSVCR100.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static int _wcsnicmp(char* p0, char* p1, ulong p2);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("WS2_32.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static int send(ulong p0, sbyte* p1, int p2, int p3);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("MSVCR100.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static void free(void* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("USER32.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static int MessageBoxW(HWND__* p0, char* p1, char* p2, uint p3);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("KERNEL32.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static int CreateProcessW(char* p0, char* p1, _SECURITY_ATTRIBUTES* p2, _SECURITY_ATTRIBUTES* p3, int p4, uint p5, void* p6, char* p7, _STARTUPINFOW* p8, _PROCESS_INFORMATION* p9);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("MSVCR100.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static int strncmp(sbyte* p0, sbyte* p1, ulong p2);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("MSVCR100.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static int _wcsicmp(char* p0, char* p1);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("MSVCR100.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static void orphanAll(std._Container_base0* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("WS2_32.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static int gethostname(sbyte* p0, int p1);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("KERNEL32.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static uint GetModuleFileNameA(HINSTANCE__* p0, sbyte* p1, uint p2);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("KERNEL32.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static int CreatePipe(void** p0, void** p1, _SECURITY_ATTRIBUTES* p2, uint p3);

    /// <summary>
    /// Returns 0 on success. p1 is the destination capacity in bytes, and the copy fails instead of
    /// overrunning when p3 is larger than p1.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("MSVCR100.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static int memcpy_s(void* p0, ulong p1, void* p2, ulong p3);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("KERNEL32.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static int ReadFile(void* p0, void* p1, uint p2, uint* p3, _OVERLAPPED* p4);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("MSVCR100.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static char* wcsstr(char* p0, char* p1);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("KERNEL32.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static int CreateProcessA(sbyte* p0, sbyte* p1, _SECURITY_ATTRIBUTES* p2, _SECURITY_ATTRIBUTES* p3, int p4, uint p5, void* p6, sbyte* p7, _STARTUPINFOA* p8, _PROCESS_INFORMATION* p9);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("MSVCR100.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static sbyte* strncpy(sbyte* p0, sbyte* p1, ulong p2);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("MSVCR100.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static void* memchr(void* p0, int p1, ulong p2);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("KERNEL32.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static uint GetTickCount();

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("KERNEL32.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static void OutputDebugStringW(char* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("MSVCR100.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static sbyte* strstr(sbyte* p0, sbyte* p1);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("KERNEL32.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static int SetHandleInformation(void* p0, uint p1, uint p2);

    /// <summary>
    /// Reports how many bytes are waiting in a pipe without removing them. This lets a reader check
    /// before calling ReadFile, which would otherwise block on an empty pipe.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("KERNEL32.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static int PeekNamedPipe(void* p0, void* p1, uint p2, uint* p3, uint* p4, uint* p5);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("KERNEL32.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static uint GetEnvironmentVariableW(char* p0, char* p1, uint p2);

    /// <summary>
    /// Declared without DllImport. MethodImplOptions.Unmanaged marks the body as native code rather
    /// than IL; __security_init_cookie below is declared the same way.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig)]
    internal extern static void* _getFiberPtrId();

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("MSVCR100.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static void _amsg_exit(int p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig)]
    internal extern static void __security_init_cookie();

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("MSVCR100.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static void _cexit();

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("MSVCR100.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("MSVCR100.dll", CallingConvention=CallingConvention.Cdecl, ExactSpelling=false, SetLastError=true)]
    internal extern static void terminate();

    /// <summary>
    /// Takes two pointers and does nothing. constructElement calls this on its failure path, so
    /// nothing is released there.
    /// </summary>
    internal static void delete(void* t, void* p1)
    {
    }

    /// <summary>
    /// memmove counts bytes and char is two bytes, so the count is doubled. For example, 5
    /// characters move 10 bytes.
    /// </summary>
    internal static char* moveWideChars(char* _First1, char* _First2, ulong _Count)
    {
        return ((char*)Module1.memmove((void*)_First1, (void*)_First2, (_Count * 2)));
    }

    /// <summary>
    /// Default texture-cooker hook: all five values are ignored and 0 is returned. The four-value
    /// variant below does the same.
    /// </summary>
    internal static int textureCookerDefaultA(FConsoleTextureCooker* t, uint p1, uint p2, uint p3, uint p4, uint p5)
    {
        return 0;
    }

    internal static int textureCookerDefaultB(FConsoleTextureCooker* t, uint p1, uint p2, uint p3, uint p4)
    {
        return 0;
    }

    /// <summary>
    /// Returns t itself and never reads p1, so nothing is copied from the right-hand object. The
    /// skeletal-mesh and static-mesh versions below behave the same way.
    /// </summary>
    internal static FConsoleTextureCooker* assignTextureCooker(FConsoleTextureCooker* t, FConsoleTextureCooker* p1)
    {
        FConsoleTextureCooker* t1;
        t1 = t;
        return t1;
    }

    internal static FConsoleSkeletalMeshCooker* assignSkeletalMeshCooker(FConsoleSkeletalMeshCooker* t, FConsoleSkeletalMeshCooker* p1)
    {
        FConsoleSkeletalMeshCooker* t1;
        t1 = t;
        return t1;
    }

    internal static FConsoleStaticMeshCooker* assignStaticMeshCooker(FConsoleStaticMeshCooker* t, FConsoleStaticMeshCooker* p1)
    {
        FConsoleStaticMeshCooker* t1;
        t1 = t;
        return t1;
    }

    /// <summary>
    /// Returns null whatever TargetIP holds, so callers must handle the case where no target is
    /// found.
    /// </summary>
    internal static void* getTargetFromIP(FConsoleNetworkManager* t, char* TargetIP)
    {
        return null;
    }

    /// <summary>
    /// Reinterprets the node pointer as a pointer to its first field, so the node's first field
    /// must be its link.
    /// </summary>
    internal static std.ax._Node** nodeLinkOf(std.ax._Node* _Pnode)
    {
        return ((std.ax._Node**)_Pnode);
    }

    /// <summary>
    /// Both sides are read as 64-bit words and compared as unsigned. For example, a word holding -1
    /// is read as 18446744073709551615, so it sorts after 1.
    /// </summary>
    internal static bool lessThan(std.af* t, void** _Left, void** _Right)
    {
        return ((ulong)(*((long*)_Left)) < (ulong)(*((long*)_Right)));
    }

    /// <summary>
    /// The count p2 is ignored; the node is released with the single-argument delete.
    /// </summary>
    internal static void deallocateNode(std.az* t, std.ax._Node* _Ptr, ulong p2)
    {
        Module1.delete((void*)_Ptr);
    }

    /// <summary>
    /// Runs wr on the same storage and returns t, so the call can be used in an expression.
    /// </summary>
    internal static std.y* constructIterator(std.y* t)
    {
        std.y* t1;
        Module1.wr((std.ba*)t);
        t1 = t;
        return t1;
    }

    /// <summary>
    /// Two iterators are equal when their first 8 bytes match. This is the same word that nodeOf
    /// reads as the node pointer, and nothing else is compared.
    /// </summary>
    internal static bool iteratorEquals(std.y* t, std.y* _Right)
    {
        return ((*((long*)t)) == (*((long*)_Right)));
    }

    internal static std.ax._Node* nodeOf(std.ba* t)
    {
        return (std.ax._Node*)(*((long*)t));
    }

    internal static void** addressOf(std.ap* _Val)
    {
        return ((void**)_Val);
    }

    /// <summary>
    /// Same shape as constructIterator, but runs xb on the storage instead of wr.
    /// </summary>
    internal static std.y* constructIteratorFrom(std.y* t)
    {
        std.y* t1;
        Module1.xb((std.ba*)t);
        t1 = t;
        return t1;
    }

    /// <summary>
    /// bSucceeded is set only after construction returns. If xf throws, the finally block still
    /// sees false and runs the failure path before the exception continues outward.
    /// </summary>
    internal static void constructElement(std.aw* _Alval, std.ap* _Pdest, std.at* _Src)
    {
        std.ap* _Pdest_;
        bool bSucceeded;
        _Pdest_ = _Pdest;
        bSucceeded = false;
        try
        {
            // A null destination skips construction but still counts as success, so the finally
            // block does nothing.
            if (_Pdest != null)
            {
                Module1.xf(_Pdest, _Src);
            }
            bSucceeded = true;
        }
        finally
        {
            if (!bSucceeded)
            {
                Module1.delete((void*)_Pdest_, (void*)_Pdest);
            }
        }
    }

    /// <summary>
    /// Here the byte count equals the character count, because sbyte is one byte; moveWideChars has
    /// to double its count.
    /// </summary>
    internal static sbyte* moveChars(sbyte* _First1, sbyte* _First2, ulong _Count)
    {
        return ((sbyte*)Module1.memmove((void*)_First1, (void*)_First2, _Count));
    }

    /// <summary>
    /// The FConsoleSupport defaults from here through findTargetByName ignore their arguments and
    /// return fixed values: Normal, true, false, 0 or null, or nothing for the void hooks.
    /// </summary>
    internal static void supportNoOp(FConsoleSupport* t)
    {
    }

    internal static FConsoleSupport.EDumpType getDumpType(FConsoleSupport* t, void* p1)
    {
        return FConsoleSupport.EDumpType.Normal;
    }

    internal static void setDumpType(FConsoleSupport* t, void* p1, FConsoleSupport.EDumpType p2)
    {
    }

    /// <summary>
    /// Reports success for any filter value, even though nothing is stored.
    /// </summary>
    internal static bool setCrashReportFilter(FConsoleSupport* t, void* p1, FConsoleSupport.ECrashReportFilter p2)
    {
        return true;
    }

    internal static void onTargetAction(FConsoleSupport* t, void* p1)
    {
    }

    internal static bool targetTextAction(FConsoleSupport* t, void* p1, char* p2)
    {
        return false;
    }

    internal static bool targetTwoTextFlagAction(FConsoleSupport* t, void* p1, char* p2, char* p3, bool p4)
    {
        return false;
    }

    internal static bool targetTwoTextAction(FConsoleSupport* t, void* p1, char* p2, char* p3)
    {
        return false;
    }

    internal static bool targetTwoTextActionAlt(FConsoleSupport* t, void* p1, char* p2, char* p3)
    {
        return false;
    }

    internal static int getSettingCount(FConsoleSupport* t)
    {
        return 0;
    }

    /// <summary>
    /// Returns null without writing p2, p3 or p4, so callers must not read those outputs after this
    /// call.
    /// </summary>
    internal static char* getSettingInfo(FConsoleSupport* t, int p1, bool* p2, bool* p3, void** p4)
    {
        return null;
    }

    internal static void setSettingValue(FConsoleSupport* t, int p1, char* p2, int p3)
    {
    }

    internal static void applySettingText(FConsoleSupport* t, char* p1)
    {
    }

    internal static void* findTargetByName(FConsoleSupport* t, char* p1)
    {
        return null;
    }

    /// <summary>
    /// Passes the same storage to ack under a different pointer type.
    /// </summary>
    internal static void destroyContainer(std.al* t)
    {
        Module1.ack((std.an*)t);
    }

    /// <summary>
    /// The Mac network manager and the Mac support object both report MacOSX. isPlatformAvailable
    /// and isPlatformEnabled below both return true unconditionally.
    /// </summary>
    internal static FConsoleSupport.EPlatformType getNetworkManagerPlatform(FMacNetworkManager* t)
    {
        return FConsoleSupport.EPlatformType.MacOSX;
    }

    internal static FConsoleSupport.EPlatformType getSupportPlatform(FMacSupport* t)
    {
        return FConsoleSupport.EPlatformType.MacOSX;
    }

    internal static bool isPlatformAvailable(FMacSupport* t)
    {
        return true;
    }

    internal static bool isPlatformEnabled(FMacSupport* t)
    {
        return true;
    }

    /// <summary>
    /// No symbol parser is provided for this platform, so null is returned.
    /// </summary>
    internal static FConsoleSymbolParser* getSymbolParser(FMacSupport* t)
    {
        return null;
    }

    internal static void initSkeletalMeshCooker(FMacSkeletalMeshCooker* t)
    {
    }

    internal static void initStaticMeshCooker(FMacStaticMeshCooker* t)
    {
    }

    /// <summary>
    /// The four shader hooks return false without writing to any output buffer or length pointer
    /// passed to them.
    /// </summary>
    internal static bool precompileShader(FMacShaderPrecompiler* t, sbyte* p1, sbyte* p2, bool p3, uint p4, sbyte* p5, sbyte* p6, sbyte** p7, sbyte** p8, int p9, bool p10, sbyte* p11, byte* p12, int* p13, sbyte* p14, sbyte* p15)
    {
        return false;
    }

    internal static bool preprocessShader(FMacShaderPrecompiler* t, sbyte* p1, sbyte* p2, sbyte* p3, sbyte** p4, sbyte** p5, int p6, byte* p7, int* p8, sbyte* p9)
    {
        return false;
    }

    internal static bool processShaderBinary(FMacShaderPrecompiler* t, uint* p1, byte* p2, int* p3)
    {
        return false;
    }

    internal static bool compileShaderVariant(FMacShaderPrecompiler* t, sbyte* p1, sbyte* p2, sbyte* p3, bool p4, uint p5, sbyte* p6, sbyte* p7, bool p8)
    {
        return false;
    }

    /// <summary>
    /// Returns false regardless of Handle or bWaitForReset.
    /// </summary>
    internal static bool resetTarget(FMacSupport* t, void* Handle, bool bWaitForReset)
    {
        return false;
    }

    /// <summary>
    /// Fixed at one target, which matches the single entry that getTargets writes.
    /// </summary>
    internal static int getTargetCount(FMacSupport* t)
    {
        return 1;
    }

    /// <summary>
    /// Writes a count of 1 and a zero handle into the first slot. OutTargetList must have room for
    /// at least one 8-byte entry, and the incoming value of InOutTargetListSize is not read.
    /// </summary>
    internal static void getTargets(FMacSupport* t, void** OutTargetList, int* InOutTargetListSize)
    {
        (*((int*)InOutTargetListSize)) = 1;
        (*((long*)OutTargetList)) = 0;
    }

    /// <summary>
    /// Stores a zero UTF-16 unit at OutString[0], which produces an empty null-terminated string.
    /// OutString must hold at least one char; p1 and OutLength are not read.
    /// </summary>
    internal static void getTargetText(FMacSupport* t, uint p1, char* OutString, int OutLength)
    {
        (*((short*)OutString)) = 0;
    }

    /// <summary>
    /// No sound or texture cooking is provided, so both getters return null.
    /// </summary>
    internal static FConsoleSoundCooker* getSoundCooker(FMacSupport* t)
    {
        return null;
    }

    internal static FConsoleTextureCooker* getTextureCooker(FMacSupport* t)
    {
        return null;
    }

    internal static void destroyAllocator(std.av* t)
    {
    }

    /// <summary>
    /// Every target is reported as valid.
    /// </summary>
    internal static bool isTargetValid(CTarget* t)
    {
        return true;
    }

    /// <summary>
    /// The element count p2 is ignored; the block is released with the single-argument delete.
    /// </summary>
    internal static void deallocateWords(std.dp* t, uint* _Ptr, ulong p2)
    {
        Module1.delete((void*)_Ptr);
    }

    [SecuritySafeCritical]
    [HandleProcessCorruptedStateExceptions]
    internal static bool isDllMainStateSafe()
    {
        bool result;
        // uint.MaxValue has all 32 bits set. The result is false only when
        // __native_vcclrit_reason equals that value and __native_dllmain_reason is 0 or 1. Every
        // other combination returns true.
        if (Module1.__native_dllmain_reason == uint.MaxValue)
        {
            result = true;
        }
        else if (Module1.__native_vcclrit_reason != uint.MaxValue)
        {
            result = true;
        }
        else
        {
            result = ((Module1.__native_dllmain_reason != 1) && (Module1.__native_dllmain_reason != 0));
        }
        return result;
    }

    /// <summary>
    /// Builds an exception that carries both the original load failure and the exception raised
    /// while cleaning up, so neither one is lost.
    /// </summary>
    internal static void throwNestedModuleLoadException(System.Exception innerException, System.Exception nestedException)
    {
        throw new ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
    }

    /// <summary>
    /// Both overloads throw unconditionally, so code after a call to either one is never reached.
    /// </summary>
    internal static void throwModuleLoadException(string errorMessage)
    {
        throw new ModuleLoadException(errorMessage);
    }

    internal static void throwModuleLoadException(string errorMessage, System.Exception innerException)
    {
        throw new ModuleLoadException(errorMessage, innerException);
    }

    /// <summary>
    /// Hands the handler to ModuleUninitializer._ModuleUninitializer.AddHandler.
    /// registerForUnloadEvents uses this to register onDomainUnload.
    /// </summary>
    internal static void registerModuleUninitializer(System.EventHandler handler)
    {
        ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
    }

    /// <summary>
    /// Keeps a boxed int.MaxValue alive and returns 0; cookie is not read.
    /// </summary>
    [SecuritySafeCritical]
    internal static int keepAliveCallback(void* cookie)
    {
        System.GC.KeepAlive(int.MaxValue);
        return 0;
    }

    [SecuritySafeCritical]
    internal static bool needsInitialization()
    {
        bool result;
        // Returns true in either of two cases. The first is when afi() holds and tu is false. The
        // second is when afj() holds, tx is false and the native startup state is still
        // __uninitialized.
        if (((Module1.afi() && (!Module1.tu)) || (((Module1.afj() && (!Module1.tx)) && (Module1.__native_startup_state == __enative_startup_state.__uninitialized)))))
        {
            result = true;
        }
        else
        {
            result = false;
        }
        return result;
    }

    /// <summary>
    /// Returns tw directly.
    /// </summary>
    internal static bool getInitializedFlag()
    {
        return Module1.tw;
    }

    /// <summary>
    /// First of seven reset helpers. Each one writes a single field back to 0, false or NotStarted
    /// with a plain store, without locking or Interlocked.
    /// </summary>
    internal static void resetInitialized()
    {
        Module1.initialized = 0;
    }

    internal static void resetUninitialized()
    {
        Module1.uninitialized = 0;
    }

    internal static void resetDomainFlag()
    {
        Module1.domainFlag = false;
    }

    internal static void resetFirstInitState()
    {
        Module1.firstInitState = Progress.State.NotStarted;
    }

    internal static void resetThirdInitState()
    {
        Module1.thirdInitState = Progress.State.NotStarted;
    }

    internal static void resetFourthInitState()
    {
        Module1.fourthInitState = Progress.State.NotStarted;
    }

    internal static void resetSecondInitState()
    {
        Module1.secondInitState = Progress.State.NotStarted;
    }

    /// <summary>
    /// Sets the failure text before calling afm. If afm throws, any handler that reports through
    /// getMessage names this stage.
    /// </summary>
    [SecurityCritical]
    internal static void initializeDefaultAppDomain(LanguageSupport* t)
    {
        Module1.setMessage((dv*)t, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        Module1.afm();
    }

    /// <summary>
    /// Sets the stage text first, then registers onDomainUnload. A failure during registration is
    /// therefore reported with the unload-registration message.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void registerForUnloadEvents(LanguageSupport* t)
    {
        Module1.setMessage((dv*)t, "The C++ module failed to load during registration for the unload events.\n");
        Module1.registerModuleUninitializer(new System.EventHandler(Module1.onDomainUnload));
    }

    /// <summary>
    /// Called by onDomainUnload and cleanupAfterFailure before each of them checks whether its
    /// decrement was the last one.
    /// </summary>
    [SecurityCritical]
    internal static void runAppExitCallback()
    {
        Module1._app_exit_callback();
    }

    /// <summary>
    /// Runs _exit_callback and clears tu. If ub is set, it also runs _cexit, puts the native
    /// startup state back to __uninitialized and clears ub. It then clears tx and returns 0; cookie
    /// is not read.
    /// </summary>
    [SecurityCritical]
    internal static int onProcessExit(void* cookie)
    {
        Module1._exit_callback();
        Module1.tu = false;
        if (Module1.ub)
        {
            // The state and ub are cleared only after _cexit returns, so an exception from _cexit
            // leaves both still set.
            Module1._cexit();
            Module1.__native_startup_state = __enative_startup_state.__uninitialized;
            Module1.ub = false;
        }
        Module1.tx = false;
        return 0;
    }

    /// <summary>
    /// Runs at most once per latch. The initialized check and the Exchange on uninitialized stop
    /// repeated or concurrent calls, so the shared counter is decremented only once per domain.
    /// </summary>
    [PrePrepareMethod]
    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal static void onDomainUnload(object source, System.EventArgs arguments)
    {
        if (((Module1.initialized != 0) && (System.Threading.Interlocked.Exchange(ref Module1.uninitialized, 1) == 0)))
        {
            bool last;
            // ty counts live users. For example, with ty at 2 the first unload decrements it to 1
            // and skips agd, and only the call that brings it to 0 runs agd.
            last = (System.Threading.Interlocked.Decrement(ref Module1.ty) == 0);
            Module1.runAppExitCallback();
            if (last)
            {
                Module1.agd();
            }
        }
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal static void cleanupAfterFailure(LanguageSupport* t, System.Exception innerException)
    {
        // Reverses the increment from initializeLanguageSupport, using the same last-user check as
        // onDomainUnload, after a load failure.
        try
        {
            bool last;
            last = (System.Threading.Interlocked.Decrement(ref Module1.ty) == 0);
            Module1.runAppExitCallback();
            if (last)
            {
                Module1.agd();
            }
        }
        catch (System.Exception nestedException)
        {
            // An exception raised during cleanup is wrapped together with the original failure.
            // What reaches the caller is a ModuleLoadExceptionHandlerException, not the original
            // exception.
            Module1.throwNestedModuleLoadException(innerException, nestedException);
        }
        catch
        {
            Module1.throwNestedModuleLoadException(innerException, null);
        }
    }

    /// <summary>
    /// Must run before any setMessage or getMessage on t, because it creates the GCHandle that
    /// those methods read.
    /// </summary>
    [SecurityCritical]
    internal static LanguageSupport* constructLanguageSupport(LanguageSupport* t)
    {
        LanguageSupport* t1;
        Module1.allocateMessageHandle((dv*)t);
        t1 = t;
        return t1;
    }

    /// <summary>
    /// Frees the message handle and zeroes its slot. After this, t must not be used with setMessage
    /// or getMessage.
    /// </summary>
    [SecurityCritical]
    internal static void destroyLanguageSupport(LanguageSupport* t)
    {
        Module1.freeMessageHandle((dv*)t);
    }

    /// <summary>
    /// Load sequence: set the generic failure text, increment ty, then run aga. Any exception is
    /// rethrown as a ModuleLoadException that carries whichever text the message handle holds at
    /// that moment.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal static void initializeLanguageSupport(LanguageSupport* t)
    {
        bool no_exception_thrown_ = false;
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            Module1.setMessage((dv*)t, "The C++ module failed to load.\n");
            // The increment sits in the finally block of an empty try inside a constrained region.
            // That way it cannot be cut off halfway, and no_exception_thrown_ becomes true only
            // after ty has actually been incremented.
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
            }
            finally
            {
                System.Threading.Interlocked.Increment(ref Module1.ty);
                no_exception_thrown_ = true;
            }
            Module1.aga(t);
        }
        catch (System.Exception fastfail_exception)
        {
            // Cleanup decrements ty, so it runs only when the increment above really happened.
            // Otherwise the counter would drop below the number of users.
            if (no_exception_thrown_)
            {
                Module1.cleanupAfterFailure(t, fastfail_exception);
            }
            // getMessage reads the most recent text. If a later stage replaced the generic message
            // with setMessage, the thrown exception names that stage.
            Module1.throwModuleLoadException(Module1.getMessage((dv*)t), fastfail_exception);
        }
        catch
        {
            if (no_exception_thrown_)
            {
                Module1.cleanupAfterFailure(t, null);
            }
            Module1.throwModuleLoadException(Module1.getMessage((dv*)t), null);
        }
    }

    /// <summary>
    /// GCHandle.Alloc(null) creates a normal handle with no target yet. Its IntPtr value is stored
    /// in the first 8 bytes of t, which setMessage, getMessage and freeMessageHandle later read
    /// back.
    /// </summary>
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static dv* allocateMessageHandle(dv* t)
    {
        dv* t1;
        nint handle;
        handle = ((nint)GCHandle.Alloc(null));
        (*((long*)t)) = (long)handle;
        t1 = t;
        return t1;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void freeMessageHandle(dv* t)
    {
        nint handle;
        // Rebuilds the GCHandle from the 64-bit value at the start of t. The slot must still hold
        // a live handle, so this must not run twice on the same t.
        handle = new System.IntPtr((*((long*)t)));
        GCHandle g;
        g = ((GCHandle)handle);
        g.Free();
        (*((long*)t)) = 0;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static dv* setMessage(dv* t, string errorMessage)
    {
        dv* t1;
        nint handle;
        // Replaces the target of the existing handle in place, so one handle carries whichever
        // message was set last.
        handle = new System.IntPtr((*((long*)t)));
        GCHandle gCHandle;
        gCHandle = ((GCHandle)handle);
        gCHandle.Target = errorMessage;
        t1 = t;
        return t1;
    }

    [SecuritySafeCritical]
    internal static string getMessage(dv* t)
    {
        string result;
        nint handle;
        handle = new System.IntPtr((*((long*)t)));
        GCHandle target;
        target = ((GCHandle)handle);
        // If no message has been set, the target is null and the cast returns null.
        result = ((string)target.Target);
        return result;
    }

    /// <summary>
    /// Returns the lock handle boxed as a GCHandle, or null when lockHandle is null. The ValueType
    /// return type is what lets null stand for no handle.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static System.ValueType getLockHandle()
    {
        System.ValueType result;
        if ((Module1.lockHandle != null))
        {
            nint p;
            p = new System.IntPtr(Module1.lockHandle);
            result = GCHandle.FromIntPtr(p);
        }
        else
        {
            result = null;
        }
        return result;
    }

    /// <summary>
    /// Clears the raw handle first, then passes the new object to agq.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void setLockObject(object value)
    {
        Module1.lockHandle = null;
        Module1.agq(value);
    }

    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static bool hasLockObject()
    {
        bool result;
        // The lock object exists exactly when agr returns non-null.
        if (Module1.agr() != null)
        {
            result = true;
        }
        else
        {
            result = false;
        }
        return result;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void acquireLock()
    {
        // A new lock object starts the count over. For example, the first call ever sets lockCount
        // to 0 and then increments it to 1, and a nested second call makes it 2.
        if (!Module1.hasLockObject())
        {
            Module1.setLockObject(new object());
            Module1.lockCount = 0;
        }
        Module1.lockCount++;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void releaseLock()
    {
        // Each release undoes one acquire. Only the release that brings lockCount from 1 to 0
        // calls ags, so unmatched calls leave the count off by one.
        Module1.lockCount--;
        if ((Module1.lockCount == 0))
        {
            Module1.ags();
        }
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static bool tryAcquireLock()
    {
        bool result;
        // acquireLock always increments lockCount, even when this method then returns false. Every
        // call must therefore be matched by leaveLock, which both _initatexit methods do
        // unconditionally.
        Module1.acquireLock();
        result = Module1.hasLockObject();
        return result;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void leaveLock()
    {
        Module1.releaseLock();
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static int _initatexit_m()
    {
        int result;
        result = 0;
        if (Module1.tryAcquireLock())
        {
            System.IntPtr allocation;
            // 256 bytes divided into 32 entries gives 8 bytes each, one 64-bit pointer per slot.
            // uk starts equal to uj, which marks an empty list, and both are stored in encoded
            // form.
            allocation = System.Runtime.InteropServices.Marshal.AllocHGlobal(256);
            Module1.uj = ((void**)Module1.EncodePointer(allocation.ToPointer()));
            Module1.uk = Module1.uj;
            Module1.ui = 32;
            result = 1;
        }
        Module1.leaveLock();
        return result;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static int _initatexit_app_domain()
    {
        if (Module1.tryAcquireLock())
        {
            System.IntPtr allocation;
            allocation = System.Runtime.InteropServices.Marshal.AllocHGlobal(256);
            Module1.__onexitbegin_app_domain = ((void**)Module1.EncodePointer(allocation.ToPointer()));
            Module1.__onexitend_app_domain = Module1.__onexitbegin_app_domain;
            Module1.__exit_list_size_app_domain = 32;
        }
        Module1.leaveLock();
        return 1;
    }

    [DebuggerStepThrough]
    internal static System.ModuleHandle getThisModuleHandle()
    {
        return typeof(ThisModule).Module.ModuleHandle;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static delegate*<void*> resolveMethodPointer(delegate*<void*> methodToken)
    {
        System.RuntimeMethodHandle methodHandle;
        System.IntPtr functionPointer;
        System.ModuleHandle moduleHandle;
        moduleHandle = Module1.getThisModuleHandle();
        // Only the low 32 bits survive the int cast, which is the full width of a metadata token.
        methodHandle = moduleHandle.ResolveMethodHandle(((int)(nint)methodToken));
        functionPointer = methodHandle.GetFunctionPointer();
        return ((delegate*<void*>)functionPointer.ToPointer());
    }

}
