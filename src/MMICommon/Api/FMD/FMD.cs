/*
 * Exposes the flash read and write counters of one disk through an I/O-control style call. Each
 * query or clear method returns S_FAIL until the instance is ready. Otherwise it fills an output
 * structure through FMD_IOCTL and returns the status stored there. Src_AutoTestModule creates one
 * instance per disk, calls Init, and polls the Get methods each second. The ready flag also
 * decides whether the finalizer calls Uninit.
 */
using System;
using System.Runtime.InteropServices;

using Calleno.MMICommon.Api.FMD_Code;
using Calleno.MMICommon.Api.FMD_Enum;
using Calleno.MMICommon.Api.FMD_Struct;

using HANDLE = System.IntPtr;

namespace Calleno.MMICommon.Api.FMD
{
    class FMD
    {
        const int S_OK = 0;
        const uint E_FAIL = 0x80004005;

        const uint GENERIC_READ = 0x80000000;
        const uint GENERIC_WRITE = 0x40000000;
        const uint OPEN_EXISTING = 3;
        const uint ERROR_SUCCESS = 0;

        private bool m_bFmdReady = false;
        private FMD_DISK m_DiskName;

        internal FMD(FMD_DISK DiskName)
        {
            m_bFmdReady = false;
            m_DiskName = DiskName;
        }
        ~FMD()
        {
            if (m_bFmdReady)
            {
                this.Uninit();
                m_bFmdReady = false;
            }
        }

        /// <summary>
        /// Returns the current ready flag without changing it; the constructor sets that flag to
        /// false.
        /// </summary>
        internal bool Init()
        {
            return m_bFmdReady;
        }

        internal FMD_STATUS ClearReadCounter()
        {
            if (!m_bFmdReady)
            {
                return FMD_STATUS.S_FAIL;
            }

            unsafe
            {
                // hr is preset to S_NOSUPPORT, so a call that succeeds without writing a status
                // still reports no support. The structure is a stack local, so taking its address
                // needs no pinning.
                FMD_ClrReadCounterParams_Out fdcrco = new FMD_ClrReadCounterParams_Out();
                fdcrco.hr = FMD_STATUS.S_NOSUPPORT;

                // There is no input buffer; the output buffer is the structure itself, with its
                // marshalled size.
                bool bRet = FMD_IOCTL((int)FMD_CODE.ClrReadCounter, null, 0, (int*)(&fdcrco), Marshal.SizeOf(fdcrco));
                if (bRet == false) return FMD_STATUS.S_NOSUPPORT;

                return fdcrco.hr;
            }
        }

        internal FMD_STATUS ClearWriteCounter()
        {
            if (!m_bFmdReady)
            {
                return FMD_STATUS.S_FAIL;
            }

            unsafe
            {
                FMD_ClrWriteCounterParams_Out fdcwco = new FMD_ClrWriteCounterParams_Out();
                fdcwco.hr = FMD_STATUS.S_NOSUPPORT;

                bool bRet = FMD_IOCTL((int)FMD_CODE.ClrWriteCounter, null, 0, (int*)(&fdcwco), Marshal.SizeOf(fdcwco));
                if (bRet == false) return FMD_STATUS.S_NOSUPPORT;

                return fdcwco.hr;
            }
        }

        /// <summary>
        /// nVal is written only when FMD_IOCTL succeeds; on S_FAIL or S_NOSUPPORT the caller's
        /// value stays as passed in.
        /// </summary>
        internal FMD_STATUS GetReadCounter(ref uint nVal)
        {
            if (!m_bFmdReady)
            {
                return FMD_STATUS.S_FAIL;
            }
            unsafe
            {
                FMD_GetReadCounterParams_Out fgrco = new FMD_GetReadCounterParams_Out();
                fgrco.hr = FMD_STATUS.S_NOSUPPORT;

                bool bRet = FMD_IOCTL((int)FMD_CODE.GetReadCounter, null, 0, (int*)(&fgrco), Marshal.SizeOf(fgrco));
                if (bRet == false) return FMD_STATUS.S_NOSUPPORT;

                nVal = fgrco.nReadCounter;
                return fgrco.hr;
            }
        }

        internal FMD_STATUS GetWriteCounter(ref uint nVal)
        {
            if (!m_bFmdReady)
            {
                return FMD_STATUS.S_FAIL;
            }

            unsafe
            {
                FMD_GetWriteCounterParams_Out fgwco = new FMD_GetWriteCounterParams_Out();
                fgwco.hr = FMD_STATUS.S_NOSUPPORT;

                bool bRet = FMD_IOCTL((int)FMD_CODE.GetWriteCounter, null, 0, (int*)(&fgwco), Marshal.SizeOf(fgwco));
                if (bRet == false) return FMD_STATUS.S_NOSUPPORT;

                nVal = fgwco.nWriteCounter;
                return fgwco.hr;
            }
        }

        private unsafe bool FMD_IOCTL(int dwIoControlCode, int* pBuffer, int nBufferSize)
        {
            return false;
        }

        private unsafe bool FMD_IOCTL(int dwIoControlCode, int* pBufferIn, int nBufferInSize, int* pBufferOut, int nBufferOutSize)
        {
            return false;
        }

        private void Uninit()
        {

        }
    }
}
