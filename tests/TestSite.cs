/*
 * Builds a throwaway site folder, serves its instruments from an InstrumentSimulator, and drives
 * LoaderUtility through its asynchronous scan and load, blocking until its events report
 * completion. A test writes firmware files and the config, starts the simulator, then calls Scan
 * and passes the LoaderUtility it returns to Load. Dispose stops the simulator and deletes the
 * folder. Tests run one at a time because LoaderUtility settings are static and shared.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Talrelor.DALLENOR.Stubs;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Talrelor.DALLENOR.Tests
{
    /// <summary>
    /// A site folder (bin/Autoloader.xml, Firmware/*.sft) in the temp folder, the stand-in serving
    /// its instruments, and a LoaderUtility on it as the main window sets it up.
    /// </summary>
    public class TestSite : IDisposable
    {
        public const string ALLIANCE = "Alliance Separations Module";
        public const string UV = "UV Detector";
        public const string RI = "RI Detector";

        /// <summary>
        /// The GUID in "N" format gives each instance its own directory, so files left by one test
        /// never reach another.
        /// </summary>
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "AutoLoaderTest_" + Guid.NewGuid().ToString("N"));
        public readonly StringWriter SimulatorLog = new StringWriter();
        private InstrumentSimulator simulator;

        public TestSite()
        {
            Directory.CreateDirectory(Path.Combine(Folder, "bin"));
            Directory.CreateDirectory(Path.Combine(Folder, "Firmware"));
            // These are static, so a value set by an earlier test would otherwise carry into this
            // one; resetting them gives every test the same starting settings.
            LoaderUtility.ServiceMode = false;
            LoaderUtility.OverrideValidation = false;
            LoaderUtility.CopySFTtoDefaultDirectory = true;
            LoaderUtility.DisableSFTConfigOverrides = false;
        }

        /// <summary>
        /// Each instrument as "IP,product name,serial number,firmware version".
        /// </summary>
        public void StartSimulator(params string[] instruments)
        {
            simulator = new InstrumentSimulator(instruments, SimulatorLog);
            simulator.Start();
        }

        /// <summary>
        /// The file is the flash header followed by imageSize zero bytes, so with the default it
        /// holds the header plus 1000 bytes of image.
        /// </summary>
        public string WriteSft(string fileName, string prodName, string version, uint checkField, int imageSize = 1000)
        {
            string path = Path.Combine(Folder, "Firmware", fileName);
            using (BinaryWriter writer = new BinaryWriter(File.Create(path)))
            {
                new FlashHeader(prodName, string.Empty, version, checkField).Write(writer);
                writer.Write(new byte[imageSize]);
            }
            return path;
        }

        public void WriteConfig(string instruments, string sftOverrides)
        {
            // Both arguments are inserted as raw XML, so callers pass fragments such as
            // ConfigInstrument output; empty strings yield empty elements.
            File.WriteAllText(Path.Combine(Folder, "bin", "Autoloader.xml"),
                "<AutoLoader><Instruments>" + instruments + "</Instruments><SFTOverrides>" + sftOverrides + "</SFTOverrides></AutoLoader>");
        }

        public static string ConfigInstrument(string ip, string name, string loaderType)
        {
            // The serial number is fixed at C1, and the IP address is argument {0} though it is
            // written after the name.
            return string.Format("<WDHCPInstrumentInfo><InstrumentName>{1}</InstrumentName><InstrumentSerialNumber>C1</InstrumentSerialNumber>"
                + "<IPAddress>{0}</IPAddress><LoaderType>{2}</LoaderType></WDHCPInstrumentInfo>", ip, name, loaderType);
        }

        /// <summary>
        /// Runs a scan as the main window does: config instruments, WDHCP discovery, headers,
        /// then the versions once both kinds of header are in. Returns the discovery XML.
        /// </summary>
        public string Scan(out LoaderUtility loaderUtility)
        {
            LoaderUtility lu = new LoaderUtility();
            lu.ConfigFileName = Path.Combine(Folder, "bin", "Autoloader.xml");
            lu.FirmwareSearchPath = Folder;
            lu.DetectAndProcessInstruments();

            string discoveryXml = null;
            // Discovery is reported first, or after the versions when WDHCP fails.
            CountdownEvent done = new CountdownEvent(2);
            lu.DiscoveryFinished += delegate(object sender, LoaderUtility.DiscoveryEventArgs e)
            {
                discoveryXml = e.DiscoveryXml;
                done.Signal();
            };
            // Versions are determined only once the headers are in, by chaining from this event.
            lu.RetrieveFileFlashHeadersFinished += delegate { lu.DeturmineVersions(); };
            lu.DeturmineVersionsFinished += delegate { done.Signal(); };
            // The handlers are attached before discovery starts, so none of its events is missed.
            LoaderUtility.WDHCPDiscover();
            Assert.True(done.Wait(20000), "the scan did not finish");
            loaderUtility = lu;
            return discoveryXml;
        }

        /// <summary>
        /// Loads the marked instruments and returns each one's states once all have ended.
        /// </summary>
        public static Dictionary<string, List<LoadingState>> Load(LoaderUtility lu)
        {
            Dictionary<string, List<LoadingState>> states = new Dictionary<string, List<LoadingState>>();
            // Counts marked instruments not yet in Complete or Error; the last one to end sets
            // done.
            int running = 0;
            ManualResetEvent done = new ManualResetEvent(false);
            foreach (LoaderUtility.InstrumentLoadingInfo ili in lu.LoadingInfos.Values)
            {
                if (!ili.IsMarkedForUpdate)
                    continue;
                List<LoadingState> list = new List<LoadingState>();
                states[ili.IPAddress] = list;
                running++;
                ili.StateChanged += delegate(object sender, EventArgs e)
                {
                    LoadingState state = ((LoaderUtility.InstrumentLoadingInfo)sender).State;
                    // The lock and Interlocked keep the list and counter consistent if handlers
                    // for different instruments run at once.
                    lock (list)
                        list.Add(state);
                    if ((state == LoadingState.Complete || state == LoadingState.Error) && Interlocked.Decrement(ref running) == 0)
                        done.Set();
                };
            }
            lu.LoadFirmwares();
            // If no instrument is marked, running stays zero and done is never set, so this
            // assertion fails after 30 seconds.
            Assert.True(done.WaitOne(30000), "the loads did not end");
            return states;
        }

        public void Dispose()
        {
            // The simulator exists only if StartSimulator was called.
            if (simulator != null)
                simulator.Stop();
            Directory.Delete(Folder, true);
        }
    }
}
