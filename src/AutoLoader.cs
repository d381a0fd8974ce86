/*
 * Shows the instruments found on the network in a grid bound to a one-table DataSet keyed by IP
 * address, and lets the user pick firmware files and load them. The constructor reads the install
 * folder, subscribes to LoaderUtility events and starts instrument processing, and OnShown starts
 * discovery. LoaderUtility events may arrive off the UI thread; they are marshalled through
 * Invoke, and updateSingleInstrument turns each InstrumentLoadingInfo into one row. Version
 * checking waits until both the file and the instrument flash-header events have fired, and its
 * completion prompts for file choices and refreshes the rows. During a load, per-instrument state
 * and percent events drive the status cells, the progress bar and updateButtons, which gates the
 * button and grid editing.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.Threading;
using System.IO;
using System.ComponentModel;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using System.Xml.Serialization;
using System.Security.Principal;
using Microsoft.Win32;


namespace Talrelor.DALLENOR
{
    /// <summary>
    /// Utilities for Autoloader
    /// </summary>
    public partial class AutoLoader : Form
    {
        #region Service Mode Properties
        /// <summary>
        /// These four flags only forward to static members of LoaderUtility, so any value set here
        /// is shared with every other reader of those statics and not kept per window.
        /// </summary>
        public static bool ServiceMode
        {
            get { return LoaderUtility.ServiceMode; }
            set { LoaderUtility.ServiceMode = value; }
        }
        public static bool OverrideValidation
        {
            get { return LoaderUtility.OverrideValidation; }
            set { LoaderUtility.OverrideValidation = value; }
        }
        public static bool CopySFTtoDefaultDirectory
        {
            get { return LoaderUtility.CopySFTtoDefaultDirectory; }
            set { LoaderUtility.CopySFTtoDefaultDirectory = value; }
        }
        public static bool DisableSFTConfigOverrides
        {
            get { return LoaderUtility.DisableSFTConfigOverrides; }
            set { LoaderUtility.DisableSFTConfigOverrides = value; }
        }
        #endregion Service Mode Properties

        /// <summary>
        /// Static entry point that starts LoaderUtility's DHCP-based discovery; OnShown calls it
        /// once the window is visible.
        /// </summary>
        public static void Discover()
        {
            LoaderUtility.WDHCPDiscover();
        }

        //inner data
        private LoaderUtility loaderUtility = new LoaderUtility();
        /// <summary>
        /// Set as the last step of the constructor. Event handlers that touch controls check or
        /// wait on it, because LoaderUtility can raise events before InitializeComponent has run.
        /// </summary>
        private bool componentsInitialized;
        /// <summary>
        /// Set when a DiscoveryFinished event arrives before the controls exist, recording that a
        /// discovery result was not shown.
        /// </summary>
        private bool dataObjectUpdateNeeded;
        /// <summary>
        /// Together with instrumentFlashHeadersFinished, records which of the two header-retrieval
        /// events has fired. Both are only read and written under deturmineVersionsLock.
        /// </summary>
        private bool fileFlashHeadersFinished;
        private bool instrumentFlashHeadersFinished;
        private System.Windows.Forms.DataGridViewCellStyle _DefaultCellStyle;
        /// <summary>
        /// Replaced in the constructor by the registry value, or by an empty string when the lookup
        /// fails. An empty value switches the firmware search path to the current directory.
        /// </summary>
        private string installDirectory = @"C:\Empower\Instruments"; //updated in constructor
        private string defaultFileFilter = "*.sft|*.sft";
        /// <summary>
        /// Used when OverrideValidation is on, so that files of any extension can be chosen as well
        /// as .sft files.
        /// </summary>
        private string advancedFileFilter = "*.sft|*.sft|*.*|*.*";

        /// <summary>
        /// Serializes the row refreshes run by the DiscoveryFinished and DeturmineVersionsFinished
        /// handlers, so two refresh passes never interleave over the table.
        /// </summary>
        private object discoveryLock = new object();
        /// <summary>
        /// Guards the two header-finished flags, so setting one flag and checking the other is a
        /// single step.
        /// </summary>
        private object deturmineVersionsLock = new object();
        /// <summary>
        /// True until the first discoveryFinished pass completes; the no-firmware message box is
        /// suppressed on that first pass.
        /// </summary>
        private bool discoveryFinishedFirstRun = true;
        /// <summary>
        /// Reset at the start of each discoveryFinished pass. updateSingleInstrument sets it when
        /// an instrument has candidate files but none is selected.
        /// </summary>
        private bool magbox_manualLookupRequired;
        /// <summary>
        /// Form-level gate read by the context-menu Opening handler and CellBeginEdit. It is
        /// separate from the grid's own Enabled property, which SetDataViewEnabled sets.
        /// </summary>
        private bool dataGridEnabled = true;

        //delegates
        delegate void DataRowDelegate(DataRow dr);
        /// <summary>
        /// Each delegate matches one of the marshalling helpers below, which re-invoke themselves
        /// through Control.Invoke when called off the UI thread.
        /// </summary>
        delegate void boolDelegate(bool state);
        delegate void progressBarValueDelegate(int value);
        delegate void setInfoTextDelegate(string text);
        delegate void setStatusTextDelegate(String ipaddress, string text);
        delegate void voidDelegate();
        delegate void discoveryFinishedDelegate(string discoveryxml);

        //constructors
        public AutoLoader()
        {
            //get install directory from registry
            try
            {
                // OpenSubKey returns null when the key is absent, so GetValue then throws. The
                // catch below turns that case into an empty install directory.
                using (RegistryKey instrumentskey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Talrelor\Instruments"))
                {
                    string HTMLDirectory = (string)instrumentskey.GetValue("HTMLDirectory", string.Empty);
                    // Removes every "\HTML" segment from the stored path, so for example
                    // "D:\Inst\HTML" becomes "D:\Inst", the folder that holds bin and Firmware.
                    HTMLDirectory = HTMLDirectory.Replace(@"\HTML", string.Empty);
                    installDirectory = HTMLDirectory;
                    loaderUtility.InstallDirectory = HTMLDirectory;
                }
            }
            catch (Exception exc)
            {
                AutoLogger.ErrorLog(exc, "Could not find install directory");
                // An empty directory still flows on: Path.Combine("", "bin") gives the relative
                // "bin", so the config file is then looked for relative to the working directory.
                installDirectory = string.Empty;
            }
            

            {
                string ExeDirectory = Path.Combine(installDirectory, "bin");
                loaderUtility.ConfigFileName = Path.Combine(ExeDirectory, "Autoloader.xml");
                // Handlers are attached before DetectAndProcessInstruments runs, so events raised
                // during that call are not lost.
                loaderUtility.DiscoveryFinished += loaderUtility_DiscoveryFinished;
                loaderUtility.RetrieveFileFlashHeadersFinished += loaderUtility_RetrieveFileFlashHeadersFinished;
                loaderUtility.RetrieveInstrumentFlashHeadersFinished += loaderUtility_RetrieveInstrumentFlashHeadersFinished;
                loaderUtility.DeturmineVersionsFinished += loaderUtility_DeturmineVersionsFinished;

                // Without an install directory, firmware files are searched for in the process's
                // current directory.
                if (string.IsNullOrEmpty(installDirectory))
                    loaderUtility.FirmwareSearchPath = Environment.CurrentDirectory;
                else
                    loaderUtility.FirmwareSearchPath = Path.Combine(installDirectory, "Firmware");

                // Runs before InitializeComponent. Any handler it triggers must cope with missing
                // controls, which is why setInfoText checks lbl_info for null and the
                // DeturmineVersionsFinished handler waits on componentsInitialized.
                loaderUtility.DetectAndProcessInstruments(); //process non wdhcp boxes

                // Resources is initialized before InitializeComponent and before OnClosing later
                // reads dialog strings through Resources.GetString.
                Resources.Initialize(Assembly.GetExecutingAssembly());
                InitializeComponent();
                // The first status text the user sees; it stays until a discovery or version event
                // replaces it.
                setInfoText(AutoLoaderResource.Info_Scanning);

                _DefaultCellStyle = this.dataGridView1.DefaultCellStyle;
                this.ofd_firmwarefilename.InitialDirectory = loaderUtility.FirmwareSearchPath;

                // Both settings handlers touch menu items and the file dialog, so they can only
                // run after InitializeComponent.
                UpdateServiceMode();
                UpdateOverrideValidation();

                // Set only after every control is built and configured. Handlers that check it
                // treat false as "too early to touch the UI".
                componentsInitialized = true;
            }
        }

        /// <summary>
        /// Discovery starts once the window is shown: only then does the grid hold a row for each
        /// table row, and updateSingleInstrument finds grid rows by table index.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            //build list of instruments to test
            Discover();
        }

        #region Discovery Events

        /// <summary>
        /// If LoaderUtility reports ContainsAlliance and an InstrumentServer process is running,
        /// the user is asked whether to end it. On Yes, the first such process is killed and up to
        /// 5000 ms is allowed for it to exit. Any failure is swallowed, so the version step below
        /// always gets its turn.
        /// </summary>
        void loaderUtility_RetrieveInstrumentFlashHeadersFinished(object sender, EventArgs e)
        {
            try
            {
                if (loaderUtility.ContainsAlliance())
                {
                    // Only the first process in the returned array is acted on, even when several
                    // have that name.
                    Process[] instrumentserverprocess = Process.GetProcessesByName("InstrumentServer");
                    if (instrumentserverprocess.Length > 0)
                        if (MessageBox.Show(AutoLoaderResource.Dialog_Msg_EmpowerControl, AutoLoaderResource.Dialog_Cap_Warning, MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            // The 50 ms sleep gives the kill a moment to take effect before
                            // HasExited is checked, and WaitForExit caps any further wait at 5
                            // seconds.
                            instrumentserverprocess[0].Kill();
                            Thread.Sleep(50);
                            if (!instrumentserverprocess[0].HasExited)
                                instrumentserverprocess[0].WaitForExit(5000);
                        }
                }
            }
            catch { }

            //now determine versions
            if (Monitor.TryEnter(this.deturmineVersionsLock, 10000))
            {
                try
                {
                    // Join with the file-header handler: whichever of the two handlers sees both
                    // flags set calls DeturmineVersions. When each event fires once, the second
                    // one to run makes the call, and the first one only sets its flag.
                    instrumentFlashHeadersFinished = true;
                    if (fileFlashHeadersFinished)
                    {
                        loaderUtility.DeturmineVersions();
                    }
                }
                finally
                {
                    Monitor.Exit(deturmineVersionsLock);
                }
            }
            else
                throw new Exception(@"deturmineVersionsLock timeout in loaderUtility_RetrieveInstrumentFlashHeadersFinished.");

        }

        /// <summary>
        /// Mirror of the instrument-header handler for the file side. It waits up to 10 s for the
        /// lock and throws if it cannot get it.
        /// </summary>
        void loaderUtility_RetrieveFileFlashHeadersFinished(object sender, EventArgs e)
        {
            if (Monitor.TryEnter(this.deturmineVersionsLock, 10000))
            {
                try
                {
                    fileFlashHeadersFinished = true;
                    if (instrumentFlashHeadersFinished)
                    {
                        loaderUtility.DeturmineVersions();
                    }
                }
                finally
                {
                    Monitor.Exit(deturmineVersionsLock);
                }
            }
            else
                throw new Exception(@"deturmineVersionsLock timeout in loaderUtility_RetrieveInstrumentFlashHeadersFinished.");
        }

        /// <summary>
        /// Refreshes every row from LoaderUtility.LoadingInfos and, after the first pass, warns if
        /// any instrument needs a manual file choice. The Invoke call blocks the calling thread
        /// until the UI thread has run the whole pass.
        /// </summary>
        private void discoveryFinished(string discoveryxml)
        {
            // The rows are bound to the grid, so they are updated on the UI thread.
            if (this.InvokeRequired)
            {
                this.Invoke(new discoveryFinishedDelegate(discoveryFinished), new object[] { discoveryxml });
                return;
            }

            // Cleared before the loop so that only instruments seen in this pass can raise the
            // message.
            magbox_manualLookupRequired = false;
            foreach (LoaderUtility.InstrumentLoadingInfo ili in loaderUtility.LoadingInfos.Values)
            {
                updateSingleInstrument(ili);
            }

            // Example: on the first pass an instrument with two candidate files and none chosen
            // sets the flag, but no box appears; the same state on a later pass shows the message.
            if (magbox_manualLookupRequired && !this.discoveryFinishedFirstRun)
                MessageBox.Show(AutoLoaderResource.Dialog_Msg_NoFirmware);

            discoveryFinishedFirstRun = false;
        }

        /// <summary>
        /// The default marks an instrument for update whenever a file is selected and the
        /// instrument is not current.
        /// </summary>
        private void updateSingleInstrument(LoaderUtility.InstrumentLoadingInfo info)
        {
            updateSingleInstrument(info, true);
        }
        /// <summary>
        /// Writes one InstrumentLoadingInfo into its table row, creating the row if its IP address
        /// is new. It also sets that grid row's red text and per-cell tooltips. With
        /// setIsMarkedForUpdate false, the existing IsMarkedForUpdate value is kept and not
        /// recomputed.
        /// </summary>
        private void updateSingleInstrument(LoaderUtility.InstrumentLoadingInfo info, bool setIsMarkedForUpdate)
        {
            DataRow dr;
            // IP Address is the table's primary key, so Contains and Find look the row up by that
            // key. A row built with NewRow is detached until it is added.
            if (this.dataSet1.Tables[0].Rows.Contains(info.IPAddress))
                dr = this.dataSet1.Tables[0].Rows.Find(info.IPAddress);
            else
                dr = this.dataSet1.Tables[0].NewRow();

            // Slot order matches the table columns: Selected, Instrument, Status, Serial Number,
            // IP Address, Instrument Version, File Version, Instrument Checksum, File Checksum.
            object[] drarr = new object[9];

            // This branch covers instruments without a flash header or handled by another loader
            // type. It fills the name and serial number from the WDHCP discovery data.
            if (info.InstrumentFlashHeader == null || info.LoaderType != @"TalrelorLoader")
            {
                drarr[0] = false;
                drarr[1] = GetLocalizedName(info.WDHCPInstrumentInfo.InstrumentName);
                drarr[2] = AutoLoaderResource.Status_DeturminingFirmwareState;
                drarr[3] = info.WDHCPInstrumentInfo.InstrumentSerialNumber;
                drarr[4] = info.IPAddress;
                drarr[5] = string.Empty;
                drarr[6] = string.Empty;
                drarr[7] = string.Empty;
                drarr[8] = string.Empty;

                // Unsupported instruments keep their current mark and show a communication
                // failure, with the version columns left empty.
                if (!info.IsSupported)
                {
                    drarr[0] = info.IsMarkedForUpdate;
                    drarr[2] = AutoLoaderResource.Status_CommunicationFailure;
                }
                else
                {
                    // Versions are filled only when the row is already in the table. On the first
                    // call for a new IP address the row is added at the end showing only the
                    // determining-state status, and a later pass fills in the versions.
                    if (info.ILoaderInfo != null && !string.IsNullOrEmpty(info.ILoaderInfo.IPAddress)
                        && info.LoaderType != @"TalrelorLoader" && this.dataSet1.Tables[0].Rows.IndexOf(dr) >= 0)
                        try
                        {
                            drarr[0] = info.IsMarkedForUpdate;
                            drarr[2] = info.IsCurrent ? AutoLoaderResource.Status_Current : AutoLoaderResource.Status_UpdateRequired;
                            drarr[5] = info.ILoaderInfo.InstrumentVersion;
                            // An empty checksum leaves the cell blank; otherwise the text is
                            // written with a "0x" prefix.
                            drarr[7] = !string.IsNullOrEmpty(info.ILoaderInfo.InstrumentChecksum) ? string.Format("0x{0:X}", info.ILoaderInfo.InstrumentChecksum) : string.Empty;


                            if (!string.IsNullOrEmpty(info.SelectedFilePath))
                            {
                                drarr[6] = info.ILoaderInfo.FileVersion;
                                drarr[8] = !string.IsNullOrEmpty(info.ILoaderInfo.FileChecksum) ? string.Format("0x{0:X}", info.ILoaderInfo.FileChecksum) : string.Empty;
                            }

                            // Grid rows are reached by the table row's index. This assumes the
                            // grid shows the rows in table order, one grid row for each table row.
                            DataGridViewCellStyle ds = new DataGridViewCellStyle(this.dataGridView1.DefaultCellStyle);
                            if (!info.IsCurrent && info.IsFilePathSelected)
                            {
                                ds.ForeColor = Color.Red;
                                ds.SelectionForeColor = ds.ForeColor;
                            }

                            // Every refresh assigns a fresh style, so a row that becomes current
                            // loses its red text again.
                            this.dataGridView1.Rows[this.dataSet1.Tables[0].Rows.IndexOf(dr)].DefaultCellStyle = ds;

                            if (info.IsFilePathSelected)
                            {
                                foreach (DataGridViewCell dgvc in this.dataGridView1.Rows[this.dataSet1.Tables[0].Rows.IndexOf(dr)].Cells)
                                    dgvc.ToolTipText = info.SelectedFilePath;

                                // Example: a selected file that differs from the instrument
                                // (IsCurrent false) sets IsMarkedForUpdate true, and a matching
                                // file clears it.
                                if (setIsMarkedForUpdate)
                                    info.IsMarkedForUpdate = !info.IsCurrent;
                                drarr[0] = info.IsMarkedForUpdate;
                            }
                            else
                            {
                                // No file is selected at this point. With no candidate files,
                                // firmware is reported as unavailable. With one or more
                                // candidates, the status is Unknown and the manual-lookup message
                                // is requested.
                                if (info.FileFlashHeaders.Count == 0)
                                    drarr[2] = AutoLoaderResource.Status_FirmwareNotAvailable;
                                else
                                {
                                    drarr[2] = AutoLoaderResource.Status_Unknown;
                                    magbox_manualLookupRequired = true;
                                }
                            }
                        }
                        catch (Exception)
                        {
                            drarr[0] = info.IsMarkedForUpdate;
                            drarr[2] = AutoLoaderResource.Status_CommunicationFailure;
                        }
                }
            }
            else
            {
                //InstrumentFlashHeader not null
                drarr[0] = info.IsMarkedForUpdate;
                // This branch covers TalrelorLoader instruments, whose name, serial number,
                // version and checksum all come from the flash header read from the instrument.
                drarr[1] = GetLocalizedName(info.InstrumentFlashHeader.ProdName);
                drarr[2] = info.IsCurrent ? AutoLoaderResource.Status_Current : AutoLoaderResource.Status_UpdateRequired;
                drarr[3] = info.InstrumentFlashHeader.SerialNumber;
                drarr[4] = info.IPAddress;
                drarr[5] = info.InstrumentFlashHeader.Version;
                // For an integer IMGcheckField of 255, this gives "0xFF".
                drarr[7] = string.Format("0x{0:X}", info.InstrumentFlashHeader.IMGcheckField);


                if (info.SelectedFilePath != string.Empty)
                {
                    // SelectedFilePath is used as the key into FileFlashHeaders, so the selected
                    // path must be one of its keys for the file columns to fill.
                    drarr[6] = info.FileFlashHeaders[info.SelectedFilePath].Version;
                    drarr[8] = string.Format("0x{0:X}", info.FileFlashHeaders[info.SelectedFilePath].IMGcheckField);
                }

                // A row that is not in the table yet is added now, so that its grid row exists
                // for the style below.
                if (this.dataSet1.Tables[0].Rows.IndexOf(dr) < 0)
                {
                    dr.ItemArray = drarr;
                    AddDataRow(dr);
                }

                DataGridViewCellStyle ds = new DataGridViewCellStyle(dataGridView1.DefaultCellStyle);
                if (!info.IsCurrent && info.IsFilePathSelected)
                {
                    ds.ForeColor = Color.Red;
                    ds.SelectionForeColor = ds.ForeColor;
                }
                this.dataGridView1.Rows[this.dataSet1.Tables[0].Rows.IndexOf(dr)].DefaultCellStyle = ds;

                if (info.IsFilePathSelected)
                {
                    foreach (DataGridViewCell dgvc in this.dataGridView1.Rows[this.dataSet1.Tables[0].Rows.IndexOf(dr)].Cells)
                        dgvc.ToolTipText = info.SelectedFilePath;

                    if (setIsMarkedForUpdate)
                        info.IsMarkedForUpdate = !info.IsCurrent;
                    drarr[0] = info.IsMarkedForUpdate;
                }
                else
                {
                    if (info.FileFlashHeaders.Count == 0)
                        drarr[2] = AutoLoaderResource.Status_FirmwareNotAvailable;
                    else
                    {
                        drarr[2] = AutoLoaderResource.Status_Unknown;
                        magbox_manualLookupRequired = true;
                    }
                }
            }

            // Writing ItemArray into a row that is already in the table updates the bound grid.
            // This is why callers reach here on the UI thread.
            dr.ItemArray = drarr;

            // Rows still detached at this point, such as those from the first branch, are added
            // now. Rows added earlier at the flash-header step are skipped, which keeps the
            // primary key unique.
            if (!dataSet1.Tables[0].Rows.Contains(info.IPAddress))
                AddDataRow(dr);
        }

        /// <summary>
        /// Handles DiscoveryFinished event from the LoaderUtility.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void loaderUtility_DiscoveryFinished(object sender, LoaderUtility.DiscoveryEventArgs e)
        {
            // Waits up to 20 s for the refresh lock and throws if it cannot get it. The
            // DiscoveryXml text chooses the status line: the literal "ERROR" reports a DHCP
            // problem, other non-empty text triggers a row refresh, and empty text clears the
            // line.
            if (Monitor.TryEnter(this.discoveryLock, 20000))
            {
                try
                {
                    // Before the controls exist, nothing is drawn; the flag only records that a
                    // result arrived.
                    if (this.componentsInitialized)
                    {
                        if (e.DiscoveryXml == @"ERROR")
                        {
                            setInfoText(AutoLoaderResource.Info_DHCPCommunication);
                        }
                        else if (!string.IsNullOrEmpty(e.DiscoveryXml))
                        {
                            discoveryFinished(e.DiscoveryXml);
                            setInfoText(AutoLoaderResource.Info_Analyzing);
                        }
                        else
                            setInfoText(string.Empty);
                    }
                    else
                        dataObjectUpdateNeeded = true;
                }
                finally
                {
                    Monitor.Exit(discoveryLock);
                }
            }
            else
                throw new Exception(@"discoveryLock timeout in loaderUtility_DiscoveryFinished.");
        }

        /// <summary>
        /// updates the dataGridView1
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void loaderUtility_DeturmineVersionsFinished(object sender, EventArgs e)
        {
            while (!componentsInitialized) Thread.Sleep(500);


            // Polls every 500 ms until the constructor has finished, because this event can fire
            // while DetectAndProcessInstruments is still running inside the constructor.
            foreach (LoaderUtility.InstrumentLoadingInfo ili in this.loaderUtility.LoadingInfos.Values)
            {
                // A chooser is shown only when the instrument is out of date, has no file selected
                // and has more than one candidate. A single candidate or none shows no dialog
                // here.
                if (!ili.IsCurrent && !ili.IsFilePathSelected && ili.FileFlashHeaders.Count > 1)
                {
                    string[] fileresource = new string[ili.FileFlashHeaders.Count];
                    ili.FileFlashHeaders.Keys.CopyTo(fileresource, 0);

                    // Passing false to SelectFilePath differs from the file-dialog paths, which
                    // pass true.
                    using (SelectSFTFile ss = new SelectSFTFile(fileresource))
                        if (ss.ShowDialog() == DialogResult.OK)
                            ili.SelectFilePath(ss.SelectedFilePath, false);
                }
            }

            // Unlike the other lock waits, a 10 s timeout here throws nothing; the row refresh is
            // simply skipped.
            if (Monitor.TryEnter(discoveryLock, 10000))
            {
                try
                {
                    discoveryFinished(string.Empty);
                }
                finally
                {
                    Monitor.Exit(discoveryLock);
                }
            }

            // After the refresh, the button state follows the new Selected values, the grid is
            // enabled, and the status line is cleared.
            updateButtons();
            this.SetDataViewEnabled(true);

            setInfoText(string.Empty);
        }

        #endregion Discovery Events
        #region UI Updates
        /// <summary>
        /// Subscribes to progress events only for instruments marked for update, resets the
        /// progress bar to a 0..100 range, then asks LoaderUtility to load.
        /// </summary>
        private void pb_loadfirmware_Click(object sender, EventArgs e)
        {
            foreach (LoaderUtility.InstrumentLoadingInfo ili in this.loaderUtility.LoadingInfos.Values)
            {
                // The subscription is made on each click; an instrument marked on two clicks is
                // subscribed twice.
                if (ili.IsMarkedForUpdate)
                {
                    //build the lists
                    ili.StateChanged += AutoLoader_StateChanged;
                    ili.PercentChanged += AutoLoader_PercentChanged;
                }
            }

            // TotalPercentComplete is written straight into Value, so it must stay within this
            // 0..100 range; ProgressBar throws for values outside Minimum..Maximum.
            this.progressBar1.Minimum = 0;
            this.progressBar1.Maximum = 100;
            this.progressBar1.Step = 1;
            this.progressBar1.Value = 0;

            setInfoText(AutoLoaderResource.Info_FirmwareLoading);
            loaderUtility.LoadFirmwares();

            // Forcing the loading state disables the load button and grid editing right away,
            // without waiting for any instrument's State to become Loading.
            updateButtons(true);
        }

        /// <summary>
        /// Takes action based on the LoadingState when the LoadingState value within the InstrumentLoadingInfo changes.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void AutoLoader_StateChanged(object sender, EventArgs e)
        {
            // The sender is the InstrumentLoadingInfo that changed. The RebootingBoss, Complete
            // and Error cases each show their status, refresh the buttons, and report overall
            // completion once the total reaches 100.
            LoaderUtility.InstrumentLoadingInfo ili = (LoaderUtility.InstrumentLoadingInfo)sender;
            switch (ili.State)
            {
                case LoadingState.Loading:
                    setStatusText(ili.IPAddress, AutoLoaderResource.Status_LoadStarting);
                    break;
                case LoadingState.RebootingBoss:
                    setStatusText(ili.IPAddress, AutoLoaderResource.Status_CyclePower);
                    updateButtons();

                    // The overall message waits for 100 percent across all loads, so the last
                    // instrument to finish is the one that shows it.
                    if (this.loaderUtility.TotalPercentComplete == 100)
                        setInfoText(AutoLoaderResource.Info_LoadingComplete);
                    break;
                case LoadingState.Complete:
                    setStatusText(ili.IPAddress, AutoLoaderResource.Status_LoadComplete);
                    updateButtons();

                    if (this.loaderUtility.TotalPercentComplete == 100)
                        setInfoText(AutoLoaderResource.Info_LoadingComplete);
                    break;
                case LoadingState.Error:
                    setStatusText(ili.IPAddress, AutoLoaderResource.Status_Error);
                    updateButtons();

                    if (this.loaderUtility.TotalPercentComplete == 100)
                        setInfoText(AutoLoaderResource.Info_LoadingComplete);
                    break;
                        
            }
        }

        /// <summary>
        /// Updates the progress bar information as load progresses.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void AutoLoader_PercentChanged(object sender, EventArgs e)
        {
            // The status cell shows this instrument's own percentage through the Status_Complete
            // format string, while the bar shows the total across all loads.
            LoaderUtility.InstrumentLoadingInfo ili = (LoaderUtility.InstrumentLoadingInfo)sender;
            setStatusText(ili.IPAddress, string.Format(AutoLoaderResource.Status_Complete, ili.PercentComplete));
            setProgressBarValue(this.loaderUtility.TotalPercentComplete);
        }

        /// <summary>
        /// Adding a row changes the grid through data binding, so it is done on the grid's thread.
        /// Invoke blocks until the row has been added.
        /// </summary>
        void AddDataRow(DataRow dr)
        {
            if (dataGridView1.InvokeRequired)
                dataGridView1.Invoke(
                new DataRowDelegate(AddDataRow),
                new object[] { dr });
            else
                this.dataSet1.Tables[0].Rows.Add(dr);
        }
        /// <summary>
        /// Sets the grid control's Enabled property; dataGridEnabled is a separate gate.
        /// </summary>
        void SetDataViewEnabled(bool enabled)
        {
            if (dataGridView1.InvokeRequired)
                dataGridView1.Invoke(
                new boolDelegate(SetDataViewEnabled),
                new object[] { enabled });
            else
                dataGridView1.Enabled = enabled;

        }
        void RefreshDataView()
        {
            if (dataGridView1.InvokeRequired)
                dataGridView1.Invoke(new voidDelegate(RefreshDataView));
            else
                dataGridView1.Refresh();
        }

        /// <summary>
        /// Marshals to the progress bar's thread; the value must lie within 0..100, as set when
        /// loading starts.
        /// </summary>
        void setProgressBarValue(int value)
        {
            if (progressBar1.InvokeRequired)
                progressBar1.Invoke(
                new progressBarValueDelegate(setProgressBarValue),
                new object[] { value });
            else
                this.progressBar1.Value = value;

        }

        /// <summary>
        /// Writes the Status column of the row keyed by the IP address, on the grid's thread. The
        /// address must already have a row, because Find returns null when it has none.
        /// </summary>
        void setStatusText(string ipaddress, string text)
        {
            if (dataGridView1.InvokeRequired)
                dataGridView1.Invoke(
                new setStatusTextDelegate(setStatusText),
                new object[] { ipaddress, text });
            else
            {
                // Find uses the IP Address primary key.
                DataRow dr = this.dataSet1.Tables[0].Rows.Find(ipaddress);
                dr["Status"] = text;
                dataGridView1.Update();
            }
        }

        /// <summary>
        /// Safe to call before InitializeComponent: with no label yet, the text is dropped.
        /// </summary>
        void setInfoText(string text)
        {
            if (lbl_info == null)
                return;
            else if (lbl_info.InvokeRequired)
                lbl_info.Invoke(
                new setInfoTextDelegate(setInfoText),
                new object[] { text });
            else
                this.lbl_info.Text = text;

        }

        void updateButtons()
        {
            updateButtons(false);
        }
        /// <summary>
        /// Decides whether the load button and grid editing are allowed. Forced loading, or any
        /// instrument Loading, disables both. Any RebootingBoss, Error or Complete state also
        /// disables both. Otherwise the button is enabled only if some row's Selected value is
        /// true.
        /// </summary>
        void updateButtons(bool forceLoadingState)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new boolDelegate(updateButtons),new object[] { forceLoadingState });
                return;
            }

            try
            {
                bool intstrumentLoadingState = false;
                bool instrumentLoadingRestart = false;

                // Forced mode skips the scan of instrument states entirely.
                if (forceLoadingState)
                {
                    intstrumentLoadingState = true;
                }
                else
                {
                    foreach (LoaderUtility.InstrumentLoadingInfo ili in this.loaderUtility.LoadingInfos.Values)
                    {
                        if (ili.State == LoadingState.Loading)
                        {
                            intstrumentLoadingState = true;
                            break;
                        }
                        else if (ili.State == LoadingState.RebootingBoss || ili.State == LoadingState.Error || ili.State == LoadingState.Complete)
                        {
                            // This does not stop the loop, so a later instrument that is still
                            // Loading is still found and takes precedence.
                            instrumentLoadingRestart = true;
                        }
                    }
                }

                if (intstrumentLoadingState)
                {
                    pb_loadfirmware.Enabled = false;

                    dataGridEnabled = false;
                }
                else if (instrumentLoadingRestart)
                {
                    pb_loadfirmware.Enabled = false;
                    dataGridEnabled = false;
                }
                else
                {
                    // Example: with rows Selected = false, true, the loop stops at the second row
                    // and enables the button; with every row false, or no rows, it stays disabled.
                    bool enablePBLoadFirmware = false;
                    foreach (DataRow dr in this.dataSet1.Tables[0].Rows)
                    {
                        // The Selected column is typed bool with a default of false, so the cast
                        // succeeds for rows created through updateSingleInstrument.
                        if ((bool)dr.ItemArray[0])
                        {
                            enablePBLoadFirmware = true;
                            pb_loadfirmware.Enabled = true;
                            break;
                        }
                    }

                    if (!enablePBLoadFirmware)
                        pb_loadfirmware.Enabled = false;

                    dataGridEnabled = true;
                }
            }
            catch (Exception e)
            {
                AutoLogger.ErrorLog(e, @"Error updating buttons");
            }
        }

        #region Settings Handlers
        /// <summary>
        /// In service mode, the serial-number, header and verification items are shown and the
        /// service-mode entry is hidden; outside service mode, the reverse.
        /// </summary>
        private void UpdateServiceMode()
        {
            tsmi_ViewHeaderInformation.Visible = ServiceMode;
            tsmi_setserialnumber.Visible = ServiceMode;
            tsmi_Verification.Visible = ServiceMode;
            serviceModeToolStripMenuItem.Visible = !ServiceMode ;
        }

        /// <summary>
        /// Chooses which filter the firmware open dialog uses; the dialog picks the new filter up
        /// on its next ShowDialog.
        /// </summary>
        private void UpdateOverrideValidation()
        {
            if(OverrideValidation)
                ofd_firmwarefilename.Filter = advancedFileFilter;
            else
                ofd_firmwarefilename.Filter = defaultFileFilter;
        }

        #endregion Settings Handlers
        #endregion UI Updates        
        #region DataGridView Context Menu
        /// <summary>
        /// Reads the IP address shown in a grid row by the designer column name. A bad index or a
        /// missing column is logged and rethrown, wrapped with the same message.
        /// </summary>
        private string GetIPAddressFromDataGrid(int rowIndex)
        {
            try
            {
                return (string)this.dataGridView1.Rows[rowIndex].Cells["iPAddressDataGridViewTextBoxColumn"].Value;
            }
            catch (Exception exc)
            {
                AutoLogger.ErrorLog(exc, "'IPAddress' column name in dataGridView1 was not found");
                throw new Exception(@"'IPAddress' column name in dataGridView1 was not found", exc);
            }
        }

        /// <summary>
        /// Maps a grid row to its InstrumentLoadingInfo through the IP address key. It returns null
        /// instead of throwing when the row or the key is missing.
        /// </summary>
        private LoaderUtility.InstrumentLoadingInfo GetILIFromDataGrid(int rowindex)
        {
            try
            {
                string ipaddress = GetIPAddressFromDataGrid(rowindex);
                return this.loaderUtility.LoadingInfos[ipaddress];
            }
            catch (Exception exc)
            { 
                AutoLogger.ErrorLog(exc, "Error in GetILIFromDataGrid");
                return null;
            }
        }
        /// <summary>
        /// With MultiSelect off and full-row selection, at most one row is selected, and index 0 is
        /// that row. With no selection, the indexer throws and null is returned.
        /// </summary>
        private LoaderUtility.InstrumentLoadingInfo GetSelectedILIFromDataGrid()
        {
            try
            {
                string ipaddress = (string)this.dataGridView1.SelectedRows[0].Cells["iPAddressDataGridViewTextBoxColumn"].Value;
                return this.loaderUtility.LoadingInfos[ipaddress];
            }
            catch (Exception exc)
            {
                AutoLogger.ErrorLog(exc, "Error in GetSelectedILIFromDataGrid()");
                return null;
            }
        }

        /// <summary>
        /// Turns a product name into a display name in two registry steps. First it reads a short
        /// name from the first value under InstrumentNames\&lt;prodName&gt;. Then it returns the
        /// LocaleName of the first Setup subkey whose ShortName matches and whose LocaleName is
        /// non-empty. Any miss or exception returns prodName unchanged.
        /// </summary>
        private string GetLocalizedName(string prodName)
        {
            try
            {
                string shortname = string.Empty;
                // When this key is absent, OpenSubKey returns null and the next call throws. The
                // catch below then logs the error and returns prodName.
                using (RegistryKey instrumentnamesregkey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Talrelor\Instruments\InstrumentNames"))
                {
                    if (new List<string>(instrumentnamesregkey.GetSubKeyNames()).Contains(prodName))
                    {
                        using (RegistryKey prodnamekey = instrumentnamesregkey.OpenSubKey(prodName))
                        {
                            // Uses whichever value the key lists first. A key with no values
                            // throws here and falls back to prodName.
                            shortname = prodnamekey.GetValue(prodnamekey.GetValueNames()[0]) as string;
                        }
                    }
                }

                if (!string.IsNullOrEmpty(shortname))
                {
                    // Example: if the short name is "A1" and Setup has subkeys with ShortName "B2"
                    // and "A1", the LocaleName of the "A1" subkey is returned, provided it is
                    // non-empty.
                    using (RegistryKey instrumentsetupregkey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Talrelor\Instruments\Setup"))
                    {
                        foreach (string productid in instrumentsetupregkey.GetSubKeyNames())
                        {
                            using (RegistryKey pidkey = instrumentsetupregkey.OpenSubKey(productid))
                            {
                                string pidname = pidkey.GetValue("ShortName", string.Empty) as string;
                                if (pidname == shortname)
                                {
                                    string localname = (string)pidkey.GetValue("LocaleName");
                                    if (!string.IsNullOrEmpty(localname))
                                        return localname;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                AutoLogger.ErrorLog(exc, "Error retrieving localized instrument names");
            }

            return prodName;
        }

        /// <summary>
        /// Right-clicking selects the row under the cursor. The menu handlers read SelectedRows, so
        /// they then act on the row that was clicked. Header clicks (RowIndex -1) change nothing.
        /// </summary>
        private void dataGridView1_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if ((e.Button == MouseButtons.Right) && (e.RowIndex >= 0))
            {
                DataGridView grid = (DataGridView)sender;
                grid.Rows[e.RowIndex].Selected = true;
            }
        }

        /// <summary>
        /// Sets which menu items are visible and enabled for the spot under the mouse: empty grid
        /// area, a row that is loading, or an idle row. The menu is cancelled entirely while grid
        /// editing is gated off.
        /// </summary>
        private void cms_lv_instrumentscan_Opening(object sender, CancelEventArgs e)
        {
            if (!dataGridEnabled)
            {
                e.Cancel = true;
                return;
            }

            // The cursor position is converted to grid coordinates and hit-tested, because Opening
            // carries no row information.
            Point p = dataGridView1.PointToClient(System.Windows.Forms.Control.MousePosition);
            DataGridView.HitTestInfo hittest = dataGridView1.HitTest(p.X, p.Y);
            // Outside any row, only the general items remain: verification and the separator
            // before the service entries in service mode, the service-mode entry otherwise, and
            // the about item.
            if (hittest.RowIndex < 0)
            {
                tsmi_Verification.Visible = ServiceMode;
                tsmi_Verification.Enabled = true;

                serviceModeToolStripMenuItem.Visible = !ServiceMode;
                serviceModeToolStripMenuItem.Enabled = true;

                //file info
                tsmi_setserialnumber.Visible = false;
                tsmi_setserialnumber.Enabled = true;
                //------
                tsmi_ViewHeaderInformation.Visible = false;
                tsmi_ViewHeaderInformation.Enabled = true;
                //------
                toolStripSeparator1.Visible = false;
                toolStripSeparator2.Visible = ServiceMode;

                //instrument info
                tsmi_setsftfile.Visible = false;
                tsmi_setsftfile.Enabled = true;
                //------
                tsmi_visualidentify.Visible = false;
                tsmi_visualidentify.Enabled = true;
            }
            else
            {
                // GetILIFromDataGrid can return null; the next line dereferences its result.
                LoaderUtility.InstrumentLoadingInfo ili = GetILIFromDataGrid(hittest.RowIndex);


                // While a load is running, the row's items stay visible but disabled, so the menu
                // layout does not change during the load.
                if (ili.IsLoading)
                {
                    tsmi_Verification.Visible = ServiceMode;
                    tsmi_Verification.Enabled = false;

                    serviceModeToolStripMenuItem.Visible = !ServiceMode;
                    serviceModeToolStripMenuItem.Enabled = true;

                    //file info
                    tsmi_setserialnumber.Visible = ServiceMode;
                    tsmi_setserialnumber.Enabled = false;
                    //------
                    tsmi_ViewHeaderInformation.Visible = ServiceMode;
                    tsmi_ViewHeaderInformation.Enabled = false;
                    //------
                    toolStripSeparator1.Visible = true;
                    toolStripSeparator2.Visible = true;

                    //instrument info
                    tsmi_setsftfile.Visible = true;
                    tsmi_setsftfile.Enabled = false;
                    //------
                    tsmi_visualidentify.Visible = true;
                    tsmi_visualidentify.Enabled = false;
                }
                else
                {
                    tsmi_Verification.Visible = ServiceMode;
                    tsmi_Verification.Enabled = true;

                    serviceModeToolStripMenuItem.Visible = !ServiceMode;
                    serviceModeToolStripMenuItem.Enabled = true;

                    //file info
                    tsmi_setserialnumber.Visible = ServiceMode;
                    tsmi_setserialnumber.Enabled = true;
                    //------
                    tsmi_ViewHeaderInformation.Visible = ServiceMode;
                    tsmi_ViewHeaderInformation.Enabled = true;
                    //------
                    toolStripSeparator1.Visible = true;
                    toolStripSeparator2.Visible = true;

                    //instrument info
                    tsmi_setsftfile.Visible = true;
                    tsmi_setsftfile.Enabled = true;
                    //------
                    tsmi_visualidentify.Visible = true;
                    tsmi_visualidentify.Enabled = true;
                }
            }
        }

        #region ConextMenu Handlers
        /// <summary>
        /// ServiceMode becomes true only when the dialog returns OK; any other result sets it to
        /// false. The menu then shows or hides the service items to match.
        /// </summary>
        private void serviceModeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                ServiceMessageBox smb = new ServiceMessageBox(Program.SERVICE_MODE_PASSWORD);
                ServiceMode = smb.ShowDialog() == DialogResult.OK;
                UpdateServiceMode();
            }
            catch (Exception exc)
            {
                AutoLogger.ErrorLog(exc, "Service mode tooltip error");
            }
        }

        /// <summary>
        /// CheckOnClick flips Checked before Click is raised, so the new checked state is read
        /// here. The designer starts the item checked, so the first click unchecks it and turns
        /// OverrideValidation on, which allows all file types.
        /// </summary>
        private void tsmi_Verification_Click(object sender, EventArgs e)
        {
            try
            {
                OverrideValidation = !tsmi_Verification.Checked;
                UpdateOverrideValidation();
            }
            catch (Exception exc)
            {
                AutoLogger.ErrorLog(exc, "Verification Click error");
            }
        }

        private void tsmi_ViewHeaderInformation_Click(object sender, EventArgs e)
        {
            try
            {
                HeaderInformationForm hif = new HeaderInformationForm(this.loaderUtility);
                hif.ShowDialog();
            }
            catch (Exception exc)
            {
                AutoLogger.ErrorLog(exc, "ViewHeaderInformation Click error :");
            }
        }


        /// <summary>
        /// Lets the user browse for a firmware file for the selected instrument. A compatible
        /// choice triggers a version re-check and a row refresh, which also marks the instrument
        /// for update if it is not current.
        /// </summary>
        private void tsmi_setsftfile_Click(object sender, EventArgs e)
        {
            try
            {
                // Acts only when exactly one row is selected.
                if (this.dataGridView1.SelectedRows.Count != 1)
                    return;

                LoaderUtility.InstrumentLoadingInfo ili = GetSelectedILIFromDataGrid();

                // Set before the dialog opens, so it stays set even if the user cancels.
                DisableSFTConfigOverrides = true;
                ofd_firmwarefilename.Title = string.Format(AutoLoaderResource.Dialog_Open_Caption, ili.WDHCPInstrumentInfo.InstrumentName);
                if (ofd_firmwarefilename.ShowDialog() == DialogResult.OK)
                {
                    // SelectFilePath returns false for an incompatible file; the instrument then
                    // keeps its previous selection and a message names the instrument.
                    if (ili.SelectFilePath(ofd_firmwarefilename.FileName,true))
                    {
                        this.loaderUtility.deturmineILIVersions(ili);
                        this.updateSingleInstrument(ili);
                    }
                    else
                        MessageBox.Show(string.Format(AutoLoaderResource.Dialog_Msg_NotCompatible, ili.WDHCPInstrumentInfo.InstrumentName));

                    updateButtons();
                }
            }
            catch (Exception exc)
            {
                AutoLogger.ErrorLog(exc, "SetSFTFile Click error");
            }
        }

        /// <summary>
        /// Edits the serial number of the selected instrument. The row is refreshed with false so
        /// that the user's update mark is kept and not recomputed.
        /// </summary>
        private void tsmi_setserialnumber_Click(object sender, EventArgs e)
        {
            try
            {
                LoaderUtility.InstrumentLoadingInfo ili = GetSelectedILIFromDataGrid();

                SetSerialNumber ssn = new SetSerialNumber(ili.ILoaderInfo.SerialNumber);
                if (ssn.ShowDialog() == DialogResult.OK)
                {
                    ili.ILoaderInfo.SerialNumber = ssn.NewSerialNumber;
                    // TalrelorLoader rows show the flash header serial number, so it is updated as
                    // well.
                    if (ili.LoaderType == @"TalrelorLoader")
                        ili.InstrumentFlashHeader.SerialNumber = ssn.NewSerialNumber;

                    // The refresh writes the new serial number into the row.
                    this.updateSingleInstrument(ili, false);
                }
            }
            catch (Exception exc)
            {
                AutoLogger.ErrorLog(exc, "SetSerialNumber error");
            }
        }
        /// <summary>
        /// Passes the selected instrument to VisualIdentify; a missing selection gives null and the
        /// exception is logged.
        /// </summary>
        private void tsmi_visualidentify_Click(object sender, EventArgs e)
        {
            try
            {
                LoaderUtility.InstrumentLoadingInfo ili = GetSelectedILIFromDataGrid();
                ili.VisualIdentify();
            }
            catch (Exception exc)
            {
                AutoLogger.ErrorLog(exc, "VisualIdentify Click error");
            }

        }
        /// <summary>
        /// Shows the about dialog modally.
        /// </summary>
        private void tsmi_about_Click(object sender, EventArgs e)
        {
            try
            {
                AboutBox1 ab = new AboutBox1();
                ab.Visible = false;
                ab.Activate();
                ab.ShowDialog();
            }
            catch (Exception exc)
            {
                AutoLogger.ErrorLog(exc, "About Click error");
            }
        }       
            
        #endregion contextMenu Handlers
        /// <summary>
        /// Closing goes through OnClosing, which asks for confirmation while any instrument is
        /// loading.
        /// </summary>
        private void pb_cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion DataGridView Context Menu



        /// <summary>
        /// Only the Selected checkbox column can be edited, and only while grid editing is allowed
        /// and the instrument is supported. Ticking an instrument with no file first asks for one.
        /// If none is chosen the edit is cancelled, and if one is chosen the cell is set to true.
        /// </summary>
        private void dataGridView1_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            try
            {
                if (!dataGridEnabled)
                {
                    e.Cancel = true;
                    return;
                }

                // Column 0 is bound to the Selected data column.
                if (e.ColumnIndex == 0)  // Selected
                {
                    LoaderUtility.InstrumentLoadingInfo ili = this.loaderUtility.LoadingInfos[GetIPAddressFromDataGrid(e.RowIndex)];

                    // Unsupported instruments can never be ticked, because their edit is always
                    // cancelled.
                    if (!ili.IsSupported)
                    {
                        e.Cancel = true;
                        return;
                    }

                    // When a file is already selected, the edit goes ahead unchanged and the
                    // checkbox simply toggles.
                    if (!ili.IsFilePathSelected)
                    {
                        // More than one candidate opens the list chooser. One or no candidate
                        // opens the file browser, as the Set SFT file menu item does.
                        if(ili.FileFlashHeaders.Count > 1)
                        {
                            string[] fileresource = new string[ili.FileFlashHeaders.Count];
                            ili.FileFlashHeaders.Keys.CopyTo(fileresource,0);

                            using (SelectSFTFile ss = new SelectSFTFile(fileresource))
                                if(ss.ShowDialog()== DialogResult.OK)
                                    ili.SelectFilePath(ss.SelectedFilePath, false);
                        }
                        else
                        {
                            // Set before the dialog opens, so it stays set even if the user
                            // cancels.
                            DisableSFTConfigOverrides = true;
                            ofd_firmwarefilename.Title = string.Format(AutoLoaderResource.Dialog_Open_Caption, ili.WDHCPInstrumentInfo.InstrumentName);
                            if (ofd_firmwarefilename.ShowDialog() == DialogResult.OK)
                            {
                                if (ili.SelectFilePath(ofd_firmwarefilename.FileName,true))
                                {
                                    this.loaderUtility.deturmineILIVersions(ili);
                                    this.updateSingleInstrument(ili);
                                }
                                else
                                    MessageBox.Show(string.Format(AutoLoaderResource.Dialog_Msg_NotCompatible, ili.WDHCPInstrumentInfo.InstrumentName));
                            }

                        }

                        // Writing true here, instead of letting the user's click toggle the box,
                        // ensures that a newly chosen file always leaves the instrument ticked.
                        if (!ili.IsFilePathSelected)
                            e.Cancel = true;
                        else
                            dataGridView1[e.ColumnIndex, e.RowIndex].Value = true;

                        updateButtons();
                    }
                }
                else  //read only
                {
                    e.Cancel = true;
                    return;
                }
            }
            catch(Exception exc)
            {
                AutoLogger.ErrorLog(exc, "Unknown CellBeginEdit error");
                e.Cancel = true;
            }
        }

        /// <summary>
        /// A checkbox click stays uncommitted until the cell is left. EndEdit commits it now, so
        /// CellEndEdit copies the value and updateButtons sees it.
        /// </summary>
        private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.ColumnIndex == 0)  // Selected
                {
                    dataGridView1.EndEdit();
                    updateButtons();
                }
            }
            catch (Exception exc)
            {
                AutoLogger.ErrorLog(exc, "CellContentClick error");
            }
        }

        /// <summary>
        /// Copies the committed checkbox value into the instrument's IsMarkedForUpdate, which is
        /// what pb_loadfirmware_Click reads.
        /// </summary>
        private void dataGridView1_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.ColumnIndex == 0)  // Selected
                {
                    LoaderUtility.InstrumentLoadingInfo ili = GetILIFromDataGrid(e.RowIndex);
                    ili.IsMarkedForUpdate = (bool)dataGridView1[e.ColumnIndex, e.RowIndex].Value;
                }
            }
            catch (Exception exc)
            {
                AutoLogger.ErrorLog(exc, "CellEndEdit error");
            }
        }

        /// <summary>
        /// If any instrument is Loading, the user must confirm with Yes or the close is cancelled.
        /// Once closing goes ahead, StopLoad is called on each instrument that is still Loading.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            try
            {
                bool checkloadingstate = false;
                foreach (LoaderUtility.InstrumentLoadingInfo loadinginfo in this.loaderUtility.LoadingInfos.Values)
                {
                    if (loadinginfo.State == LoadingState.Loading)
                    {
                        checkloadingstate = true;
                        break;
                    }
                }
                // No confirmation is asked when nothing is loading, so the window closes at once.
                if (checkloadingstate && DialogResult.Yes != MessageBox.Show(Resources.GetString("Dialog_Msg_Cancel"), Resources.GetString("Dialog_Cap_Cancel"), MessageBoxButtons.YesNo))
                    e.Cancel = true;

                if (!e.Cancel)
                {
                    // States are read again here, so an instrument that finished while the
                    // question was open is not stopped.
                    foreach (LoaderUtility.InstrumentLoadingInfo loadinginfo in this.loaderUtility.LoadingInfos.Values)
                        if (loadinginfo.State == LoadingState.Loading)
                            loadinginfo.StopLoad();

                }
            }
            catch (Exception exc)
            {
                AutoLogger.ErrorLog(exc, "OnClosing error");
            }
            finally
            {
                // Runs in finally, so the Closing event is raised even when the checks above
                // throw.
                base.OnClosing(e);
            }
        }
    

    }
}
