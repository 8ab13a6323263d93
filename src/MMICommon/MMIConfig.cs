/*
 * Keeps a static list of network places (remote name, user name, password) loaded from an XML
 * file, and writes the whole list back after every change. Init stores the path and imports
 * entries with a forward-only reader. Flush reloads the file as a DOM, rebuilds only
 * XMLRegistry/ComputerInfo/NetWorkPlaceList and saves it, so the rest of the file survives.
 * Passwords are written DPAPI-protected and Base64-encoded, and Unprotect reverses this on import.
 * Init has to run before any change, since Flush saves to the path it stores.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Collections.Generic;
using System.Windows.Forms;

using Calleno.MMICommon.Tools;
using Calleno.OpenCNC;

namespace Calleno.MMICommon
{
    public class MMIConfig
    {
        internal class ConfigInfo
        {
            #region Net
            internal static string szRemoteComputerName = "CallenoCNC";
            internal static string szRemoteFolderName = "\\Public\\.";

            internal class NetPlace
            {
                public string szRemoteName = "";
                public string szUserName = "";
                public string szPassword = "";
            }

            private static string m_szFilePath = "";
            /// <summary>
            /// Shared by all callers; positions in this list are the place numbers used by
            /// GetNetWorkPlace and PutNetWorkPlace.
            /// </summary>
            private static List<NetPlace> m_PlaceList = new List<NetPlace>();
            #endregion

            #region Interface
            internal static void Init(string szFilePath)
            {
                m_szFilePath = szFilePath;
                // Import appends to m_PlaceList without clearing it, so a second Init with the
                // same file adds the same places again.
                Import(szFilePath);
            }
            internal static void Flush()
            {
                NetPlace np;
                XmlDocument doc = new XmlDocument();
                // With no resolver, DTDs and external entities referenced by the file are not
                // fetched.
                doc.XmlResolver = null;

                try
                {
                    // A missing or unreadable file leaves an empty document, and the nodes below
                    // are then created from scratch.
                    doc.Load(m_szFilePath);
                }
                catch { }

                #region Root Node
                XmlElement RootElement = (XmlElement)(doc.SelectSingleNode("XMLRegistry"));
                if (RootElement == null)
                {
                    RootElement = doc.CreateElement("XMLRegistry");
                    doc.AppendChild(RootElement);
                }
                #endregion

                #region ComputerInfo Node
                XmlElement ComputerInfoElement = (XmlElement)RootElement.SelectSingleNode("ComputerInfo");
                if (ComputerInfoElement == null)
                {
                    ComputerInfoElement = doc.CreateElement("ComputerInfo");
                    RootElement.AppendChild(ComputerInfoElement);
                }
                #endregion

                #region NetWorkPlaceList Node
                XmlElement PlaceListElement = (XmlElement)ComputerInfoElement.SelectSingleNode("NetWorkPlaceList");
                if (PlaceListElement == null)
                {
                    PlaceListElement = doc.CreateElement("NetWorkPlaceList");
                    ComputerInfoElement.AppendChild(PlaceListElement);
                }
                // RemoveAll also drops the list element's attributes; the list is then rebuilt
                // entirely from memory, so entries removed from or reordered in memory are removed
                // or reordered in the file.
                PlaceListElement.RemoveAll();
                #endregion

                for (int i = 0; i < m_PlaceList.Count; i++)
                {
                    // i is below Count, so this returns the stored entry rather than a fresh one.
                    np = MMIConfig.ConfigInfo.GetNetWorkPlace(i);

                    #region NetWorkPlace Node
                    XmlElement PlaceElement = doc.CreateElement("NetWorkPlace");
                    PlaceListElement.AppendChild(PlaceElement);

                    XmlElement ValueElement = doc.CreateElement("RemoteName");
                    ValueElement.InnerText = np.szRemoteName;
                    PlaceElement.AppendChild(ValueElement);

                    ValueElement = doc.CreateElement("UserName");
                    ValueElement.InnerText = np.szUserName;
                    PlaceElement.AppendChild(ValueElement);

                    // Passwords are stored protected for the current user (DPAPI), as Base64 text.
                    ValueElement = doc.CreateElement("Password");
                    ValueElement.InnerText = Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(np.szPassword), null, DataProtectionScope.CurrentUser));
                    PlaceElement.AppendChild(ValueElement);

                    #endregion
                }

                // A save failure reaches the caller; the in-memory list stays changed.
                doc.Save(m_szFilePath);
            }

            /// <summary>
            /// Duplicates are not checked; each call adds an entry and rewrites the file.
            /// </summary>
            internal static void AddNetWorkPlace(NetPlace newVal)
            {
                m_PlaceList.Add(newVal);
                Flush();
            }
            /// <summary>
            /// Existing entries are returned by reference, so edits to them change the list but
            /// reach the file only at the next Flush. Past the end, a new empty NetPlace is
            /// returned and is not added.
            /// </summary>
            internal static NetPlace GetNetWorkPlace(int nNo)
            {
                NetPlace np;

                if (nNo < m_PlaceList.Count)
                {
                    np = m_PlaceList[nNo];
                }
                else
                {
                    np = new NetPlace();
                }

                return np;
            }
            /// <summary>
            /// Replaces an existing entry. When the list is empty, a non-negative nNo adds newVal
            /// as the first entry. An index past the end of a non-empty list changes and writes
            /// nothing: with 2 entries, nNo 1 replaces the second and nNo 5 is ignored.
            /// </summary>
            internal static void PutNetWorkPlace(int nNo, NetPlace newVal)
            {
                if (nNo < m_PlaceList.Count)
                {
                    m_PlaceList[nNo] = newVal;
                    Flush();
                }
                if (m_PlaceList.Count == 0)
                {
                    m_PlaceList.Add(newVal);
                    Flush();
                }
            }
            #endregion

            #region Function
            private static void Import(string szConfigFilePath)
            {
                bool _Grp_ComputerInfo = false;
                bool _Grp_NetWorkPlaceList = false;
                bool _Grp_NetWorkPlace = false;

                NetPlace np = null;

                // The reader moves forward only. Three flags track whether it is inside
                // ComputerInfo, NetWorkPlaceList and NetWorkPlace. All tests run on the same start
                // tag, so a networkplace element counts only inside a networkplacelist inside
                // computerinfo.
                XmlTextReader textReader = new XmlTextReader(szConfigFilePath);
                textReader.XmlResolver = null;
                try
                {
                    while (textReader.Read())
                    {
                        switch (textReader.NodeType)
                        {
                            case XmlNodeType.Element:
                                #region computerinfo
                                if (Calleno.MMICommon.Tools.Str.Equ(textReader.Name, "computerinfo"))
                                {
                                    _Grp_ComputerInfo = true;
                                }

                                if (_Grp_ComputerInfo)
                                {
                                    if (Calleno.MMICommon.Tools.Str.Equ(textReader.Name, "networkplacelist"))
                                    {
                                        _Grp_NetWorkPlaceList = true;
                                    }

                                    if (_Grp_NetWorkPlaceList)
                                    {
                                        if (Calleno.MMICommon.Tools.Str.Equ(textReader.Name, "networkplace"))
                                        {
                                            _Grp_NetWorkPlace = true;
                                            // An entry begins at each NetWorkPlace start tag and
                                            // is added only at its end tag; a self-closing
                                            // NetWorkPlace element raises no end tag event and is
                                            // never added.
                                            np = new NetPlace();
                                        }

                                        if (_Grp_NetWorkPlace && (np != null))
                                        {
                                            if (Calleno.MMICommon.Tools.Str.Equ(textReader.Name, "remotename"))
                                            {
                                                // ReadString takes the element's text and leaves the
                                                // reader on its end tag.
                                                np.szRemoteName = textReader.ReadString();
                                            }
                                            else if (Calleno.MMICommon.Tools.Str.Equ(textReader.Name, "username"))
                                            {
                                                np.szUserName = textReader.ReadString();
                                            }
                                            else if (Calleno.MMICommon.Tools.Str.Equ(textReader.Name, "password"))
                                            {
                                                np.szPassword = Unprotect(textReader.ReadString());
                                            }
                                        }
                                    }

                                }
                                #endregion
                                break;
                            case XmlNodeType.EndElement:
                                #region computerinfo
                                if (Calleno.MMICommon.Tools.Str.Equ(textReader.Name, "networkplacelist"))
                                {
                                    _Grp_NetWorkPlaceList = false;
                                }
                                else if (Calleno.MMICommon.Tools.Str.Equ(textReader.Name, "networkplace"))
                                {
                                    _Grp_NetWorkPlace = false;
                                    m_PlaceList.Add(np);
                                }
                                else if (Calleno.MMICommon.Tools.Str.Equ(textReader.Name, "computerinfo"))
                                {
                                    _Grp_ComputerInfo = false;
                                    // Closing the reader at the end of ComputerInfo makes the next
                                    // Read return false, so the loop ends and anything after that
                                    // section is ignored.
                                    textReader.Close();
                                }
                                #endregion
                                break;
                        }
                    }
                    textReader.Close();
                }
                catch
                {
                    // Any error, such as a missing file or malformed XML, ends the import without
                    // a message; entries completed before it stay in the list.
                    if (textReader != null) textReader.Close();
                }
            }

            /// <summary>
            /// A password that was stored before protection is read as it stands.
            /// </summary>
            private static string Unprotect(string szPassword)
            {
                // Reverses Flush: Base64 decode, DPAPI unprotect for the current Windows user,
                // then UTF-8 decode. Text that is not Base64, or that was protected for another
                // user, lands in the catch blocks and is returned unchanged.
                try
                {
                    return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(szPassword), null, DataProtectionScope.CurrentUser));
                }
                catch (FormatException) { }
                catch (CryptographicException) { }
                return szPassword;
            }
            #endregion
        }
    }
}
