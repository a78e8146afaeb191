/*
 * Picks an exporter for the requested format, lets its constructor parse the input file, writes
 * the output and reports failure. Only HTML and PDF produce output; NoExport, XML and any other
 * type return at once with no message.
 */
using System;
using System.Windows.Forms;

using ExPrint;
using ExPrD.Export;

namespace ExPrD.Export
{
    static class ExportFileOnly
    {
        internal static void export( ExPrintArguments ea, Boolean showWarnings )
        {
            ExportBase exporter = null;

            switch( ea.ExportType )
            {
                case ExportType.HtmlExport:
                    exporter = new ExportHTML( ea.InputFilename );
                    break;

                case ExportType.PdfExport:
                    exporter = new ExportPDF( ea.InputFilename );
                    break;

                case ExportType.NoExport:
                case ExportType.XmlExport:
                default:
                    return;
            }

            if( exporter != null )
            {
                exporter.export( ea.OutputFilename );

                // Only RESULT_FAILED can raise a dialog, and only when showWarnings is set;
                // RESULT_INIT_FAILED and any other status pass silently.
                switch( exporter.ExportStatus )
                {
                    case ExportResult.RESULT_OK:
                        break;

                    case ExportResult.RESULT_INIT_FAILED:
                        break;

                    case ExportResult.RESULT_FAILED:
                        if (showWarnings)
                        {
                            Procedures.ShowError(String.Format(Errors.exportFailed, exporter.ExportMessage), MessageBoxButtons.OK);
                        }
                        break;
                }
            }
        }
    }
}
