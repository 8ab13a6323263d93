using System.IO;
using System.Xml;

using Calleno.MMICommon;
using Calleno.MMICommon.NKVersionClass;
using Calleno.MMICommon.PlatformApiEnum;
using Calleno.MMICommon.PlatformEnum;
using Xunit;

namespace Calleno.Tests
{
    public class MMICommonTests
    {
        [Fact]
        public void NetworkPlaces_MissingFileIsEmpty_AddAndPutAreFlushedToTheFile()
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            // A random name in the temp folder names no file, so the list starts empty.
            MMIConfig.ConfigInfo.Init(file);
            // An index with no entry reads as an empty place and does not throw.
            Assert.Equal("", MMIConfig.ConfigInfo.GetNetWorkPlace(0).szRemoteName);

            MMIConfig.ConfigInfo.AddNetWorkPlace(new MMIConfig.ConfigInfo.NetPlace { szRemoteName = "\\\\a\\share" });
            MMIConfig.ConfigInfo.AddNetWorkPlace(new MMIConfig.ConfigInfo.NetPlace { szRemoteName = "\\\\b\\share" });
            // PutNetWorkPlace replaces index 1, so the file holds a and then c. The file is loaded
            // below with no save call, which shows that every change is written at once.
            MMIConfig.ConfigInfo.PutNetWorkPlace(1, new MMIConfig.ConfigInfo.NetPlace { szRemoteName = "\\\\c\\share", szUserName = "op", szPassword = "pw" });

            XmlDocument doc = new XmlDocument();
            doc.Load(file);
            // Init adds the file's two entries after the two held.
            MMIConfig.ConfigInfo.Init(file);
            File.Delete(file);
            // Index 3 is the second entry from the file, c, and its password reads back as it was
            // given.
            Assert.Equal("pw", MMIConfig.ConfigInfo.GetNetWorkPlace(3).szPassword);
            XmlNodeList places = doc.SelectNodes("XMLRegistry/ComputerInfo/NetWorkPlaceList/NetWorkPlace");
            Assert.Equal(2, places.Count);
            Assert.Equal("\\\\a\\share", places[0]["RemoteName"].InnerText);
            Assert.Equal("\\\\c\\share", places[1]["RemoteName"].InnerText);
            Assert.Equal("op", places[1]["UserName"].InnerText);
            // The stored password differs from the one given, so the file holds it in protected
            // form.
            Assert.NotEqual("pw", places[1]["Password"].InnerText);
        }

        [Fact]
        public void NetworkPlaces_InitReadsTheEntries_WhateverTheirCase()
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            // The element names come in upper, lower and mixed case, so Init must match names
            // without regard to case.
            File.WriteAllText(file, "<XMLRegistry><ComputerInfo><NETWORKPLACELIST><networkplace><remotename>\\\\a\\share</remotename><UserName>op</UserName><Password>pw</Password></networkplace>" +
                "</NETWORKPLACELIST></ComputerInfo></XMLRegistry>");
            MMIConfig.ConfigInfo.Init(file);
            File.Delete(file);

            Assert.Equal("\\\\a\\share", MMIConfig.ConfigInfo.GetNetWorkPlace(0).szRemoteName);
            Assert.Equal("op", MMIConfig.ConfigInfo.GetNetWorkPlace(0).szUserName);
            // A password stored before protection reads as it stands.
            Assert.Equal("pw", MMIConfig.ConfigInfo.GetNetWorkPlace(0).szPassword);
            // Only one entry was read, so index 1 is empty.
            Assert.Equal("", MMIConfig.ConfigInfo.GetNetWorkPlace(1).szRemoteName);
        }

        [Fact]
        public void Platform_ResolutionClassOfTheScreen_SetsNamedSizes_RefusesCustom()
        {
            // tests/run gives the display 1024x768.
            Assert.Equal(ScrResolution.E1024x768, Platform.ScrResolution);

            // E800x480 is a named size, so it goes to the panel and PlatformAPI reads it back as
            // 800 by 480.
            Assert.Equal(PAPI_LcdResResult.PAPI_SUCCESS, Platform.SetLcdResolution(ScrResolution.E800x480));
            Assert.Equal(ScrResolution.E800x480, Platform.ScrResolution);
            uint width = 0, height = 0;
            PlatformAPI.GetLcdResolution(ref width, ref height);
            Assert.Equal(new uint[] { 800, 480 }, new[] { width, height });

            // Custom carries no size, so it fails and the class stays as last set.
            Assert.Equal(PAPI_LcdResResult.PAPI_FAIL, Platform.SetLcdResolution(ScrResolution.Custom));
            Assert.Equal(ScrResolution.E800x480, Platform.ScrResolution);
        }

        [Fact]
        public void NKVersion_TextOfReleaseLetterAndBeta()
        {
            // The text is major.minor, then a letter for a nonzero third number (3 gives C), then
            // a space, then (BetaN) for a nonzero fourth number.
            Assert.Equal("0.0 ", Platform.NKVer.Text);
            Assert.Equal("5.2C ", new NKVersion(5, 2, 3, 0).Text);
            Assert.Equal("5.2 (Beta4)", new NKVersion(5, 2, 0, 4).Text);
        }
    }
}
