using System;
using System.IO;

using Calleno.IPlugins;
using Calleno.MMICommon;
using Calleno.OpenCNC;
using Xunit;

namespace Calleno.Tests
{
    public class ModuleTests
    {
        [Fact]
        public void Start_StampsR20060AndR20061_LoadsNetworkPlaces_AndReportsAMissingFolder()
        {
            Helpers.LayAutoTestDir(null);
            string config = Paths.Res.Maker.Root.Replace('\\', '/') + "/Common/ConfigInfo.xml";
            Directory.CreateDirectory(Path.GetDirectoryName(config));
            File.WriteAllText(config, "<XMLRegistry><ComputerInfo><NetWorkPlaceList><NetWorkPlace>" +
                "<RemoteName>\\\\host\\share</RemoteName></NetWorkPlace></NetWorkPlaceList></ComputerInfo></XMLRegistry>");
            StringWriter console = Helpers.CaptureConsole();
            try
            {
                int before = Now();
                ScreenBase module = new Src_AutoTestModule();
                // The constructor stamps R20060 as HHmmss, so the stamp must lie between the times
                // read on either side; 09:05:07, for example, reads 90507.
                Assert.InRange(Cnc.PLC.RRegister[20060], before, Now());
                int started = Now();
                module.Init();
                // Init stamps R20061 in the same way.
                Assert.InRange(Cnc.PLC.RRegister[20061], started, Now());
                Assert.Equal("\\\\host\\share", MMIConfig.ConfigInfo.GetNetWorkPlace(0).szRemoteName);
                // The replay runs on its own thread, so the test pumps messages until the console
                // shows code 101, the report for the missing AutoTest folder.
                Assert.True(Helpers.PumpUntil(() => console.ToString().StartsWith(ErrorCode.GetErrorCodeString(101)), 5000));
            }
            finally
            {
                File.Delete(config);
            }
        }

        [Fact]
        public void CounterRates_FirstTickIsBaseline_ThenRatesPerSecond_UnchangedKeepsItsRate()
        {
            ScreenBase module = StartModule();
            Cnc.PLC.RRegister[20010] = 1000;
            Cnc.PLC.RRegister[20021] = 7;
            WaitForTick();
            // The first tick only takes 1000 as its baseline, so the rate in R20020 stays 0.
            Assert.Equal(0, Cnc.PLC.RRegister[20020]);

            // A rise of 300 over roughly one second should give a rate near 300 per second.
            Cnc.PLC.RRegister[20010] += 300;
            WaitForTick();

            // The tick clock is real: one tick a second, give or take the message loop.
            Assert.InRange(Cnc.PLC.RRegister[20020], 240, 310);
            // R20021 was set before the first tick and still reads 7, so a rate whose counter did
            // not change is left as it was.
            Assert.Equal(7, Cnc.PLC.RRegister[20021]);
        }

        [Fact]
        public void FlashCounters_WrittenEachTick_AndNoRatesWhileTheSwitchIsOff()
        {
            // The switch is static and is not restored here.
            Calleno.MMICommon.Tools.AutoTest.RefreshCountEnabled = false;
            ScreenBase module = StartModule();
            Cnc.PLC.RRegister[20020] = -5;
            WaitForTick();
            Cnc.PLC.RRegister[20010] += 300;
            WaitForTick();

            // With the switch off, R20020 keeps the -5 set by the test even though R20010 rose.
            Assert.Equal(-5, Cnc.PLC.RRegister[20020]);
            // FMD reports the disk not ready on this build, so the counters read 0.
            Assert.Equal(new[] { 0, 0 }, Cnc.PLC.RRegister.Dump(20100, 2));
            Assert.Equal(new[] { 0, 0 }, Cnc.PLC.RRegister.Dump(20110, 2));
        }

        /// <summary>
        /// The time as the module stamps it, HHmmss, which grows with the time of day.
        /// </summary>
        static int Now()
        {
            // For example, 14:03:09 gives 140309. The value drops back to a small number at
            // midnight.
            return Convert.ToInt32(DateTime.Now.ToString("HHmmss"));
        }

        static ScreenBase StartModule()
        {
            Helpers.LayAutoTestDir(null);
            ScreenBase module = new Src_AutoTestModule();
            module.Init();
            return module;
        }

        /// <summary>
        /// Every tick writes the flash counters: marks them, then runs the messages until one is
        /// written.
        /// </summary>
        static void WaitForTick()
        {
            // The value -1 marks registers 20100 to 20101 and 20110 to 20111, which a tick
            // overwrites with the counters (0 on this build).
            for (int i = 0; i < 2; i++)
            {
                Cnc.PLC.RRegister[20100 + i] = -1;
                Cnc.PLC.RRegister[20110 + i] = -1;
            }
            // Only R20111 is watched. The 3 s limit is three times the one-second tick.
            Assert.True(Helpers.PumpUntil(() => Cnc.PLC.RRegister[20111] != -1, 3000));
        }
    }
}
