using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml;
using ExPrD.GObjects;
using ExPrD.Parsing;

namespace ExPrD
{
    /// <summary>
    /// Describes the basic definition to all header-area objects. The purpose
    /// of this class is to determine the default properties for the «header» and «footer» page processing.
    /// </summary>
    abstract class HeaderFooterBaseClass
    {
        /// <summary>
        /// Mandatory to keep a specific internal order for each processed header
        /// and footer
        /// </summary>
        public int ID;

        /// <summary>
        /// Counter value for all processed headers
        /// </summary>
        public static int LastHeaderId;

        /// <summary>
        /// Counter value for all processed footers
        /// </summary>
        public static int LastFooterId;

        /// <summary>
        /// Represents a collection of drawable objects which can be applied 
        /// in any place on the current HEADER or FOOTER class. Those objects are
        /// distinct types which must be inherited from BaseGO class.
        /// </summary>
        public List<BaseGO> Objects;


        /// <summary>
        /// Represents the area height of an element 
        /// </summary>
        public double Height;

        /// <summary>
        /// Represents the area width of the element
        /// </summary>
        public double Width;

        /// <summary>
        /// Implicitly saves the X and Y axis from the first entry point, which
        /// indicates the beggining of the area.
        /// </summary>
        public PointF EntryPoint;

        /// <summary>
        /// Indicates the end of the area/object. It will be used to calc the HEIGHT and WIDTH
        /// of the area
        /// </summary>
        public PointF LastPoint;


        /// <summary>
        /// Last page number defined for the AREA
        /// </summary>
        public const int LAST_PAGE_NUMBER = int.MaxValue;

        /// <summary>
        /// Constant value which represents all pages except «LAST_PAGE_NUMBER»
        /// </summary>
        public const int EXCEPT_LAST_PAGE_NUMBER = int.MinValue;



        /// <summary>
        /// Flag for «header» and «footer» areas implementing objects
        /// which always will appear in all pages displayed 
        /// </summary>
        public bool ShowOnEvenPages;

        /// <summary>
        /// Flag for «header» and «footer» areas implementing objects
        /// which will appear on odd pages
        /// </summary>
        public bool ShowOnOddPages;

        /// <summary>
        /// Returns the XML node name
        /// </summary>
        /// <returns>Node name</returns>
        protected abstract string getXmlNodeName();

        /// <summary>
        /// Each call adds one page rule. Positive values mean "show", negative mean "skip".
        /// int.MaxValue stands for the last page, and int.MinValue for "skip the last page".
        /// </summary>
        public void AddShowOnPage(int iPage)
        {
            // The two sentinels are tested before the sign checks. int.MinValue * -1 overflows
            // back to int.MinValue, so it would never become a valid page to skip.
            if (iPage == LAST_PAGE_NUMBER) {
                ShowOnPageList.Add(iPage);
            } else if (iPage == EXCEPT_LAST_PAGE_NUMBER) {
                // Stores the last-page marker in the skip list. IsApplicable then compares it with
                // the real page count.
                SkipOnPageList.Add(LAST_PAGE_NUMBER);
            } else if (iPage > 0) {
                // positive numbers mean SHOW on these define pages numers
                ShowOnPageList.Add(iPage);
            } else if (iPage < 0) {
                // negative numbers mean EXCEPT these define pages numbers 
                //negation is necessary to ensure correct number for the except list
                SkipOnPageList.Add(iPage * -1);
            }
            // Any explicit page rule turns off the even and odd flags, even if they were set
            // earlier.
            ShowOnEvenPages = ShowOnOddPages = false; //</--avoid mix up settings
            // ShowOnAllPages stays true only while every rule added is a skip. A single "show"
            // rule, including the last-page marker, turns it off for good. A value of 0 adds
            // nothing but still clears the flags.
            ShowOnAllPages = (ShowOnAllPages && iPage < 0);
        }


        /// <summary>
        /// In this hash table is stored the user drawn objects
        /// according the column and row position in the working matrix
        /// </summary>
        public Hashtable htPages = new Hashtable();

        /// <summary>
        /// Only ever written to the XML here. This class never changes it from 1.0.
        /// </summary>
        protected float _multiplier = 1.0f;

        /// <summary>
        /// Starts true so that an area with no page rules appears on every page.
        /// </summary>
        public bool ShowOnAllPages = true;

        /// <summary>
        /// Gets or sets the background color of all  
        /// </summary>
        public Color AreaBackColor { get;  internal set; } = Color.Empty;

        private List<int> ShowOnPageList = new List<int>();
        private List<int> SkipOnPageList = new List<int>();

        /// <summary>
        /// Field initialisers already create the page lists, so this second list assignment just
        /// replaces an empty list with another.
        /// </summary>
        public HeaderFooterBaseClass()
        {
            Objects = new List<BaseGO>();
            ShowOnPageList = new List<int>();
        }

        /// <summary>
        /// Saves the area entry point (X, Y) received from a user defined «LAYOUT» node 
        /// such as "headerarea" or "footerarea"
        /// </summary>
        /// <param name="xx">X axis value</param>
        /// <param name="yy">Y axis value</param>
        public void SaveEntryPoint(float xx, float yy)
        {
            EntryPoint = new PointF(xx, yy);
        }

        #region Methods
        
        /// <summary>
        /// Checks if the AREA is applicable for the given page number
        /// </summary>
        /// <param name="pageNumber">Page number</param>
        /// <returns>Returns it is applicable or not</returns>
        internal bool IsApplicable(int pageNumber)
        {
            // The page count comes from shared parse settings. It must be final before areas are
            // tested, or the last-page rules match the wrong page.
            var isLastPage = (pageNumber == ParseSettings.PagesCount);

            // Skip rules win over every show rule. For example, on page 3 of 5 with 3 in the skip
            // list, the area is hidden even if ShowOnAllPages is true.
            if (SkipOnPageList.Contains(pageNumber) ||
                (isLastPage && SkipOnPageList.Contains(LAST_PAGE_NUMBER))) {
                return false;
            }

            // if all pages then proceed
            if (ShowOnAllPages) {
                return true; 
            }

            // it is mandatory to check all pages flag after checking the skip-list flag
            if (ShowOnEvenPages && (pageNumber % 2) == 0) {
                return true; 
            }

            if (ShowOnOddPages && (pageNumber % 2) != 0) {
                return true;
            }

            // last but not least, return the ShowpOnPage() query based on the page nnumber list, 
            // which may or not exists if no pge number was informed.
            return (ShowOnPageList.Contains(pageNumber) || (isLastPage && ShowOnPageList.Contains(LAST_PAGE_NUMBER)));
        }

        /// <summary>
        /// Gets or sets ShowAreaBackColor field
        /// </summary>
        internal bool ShowAreaBackColor { get; set; }

        /// <summary>
        /// A FillRectangleGO class to save the definition for a background
        /// to print it behind all <header> and <footer>
        /// </summary>
        private FillRectangleGO fillRectGO;

        


        /// <summary>
        /// Paints the rectangle created for a particular HEADER or FOOTER
        /// </summary>
        /// <param name="graphics">Graphics object</param>
        /// <param name="oPage">Page object</param>
        internal void PaintRectangle(Graphics graphics, PageClass oPage)
        {
            // Nothing is painted until SetRectangle has created the rectangle and
            // ShowAreaBackColor is true.
            if (ShowAreaBackColor && fillRectGO != null) {
                if (!AreaBackColor.IsEmpty) {
                    // A non-empty AreaBackColor overrides the fill colour passed to SetRectangle.
                    // The change stays on the rectangle object for later calls.
                    fillRectGO.Color = AreaBackColor;
                }
                fillRectGO.Paint(graphics, oPage);
            }
        }

        /// <summary>
        /// Creates a new rectangle with the attributes sent 
        /// </summary>
        /// <param name="startX">Start X</param>
        /// <param name="startY">Start Y</param>
        /// <param name="endX">End X</param>
        /// <param name="endY">End Y</param>
        /// <param name="fillColor">Fill color with "ALPHA" value</param>
        internal void SetRectangle(float startX, float startY, float endX, float endY, Color fillColor)
        {
            // EntryPoint and LastPoint are fields, so their X and Y can be set in place. They are
            // overwritten by this call.
            EntryPoint.X = startX;
            EntryPoint.Y = startY;
            LastPoint.X = endX;
            LastPoint.Y = endY;
            // The rectangle copies the points as they are now. Changing EntryPoint or LastPoint
            // later does not move it.
            fillRectGO = new FillRectangleGO(EntryPoint, LastPoint, Color.DarkBlue, fillColor, new BordersClass(1, 1, 1, 1, false), 0f);
        }

        /// <summary>
        /// Places the current rectangle and other objects found according each page
        /// </summary>
        /// <param name="pageClass">Current PAGE layout drawn</param>
        internal void AppendPage(PageClass pageClass)
        {
            if (pageClass != null) {
                // A page number already stored is replaced by the newer page object, so each
                // number appears once.
                if (htPages.ContainsKey(pageClass.PageNumber)) {
                    htPages[pageClass.PageNumber] = pageClass;
                } else {
                    htPages.Add(pageClass.PageNumber, pageClass);
                }
            }
        }

        /// <summary>
        /// Gets a XmlNode with all nodes and objects applied on this object
        /// </summary>
        /// <param name="xml">Parse xml document received from the layout grammar file</param>
        /// <returns>Box XmlNode</returns>
        internal XmlNode GetXmlNode(XmlDocument xml)
        {
            var result = xml.CreateElement(getXmlNodeName());
            var attribId = xml.CreateAttribute("ID");
            attribId.Value = ID.ToString();
            result.Attributes.Append(attribId);

            // STEP 01: Create xml node to share all internal settings
            var settingsNode = xml.CreateElement("settings");
            
            // STEP 01-1: Get list of HTML-prepared pages, separated by comma
            var pagesNode = xml.CreateElement("pages");
            var sPages = string.Empty;
            // Hashtable keys come back in no guaranteed order, so the page list may not be sorted.
            // With no pages the element is left empty.
            foreach (int pageNumber in htPages.Keys) {
                sPages += pageNumber + ",";
            }
            pagesNode.InnerText = sPages.TrimEnd(',');
            settingsNode.AppendChild(pagesNode);

            // STEP 01-2: Create xml node to hold the height of the WHOLE area adjusted
            var heightNode = xml.CreateElement("Height");
            // double.ToString uses the current culture, so the decimal separator depends on the
            // machine running the designer.
            heightNode.InnerText = Height.ToString();
            settingsNode.AppendChild(heightNode);

            // STEP 01-3: Create xml node to hold the width og the WHOLE area adjusted
            var widthNode = xml.CreateElement("Width");
            widthNode.InnerText = Width.ToString();
            settingsNode.AppendChild(widthNode);

            // STEP 01-4: Create xml node to hold the Entry Point (X,Y) of the WHOLE area
            var entryPointNode = xml.CreateElement("EntryPoint");
            // PointF.ToString writes the "{X=..., Y=...}" form, again formatted in the current
            // culture.
            entryPointNode.InnerText = EntryPoint.ToString();
            settingsNode.AppendChild(entryPointNode);

            // STEP 01-5: Create xml node to hold the last point (X,Y) of the WHOLE area
            var lastPointNode = xml.CreateElement("LastPoint");
            lastPointNode.InnerText = LastPoint.ToString();
            settingsNode.AppendChild(lastPointNode);

            // STEP 01-6: Create xml node to demarcate the area which these definitions are applied
            var multiplierNode = xml.CreateElement("Multiplier");
            multiplierNode.InnerText = _multiplier.ToString();
            settingsNode.AppendChild(multiplierNode);

            // STEP 01-7: Create xml node to set if is applied on all pages || ShowOnAllPages
            var allPagesNode = xml.CreateElement("ShowOnAllPages");
            allPagesNode.InnerText = ShowOnAllPages.ToString();
            settingsNode.AppendChild(allPagesNode);

            // STEP 01-8: Create xml node to set if is applied on only even pages || ShowOnEvenPages
            var evenPagesNode = xml.CreateElement("ShowOnEvenPages");
            evenPagesNode.InnerText = ShowOnEvenPages.ToString();
            settingsNode.AppendChild(evenPagesNode);

            // STEP 01-9: Create xml node to set if is applied on only odd pages || ShowOnOddPages
            var oddPagesNode = xml.CreateElement("ShowOnOddPages");
            oddPagesNode.InnerText = ShowOnOddPages.ToString();
            settingsNode.AppendChild(oddPagesNode);


            // STEP 01-10: Create xml node to define the list of pages to show this node
            var showOnPagesNode = xml.CreateElement("ShowOnPageList");
            // The page lists use ';' as separator, while the pages element above uses ','. The
            // sentinel values are written as int.MaxValue as they are.
            showOnPagesNode.InnerText = string.Join(";", ShowOnPageList);
            settingsNode.AppendChild(showOnPagesNode);

            // STEP 01-11: Create xml node to define the list of pages to skip this node
            var skipOnPagesNode = xml.CreateElement("SkipOnPageList");
            skipOnPagesNode.InnerText = string.Join(";", SkipOnPageList);
            settingsNode.AppendChild(skipOnPagesNode);
            
            result.AppendChild(settingsNode);

            // STEP 02: Go to the container node to hold all objects under the header or footer
            result.AppendChild(BaseGO.getXmlNodeObjectList(xml, Objects));
            return result;
        }

        /// <summary>
        /// Gets any «BaseGO» object through the id sent
        /// </summary>
        /// <param name="objectId">Object id to be found</param>
        /// <returns>Object found</returns>
        internal BaseGO GetObjectById(int objectId)
        {
            // First throws InvalidOperationException when no object has that id. If ids repeat,
            // the earliest match wins.
            return Objects.First(o => o.ObjectId == objectId);
        }
        #endregion
    
    }
}
