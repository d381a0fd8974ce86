using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using System.Xml.Serialization;

namespace Talrelor.DALLENOR
{
    /// <summary>
    /// Finds the instruments, reads their flash headers and those of the firmware files, picks a
    /// file for each instrument and loads it.
    /// </summary>
    public class LoaderUtility
    {
        #region Settings
        public static bool ServiceMode;
        public static bool OverrideValidation;
        public static bool CopySFTtoDefaultDirectory = true;
        public static bool DisableSFTConfigOverrides;

        /// <summary>
        /// Where the WDHCP service lists the instruments it has given addresses to.
        /// </summary>
        public static string WDHCPHost = "localhost";
        public static int WDHCPPort = 2301;
        #endregion Settings

        /// <summary>
        /// The LoaderUtility that WDHCPDiscover works for: the last one created.
        /// </summary>
        private static LoaderUtility current;

        public string InstallDirectory;
        public string ConfigFileName;
        public string FirmwareSearchPath;

        /// <summary>
        /// Keyed by IP address.
        /// </summary>
        public Dictionary<string, InstrumentLoadingInfo> LoadingInfos = new Dictionary<string, InstrumentLoadingInfo>();

        private Config config = new Config();
        /// <summary>
        /// Headers of the .sft files found under FirmwareSearchPath, keyed by path.
        /// </summary>
        private Dictionary<string, FlashHeader> fileFlashHeaders = new Dictionary<string, FlashHeader>();

        public event EventHandler<DiscoveryEventArgs> DiscoveryFinished;
        public event EventHandler RetrieveInstrumentFlashHeadersFinished;
        public event EventHandler RetrieveFileFlashHeadersFinished;
        public event EventHandler DeturmineVersionsFinished;

        public LoaderUtility()
        {
            current = this;
        }

        #region Discovery
        /// <summary>
        /// Adds the instruments that the config file names. A missing file is an empty config.
        /// </summary>
        public void DetectAndProcessInstruments()
        {
            if (File.Exists(ConfigFileName))
                using (FileStream stream = File.OpenRead(ConfigFileName))
                    config = (Config)new XmlSerializer(typeof(Config)).Deserialize(stream);

            addInstruments(config.Instruments);
        }

        /// <summary>
        /// Adds a LoadingInfo for each instrument whose IP address is new.
        /// </summary>
        private void addInstruments(List<WDHCPInstrumentInfo> instruments)
        {
            foreach (WDHCPInstrumentInfo info in instruments)
                if (!LoadingInfos.ContainsKey(info.IPAddress))
                    LoadingInfos.Add(info.IPAddress, new InstrumentLoadingInfo(this, info));
        }

        public static void WDHCPDiscover()
        {
            Thread thread = new Thread(new ThreadStart(current.discover));
            thread.IsBackground = true;
            // The finish handlers open dialogs on this thread.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        private void discover()
        {
            string discoveryXml;
            try
            {
                using (TcpClient client = new TcpClient(WDHCPHost, WDHCPPort))
                using (StreamReader reader = new StreamReader(client.GetStream()))
                    discoveryXml = reader.ReadToEnd();

                addInstruments((List<WDHCPInstrumentInfo>)new XmlSerializer(typeof(List<WDHCPInstrumentInfo>)).Deserialize(new StringReader(discoveryXml)));
            }
            catch (Exception exc)
            {
                AutoLogger.ErrorLog(exc, "WDHCP discovery failed");
                discoveryXml = @"ERROR";
            }
            // The rows are added while no instrument header is read yet. Without WDHCP, the
            // config's instruments are still read, and the failure is reported last so that it
            // stays on the window's info line once the scan has ended.
            if (DiscoveryFinished != null && discoveryXml != @"ERROR")
                DiscoveryFinished(this, new DiscoveryEventArgs(discoveryXml));

            foreach (InstrumentLoadingInfo ili in LoadingInfos.Values)
                ili.ReadFlashHeader();
            if (RetrieveInstrumentFlashHeadersFinished != null)
                RetrieveInstrumentFlashHeadersFinished(this, EventArgs.Empty);

            foreach (string path in new FileFind().FindFiles(FirmwareSearchPath, "*.sft"))
            {
                try
                {
                    fileFlashHeaders[path] = FlashHeader.ReadFile(path);
                }
                catch (Exception exc)
                {
                    AutoLogger.ErrorLog(exc, "Could not read the header of " + path);
                }
            }
            if (RetrieveFileFlashHeadersFinished != null)
                RetrieveFileFlashHeadersFinished(this, EventArgs.Empty);
            if (DiscoveryFinished != null && discoveryXml == @"ERROR")
                DiscoveryFinished(this, new DiscoveryEventArgs(discoveryXml));
        }

        public bool ContainsAlliance()
        {
            foreach (InstrumentLoadingInfo ili in LoadingInfos.Values)
                if (ili.WDHCPInstrumentInfo.InstrumentName.Contains("Alliance"))
                    return true;
            return false;
        }
        #endregion Discovery

        #region Versions
        public void DeturmineVersions()
        {
            foreach (InstrumentLoadingInfo ili in LoadingInfos.Values)
                deturmineILIVersions(ili);
            if (DeturmineVersionsFinished != null)
                DeturmineVersionsFinished(this, EventArgs.Empty);
        }

        /// <summary>
        /// Adds the found files for the instrument's product to its candidates, then selects the
        /// config's override for that product, or else a lone candidate.
        /// </summary>
        public void deturmineILIVersions(InstrumentLoadingInfo ili)
        {
            if (ili.InstrumentFlashHeader == null)
                return;
            string prodName = ili.InstrumentFlashHeader.ProdName;

            foreach (KeyValuePair<string, FlashHeader> file in fileFlashHeaders)
                if (file.Value.ProdName == prodName && !ili.FileFlashHeaders.ContainsKey(file.Key))
                    ili.FileFlashHeaders.Add(file.Key, file.Value);

            SFTOverride sftOverride = DisableSFTConfigOverrides ? null : config.SFTOverrides.Find(delegate(SFTOverride o) { return o.ProdName == prodName; });
            if (sftOverride != null)
            {
                foreach (string path in ili.FileFlashHeaders.Keys)
                    if (string.Equals(Path.GetFileName(path), sftOverride.FileName, StringComparison.OrdinalIgnoreCase))
                        ili.SelectFilePath(path, false);
            }
            else if (!ili.IsFilePathSelected && ili.FileFlashHeaders.Count == 1)
            {
                foreach (string path in ili.FileFlashHeaders.Keys)
                    ili.SelectFilePath(path, false);
            }
        }
        #endregion Versions

        #region Loading
        /// <summary>
        /// Each instrument marked for update with a file selected loads on its own thread.
        /// </summary>
        public void LoadFirmwares()
        {
            foreach (InstrumentLoadingInfo ili in LoadingInfos.Values)
            {
                if (ili.IsMarkedForUpdate && ili.IsFilePathSelected)
                {
                    Thread thread = new Thread(new ThreadStart(ili.Load));
                    thread.IsBackground = true;
                    thread.Start();
                }
            }
        }

        /// <summary>
        /// The mean PercentComplete of the instruments that LoadFirmwares loads.
        /// </summary>
        public int TotalPercentComplete
        {
            get
            {
                int total = 0;
                int count = 0;
                foreach (InstrumentLoadingInfo ili in LoadingInfos.Values)
                {
                    if (ili.IsMarkedForUpdate && ili.IsFilePathSelected)
                    {
                        total += ili.PercentComplete;
                        count++;
                    }
                }
                return count == 0 ? 0 : total / count;
            }
        }
        #endregion Loading

        #region Config
        /// <summary>
        /// The contents of ConfigFileName: the instruments that WDHCP does not serve, and the file
        /// to select for a product.
        /// </summary>
        [XmlRoot("AutoLoader")]
        public class Config
        {
            public List<WDHCPInstrumentInfo> Instruments = new List<WDHCPInstrumentInfo>();
            public List<SFTOverride> SFTOverrides = new List<SFTOverride>();
        }

        public class SFTOverride
        {
            [XmlAttribute]
            public string ProdName;
            /// <summary>
            /// The file name of an .sft file under FirmwareSearchPath.
            /// </summary>
            [XmlAttribute]
            public string FileName;
        }
        #endregion Config

        public class DiscoveryEventArgs : EventArgs
        {
            public DiscoveryEventArgs(string discoveryXml)
            {
                DiscoveryXml = discoveryXml;
            }

            /// <summary>
            /// The WDHCP service's instrument list, or "ERROR" when it could not be reached.
            /// </summary>
            public string DiscoveryXml { get; private set; }
        }

        /// <summary>
        /// One instrument: its headers, the files it may take, and the state of its load.
        /// </summary>
        public class InstrumentLoadingInfo
        {
            /// <summary>
            /// Header reads after the image is stored, about a second apart, while the instrument
            /// reboots.
            /// </summary>
            private const int REBOOT_CHECKS = 10;
            private const int REBOOT_CHECK_INTERVAL = 1000;

            private LoaderUtility owner;
            private TalrelorLoader talrelorLoader;
            private LoadingState state = LoadingState.Idle;
            private int percentComplete;

            public InstrumentLoadingInfo(LoaderUtility owner, WDHCPInstrumentInfo info)
            {
                this.owner = owner;
                WDHCPInstrumentInfo = info;
                IPAddress = info.IPAddress;
                LoaderType = info.LoaderType;
                if (LoaderType == @"TalrelorLoader")
                    talrelorLoader = new TalrelorLoader(IPAddress);
                IsSupported = talrelorLoader != null;
                FileFlashHeaders = new Dictionary<string, FlashHeader>();
                SelectedFilePath = string.Empty;
            }

            public string IPAddress { get; private set; }
            public string LoaderType { get; private set; }
            public WDHCPInstrumentInfo WDHCPInstrumentInfo { get; private set; }
            public FlashHeader InstrumentFlashHeader { get; private set; }
            public ILoaderInfo ILoaderInfo
            {
                get { return talrelorLoader; }
            }
            /// <summary>
            /// False for an unknown loader type or an instrument that did not answer.
            /// </summary>
            public bool IsSupported { get; private set; }
            /// <summary>
            /// The candidate files' headers, keyed by path.
            /// </summary>
            public Dictionary<string, FlashHeader> FileFlashHeaders { get; private set; }
            public string SelectedFilePath { get; private set; }
            public bool IsFilePathSelected
            {
                get { return SelectedFilePath != string.Empty; }
            }
            public bool IsCurrent
            {
                get
                {
                    if (InstrumentFlashHeader == null || !IsFilePathSelected)
                        return false;
                    return FileFlashHeaders[SelectedFilePath].IsSameImage(InstrumentFlashHeader);
                }
            }
            public bool IsMarkedForUpdate { get; set; }

            public event EventHandler StateChanged;
            public event EventHandler PercentChanged;

            public LoadingState State
            {
                get { return state; }
                private set
                {
                    state = value;
                    if (StateChanged != null)
                        StateChanged(this, EventArgs.Empty);
                }
            }
            public bool IsLoading
            {
                get { return state == LoadingState.Loading; }
            }
            public int PercentComplete
            {
                get { return percentComplete; }
                private set
                {
                    if (percentComplete == value)
                        return;
                    percentComplete = value;
                    if (PercentChanged != null)
                        PercentChanged(this, EventArgs.Empty);
                }
            }

            internal void ReadFlashHeader()
            {
                if (!IsSupported)
                    return;
                try
                {
                    InstrumentFlashHeader = talrelorLoader.ReadFlashHeader();
                }
                catch (Exception exc)
                {
                    AutoLogger.ErrorLog(exc, "Could not read the flash header of " + IPAddress);
                    IsSupported = false;
                }
            }

            /// <summary>
            /// From the open dialog (fromDialog true) the file's header is read, and a file for
            /// another product is refused unless validation is overridden; the file may be copied
            /// into the firmware folder first. From the list, a known candidate is selected.
            /// </summary>
            public bool SelectFilePath(string path, bool fromDialog)
            {
                if (fromDialog)
                {
                    FlashHeader header = FlashHeader.ReadFile(path);
                    if (!OverrideValidation && (InstrumentFlashHeader == null || header.ProdName != InstrumentFlashHeader.ProdName))
                        return false;

                    if (CopySFTtoDefaultDirectory)
                    {
                        string copy = Path.Combine(owner.FirmwareSearchPath, Path.GetFileName(path));
                        if (Path.GetFullPath(copy) != Path.GetFullPath(path))
                            File.Copy(path, copy, true);
                        path = copy;
                    }
                    FileFlashHeaders[path] = header;
                }
                else if (!FileFlashHeaders.ContainsKey(path))
                    return false;

                SelectedFilePath = path;
                if (talrelorLoader != null)
                    talrelorLoader.FileFlashHeader = FileFlashHeaders[path];
                return true;
            }

            public void VisualIdentify()
            {
                talrelorLoader.VisualIdentify();
            }

            /// <summary>
            /// Sends the selected file, then reads the header until the instrument reports the
            /// file's version and check value. Runs on its own thread.
            /// </summary>
            internal void Load()
            {
                try
                {
                    PercentComplete = 0;
                    State = LoadingState.Loading;
                    FlashHeader file = FileFlashHeaders[SelectedFilePath];
                    talrelorLoader.LoadImage(File.ReadAllBytes(SelectedFilePath), delegate(int percent) { PercentComplete = percent; });
                    State = LoadingState.RebootingBoss;

                    for (int check = 0; check < REBOOT_CHECKS; check++)
                    {
                        Thread.Sleep(REBOOT_CHECK_INTERVAL);
                        try
                        {
                            FlashHeader header = talrelorLoader.ReadFlashHeader();
                            if (header.IsSameImage(file))
                            {
                                InstrumentFlashHeader = header;
                                State = LoadingState.Complete;
                                return;
                            }
                        }
                        catch (Exception)
                        {
                            // A rebooting instrument does not answer yet.
                        }
                    }
                    throw new IOException(string.Format("Instrument {0} did not report the new firmware.", IPAddress));
                }
                catch (Exception exc)
                {
                    AutoLogger.ErrorLog(exc, "Firmware load failed for " + IPAddress);
                    PercentComplete = 100;
                    State = LoadingState.Error;
                }
            }

            public void StopLoad()
            {
                talrelorLoader.StopLoad();
            }
        }
    }
}
