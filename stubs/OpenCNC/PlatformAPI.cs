// Stand-in for the board's platform API: the LCD panel, its size kept in memory and starting
// from the primary screen's. The board is not on these machines.
using System.Windows.Forms;

namespace Calleno.MMICommon.PlatformApiEnum
{
    public enum PAPI_LcdResResult
    {
        PAPI_SUCCESS = 0,
        PAPI_FAIL,
    }
}

namespace Calleno.MMICommon
{
    public class PlatformAPI
    {
        private static uint m_nWidth = (uint)Screen.PrimaryScreen.Bounds.Width;
        private static uint m_nHeight = (uint)Screen.PrimaryScreen.Bounds.Height;

        public static PlatformApiEnum.PAPI_LcdResResult GetLcdResolution(ref uint nWidth, ref uint nHeight)
        {
            nWidth = m_nWidth;
            nHeight = m_nHeight;
            return PlatformApiEnum.PAPI_LcdResResult.PAPI_SUCCESS;
        }

        public static PlatformApiEnum.PAPI_LcdResResult SetLcdResolution(uint nWidth, uint nHeight)
        {
            m_nWidth = nWidth;
            m_nHeight = nHeight;
            return PlatformApiEnum.PAPI_LcdResResult.PAPI_SUCCESS;
        }
    }
}
