// Stand-in for the controller's thread class: a plain background thread, so the MMI can close
// while a replay runs.
using System.Threading;

namespace Calleno.OpenCNC.Threading
{
    public class MMI_Thread
    {
        private readonly Thread m_Thread;

        public MMI_Thread(ThreadStart start)
        {
            m_Thread = new Thread(start);
            m_Thread.IsBackground = true;
        }

        public void Start()
        {
            m_Thread.Start();
        }
    }
}
