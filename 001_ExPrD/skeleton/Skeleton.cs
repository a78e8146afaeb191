// TEMPORARY: see README.md in this folder. Delete a class here when its real one lands.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ExPrD
{
    internal class ExprdViewControl : UserControl {
        internal void LoadLines(ref string[] l) { throw new NotImplementedException(); }
        internal delegate void ZoomChangedEventHandler(object sender, EventArgs e);
        internal delegate void CurrentPageChangedEventHandler(object sender, EventArgs e);
        internal event ZoomChangedEventHandler ZoomChanged;
        internal event CurrentPageChangedEventHandler CurrentPageChanged;
        internal dynamic ApplyMouseWheel(params object[] a) { throw new NotImplementedException(); }
        internal dynamic ClearSearching(params object[] a) { throw new NotImplementedException(); }
        internal dynamic CurrentPage { get { throw new NotImplementedException(); } set { } }
        internal dynamic ExportToExcel(params object[] a) { throw new NotImplementedException(); }
        internal dynamic FileName { get { throw new NotImplementedException(); } set { } }
        internal dynamic FileReloaded { get { throw new NotImplementedException(); } set { } }
        internal dynamic FindText(params object[] a) { throw new NotImplementedException(); }
        internal dynamic FocusColor { get { throw new NotImplementedException(); } set { } }
        internal dynamic HideFileName { get { throw new NotImplementedException(); } set { } }
                internal void LoadLinesDB(ref string[] l) { throw new NotImplementedException(); }
        internal dynamic PagesCount { get { throw new NotImplementedException(); } set { } }
        internal dynamic PrintRawInput(params object[] a) { throw new NotImplementedException(); }
        internal dynamic SaveHtml(params object[] a) { throw new NotImplementedException(); }
        internal dynamic SavePdf(params object[] a) { throw new NotImplementedException(); }
        internal dynamic ScreenVisible { get { throw new NotImplementedException(); } set { } }
        internal dynamic ShowMargins { get { throw new NotImplementedException(); } set { } }
        internal dynamic UpdateObjectReference(params object[] a) { throw new NotImplementedException(); }
        internal dynamic UseDotPrinter { get { throw new NotImplementedException(); } set { } }
        internal dynamic WordWrap { get { throw new NotImplementedException(); } set { } }
        internal dynamic Zoom { get { throw new NotImplementedException(); } set { } }
        internal dynamic firstPage(params object[] a) { throw new NotImplementedException(); }
        internal dynamic getPrintDocumentAllPages(params object[] a) { throw new NotImplementedException(); }
        internal dynamic getPrintDocumentCurrentPage(params object[] a) { throw new NotImplementedException(); }
        internal dynamic getZoomString(params object[] a) { throw new NotImplementedException(); }
        internal dynamic goToPage(params object[] a) { throw new NotImplementedException(); }
        internal dynamic lastPage(params object[] a) { throw new NotImplementedException(); }
        internal dynamic moveDown(params object[] a) { throw new NotImplementedException(); }
        internal dynamic moveLeft(params object[] a) { throw new NotImplementedException(); }
        internal dynamic moveRight(params object[] a) { throw new NotImplementedException(); }
        internal dynamic moveUp(params object[] a) { throw new NotImplementedException(); }
        internal dynamic nextPage(params object[] a) { throw new NotImplementedException(); }
        internal dynamic previousPage(params object[] a) { throw new NotImplementedException(); }
        internal dynamic rotate(params object[] a) { throw new NotImplementedException(); }
        internal dynamic setZoomManually(params object[] a) { throw new NotImplementedException(); }
        internal dynamic showDebugMessages(params object[] a) { throw new NotImplementedException(); }
        internal dynamic zoomFitHeight(params object[] a) { throw new NotImplementedException(); }
        internal dynamic zoomFitWidth(params object[] a) { throw new NotImplementedException(); }
        internal dynamic zoomIn(params object[] a) { throw new NotImplementedException(); }
        internal dynamic zoomOut(params object[] a) { throw new NotImplementedException(); }
        internal static bool SaveRecentFiles = true;
 }
}
namespace ExPrD.Printing { internal class PrintOnlyClass {
        internal PrintOnlyClass(params object[] a) { }
        internal dynamic PrintDocument(params object[] a) { throw new NotImplementedException(); }
 } }
namespace ExPrD.PdfForms { internal class PdfFieldsImporter {
        internal PdfFieldsImporter(params object[] a) { }
        internal dynamic ImportData(params object[] a) { throw new NotImplementedException(); }
 } internal enum PdfDataType { XML } }

namespace ExPrD { internal static partial class ProceduresSkeleton { } }
