/*
 * Fills a report template with values from an XML data file and renders the result. The
 * constructor sets the names of the template, the data file and the output file. MergeData loads
 * the template items and reads the data through loadDataFromFile. It writes each value into the
 * template item of the same name, found through GetXmlItemByName. It then processes the items and
 * renders the pages either to the output file or into lines.
 */
using ExPrStD.Objects.Data;
using ExPrStD.Objects.Xml;
using ExPrStD.Paging;
using ExPrStD;
using System.Collections.Generic;
using System.IO;
using System;
using System.Xml;
using System.Xml.Serialization;

namespace ExPrD.DataBinding {
    class DBinding {
        internal string menoZostavy;
        internal string menoXmlDat;
        internal string menoVystupnehoSuboru;
        /// <summary>
        /// Rendered output when no output file name is set; MergeData replaces it only on that
        /// path.
        /// </summary>
        internal List<string> lines;

        internal DBinding() {
            menoZostavy = "";
            menoXmlDat = "";
            menoVystupnehoSuboru = "";
            lines = new List<string>();
        }
        /// <summary>
        /// An empty output name makes MergeData store the rendered result in lines instead of
        /// writing a file.
        /// </summary>
        internal DBinding(string nMenoZostavy, string nMenoXmlDat, string nMenoVystupnehoSuboru) {
            menoZostavy = nMenoZostavy;
            menoXmlDat = nMenoXmlDat;
            menoVystupnehoSuboru = nMenoVystupnehoSuboru;
            lines = new List<string>();
        }
        
        /// <summary>
        /// Does nothing when either input file is missing or the template cannot be loaded; lines
        /// then keeps its previous contents. A data file that cannot be read throws, before the
        /// output file or lines are touched.
        /// </summary>
        internal void MergeData() {
            if (File.Exists(menoZostavy) && File.Exists(menoXmlDat))
            {
                List<XmlItem> informacie;
                DataXml dataOzostavy;
                try
                {
                    // Any failure while loading the template is swallowed, and the method returns
                    // with nothing changed.
                    informacie = ExPrStD.Procedures.loadFromXml(menoZostavy, new XmlFile());
                }
                catch
                {
                    return;
                }
                dataOzostavy = loadDataFromFile(menoXmlDat);
                
                // Data items that are neither regular nor table items, or whose name matches no
                // template item, are skipped.
                foreach (DataItem item in dataOzostavy.DataItems)
                {
                    if (item is DataItemRegular) {
                        DataItemRegular itm = (item as DataItemRegular);
                        XmlItem xml = GetXmlItemByName(itm.name, informacie);
                        if (xml != null) {
                            // Regular values go only into ESTB or ETB items; a template item of
                            // another type keeps its content.
                            if (xml is XmlItemESTB) {
                                XmlItemESTB estb = (xml as XmlItemESTB);
                                estb.text = itm.value;
                            }
                            else if (xml is XmlItemETB) {
                                XmlItemETB etb = (xml as XmlItemETB);
                                etb.text = itm.value;
                            }
                        }
                    }
                    else if (item is DataItemTable) {
                        DataItemTable itm = (item as DataItemTable);
                        XmlItem xml = GetXmlItemByName(itm.name, informacie);
                        if (xml != null && xml is XmlItemET) {
                            XmlItemET et = (xml as XmlItemET);
                            // Cells outside the template table's row or column range are ignored;
                            // for example, a cell at row 5 of a 3-row table.
                            foreach (DataItemTableCell cell in itm.cells)
                            {
                                if (cell.row < et.tabulka.body.Count && cell.col < et.tabulka.body[cell.row].Count) {
                                    et.tabulka.body[cell.row][cell.col].columnValue = cell.value;
                                }
                            }
                        }
                    }
                }
                // The filled items are processed here before rendering; the render calls below
                // take their pages from the static DocumentPages.Pages rather than from
                // informacie.
                ExPrStD.Procedures.parseXMLListLite(informacie);
                if (menoVystupnehoSuboru != string.Empty)
                {
                    // Both branches pass the same arguments and differ only in the output target;
                    // when a file is written, lines is not updated.
                    ParseControl.CreateFileFromControl(DocumentPages.Pages, 798, 1176, true, false, false, menoVystupnehoSuboru);
                }
                else
                {
                    lines = ParseControl.CreateFileFromControl(DocumentPages.Pages, 798, 1176, true, false, false);
                }
            }
        }
        /// <summary>
        /// Linear search with an exact, case-sensitive comparison. The first match wins when names
        /// repeat, and null is returned when none match.
        /// </summary>
        internal XmlItem GetXmlItemByName(string name, List<XmlItem> xList) {
            for (int i = 0; i < xList.Count; i++)
            {
                if (xList[i].ItemName == name) {
                    return xList[i];
                }
            }
            return null;
        }
        /// <summary>
        /// Opens the file for reading only, so a read-only file, or one another program has open
        /// for reading, can be read. A read or parse failure throws InvalidDataException naming
        /// the file.
        /// </summary>
        internal DataXml loadDataFromFile(string fileName)
        {
            try
            {
                DataXml dataFromFile = new DataXml();
                XmlSerializer deserializer = new XmlSerializer(typeof(DataXml));
                XmlReaderSettings readerSettings = new XmlReaderSettings();
                // DTDs are skipped and no external resource is resolved, so reading the data file
                // fetches nothing else.
                readerSettings.DtdProcessing = DtdProcessing.Ignore;
                readerSettings.XmlResolver = null;
                using (FileStream xmlStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                using (XmlReader xmlReader = XmlReader.Create(xmlStream, readerSettings))
                {
                    // Throws if the document does not match what XmlSerializer expects for
                    // DataXml; the catch below wraps that exception.
                    dataFromFile = (DataXml)deserializer.Deserialize(xmlReader);
                }
                return dataFromFile;
            }
            catch (Exception ex)
            {
                throw new InvalidDataException("Data file \"" + fileName + "\" cannot be read: " + ex.Message, ex);
            }
        }
    }
}
