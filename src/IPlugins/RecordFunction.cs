using System;
using System.IO;
using System.Windows.Forms;

namespace Calleno.IPlugins
{
    /// <summary>
    /// Writes the operator's keys, in SendKeys notation, into the numbered scripts (001.txt,
    /// 002.txt, ...) of a new folder under AutoTest.RecordDir.
    /// </summary>
    public class RecordFunction
    {
        string m_szScriptDir;
        int m_nScriptNo = 1;

        public RecordFunction()
        {
            // Named by the start time, so each recording is one test and the folders sort in time
            // order.
            m_szScriptDir = Path.Combine(AutoTest.RecordDir, DateTime.Now.ToString("yyyyMMdd_HHmmss"));
            Directory.CreateDirectory(m_szScriptDir);
        }

        /// <summary>
        /// Appends the key as one line to the current script; the file is opened and closed for
        /// each key, so a power-off loses nothing.
        /// </summary>
        public void ParserKeyCode(KeyEventArgs e)
        {
            string szKey = GetKeyName(e.KeyCode);
            if (szKey == null) return;

            if (e.Shift) szKey = "+" + szKey;
            if (e.Control) szKey = "^" + szKey;
            if (e.Alt) szKey = "%" + szKey;

            File.AppendAllText(Path.Combine(m_szScriptDir, m_nScriptNo.ToString("000") + ".txt"), szKey + "\r\n");
        }

        /// <summary>
        /// The keys after this go into the next numbered script.
        /// </summary>
        public void SplitScript()
        {
            m_nScriptNo++;
        }

        /// <summary>
        /// The SendKeys name of a key, or null for a key that has none (Shift, Ctrl and Alt alone
        /// among them).
        /// </summary>
        static string GetKeyName(Keys key)
        {
            if (key >= Keys.A && key <= Keys.Z) return key.ToString().ToLower();
            if (key >= Keys.D0 && key <= Keys.D9) return ((int)(key - Keys.D0)).ToString();
            if (key >= Keys.NumPad0 && key <= Keys.NumPad9) return ((int)(key - Keys.NumPad0)).ToString();
            if (key >= Keys.F1 && key <= Keys.F12) return "{" + key.ToString() + "}";

            switch (key)
            {
                case Keys.Space: return " ";
                case Keys.Enter: return "{ENTER}";
                case Keys.Back: return "{BACKSPACE}";
                case Keys.Tab: return "{TAB}";
                case Keys.Escape: return "{ESC}";
                case Keys.Delete: return "{DEL}";
                case Keys.Insert: return "{INS}";
                case Keys.Home: return "{HOME}";
                case Keys.End: return "{END}";
                case Keys.PageUp: return "{PGUP}";
                case Keys.PageDown: return "{PGDN}";
                case Keys.Up: return "{UP}";
                case Keys.Down: return "{DOWN}";
                case Keys.Left: return "{LEFT}";
                case Keys.Right: return "{RIGHT}";
            }
            return null;
        }
    }
}
