/*
 * Caches platform facts in static fields when the type is first used. The private constructor, run
 * once through the static m_Platform instance, sets the CPU and platform type, a kernel version,
 * the primary screen size and its resolution class. The boolean properties compare these cached
 * values. The LCD methods call PlatformAPI and update only the cached resolution class. The remote
 * temperatures come from the CNC hardware interface, while CPUTemperature returns 0.
 */
using Calleno.MMICommon;

namespace Calleno.MMICommon
{
    class Platform
    {
        #region Variable
        private static PlatformEnum.CPUType m_CPUType;
        private static PlatformEnum.PlatformType m_PlatformType;
        private static NKVersionClass.NKVersion m_NKVer;

        private static int m_nScrWidth;
        private static int m_nScrHeight;
        private static PlatformEnum.ScrResolution m_ScrResolution;

        /// <summary>
        /// Set before m_Platform because static initializers run in textual order. The constructor
        /// does not call ReadHardwareID and nothing else in this class assigns this field, so it
        /// stays Unknow and isHHB and isSupportIOScan return false.
        /// </summary>
        private static PlatformEnum.HW_ID m_HW_ID = PlatformEnum.HW_ID.Unknow;
        private static Platform m_Platform = new Platform();
        #endregion
        #region Property

        public static PlatformEnum.CPUType CPU
        {
            get { return m_CPUType; }
        }
        public static bool isARM
        {
            get
            {
                if (m_PlatformType == PlatformEnum.PlatformType.ARM) return true;
                return false;
            }
        }
        public static bool isX86
        {
            get
            {
                if (m_PlatformType == PlatformEnum.PlatformType.X86) return true;
                return false;
            }
        }
        public static bool isATOM
        {
            get
            {
                if (m_CPUType == PlatformEnum.CPUType.ATOM) return true;
                return false;
            }
        }
        public static bool isLX
        {
            get
            {
                if (m_CPUType == PlatformEnum.CPUType.LX) return true;
                return false;
            }
        }
        public static bool is6773
        {
            get
            {
                if (m_CPUType == PlatformEnum.CPUType.PCA6773) return true;
                return false;
            }
        }
        public static bool isSupportIOScan
        {
            get
            {
                // Uses the same test as isHHB.
                if (m_HW_ID == PlatformEnum.HW_ID._HHB) return true;
                return false;
            }
        }
        public static bool isAM35X
        {
            get
            {
                if (m_CPUType == PlatformEnum.CPUType.AM35x) return true;
                return false;
            }
        }
        public static bool isAM335X
        {
            get
            {
                if (m_CPUType == PlatformEnum.CPUType.AM335x) return true;
                return false;
            }
        }
        public static bool isIMX6
        {
            get
            {
                if (m_CPUType == PlatformEnum.CPUType.iMX6) return true;
                return false;
            }
        }
        public static bool isSupportDiskWriteThrough
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Support is probed by reading the current LCD resolution; any result other than
        /// PAPI_SUCCESS counts as unsupported, and the values read are discarded.
        /// </summary>
        public static bool isSupportSetLcdResolution()
        {
            PlatformApiEnum.PAPI_LcdResResult Result;
            uint nWidth = 0, nHeight = 0;

            Result = PlatformAPI.GetLcdResolution(ref nWidth, ref nHeight);
            if (Result != PlatformApiEnum.PAPI_LcdResResult.PAPI_SUCCESS) return false;

            return true;
        }
        public static PlatformApiEnum.PAPI_LcdResResult SetLcdResolution(PlatformEnum.ScrResolution newResolution)
        {
            PlatformApiEnum.PAPI_LcdResResult Result = PlatformApiEnum.PAPI_LcdResResult.PAPI_FAIL;

            // Only the three named sizes are passed to PlatformAPI; Custom or any other value
            // makes no call and returns the preset PAPI_FAIL.
            switch (newResolution)
            {
                case PlatformEnum.ScrResolution.E1024x768:
                    Result = PlatformAPI.SetLcdResolution(1024, 768);
                    break;
                case PlatformEnum.ScrResolution.E800x600:
                    Result = PlatformAPI.SetLcdResolution(800, 600);
                    break;
                case PlatformEnum.ScrResolution.E800x480:
                    Result = PlatformAPI.SetLcdResolution(800, 480);
                    break;
            }

            // Only the resolution class is updated; nScrWidth and nScrHeight keep the values read
            // at startup.
            if (Result == PlatformApiEnum.PAPI_LcdResResult.PAPI_SUCCESS) m_ScrResolution = newResolution;

            return Result;
        }
        
        public static bool isHHB
        {
            get
            {
                if (m_HW_ID == PlatformEnum.HW_ID._HHB) return true;
                return false;
            }
        }
        #endregion

        #region Function

        public static int CPUTemperature
        {
            get { return 0; }
        }

        public static int RemoteCPUTemperature
        {
            // Unlike CPUTemperature, which returns 0, this reads the value from the CNC hardware
            // interface.
            get { return Calleno.OpenCNC.Cnc.Hardware.CPUTemperature; }
        }

        public static int RemoteSystemTemperature
        {
            get { return Calleno.OpenCNC.Cnc.Hardware.SystemTemperature; }
        }
        public static void BackLightOn()
        {
        }

        public static void BackLightOff()
        {
        }

        public static void CncBackLightOn()
        {
        }

        public static void CncBackLightOff()
        {
        }
        #endregion


        #region Internal
        public static NKVersionClass.NKVersion NKVer
        {
            get
            {
                return m_NKVer;
            }
        }
        public static PlatformEnum.ScrResolution ScrResolution
        {
            get { return m_ScrResolution; }
        }
        public static int nScrWidth
        {
            get { return m_nScrWidth; }
        }
        public static int nScrHeight
        {
            get { return m_nScrHeight; }
        }
        #endregion

        private Platform()
        {
            // Runs once, from the static m_Platform initializer, so every static property reads
            // values filled in here.
            ReadHardware();
            ReadNKInfo();
            GetResolution();
        }

        private void ReadHardware()
        {
            // These are fixed values: CPU reports Win32, isX86 is true and isARM is false after
            // construction.
            m_CPUType = PlatformEnum.CPUType.Win32;
            m_PlatformType = PlatformEnum.PlatformType.X86;
        }
        private void ReadNKInfo()
        {
            // The kernel version is fixed at 0.0.0.0.
            m_NKVer = new NKVersionClass.NKVersion(0, 0, 0, 0);

        }
        private void ReadHardwareID()
        {
        }
        private void GetResolution()
        {
            // The primary screen's bounds are read once at startup, so later display changes are
            // not seen here.
            m_nScrWidth = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
            m_nScrHeight = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;

            // Only exact width and height pairs map to a named class. Anything else, such as
            // 1280x1024 or a rotated 600x800, becomes Custom, while the raw size stays in
            // nScrWidth and nScrHeight.
            if ((m_nScrWidth == 800) && (m_nScrHeight == 600))
            {
                m_ScrResolution = PlatformEnum.ScrResolution.E800x600;
                return;
            }
            if ((m_nScrWidth == 1024) && (m_nScrHeight == 768))
            {
                m_ScrResolution = PlatformEnum.ScrResolution.E1024x768;
                return;
            }
            if ((m_nScrWidth == 800) && (m_nScrHeight == 480))
            {
                m_ScrResolution = PlatformEnum.ScrResolution.E800x480;
                return;
            }
            m_ScrResolution = PlatformEnum.ScrResolution.Custom;
        }
    }
}
