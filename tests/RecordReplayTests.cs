/*
 * Tests the record and replay modes of Src_AutoTestModule. When a Record.info file is in the
 * AutoTest folder, Init asks the operator what to do. Yes records keys into a new dated folder. No
 * moves Record.info over Record.bak and starts the replay. Cancel keeps the file and starts the
 * replay. The replay tests show a real window and pump messages until SendKeys has typed the
 * scripts into it.
 */
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using Calleno.IPlugins;
using Xunit;

namespace Calleno.Tests
{
    /// <summary>
    /// Record mode is read once a process: tests/run runs each test in a process of its own.
    /// </summary>
    public class RecordReplayTests
    {
        [Fact]
        public void Record_AnswerYes_WritesKeysInSendKeysNotation_AltAppsSplitsTheScript()
        {
            // The dialog helper is started before Init, so its timer can click the dialog that
            // Init opens on this thread.
            Helpers.LayAutoTestDir("Record.info", "");
            ScreenBase module = new Src_AutoTestModule();
            Helpers.AnswerDialog("Yes");
            module.Init();

            module.KeyDown(null, new KeyEventArgs(Keys.A));
            // ShiftKey alone has no SendKeys name, so it writes no line.
            module.KeyDown(null, new KeyEventArgs(Keys.ShiftKey | Keys.Shift));
            module.KeyDown(null, new KeyEventArgs(Keys.B | Keys.Shift));
            // Alt+Apps writes no key and moves the keys that follow into 002.txt.
            module.KeyDown(null, new KeyEventArgs(Keys.Apps | Keys.Alt));
            module.KeyDown(null, new KeyEventArgs(Keys.NumPad7));
            // Ctrl+F5 is written as ^{F5}.
            module.KeyDown(null, new KeyEventArgs(Keys.F5 | Keys.Control));
            module.KeyDown(null, new KeyEventArgs(Keys.Enter));

            string[] folders = Directory.GetDirectories(Helpers.AutoTestDir);
            Assert.Single(folders);
            Assert.Matches(new Regex(@"^\d{8}_\d{6}$"), Path.GetFileName(folders[0]));
            Assert.Equal(new[] { "a", "+b" }, File.ReadAllLines(Path.Combine(folders[0], "001.txt")));
            Assert.Equal(new[] { "7", "^{F5}", "{ENTER}" }, File.ReadAllLines(Path.Combine(folders[0], "002.txt")));
            // There are only two scripts, because a script file appears only when a key is
            // appended to it.
            Assert.Equal(2, Directory.GetFiles(folders[0]).Length);
        }

        [Fact]
        public void AnswerNo_ReplacesRecordBak_AndStartsReplay()
        {
            // Record.bak already holds "old", so answering No must replace it; the answer may not
            // fail because the file exists.
            Helpers.LayAutoTestDir("Record.info", "new", "Record.bak", "old");
            StringWriter console = Helpers.CaptureConsole();
            ScreenBase module = new Src_AutoTestModule();
            Helpers.AnswerDialog("No");
            module.Init();

            Assert.False(File.Exists(Path.Combine(Helpers.AutoTestDir, "Record.info")));
            Assert.Equal("new", File.ReadAllText(Path.Combine(Helpers.AutoTestDir, "Record.bak")));
            // The replay thread runs and finds no subfolder to play.
            Assert.True(Helpers.PumpUntil(() => console.ToString().StartsWith(ErrorCode.GetErrorCodeString(102)), 5000));
        }

        [Fact]
        public void AnswerCancel_KeepsRecordInfo_AndStartsReplay()
        {
            Helpers.LayAutoTestDir("Record.info", "");
            StringWriter console = Helpers.CaptureConsole();
            ScreenBase module = new Src_AutoTestModule();
            Helpers.AnswerDialog("Cancel");
            module.Init();

            Assert.True(File.Exists(Path.Combine(Helpers.AutoTestDir, "Record.info")));
            // Cancel makes no backup.
            Assert.False(File.Exists(Path.Combine(Helpers.AutoTestDir, "Record.bak")));
            Assert.True(Helpers.PumpUntil(() => console.ToString().StartsWith(ErrorCode.GetErrorCodeString(102)), 5000));
        }

        [Fact]
        public void Replay_SendsEveryScriptOfEveryFolder_InNameOrder_IntoTheActiveWindow()
        {
            // Laid out of order, so that only sorting plays them in order.
            Helpers.LayAutoTestDir("t2/001.txt", "+d\r\n", "t1/002.txt", "c\r\n", "t1/001.txt", "a\r\n\r\nb\r\n");
            // The window must be shown and focused before Init, because SendKeys types into
            // whatever window is active.
            TextBox screen = ShowScreen();
            ScreenBase module = new Src_AutoTestModule();
            module.Init();

            // The expected text is abcD. Folder t1 plays before t2 and 001 before 002, the empty
            // line is skipped, and +d is Shift+d, which types D. The 15 s limit covers the 500 ms
            // pause before each of the four lines.
            Assert.True(Helpers.PumpUntil(() => screen.Text == "abcD", 15000), "replayed: " + screen.Text);
        }

        [Fact]
        public void Replay_AltPause_PausesAndResumes()
        {
            Helpers.LayAutoTestDir("t1/001.txt", "a\r\nb\r\n");
            TextBox screen = ShowScreen();
            ScreenBase module = new Src_AutoTestModule();
            module.Init();
            // The replay waits 500 ms before its first line, so this Alt+Pause holds it before
            // anything is sent.
            module.KeyDown(null, new KeyEventArgs(Keys.Pause | Keys.Alt));

            // Nothing typed within 1.5 s shows that the pause held past that first 500 ms wait.
            Assert.False(Helpers.PumpUntil(() => screen.Text != "", 1500));
            module.KeyDown(null, new KeyEventArgs(Keys.Pause | Keys.Alt));
            // A second Alt+Pause resumes the replay, and both lines follow.
            Assert.True(Helpers.PumpUntil(() => screen.Text == "ab", 10000), "replayed: " + screen.Text);
        }

        /// <summary>
        /// A window with a focused text box, standing for the MMI screen.
        /// </summary>
        static TextBox ShowScreen()
        {
            Form form = new Form();
            TextBox screen = new TextBox { Multiline = true, Dock = DockStyle.Fill };
            form.Controls.Add(screen);
            form.Show();
            // Activate and Focus put the keys that SendKeys sends into this text box.
            form.Activate();
            screen.Focus();
            return screen;
        }
    }
}
