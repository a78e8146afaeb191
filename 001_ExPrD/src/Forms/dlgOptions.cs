/*
 * Options → Advanced. The dialog is filled from the saved settings it edits: the toolbar's raw
 * and current-page print buttons, the editor, network calls to the ExPrint server, the server's
 * URL and the default input encoding. It writes nothing itself; frmMain reads the properties
 * after OK and stores them in the saved settings.
 */
using System;
using System.Windows.Forms;

namespace ExPrD.Forms
{
    /// <summary>
    /// The properties return the values in the controls, so they hold the user's choices once
    /// the dialog returns OK.
    /// </summary>
    internal partial class dlgOptions : Form
    {
        internal dlgOptions()
        {
            InitializeComponent();
            loadOptions();
        }

        /// <summary>
        /// The offered encodings are the two the parser supports; a stored encoding other than
        /// these is added to the list so that OK keeps it unchanged.
        /// </summary>
        private void loadOptions()
        {
            chkShowPrintRaw.Checked = Properties.Settings.Default.ShowPrintRAW;
            chkShowPrintCurrent.Checked = Properties.Settings.Default.ShowPrintCurrent;
            chkShowEditor.Checked = Properties.Settings.Default.ShowEditor;
            chkEnableNetworkCalls.Checked = Properties.Settings.Default.EnableNetworkCalls;
            txtServerURL.Text = Settings.ExPrintServerURL;

            cmbEncoding.Items.Clear();
            cmbEncoding.Items.Add(Constants.EncodingWindows1250);
            cmbEncoding.Items.Add(Constants.EncodingUTF8);
            string encoding = Settings.DefaultEncoding;
            int index = -1;
            for (int i = 0; i < cmbEncoding.Items.Count; i++)
            {
                if (String.Equals((string)cmbEncoding.Items[i], encoding, StringComparison.OrdinalIgnoreCase))
                {
                    index = i;
                    break;
                }
            }
            if (index == -1)
            {
                index = cmbEncoding.Items.Add(encoding);
            }
            cmbEncoding.SelectedIndex = index;
        }

        internal bool ShowPrintRaw
        {
            get { return chkShowPrintRaw.Checked; }
        }

        internal bool ShowPrintCurrent
        {
            get { return chkShowPrintCurrent.Checked; }
        }

        internal bool ShowEditor
        {
            get { return chkShowEditor.Checked; }
        }

        internal bool EnableNetworkCalls
        {
            get { return chkEnableNetworkCalls.Checked; }
        }

        internal string ServerExprintURL
        {
            get { return txtServerURL.Text; }
        }

        internal string EncodingType
        {
            get { return (string)cmbEncoding.SelectedItem; }
        }
    }
}
