/*
 * About dialog; after the designer layout, its label shows the product name and version.
 */
using System.Windows.Forms;

namespace FlickrDesktop
{
    public partial class frmAbout : System.Windows.Forms.Form
    {
        public frmAbout()
        {
            InitializeComponent();
            this.lblProduct.Text = Application.ProductName + " " + Application.ProductVersion;
        }
    }
}
