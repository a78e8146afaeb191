namespace ExPrD
{
    partial class ExprdTreeControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExprdTreeControl));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            this.splitNodes = new System.Windows.Forms.SplitContainer();
            this.treeViewPages = new System.Windows.Forms.TreeView();
            this.cmTree = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cmExpandAll = new System.Windows.Forms.ToolStripMenuItem();
            this.cmExpandCurrent = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.cmCollapseAll = new System.Windows.Forms.ToolStripMenuItem();
            this.cmCollapseCurrent = new System.Windows.Forms.ToolStripMenuItem();
            this.imgListTreeNodes = new System.Windows.Forms.ImageList(this.components);
            this.dgObjects = new System.Windows.Forms.DataGridView();
            this.colTreeId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colObjectTypeString = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPositionStart = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPositionEnd = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDataString = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colMoreInfo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colOffsetX = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colOffsetY = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colColor = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colAngle = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colIsEmpty = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colHidden = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colContainsPageNumber = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colExplicitPageNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPage = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPageIndex = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colObjectId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panelFilterDg = new System.Windows.Forms.Panel();
            this.txtFilter = new System.Windows.Forms.TextBox();
            this.lblFilter = new System.Windows.Forms.Label();
            this.toolStripObjects = new System.Windows.Forms.ToolStrip();
            this.tsAlignColumns = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsTreeExportXml = new System.Windows.Forms.ToolStripButton();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.tsLblCount = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsLblCountValue = new System.Windows.Forms.ToolStripStatusLabel();
            ((System.ComponentModel.ISupportInitialize)(this.splitNodes)).BeginInit();
            this.splitNodes.Panel1.SuspendLayout();
            this.splitNodes.Panel2.SuspendLayout();
            this.splitNodes.SuspendLayout();
            this.cmTree.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgObjects)).BeginInit();
            this.panelFilterDg.SuspendLayout();
            this.toolStripObjects.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitNodes
            // 
            this.splitNodes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitNodes.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitNodes.Location = new System.Drawing.Point(0, 0);
            this.splitNodes.Name = "splitNodes";
            // 
            // splitNodes.Panel1
            // 
            this.splitNodes.Panel1.Controls.Add(this.treeViewPages);
            // 
            // splitNodes.Panel2
            // 
            this.splitNodes.Panel2.Controls.Add(this.dgObjects);
            this.splitNodes.Panel2.Controls.Add(this.panelFilterDg);
            this.splitNodes.Panel2.Controls.Add(this.toolStripObjects);
            this.splitNodes.Panel2.Controls.Add(this.statusStrip1);
            this.splitNodes.Size = new System.Drawing.Size(945, 671);
            this.splitNodes.SplitterDistance = 315;
            this.splitNodes.TabIndex = 2;
            // 
            // treeViewPages
            // 
            this.treeViewPages.ContextMenuStrip = this.cmTree;
            this.treeViewPages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewPages.ImageIndex = 0;
            this.treeViewPages.ImageList = this.imgListTreeNodes;
            this.treeViewPages.Location = new System.Drawing.Point(0, 0);
            this.treeViewPages.Name = "treeViewPages";
            this.treeViewPages.SelectedImageIndex = 0;
            this.treeViewPages.Size = new System.Drawing.Size(315, 671);
            this.treeViewPages.TabIndex = 0;
            this.treeViewPages.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewPages_AfterSelect);
            this.treeViewPages.DoubleClick += new System.EventHandler(this.treeViewPages_DoubleClick);
            // 
            // cmTree
            // 
            this.cmTree.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmExpandAll,
            this.cmExpandCurrent,
            this.toolStripSeparator1,
            this.cmCollapseAll,
            this.cmCollapseCurrent});
            this.cmTree.Name = "cmTree";
            this.cmTree.Size = new System.Drawing.Size(191, 98);
            // 
            // cmExpandAll
            // 
            this.cmExpandAll.Image = global::ExPrD.Properties.Resources.node_select_child;
            this.cmExpandAll.Name = "cmExpandAll";
            this.cmExpandAll.Size = new System.Drawing.Size(190, 22);
            this.cmExpandAll.Text = "Expand all nodes";
            this.cmExpandAll.Click += new System.EventHandler(this.cmExpandAll_Click);
            // 
            // cmExpandCurrent
            // 
            this.cmExpandCurrent.Name = "cmExpandCurrent";
            this.cmExpandCurrent.Size = new System.Drawing.Size(190, 22);
            this.cmExpandCurrent.Text = "Expand current node";
            this.cmExpandCurrent.Click += new System.EventHandler(this.cmExpandCurrent_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(187, 6);
            // 
            // cmCollapseAll
            // 
            this.cmCollapseAll.Image = global::ExPrD.Properties.Resources.node_select;
            this.cmCollapseAll.Name = "cmCollapseAll";
            this.cmCollapseAll.Size = new System.Drawing.Size(190, 22);
            this.cmCollapseAll.Text = "Collapse all nodes";
            this.cmCollapseAll.Click += new System.EventHandler(this.cmCollapseAll_Click);
            // 
            // cmCollapseCurrent
            // 
            this.cmCollapseCurrent.Name = "cmCollapseCurrent";
            this.cmCollapseCurrent.Size = new System.Drawing.Size(190, 22);
            this.cmCollapseCurrent.Text = "Collapse current node";
            this.cmCollapseCurrent.Click += new System.EventHandler(this.cmCollapseCurrent_Click);
            // 
            // imgListTreeNodes
            // 
            this.imgListTreeNodes.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgListTreeNodes.ImageStream")));
            this.imgListTreeNodes.TransparentColor = System.Drawing.Color.Transparent;
            this.imgListTreeNodes.Images.SetKeyName(0, "document-medium.png");
            this.imgListTreeNodes.Images.SetKeyName(1, "edit.png");
            this.imgListTreeNodes.Images.SetKeyName(2, "barcode.png");
            this.imgListTreeNodes.Images.SetKeyName(3, "layer-shape-line.png");
            this.imgListTreeNodes.Images.SetKeyName(4, "image.png");
            this.imgListTreeNodes.Images.SetKeyName(5, "border-outside.png");
            this.imgListTreeNodes.Images.SetKeyName(6, "table-paint-can.png");
            this.imgListTreeNodes.Images.SetKeyName(7, "document-node.png");
            this.imgListTreeNodes.Images.SetKeyName(8, "document-hf-insert.png");
            this.imgListTreeNodes.Images.SetKeyName(9, "document-hf-delete-footer.png");
            // 
            // dgObjects
            // 
            this.dgObjects.AllowUserToAddRows = false;
            this.dgObjects.AllowUserToDeleteRows = false;
            this.dgObjects.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgObjects.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colTreeId,
            this.colObjectTypeString,
            this.colPositionStart,
            this.colPositionEnd,
            this.colDataString,
            this.colMoreInfo,
            this.colOffsetX,
            this.colOffsetY,
            this.colColor,
            this.colAngle,
            this.colIsEmpty,
            this.colHidden,
            this.colContainsPageNumber,
            this.colExplicitPageNumber,
            this.colPage,
            this.colPageIndex,
            this.colObjectId});
            this.dgObjects.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgObjects.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dgObjects.Location = new System.Drawing.Point(0, 56);
            this.dgObjects.Name = "dgObjects";
            this.dgObjects.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgObjects.ShowEditingIcon = false;
            this.dgObjects.Size = new System.Drawing.Size(626, 593);
            this.dgObjects.TabIndex = 1;
            this.dgObjects.CellContentDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgObjects_CellContentDoubleClick);
            this.dgObjects.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.dgObjects_SortCompare);
            // 
            // colTreeId
            // 
            this.colTreeId.DataPropertyName = "colTreeId";
            this.colTreeId.HeaderText = "TID";
            this.colTreeId.Name = "colTreeId";
            this.colTreeId.Width = 50;
            // 
            // colObjectTypeString
            // 
            this.colObjectTypeString.DataPropertyName = "colObjectTypeString";
            this.colObjectTypeString.HeaderText = "Object Type";
            this.colObjectTypeString.Name = "colObjectTypeString";
            this.colObjectTypeString.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colObjectTypeString.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colPositionStart
            // 
            this.colPositionStart.DataPropertyName = "colPositionStart";
            this.colPositionStart.HeaderText = "Position Start";
            this.colPositionStart.Name = "colPositionStart";
            // 
            // colPositionEnd
            // 
            this.colPositionEnd.DataPropertyName = "colPositionEnd";
            this.colPositionEnd.HeaderText = "Position End";
            this.colPositionEnd.Name = "colPositionEnd";
            // 
            // colDataString
            // 
            this.colDataString.DataPropertyName = "colDataString";
            this.colDataString.HeaderText = "Data";
            this.colDataString.Name = "colDataString";
            this.colDataString.Width = 200;
            // 
            // colMoreInfo
            // 
            this.colMoreInfo.DataPropertyName = "colMoreInfo";
            this.colMoreInfo.HeaderText = "Detailed info";
            this.colMoreInfo.Name = "colMoreInfo";
            // 
            // colOffsetX
            // 
            this.colOffsetX.DataPropertyName = "colOffsetX";
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle1.Format = "N0";
            this.colOffsetX.DefaultCellStyle = dataGridViewCellStyle1;
            this.colOffsetX.HeaderText = "Offset X";
            this.colOffsetX.Name = "colOffsetX";
            this.colOffsetX.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colOffsetX.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colOffsetX.Width = 50;
            // 
            // colOffsetY
            // 
            this.colOffsetY.DataPropertyName = "colOffsetY";
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle2.Format = "N0";
            this.colOffsetY.DefaultCellStyle = dataGridViewCellStyle2;
            this.colOffsetY.HeaderText = "Offset Y";
            this.colOffsetY.Name = "colOffsetY";
            this.colOffsetY.Width = 50;
            // 
            // colColor
            // 
            this.colColor.DataPropertyName = "colColor";
            this.colColor.HeaderText = "Color";
            this.colColor.Name = "colColor";
            // 
            // colAngle
            // 
            this.colAngle.DataPropertyName = "colAngle";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.Format = "N0";
            this.colAngle.DefaultCellStyle = dataGridViewCellStyle3;
            this.colAngle.HeaderText = "Angle";
            this.colAngle.Name = "colAngle";
            this.colAngle.Width = 50;
            // 
            // colIsEmpty
            // 
            this.colIsEmpty.DataPropertyName = "colIsEmpty";
            this.colIsEmpty.HeaderText = "Empty";
            this.colIsEmpty.Name = "colIsEmpty";
            this.colIsEmpty.Width = 50;
            // 
            // colHidden
            // 
            this.colHidden.DataPropertyName = "colHidden";
            this.colHidden.HeaderText = "Hidden";
            this.colHidden.Name = "colHidden";
            this.colHidden.Width = 50;
            // 
            // colContainsPageNumber
            // 
            this.colContainsPageNumber.DataPropertyName = "colContainsPageNumber";
            this.colContainsPageNumber.HeaderText = "Contains Page Number";
            this.colContainsPageNumber.Name = "colContainsPageNumber";
            this.colContainsPageNumber.Width = 70;
            // 
            // colExplicitPageNumber
            // 
            this.colExplicitPageNumber.DataPropertyName = "colExplicitPageNumber";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle4.Format = "N0";
            this.colExplicitPageNumber.DefaultCellStyle = dataGridViewCellStyle4;
            this.colExplicitPageNumber.HeaderText = "Explicit Page Number";
            this.colExplicitPageNumber.Name = "colExplicitPageNumber";
            this.colExplicitPageNumber.Width = 70;
            // 
            // colPage
            // 
            this.colPage.DataPropertyName = "colPage";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle5.Format = "N0";
            this.colPage.DefaultCellStyle = dataGridViewCellStyle5;
            this.colPage.HeaderText = "Page";
            this.colPage.Name = "colPage";
            this.colPage.Width = 50;
            // 
            // colPageIndex
            // 
            this.colPageIndex.DataPropertyName = "colPageIndex";
            this.colPageIndex.HeaderText = "Page Index";
            this.colPageIndex.Name = "colPageIndex";
            this.colPageIndex.Width = 50;
            // 
            // colObjectId
            // 
            this.colObjectId.DataPropertyName = "colObjectId";
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle6.Format = "N0";
            this.colObjectId.DefaultCellStyle = dataGridViewCellStyle6;
            this.colObjectId.HeaderText = "ID";
            this.colObjectId.Name = "colObjectId";
            this.colObjectId.Width = 50;
            // 
            // panelFilterDg
            // 
            this.panelFilterDg.Controls.Add(this.txtFilter);
            this.panelFilterDg.Controls.Add(this.lblFilter);
            this.panelFilterDg.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelFilterDg.Location = new System.Drawing.Point(0, 25);
            this.panelFilterDg.Name = "panelFilterDg";
            this.panelFilterDg.Size = new System.Drawing.Size(626, 31);
            this.panelFilterDg.TabIndex = 2;
            // 
            // txtFilter
            // 
            this.txtFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFilter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(210)))));
            this.txtFilter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtFilter.Location = new System.Drawing.Point(159, 5);
            this.txtFilter.Name = "txtFilter";
            this.txtFilter.Size = new System.Drawing.Size(464, 20);
            this.txtFilter.TabIndex = 3;
            this.txtFilter.TextChanged += new System.EventHandler(this.txtFilter_TextChanged);
            // 
            // lblFilter
            // 
            this.lblFilter.Location = new System.Drawing.Point(3, 4);
            this.lblFilter.Name = "lblFilter";
            this.lblFilter.Size = new System.Drawing.Size(150, 21);
            this.lblFilter.TabIndex = 2;
            this.lblFilter.Text = "Filter: ";
            this.lblFilter.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // toolStripObjects
            // 
            this.toolStripObjects.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsAlignColumns,
            this.toolStripSeparator2,
            this.tsTreeExportXml});
            this.toolStripObjects.Location = new System.Drawing.Point(0, 0);
            this.toolStripObjects.Name = "toolStripObjects";
            this.toolStripObjects.Size = new System.Drawing.Size(626, 25);
            this.toolStripObjects.TabIndex = 0;
            this.toolStripObjects.Text = "toolStrip1";
            // 
            // tsAlignColumns
            // 
            this.tsAlignColumns.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsAlignColumns.Image = global::ExPrD.Properties.Resources.table_select_column;
            this.tsAlignColumns.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsAlignColumns.Name = "tsAlignColumns";
            this.tsAlignColumns.Size = new System.Drawing.Size(23, 22);
            this.tsAlignColumns.Text = "toolStripButton1";
            this.tsAlignColumns.Click += new System.EventHandler(this.tsAlignColumns_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // tsTreeExportXml
            // 
            this.tsTreeExportXml.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsTreeExportXml.Image = global::ExPrD.Properties.Resources.XML;
            this.tsTreeExportXml.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsTreeExportXml.Name = "tsTreeExportXml";
            this.tsTreeExportXml.Size = new System.Drawing.Size(23, 22);
            this.tsTreeExportXml.Text = "toolStripButton1";
            this.tsTreeExportXml.Click += new System.EventHandler(this.tsTreeExportXml_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsLblCount,
            this.tsLblCountValue});
            this.statusStrip1.Location = new System.Drawing.Point(0, 649);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(626, 22);
            this.statusStrip1.TabIndex = 3;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // tsLblCount
            // 
            this.tsLblCount.Name = "tsLblCount";
            this.tsLblCount.Size = new System.Drawing.Size(43, 17);
            this.tsLblCount.Text = "Count:";
            // 
            // tsLblCountValue
            // 
            this.tsLblCountValue.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.tsLblCountValue.Name = "tsLblCountValue";
            this.tsLblCountValue.Size = new System.Drawing.Size(14, 17);
            this.tsLblCountValue.Text = "0";
            // 
            // ExprdTreeControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitNodes);
            this.Name = "ExprdTreeControl";
            this.Size = new System.Drawing.Size(945, 671);
            this.splitNodes.Panel1.ResumeLayout(false);
            this.splitNodes.Panel2.ResumeLayout(false);
            this.splitNodes.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitNodes)).EndInit();
            this.splitNodes.ResumeLayout(false);
            this.cmTree.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgObjects)).EndInit();
            this.panelFilterDg.ResumeLayout(false);
            this.panelFilterDg.PerformLayout();
            this.toolStripObjects.ResumeLayout(false);
            this.toolStripObjects.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitNodes;
        private System.Windows.Forms.TreeView treeViewPages;
        private System.Windows.Forms.DataGridView dgObjects;
        private System.Windows.Forms.ToolStrip toolStripObjects;
        private System.Windows.Forms.ToolStripButton tsTreeExportXml;
        private System.Windows.Forms.ImageList imgListTreeNodes;
        private System.Windows.Forms.ContextMenuStrip cmTree;
        private System.Windows.Forms.ToolStripMenuItem cmExpandAll;
        private System.Windows.Forms.ToolStripMenuItem cmExpandCurrent;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem cmCollapseAll;
        private System.Windows.Forms.ToolStripMenuItem cmCollapseCurrent;
        private System.Windows.Forms.ToolStripButton tsAlignColumns;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.Panel panelFilterDg;
        private System.Windows.Forms.TextBox txtFilter;
        private System.Windows.Forms.Label lblFilter;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel tsLblCount;
        private System.Windows.Forms.ToolStripStatusLabel tsLblCountValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn colTreeId;
        private System.Windows.Forms.DataGridViewTextBoxColumn colObjectTypeString;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPositionStart;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPositionEnd;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDataString;
        private System.Windows.Forms.DataGridViewTextBoxColumn colMoreInfo;
        private System.Windows.Forms.DataGridViewTextBoxColumn colOffsetX;
        private System.Windows.Forms.DataGridViewTextBoxColumn colOffsetY;
        private System.Windows.Forms.DataGridViewTextBoxColumn colColor;
        private System.Windows.Forms.DataGridViewTextBoxColumn colAngle;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colIsEmpty;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colHidden;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colContainsPageNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn colExplicitPageNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPage;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPageIndex;
        private System.Windows.Forms.DataGridViewTextBoxColumn colObjectId;
    }
}
