using System.Windows.Forms;

namespace Talrelor.DALLENOR
{
    /// <summary>
    /// Lets the user pick one of several firmware files for an instrument.
    /// </summary>
    public partial class SelectSFTFile : Form
    {
        public SelectSFTFile(string[] files)
        {
            InitializeComponent();
            lb_files.Items.AddRange(files);
            lb_files.SelectedIndex = 0;
        }

        public string SelectedFilePath
        {
            get { return (string)lb_files.SelectedItem; }
        }
    }
}
