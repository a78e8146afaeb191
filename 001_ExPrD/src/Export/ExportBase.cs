/*
 * Shared base for exporters. A subclass implements export, records the outcome in exportStatus and
 * a text in ExportMessage, and can call parseFileForExport first so that pages come from a file.
 */
using System;
using System.Windows.Forms;
using ExPrD.Parsing;

namespace ExPrD.Export
{
    abstract class ExportBase
    {
        protected ExportResult exportStatus = ExportResult.RESULT_OK;
        protected String _exportMessage = "[ExPrint] Chyba";
        internal ExportResult ExportStatus { get { return this.exportStatus; } }
        internal String ExportMessage { get { return this._exportMessage; } set { this._exportMessage = value; } }

        protected ExportBase() { }
        internal abstract void export(String outputFile);
        protected void parseFileForExport(String filename)
        {
            // A new ExprdClass gets the file name only when no pages are parsed yet. On an
            // exception the user sees an error, it is logged and ParseSettings.Pages becomes null.
            if (ParseSettings.PagesCount < 1)
            {
                try
                {
                    ExprdClass exprdOb = new ExprdClass();
                    exprdOb.ShowWaitingForm = false;
                    exprdOb.FileName = filename;
                }
                catch (Exception e)
                {
                    Procedures.ShowError(String.Format(Errors.inputFileNotValid, filename), MessageBoxButtons.OK);
                    DebugClass.debugError("Exception: ", e);
                    ParseSettings.Pages = null;
                }
            }
        }
    }
}
