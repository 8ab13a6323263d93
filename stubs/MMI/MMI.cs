// Stand-in for the MMI shell that loads the plug-in: one window whose text box stands for the MMI
// screen taking the operator's keys. It creates the auto-test module, starts it when the window
// loads and hands it every key press of the window.
using System;
using System.Windows.Forms;

using Calleno.IPlugins;

namespace Calleno.MMI
{
    public class MainForm : Form
    {
        readonly ScreenBase m_Module = new Src_AutoTestModule();

        public MainForm()
        {
            Text = "MMI";
            KeyPreview = true;
            Controls.Add(new TextBox { Name = "Screen", Multiline = true, Dock = DockStyle.Fill });
            Load += (sender, e) => m_Module.Init();
            KeyDown += m_Module.KeyDown;
        }

        [STAThread]
        static void Main()
        {
            Application.Run(new MainForm());
        }
    }
}
