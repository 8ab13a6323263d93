/*
 * Declares a two-value disk selector and the status codes that the FMD output structs return in
 * their hr field.
 */
using System.Linq;

namespace Calleno.MMICommon.Api.FMD_Enum
{
    internal enum FMD_DISK
    {
        DiskC = 0x0,
        DiskA = 0x1,
    }

    internal enum FMD_STATUS
    {
        // Some constants copied from winerror.h
        S_NOSUPPORT = -1,
        S_OK = 0,
        S_FALSE = 1,
        S_FAIL = -2147467259,
    }
}
