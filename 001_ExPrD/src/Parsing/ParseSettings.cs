/*
 * Holds one parse's results in static, process-wide state: header and footer lists, a page list,
 * table column widths and spreadsheet size counters. The page and column-width lists start null,
 * so ClearSettings (or the setters) must run before pages or widths are added; until then addPage
 * does nothing and PagesCount reports -1. Header and footer lookup returns the first entry, in the
 * order added, whose IsApplicable accepts the page. ExportObjects writes settings, headers,
 * footers, objects shown on all pages, and pages into one XML file. EditHeaderObject and
 * EditFooterObject find an object by id and pass it to BaseGO.ResolveCandidate2edit.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using ExPrD.Export;
using ExPrD.GObjects;

namespace ExPrD.Parsing
{
    internal static class ParseSettings
    {
        internal static int excelRows = 0;
        internal static int excelColumns = 0;
        internal static int excelColumnsHeuristics = 35;
        internal static int excelRowsHeuristics = 0;

        /// <summary>
        /// Header and footer lists are created here, unlike _pages and _tableColumnsWidth, which
        /// stay null until ClearSettings or a setter supplies them.
        /// </summary>
        private static List<FooterClass> _footers = new List<FooterClass>();
        private static List<HeaderClass> _headers = new List<HeaderClass>();
        private static List<PageClass> _pages;
        private static List<int> _tableColumnsWidth = null;

        internal static List<FooterClass> GetFooters()
        {
            return _footers;
        }

        internal static List<HeaderClass> GetHeaders()
        {
            return _headers;
        }

        internal static List<PageClass> Pages
        {
            get { return _pages; }
            // The given list is kept by reference, so later addPage calls also change the caller's
            // list.
            set
            {
                _pages = value;
            }
        }

        /// <summary>
        /// Returns information about page at pageNumber. If pagenumber is outside of ParseSettings._pages scope, returns null.
        /// </summary>
        internal static PageClass getPage(int pageNumber)
        {
            // Pages are zero-based, so the valid range is 0 to PagesCount-1; with three pages,
            // getPage(3) returns null.
            if (_pages != null && pageNumber >= 0 && pageNumber < PagesCount)
            {
                return _pages[pageNumber];
            }
            else return null;
        }

        /// <summary>
        /// Add page to ParseSettings._pages
        /// </summary>
        internal static void addPage(PageClass page)
        {
            // Without a list (before ClearSettings or the Pages setter), the page is dropped
            // silently.
            if (_pages != null)
            {
                _pages.Add(page);
            }
        }

        // count of pages
        internal static int PagesCount
        {
            get
            {
                // Returning -1 separates "no list yet" from an existing but empty list, which
                // gives 0.
                if (_pages != null) return _pages.Count;
                else return -1;
            }
        }

        internal static List<int> TableColumnsWidth
        {
            get { return _tableColumnsWidth; }
            set { _tableColumnsWidth = value; }
        }

        internal static void AddTableItemLength(int value)
        {
            // Needs the list to exist first, from ClearSettings or the setter; a null list makes
            // this call throw.
            TableColumnsWidth.Add(value);
        }

        internal static HeaderClass GetHeader(int pageNumber)
        {
            // If several headers apply to the same page, the one added first wins.
            foreach (HeaderClass header in _headers)
            {
				if (header.IsApplicable(pageNumber))
				{
                    return header;
                }
            }
            return null;
        }

        internal static FooterClass GetFooter(int pageNumber)
        {
            foreach (FooterClass footer in _footers)
            {
				if (footer.IsApplicable(pageNumber))
				{
                    return footer;
                }
            }
            return null;
        }

        internal static void AddFooter(FooterClass footer)
        {
            _footers.Add(footer);
        }

        internal static void AddHeader(HeaderClass header)
        {
            _headers.Add(header);
        }

        /// <summary>
        /// Clears all setting and object memory space
        /// </summary>
        internal static void ClearSettings()
        {
            // Existing lists are emptied rather than replaced, so references already handed out by
            // the getters see the cleared contents.
            _footers.Clear();
            _headers.Clear();
            if (_tableColumnsWidth != null)
            {
                _tableColumnsWidth.Clear();
            }
            else
            {
                _tableColumnsWidth = new List<int>();
            }
            if (_pages != null)
            {
                _pages.Clear();
            }
            else
            {
                _pages = new List<PageClass>();
            }
            // Resets BaseGO's last-id state together with the lists, so one call prepares
            // everything for a fresh parse.
            BaseGO.ResetLastId();
        }

        internal static ExportResult ExportObjects(string fileName)
        {
            // Generate XmlDocument which contains some information about program, options and objects
            XmlDocument doc = new XmlDocument();
            XmlNode root = doc.CreateElement("data");
            doc.AppendChild(root);

            // Store basic settings
            XmlNode setXML = doc.CreateElement("settings");

            XmlNode pagesCountXML = doc.CreateElement("PagesCount");
            // Writes -1 here if no page list has been created.
            pagesCountXML.InnerText = PagesCount.ToString();
            setXML.AppendChild(pagesCountXML);

            XmlNode appNameXML = doc.CreateElement("AppName");
            appNameXML.InnerText = Settings.Title;
            setXML.AppendChild(appNameXML);
            XmlNode appVersionXML = doc.CreateElement("AppVersion");
            appVersionXML.InnerText = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            setXML.AppendChild(appVersionXML);
            XmlNode appLocationXML = doc.CreateElement("AppLocation");
            appLocationXML.InnerText = Assembly.GetExecutingAssembly().Location;
            setXML.AppendChild(appLocationXML);
            DateTime exeWriteTime = File.GetLastWriteTime(Assembly.GetExecutingAssembly().Location);
            XmlNode appWriteTimeXML = doc.CreateElement("AppLastWriteTime");
            // ToShortDateString and ToLongTimeString follow the current culture, so the same
            // timestamp can read differently on other machines.
            appWriteTimeXML.InnerText = exeWriteTime.ToShortDateString() + " " + exeWriteTime.ToLongTimeString();
            setXML.AppendChild(appWriteTimeXML);
            DateTime exeCreationTime = File.GetCreationTime(Assembly.GetExecutingAssembly().Location);
            XmlNode appCreateTimeXML = doc.CreateElement("AppCreationTime");
            appCreateTimeXML.InnerText = exeCreationTime.ToShortDateString() + " " + exeCreationTime.ToLongTimeString();
            setXML.AppendChild(appCreateTimeXML);

            root.AppendChild(setXML);

            // Store headers
            XmlNode headersXML = doc.CreateElement("headers");
            // The same attribute variable is reused below for the footers' count, each time with a
            // newly created attribute.
            XmlAttribute count = doc.CreateAttribute("count");
            count.Value = _headers.Count.ToString();
            headersXML.Attributes.Append(count);
            foreach (HeaderClass header in _headers)
            {
                XmlNode headerXML = header.GetXmlNode(doc);
                headersXML.AppendChild(headerXML);
            }
            root.AppendChild(headersXML);


            // Store footers
            XmlNode footersXML = doc.CreateElement("footers");
            count = doc.CreateAttribute("count");
            count.Value = _footers.Count.ToString();
            footersXML.Attributes.Append(count);
            foreach (FooterClass footer in _footers)
            {
                XmlNode footerXML = footer.GetXmlNode(doc);
                footersXML.AppendChild(footerXML);
            }
            root.AppendChild(footersXML);

            // Store objects on all pages
            XmlNode objAllPagesXML = doc.CreateElement("ObjectsAllPages");
            // PageClass.ObjectsAllPages is a static list on PageClass, exported once here instead
            // of under each page.
            objAllPagesXML.AppendChild(BaseGO.getXmlNodeObjectList(doc, PageClass.ObjectsAllPages));
            root.AppendChild(objAllPagesXML);

			// Store pages
			XmlNode pagesXML = doc.CreateElement("pages");

			foreach (PageClass page in _pages)
			{
				XmlNode pageXML = page.GetXmlNode(doc);
				pagesXML.AppendChild(pageXML);
			}
			root.AppendChild(pagesXML);

            // Only saving is guarded; an exception while building the document reaches the caller
            // instead of producing RESULT_FAILED.
            try
            {
                doc.Save(fileName);
                return ExportResult.RESULT_OK;
            }
            catch (System.Exception ex)
            {
                DebugClass.debugError("Export objects failed", ex);
                return ExportResult.RESULT_FAILED;
            }
        }

        internal static bool EditHeaderObject(int iHeaderId, int objectId)
        {
            BaseGO candidate = null;
            foreach (HeaderClass item in _headers)
            {
                // An id of zero or less searches every header; for example, EditHeaderObject(0, 7)
                // checks each header in turn and stops at the first that holds object 7, while
                // EditHeaderObject(2, 7) only looks in headers whose ID is 2.
                if (iHeaderId <= 0 || item.ID == iHeaderId)
                {
                    candidate = item.GetObjectById(objectId);
                    if (candidate != null) break;
                }
            }
            // If no header holds the object, candidate stays null and is passed on as null.
            return BaseGO.ResolveCandidate2edit(candidate);
        }

        internal static bool EditFooterObject(int iFooterId, int objectId)
        {
            BaseGO candidate = null;
            foreach (FooterClass item in _footers)
            {
                // Same rule as for headers: an id of zero or less searches every footer, and the
                // first footer holding objectId ends the loop.
                if (iFooterId <= 0 || item.ID == iFooterId)
                {
                    candidate = item.GetObjectById(objectId);
                    if (candidate != null) break;
                }
            }
            return BaseGO.ResolveCandidate2edit(candidate);
        }
    }
}
