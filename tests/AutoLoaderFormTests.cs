/*
 * Drives the AutoLoader main window and the service password box in-process. Each window test
 * builds a TestSite with simulated instruments, .sft files and a config. showWindow then switches
 * the current directory to the site folder, shows the form, waits until the grid is enabled, and
 * hands the form and grid to a check delegate. pumpUntil keeps the message loop running with
 * Application.DoEvents, so work that background threads post to the window gets done while the
 * test waits; it fails with "timed out" after 20 seconds.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Talrelor.DALLENOR.Tests
{
    public class AutoLoaderFormTests
    {
        [Fact]
        public void MainWindow_ShowsEachInstrumentsStatus_AndLoadsTheTickedOnes()
        {
            using (TestSite site = new TestSite())
            {
                // The Alliance runs 2.00 and a 2.10 file is written for it, so it needs an update;
                // the RI gets no file at all.
                site.StartSimulator("127.0.0.2," + TestSite.ALLIANCE + ",A1001,2.00", "127.0.0.4," + TestSite.RI + ",R4004,3.00");
                site.WriteSft("alliance_2.10.sft", TestSite.ALLIANCE, "2.10", 2);
                // A third instrument comes only from the config, at an address where nothing
                // answers, which makes three rows.
                site.WriteConfig(TestSite.ConfigInstrument("127.0.0.9", "Column Heater", "TalrelorLoader"), "");
                showWindow(site, delegate(AutoLoader form, DataGridView grid)
                {
                    Button load = form.Controls.OfType<Button>().Single(b => b.Name == "pb_loadfirmware");
                    Assert.Equal("Update required", status(grid, "127.0.0.2"));
                    Assert.Equal("Fimware is not available.", status(grid, "127.0.0.4"));
                    Assert.Equal("Instrument communication failed.", status(grid, "127.0.0.9"));
                    Assert.Equal(3, grid.Rows.Count);
                    Assert.True(load.Enabled);

                    // Only the Alliance row is expected to load, and the wait ends when it shows
                    // Load complete.
                    load.PerformClick();
                    pumpUntil(() => status(grid, "127.0.0.2") == "Load complete.");
                    // Lets the load thread finish its last calls into the window.
                    Stopwatch watch = Stopwatch.StartNew();
                    pumpUntil(() => watch.ElapsedMilliseconds > 500);
                    Assert.False(load.Enabled);
                });
            }
        }

        [Fact]
        public void MainWindow_WithoutWDHCPService_ListsTheConfiguredInstruments()
        {
            // WDHCPPort is static, so the original value is saved here and put back in finally,
            // keeping other tests unaffected.
            int wdhcpPort = LoaderUtility.WDHCPPort;
            using (TestSite site = new TestSite())
            {
                site.StartSimulator("127.0.0.2," + TestSite.ALLIANCE + ",A1001,2.00");
                site.WriteSft("alliance_2.10.sft", TestSite.ALLIANCE, "2.10", 2);
                site.WriteConfig(TestSite.ConfigInstrument("127.0.0.2", TestSite.ALLIANCE, "TalrelorLoader"), "");
                // Nothing answers on this port.
                LoaderUtility.WDHCPPort = wdhcpPort + 1;
                try
                {
                    showWindow(site, delegate(AutoLoader form, DataGridView grid)
                    {
                        Assert.Equal("Update required", status(grid, "127.0.0.2"));
                        // The instrument still appears because it is named in the config file, and
                        // its row, which needs an update, is drawn red.
                        Assert.Equal(Color.Red, grid.Rows[0].DefaultCellStyle.ForeColor);
                        // Lets the scan thread finish its last calls into the window.
                        Stopwatch watch = Stopwatch.StartNew();
                        pumpUntil(() => watch.ElapsedMilliseconds > 500);
                        Assert.Equal("DHCP communication lost", form.Controls.OfType<Label>().Single(l => l.Name == "lbl_info").Text);
                    });
                }
                finally
                {
                    LoaderUtility.WDHCPPort = wdhcpPort;
                }
            }
        }

        [Fact]
        public void ServiceMessageBox_ClosesWithOkOnlyForThePassword()
        {
            Assert.Equal(DialogResult.Cancel, answerServiceMessageBox("0000"));
            // The box was made with 1147 as its password; any other text gives Cancel.
            Assert.Equal(DialogResult.OK, answerServiceMessageBox("1147"));
        }

        private static DialogResult answerServiceMessageBox(string typed)
        {
            using (ServiceMessageBox box = new ServiceMessageBox("1147"))
            {
                // Show makes the button visible, which PerformClick needs before it raises Click.
                // With no modal loop the call returns, and the DialogResult the handler set can be
                // read back.
                box.Show();
                box.Controls.OfType<TextBox>().Single().Text = typed;
                box.Controls.OfType<Button>().Single(b => b.Name == "pb_ok").PerformClick();
                return box.DialogResult;
            }
        }

        /// <summary>
        /// Opens the main window in the site folder and checks it once the scan has ended.
        /// </summary>
        private static void showWindow(TestSite site, Action<AutoLoader, DataGridView> check)
        {
            string currentDirectory = Environment.CurrentDirectory;
            // The form is constructed after the switch, so relative paths resolve inside the site
            // folder; finally restores the directory even when a check fails.
            Environment.CurrentDirectory = site.Folder;
            try
            {
                using (AutoLoader form = new AutoLoader())
                {
                    form.Show();
                    DataGridView grid = form.Controls.OfType<DataGridView>().Single();
                    // An enabled grid is taken as the sign that the scan has ended.
                    pumpUntil(() => grid.Enabled);
                    check(form, grid);
                    form.Close();
                }
            }
            finally
            {
                Environment.CurrentDirectory = currentDirectory;
            }
        }

        private static string status(DataGridView grid, string ipAddress)
        {
            // Rows are matched on the IP column; null comes back when no row has that address, and
            // the caller's Assert.Equal then fails showing null.
            foreach (DataGridViewRow row in grid.Rows)
                if ((string)row.Cells["iPAddressDataGridViewTextBoxColumn"].Value == ipAddress)
                    return (string)row.Cells["statusDataGridViewTextBoxColumn"].Value;
            return null;
        }

        private static void pumpUntil(Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // Sleeping 20 ms between DoEvents calls keeps the loop from spinning. The condition is
            // checked once more after the loop, so a timeout fails the test.
            while (!condition() && watch.ElapsedMilliseconds < 20000)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.True(condition(), "timed out");
        }
    }
}
