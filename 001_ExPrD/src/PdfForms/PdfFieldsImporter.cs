/*
 * Fills the form fields of a PDF template with values from a data file and writes the result as a
 * new PDF. The template is read with iTextSharp's PdfReader and its AcroForm fields are set
 * through a PdfStamper; the template file itself is left unchanged. In an XML data file every
 * element that holds text and no child elements names a field, and its text is the field's value.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

using iTextSharp.text.pdf;

namespace ExPrD.PdfForms
{
    /// <summary>
    /// Formats of the data file that ImportData reads.
    /// </summary>
    internal enum PdfDataType
    {
        XML
    }

    /// <summary>
    /// Fills a PDF form's fields from a data file.
    /// </summary>
    internal class PdfFieldsImporter
    {
        private String _pdfTemplate;

        internal PdfFieldsImporter(String pdfTemplate)
        {
            this._pdfTemplate = pdfTemplate;
        }

        /// <summary>
        /// Writes outputPdf: the template with every field named in dataFile set to its value.
        /// Names that are not fields of the template are skipped.
        /// </summary>
        internal void ImportData(String dataFile, PdfDataType dataType, String outputPdf)
        {
            List<KeyValuePair<String, String>> values = new List<KeyValuePair<String, String>>();

            switch (dataType)
            {
                case PdfDataType.XML:
                    values = this.readXmlData(dataFile);
                    break;
            }

            PdfReader reader = new PdfReader(this._pdfTemplate);
            try
            {
                using (FileStream output = new FileStream(outputPdf, FileMode.Create))
                {
                    PdfStamper stamper = new PdfStamper(reader, output);
                    AcroFields fields = stamper.AcroFields;

                    foreach (KeyValuePair<String, String> value in values)
                    {
                        if (!fields.SetField(value.Key, value.Value))
                        {
                            DebugClass.debugMessage("PDF form field not found: " + value.Key);
                        }
                    }

                    stamper.Close();
                }
            }
            finally
            {
                reader.Close();
            }
        }

        /// <summary>
        /// The elements of the data XML that hold no child elements, as (name, text) pairs in
        /// document order.
        /// </summary>
        private List<KeyValuePair<String, String>> readXmlData(String dataFile)
        {
            List<KeyValuePair<String, String>> values = new List<KeyValuePair<String, String>>();

            XmlDocument doc = new XmlDocument();
            doc.Load(dataFile);

            foreach (XmlElement element in doc.DocumentElement.GetElementsByTagName("*"))
            {
                if (element.SelectSingleNode("*") == null)
                {
                    values.Add(new KeyValuePair<String, String>(element.Name, element.InnerText));
                }
            }
            return values;
        }
    }
}
