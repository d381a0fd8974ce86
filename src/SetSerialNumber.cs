using System.Windows.Forms;

namespace Talrelor.DALLENOR
{
    /// <summary>
    /// Shows an instrument's serial number for editing.
    /// </summary>
    public partial class SetSerialNumber : Form
    {
        public SetSerialNumber(string serialNumber)
        {
            InitializeComponent();
            tb_serialnumber.Text = serialNumber;
        }

        public string NewSerialNumber
        {
            get { return tb_serialnumber.Text; }
        }
    }
}
