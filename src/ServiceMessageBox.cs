using System;
using System.Windows.Forms;

namespace Talrelor.DALLENOR
{
    /// <summary>
    /// Asks for the service mode password.
    /// </summary>
    public partial class ServiceMessageBox : Form
    {
        private string password;

        public ServiceMessageBox(string password)
        {
            this.password = password;
            InitializeComponent();
        }

        /// <summary>
        /// The box closes with OK only when the typed text is the password.
        /// </summary>
        private void pb_ok_Click(object sender, EventArgs e)
        {
            this.DialogResult = tb_password.Text == password ? DialogResult.OK : DialogResult.Cancel;
        }
    }
}
