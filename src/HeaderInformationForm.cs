/*
 * Builds a snapshot report, once at construction, of each instrument's flash header and the
 * headers of its candidate files. The data comes from the LoaderUtility's LoadingInfos. Each
 * instrument gets a block: its IP address, then an indented line for the instrument's header, then
 * one line per candidate file labelled by its path, then a blank line. A null header prints as "no
 * header".
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace Talrelor.DALLENOR
{
    /// <summary>
    /// Shows each instrument's flash header and the headers of its candidate files.
    /// </summary>
    public partial class HeaderInformationForm : Form
    {
        public HeaderInformationForm(LoaderUtility loaderUtility)
        {
            InitializeComponent();

            StringBuilder text = new StringBuilder();
            foreach (LoaderUtility.InstrumentLoadingInfo ili in loaderUtility.LoadingInfos.Values)
            {
                text.AppendLine(ili.IPAddress);
                appendHeader(text, "Instrument", ili.InstrumentFlashHeader);
                foreach (KeyValuePair<string, FlashHeader> file in ili.FileFlashHeaders)
                    appendHeader(text, file.Key, file.Value);
                text.AppendLine();
            }
            tb_headers.Text = text.ToString();
        }

        private static void appendHeader(StringBuilder text, string source, FlashHeader header)
        {
            // The check value prints in uppercase hex, so 255 shows as 0xFF.
            if (header == null)
                text.AppendLine(string.Format("    {0}: no header", source));
            else
                text.AppendLine(string.Format("    {0}: {1}, version {2}, serial number {3}, check value 0x{4:X}",
                    source, header.ProdName, header.Version, header.SerialNumber, header.IMGcheckField));
        }
    }
}
