/*
 * Holds fixed device paths as nested classes, so a path reads as Paths.Res.Maker.Root.
 */
namespace Calleno.MMICommon
{
    public class Paths
    {
        public class Res
        {
            public class Maker
            {
                /// <summary>
                /// The machine maker's resources.
                /// </summary>
                public const string Root = "\\DiskC\\Res\\Maker";
            }
        }
    }
}
