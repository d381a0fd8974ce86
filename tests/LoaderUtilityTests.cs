/*
 * Exercises LoaderUtility against a TestSite whose simulator serves instruments and the WDHCP list
 * on loopback addresses. Each test starts instruments from "IP,product,serial,version" strings and
 * writes .sft files and a config. It then runs Scan to fill LoadingInfos, keyed by IP address, and
 * checks file selection, version comparison, loading, stopping, identify or serial-number changes.
 * TestSite.Load gives, for each IP address, the list of LoadingState values seen. Several tests
 * change static switches on LoaderUtility, such as OverrideValidation and
 * CopySFTtoDefaultDirectory.
 */
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace Talrelor.DALLENOR.Tests
{
    public class LoaderUtilityTests
    {
        private const string ALLIANCE_AT_2 = "127.0.0.2," + TestSite.ALLIANCE + ",A1001,2.00";
        private const string UV_AT_3 = "127.0.0.3," + TestSite.UV + ",U2002,1.10";
        private const string RI_AT_4 = "127.0.0.4," + TestSite.RI + ",R4004,3.00";

        #region Scan
        [Fact]
        public void Scan_ListsServedAndConfiguredInstruments_AndMarksTheUnreachableUnsupported()
        {
            using (TestSite site = new TestSite())
            {
                site.StartSimulator(ALLIANCE_AT_2, UV_AT_3);
                // The config adds an unreachable Column Heater at .9 and a Pump at .8 whose loader
                // type is not TalrelorLoader. It also names .2, which the simulator serves too; .2
                // still yields a single key, so four entries are expected.
                site.WriteConfig(TestSite.ConfigInstrument("127.0.0.9", "Column Heater", "TalrelorLoader")
                    + TestSite.ConfigInstrument("127.0.0.8", "Pump", "OtherLoader")
                    + TestSite.ConfigInstrument("127.0.0.2", TestSite.ALLIANCE, "TalrelorLoader"), "");

                LoaderUtility lu;
                string xml = site.Scan(out lu);

                // Scan returns the XML of the WDHCP list, so the served .3 appears in it.
                Assert.Contains("127.0.0.3", xml);
                Assert.Equal(new[] { "127.0.0.2", "127.0.0.3", "127.0.0.8", "127.0.0.9" }, sorted(lu.LoadingInfos.Keys));
                Assert.Equal("2.00", lu.LoadingInfos["127.0.0.2"].InstrumentFlashHeader.Version);
                // The serial number read through ILoaderInfo comes from the header read from the
                // instrument.
                Assert.Equal("U2002", lu.LoadingInfos["127.0.0.3"].ILoaderInfo.SerialNumber);
                Assert.True(lu.LoadingInfos["127.0.0.3"].IsSupported);
                // Nothing answers on .9; .8 has a loader type that is not known.
                Assert.False(lu.LoadingInfos["127.0.0.9"].IsSupported);
                Assert.Null(lu.LoadingInfos["127.0.0.9"].InstrumentFlashHeader);
                Assert.False(lu.LoadingInfos["127.0.0.8"].IsSupported);
                Assert.Null(lu.LoadingInfos["127.0.0.8"].ILoaderInfo);
            }
        }

        [Fact]
        public void Scan_WithoutWDHCPService_ReportsError()
        {
            using (TestSite site = new TestSite())
            {
                LoaderUtility lu;
                // No simulator is started, so nothing answers on the WDHCP port and Scan returns
                // the string ERROR.
                Assert.Equal("ERROR", site.Scan(out lu));
            }
        }
        #endregion Scan

        #region Firmware status
        [Fact]
        public void Versions_SelectOverrideOrLoneCandidate_AndCompareVersionAndCheckValue()
        {
            using (TestSite site = new TestSite())
            {
                // The five instruments cover the cases below. The Alliance has two files and an
                // override, the UV has its file in a subfolder and the RI has a file matching in
                // version and check value. The Pump's file has the same version but another check
                // value, and the Heater has no file.
                site.StartSimulator(ALLIANCE_AT_2, UV_AT_3, RI_AT_4, "127.0.0.5,Pump,P5005,1.00", "127.0.0.6,Heater,H6006,1.00");
                site.WriteSft("alliance_2.05.sft", TestSite.ALLIANCE, "2.05", 1);
                string override210 = site.WriteSft("alliance_2.10.sft", TestSite.ALLIANCE, "2.10", 2);
                Directory.CreateDirectory(Path.Combine(site.Folder, "Firmware", "UV"));
                string uv = Path.Combine(site.Folder, "Firmware", "UV", "uv_1.20.sft");
                File.Move(site.WriteSft("uv_1.20.sft", TestSite.UV, "1.20", 3), uv);
                // The simulator builds its headers with check value 0, so this 3.00 RI file with
                // check 0 matches the instrument exactly.
                site.WriteSft("ri_3.00.sft", TestSite.RI, "3.00", 0);
                // Check value 7 against the instrument's 0 makes the Pump not current, although
                // both are 1.00.
                site.WriteSft("pump_1.00.sft", "Pump", "1.00", 7);
                // The override names the 2.10 file for the Alliance product, which settles the
                // choice between its two candidates.
                site.WriteConfig("", "<SFTOverride ProdName=\"" + TestSite.ALLIANCE + "\" FileName=\"alliance_2.10.sft\" />");

                LoaderUtility lu;
                site.Scan(out lu);

                LoaderUtility.InstrumentLoadingInfo alliance = lu.LoadingInfos["127.0.0.2"];
                Assert.Equal(2, alliance.FileFlashHeaders.Count);
                Assert.Equal(override210, alliance.SelectedFilePath);
                Assert.False(alliance.IsCurrent);
                LoaderUtility.InstrumentLoadingInfo uvDetector = lu.LoadingInfos["127.0.0.3"];
                // The file moved under Firmware/UV is still found, so the search reaches
                // subfolders; after File.Move only the new path exists.
                Assert.Equal(new[] { uv }, sorted(uvDetector.FileFlashHeaders.Keys));
                Assert.Equal(uv, uvDetector.SelectedFilePath);
                Assert.True(lu.LoadingInfos["127.0.0.4"].IsCurrent);
                // Same version, other check value.
                Assert.True(lu.LoadingInfos["127.0.0.5"].IsFilePathSelected);
                Assert.False(lu.LoadingInfos["127.0.0.5"].IsCurrent);
                // The Heater has no file, so its dictionary is empty and nothing is selected.
                Assert.Empty(lu.LoadingInfos["127.0.0.6"].FileFlashHeaders);
                Assert.False(lu.LoadingInfos["127.0.0.6"].IsFilePathSelected);
            }
        }

        [Fact]
        public void Versions_WithOverridesDisabled_LeaveSeveralCandidatesUnselected()
        {
            using (TestSite site = new TestSite())
            {
                site.StartSimulator(ALLIANCE_AT_2);
                site.WriteSft("alliance_2.05.sft", TestSite.ALLIANCE, "2.05", 1);
                site.WriteSft("alliance_2.10.sft", TestSite.ALLIANCE, "2.10", 2);
                site.WriteConfig("", "<SFTOverride ProdName=\"" + TestSite.ALLIANCE + "\" FileName=\"alliance_2.10.sft\" />");
                // With overrides turned off, the config entry is ignored and the two candidates
                // leave SelectedFilePath as the empty string.
                LoaderUtility.DisableSFTConfigOverrides = true;

                LoaderUtility lu;
                site.Scan(out lu);

                Assert.Equal(2, lu.LoadingInfos["127.0.0.2"].FileFlashHeaders.Count);
                Assert.Equal(string.Empty, lu.LoadingInfos["127.0.0.2"].SelectedFilePath);
            }
        }
        #endregion Firmware status

        #region Choosing a file
        [Fact]
        public void SelectFilePath_RefusesOtherProductUnlessOverridden_AndCopiesUnlessTurnedOff()
        {
            using (TestSite site = new TestSite())
            {
                site.StartSimulator(ALLIANCE_AT_2);
                LoaderUtility lu;
                site.Scan(out lu);
                LoaderUtility.InstrumentLoadingInfo ili = lu.LoadingInfos["127.0.0.2"];
                // The files are moved into a bin subfolder, so a copy in the site folder can be
                // told apart from its source.
                string elsewhere = Path.Combine(site.Folder, "bin");
                string uv = Path.Combine(elsewhere, "uv.sft");
                File.Move(site.WriteSft("uv.sft", TestSite.UV, "1.20", 3), uv);
                string alliance = Path.Combine(elsewhere, "alliance.sft");
                File.Move(site.WriteSft("alliance.sft", TestSite.ALLIANCE, "2.10", 2), alliance);

                // A UV file is refused for the Alliance with either value of the second argument,
                // and the instrument stays without a selected file.
                Assert.False(ili.SelectFilePath(uv, true));
                Assert.False(ili.SelectFilePath(uv, false));
                Assert.False(ili.IsFilePathSelected);

                Assert.True(ili.SelectFilePath(alliance, true));
                // With copying on, the chosen file is copied into the site folder, and the copy,
                // not the source, becomes the selected path.
                string copy = Path.Combine(site.Folder, "alliance.sft");
                Assert.Equal(copy, ili.SelectedFilePath);
                Assert.True(File.Exists(copy));
                // FileVersion read through ILoaderInfo now reflects the chosen file's header.
                Assert.Equal("2.10", ili.ILoaderInfo.FileVersion);

                // OverrideValidation lets a file of another product be chosen; with copying off,
                // the source path is kept and no copy appears.
                LoaderUtility.OverrideValidation = true;
                LoaderUtility.CopySFTtoDefaultDirectory = false;
                Assert.True(ili.SelectFilePath(uv, true));
                Assert.Equal(uv, ili.SelectedFilePath);
                Assert.False(File.Exists(Path.Combine(site.Folder, "uv.sft")));
                // Both files are now candidates that the list may select.
                Assert.True(ili.SelectFilePath(copy, false));
            }
        }
        #endregion Choosing a file

        #region Loading
        [Fact]
        public void LoadFirmwares_LoadsEachMarkedInstrument_UntilItReportsTheNewFirmware()
        {
            using (TestSite site = new TestSite())
            {
                site.StartSimulator(ALLIANCE_AT_2, UV_AT_3);
                // 0xBEEF is the check value written into the file, and the test later expects it
                // back from the instrument.
                site.WriteSft("alliance_2.10.sft", TestSite.ALLIANCE, "2.10", 0xBEEF, 20000);
                site.WriteSft("uv_1.20.sft", TestSite.UV, "1.20", 3);
                LoaderUtility lu;
                site.Scan(out lu);
                // Only .2 is marked, so .3 must stay Idle and keep 1.10 although a newer UV file
                // exists.
                lu.LoadingInfos["127.0.0.2"].IsMarkedForUpdate = true;

                Dictionary<string, List<LoadingState>> states = TestSite.Load(lu);

                Assert.Equal(new[] { "127.0.0.2" }, sorted(states.Keys));
                // A successful load passes through Loading, RebootingBoss and Complete, in that
                // order.
                Assert.Equal(new[] { LoadingState.Loading, LoadingState.RebootingBoss, LoadingState.Complete }, states["127.0.0.2"].ToArray());
                LoaderUtility.InstrumentLoadingInfo alliance = lu.LoadingInfos["127.0.0.2"];
                Assert.Equal(100, alliance.PercentComplete);
                Assert.Equal(100, lu.TotalPercentComplete);
                // IsCurrent holds because the header read after the load carries the file's
                // version and check value.
                Assert.True(alliance.IsCurrent);
                Assert.Equal(0xBEEFu, alliance.InstrumentFlashHeader.IMGcheckField);
                // The serial number survives the load because the simulator keeps its own serial
                // when it stores an image.
                Assert.Equal("A1001", alliance.InstrumentFlashHeader.SerialNumber);
                Assert.Equal(LoadingState.Idle, lu.LoadingInfos["127.0.0.3"].State);
                Assert.Equal("1.10", lu.LoadingInfos["127.0.0.3"].InstrumentFlashHeader.Version);
            }
        }

        [Fact]
        public void LoadFirmwares_ImageRefusedByInstrument_EndsInError()
        {
            using (TestSite site = new TestSite())
            {
                site.StartSimulator(ALLIANCE_AT_2);
                string uv = site.WriteSft("uv.sft", TestSite.UV, "1.20", 3);
                LoaderUtility lu;
                site.Scan(out lu);
                LoaderUtility.InstrumentLoadingInfo ili = lu.LoadingInfos["127.0.0.2"];
                // OverrideValidation is needed to select a UV file for the Alliance at all. The
                // simulator then answers false because the product names differ, and the load ends
                // in Error.
                LoaderUtility.OverrideValidation = true;
                Assert.True(ili.SelectFilePath(uv, true));
                ili.IsMarkedForUpdate = true;

                Dictionary<string, List<LoadingState>> states = TestSite.Load(lu);

                Assert.Equal(new[] { LoadingState.Loading, LoadingState.Error }, states["127.0.0.2"].ToArray());
                // The total still reaches 100 when the only load fails.
                Assert.Equal(100, lu.TotalPercentComplete);
                Assert.Equal("2.00", ili.InstrumentFlashHeader.Version);
            }
        }

        [Fact]
        public void StopLoad_EndsARunningTransferInError()
        {
            using (TestSite site = new TestSite())
            {
                site.StartSimulator(ALLIANCE_AT_2);
                site.WriteSft("alliance_2.10.sft", TestSite.ALLIANCE, "2.10", 2, 400000);
                LoaderUtility lu;
                site.Scan(out lu);
                LoaderUtility.InstrumentLoadingInfo ili = lu.LoadingInfos["127.0.0.2"];
                ili.IsMarkedForUpdate = true;
                // The handler runs as percent updates arrive and stops the transfer at 1 percent,
                // long before the whole image is sent.
                ili.PercentChanged += delegate
                {
                    if (ili.PercentComplete == 1)
                        ili.StopLoad();
                };

                Dictionary<string, List<LoadingState>> states = TestSite.Load(lu);

                Assert.Equal(new[] { LoadingState.Loading, LoadingState.Error }, states["127.0.0.2"].ToArray());
                // A fresh scan shows the instrument still at 2.00, since the simulator replaces
                // its header only after receiving the whole image.
                site.Scan(out lu);
                Assert.Equal("2.00", lu.LoadingInfos["127.0.0.2"].InstrumentFlashHeader.Version);
            }
        }
        #endregion Loading

        #region Identify and serial number
        [Fact]
        public void VisualIdentifyAndSerialNumber_ReachTheInstrument()
        {
            using (TestSite site = new TestSite())
            {
                site.StartSimulator(ALLIANCE_AT_2, UV_AT_3);
                LoaderUtility lu;
                site.Scan(out lu);
                // True because the served .2 is an Alliance.
                Assert.True(lu.ContainsAlliance());

                lu.LoadingInfos["127.0.0.3"].VisualIdentify();
                lu.LoadingInfos["127.0.0.3"].ILoaderInfo.SerialNumber = "U9999";

                // The simulator log proves that the identify command reached .3.
                Assert.Contains("127.0.0.3: identify: UV Detector blinks", site.SimulatorLog.ToString());
                Assert.Equal("U9999", lu.LoadingInfos["127.0.0.3"].InstrumentFlashHeader.SerialNumber);
                // A second scan reads the WDHCP list again, and the list now carries the new
                // serial number.
                string xml = site.Scan(out lu);
                Assert.Contains("U9999", xml);
                Assert.Equal("U9999", lu.LoadingInfos["127.0.0.3"].InstrumentFlashHeader.SerialNumber);
            }
        }

        [Fact]
        public void ContainsAlliance_IsFalseWithoutAnAlliance()
        {
            using (TestSite site = new TestSite())
            {
                site.StartSimulator(UV_AT_3);
                LoaderUtility lu;
                site.Scan(out lu);
                Assert.False(lu.ContainsAlliance());
            }
        }
        #endregion Identify and serial number

        private static string[] sorted(IEnumerable<string> keys)
        {
            // Dictionary key order is not guaranteed, so the keys are sorted before being compared
            // with an ordered array.
            List<string> list = new List<string>(keys);
            list.Sort();
            return list.ToArray();
        }
    }
}
