// Part of the controller stand-in: the Win32 FILETIME layout that the controller's API exports.
using System.Runtime.InteropServices;

namespace Calleno.OpenCNC
{
    [StructLayout(LayoutKind.Sequential)]
    public struct FILETIME
    {
        public uint dwLowDateTime;
        public uint dwHighDateTime;
    }
}
