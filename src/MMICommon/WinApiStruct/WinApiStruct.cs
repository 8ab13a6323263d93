/*
 * Declares the managed layouts of three Win32 structures for marshalling to and from native calls.
 * Sequential layout keeps the fields in the order written, so that order must match the native
 * structure.
 */
using System;
using System.Runtime.InteropServices;

namespace Calleno.MMICommon.WinApiStruct
{
    /// <summary>
    /// Win32 SYSTEMTIME.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct SystemTime
    {
        public ushort wYear;
        public ushort wMonth;
        public ushort wDayOfWeek;
        public ushort wDay;
        public ushort wHour;
        public ushort wMinute;
        public ushort wSecond;
        public ushort wMilliseconds;
    }

    /// <summary>
    /// Win32 WIN32_FIND_DATA; its strings follow the charset of the call that fills it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct WIN32_FIND_DATA
    {
        public uint dwFileAttributes;
        public Calleno.OpenCNC.FILETIME ftCreationTime;
        public Calleno.OpenCNC.FILETIME ftLastAccessTime;
        public Calleno.OpenCNC.FILETIME ftLastWriteTime;
        /// <summary>
        /// The file size is split into 32-bit halves, size = high * 2^32 + low; for example, high 1
        /// and low 0 is 4 GiB.
        /// </summary>
        public uint nFileSizeHigh;
        public uint nFileSizeLow;
        public uint dwReserved0;
        public uint dwReserved1;
        /// <summary>
        /// An inline buffer of 260 characters, the Win32 MAX_PATH.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string cFileName;
        /// <summary>
        /// An inline buffer of 14 characters for the short 8.3 name.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
        public string cAlternateFileName;
    }

    /// <summary>
    /// Win32 MEMORYSTATUS; the sizes are SIZE_T.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct MemoryStatus
    {
        public uint dwLength;
        public uint dwMemoryLoad;
        /// <summary>
        /// UIntPtr makes these fields 4 or 8 bytes wide as the process is 32- or 64-bit, which
        /// matches SIZE_T.
        /// </summary>
        public UIntPtr dwTotalPhys;
        public UIntPtr dwAvailPhys;
        public UIntPtr dwTotalPageFile;
        public UIntPtr dwAvailPageFile;
        public UIntPtr dwTotalVirtual;
        public UIntPtr dwAvailVirtual;
    }
}
