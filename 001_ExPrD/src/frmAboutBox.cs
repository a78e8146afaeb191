/*
 * Help → About. Shows the program's name with its version nickname, the full version number and
 * the vendor, all taken from Settings and ExPrDVersion.
 */
using System;
using System.Windows.Forms;
using ExPrD.Common;

namespace ExPrD
{
    internal partial class frmAboutBox : Form
    {
        internal frmAboutBox()
        {
            InitializeComponent();
            this.Text = "O programe " + Settings.ProgramName;
            lblProductName.Text = Settings.ProgramName;
            lblVersion.Text = String.Format("Verzia {0}.{1}.{2}", ExPrDVersion.VersionMajorInt, ExPrDVersion.VersionMinorInt, ExPrDVersion.VersionUpdate);
            lblCompany.Text = Settings.VendorName;
        }
    }
}
