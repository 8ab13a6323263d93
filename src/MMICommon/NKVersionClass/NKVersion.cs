/*
 * Stores a four-part version number and builds its display string once, in the constructor. The
 * read-only properties then return the stored parts and that string unchanged.
 */
using System;
using Calleno.OpenCNC;

namespace Calleno.MMICommon.NKVersionClass
{
    internal class NKVersion
    {
        private int m_nMajorVer = 0 ;
        private int m_nMinorVer = 0 ;
        private int m_nRelVer = 0 ;
        private int m_nTestVer = 0 ;
        private string m_szVersion ;

        internal NKVersion(int nMajorVer, int nMinorVer, int nRelVer, int nTestVer)
        {
            m_nMajorVer = nMajorVer;
            m_nMinorVer = nMinorVer;
            m_nRelVer = nRelVer;
            m_nTestVer = nTestVer;

            bool bTestVer = Convert.ToBoolean(m_nTestVer);
            bool bRelVer = Convert.ToBoolean(m_nRelVer);
            // Maps release 1 to 'A', 2 to 'B' and so on; for release 0 this character is never
            // used, because bRelVer is false.
            char cRelVer = (char)((m_nRelVer - 1) + 'A');
            string szMajorVer = m_nMajorVer.ToString();
            string szMinorVer = m_nMinorVer.ToString();
            string szRelVer = (bRelVer) ? cRelVer.ToString() : "";
            string szTestVer = (bTestVer) ? "(Beta" + m_nTestVer.ToString() + ")" : "";

            // For (2, 1, 3, 4) this gives "2.1C (Beta4)"; with test 0 the text still ends in the
            // separating space, as in "2.1C ".
            m_szVersion = szMajorVer + "." + szMinorVer + szRelVer + " " + szTestVer;
        }
        
        internal int Major
        {
            get
            {
                return m_nMajorVer;
            }
        }
        internal int Minor
        {
            get
            {
                return m_nMinorVer;
            }
        }
        internal int Release
        {
            get
            {
                return m_nRelVer;
            }
        }
        internal int Test
        {
            get
            {
                return m_nTestVer;
            }
        }

        internal string Text
        {
            get
            {
                return m_szVersion;
            }
        }
    }
}
