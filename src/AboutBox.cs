/*
 * Shows the product name and version from Application at run time, replacing the designer's
 * placeholder texts.
 */
using System.Windows.Forms;

namespace UpgradeUtility
{
    public partial class AboutBox : Form
    {
        public AboutBox()
        {
            InitializeComponent();

            productNameLabel.Text = Application.ProductName;
            versionLabel.Text = "Version " + Application.ProductVersion;
        }
    }
}
