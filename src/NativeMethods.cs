/*
 * P/Invoke declarations for Win32 functions in crypt32, cryptui, user32, ole32, shell32, advapi32,
 * kernel32 and oleaut32, with the structs, enums, constants and one COM interface they take.
 * Several calls come in pairs that callers must keep. A store opened with CertOpenStore is closed
 * with CertCloseStore, GlobalLock is undone by GlobalUnlock, and SafeArrayAccessData by
 * SafeArrayUnaccessData. A STGMEDIUM filled by IDataObject.GetData is freed with ReleaseStgMedium,
 * an icon handle from SHGetStockIconInfo with DestroyIcon, and the string from
 * ConvertSidToStringSid with LocalFree.
 */
using System;
using System.Runtime.InteropServices;
// ReSharper disable InconsistentNaming

namespace NationalInstruments.Web.ServerConfiguration
{
    internal static class NativeMethods
    {
        /// <summary>
        /// Also the fixed inline length of SHSTOCKICONINFO.szPath.
        /// </summary>
        public const Int32 MAX_PATH = 260;
        /// <summary>
        /// Win32 error codes, meant for comparison with Marshal.GetLastWin32Error after calls
        /// declared with SetLastError.
        /// </summary>
        public const Int32 ERROR_CANCELLED = 1223;
        public const Int32 ERROR_INVALID_WINDOW_HANDLE = 1400;
        /// <summary>
        /// System menu command id for Close, used with EnableMenuItem and MF_BYCOMMAND.
        /// </summary>
        public const UInt32 SC_CLOSE = 0xF060;

        /// <summary>
        /// Passing IntPtr.Zero as ppStoreContext asks for no copy of the added context.
        /// </summary>
        [DllImport("Crypt32.dll", SetLastError = true)]
        public static extern Boolean CertAddCertificateContextToStore(IntPtr hCertStore,
            IntPtr pCertContext, CERT_STORE_ADD dwAddDisposition, IntPtr ppStoreContext);

        [DllImport("Crypt32.dll", SetLastError = true)]
        public static extern Boolean CertCloseStore(IntPtr hCertStore, UInt32 dwFlags);

        /// <summary>
        /// The provider name is marshaled as ANSI, and ThrowOnUnmappableChar makes an unconvertible
        /// character throw rather than be silently replaced.
        /// </summary>
        [DllImport("Crypt32.dll", SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = true,
            CharSet = CharSet.Ansi)]
        public static extern IntPtr CertOpenStore([MarshalAs(UnmanagedType.LPStr)] String lpszStoreProvider,
            UInt32 dwMsgAndCertEncodingType, IntPtr hCryptProv, UInt32 dwFlags, IntPtr pvPara);

        [DllImport("Cryptui.dll", PreserveSig = true, SetLastError = true)]
        public static extern Boolean CryptUIDlgViewCertificate(ref CRYPTUI_VIEWCERTIFICATE_STRUCT pCertViewInfo,
            out Boolean pfPropertiesChanged);

        /// <summary>
        /// CharSet.Auto binds the wide entry point on Unicode Windows, and LPTStr follows the same
        /// choice.
        /// </summary>
        [DllImport("User32", SetLastError = true, BestFitMapping = false, CharSet = CharSet.Auto)]
        public static extern UInt32 RegisterClipboardFormat([MarshalAs(UnmanagedType.LPTStr)] String lpszFormat);

        [DllImport("Ole32")]
        public static extern void ReleaseStgMedium(ref STGMEDIUM pMedium);

        /// <summary>
        /// Returns an HRESULT, and psii.cbSize must be set to the struct's size before the call.
        /// </summary>
        [DllImport("shell32", PreserveSig = true)]
        public static extern Int32 SHGetStockIconInfo(SHSTOCKICONID siid, SHGSI uFlags,
            ref SHSTOCKICONINFO psii);

        [DllImport("user32", SetLastError = true)]
        public static extern Boolean DestroyIcon(IntPtr hIcon);

        /// <summary>
        /// Passing false returns the window's own menu copy, which EnableMenuItem can then change.
        /// </summary>
        [DllImport("user32")]
        public static extern IntPtr GetSystemMenu(IntPtr hWind, Boolean bRevert);

        [DllImport("user32")]
        public static extern Boolean EnableMenuItem(IntPtr hMenu,
            UInt32 uIDEnableItem, MF_FLAGS uEnable);

        /// <summary>
        /// The W entry point is named explicitly, so the returned pointer is a UTF-16 string for
        /// Marshal.PtrToStringUni that must later go to LocalFree.
        /// </summary>
        [DllImport("Advapi32", EntryPoint = "ConvertSidToStringSidW", SetLastError = true)]
        public static extern Boolean ConvertSidToStringSid(IntPtr Sid, out IntPtr StringSid);

        [DllImport("user32")]
        public static extern Boolean EnableWindow(IntPtr hWnd, Boolean bEnable);

        [DllImport("Kernel32")]
        public static extern IntPtr GlobalLock(IntPtr hMem);

        /// <summary>
        /// A false return can also mean the lock count reached zero, in which case the last error
        /// is zero.
        /// </summary>
        [DllImport("Kernel32", SetLastError = true)]
        public static extern Boolean GlobalUnlock(IntPtr hMem);

        [DllImport("Kernel32", SetLastError = true)]
        public static extern IntPtr LocalFree(IntPtr hMem);

        [DllImport("OleAut32")]
        public static extern Int32 SafeArrayUnaccessData(IntPtr psa);

        /// <summary>
        /// Returns an HRESULT, and every successful access must be matched by one
        /// SafeArrayUnaccessData.
        /// </summary>
        [DllImport("OleAut32")]
        public static extern Int32 SafeArrayAccessData(IntPtr psa, out IntPtr ppvData);

        /// <summary>
        /// dwSize must hold the struct's marshaled size, and cStores gives the number of entries in
        /// rghStores.
        /// </summary>
        public struct CRYPTUI_VIEWCERTIFICATE_STRUCT
        {
            public UInt32 dwSize;
            public IntPtr hwndParent;
            public UInt32 dwFlags;

            public String szTitle;

            public IntPtr pCertContext;
            public IntPtr rgszPurposes;
            public UInt32 cPurposes;
            public IntPtr data;

            [MarshalAs(UnmanagedType.Bool)]
            public Boolean fpCryptProviderDataTrustedUsage;

            public UInt32 idxSigner;
            public UInt32 idxCert;

            [MarshalAs(UnmanagedType.Bool)]
            public Boolean fCounterSigner;

            public UInt32 idxCounterSigner;
            public UInt32 cStores;
            public SafeHandleArrayHandle rghStores;
            public UInt32 cPropSheetPages;
            public IntPtr rgPropSheetPages;
            public UInt32 nStartPage;
        }

        /// <summary>
        /// Values for CertAddCertificateContextToStore's dwAddDisposition, deciding what happens
        /// when a matching certificate already exists.
        /// </summary>
        public enum CERT_STORE_ADD : uint
        {
            NEW = 1,
            USE_EXISTING = 2,
            REPLACE_EXISTING = 3,
            ALWAYS = 4,
            REPLACE_EXISTING_INHERIT_PROPERTIES = 5,
            NEWER = 6,
            NEWER_INHERIT_PROPERTIES = 7
        }

        /// <summary>
        /// Values for FORMATETC.dwAspect.
        /// </summary>
        public enum DVASPECT : uint
        {
            CONTENT = 1,
            THUMBNAIL = 2,
            ICON = 4,
            DOCPRINT = 8
        }

        [Flags]
        public enum MF_FLAGS : uint
        {
            /// <summary>
            /// MF_BYCOMMAND and MF_ENABLED are both zero, so they are the implied defaults and
            /// HasFlag on either is always true.
            /// </summary>
            MF_BYCOMMAND = 0,
            MF_BYPOSITION = 0x00000400,
            MF_DISABLED = 2,
            MF_ENABLED = 0,
            MF_GRAYED = 1
        }

        [Flags]
        public enum SHGSI : uint
        {
            SHGSI_ICONLOCATION = 0,
            SHGSI_ICON = 0x000000100,
            SHGSI_SYSICONINDEX = 0x000004000,
            SHGSI_LINKOVERLAY = 0x000008000,
            SHGSI_SELECTED = 0x000010000,
            /// <summary>
            /// SHGSI_LARGEICON is zero, so SHGSI_ICON alone gives a large icon, while SHGSI_ICON |
            /// SHGSI_SMALLICON (0x101) gives a small one.
            /// </summary>
            SHGSI_LARGEICON = 0x000000000,
            SHGSI_SMALLICON = 0x000000001,
            SHGSI_SHELLICONSIZE = 0x000000004
        }

        public enum SHSTOCKICONID : int
        {
            SIID_HELP = 23,
            SIID_SHIELD = 77,
            SIID_WARNING = 78,
            SIID_INFO = 79,
            SIID_ERROR = 80
        }

        /// <summary>
        /// Each value is a single bit naming a storage medium, and NULL means none.
        /// </summary>
        public enum TYMED : uint
        {
            HGLOBAL = 1,
            FILE = 2,
            ISTREAM = 4,
            ISTORAGE = 8,
            GDI = 16,
            MFPICT = 32,
            ENHMF = 64,
            NULL = 0
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct FORMATETC
        {
            /// <summary>
            /// Registered clipboard formats lie in 0xC000 to 0xFFFF, so the UInt32 from
            /// RegisterClipboardFormat fits this UInt16 field.
            /// </summary>
            public UInt16 cfFormat;
            public IntPtr ptd;
            public DVASPECT dwAspect;
            public Int32 lindex;
            public TYMED tymed;
        }

        /// <summary>
        /// GetData is the first IDataObject method after the IUnknown ones, so declaring only it
        /// keeps its vtable slot correct.
        /// </summary>
        [ComImport]
        [Guid("0000010e-0000-0000-C000-000000000046")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        public interface IDataObject
        {
            Int32 GetData(ref FORMATETC pformatetcIn, ref STGMEDIUM pmedium);
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct SHSTOCKICONINFO
        {
            public UInt32 cbSize;
            public IntPtr hIcon;
            public Int32 iSysImageIndex;
            public Int32 iIcon;

            /// <summary>
            /// Stored inline as MAX_PATH UTF-16 characters, per the struct's Unicode CharSet.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_PATH)]
            public String szPath;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct STGMEDIUM
        {
            public TYMED tymed;
            /// <summary>
            /// A single pointer-sized slot standing for the native union of handle, file name and
            /// interface pointers.
            /// </summary>
            public IntPtr data;

            [MarshalAs(UnmanagedType.IUnknown)]
            public Object pUnkForRelease;
        }

        /// <summary>
        /// A 2-byte vt plus three reserved UInt16 values make 8 bytes, and the two IntPtr fields
        /// cover the value union, for 16 bytes on x86 and 24 on x64.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct VARIANT
        {
            public VARTYPE vt;

            public UInt16 wReserved1;
            public UInt16 wReserved2;
            public UInt16 wReserved3;

            public IntPtr data1;
            public IntPtr data2;
        }

        /// <summary>
        /// The low 12 bits hold the base type and VECTOR, ARRAY and BYREF are modifier bits; ARRAY
        /// | BSTR gives 0x2008, and masking with TYPEMASK recovers BSTR.
        /// </summary>
        [Flags]
        public enum VARTYPE : ushort
        {
            EMPTY = 0,
            NULL = 1,
            I2 = 2,
            I4 = 3,
            R4 = 4,
            R8 = 5,
            CY = 6,
            DATE = 7,
            BSTR = 8,
            DISPATCH = 9,
            ERROR = 10,
            BOOL = 11,
            VARIANT = 12,
            UNKNOWN = 13,
            DECIMAL = 14,
            I1 = 16,
            UI1 = 17,
            UI2 = 18,
            UI4 = 19,
            I8 = 20,
            UI8 = 21,
            INT = 22,
            UINT = 23,
            VOID = 24,
            HRESULT = 25,
            PTR = 26,
            SAFEARRAY = 27,
            CARRAY = 28,
            USERDEFINED = 29,
            LPSTR = 30,
            LPWSTR = 31,
            RECORD = 36,
            INT_PTR = 37,
            UINT_PTR = 38,
            FILETIME = 64,
            BLOB = 65,
            STREAM = 66,
            STORAGE = 67,
            STREAMED_OBJECT = 68,
            STORED_OBJECT = 69,
            BLOB_OBJECT = 70,
            CF = 71,
            CLSID = 72,
            VERSIONED_STREAM = 73,
            BSTR_BLOB = 4095,
            VECTOR = 4096,
            ARRAY = 8192,
            BYREF = 16384,
            RESERVED = 32768,
            ILLEGAL = 65535,
            ILLEGALMASKED = 4095,
            TYPEMASK = 4095
        }
    }
}
