// Stand-in for the CNC controller: the PLC's R registers, the kernel's debug variables and the
// board's sensors, kept in memory. The real controller is not on these machines.
using System.Diagnostics;

namespace Calleno.OpenCNC
{
    public class Cnc
    {
        public class PLC
        {
            /// <summary>
            /// The R registers, read and written by index.
            /// </summary>
            public static readonly RegisterBank RRegister = new RegisterBank(65536);
        }

        public class RegisterBank
        {
            private readonly int[] m_nValues;

            internal RegisterBank(int nCount)
            {
                m_nValues = new int[nCount];
            }

            public int this[int nIndex]
            {
                get { return m_nValues[nIndex]; }
                set { m_nValues[nIndex] = value; }
            }

            /// <summary>
            /// A copy of nCount registers from nStart.
            /// </summary>
            public int[] Dump(int nStart, int nCount)
            {
                int[] nValues = new int[nCount];
                System.Array.Copy(m_nValues, nStart, nValues, 0, nCount);
                return nValues;
            }
        }

        public class DebugVar
        {
            private static readonly Stopwatch m_Clock = Stopwatch.StartNew();

            /// <summary>
            /// Variable 1 is the kernel's tick counter (one tick a millisecond since the stand-in
            /// started), variable 4 the tick length in microseconds; the others read 0.
            /// </summary>
            public static int[] Dump(int nNo, int nCount)
            {
                int[] nValues = new int[nCount];
                for (int i = 0; i < nCount; i++)
                {
                    if (nNo + i == 1) nValues[i] = (int)m_Clock.ElapsedMilliseconds;
                    if (nNo + i == 4) nValues[i] = 1000;
                }
                return nValues;
            }
        }

        public class Hardware
        {
            /// <summary>
            /// The controller's sensors in degrees Celsius; 0 until set.
            /// </summary>
            public static int CPUTemperature { get; set; }
            public static int SystemTemperature { get; set; }
        }
    }
}
