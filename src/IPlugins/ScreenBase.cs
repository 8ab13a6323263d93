using System.Windows.Forms;

namespace Calleno.IPlugins
{
    /// <summary>
    /// The base of the MMI's screens: the MMI starts a screen through Init and hands it every key
    /// press through KeyDown.
    /// </summary>
    public class ScreenBase
    {
        public void Init()
        {
            On_Init();
        }

        public void KeyDown(object sender, KeyEventArgs e)
        {
            On_KeyDown(sender, e);
        }

        protected virtual void On_Init()
        {
        }

        protected virtual void On_KeyDown(object sender, KeyEventArgs e)
        {
        }
    }
}
