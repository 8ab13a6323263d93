using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace Calleno.IPlugins
{
    /// <summary>
    /// Replays the scripts of every subfolder of the AutoTest folder, key line by key line, into
    /// the active window.
    /// </summary>
    public class AutotestThread
    {
        /// <summary>
        /// Pause before each line, so the MMI has drawn before the key.
        /// </summary>
        const int KEY_INTERVAL_MS = 500;

        readonly ManualResetEvent m_Running = new ManualResetEvent(true);
        bool m_bPaused = false;

        public void run()
        {
            string szDestDir = "";
            int nErrorCode = AutoTest.GetDestDirectory(ref szDestDir);
            if (nErrorCode != 0)
            {
                Console.WriteLine(ErrorCode.GetErrorCodeString(nErrorCode));
                return;
            }

            string[] szFolders = Directory.GetDirectories(szDestDir);
            Array.Sort(szFolders, StringComparer.Ordinal);
            foreach (string szFolder in szFolders)
            {
                string[] szScripts = Directory.GetFiles(szFolder, "*.txt");
                Array.Sort(szScripts, StringComparer.Ordinal);
                foreach (string szScript in szScripts)
                {
                    foreach (string szLine in File.ReadAllLines(szScript))
                    {
                        if (szLine.Length == 0) continue;

                        Thread.Sleep(KEY_INTERVAL_MS);
                        m_Running.WaitOne();
                        SendKeys.SendWait(szLine);
                    }
                }
            }
        }

        /// <summary>
        /// Toggles a pause that run waits out before it sends its next line.
        /// </summary>
        public void PauseResume()
        {
            m_bPaused = !m_bPaused;
            if (m_bPaused) m_Running.Reset();
            else m_Running.Set();
        }
    }
}
