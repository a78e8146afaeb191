/*
 * Base for every drawable object on a preview page. It holds a start and end position in
 * hundredths of an inch, a colour, an angle, a hidden flag and a page-number override. Each object
 * takes its id from one counter shared by all instances. GetXmlNode writes the common state and
 * then calls a subclass hook to add its own. Painting runs BeforePaint, then the subclass drawing,
 * then AfterPaint, which rotates the Graphics about the start point and then restores it. Editing
 * goes from a list of hit candidates, through a choice dialog, to EditObject and, when that
 * succeeds, to the static view, editor and tree controls.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml;
using Excel;
using ExPrD.Forms;

namespace ExPrD.GObjects
{
    /// <summary>
    /// Subclasses must pass a type that init_class handles, or construction throws; each subclass
    /// supplies its own Clone.
    /// </summary>
    internal abstract class BaseGO
    {
        /// <summary>
        /// Zero until SetNextId is called; ids then count up from the shared static counter.
        /// </summary>
        public int ObjectId { get; private set; }
        /// <summary>
        /// Set once in init_class from ObjectType; GetXmlNode writes it as the type attribute.
        /// </summary>
        public string ObjectTypeString { get; private set; }
        public GObjectType ObjectType { get; private set; }

        /// <summary>
        /// These are only stored and serialized here; nothing in this class adds them to the
        /// positions when painting.
        /// </summary>
        internal float OffsetY,OffsetX;
        /// <summary>
        /// Explicit Page Number set by API, this will be displayed as a page number.
        /// </summary>
        internal const string PAGE_NUMBER_TAG = "<#PAGENUM>";
        internal const string PAGE_COUNT_TAG = "<#PAGES>";
        internal const int PAGE_NUMBER_NOT_SET = -1;
        /// <summary>
        /// Stays at PAGE_NUMBER_NOT_SET (-1) until it is assigned, and GetXmlNode writes it either
        /// way.
        /// </summary>
        internal int ExplicitPageNumber { get; set; } = PAGE_NUMBER_NOT_SET;

        /// <summary>
        /// Static, so objects of every subclass draw from one sequence; after ResetLastId the next
        /// id handed out is 1.
        /// </summary>
        private static int lastId = 0;
        private PointF _positionStart;
        /// <summary>
        /// Stores a reference to the parent page on which this GObject exists.
        /// Note: only some GObjects have a parent page; not the ones of the ExPrD gui
        /// </summary>
        private PageClass parentPage;
        private PointF _positionEnd;
        private GraphicsUnit _screenPageUnit = GraphicsUnit.Display;
        /// <summary>
        /// Holds the Graphics transform saved by BeforePaint; null means AfterPaint has nothing to
        /// restore.
        /// </summary>
        private Matrix _screenTransform;

        internal abstract BaseGO Clone();

        protected BaseGO(GObjectType objectType, Color color, float angle)
        {
            init_class(objectType, color, angle);
        }
        /// <summary>
        /// For box-like types, orders the two points into a top-left start and a bottom-right end,
        /// so width and height come out positive. Example: start (50,10) and end (20,40) become
        /// start (20,10) and end (50,40). Line and FocusedRectangle keep the points in the order
        /// given.
        /// </summary>
        protected BaseGO(GObjectType objectType, PointF positionStart, PointF positionEnd, Color color, float angle)
        {
            // init_class runs first, so an unsupported type throws before any position is stored.
            init_class(objectType, color, angle);
            _positionStart = positionStart;
            _positionEnd = positionEnd;

            switch (objectType)
            {
                case GObjectType.Text:
                case GObjectType.XmlNode:
                    //Text has only PositionStart point
                    break;

                default:
                    if (objectType != GObjectType.Line && objectType != GObjectType.FocusedRectangle)
                    {
                        _positionStart.X = Math.Min(positionStart.X, positionEnd.X);
                        _positionStart.Y = Math.Min(positionStart.Y, positionEnd.Y);
                        _positionEnd.X = Math.Max(positionStart.X, positionEnd.X);
                        _positionEnd.Y = Math.Max(positionStart.Y, positionEnd.Y);
                    }

                    break;
            }
        }

        /// <summary>
        /// Specifically implemented by classes which represent Tags.
        /// </summary>
        internal virtual string GetMoreInfoString()
        {
            return String.Empty;
        }
        /// <summary>
        /// Specifically implemented by classes which represent ExPrD data.
        /// </summary>
        internal virtual string GetDataString()
        {
            return String.Empty;
        }

        /// <summary>
        /// Maps each supported GObjectType to the string written as the XML type attribute. Any
        /// other type is logged and throws, so a new GObjectType needs a case here before objects
        /// of it can be built.
        /// </summary>
        private void init_class(GObjectType objectType, Color color, float angle)
        {
            ObjectType = objectType;
            Color = color;
            Angle = angle;

            switch (objectType)
            {
                case GObjectType.Image:
                    ObjectTypeString = "ImageGO";
                    break;
                case GObjectType.Text:
                    ObjectTypeString = "TextGO";
                    break;
                case GObjectType.Line:
                    ObjectTypeString = "LineGO";
                    break;
                case GObjectType.Rectangle:
                    ObjectTypeString = "RectangleGO";
                    break;
                case GObjectType.FillRectangle:
                    ObjectTypeString = "FillRectangleGO";
                    break;
                case GObjectType.Barcode:
                    ObjectTypeString = "BarcodeGO";
                    break;
                case GObjectType.FocusedRectangle:
                    ObjectTypeString = "FocusedRectangleGO";
                    break;
                case GObjectType.XmlNode:
                    ObjectTypeString = "XmlNodeGO";
                    break;
                default:
                    DebugClass.debugError("Bad object type - " + objectType.ToString() + "(" + ObjectTypeString + ")");
                    throw new Exception(Errors.badObjectType);
            }
        }

        /// <summary>
        /// The base answer is false; GetXmlNode writes the result into the ContainsPageNumber
        /// element.
        /// </summary>
        internal virtual bool ContainsPageNumber()
        {
            return false;
        }


        internal void SetParentPage(PageClass pageClass)
        {
            parentPage = pageClass;
        }




        internal PointF PositionStart { get => _positionStart; set => _positionStart = value; }



        internal PointF PositionEnd { get => _positionEnd; set => _positionEnd = value; }




        /// <summary>
        /// Both points move by the same amount, so the size is unchanged and a normalized box stays
        /// normalized.
        /// </summary>
        internal void MovePositionsWithOffset(float xOffset, float yOffset)
        {
            _positionStart.X += xOffset;
            _positionEnd.X += xOffset;
            _positionStart.Y += yOffset;
            _positionEnd.Y += yOffset;
        }

        internal Color Color { get; set; }

        internal bool Hidden { get; set; }

        /// <summary>
        /// GetXmlNode calls this hook last with the filled GObject element, so overrides append
        /// their own children after the common ones.
        /// </summary>
        protected virtual void UpdateBaseXmlNode(XmlDocument xml, ref XmlNode node)
        {

        }

        /// <summary>
        /// Builds a GObject element with the type attribute and one child per common property, in a
        /// fixed order. Each value is written with its ToString, so the float values follow the
        /// current culture's number formatting.
        /// </summary>
        internal XmlNode GetXmlNode(XmlDocument xml)
        {
            XmlNode nodeObject = xml.CreateElement("GObject");

            XmlAttribute att = xml.CreateAttribute("type");
            att.Value = ObjectTypeString;
            nodeObject.Attributes.Append(att);

            XmlNode containsPageNumber = xml.CreateElement("ContainsPageNumber");
            containsPageNumber.InnerText = ContainsPageNumber().ToString();
            nodeObject.AppendChild(containsPageNumber);

            XmlNode positionStart = xml.CreateElement("PositionStart");
            positionStart.InnerText = _positionStart.ToString();
            nodeObject.AppendChild(positionStart);

            XmlNode positionEnd = xml.CreateElement("PositionEnd");
            positionEnd.InnerText = _positionEnd.ToString();
            nodeObject.AppendChild(positionEnd);

            XmlNode offsetY = xml.CreateElement("OffsetY");
            offsetY.InnerText = OffsetY.ToString();
            nodeObject.AppendChild(offsetY);

            XmlNode offsetX = xml.CreateElement("OffsetX");
            offsetX.InnerText = OffsetX.ToString();
            nodeObject.AppendChild(offsetX);

            XmlNode angle = xml.CreateElement("Angle");
            angle.InnerText = Angle.ToString();
            nodeObject.AppendChild(angle);

            XmlNode pageNumber = xml.CreateElement("ExplicitPageNumber");
            pageNumber.InnerText = ExplicitPageNumber.ToString();
            nodeObject.AppendChild(pageNumber);

            XmlNode color = xml.CreateElement("Color");
            color.InnerText = this.Color.ToString();
            nodeObject.AppendChild(color);

            XmlNode hidden = xml.CreateElement("Hidden");
            hidden.InnerText = this.Hidden.ToString();
            nodeObject.AppendChild(hidden);

            UpdateBaseXmlNode(xml, ref nodeObject);

            return nodeObject;
        }

        /// <summary>
        /// Wraps each object's GetXmlNode in an objects element whose count attribute is the list
        /// size; an empty list gives an empty element with count 0.
        /// </summary>
        internal static XmlNode getXmlNodeObjectList(XmlDocument xml, List<BaseGO> objects)
        {
            XmlNode nodeObjectList = xml.CreateElement("objects");
            XmlAttribute att = xml.CreateAttribute("count");
            att.Value = objects.Count.ToString();
            nodeObjectList.Attributes.Append(att);

            foreach (BaseGO gObject in objects)
            {
                nodeObjectList.AppendChild(gObject.GetXmlNode(xml));
            }

            return nodeObjectList;
        }

        internal virtual void Paint(Graphics screen, PageClass oPage)
        {
        }

        /// <summary>
        /// Does nothing when the angle is 0. Otherwise it saves the current transform for
        /// AfterPaint, so each rotating call must be matched by AfterPaint on the same Graphics
        /// before the next BeforePaint, or the saved transform is overwritten.
        /// </summary>
        internal virtual void BeforePaint(Graphics screen)
        {
            if (Angle != 0)
            {
                _screenTransform = screen.Transform;
                //rotate
                Matrix rotateMatrix = screen.Transform;
                // Turns by Angle degrees anticlockwise, as the PDF export turns text, about the
                // start point in the pixels the object is painted in, within the transform that is
                // set (the preview's place and zoom).
                rotateMatrix.RotateAt(-Angle, getPositionStart(screen, null));
                screen.Transform = rotateMatrix;
            }
        }
        /// <summary>
        /// Restores and then clears the saved transform; after an unrotated BeforePaint it leaves
        /// the Graphics alone.
        /// </summary>
        internal virtual void AfterPaint(Graphics screen)
        {
            if (_screenTransform != null)
            {
                screen.Transform = _screenTransform;
                _screenTransform = null;
            }
        }
        internal virtual void ToExcel(ref Excel.Export exportClass)
        {

        }



        internal static bool IsTextGO(BaseGO obj) => obj.ObjectType == GObjectType.Text;



        /// <summary>
        /// Angle in degrees; Preset=0
        /// </summary>
        internal float Angle { get; set; }

        /// <summary>
        /// Replaces our "<#PAGENUM>" tag with a page number, after looking for an explicit page 
        /// number set by Clarion.
        /// </summary>
        /// <param name="pageNumber">Page Number to replace our default tag with as fallback</param>
        internal virtual void ReplacePageNumber(int pageNumber)
        {

        }

        /// <summary>
        /// Converts the stored start from hundredths of an inch to device pixels: at 96 DPI, X=150
        /// gives 144.
        /// </summary>
        protected PointF getPositionStart(Graphics screen, PageClass oPage)
        {
            return new PointF(PositionStart.X * screen.DpiX / 100,
                PositionStart.Y * screen.DpiY / 100);
        }
        /// <summary>
        /// Applies the same DPI/100 scaling as getPositionStart, to the end point.
        /// </summary>
        protected PointF getPositionEnd(Graphics screen, PageClass oPage)
        {
            return new PointF(PositionEnd.X * screen.DpiX / 100,
                PositionEnd.Y * screen.DpiY / 100);
        }

        internal virtual bool IsEmpty() { return false; }

        internal static void ResetLastId() { lastId = 0; }
        internal void SetNextId()
        {
           // Pre-increments the shared counter: after a reset, the first call gives 1 and the
           // second gives 2.
           ObjectId = (lastId += 1);
        }

        internal virtual void OptimizeObject()
        {

        }

        internal virtual bool EditObject()
        {
            return false;
        }

        // This is used to prepare the Text GO, so it has all the typography info available (e.g. when editing)
        public static ExprdViewControl ExPrDViewControl { get; internal set; }
        public static ExprdEditor ExPrDEditor { get; internal set; }
        public static ExprdTreeControl ExPrDTreeControl { get; internal set; }
        /// <summary>
        /// Notifies each of the three static controls that is currently set about the edited
        /// object; unset controls are skipped.
        /// </summary>
        internal static void UpdateObjectReferences(BaseGO obj2edit)
        {
            if (ExPrDViewControl != null) ExPrDViewControl.UpdateObjectReference(obj2edit);
            if (ExPrDEditor != null) ExPrDEditor.UpdateObjectReference(obj2edit);
            if (ExPrDTreeControl != null) ExPrDTreeControl.UpdateObjectReference(obj2edit);
        }

        /// <summary>
        /// Returns the parent page's number, or 0 when SetParentPage was never called or was passed
        /// null.
        /// </summary>
        internal int GetPageNumber()
        {
            if (parentPage != null)
            {
                return parentPage.PageNumber;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// An empty list edits nothing, a single candidate is edited directly, and several
        /// candidates open the selection dialog first.
        /// </summary>
        internal static bool ResolveCandidates2edit(List<BaseGO> candidates)
        {

            BaseGO candidate = null;
            if (candidates.Count > 0)
            {
                if (candidates.Count == 1)
                {
                    candidate = candidates[0];
                }
                else
                {
                    candidate = selectCandidate(candidates);
                }
            }
            return ResolveCandidate2edit(candidate);
        }

        /// <summary>
        /// Runs the object's own editor and refreshes the controls only when EditObject reports
        /// that editing finished; the method returns false in every case.
        /// </summary>
        internal static bool ResolveCandidate2edit(BaseGO obj2edit)
        {

            if (obj2edit != null)
            {
                bool bEditFinished = obj2edit.EditObject();
                if (bEditFinished)
                {
                    UpdateObjectReferences(obj2edit);
                }
            }
            return false;
        }

        /// <summary>
        /// Shows a modal choice among the candidates and returns the pick only on OK; cancelling
        /// gives null, which ResolveCandidate2edit ignores.
        /// </summary>
        private static BaseGO selectCandidate(List<BaseGO> candidates)
        {
            using (dlgSelectCandidate dialog = new dlgSelectCandidate(candidates))
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    return dialog.SelectedBaseGO;
                }
            }
            return null;
        }
    }
}
