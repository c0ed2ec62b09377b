/*
 * Declares P/Invoke bindings to two native libraries, fenroTix.dll and eWeb.dll, and adds managed
 * helpers around them. Module1 holds the raw entry points, a one-time prelink, ASCII conversion
 * for the sbyte* string parameters, and CheckResult, which turns negative eWeb-style codes into
 * exceptions. Engine has its own install step and a separate CheckError with different rules for
 * what counts as failure. A native result block is held by ResultData until Dispose frees it, and
 * failures surface as FenroTixException carrying an ErrorCode.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Security;
using System.Text;
/// <summary>
/// Static-only holder for the native entry points and helpers; unsafe because every binding passes
/// raw pointers rather than marshalled strings or arrays.
/// </summary>
internal unsafe class Module1
{
    /// <summary>
    /// Every import here uses StdCall, ANSI and SetLastError=true, so Marshal.GetLastWin32Error can
    /// be read after any call. PreserveSig keeps the integer return as a plain value instead of
    /// turning it into an exception, which is why results go through CheckResult or CheckError by
    /// hand.
    /// </summary>
    [DllImport("fenroTix.dll", EntryPoint="fenroTix_InstallEngineFrom", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.StdCall, SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern  uint fenroTix_InstallEngineFrom(HINSTANCE__* p0);

    /// <summary>
    /// The fenroTix functions return uint or ushort and take ushort sizes, while their eWeb
    /// counterparts return int and take int sizes; keep these widths when adding or changing calls.
    /// </summary>
    [DllImport("fenroTix.dll", EntryPoint="fenroTix_WebStoreURL", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.StdCall, SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern  ushort fenroTix_WebStoreURL(sbyte* p0, sbyte* p1, sbyte* p2, ushort p3);

    [DllImport("fenroTix.dll", EntryPoint="fenroTix_ValidateActivation", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.StdCall, SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern  uint fenroTix_ValidateActivation(sbyte* p0, sbyte* p1, sbyte* p2);

    [DllImport("fenroTix.dll", EntryPoint="fenroTix_ManualActivateSerialNumber", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.StdCall, SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern  uint fenroTix_ManualActivateSerialNumber(sbyte* p0, sbyte* p1, sbyte* p2, sbyte* p3, sbyte* p4);

    [DllImport("fenroTix.dll", EntryPoint="fenroTix_ActivateSerialNumber", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.StdCall, SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern  uint fenroTix_ActivateSerialNumber(sbyte* p0, sbyte* p1, sbyte* p2, ushort p3);

    [DllImport("fenroTix.dll", EntryPoint="fenroTix_SilentCheckForUpdate", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.StdCall, SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern  uint fenroTix_SilentCheckForUpdate(sbyte* p0, sbyte* p1, sbyte* p2, ushort p3, sbyte* p4);

    /// <summary>
    /// fenroTix_CheckForUpdate, fenroTix_Reinstall and fenroTix_Purchase each end in a void** out
    /// parameter, so the native side writes a pointer back through it rather than returning one.
    /// </summary>
    [DllImport("fenroTix.dll", EntryPoint="fenroTix_CheckForUpdate", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.StdCall, SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern  uint fenroTix_CheckForUpdate(sbyte* p0, sbyte* p1, sbyte* p2, sbyte* p3, sbyte* p4, sbyte* p5, ushort p6, sbyte* p7, sbyte* p8, sbyte* p9, sbyte* p10, sbyte* p11, void** p12);

    [DllImport("fenroTix.dll", EntryPoint="fenroTix_Reinstall", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.StdCall, SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern  uint fenroTix_Reinstall(sbyte* p0, sbyte* p1, sbyte* p2, sbyte* p3, sbyte* p4, sbyte* p5, ushort p6, sbyte* p7, sbyte* p8, void** p9);

    [DllImport("fenroTix.dll", EntryPoint="fenroTix_Purchase", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.StdCall, SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern  uint fenroTix_Purchase(sbyte* p0, sbyte* p1, sbyte* p2, sbyte* p3, sbyte* p4, sbyte* p5, ushort p6, sbyte* p7, sbyte* p8, sbyte* p9, sbyte* p10, sbyte* p11, void** p12);

    /// <summary>
    /// The void* taken here is the same pointer type ResultData holds in pResult and passes here on
    /// release.
    /// </summary>
    [DllImport("fenroTix.dll", EntryPoint="fenroTix_DeleteResultData", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.StdCall, SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern  void fenroTix_DeleteResultData(void* p0);

    /// <summary>
    /// The three Index functions take a void* block first and return a ushort; the sbyte**
    /// parameters let the native side write string pointers back.
    /// </summary>
    [DllImport("fenroTix.dll", EntryPoint="fenroTix_IndexFileLocationData", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.StdCall, SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern  ushort fenroTix_IndexFileLocationData(void* p0, sbyte** p1, sbyte** p2, ushort p3);

    [DllImport("fenroTix.dll", EntryPoint="fenroTix_IndexShoppingCartData", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.StdCall, SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern  ushort fenroTix_IndexShoppingCartData(void* p0, sbyte** p1, sbyte** p2, ushort p3);

    [DllImport("fenroTix.dll", EntryPoint="fenroTix_IndexSerialNumberData", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.StdCall, SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern  ushort fenroTix_IndexSerialNumberData(void* p0, sbyte** p1, sbyte** p2, sbyte** p3, ushort p4);

    [DllImport("eWeb.dll", EntryPoint="eWeb_WebStoreURL", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.StdCall, SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern  int eWeb_WebStoreURL(sbyte* p0, sbyte* p1, sbyte* p2, int p3);

    [DllImport("eWeb.dll", EntryPoint="eWeb_ManualActivateSerialNumber", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.StdCall, SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern  int eWeb_ManualActivateSerialNumber(sbyte* p0, sbyte* p1, sbyte* p2, sbyte* p3, sbyte* p4);

    [DllImport("eWeb.dll", EntryPoint="eWeb_ValidateActivation", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.StdCall, SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern  int eWeb_ValidateActivation(sbyte* p0, sbyte* p1, sbyte* p2);

    [DllImport("eWeb.dll", EntryPoint="eWeb_ActivateSerialNumber", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.StdCall, SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern  int eWeb_ActivateSerialNumber(sbyte* p0, sbyte* p1, sbyte* p2, int p3);

    [DllImport("eWeb.dll", EntryPoint="eWeb_SilentCheckForUpdate", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.StdCall, SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern  int eWeb_SilentCheckForUpdate(sbyte* p0, sbyte* p1, sbyte* p2, int p3, sbyte* p4);

    [DllImport("eWeb.dll", EntryPoint="eWeb_CheckForUpdateEx", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.StdCall, SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern  int eWeb_CheckForUpdateEx(sbyte* p0, sbyte* p1, sbyte* p2, byte* p3, byte** p4);

    [DllImport("eWeb.dll", EntryPoint="eWeb_CheckForUpdate", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.StdCall, SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern  int eWeb_CheckForUpdate(sbyte* p0, sbyte* p1, sbyte* p2, sbyte* p3, sbyte* p4, sbyte* p5, sbyte* p6, sbyte* p7, sbyte* p8, byte** p9);

    [DllImport("eWeb.dll", EntryPoint="eWeb_PurchaseEx", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.StdCall, SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern  int eWeb_PurchaseEx(sbyte* p0, sbyte* p1, sbyte* p2, byte* p3, byte** p4);

    [DllImport("eWeb.dll", EntryPoint="eWeb_Purchase", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.StdCall, SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern  int eWeb_Purchase(sbyte* p0, sbyte* p1, sbyte* p2, sbyte* p3, sbyte* p4, sbyte* p5, sbyte* p6, sbyte* p7, sbyte* p8, byte** p9);

    [DllImport("eWeb.dll", EntryPoint="eWeb_IsSystemCompatible", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.StdCall, SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern  int eWeb_IsSystemCompatible();

    [DllImport("eWeb.dll", EntryPoint="eWeb_AddPrefillData", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.StdCall, SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern  int eWeb_AddPrefillData(byte* p0, sbyte* p1, sbyte* p2);

    [DllImport("eWeb.dll", EntryPoint="eWeb_DisposePrefillData", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.StdCall, SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern  void eWeb_DisposePrefillData(byte* p0);

    /// <summary>
    /// By signature, the byte* returned here is the handle type that eWeb_AddPrefillData takes
    /// first and eWeb_DisposePrefillData releases.
    /// </summary>
    [DllImport("eWeb.dll", EntryPoint="eWeb_NewPrefillData", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.StdCall, SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern  byte* eWeb_NewPrefillData();

    [DllImport("eWeb.dll", EntryPoint="eWeb_DisposeResultData", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.StdCall, SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern  void eWeb_DisposeResultData(byte* p0);

    [DllImport("eWeb.dll", EntryPoint="eWeb_GetOrderItemByIndex", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.StdCall, SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern  int eWeb_GetOrderItemByIndex(byte* p0, ushort p1, sbyte* p2, sbyte* p3, sbyte* p4, sbyte* p5, sbyte* p6, sbyte* p7, sbyte* p8, sbyte* p9, sbyte* p10);

    [DllImport("eWeb.dll", EntryPoint="eWeb_IndexGetResultDataValue", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.StdCall, SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern  int eWeb_IndexGetResultDataValue(byte* p0, sbyte* p1, sbyte* p2, ushort p3, sbyte* p4, ushort p5);

    [DllImport("eWeb.dll", EntryPoint="eWeb_GetResultDataValue", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.StdCall, SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern  int eWeb_GetResultDataValue(byte* p0, sbyte* p1, sbyte* p2, ushort p3);

    /// <summary>
    /// Writes a length through the ushort* p2, the same width as the size parameter of
    /// eWeb_GetResultDataValue.
    /// </summary>
    [DllImport("eWeb.dll", EntryPoint="eWeb_GetResultDataValueLength", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.StdCall, SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern  int eWeb_GetResultDataValueLength(byte* p0, sbyte* p1, ushort* p2);

    [DllImport("eWeb.dll", EntryPoint="eWeb_InstallEngineFromResource", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.StdCall, SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern  int eWeb_InstallEngineFromResource(HINSTANCE__* p0, int p1, sbyte* p2);

    /// <summary>
    /// Set only after PrelinkAll returns, so if a DLL is missing the exception leaves it false and
    /// the next AssureLoad tries again.
    /// </summary>
    static bool loaded;

    /// <summary>
    /// Loads fenroTix.dll and eWeb.dll and binds every entry point above, once per process, so a
    /// missing engine shows at the first public call instead of in the middle of one.
    /// </summary>
    internal static void AssureLoad()
    {
        if (!loaded)
        {
            // PrelinkAll resolves every DllImport method on Module1 at once and throws if a
            // library or entry point cannot be found.
            Marshal.PrelinkAll(typeof(Module1));
            loaded = true;
        }
    }

    /// <summary>
    /// Converts with Encoding.ASCII, one byte per character, with characters outside ASCII becoming
    /// '?'; the array has no terminating zero byte. For example, "ab" gives {97, 98} of length 2,
    /// and null gives null.
    /// </summary>
    internal static byte[] GetChars(string str)
    {
        if (str != null)
        {
            return Encoding.ASCII.GetBytes(str);
        }
        return null;
    }

    /// <summary>
    /// Zero and positive codes return silently, and so do the three negative codes listed in the
    /// condition; only other negative values throw.
    /// </summary>
    internal static void CheckResult(int result)
    {
        if ((result < 0) && ((result != -536870908) && ((result != -536543232) && (result != -536543220))))
        {
            // A negative code with bit 0x20000000 set becomes an FenroTixException. Every other
            // negative code becomes a Win32Exception that carries the raw value.
            if (((long)result & 536870912u) != 0u)
            {
                throw new fenroTix.FenroTixException((int)result);
            }
            throw new Win32Exception(result);
        }
    }
}

/// <summary>
/// The native module handle type, used only as a pointer.
/// </summary>
internal struct HINSTANCE__
{
    int unused;
}

namespace fenroTix
{
    /// <summary>
    /// Owns one native result block and releases it through fenroTix_DeleteResultData. Once the
    /// block is freed the pointer is null, so calling Dispose again does nothing.
    /// </summary>
    public unsafe class ResultData : IDisposable
    {
        /// <summary>
        /// Internal so other code in the assembly can pass the block to the native Index functions;
        /// it is null once the block has been released.
        /// </summary>
        internal void* pResult;
        internal ResultData(void* val)
        {
            // The field is assigned before the null check, but a null argument throws, so
            // construction fails and no instance ever exists with a null block.
            this.pResult = val;
            if (val == null)
            {
                throw new ArgumentNullException();
            }
        }

        /// <summary>
        /// Does the same release as Dispose(true): frees a non-null block, then clears the pointer
        /// so a second call does nothing.
        /// </summary>
        private void ReleaseResult()
        {
            void* ptr = pResult;
            if (ptr != null)
            {
                Module1.fenroTix_DeleteResultData(ptr);
            }
            pResult = null;
        }

        /// <summary>
        /// With disposing false nothing is released, so the native block is freed only through the
        /// public Dispose.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                void* ptr = pResult;
                if (ptr != null)
                {
                    Module1.fenroTix_DeleteResultData(ptr);
                }
                pResult = null;
            }
        }

        /// <summary>
        /// Standard dispose pattern; SuppressFinalize tells the runtime not to run a finalizer for
        /// this object after it has been disposed.
        /// </summary>
        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }
    }
    /// <summary>
    /// Holds process-wide install state in a static field, so every Engine instance shares it and
    /// the constructor does no work.
    /// </summary>
    public class Engine
    {
        /// <summary>
        /// Becomes true only after a successful install, so a failed attempt is retried on the next
        /// InstallEngine call.
        /// </summary>
        internal static bool initialized = false;

        public Engine()
        {
        }

        /// <summary>
        /// Unlike Module1.CheckResult, which tests for negative codes, this treats 0, 3 and 4 as
        /// success. For example, 3 returns, while 1, 2, 5 and -1 all throw FenroTixException.
        /// </summary>
        internal static void CheckError(int result)
        {
            if (result != 0)
            {
                if (result <= 2 || result > 4)
                {
                    throw new FenroTixException(result);
                }
            }
        }

        /// <summary>
        /// Same ASCII conversion as Module1.GetChars: no terminating zero byte, '?' for characters
        /// outside ASCII, and null in gives null out.
        /// </summary>
        internal static byte[] GetChars(string str)
        {
            if (str != null)
            {
                return Encoding.ASCII.GetBytes(str);
            }
            return null;
        }

        /// <summary>
        /// Runs the native install at most once per process while it keeps succeeding; the first
        /// call that succeeds sets initialized and later calls return at once.
        /// </summary>
        internal static unsafe void InstallEngine()
        {
            if (!initialized)
            {
                // Passes the native module handle of this assembly's manifest module, obtained
                // with Marshal.GetHINSTANCE. A return of 1 is treated as failure and any other
                // value as success.
                if (Module1.fenroTix_InstallEngineFrom((HINSTANCE__*)(void*)(IntPtr)System.Runtime.InteropServices.Marshal.GetHINSTANCE(typeof(Engine).Assembly.ManifestModule)) != 1u)
                {
                    initialized = true;
                }
                else
                {
                    // initialized stays false on this path, so the exception carries code 1 and a
                    // later call will try the install again.
                    throw new FenroTixException(1);
                }
            }
        }
    }

    /// <summary>
    /// Derives from SystemException and keeps the failing code as an ErrorCode, read back through
    /// Error.
    /// </summary>
    public class FenroTixException : SystemException
    {
        private ErrorCode error;

        /// <summary>
        /// Casts the raw int to ErrorCode with no range check, and the exception message is that
        /// enum value's ToString text.
        /// </summary>
        public FenroTixException(int result) : base(((ErrorCode)result).ToString())
        {
            error = (ErrorCode)result;
        }

        public FenroTixException(ErrorCode error) : base(error.ToString())
        {
            this.error = error;
        }

        public ErrorCode Error
        {
            get
            {
                return error;
            }
        }
    }

    /// <summary>
    /// Holds nine strings with no behaviour, the same count as the character buffers p2 to p10 that
    /// eWeb_GetOrderItemByIndex takes after its index.
    /// </summary>
    public class WebOrderInfo
    {
        public string SkuRefNum;
        public string RedirectSkuRefNum;
        public string Quantity;
        public string RegistrationName;
        public string SerialNumber;
        public string PromptedValue;
        public string ActivationID;
        public string ActivationKey;
        public string DownloadURL;
    }
}
