/*
 * Builds two linked views of the parsed document held in ParseSettings: a tree of pages, headers
 * and footers with their graphic objects, and a filterable grid bound to a DataTable with one row
 * per object. loadData creates, for every object, a DataRow and a MyTreeNode whose Tag points at
 * that row, and stores both in dicNodes under the object's ObjectId so UpdateObjectReference can
 * later refresh the row and the node label together. ShowData loads only once until ClearData
 * resets the flag. Double-clicking a grid row or a tree node routes through editObject, which
 * picks the page, header or footer edit call. The export button only raises XmlExportClick.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Data;
using System.Windows.Forms;
using ExPrD.GObjects;
using ExPrD.Parsing;

namespace ExPrD
{
    public partial class ExprdTreeControl : UserControl
    {
        #region iconstants
        /// <summary>
        /// Indexes into imgListTreeNodes, matching the order of the images in the designer's image
        /// list.
        /// </summary>
        private const int IMG_ROOT = 7;
        private const int IMG_PAGE = 0;
        private const int IMG_TEXT = 1;
        private const int IMG_BARCODE = 2;
        private const int IMG_LINE = 3;
        private const int IMG_IMAGE = 4;
        private const int IMG_RECTANGLE = 5;
        private const int IMG_RECTANGLE_FILLED = 6;
        private const int IMG_HEADER = 8;
        private const int IMG_FOOTER = 9;
        #endregion

        /// <summary>
        /// Set only after loadData has built every node; ShowData skips loading while it is true.
        /// </summary>
        private bool isTreeLoaded = false;
        

        /// <summary>
        /// Keyed by ObjectId, so Add throws on a duplicate id; loadData's catch then logs it and
        /// leaves the tree partly built with isTreeLoaded still false.
        /// </summary>
        private Dictionary<int, Tuple<DataRow, MyTreeNode>> dicNodes = new Dictionary<int, Tuple<DataRow, MyTreeNode>>();

        /// <summary>
        /// Its columns are created in the constructor from the grid columns, and the grid is bound
        /// to it in loadData.
        /// </summary>
        private DataTable dtNodes = new DataTable();
        

       

        /// <summary>
        /// Tree id is prefix, page number only when positive, then the 1-based index, e.g. page 3,
        /// index 2 gives "3.2", and a header (page -1, prefix "H1") gives "H1.2".
        /// </summary>
        private DataRow addBaseGOToTable(int pageNumber,int pageIndex,BaseGO bgo,string treePrefix) {
            DataRow r=dtNodes.NewRow();
            // setData below overwrites this with bgo.GetPageNumber(), so the pageNumber argument
            // survives only inside the tree id.
            r[colPage.Name] = pageNumber;
            r[colPageIndex.Name] = pageIndex;
            r[colTreeId.Name] = treePrefix + (pageNumber > 0 ? pageNumber.ToString() : "") + "." + pageIndex.ToString();
            setData(r, bgo);

            dtNodes.Rows.Add(r);

            return r;
        }

        /// <summary>
        /// Also used by UpdateObjectReference to rewrite an existing row in place; Color and both
        /// positions are stored as text, so they filter with LIKE.
        /// </summary>
        private void setData(DataRow r, BaseGO bgo) {
            r[colObjectId.Name] = bgo.ObjectId;
            r[colPage.Name] = bgo.GetPageNumber();
            r[colAngle.Name] = bgo.Angle;
            r[colColor.Name] = bgo.Color.ToString();
            r[colContainsPageNumber.Name] = bgo.ContainsPageNumber();
            r[colExplicitPageNumber.Name] = bgo.ExplicitPageNumber;
            r[colHidden.Name] = bgo.Hidden;
            r[colIsEmpty.Name] = bgo.IsEmpty();
            r[colObjectTypeString.Name] = bgo.ObjectTypeString;
            r[colOffsetX.Name] = bgo.OffsetX;
            r[colOffsetY.Name] = bgo.OffsetY;

            r[colPositionStart.Name] = bgo.PositionStart.ToString();
            r[colPositionEnd.Name] = bgo.PositionEnd.ToString();
            r[colDataString.Name] = bgo.GetDataString();
            r[colMoreInfo.Name] = bgo.GetMoreInfoString();


        }

        public delegate void XmlExportClickHandler(object sender, EventArgs e);

        /// <summary>
        /// Vyvolaný event pro export do XML souboru
        /// </summary>
        public event XmlExportClickHandler XmlExportClick;

       

        public ExprdTreeControl()
        {
            InitializeComponent();
            #region prepare TableData from datagrid view
            // Each designer column's Name equals its DataPropertyName, so a table column with the
            // same name binds to it; the tooltip shows the name that the filter expression uses.
            foreach (DataGridViewColumn col in dgObjects.Columns) { //vsechny sloupce, ktere dal uzivatel v designeru
                if (col.Name != string.Empty) {
                    dtNodes.Columns.Add(col.Name, getColumnType(col));
                    dtNodes.Columns[col.Name].Caption = col.HeaderText;
                    col.ToolTipText = col.Name;
                }
            }
            #endregion
        }

       

        /// <summary>
        /// podle typu a identity sloupce vrací nám známý datový typ
        /// </summary>
        /// <param name="col"></param>
        /// <returns></returns>
        private Type getColumnType(DataGridViewColumn col) {
            // Checkbox columns become Boolean, three id or page columns Int32, offsets and angle
            // Decimal, and every other column String; the type decides how getFilter treats the
            // column.
            if (col.GetType() == typeof(DataGridViewCheckBoxColumn)) { return Type.GetType("System.Boolean"); }

            if (col == colObjectId || col == colPage || col == colExplicitPageNumber) { return Type.GetType("System.Int32"); }

            if (col == colOffsetX || col == colOffsetY || col == colAngle) { return Type.GetType("System.Decimal"); }
            return Type.GetType("System.String");
        }

        #region treeview data

        /// <summary>
        /// smaže vsechna data
        /// </summary>
        public void ClearData() {
            // Only the table and the dictionary are emptied here; loadData clears the tree nodes
            // itself.
            isTreeLoaded = false;

            dtNodes.Clear();
            dicNodes.Clear();
        }

        /// <summary>
        /// naplní nodes + data
        /// </summary>
        private void loadData(string title) {
            // Start time for the elapsed-time debug message written in finally.
            DateTime start = DateTime.Now;
            
            try {
                Cursor.Current = Cursors.WaitCursor;


                // Clearing first also resets isTreeLoaded, so a failure below leaves the control
                // marked as not loaded.
                ClearData();
                


                // -- vazba datasource -> grid 
                dgObjects.DataSource = dtNodes;

                treeViewPages.Nodes.Clear();
                // A blank title falls back to a default root label.
                if (title.Trim() == string.Empty) { title = "ExPrint document"; }
                TreeNode rootNode = treeViewPages.Nodes.Add("root", title, IMG_ROOT, IMG_ROOT);


                //stránky
                TreeNode nodeRootPages;
                TreeNode pageNode, itemNode;
                int OverallIdx = 0;
                int idx = 0;
                // Label reads "(1)" for one page or fewer and "(1-N)" for more, e.g. 4 pages gives
                // "(1-4)".
                nodeRootPages = rootNode.Nodes.Add("Pages", "Strany (1" + (ParseSettings.PagesCount > 1 ? "-" + ParseSettings.PagesCount.ToString() : "") + ")", IMG_PAGE, IMG_PAGE);

                foreach (PageClass p in ParseSettings.Pages) {
                    // The index restarts for each page, so object indexes are 1-based within their
                    // page.
                    idx = 0;
                    pageNode = nodeRootPages.Nodes.Add("Page" + p.PageNumber.ToString(), p.PageNumber.ToString() + ". strana", IMG_PAGE, IMG_PAGE);
                    foreach (var item in p.getGObjects()) {
                        idx++; OverallIdx++;
                        DataRow r = addBaseGOToTable(p.PageNumber, idx, item, string.Empty);

                        //strom
                        MyTreeNode nr = new MyTreeNode();
                        nr.Tag = r;

                        setData(nr, item, idx, string.Empty);
                        pageNode.Nodes.Add(nr);

                        // The row and the node are stored together so both can be refreshed from
                        // one ObjectId.
                        dicNodes.Add(item.ObjectId, new Tuple<DataRow, MyTreeNode>(r, nr));
                    }
                }
                #region headers
                var headers = ParseSettings.GetHeaders();

                TreeNode nodeRootHeaders;
                TreeNode headerNode;



                // Same "(1-N)" labelling as the pages node, counted over headers.
                nodeRootHeaders = rootNode.Nodes.Add("headers", "Hlavičky (1" + (headers.Count > 1 ? "-" + headers.Count.ToString() : "") + ")", IMG_HEADER, IMG_HEADER);
                foreach (var p in headers) {
                    idx = 0;
                    headerNode = nodeRootHeaders.Nodes.Add("Header" + p.ID.ToString(), p.ID.ToString() + ". hlavička", IMG_HEADER, IMG_HEADER);
                    foreach (var item in p.Objects) {
                        idx++; OverallIdx++;
                        // Page -1 keeps the number out of the tree id, and the "H" prefix lets
                        // editObject recognise a header and read its id.
                        DataRow r = addBaseGOToTable(-1, idx, item, "H" + p.ID.ToString());

                        //strom
                        MyTreeNode nr = new MyTreeNode();
                        nr.Tag = r;

                        setData(nr, item, idx, "H" + p.ID.ToString());
                        headerNode.Nodes.Add(nr);


                        dicNodes.Add(item.ObjectId, new Tuple<DataRow, MyTreeNode>(r, nr));
                    }
                }


                #endregion

                #region footers
                var footers = ParseSettings.GetFooters();

                TreeNode nodeRootFooters;
                TreeNode footerNode;

                // Same labelling as headers, counted over footers.
                nodeRootFooters = rootNode.Nodes.Add("footers", "Pätičky (1" + (footers.Count > 1 ? "-" + footers.Count.ToString() : "") + ")", IMG_FOOTER, IMG_FOOTER);
                foreach (var p in footers) {
                    idx = 0;
                    footerNode = nodeRootFooters.Nodes.Add("Footer" + p.ID.ToString(), p.ID.ToString() + ". pätička", IMG_FOOTER, IMG_FOOTER);
                    foreach (var item in p.Objects) {
                        idx++; OverallIdx++;
                        // Page -2 and the "F" prefix mark footer objects in the same way.
                        DataRow r = addBaseGOToTable(-2, idx, item, "F" + p.ID.ToString());

                        //strom
                        MyTreeNode nr = new MyTreeNode();
                        nr.Tag = r;
                        setData(nr, item, idx, "F" + p.ID.ToString());

                        footerNode.Nodes.Add(nr);
                        dicNodes.Add(item.ObjectId, new Tuple<DataRow, MyTreeNode>(r, nr));
                    }
                }

                #endregion

                rootNode.Expand();

                isTreeLoaded = true;
                // Re-applies whatever text is already in the filter box and updates the count
                // label.
                filterData();
                
            } catch (Exception exc) {
                DebugClass.debugError("loadTreeView", exc);
            } finally {
                // Runs on success and on failure, so the wait cursor is always restored.
                Cursor.Current = Cursors.Default;
                TimeSpan took = DateTime.Now - start;
                DebugClass.debugMessage("Total time generating Object tree view:" + took.TotalSeconds.ToString() + "s");
            }

        }

        

        /// <summary>
        /// Chooses the icon by object type; a type without a case keeps -1. Text objects also show
        /// their text, so with empty prefix, page 3, index 2, positions 10 and 20 the label is "3.2
        /// &lt;type&gt; {text} [10:20]".
        /// </summary>
        private void setData(MyTreeNode newNode, BaseGO bgo, int iPageIndex, string treePrefix) {
            int imgType = -1;
            string typ = bgo.ObjectTypeString;

            string posStr = " [" + bgo.PositionStart.ToString() + ":" + bgo.PositionEnd.ToString() + "]";

            switch (bgo.ObjectType) {
                case GObjectType.Barcode:
                    imgType = IMG_BARCODE;
                    break;
                case GObjectType.FillRectangle:
                    imgType = IMG_RECTANGLE_FILLED;
                    break;
                case GObjectType.Image:
                    imgType = IMG_IMAGE;
                    break;
                case GObjectType.Line:
                    imgType = IMG_LINE;
                    break;
                case GObjectType.Rectangle:
                    imgType = IMG_RECTANGLE;
                    break;
                case GObjectType.Text:
                    imgType = IMG_TEXT;
                    typ += " {" + ((TextGO)bgo).Text + "}";
                    break;
                
            }

            newNode.ImageIndex = imgType;
            newNode.SelectedImageIndex = imgType;
            newNode.TreePrefix = treePrefix;
            // PageNumber holds the index within the page, not the page number;
            // UpdateObjectReference passes it back here.
            newNode.PageNumber = iPageIndex;


            // The label takes its page part from bgo.GetPageNumber(), while the row's tree id
            // takes it from the pageNumber passed to addBaseGOToTable.
            newNode.Text = treePrefix + (bgo.GetPageNumber() > 0 ? bgo.GetPageNumber().ToString() : "") + "." + iPageIndex.ToString() + " " + typ + posStr;

        }

        #endregion

        private void tsTreeExportXml_Click(object sender, EventArgs e) {
            // With no subscriber the click does nothing.
            if (XmlExportClick == null) return;
            XmlExportClick(this, e);
        }



        internal void ShowData(string title) {
            // Repeated calls do nothing until ClearData resets the flag.
            if (isTreeLoaded) return;
            loadData(title);
        }

        private void cmExpandAll_Click(object sender, EventArgs e) {
            treeViewPages.ExpandAll();
        }

        private void cmExpandCurrent_Click(object sender, EventArgs e) {
            if (treeViewPages.SelectedNode != null) {
                treeViewPages.SelectedNode.ExpandAll();
            }
        }

        private void cmCollapseAll_Click(object sender, EventArgs e) {
            treeViewPages.CollapseAll();
        }

        private void cmCollapseCurrent_Click(object sender, EventArgs e) {
            if (treeViewPages.SelectedNode != null) {
                treeViewPages.SelectedNode.Collapse();
            }
        }

        private void dgObjects_SortCompare(object sender, DataGridViewSortCompareEventArgs e) {
            // These columns compare by the integer value of the cell text, so 10 sorts after 9;
            // other columns keep the grid's default comparison.
            if (e.Column == colObjectId || e.Column == colPage || e.Column == colOffsetX || e.Column == colOffsetY || e.Column == colAngle || e.Column == colExplicitPageNumber) {
                e.SortResult = int.Parse(e.CellValue1.ToString()).CompareTo(int.Parse(e.CellValue2.ToString()));
                e.Handled = true;
            }
        }

        private void tsAlignColumns_Click(object sender, EventArgs e) {
            // Sizes columns to the cells currently shown, not to all rows.
            dgObjects.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.DisplayedCells);
        }

        private void txtFilter_TextChanged(object sender, EventArgs e) {
            filterData();
        }

        /// <summary>
        /// upraví text pro bezpečné použití v LIKE výrazu filtru
        /// </summary>
        private static string escapeLikeValue(string value) {
            // Wraps *, % and brackets in brackets so LIKE matches them literally, and doubles
            // single quotes so the string literal stays closed, e.g. "50%" becomes "50[%]" and
            // "O'Neil" becomes "O''Neil".
            StringBuilder sb = new StringBuilder();
            foreach (char ch in value) {
                switch (ch) {
                    case '*':
                    case '%':
                    case '[':
                    case ']':
                        sb.Append('[').Append(ch).Append(']');
                        break;
                    case '\'':
                        sb.Append("''");
                        break;
                    default:
                        sb.Append(ch);
                        break;
                }
            }
            return sb.ToString();
        }

        private string getFilter(ref DataTable dt, string text) {
            //id=3 to je conv na int
            //name like '%mike%' or id =3
            string query = string.Empty;

            // Empty text yields an empty filter, which shows all rows.
            if (text.Length > 0) {
                string likeText = escapeLikeValue(text);
                foreach (DataColumn col in dt.Columns) {
                    //zkus to privest na cislo get int32
                    if (col.DataType == typeof(System.Int32)) {
                        //zkontroluje jestli je text prvni znak cislo
                        try {
                            // Int32 columns get an equality test only when the whole text parses
                            // as a positive integer starting with a digit; any parse failure is
                            // swallowed and the column is skipped.
                            if (char.IsDigit(text[0])) {
                                if (int.Parse(text) > 0) {
                                    query += " (" + col.ColumnName + " = " + text + ") OR";                                   
                                }
                            }
                        } catch (Exception) {
                        }
                        
                    } else {
                        // String columns get a substring LIKE test; Boolean and Decimal columns
                        // are never filtered. Text "12" therefore matches a row whose id or page
                        // is 12 or whose text columns contain "12".
                        if (col.DataType == typeof(string)) {
                            query += " (" + col.ColumnName + " LIKE '%" + likeText + "%') OR";
                        }
                    }
                }
                // Drops the trailing OR left by the last added term.
                if (query.EndsWith("OR")) { query = query.Substring(0, query.Length - 2); }
            }
            return query;
        }

        private void filterData() {
            // The grid shows the table's DefaultView, so setting its RowFilter changes the visible
            // rows before they are counted.
            dtNodes.DefaultView.RowFilter = getFilter(ref dtNodes, txtFilter.Text);
            tsLblCountValue.Text = dgObjects.Rows.Count.ToString();
        }
        /// <summary>
        /// Edituje zdroj objektu
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgObjects_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e) {
            // Row index -1 is the header row and is ignored.
            if (e.RowIndex > -1) {
                DataGridViewRow row = dgObjects.Rows[e.RowIndex];
                DataGridViewCell c = row.Cells[colPage.Name];
                // For header and footer rows editObject expects this page value to be 0.
                int iPage=Convert.ToInt32(c.Value.ToString());
                c = row.Cells[colObjectId.Name];
                int objId=Convert.ToInt32(c.Value.ToString());

                string treeId = row.Cells[colTreeId.Name].Value.ToString();
                editObject(iPage,objId,treeId);
            }
        }
        /// <summary>
        /// Page 0 is taken as a header or footer, told apart by the tree id's first letter; any
        /// other page is 1-based, so page 3 is looked up as getPage(2).
        /// </summary>
        private void editObject(int pageNumber,int objectId,string treeId) {
            if (pageNumber == 0) { //header ili footer
                if (treeId.StartsWith("H")) {
                    // "H2.5" becomes "2.5", split on the dot, giving header id 2.
                    int headerId=Convert.ToInt32( treeId.Substring(1).Split('.')[0]);
                    ParseSettings.EditHeaderObject(headerId, objectId);
                } else if (treeId.StartsWith("F")) {
                    int footerId = Convert.ToInt32(treeId.Substring(1).Split('.')[0]);
                    ParseSettings.EditFooterObject(footerId, objectId);
                }
                
            } else {
                PageClass p = ParseSettings.getPage(pageNumber - 1);
                if (p != null) {
                    p.EditObject(objectId);
                }
            }
        }

        /// <summary>
        /// Aktualizuje obsah nodu a reference objektu
        /// </summary>
        /// <param name="obj2edit"></param>
        internal void UpdateObjectReference(BaseGO obj2edit) {
            // Objects not loaded into the tree are ignored; known ones get both their row and
            // their node label rewritten from the edited object.
            if (dicNodes.ContainsKey(obj2edit.ObjectId)) {
                Tuple<DataRow, MyTreeNode> data = dicNodes[obj2edit.ObjectId];
                setData(data.Item1, obj2edit);
                setData(data.Item2, obj2edit, data.Item2.PageNumber, data.Item2.TreePrefix);
            }
        }

        private void treeViewPages_AfterSelect(object sender, TreeViewEventArgs e) {
            if (e.Node != null) {
                // Only object nodes carry a DataRow in Tag; group nodes leave the grid selection
                // alone.
                if (e.Node.Tag != null) {
                    dgObjects.ClearSelection();
                }
            }
        }

        private void treeViewPages_DoubleClick(object sender, EventArgs e) {
            if (treeViewPages.SelectedNode != null) {
                // Group nodes have no Tag and are ignored; object nodes edit through their bound
                // row, the same way as a grid double-click.
                if (treeViewPages.SelectedNode.Tag != null) {
                    DataRow r = (DataRow)treeViewPages.SelectedNode.Tag;
                    int page = Convert.ToInt32(r[colPage.Name].ToString());
                    editObject(page, Convert.ToInt32(r[colObjectId.Name]), r[colTreeId.Name].ToString());
                }
            }
        }

    }
}
