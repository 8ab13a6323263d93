/*
 * Holds one machine-wide constant, the axis count of 18, exposed as Machine.Axis.Num.
 */
namespace Calleno.MMICommon
{
    public class Machine
    {
        internal class Axis {
            internal const int Num = 18 ;
        }
    }
}
