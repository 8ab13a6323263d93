namespace Calleno.MMICommon.Api.FMD_Code
{
    /// <summary>
    /// IO codes of the flash-disk driver: CTL_CODE(FILE_DEVICE_UNKNOWN, 0x800 + n,
    /// METHOD_BUFFERED, FILE_ANY_ACCESS).
    /// </summary>
    internal enum FMD_CODE
    {
        GetWriteCounter = 0x00222000,
        GetReadCounter = 0x00222004,
        ClrWriteCounter = 0x00222008,
        ClrReadCounter = 0x0022200C,
    }
}
