/*
 * Runs the AutoTest screen plugin. At init, when the record marker is present, the user chooses:
 * Yes starts a recorder; No or Cancel clears the flag, so the playback thread starts instead.
 * Keystrokes go first to two Alt shortcuts and then, in record mode, to the recorder. A one-second
 * timer publishes per-second change rates of ten PLC R registers, and the flash write and read
 * counters of two disks, into further R registers. Startup times are stamped into R20060 and
 * R20061.
 */
using System;
using System.Collections.Generic;

using Calleno.MMICommon;
using Calleno.MMICommon.Api.FMD;
using Calleno.MMICommon.Api.FMD_Enum;
using Calleno.OpenCNC.Threading;

namespace Calleno.IPlugins
{
    public class Src_AutoTestModule : ScreenBase
    {
        const int NUM_FlashDeviceMonitor = 2;
        const int _NUM_RFN = 10;

        System.Windows.Forms.Timer m_tmr1000ms;
        int[] m_nPreRR = null;
        int m_nPreD1 = 0;
        int m_nDebug4 = 1;

        List<FMD> m_FMDList;

        AutotestThread m_Autotest = null;
        RecordFunction m_Record = null;

        public Src_AutoTestModule()
        {
            // The time is stored as an HHmmss integer, so 14:05:09 becomes 140509; R20061 at the
            // end of On_Init uses the same format, so the pair brackets initialization.
            Calleno.OpenCNC.Cnc.PLC.RRegister[20060] = Convert.ToInt32(DateTime.Now.ToString("HHmmss"));
        }

        protected override void On_Init()
        {
            // No renames the marker file and Cancel leaves it for the next start; both clear the
            // flag, so the check below then starts the playback thread.
            if (true == AutoTest.isRecordMode)
            {
                System.Windows.Forms.DialogResult dr = System.Windows.Forms.MessageBox.Show("RecordMode?\n(Cancel: skip record only this time)", "AutoTestPluginCE", 
                    System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Question,
                    System.Windows.Forms.MessageBoxDefaultButton.Button1);

                switch (dr)
                {
                    case System.Windows.Forms.DialogResult.Yes: // Record mode
                        m_Record = new RecordFunction();
                        break;
                    case System.Windows.Forms.DialogResult.No: // Exit record mode
                        AutoTest.ExitRecordMode();
                        break;
                    case System.Windows.Forms.DialogResult.Cancel: // Skip only this time
                        AutoTest.SkipRecordMode();
                        break;
                }
            }

            // With Yes the flag stays set, so no playback thread is started alongside the
            // recorder.
            if (false == AutoTest.isRecordMode)
            {
                m_Autotest = new AutotestThread();
                MMI_Thread t1 = new MMI_Thread(new System.Threading.ThreadStart(m_Autotest.run));
                t1.Start();
            }

            m_FMDList = new List<FMD>();
            // There is one monitor for each FMD_DISK value 0 and 1; UpdateFlashRWData maps each
            // list position to its R register offset.
            for (int i = 0; i < NUM_FlashDeviceMonitor; i++)
            {
                FMD fmd = new FMD((FMD_DISK)i);
                fmd.Init();
                m_FMDList.Add(fmd);
            }
            // Debug variable 4 is read once here and later scales debug variable 1 ticks into
            // seconds in UpdateFreqData.
            m_nDebug4 = Calleno.OpenCNC.Cnc.DebugVar.Dump(4, 1)[0];

            m_tmr1000ms = new System.Windows.Forms.Timer();
            m_tmr1000ms.Interval = 1000;
            m_tmr1000ms.Tick += new EventHandler(tmr_1000ms_Tick);
            m_tmr1000ms.Enabled = true;

            Calleno.OpenCNC.Cnc.PLC.RRegister[20061] = Convert.ToInt32(DateTime.Now.ToString("HHmmss"));
        }

        protected override void On_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Shortcut keys are consumed here, so they never reach the recorder.
            if (ExecuteSpecialCommand(e) == true)
            {
                return;
            }

            // Outside record mode keys are dropped; record mode remains only after Yes, which has
            // set m_Record.
            if (false == AutoTest.isRecordMode)
            {
                return;
            }

            m_Record.ParserKeyCode(e);
        }

        private bool ExecuteSpecialCommand(System.Windows.Forms.KeyEventArgs e)
        {
            // Each shortcut works only when its object exists: Alt+Apps while recording, Alt+Pause
            // while the playback thread runs.
            if (null != m_Record && e.KeyCode == System.Windows.Forms.Keys.Apps && e.Alt) // ALT + Apps
            {
                m_Record.SplitScript();
                return true;
            }
            if (null != m_Autotest && e.KeyCode == System.Windows.Forms.Keys.Pause && e.Alt) // ALT + Pause
            {
                m_Autotest.PauseResume();
                return true;
            }
            return false;
        }

        void tmr_1000ms_Tick(object sender, EventArgs e)
        {
            UpdateFreqData();
            UpdateFlashRWData();
        }

        /// <summary>
        /// Writes per-second rates for R20010..R20019 into R20020..R20029. The first call only
        /// creates a zeroed previous array and takes the baseline. Later calls turn elapsed debug-1
        /// ticks into seconds by multiplying by debug 4 divided by one million: 1000 ticks with
        /// debug 4 at 1000 give 1.0 s, so R20010 rising from 50 to 170 writes 120 to R20020. A
        /// register that did not change keeps its earlier rate.
        /// </summary>
        void UpdateFreqData()
        {
            if (false == AutoTest.RefreshCountEnabled)
            {
                return;
            }

            int[] nNewRR = Calleno.OpenCNC.Cnc.PLC.RRegister.Dump(20010, _NUM_RFN);
            int nNewD1 = Calleno.OpenCNC.Cnc.DebugVar.Dump(1, 1)[0];
            
            // The timer is stopped during the calculation and started again before the new
            // baseline is read.
            m_tmr1000ms.Enabled = false;
            if (null == m_nPreRR)
            {
                m_nPreRR = new int[_NUM_RFN];
            }
            else
            {
                double fElapsedSec = (nNewD1 - m_nPreD1) * (m_nDebug4 / 1000.0 / 1000.0);
                for (int i = 0; i < m_nPreRR.Length; i++)
                {
                    if (nNewRR[i] != m_nPreRR[i])
                    {
                        Calleno.OpenCNC.Cnc.PLC.RRegister[20020 + i] = (int)((nNewRR[i] - m_nPreRR[i]) / fElapsedSec);
                    }
                }
            }
            m_tmr1000ms.Enabled = true;

            // The baseline is read again after the writes instead of reusing nNewRR, so the next
            // interval starts from the values current at this point.
            nNewRR = Calleno.OpenCNC.Cnc.PLC.RRegister.Dump(20010, _NUM_RFN);
            m_nPreD1 = Calleno.OpenCNC.Cnc.DebugVar.Dump(1, 1)[0];

            for (int i = 0; i < m_nPreRR.Length; i++)
            {
                m_nPreRR[i] = nNewRR[i];
            }
        }

        void UpdateFlashRWData()
        {
            for (int i = 0; i < m_FMDList.Count; i++)
            {
                // Counters start at zero and are written as zero when a monitor is not ready or
                // its query fails, because the Get methods then leave them unchanged.
                uint uWriteCounter = 0;
                uint uReadCounter = 0;
                m_FMDList[i].GetWriteCounter(ref uWriteCounter);
                m_FMDList[i].GetReadCounter(ref uReadCounter);

                Calleno.OpenCNC.Cnc.PLC.RRegister[20100 + i] = (int)uWriteCounter;
                Calleno.OpenCNC.Cnc.PLC.RRegister[20110 + i] = (int)uReadCounter;
            }
        }
    }
}
