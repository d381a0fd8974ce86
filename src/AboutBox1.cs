/*
 * Shows the application's product name and the executing assembly's version in the about dialog.
 */
using System.Reflection;
using System.Windows.Forms;

namespace Talrelor.DALLENOR
{
    /// <summary>
    /// Product name and version.
    /// </summary>
    public partial class AboutBox1 : Form
    {
        public AboutBox1()
        {
            InitializeComponent();
            lbl_productname.Text = Application.ProductName;
            // Version_String is the format, and the assembly version is its one argument.
            lbl_version.Text = string.Format(AutoLoaderResource.Version_String, Assembly.GetExecutingAssembly().GetName().Version);
        }
    }
}
