/*
 * Options → Default printer. Chooses the printer the program uses for the preview and the one it
 * prints with, each either an installed printer or the system's default printer (the
 * Constants.DefaultPrinterName entry, stored as an empty name). OK stores both names in Settings
 * and sets the program's printer again from them, as the window mode does at startup.
 */
using System;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace ExPrD
{
    /// <summary>
    /// A stored printer that is no longer installed stays in its list, so OK keeps it unchanged.
    /// </summary>
    internal partial class frmDefaultPrinter : Form
    {
        internal frmDefaultPrinter()
        {
            InitializeComponent();
            fillPrinters(cmbPreviewPrinter, Settings.PreviewPrinterNameFromSettings);
            fillPrinters(cmbPrintPrinter, Settings.PrintPrinterNameFromSettings);
        }

        private static void fillPrinters(ComboBox combo, string selectedPrinter)
        {
            combo.Items.Clear();
            combo.Items.Add(Constants.DefaultPrinterName);
            foreach (string printer in PrinterSettings.InstalledPrinters)
            {
                combo.Items.Add(printer);
            }

            if (selectedPrinter == String.Empty)
            {
                combo.SelectedIndex = 0;
            }
            else
            {
                int index = combo.Items.IndexOf(selectedPrinter);
                if (index == -1)
                {
                    index = combo.Items.Add(selectedPrinter);
                }
                combo.SelectedIndex = index;
            }
        }

        /// <summary>
        /// The system default entry is stored as an empty name.
        /// </summary>
        private static string getSelectedPrinter(ComboBox combo)
        {
            return combo.SelectedIndex <= 0 ? String.Empty : (string)combo.SelectedItem;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Settings.PreviewPrinterNameFromSettings = getSelectedPrinter(cmbPreviewPrinter);
            Settings.PrintPrinterNameFromSettings = getSelectedPrinter(cmbPrintPrinter);
            Settings.InitPreviewDefaultPrinter();
            this.DialogResult = DialogResult.OK;
        }
    }
}
