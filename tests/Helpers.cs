using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace Calleno.Tests
{
    /// <summary>
    /// What the tests share: the code's fixed AutoTest folder, a message pump and the operator's
    /// answer to the plug-in's dialog.
    /// </summary>
    static class Helpers
    {
        public const string AutoTestDir = "/DiskC/AutoTest";

        /// <summary>
        /// Lays the AutoTest folder anew with the given files (paths below it, with their text);
        /// null removes it.
        /// </summary>
        public static void LayAutoTestDir(params string[] files)
        {
            if (Directory.Exists(AutoTestDir)) Directory.Delete(AutoTestDir, true);
            if (files == null) return;
            Directory.CreateDirectory(AutoTestDir);
            for (int i = 0; i < files.Length; i += 2)
            {
                string path = Path.Combine(AutoTestDir, files[i]);
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllText(path, files[i + 1]);
            }
        }

        /// <summary>
        /// Runs the messages of this thread, as the MMI's loop would, until the condition holds
        /// or the time is up.
        /// </summary>
        public static bool PumpUntil(Func<bool> condition, int milliseconds)
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (!condition())
            {
                if (clock.ElapsedMilliseconds > milliseconds) return false;
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }

        /// <summary>
        /// Clicks the button with this text in the next dialog that opens on this thread.
        /// </summary>
        public static void AnswerDialog(string button)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                foreach (Form form in Application.OpenForms)
                    foreach (Control control in form.Controls)
                        if (control is Button && control.Text == button)
                        {
                            timer.Stop();
                            ((Button)control).PerformClick();
                            return;
                        }
            };
            timer.Start();
        }

        /// <summary>
        /// Captures what the module writes to the console.
        /// </summary>
        public static StringWriter CaptureConsole()
        {
            StringWriter writer = new StringWriter();
            Console.SetOut(TextWriter.Synchronized(writer));
            return writer;
        }
    }
}
