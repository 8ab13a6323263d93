using System.IO;

using Calleno.MMICommon;

namespace Calleno.Plugins.Net
{
    class _SharedFolder
    {
        /// <summary>
        /// True when the first stored network place names a folder that can be reached.
        /// </summary>
        public static bool Init()
        {
            return Directory.Exists(MMIConfig.ConfigInfo.GetNetWorkPlace(0).szRemoteName);
        }
    }
}
