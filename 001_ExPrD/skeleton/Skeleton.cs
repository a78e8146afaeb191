// TEMPORARY: see README.md in this folder. Delete a class here when its real one lands.
using System;

namespace ExPrD.PdfForms { internal class PdfFieldsImporter {
        internal PdfFieldsImporter(params object[] a) { }
        internal dynamic ImportData(params object[] a) { throw new NotImplementedException(); }
 } internal enum PdfDataType { XML } }
