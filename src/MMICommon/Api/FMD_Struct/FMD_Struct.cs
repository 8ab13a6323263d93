/*
 * Output records for reading and clearing the write and read counters: each carries an FMD_STATUS
 * result in hr, the read variants add the counter value, and the clear variants hold only the
 * status.
 */
using Calleno.MMICommon.Api.FMD_Enum;

namespace Calleno.MMICommon.Api.FMD_Struct
{
    #region Function Parameter 

    internal struct FMD_GetWriteCounterParams_Out
    {
        public FMD_STATUS hr;
        public uint nWriteCounter;
    }

    internal struct FMD_GetReadCounterParams_Out
    {
        public FMD_STATUS hr;
        public uint nReadCounter;
    }

    internal struct FMD_ClrWriteCounterParams_Out
    {
        public FMD_STATUS hr;
    }

    internal struct FMD_ClrReadCounterParams_Out
    {
        public FMD_STATUS hr;
    }

    #endregion

}
