using System;

namespace Calleno.MMICommon.Tools
{
    public class Str
    {
        /// <summary>
        /// Equality that ignores case, so lower-case names match the mixed-case elements that
        /// MMIConfig writes.
        /// </summary>
        public static bool Equ(string szA, string szB)
        {
            return string.Equals(szA, szB, StringComparison.OrdinalIgnoreCase);
        }
    }

    public class Disk
    {
        public class File
        {
            /// <summary>
            /// Moves szSrc to szDest, replacing a szDest that exists.
            /// </summary>
            public static void CheckAndMove(string szSrc, string szDest)
            {
                if (System.IO.File.Exists(szDest)) System.IO.File.Delete(szDest);
                System.IO.File.Move(szSrc, szDest);
            }
        }
    }

    public class AutoTest
    {
        /// <summary>
        /// The switch of the auto-test counter rates; on unless the MMI turns it off.
        /// </summary>
        public static bool RefreshCountEnabled { get; set; } = true;
    }

    public class CopyProgress
    {
        /// <summary>
        /// Win32's CopyProgressRoutine, called by CopyFileEx as the copy goes on.
        /// </summary>
        public delegate uint Routine(long TotalFileSize, long TotalBytesTransferred, long StreamSize,
            long StreamBytesTransferred, uint dwStreamNumber, uint dwCallbackReason,
            IntPtr hSourceFile, IntPtr hDestinationFile, IntPtr lpData);
    }
}
