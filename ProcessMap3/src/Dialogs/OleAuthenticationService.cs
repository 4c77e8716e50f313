/*
 * Managed declarations of three COM interfaces and a set of HRESULT codes. IAuthenticate lets a
 * URL moniker ask its host for a window handle and credentials. IProfferService registers a
 * provider for a service GUID and hands back a cookie that RevokeService needs later. HRESULT
 * collects the standard status codes these calls exchange.
 */
using System;
using System.Runtime.InteropServices;

namespace ProcessMap3.Dialogs
{

    [ComImport, ComConversionLoss, Guid("79EAC9D0-BAF9-11CE-8C82-00AA004BA90B"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IAuthenticate
    {
        /// <summary>
        /// All three values are out parameters filled by the implementer; the strings are
        /// marshalled as wide-character pointers.
        /// </summary>
        void Authenticate([ComAliasName("UrlMonInterop.wireHWND")] out IntPtr phwnd, [MarshalAs(UnmanagedType.LPWStr)] out string pszUsername, [MarshalAs(UnmanagedType.LPWStr)] out string pszPassword);
    }

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("CB728B20-F786-11CE-92AD-00AA00A74CD0")]
    public interface IProfferService
    {
        /// <summary>
        /// The returned cookie must be kept, because RevokeService can only withdraw the
        /// registration by passing that same value.
        /// </summary>
        void ProfferService([In] ref Guid rguidService, [In, MarshalAs(UnmanagedType.Interface)] IServiceProvider psp, out uint pdwCookie);
        void RevokeService([In] uint dwCookie);
    }

    [ComImport, Guid("6D5140C1-7436-11CE-8034-00AA006009FA"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IServiceProvider
    {
        void QueryService([In] ref Guid guidService, [In] ref Guid riid, out IntPtr ppvObject);
    }

    public struct HRESULT
    {
        public const int S_OK = 0;
        public const int S_FALSE = 0x0001;
        /// <summary>
        /// The hexadecimal literals exceed int.MaxValue, so unchecked reinterprets them as the
        /// negative values that mark failure.
        /// </summary>
        public const int E_NOTIMPL = unchecked((int)0x80004001);
        public const int E_INVALIDARG = unchecked((int)0x80070057);
        public const int E_NOINTERFACE = unchecked((int)0x80004002);
        public const int E_FAIL = unchecked((int)0x80004005);
        public const int E_UNEXPECTED = unchecked((int)0x8000ffff);
    }
}
