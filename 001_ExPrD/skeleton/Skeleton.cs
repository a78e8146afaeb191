// TEMPORARY: see README.md in this folder. Delete a class here when its real one lands.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ExPrD
{
    internal class ExprdEditor : UserControl {
        internal void LoadLines(ref List<string> l) { throw new NotImplementedException(); }
        internal delegate void EditorKeyDownEventHandler(object sender, KeyEventArgs e);
        internal event EditorKeyDownEventHandler EditorKeyDown;
        internal dynamic AddExprintTagKeywords(params object[] a) { throw new NotImplementedException(); }
        internal dynamic CanRedo { get { throw new NotImplementedException(); } set { } }
        internal dynamic CanUndo { get { throw new NotImplementedException(); } set { } }
        internal dynamic CaseSensitiveHighlighting { get { throw new NotImplementedException(); } set { } }
        internal dynamic ClearAll(params object[] a) { throw new NotImplementedException(); }
        internal dynamic ClearSearching(params object[] a) { throw new NotImplementedException(); }
        internal dynamic ClearText(params object[] a) { throw new NotImplementedException(); }
        internal dynamic ClearUndo(params object[] a) { throw new NotImplementedException(); }
        internal dynamic Copy(params object[] a) { throw new NotImplementedException(); }
        internal dynamic Cut(params object[] a) { throw new NotImplementedException(); }
        internal dynamic DecreaseEditorFontSize(params object[] a) { throw new NotImplementedException(); }
        internal dynamic EditorContextMenuStrip { get { throw new NotImplementedException(); } set { } }
        internal dynamic EditorFont { get { throw new NotImplementedException(); } set { } }
        internal dynamic EnableSyntaxHighlighting { get { throw new NotImplementedException(); } set { } }
        internal dynamic FindText(params object[] a) { throw new NotImplementedException(); }
        internal dynamic GetLines(params object[] a) { throw new NotImplementedException(); }
        internal dynamic IncreaseEditorFontSize(params object[] a) { throw new NotImplementedException(); }
                internal dynamic Modified { get { throw new NotImplementedException(); } set { } }
        internal dynamic Paste(params object[] a) { throw new NotImplementedException(); }
        internal dynamic ReadOnly { get { throw new NotImplementedException(); } set { } }
        internal dynamic Redo(params object[] a) { throw new NotImplementedException(); }
        internal dynamic SaveHtml(params object[] a) { throw new NotImplementedException(); }
        internal dynamic SaveTxt(params object[] a) { throw new NotImplementedException(); }
        internal dynamic ScrollToBegin(params object[] a) { throw new NotImplementedException(); }
        internal dynamic SyntaxHighlight(params object[] a) { throw new NotImplementedException(); }
        internal dynamic Undo(params object[] a) { throw new NotImplementedException(); }
        internal dynamic UpdateObjectReference(params object[] a) { throw new NotImplementedException(); }
        internal dynamic WordWrap { get { throw new NotImplementedException(); } set { } }
 }
}
namespace ExPrD.PdfForms { internal class PdfFieldsImporter {
        internal PdfFieldsImporter(params object[] a) { }
        internal dynamic ImportData(params object[] a) { throw new NotImplementedException(); }
 } internal enum PdfDataType { XML } }
namespace ExPrD.Barcodes
{
    internal class EAN13 {
        internal static dynamic centerGuard { get { throw new NotImplementedException(); } set { } }
        internal static dynamic getLeftEncoding(params object[] a) { throw new NotImplementedException(); }
        internal static dynamic getRightEncoding(params object[] a) { throw new NotImplementedException(); }
        internal static dynamic leftGuard { get { throw new NotImplementedException(); } set { } }
        internal static dynamic rightGuard { get { throw new NotImplementedException(); } set { } }
 }
    internal class Barcode39 {
        internal static dynamic asterisk { get { throw new NotImplementedException(); } set { } }
        internal static dynamic getEncoding(params object[] a) { throw new NotImplementedException(); }
        internal static dynamic getExtendedEncoding(params object[] a) { throw new NotImplementedException(); }
        internal static dynamic validate(params object[] a) { throw new NotImplementedException(); }
 }
    internal class Interleaved2of5 {
        internal static dynamic GetEncoding(params object[] a) { throw new NotImplementedException(); }
        internal static dynamic START_CODE { get { throw new NotImplementedException(); } set { } }
        internal static dynamic STOP_CODE3 { get { throw new NotImplementedException(); } set { } }
 }
    internal class GS1_128 {
        internal GS1_128(params object[] a) { }
        internal dynamic GenerateBitmap(params object[] a) { throw new NotImplementedException(); }
        internal dynamic NumberOfBarsNeeded { get { throw new NotImplementedException(); } set { } }
        internal static dynamic GetTextValue(params object[] a) { throw new NotImplementedException(); }
        internal static dynamic IsGS1_128(params object[] a) { throw new NotImplementedException(); }
 }
    internal class QR_Codes {
        internal static Image CreateQRCode(ref ExPrD.Parsing.Tags.BarcodeTag t) { throw new NotImplementedException(); }
 }
}
namespace MessagingToolkit.QRCode.Codec { public class QRCodeEncoder {
        internal dynamic Encode(params object[] a) { throw new NotImplementedException(); }
 } }
namespace MessagingToolkit.QRCode.Codec.Data { }
namespace MessagingToolkit.QRCode.Codec.Reader { }
namespace MessagingToolkit.QRCode.ExceptionHandler { }
namespace ExPrStD { internal static class ParseControl { internal static dynamic CreateFileFromControl(params object[] a) { throw new NotImplementedException(); } }
 internal static class Procedures {
        internal static dynamic loadFromXml(params object[] a) { throw new NotImplementedException(); }
        internal static dynamic parseXMLListLite(params object[] a) { throw new NotImplementedException(); }
 } }
namespace ExPrStD.Paging { internal class DocumentPages {
        internal static dynamic Pages { get { throw new NotImplementedException(); } set { } }
 } }
namespace ExPrStD.Objects.Xml { internal class XmlFile { } internal class XmlItemESTB : XmlItem { internal dynamic text; } internal class XmlItemETB : XmlItem { internal dynamic text; } internal class XmlItemET : XmlItem { internal dynamic tabulka; } internal class XmlItem {
        internal dynamic ItemName { get { throw new NotImplementedException(); } set { } }
 } }
namespace ExPrStD.Objects.Data { public class DataItem { } public class DataItemRegular : DataItem { public string name, value; } public class DataItemTable : DataItem { public string name; public List<DataItemTableCell> cells; } public class DataItemTableCell { public int row, col; public string value; } public class DataXml {
        internal dynamic DataItems { get { throw new NotImplementedException(); } set { } }
 } }

namespace ExPrD { internal static partial class ProceduresSkeleton { } }
