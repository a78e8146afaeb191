/*
 * The print of the command line's no-window mode: the input file is parsed into pages by its own
 * ExprdClass, without the waiting form, and all pages are printed to the program's default
 * printer (Settings.DefaultPrinterSettings, chosen by InitPrintDefaultPrinter) with no dialog. The
 * job is prepared like the window's print (Procedures.PreparePrinting) and takes the copy count
 * from the user settings.
 */
using System;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace ExPrD.Printing
{
    /// <summary>
    /// Prints one file with no window.
    /// </summary>
    class PrintOnlyClass
    {
        private string _inputFile;

        internal PrintOnlyClass(string inputFile)
        {
            _inputFile = inputFile;
        }

        /// <summary>
        /// Parses the file and prints every page. A file that does not parse, or gives no page,
        /// prints nothing and shows the input-file error; a failed print shows the print error.
        /// Returns the number of pages sent to the printer.
        /// </summary>
        internal int PrintDocument()
        {
            ExprdClass exprd = new ExprdClass();
            exprd.ShowWaitingForm = false;
            try
            {
                exprd.FileName = _inputFile;
            }
            catch (Exception ex)
            {
                DebugClass.debugError("Print only - parse: ", ex);
            }
            if (exprd.PagesCount < 1)
            {
                Procedures.ShowError(string.Format(Errors.inputFileNotValid, _inputFile), MessageBoxButtons.OK);
                return 0;
            }

            int pagesPrinted = 0;
            Settings.printerPrinting = true;
            try
            {
                // The all-pages document takes paper and printer from the current page.
                exprd.CurrentPage = 1;
                PrintDocument document = exprd.getPrintDocument();
                Procedures.PreparePrinting(document, null);
                if (Settings.DefaultPrinterSettings != null)
                {
                    document.PrinterSettings.PrinterName = Settings.DefaultPrinterSettings.PrinterName;
                }
                document.PrinterSettings.Copies = Settings.UserSettingsFromFile.PrintCopiesCount;
                // StandardPrintController shows no progress dialog while the pages go out.
                document.PrintController = new StandardPrintController();
                document.PrintPage += delegate (object sender, PrintPageEventArgs e) { pagesPrinted++; };
                DebugClass.debugMessage("Print only: " + _inputFile + " to " + document.PrinterSettings.PrinterName);
                document.Print();
            }
            catch (Exception ex)
            {
                DebugClass.debugError("Print only: ", ex);
                Procedures.ShowError(Errors.printFailed, MessageBoxButtons.OK);
            }
            finally
            {
                Settings.printerPrinting = false;
            }
            return pagesPrinted;
        }
    }
}
