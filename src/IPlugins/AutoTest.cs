/*
 * Resolves the fixed AutoTest folder on DiskC and decides at startup whether a record session is
 * pending, by whether Record.info exists in that folder. The static instance created during type
 * initialization runs the constructor once. The constructor loads ConfigInfo.xml and then sets the
 * record flag. The screen module later reads isRecordMode and then keeps it, clears it for this
 * run only, or moves the setting file aside. GetDestDirectory returns numeric codes that ErrorCode
 * turns into text.
 */
using Calleno.MMICommon;
using System.IO;
using Calleno.MMICommon.Tools;

using Calleno.Plugins.Net;

namespace Calleno.IPlugins
{
    class ErrorCode
    {
        /// <summary>
        /// Code 0 means success and gives an empty string; every other code, including 100 to 102
        /// from GetDestDirectory, gets its number, a tab and the same generic text.
        /// </summary>
        public static string GetErrorCodeString(int nErrorCode)
        {
            switch (nErrorCode)
            {
                case 0:
                    return "";
                default:
                    return nErrorCode.ToString() + "\tUnknow error from AutoTest module";
            }
        }
    }
    
    public class AutoTest
    {
        static string m_szRecDir;
        static string m_szRecordSettingFilePath;
        static bool m_bRecordMode = false;

        /// <summary>
        /// Static initializers run in textual order, so m_bRecordMode is set to false before this
        /// constructor may set it to true; if this field came first, the false initializer would
        /// overwrite the detected mode.
        /// </summary>
        private static AutoTest m_AutoTest = new AutoTest();

        public static bool RefreshCountEnabled { get { return Calleno.MMICommon.Tools.AutoTest.RefreshCountEnabled; } }

        public AutoTest()
        {
            MMIConfig.ConfigInfo.Init(Calleno.MMICommon.Paths.Res.Maker.Root + "\\Common\\ConfigInfo.xml");

            InitRecordStatus();
        }

        /// <summary>
        /// The fixed path is written into szDestDir before any check, so it is set even when the
        /// result is nonzero: 0 when the folder exists with at least one subdirectory, 101 when it
        /// is missing, 102 when it has no subdirectories.
        /// </summary>
        public static int GetDestDirectory(ref string szDestDir)
        {
            try
            {
                szDestDir = "\\DiskC\\AutoTest";
            }
            catch
            {
                return 100;
            }

            if (szDestDir == null) return 100;
            if (szDestDir.Length <= 0) return 100;

            if (!Directory.Exists(szDestDir)) return 101; // no AutoTest folder

            if (Directory.GetDirectories(szDestDir).Length <= 0) return 102; // no subdirectory in AutoTest folder

            return 0;
        }

        public static string RecordDir
        {
            get { return m_szRecDir; }
        }

        public static string RecordSettingFile
        {
            get { return m_szRecordSettingFilePath; }
        }

        public static bool isRecordMode
        {
            get { return m_bRecordMode; }
        }

        public static void ExitRecordMode()
        {
            if (File.Exists(m_szRecordSettingFilePath))
            {
                // Renaming Record.info to Record.bak removes the marker, so the next startup finds
                // no setting file and stays out of record mode.
                Calleno.MMICommon.Tools.Disk.File.CheckAndMove(m_szRecordSettingFilePath, Path.ChangeExtension(m_szRecordSettingFilePath, "bak"));
            }
            m_bRecordMode = false;
        }

        public static void SkipRecordMode()
        {
            // Only the in-memory flag is cleared and Record.info stays, so the prompt appears
            // again at the next startup.
            m_bRecordMode = false;
        }

        /// <summary>
        /// Checks \USBDisk\USBAutoTest first, then \USBDisk2 through \USBDisk9, and returns the
        /// first folder that exists, or an empty string if none does.
        /// </summary>
        private static string GetUSBDiskDir()
        {
            string szUSBDir = Path.Combine("\\USBDisk", "USBAutoTest");
            if (Directory.Exists(szUSBDir)) return szUSBDir;

            for (int i = 2; i <= 9; ++i)
            {
                szUSBDir = Path.Combine("\\USBDisk" + i.ToString(), "USBAutoTest");
                if (Directory.Exists(szUSBDir)) return szUSBDir;
            }

            return "";
        }

        /// <summary>
        /// If the config holds no places, GetNetWorkPlace returns an empty NetPlace, so the result
        /// is an empty string even after a successful Init.
        /// </summary>
        private static string GetSharedFolder()
        {
            bool bIsSuccess = _SharedFolder.Init();
            if (bIsSuccess) return MMIConfig.ConfigInfo.GetNetWorkPlace(0).szRemoteName;

            return "";
        }

        private void InitRecordStatus()
        {
            // The return code is ignored, so the record file path is built even when the folder is
            // missing; File.Exists is then false and record mode stays off.
            GetDestDirectory(ref m_szRecDir);
            m_szRecordSettingFilePath = Path.Combine(m_szRecDir, "Record.info");

            if (!File.Exists(m_szRecordSettingFilePath)) return;

            m_bRecordMode = true;
        }
    }

}
