namespace ExPrD {
    partial class frmMain {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.menuStripMain = new System.Windows.Forms.MenuStrip();
            this.menuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileRecentFiles = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileRecent0 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileRecent1 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileRecent2 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileRecent3 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileRecent4 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileRecent5 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileRecent6 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileRecent7 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileRecent8 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileRecent9 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.menuFileSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileEmail = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileClose = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.menuFilePrint = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFilePrintActualPage = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFilePrintRawData = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.menuFileSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.menuFileExit = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOptionsWordWrap = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOptionsFont = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOptionsPaperStyle = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOptionsPaperPortrait = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOptionsPaperLandscape = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOptionsFocusColor = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOptionsMailAsPDF = new System.Windows.Forms.ToolStripMenuItem();
            this.tsSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.menuOptionsEncoding = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOptionsEncodingWin1250 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOptionsEncodingUTF8 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsSeparatorEncoding = new System.Windows.Forms.ToolStripSeparator();
            this.menuOptionsDefaultPrinter = new System.Windows.Forms.ToolStripMenuItem();
            this.tsSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.menuOptionsReplaceDiacritics = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOptionsEnableTimeAnalysis = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.menuOptionsAdvanced = new System.Windows.Forms.ToolStripMenuItem();
            this.menuDeveloper = new System.Windows.Forms.ToolStripMenuItem();
            this.menuDeveloperShowBorders = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.menuDeveloperPdfExtract = new System.Windows.Forms.ToolStripMenuItem();
            this.menuDeveloperPdfInput = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuDeveloperDataBinding = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.menuDeveloperDebug = new System.Windows.Forms.ToolStripMenuItem();
            this.menuExport = new System.Windows.Forms.ToolStripMenuItem();
            this.menuExportHTML = new System.Windows.Forms.ToolStripMenuItem();
            this.menuExportExcel = new System.Windows.Forms.ToolStripMenuItem();
            this.menuExportPDF = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.menuExportLog = new System.Windows.Forms.ToolStripMenuItem();
            this.menuExportObjects = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.menuExportMinorErrors = new System.Windows.Forms.ToolStripMenuItem();
            this.menuExportExcelHeuristic = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.menuExportAutoEncryptPdf = new System.Windows.Forms.ToolStripMenuItem();
            this.menuExportAutoOpenPdf = new System.Windows.Forms.ToolStripMenuItem();
            this.menuExportAutoOpenHtml = new System.Windows.Forms.ToolStripMenuItem();
            this.menuExportAutoOpenXml = new System.Windows.Forms.ToolStripMenuItem();
            this.menuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.menuHelpAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.menuHelpLicense = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.menuHelpHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.menuDebug = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenu = new System.Windows.Forms.ToolStrip();
            this.tsBtnOpenFile = new System.Windows.Forms.ToolStripButton();
            this.tsBtnSave = new System.Windows.Forms.ToolStripButton();
            this.tsSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.tsBtnPrint = new System.Windows.Forms.ToolStripButton();
            this.tsBtnPrintCurrentPage = new System.Windows.Forms.ToolStripButton();
            this.tsBtnPrintRawData = new System.Windows.Forms.ToolStripButton();
            this.tsSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tsBtnExportHtml = new System.Windows.Forms.ToolStripButton();
            this.tsBtnExportExcel = new System.Windows.Forms.ToolStripButton();
            this.tsBtnExportPDF = new System.Windows.Forms.ToolStripButton();
            this.tsBtnMail = new System.Windows.Forms.ToolStripButton();
            this.tsSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsBtnFitHeight = new System.Windows.Forms.ToolStripButton();
            this.tsBtnFitWidth = new System.Windows.Forms.ToolStripButton();
            this.tsSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsLblZoom = new System.Windows.Forms.ToolStripLabel();
            this.tsTxtZoom = new System.Windows.Forms.ToolStripTextBox();
            this.tsBtnZoomOut = new System.Windows.Forms.ToolStripButton();
            this.tsBtnZoomIn = new System.Windows.Forms.ToolStripButton();
            this.tsSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsBtnFirstPage = new System.Windows.Forms.ToolStripButton();
            this.tsBtnPreviousPage = new System.Windows.Forms.ToolStripButton();
            this.tsLblPage = new System.Windows.Forms.ToolStripLabel();
            this.tsTxtPageNumber = new System.Windows.Forms.ToolStripTextBox();
            this.tsBtnNextPage = new System.Windows.Forms.ToolStripButton();
            this.tsBtnLastPage = new System.Windows.Forms.ToolStripButton();
            this.tsBtnHelp = new System.Windows.Forms.ToolStripButton();
            this.tsSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            this.tsBtnRotatePage = new System.Windows.Forms.ToolStripButton();
            this.tsTxtBoxFindText = new System.Windows.Forms.ToolStripTextBox();
            this.tsBtnFindText = new System.Windows.Forms.ToolStripButton();
            this.tsSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.contextMenuEditor = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cmEditorWordWrap = new System.Windows.Forms.ToolStripMenuItem();
            this.cmSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.cmEditorFont = new System.Windows.Forms.ToolStripMenuItem();
            this.cmEditorFontBigger = new System.Windows.Forms.ToolStripMenuItem();
            this.cmEditorFontSmaller = new System.Windows.Forms.ToolStripMenuItem();
            this.cmSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.cmEditorCut = new System.Windows.Forms.ToolStripMenuItem();
            this.cmEditorCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.cmEditorPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.cmSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.cmEditorUndo = new System.Windows.Forms.ToolStripMenuItem();
            this.cmEditorRedo = new System.Windows.Forms.ToolStripMenuItem();
            this.openFileDlg = new System.Windows.Forms.OpenFileDialog();
            this.printDialog = new System.Windows.Forms.PrintDialog();
            this.fontDialog = new System.Windows.Forms.FontDialog();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.colorDialog = new System.Windows.Forms.ColorDialog();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.panelEditor = new System.Windows.Forms.Panel();
            this.exprdEditor = new ExprdEditor();
            this.statusStripEditor = new System.Windows.Forms.StatusStrip();
            this.tsEditorStatus1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsEditorStatus2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsEditorFileName = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripEditor = new System.Windows.Forms.ToolStrip();
            this.toolStripButton19 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton20 = new System.Windows.Forms.ToolStripButton();
            this.tsEditorText2search = new System.Windows.Forms.ToolStripTextBox();
            this.tsEditorSearchText = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator20 = new System.Windows.Forms.ToolStripSeparator();
            this.tsEditorUndo = new System.Windows.Forms.ToolStripButton();
            this.tsEditorRedo = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator21 = new System.Windows.Forms.ToolStripSeparator();
            this.tsEditorCut = new System.Windows.Forms.ToolStripButton();
            this.tsEditorCopy = new System.Windows.Forms.ToolStripButton();
            this.tsEditorPaste = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator22 = new System.Windows.Forms.ToolStripSeparator();
            this.tsEditorFontFamily = new System.Windows.Forms.ToolStripButton();
            this.tsEditorFontPlus = new System.Windows.Forms.ToolStripButton();
            this.tsEditorFontMinus = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator23 = new System.Windows.Forms.ToolStripSeparator();
            this.tsEditorFontBold = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator24 = new System.Windows.Forms.ToolStripSeparator();
            this.tsEditorWordWrapping = new System.Windows.Forms.ToolStripButton();
            this.tsEditorSyntaxHighlight = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.tsEditorExport = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsEditorExportHtml = new System.Windows.Forms.ToolStripMenuItem();
            this.tsEditorExportTxt = new System.Windows.Forms.ToolStripMenuItem();
            this.panelViewer = new System.Windows.Forms.Panel();
            this.exprdViewControl = new ExprdViewControl();
            this.tabPreview = new System.Windows.Forms.TabPage();
            this.tabEditor = new System.Windows.Forms.TabPage();
            this.tabTree = new System.Windows.Forms.TabPage();
            this.exprdTreeControl1 = new ExprdTreeControl();
            this.tabControlView = new System.Windows.Forms.TabControl();
            this.imgListTabPages = new System.Windows.Forms.ImageList(this.components);
            this.folderBrowseDlg = new System.Windows.Forms.FolderBrowserDialog();
            this.menuStripMain.SuspendLayout();
            this.toolStripMenu.SuspendLayout();
            this.contextMenuEditor.SuspendLayout();
            this.panelEditor.SuspendLayout();
            this.statusStripEditor.SuspendLayout();
            this.toolStripEditor.SuspendLayout();
            this.panelViewer.SuspendLayout();
            this.tabPreview.SuspendLayout();
            this.tabEditor.SuspendLayout();
            this.tabTree.SuspendLayout();
            this.tabControlView.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStripMain
            // 
            this.menuStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuFile,
            this.menuOptions,
            this.menuDeveloper,
            this.menuExport,
            this.menuHelp,
            this.menuDebug});
            resources.ApplyResources(this.menuStripMain, "menuStripMain");
            this.menuStripMain.Name = "menuStripMain";
            this.helpProvider1.SetShowHelp(this.menuStripMain, ((bool)(resources.GetObject("menuStripMain.ShowHelp"))));
            // 
            // menuFile
            // 
            this.menuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuFileOpen,
            this.menuFileRecentFiles,
            this.toolStripSeparator6,
            this.menuFileSaveAs,
            this.menuFileEmail,
            this.menuFileClose,
            this.toolStripSeparator2,
            this.menuFilePrint,
            this.menuFilePrintActualPage,
            this.menuFilePrintRawData,
            this.toolStripSeparator3,
            this.menuFileSettings,
            this.toolStripSeparator9,
            this.menuFileExit});
            this.menuFile.Name = "menuFile";
            resources.ApplyResources(this.menuFile, "menuFile");
            // 
            // menuFileOpen
            // 
            this.menuFileOpen.Image = global::ExPrD.Properties.Resources.folder_horizontal_open;
            this.menuFileOpen.Name = "menuFileOpen";
            resources.ApplyResources(this.menuFileOpen, "menuFileOpen");
            this.menuFileOpen.Click += new System.EventHandler(this.tsBtnOpenFile_Click);
            // 
            // menuFileRecentFiles
            // 
            this.menuFileRecentFiles.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuFileRecent0,
            this.menuFileRecent1,
            this.menuFileRecent2,
            this.menuFileRecent3,
            this.menuFileRecent4,
            this.menuFileRecent5,
            this.menuFileRecent6,
            this.menuFileRecent7,
            this.menuFileRecent8,
            this.menuFileRecent9});
            this.menuFileRecentFiles.Name = "menuFileRecentFiles";
            resources.ApplyResources(this.menuFileRecentFiles, "menuFileRecentFiles");
            // 
            // menuFileRecent0
            // 
            this.menuFileRecent0.Name = "menuFileRecent0";
            resources.ApplyResources(this.menuFileRecent0, "menuFileRecent0");
            this.menuFileRecent0.Click += new System.EventHandler(this.menuFileRecent_Click);
            // 
            // menuFileRecent1
            // 
            this.menuFileRecent1.Name = "menuFileRecent1";
            resources.ApplyResources(this.menuFileRecent1, "menuFileRecent1");
            this.menuFileRecent1.Click += new System.EventHandler(this.menuFileRecent_Click);
            // 
            // menuFileRecent2
            // 
            this.menuFileRecent2.Name = "menuFileRecent2";
            resources.ApplyResources(this.menuFileRecent2, "menuFileRecent2");
            this.menuFileRecent2.Click += new System.EventHandler(this.menuFileRecent_Click);
            // 
            // menuFileRecent3
            // 
            this.menuFileRecent3.Name = "menuFileRecent3";
            resources.ApplyResources(this.menuFileRecent3, "menuFileRecent3");
            this.menuFileRecent3.Click += new System.EventHandler(this.menuFileRecent_Click);
            // 
            // menuFileRecent4
            // 
            this.menuFileRecent4.Name = "menuFileRecent4";
            resources.ApplyResources(this.menuFileRecent4, "menuFileRecent4");
            this.menuFileRecent4.Click += new System.EventHandler(this.menuFileRecent_Click);
            // 
            // menuFileRecent5
            // 
            this.menuFileRecent5.Name = "menuFileRecent5";
            resources.ApplyResources(this.menuFileRecent5, "menuFileRecent5");
            this.menuFileRecent5.Click += new System.EventHandler(this.menuFileRecent_Click);
            // 
            // menuFileRecent6
            // 
            this.menuFileRecent6.Name = "menuFileRecent6";
            resources.ApplyResources(this.menuFileRecent6, "menuFileRecent6");
            this.menuFileRecent6.Click += new System.EventHandler(this.menuFileRecent_Click);
            // 
            // menuFileRecent7
            // 
            this.menuFileRecent7.Name = "menuFileRecent7";
            resources.ApplyResources(this.menuFileRecent7, "menuFileRecent7");
            this.menuFileRecent7.Click += new System.EventHandler(this.menuFileRecent_Click);
            // 
            // menuFileRecent8
            // 
            this.menuFileRecent8.Name = "menuFileRecent8";
            resources.ApplyResources(this.menuFileRecent8, "menuFileRecent8");
            this.menuFileRecent8.Click += new System.EventHandler(this.menuFileRecent_Click);
            // 
            // menuFileRecent9
            // 
            this.menuFileRecent9.Name = "menuFileRecent9";
            resources.ApplyResources(this.menuFileRecent9, "menuFileRecent9");
            this.menuFileRecent9.Click += new System.EventHandler(this.menuFileRecent_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
            // 
            // menuFileSaveAs
            // 
            resources.ApplyResources(this.menuFileSaveAs, "menuFileSaveAs");
            this.menuFileSaveAs.Image = global::ExPrD.Properties.Resources.disk;
            this.menuFileSaveAs.Name = "menuFileSaveAs";
            this.menuFileSaveAs.Click += new System.EventHandler(this.tsBtnSave_Click);
            // 
            // menuFileEmail
            // 
            resources.ApplyResources(this.menuFileEmail, "menuFileEmail");
            this.menuFileEmail.Image = global::ExPrD.Properties.Resources.mail_send;
            this.menuFileEmail.Name = "menuFileEmail";
            this.menuFileEmail.Click += new System.EventHandler(this.tsBtnMail_Click);
            // 
            // menuFileClose
            // 
            resources.ApplyResources(this.menuFileClose, "menuFileClose");
            this.menuFileClose.Name = "menuFileClose";
            this.menuFileClose.Click += new System.EventHandler(this.menuFileClose_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // menuFilePrint
            // 
            resources.ApplyResources(this.menuFilePrint, "menuFilePrint");
            this.menuFilePrint.Image = global::ExPrD.Properties.Resources.printer;
            this.menuFilePrint.Name = "menuFilePrint";
            this.menuFilePrint.Click += new System.EventHandler(this.tsBtnPrint_Click);
            // 
            // menuFilePrintActualPage
            // 
            resources.ApplyResources(this.menuFilePrintActualPage, "menuFilePrintActualPage");
            this.menuFilePrintActualPage.Name = "menuFilePrintActualPage";
            this.menuFilePrintActualPage.Click += new System.EventHandler(this.tsBtnPrintCurrentPage_Click);
            // 
            // menuFilePrintRawData
            // 
            resources.ApplyResources(this.menuFilePrintRawData, "menuFilePrintRawData");
            this.menuFilePrintRawData.Name = "menuFilePrintRawData";
            this.menuFilePrintRawData.Click += new System.EventHandler(this.tsBtnPrintRawData_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // menuFileSettings
            // 
            this.menuFileSettings.Name = "menuFileSettings";
            resources.ApplyResources(this.menuFileSettings, "menuFileSettings");
            this.menuFileSettings.Click += new System.EventHandler(this.menuFileSettings_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            resources.ApplyResources(this.toolStripSeparator9, "toolStripSeparator9");
            // 
            // menuFileExit
            // 
            this.menuFileExit.Image = global::ExPrD.Properties.Resources.door_open;
            this.menuFileExit.Name = "menuFileExit";
            resources.ApplyResources(this.menuFileExit, "menuFileExit");
            this.menuFileExit.Click += new System.EventHandler(this.menuExit_Click);
            // 
            // menuOptions
            // 
            this.menuOptions.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuOptionsWordWrap,
            this.menuOptionsFont,
            this.menuOptionsPaperStyle,
            this.menuOptionsFocusColor,
            this.menuOptionsMailAsPDF,
            this.tsSeparator12,
            this.menuOptionsEncoding,
            this.tsSeparatorEncoding,
            this.menuOptionsDefaultPrinter,
            this.tsSeparator13,
            this.menuOptionsReplaceDiacritics,
            this.menuOptionsEnableTimeAnalysis,
            this.toolStripSeparator11,
            this.menuOptionsAdvanced});
            this.menuOptions.Name = "menuOptions";
            resources.ApplyResources(this.menuOptions, "menuOptions");
            // 
            // menuOptionsWordWrap
            // 
            this.menuOptionsWordWrap.CheckOnClick = true;
            this.menuOptionsWordWrap.Image = global::ExPrD.Properties.Resources.edit_alignment_justify_distribute;
            this.menuOptionsWordWrap.Name = "menuOptionsWordWrap";
            resources.ApplyResources(this.menuOptionsWordWrap, "menuOptionsWordWrap");
            this.menuOptionsWordWrap.Click += new System.EventHandler(this.menuOptionsWordWrap_Click);
            // 
            // menuOptionsFont
            // 
            resources.ApplyResources(this.menuOptionsFont, "menuOptionsFont");
            this.menuOptionsFont.Image = global::ExPrD.Properties.Resources.edit_family;
            this.menuOptionsFont.Name = "menuOptionsFont";
            this.menuOptionsFont.Click += new System.EventHandler(this.menuOptionsFont_Click);
            // 
            // menuOptionsPaperStyle
            // 
            this.menuOptionsPaperStyle.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuOptionsPaperPortrait,
            this.menuOptionsPaperLandscape});
            resources.ApplyResources(this.menuOptionsPaperStyle, "menuOptionsPaperStyle");
            this.menuOptionsPaperStyle.Name = "menuOptionsPaperStyle";
            // 
            // menuOptionsPaperPortrait
            // 
            this.menuOptionsPaperPortrait.Checked = true;
            this.menuOptionsPaperPortrait.CheckOnClick = true;
            this.menuOptionsPaperPortrait.CheckState = System.Windows.Forms.CheckState.Checked;
            this.menuOptionsPaperPortrait.Name = "menuOptionsPaperPortrait";
            resources.ApplyResources(this.menuOptionsPaperPortrait, "menuOptionsPaperPortrait");
            this.menuOptionsPaperPortrait.Click += new System.EventHandler(this.menuOptionsPaperPortrait_Click);
            // 
            // menuOptionsPaperLandscape
            // 
            this.menuOptionsPaperLandscape.CheckOnClick = true;
            this.menuOptionsPaperLandscape.Name = "menuOptionsPaperLandscape";
            resources.ApplyResources(this.menuOptionsPaperLandscape, "menuOptionsPaperLandscape");
            this.menuOptionsPaperLandscape.Click += new System.EventHandler(this.menuOptionsPaperLandscape_Click);
            // 
            // menuOptionsFocusColor
            // 
            this.menuOptionsFocusColor.Image = global::ExPrD.Properties.Resources.color;
            this.menuOptionsFocusColor.Name = "menuOptionsFocusColor";
            resources.ApplyResources(this.menuOptionsFocusColor, "menuOptionsFocusColor");
            this.menuOptionsFocusColor.Click += new System.EventHandler(this.menuOptionsFocusColor_Click);
            // 
            // menuOptionsMailAsPDF
            // 
            this.menuOptionsMailAsPDF.Checked = true;
            this.menuOptionsMailAsPDF.CheckOnClick = true;
            this.menuOptionsMailAsPDF.CheckState = System.Windows.Forms.CheckState.Checked;
            this.menuOptionsMailAsPDF.Name = "menuOptionsMailAsPDF";
            resources.ApplyResources(this.menuOptionsMailAsPDF, "menuOptionsMailAsPDF");
            this.menuOptionsMailAsPDF.Click += new System.EventHandler(this.menuOptionsMailAsPDF_Click);
            // 
            // tsSeparator12
            // 
            this.tsSeparator12.Name = "tsSeparator12";
            resources.ApplyResources(this.tsSeparator12, "tsSeparator12");
            // 
            // menuOptionsEncoding
            // 
            this.menuOptionsEncoding.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuOptionsEncodingWin1250,
            this.menuOptionsEncodingUTF8});
            this.menuOptionsEncoding.Name = "menuOptionsEncoding";
            resources.ApplyResources(this.menuOptionsEncoding, "menuOptionsEncoding");
            // 
            // menuOptionsEncodingWin1250
            // 
            this.menuOptionsEncodingWin1250.Checked = true;
            this.menuOptionsEncodingWin1250.CheckOnClick = true;
            this.menuOptionsEncodingWin1250.CheckState = System.Windows.Forms.CheckState.Checked;
            this.menuOptionsEncodingWin1250.Name = "menuOptionsEncodingWin1250";
            resources.ApplyResources(this.menuOptionsEncodingWin1250, "menuOptionsEncodingWin1250");
            // 
            // menuOptionsEncodingUTF8
            // 
            this.menuOptionsEncodingUTF8.CheckOnClick = true;
            this.menuOptionsEncodingUTF8.Name = "menuOptionsEncodingUTF8";
            resources.ApplyResources(this.menuOptionsEncodingUTF8, "menuOptionsEncodingUTF8");
            // 
            // tsSeparatorEncoding
            // 
            this.tsSeparatorEncoding.Name = "tsSeparatorEncoding";
            resources.ApplyResources(this.tsSeparatorEncoding, "tsSeparatorEncoding");
            // 
            // menuOptionsDefaultPrinter
            // 
            this.menuOptionsDefaultPrinter.Name = "menuOptionsDefaultPrinter";
            resources.ApplyResources(this.menuOptionsDefaultPrinter, "menuOptionsDefaultPrinter");
            this.menuOptionsDefaultPrinter.Click += new System.EventHandler(this.menuOptionsDefaultPrinter_Click);
            // 
            // tsSeparator13
            // 
            this.tsSeparator13.Name = "tsSeparator13";
            resources.ApplyResources(this.tsSeparator13, "tsSeparator13");
            // 
            // menuOptionsReplaceDiacritics
            // 
            this.menuOptionsReplaceDiacritics.CheckOnClick = true;
            this.menuOptionsReplaceDiacritics.Name = "menuOptionsReplaceDiacritics";
            resources.ApplyResources(this.menuOptionsReplaceDiacritics, "menuOptionsReplaceDiacritics");
            this.menuOptionsReplaceDiacritics.Click += new System.EventHandler(this.menuOptionsReplaceDiacritics_Click);
            // 
            // menuOptionsEnableTimeAnalysis
            // 
            this.menuOptionsEnableTimeAnalysis.CheckOnClick = true;
            this.menuOptionsEnableTimeAnalysis.Image = global::ExPrD.Properties.Resources.hourglass;
            this.menuOptionsEnableTimeAnalysis.Name = "menuOptionsEnableTimeAnalysis";
            resources.ApplyResources(this.menuOptionsEnableTimeAnalysis, "menuOptionsEnableTimeAnalysis");
            this.menuOptionsEnableTimeAnalysis.Click += new System.EventHandler(this.menuOptionsEnableTimeAnalysis_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            resources.ApplyResources(this.toolStripSeparator11, "toolStripSeparator11");
            // 
            // menuOptionsAdvanced
            // 
            this.menuOptionsAdvanced.Name = "menuOptionsAdvanced";
            resources.ApplyResources(this.menuOptionsAdvanced, "menuOptionsAdvanced");
            this.menuOptionsAdvanced.Click += new System.EventHandler(this.menuOptionsAdvanced_Click);
            // 
            // menuDeveloper
            // 
            this.menuDeveloper.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuDeveloperShowBorders,
            this.toolStripSeparator7,
            this.menuDeveloperPdfExtract,
            this.menuDeveloperPdfInput,
            this.toolStripSeparator1,
            this.menuDeveloperDataBinding,
            this.toolStripSeparator8,
            this.menuDeveloperDebug});
            this.menuDeveloper.Name = "menuDeveloper";
            resources.ApplyResources(this.menuDeveloper, "menuDeveloper");
            // 
            // menuDeveloperShowBorders
            // 
            this.menuDeveloperShowBorders.Image = global::ExPrD.Properties.Resources.border;
            this.menuDeveloperShowBorders.Name = "menuDeveloperShowBorders";
            resources.ApplyResources(this.menuDeveloperShowBorders, "menuDeveloperShowBorders");
            this.menuDeveloperShowBorders.Click += new System.EventHandler(this.menuDeveloperShowBorders_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
            // 
            // menuDeveloperPdfExtract
            // 
            this.menuDeveloperPdfExtract.Name = "menuDeveloperPdfExtract";
            resources.ApplyResources(this.menuDeveloperPdfExtract, "menuDeveloperPdfExtract");
            this.menuDeveloperPdfExtract.Click += new System.EventHandler(this.menuTestPdfExtract_Click);
            // 
            // menuDeveloperPdfInput
            // 
            this.menuDeveloperPdfInput.Name = "menuDeveloperPdfInput";
            resources.ApplyResources(this.menuDeveloperPdfInput, "menuDeveloperPdfInput");
            this.menuDeveloperPdfInput.Click += new System.EventHandler(this.menuTestPdfInput_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // menuDeveloperDataBinding
            // 
            this.menuDeveloperDataBinding.Name = "menuDeveloperDataBinding";
            resources.ApplyResources(this.menuDeveloperDataBinding, "menuDeveloperDataBinding");
            this.menuDeveloperDataBinding.Click += new System.EventHandler(this.menuDeveloperDataBinding_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            resources.ApplyResources(this.toolStripSeparator8, "toolStripSeparator8");
            // 
            // menuDeveloperDebug
            // 
            resources.ApplyResources(this.menuDeveloperDebug, "menuDeveloperDebug");
            this.menuDeveloperDebug.Name = "menuDeveloperDebug";
            this.menuDeveloperDebug.Click += new System.EventHandler(this.tsBtnDebug_Click);
            // 
            // menuExport
            // 
            this.menuExport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuExportHTML,
            this.menuExportExcel,
            this.menuExportPDF,
            this.toolStripSeparator12,
            this.menuExportLog,
            this.menuExportObjects,
            this.toolStripSeparator5,
            this.menuExportMinorErrors,
            this.menuExportExcelHeuristic,
            this.toolStripSeparator10,
            this.menuExportAutoEncryptPdf,
            this.menuExportAutoOpenPdf,
            this.menuExportAutoOpenHtml,
            this.menuExportAutoOpenXml});
            this.menuExport.Name = "menuExport";
            resources.ApplyResources(this.menuExport, "menuExport");
            // 
            // menuExportHTML
            // 
            resources.ApplyResources(this.menuExportHTML, "menuExportHTML");
            this.menuExportHTML.Image = global::ExPrD.Properties.Resources.document_php;
            this.menuExportHTML.Name = "menuExportHTML";
            this.menuExportHTML.Click += new System.EventHandler(this.menuExportHTML_Click);
            // 
            // menuExportExcel
            // 
            resources.ApplyResources(this.menuExportExcel, "menuExportExcel");
            this.menuExportExcel.Image = global::ExPrD.Properties.Resources.document_excel;
            this.menuExportExcel.Name = "menuExportExcel";
            this.menuExportExcel.Click += new System.EventHandler(this.menuExportExcel_Click);
            // 
            // menuExportPDF
            // 
            resources.ApplyResources(this.menuExportPDF, "menuExportPDF");
            this.menuExportPDF.Image = global::ExPrD.Properties.Resources.document_pdf;
            this.menuExportPDF.Name = "menuExportPDF";
            this.menuExportPDF.Click += new System.EventHandler(this.menuExportPDF_Click);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            resources.ApplyResources(this.toolStripSeparator12, "toolStripSeparator12");
            // 
            // menuExportLog
            // 
            resources.ApplyResources(this.menuExportLog, "menuExportLog");
            this.menuExportLog.Name = "menuExportLog";
            this.menuExportLog.Click += new System.EventHandler(this.menuExportLog_Click);
            // 
            // menuExportObjects
            // 
            this.menuExportObjects.Image = global::ExPrD.Properties.Resources.XML;
            this.menuExportObjects.Name = "menuExportObjects";
            resources.ApplyResources(this.menuExportObjects, "menuExportObjects");
            this.menuExportObjects.Click += new System.EventHandler(this.menuExportObjects_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // menuExportMinorErrors
            // 
            this.menuExportMinorErrors.Checked = true;
            this.menuExportMinorErrors.CheckOnClick = true;
            this.menuExportMinorErrors.CheckState = System.Windows.Forms.CheckState.Checked;
            this.menuExportMinorErrors.Name = "menuExportMinorErrors";
            resources.ApplyResources(this.menuExportMinorErrors, "menuExportMinorErrors");
            this.menuExportMinorErrors.Click += new System.EventHandler(this.menuExportMinorErrors_Click);
            // 
            // menuExportExcelHeuristic
            // 
            this.menuExportExcelHeuristic.CheckOnClick = true;
            this.menuExportExcelHeuristic.Name = "menuExportExcelHeuristic";
            resources.ApplyResources(this.menuExportExcelHeuristic, "menuExportExcelHeuristic");
            this.menuExportExcelHeuristic.Click += new System.EventHandler(this.menuExportExcelHeuristic_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            resources.ApplyResources(this.toolStripSeparator10, "toolStripSeparator10");
            // 
            // menuExportAutoEncryptPdf
            // 
            this.menuExportAutoEncryptPdf.CheckOnClick = true;
            this.menuExportAutoEncryptPdf.Name = "menuExportAutoEncryptPdf";
            resources.ApplyResources(this.menuExportAutoEncryptPdf, "menuExportAutoEncryptPdf");
            this.menuExportAutoEncryptPdf.Click += new System.EventHandler(this.menuExportAutoEncryptPdf_Click);
            // 
            // menuExportAutoOpenPdf
            // 
            this.menuExportAutoOpenPdf.CheckOnClick = true;
            this.menuExportAutoOpenPdf.Name = "menuExportAutoOpenPdf";
            resources.ApplyResources(this.menuExportAutoOpenPdf, "menuExportAutoOpenPdf");
            this.menuExportAutoOpenPdf.Click += new System.EventHandler(this.menuExportAutoOpenPdf_Click);
            // 
            // menuExportAutoOpenHtml
            // 
            this.menuExportAutoOpenHtml.CheckOnClick = true;
            this.menuExportAutoOpenHtml.Name = "menuExportAutoOpenHtml";
            resources.ApplyResources(this.menuExportAutoOpenHtml, "menuExportAutoOpenHtml");
            this.menuExportAutoOpenHtml.Click += new System.EventHandler(this.menuExportAutoOpenHtml_Click);
            // 
            // menuExportAutoOpenXml
            // 
            this.menuExportAutoOpenXml.CheckOnClick = true;
            this.menuExportAutoOpenXml.Name = "menuExportAutoOpenXml";
            resources.ApplyResources(this.menuExportAutoOpenXml, "menuExportAutoOpenXml");
            this.menuExportAutoOpenXml.Click += new System.EventHandler(this.menuExportAutoOpenXml_Click);
            // 
            // menuHelp
            // 
            this.menuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuHelpAbout,
            this.menuHelpLicense,
            this.toolStripSeparator4,
            this.menuHelpHelp});
            this.menuHelp.Name = "menuHelp";
            resources.ApplyResources(this.menuHelp, "menuHelp");
            // 
            // menuHelpAbout
            // 
            this.menuHelpAbout.Name = "menuHelpAbout";
            resources.ApplyResources(this.menuHelpAbout, "menuHelpAbout");
            this.menuHelpAbout.Click += new System.EventHandler(this.menuHelpAbout_Click);
            // 
            // menuHelpLicense
            // 
            this.menuHelpLicense.Image = global::ExPrD.Properties.Resources.license_key;
            this.menuHelpLicense.Name = "menuHelpLicense";
            resources.ApplyResources(this.menuHelpLicense, "menuHelpLicense");
            this.menuHelpLicense.Click += new System.EventHandler(this.menuHelpLicense_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // menuHelpHelp
            // 
            this.menuHelpHelp.Image = global::ExPrD.Properties.Resources.information;
            this.menuHelpHelp.Name = "menuHelpHelp";
            resources.ApplyResources(this.menuHelpHelp, "menuHelpHelp");
            this.menuHelpHelp.Click += new System.EventHandler(this.menuHelpHelp_Click);
            // 
            // menuDebug
            // 
            this.menuDebug.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.menuDebug.Name = "menuDebug";
            resources.ApplyResources(this.menuDebug, "menuDebug");
            this.menuDebug.Click += new System.EventHandler(this.tsBtnDebug_Click);
            // 
            // toolStripMenu
            // 
            this.toolStripMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsBtnOpenFile,
            this.tsBtnSave,
            this.tsSeparator5,
            this.tsBtnPrint,
            this.tsBtnPrintCurrentPage,
            this.tsBtnPrintRawData,
            this.tsSeparator4,
            this.tsBtnExportHtml,
            this.tsBtnExportExcel,
            this.tsBtnExportPDF,
            this.tsBtnMail,
            this.tsSeparator2,
            this.tsBtnFitHeight,
            this.tsBtnFitWidth,
            this.tsSeparator1,
            this.tsLblZoom,
            this.tsTxtZoom,
            this.tsBtnZoomOut,
            this.tsBtnZoomIn,
            this.tsSeparator3,
            this.tsBtnFirstPage,
            this.tsBtnPreviousPage,
            this.tsLblPage,
            this.tsTxtPageNumber,
            this.tsBtnNextPage,
            this.tsBtnLastPage,
            this.tsBtnHelp,
            this.tsSeparator14,
            this.tsBtnRotatePage,
            this.tsTxtBoxFindText,
            this.tsBtnFindText,
            this.tsSeparator8});
            resources.ApplyResources(this.toolStripMenu, "toolStripMenu");
            this.toolStripMenu.Name = "toolStripMenu";
            this.helpProvider1.SetShowHelp(this.toolStripMenu, ((bool)(resources.GetObject("toolStripMenu.ShowHelp"))));
            // 
            // tsBtnOpenFile
            // 
            this.tsBtnOpenFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsBtnOpenFile.Image = global::ExPrD.Properties.Resources.folder_horizontal_open;
            resources.ApplyResources(this.tsBtnOpenFile, "tsBtnOpenFile");
            this.tsBtnOpenFile.Name = "tsBtnOpenFile";
            this.tsBtnOpenFile.Click += new System.EventHandler(this.tsBtnOpenFile_Click);
            // 
            // tsBtnSave
            // 
            this.tsBtnSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsBtnSave, "tsBtnSave");
            this.tsBtnSave.Image = global::ExPrD.Properties.Resources.disk;
            this.tsBtnSave.Name = "tsBtnSave";
            this.tsBtnSave.Click += new System.EventHandler(this.tsBtnSave_Click);
            // 
            // tsSeparator5
            // 
            this.tsSeparator5.Name = "tsSeparator5";
            resources.ApplyResources(this.tsSeparator5, "tsSeparator5");
            // 
            // tsBtnPrint
            // 
            this.tsBtnPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsBtnPrint, "tsBtnPrint");
            this.tsBtnPrint.Image = global::ExPrD.Properties.Resources.printer;
            this.tsBtnPrint.Name = "tsBtnPrint";
            this.tsBtnPrint.Click += new System.EventHandler(this.tsBtnPrint_Click);
            // 
            // tsBtnPrintCurrentPage
            // 
            this.tsBtnPrintCurrentPage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsBtnPrintCurrentPage, "tsBtnPrintCurrentPage");
            this.tsBtnPrintCurrentPage.Name = "tsBtnPrintCurrentPage";
            this.tsBtnPrintCurrentPage.Click += new System.EventHandler(this.tsBtnPrintCurrentPage_Click);
            // 
            // tsBtnPrintRawData
            // 
            this.tsBtnPrintRawData.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsBtnPrintRawData, "tsBtnPrintRawData");
            this.tsBtnPrintRawData.Name = "tsBtnPrintRawData";
            this.tsBtnPrintRawData.Click += new System.EventHandler(this.tsBtnPrintRawData_Click);
            // 
            // tsSeparator4
            // 
            this.tsSeparator4.Name = "tsSeparator4";
            resources.ApplyResources(this.tsSeparator4, "tsSeparator4");
            // 
            // tsBtnExportHtml
            // 
            this.tsBtnExportHtml.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsBtnExportHtml, "tsBtnExportHtml");
            this.tsBtnExportHtml.Image = global::ExPrD.Properties.Resources.document_php;
            this.tsBtnExportHtml.Name = "tsBtnExportHtml";
            this.tsBtnExportHtml.Click += new System.EventHandler(this.menuExportHTML_Click);
            // 
            // tsBtnExportExcel
            // 
            this.tsBtnExportExcel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsBtnExportExcel, "tsBtnExportExcel");
            this.tsBtnExportExcel.Image = global::ExPrD.Properties.Resources.document_excel;
            this.tsBtnExportExcel.Name = "tsBtnExportExcel";
            this.tsBtnExportExcel.Click += new System.EventHandler(this.menuExportExcel_Click);
            // 
            // tsBtnExportPDF
            // 
            this.tsBtnExportPDF.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsBtnExportPDF, "tsBtnExportPDF");
            this.tsBtnExportPDF.Image = global::ExPrD.Properties.Resources.document_pdf;
            this.tsBtnExportPDF.Name = "tsBtnExportPDF";
            this.tsBtnExportPDF.Click += new System.EventHandler(this.menuExportPDF_Click);
            // 
            // tsBtnMail
            // 
            this.tsBtnMail.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsBtnMail, "tsBtnMail");
            this.tsBtnMail.Image = global::ExPrD.Properties.Resources.mail_send;
            this.tsBtnMail.Name = "tsBtnMail";
            this.tsBtnMail.Click += new System.EventHandler(this.tsBtnMail_Click);
            // 
            // tsSeparator2
            // 
            this.tsSeparator2.Name = "tsSeparator2";
            resources.ApplyResources(this.tsSeparator2, "tsSeparator2");
            // 
            // tsBtnFitHeight
            // 
            this.tsBtnFitHeight.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsBtnFitHeight, "tsBtnFitHeight");
            this.tsBtnFitHeight.Name = "tsBtnFitHeight";
            this.tsBtnFitHeight.Click += new System.EventHandler(this.tsBtnFitHeight_Click);
            // 
            // tsBtnFitWidth
            // 
            this.tsBtnFitWidth.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsBtnFitWidth, "tsBtnFitWidth");
            this.tsBtnFitWidth.Name = "tsBtnFitWidth";
            this.tsBtnFitWidth.Click += new System.EventHandler(this.tsBtnFitWidth_Click);
            // 
            // tsSeparator1
            // 
            this.tsSeparator1.Name = "tsSeparator1";
            resources.ApplyResources(this.tsSeparator1, "tsSeparator1");
            // 
            // tsLblZoom
            // 
            resources.ApplyResources(this.tsLblZoom, "tsLblZoom");
            this.tsLblZoom.Name = "tsLblZoom";
            // 
            // tsTxtZoom
            // 
            resources.ApplyResources(this.tsTxtZoom, "tsTxtZoom");
            this.tsTxtZoom.Name = "tsTxtZoom";
            this.tsTxtZoom.Leave += new System.EventHandler(this.tsTxtZoom_Leave);
            this.tsTxtZoom.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tsTxtZoom_KeyDown);
            this.tsTxtZoom.TextBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.tsTxtZoom_MouseUp);
            // 
            // tsBtnZoomOut
            // 
            this.tsBtnZoomOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsBtnZoomOut, "tsBtnZoomOut");
            this.tsBtnZoomOut.Image = global::ExPrD.Properties.Resources.magnifier_zoom_out;
            this.tsBtnZoomOut.Name = "tsBtnZoomOut";
            this.tsBtnZoomOut.Click += new System.EventHandler(this.tsBtnZoomOut_Click);
            // 
            // tsBtnZoomIn
            // 
            this.tsBtnZoomIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsBtnZoomIn, "tsBtnZoomIn");
            this.tsBtnZoomIn.Image = global::ExPrD.Properties.Resources.magnifier_zoom_in;
            this.tsBtnZoomIn.Name = "tsBtnZoomIn";
            this.tsBtnZoomIn.Click += new System.EventHandler(this.tsBtnZoomIn_Click);
            // 
            // tsSeparator3
            // 
            this.tsSeparator3.Name = "tsSeparator3";
            resources.ApplyResources(this.tsSeparator3, "tsSeparator3");
            // 
            // tsBtnFirstPage
            // 
            this.tsBtnFirstPage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsBtnFirstPage, "tsBtnFirstPage");
            this.tsBtnFirstPage.Image = global::ExPrD.Properties.Resources.document_page;
            this.tsBtnFirstPage.Name = "tsBtnFirstPage";
            this.tsBtnFirstPage.Click += new System.EventHandler(this.tsBtnFirstPage_Click);
            // 
            // tsBtnPreviousPage
            // 
            this.tsBtnPreviousPage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsBtnPreviousPage, "tsBtnPreviousPage");
            this.tsBtnPreviousPage.Image = global::ExPrD.Properties.Resources.document_page_previous;
            this.tsBtnPreviousPage.Name = "tsBtnPreviousPage";
            this.tsBtnPreviousPage.Click += new System.EventHandler(this.tsBtnPreviousPage_Click);
            // 
            // tsLblPage
            // 
            resources.ApplyResources(this.tsLblPage, "tsLblPage");
            this.tsLblPage.Name = "tsLblPage";
            // 
            // tsTxtPageNumber
            // 
            resources.ApplyResources(this.tsTxtPageNumber, "tsTxtPageNumber");
            this.tsTxtPageNumber.Margin = new System.Windows.Forms.Padding(0, 3, 1, 3);
            this.tsTxtPageNumber.Name = "tsTxtPageNumber";
            this.tsTxtPageNumber.Leave += new System.EventHandler(this.tsTxtPageNumber_Validated);
            this.tsTxtPageNumber.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tsTxtPageNumber_KeyDown);
            this.tsTxtPageNumber.TextBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.tsTxtPageNumber_MouseUp);
            // 
            // tsBtnNextPage
            // 
            this.tsBtnNextPage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsBtnNextPage, "tsBtnNextPage");
            this.tsBtnNextPage.Image = global::ExPrD.Properties.Resources.document_page_next;
            this.tsBtnNextPage.Name = "tsBtnNextPage";
            this.tsBtnNextPage.Click += new System.EventHandler(this.tsBtnNextPage_Click);
            // 
            // tsBtnLastPage
            // 
            this.tsBtnLastPage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsBtnLastPage, "tsBtnLastPage");
            this.tsBtnLastPage.Image = global::ExPrD.Properties.Resources.document_page_last;
            this.tsBtnLastPage.Name = "tsBtnLastPage";
            this.tsBtnLastPage.Click += new System.EventHandler(this.tsBtnLastPage_Click);
            // 
            // tsBtnHelp
            // 
            this.tsBtnHelp.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsBtnHelp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsBtnHelp, "tsBtnHelp");
            this.tsBtnHelp.Name = "tsBtnHelp";
            this.tsBtnHelp.Click += new System.EventHandler(this.menuHelpHelp_Click);
            // 
            // tsSeparator14
            // 
            this.tsSeparator14.Name = "tsSeparator14";
            resources.ApplyResources(this.tsSeparator14, "tsSeparator14");
            // 
            // tsBtnRotatePage
            // 
            this.tsBtnRotatePage.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            resources.ApplyResources(this.tsBtnRotatePage, "tsBtnRotatePage");
            this.tsBtnRotatePage.Name = "tsBtnRotatePage";
            this.tsBtnRotatePage.Click += new System.EventHandler(this.tsBtnRotatePage_Click);
            // 
            // tsTxtBoxFindText
            // 
            resources.ApplyResources(this.tsTxtBoxFindText, "tsTxtBoxFindText");
            this.tsTxtBoxFindText.Name = "tsTxtBoxFindText";
            this.tsTxtBoxFindText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tsTxtBoxFindText_KeyDown);
            // 
            // tsBtnFindText
            // 
            this.tsBtnFindText.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsBtnFindText, "tsBtnFindText");
            this.tsBtnFindText.Image = global::ExPrD.Properties.Resources.document_search_result;
            this.tsBtnFindText.Name = "tsBtnFindText";
            this.tsBtnFindText.Click += new System.EventHandler(this.tsBtnFindText_Click);
            // 
            // tsSeparator8
            // 
            this.tsSeparator8.Name = "tsSeparator8";
            resources.ApplyResources(this.tsSeparator8, "tsSeparator8");
            // 
            // contextMenuEditor
            // 
            this.contextMenuEditor.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmEditorWordWrap,
            this.cmSeparator1,
            this.cmEditorFont,
            this.cmEditorFontBigger,
            this.cmEditorFontSmaller,
            this.cmSeparator2,
            this.cmEditorCut,
            this.cmEditorCopy,
            this.cmEditorPaste,
            this.cmSeparator3,
            this.cmEditorUndo,
            this.cmEditorRedo});
            this.contextMenuEditor.Name = "contextMenuEditor";
            this.helpProvider1.SetShowHelp(this.contextMenuEditor, ((bool)(resources.GetObject("contextMenuEditor.ShowHelp"))));
            resources.ApplyResources(this.contextMenuEditor, "contextMenuEditor");
            // 
            // cmEditorWordWrap
            // 
            this.cmEditorWordWrap.CheckOnClick = true;
            resources.ApplyResources(this.cmEditorWordWrap, "cmEditorWordWrap");
            this.cmEditorWordWrap.Name = "cmEditorWordWrap";
            this.cmEditorWordWrap.Click += new System.EventHandler(this.tsBtnEditorWordWrap_Click);
            // 
            // cmSeparator1
            // 
            this.cmSeparator1.Name = "cmSeparator1";
            resources.ApplyResources(this.cmSeparator1, "cmSeparator1");
            // 
            // cmEditorFont
            // 
            resources.ApplyResources(this.cmEditorFont, "cmEditorFont");
            this.cmEditorFont.Name = "cmEditorFont";
            this.cmEditorFont.Click += new System.EventHandler(this.tsEditorFont_Click);
            // 
            // cmEditorFontBigger
            // 
            resources.ApplyResources(this.cmEditorFontBigger, "cmEditorFontBigger");
            this.cmEditorFontBigger.Name = "cmEditorFontBigger";
            this.cmEditorFontBigger.Click += new System.EventHandler(this.cmEditorFontBigger_Click);
            // 
            // cmEditorFontSmaller
            // 
            resources.ApplyResources(this.cmEditorFontSmaller, "cmEditorFontSmaller");
            this.cmEditorFontSmaller.Name = "cmEditorFontSmaller";
            this.cmEditorFontSmaller.Click += new System.EventHandler(this.cmEditorFontSmaller_Click);
            // 
            // cmSeparator2
            // 
            this.cmSeparator2.Name = "cmSeparator2";
            resources.ApplyResources(this.cmSeparator2, "cmSeparator2");
            // 
            // cmEditorCut
            // 
            resources.ApplyResources(this.cmEditorCut, "cmEditorCut");
            this.cmEditorCut.Name = "cmEditorCut";
            this.cmEditorCut.Click += new System.EventHandler(this.tsEditorCut_Click);
            // 
            // cmEditorCopy
            // 
            this.cmEditorCopy.Name = "cmEditorCopy";
            resources.ApplyResources(this.cmEditorCopy, "cmEditorCopy");
            this.cmEditorCopy.Click += new System.EventHandler(this.tsEditorCopy_Click);
            // 
            // cmEditorPaste
            // 
            resources.ApplyResources(this.cmEditorPaste, "cmEditorPaste");
            this.cmEditorPaste.Name = "cmEditorPaste";
            this.cmEditorPaste.Click += new System.EventHandler(this.tsEditorPaste_Click);
            // 
            // cmSeparator3
            // 
            this.cmSeparator3.Name = "cmSeparator3";
            resources.ApplyResources(this.cmSeparator3, "cmSeparator3");
            // 
            // cmEditorUndo
            // 
            resources.ApplyResources(this.cmEditorUndo, "cmEditorUndo");
            this.cmEditorUndo.Name = "cmEditorUndo";
            this.cmEditorUndo.Click += new System.EventHandler(this.tsEditorUndo_Click);
            // 
            // cmEditorRedo
            // 
            resources.ApplyResources(this.cmEditorRedo, "cmEditorRedo");
            this.cmEditorRedo.Name = "cmEditorRedo";
            this.cmEditorRedo.Click += new System.EventHandler(this.tsBtnEditorRedo_Click);
            // 
            // openFileDlg
            // 
            resources.ApplyResources(this.openFileDlg, "openFileDlg");
            // 
            // fontDialog
            // 
            this.fontDialog.FontMustExist = true;
            this.fontDialog.ShowEffects = false;
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.DefaultExt = "txt";
            resources.ApplyResources(this.saveFileDialog, "saveFileDialog");
            // 
            // colorDialog
            // 
            this.colorDialog.AllowFullOpen = false;
            // 
            // helpProvider1
            // 
            resources.ApplyResources(this.helpProvider1, "helpProvider1");
            // 
            // panelEditor
            // 
            this.panelEditor.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.panelEditor.Controls.Add(this.exprdEditor);
            this.panelEditor.Controls.Add(this.statusStripEditor);
            resources.ApplyResources(this.panelEditor, "panelEditor");
            this.panelEditor.Name = "panelEditor";
            this.helpProvider1.SetShowHelp(this.panelEditor, ((bool)(resources.GetObject("panelEditor.ShowHelp"))));
            // 
            // exprdEditor
            // 
            resources.ApplyResources(this.exprdEditor, "exprdEditor");
            this.exprdEditor.BackColor = System.Drawing.Color.Transparent;
            this.exprdEditor.CaseSensitiveHighlighting = false;
            this.exprdEditor.EditorContextMenuStrip = this.contextMenuEditor;
            this.exprdEditor.EditorFont = new System.Drawing.Font("Courier New", 8.25F);
            this.exprdEditor.EnableSyntaxHighlighting = false;
            this.exprdEditor.Modified = false;
            this.exprdEditor.Name = "exprdEditor";
            this.exprdEditor.ReadOnly = false;
            this.helpProvider1.SetShowHelp(this.exprdEditor, ((bool)(resources.GetObject("exprdEditor.ShowHelp"))));
            this.exprdEditor.WordWrap = false;
            this.exprdEditor.EditorKeyDown += new ExprdEditor.EditorKeyDownEventHandler(this.exprdEditor_EditorKeyDown);
            // 
            // statusStripEditor
            // 
            this.statusStripEditor.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsEditorStatus1,
            this.tsEditorStatus2,
            this.tsEditorFileName});
            resources.ApplyResources(this.statusStripEditor, "statusStripEditor");
            this.statusStripEditor.Name = "statusStripEditor";
            this.helpProvider1.SetShowHelp(this.statusStripEditor, ((bool)(resources.GetObject("statusStripEditor.ShowHelp"))));
            // 
            // tsEditorStatus1
            // 
            resources.ApplyResources(this.tsEditorStatus1, "tsEditorStatus1");
            this.tsEditorStatus1.BackColor = System.Drawing.SystemColors.Control;
            this.tsEditorStatus1.Name = "tsEditorStatus1";
            // 
            // tsEditorStatus2
            // 
            resources.ApplyResources(this.tsEditorStatus2, "tsEditorStatus2");
            this.tsEditorStatus2.BackColor = System.Drawing.SystemColors.Control;
            this.tsEditorStatus2.IsLink = true;
            this.tsEditorStatus2.Name = "tsEditorStatus2";
            // 
            // tsEditorFileName
            // 
            this.tsEditorFileName.BackColor = System.Drawing.SystemColors.Control;
            this.tsEditorFileName.Name = "tsEditorFileName";
            resources.ApplyResources(this.tsEditorFileName, "tsEditorFileName");
            this.tsEditorFileName.Spring = true;
            // 
            // toolStripEditor
            // 
            this.toolStripEditor.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton19,
            this.toolStripButton20,
            this.tsEditorText2search,
            this.tsEditorSearchText,
            this.toolStripSeparator20,
            this.tsEditorUndo,
            this.tsEditorRedo,
            this.toolStripSeparator21,
            this.tsEditorCut,
            this.tsEditorCopy,
            this.tsEditorPaste,
            this.toolStripSeparator22,
            this.tsEditorFontFamily,
            this.tsEditorFontPlus,
            this.tsEditorFontMinus,
            this.toolStripSeparator23,
            this.tsEditorFontBold,
            this.toolStripSeparator24,
            this.tsEditorWordWrapping,
            this.tsEditorSyntaxHighlight,
            this.toolStripSeparator13,
            this.tsEditorExport});
            resources.ApplyResources(this.toolStripEditor, "toolStripEditor");
            this.toolStripEditor.Name = "toolStripEditor";
            this.helpProvider1.SetShowHelp(this.toolStripEditor, ((bool)(resources.GetObject("toolStripEditor.ShowHelp"))));
            this.toolStripEditor.KeyDown += new System.Windows.Forms.KeyEventHandler(this.toolStripEditor_KeyDown);
            // 
            // toolStripButton19
            // 
            this.toolStripButton19.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripButton19.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton19, "toolStripButton19");
            this.toolStripButton19.Name = "toolStripButton19";
            // 
            // toolStripButton20
            // 
            this.toolStripButton20.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            resources.ApplyResources(this.toolStripButton20, "toolStripButton20");
            this.toolStripButton20.Name = "toolStripButton20";
            // 
            // tsEditorText2search
            // 
            resources.ApplyResources(this.tsEditorText2search, "tsEditorText2search");
            this.tsEditorText2search.Name = "tsEditorText2search";
            // 
            // tsEditorSearchText
            // 
            this.tsEditorSearchText.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsEditorSearchText.Image = global::ExPrD.Properties.Resources.document_search_result;
            resources.ApplyResources(this.tsEditorSearchText, "tsEditorSearchText");
            this.tsEditorSearchText.Name = "tsEditorSearchText";
            this.tsEditorSearchText.Click += new System.EventHandler(this.tsEditorSearchText_Click);
            // 
            // toolStripSeparator20
            // 
            this.toolStripSeparator20.Name = "toolStripSeparator20";
            resources.ApplyResources(this.toolStripSeparator20, "toolStripSeparator20");
            // 
            // tsEditorUndo
            // 
            this.tsEditorUndo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsEditorUndo, "tsEditorUndo");
            this.tsEditorUndo.Name = "tsEditorUndo";
            this.tsEditorUndo.Click += new System.EventHandler(this.tsEditorUndo_Click);
            // 
            // tsEditorRedo
            // 
            this.tsEditorRedo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsEditorRedo, "tsEditorRedo");
            this.tsEditorRedo.Name = "tsEditorRedo";
            this.tsEditorRedo.Click += new System.EventHandler(this.tsBtnEditorRedo_Click);
            // 
            // toolStripSeparator21
            // 
            this.toolStripSeparator21.Name = "toolStripSeparator21";
            resources.ApplyResources(this.toolStripSeparator21, "toolStripSeparator21");
            // 
            // tsEditorCut
            // 
            this.tsEditorCut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsEditorCut, "tsEditorCut");
            this.tsEditorCut.Name = "tsEditorCut";
            this.tsEditorCut.Click += new System.EventHandler(this.tsEditorCut_Click);
            // 
            // tsEditorCopy
            // 
            this.tsEditorCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsEditorCopy, "tsEditorCopy");
            this.tsEditorCopy.Image = global::ExPrD.Properties.Resources.document_copy;
            this.tsEditorCopy.Name = "tsEditorCopy";
            this.tsEditorCopy.Click += new System.EventHandler(this.tsEditorCopy_Click);
            // 
            // tsEditorPaste
            // 
            this.tsEditorPaste.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsEditorPaste, "tsEditorPaste");
            this.tsEditorPaste.Image = global::ExPrD.Properties.Resources.clipboard_paste;
            this.tsEditorPaste.Name = "tsEditorPaste";
            this.tsEditorPaste.Click += new System.EventHandler(this.tsEditorPaste_Click);
            // 
            // toolStripSeparator22
            // 
            this.toolStripSeparator22.Name = "toolStripSeparator22";
            resources.ApplyResources(this.toolStripSeparator22, "toolStripSeparator22");
            // 
            // tsEditorFontFamily
            // 
            this.tsEditorFontFamily.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsEditorFontFamily.Image = global::ExPrD.Properties.Resources.edit_family;
            resources.ApplyResources(this.tsEditorFontFamily, "tsEditorFontFamily");
            this.tsEditorFontFamily.Name = "tsEditorFontFamily";
            this.tsEditorFontFamily.Click += new System.EventHandler(this.tsEditorFont_Click);
            // 
            // tsEditorFontPlus
            // 
            this.tsEditorFontPlus.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsEditorFontPlus.Image = global::ExPrD.Properties.Resources.edit_size_up;
            resources.ApplyResources(this.tsEditorFontPlus, "tsEditorFontPlus");
            this.tsEditorFontPlus.Name = "tsEditorFontPlus";
            this.tsEditorFontPlus.Click += new System.EventHandler(this.cmEditorFontBigger_Click);
            // 
            // tsEditorFontMinus
            // 
            this.tsEditorFontMinus.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsEditorFontMinus.Image = global::ExPrD.Properties.Resources.edit_size_down;
            resources.ApplyResources(this.tsEditorFontMinus, "tsEditorFontMinus");
            this.tsEditorFontMinus.Name = "tsEditorFontMinus";
            this.tsEditorFontMinus.Click += new System.EventHandler(this.cmEditorFontSmaller_Click);
            // 
            // toolStripSeparator23
            // 
            this.toolStripSeparator23.Name = "toolStripSeparator23";
            resources.ApplyResources(this.toolStripSeparator23, "toolStripSeparator23");
            // 
            // tsEditorFontBold
            // 
            this.tsEditorFontBold.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsEditorFontBold, "tsEditorFontBold");
            this.tsEditorFontBold.Image = global::ExPrD.Properties.Resources.edit_bold;
            this.tsEditorFontBold.Name = "tsEditorFontBold";
            // 
            // toolStripSeparator24
            // 
            this.toolStripSeparator24.Name = "toolStripSeparator24";
            resources.ApplyResources(this.toolStripSeparator24, "toolStripSeparator24");
            // 
            // tsEditorWordWrapping
            // 
            this.tsEditorWordWrapping.CheckOnClick = true;
            this.tsEditorWordWrapping.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsEditorWordWrapping.Image = global::ExPrD.Properties.Resources.edit_alignment_justify_distribute;
            resources.ApplyResources(this.tsEditorWordWrapping, "tsEditorWordWrapping");
            this.tsEditorWordWrapping.Name = "tsEditorWordWrapping";
            this.tsEditorWordWrapping.Click += new System.EventHandler(this.tsBtnEditorWordWrap_Click);
            // 
            // tsEditorSyntaxHighlight
            // 
            this.tsEditorSyntaxHighlight.CheckOnClick = true;
            this.tsEditorSyntaxHighlight.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsEditorSyntaxHighlight.Image = global::ExPrD.Properties.Resources.highlighter_text;
            resources.ApplyResources(this.tsEditorSyntaxHighlight, "tsEditorSyntaxHighlight");
            this.tsEditorSyntaxHighlight.Name = "tsEditorSyntaxHighlight";
            this.tsEditorSyntaxHighlight.Click += new System.EventHandler(this.tsBtnEditorSyntax_Click);
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            resources.ApplyResources(this.toolStripSeparator13, "toolStripSeparator13");
            // 
            // tsEditorExport
            // 
            this.tsEditorExport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsEditorExportHtml,
            this.tsEditorExportTxt});
            this.tsEditorExport.Image = global::ExPrD.Properties.Resources.gear;
            resources.ApplyResources(this.tsEditorExport, "tsEditorExport");
            this.tsEditorExport.Name = "tsEditorExport";
            // 
            // tsEditorExportHtml
            // 
            this.tsEditorExportHtml.Image = global::ExPrD.Properties.Resources.document_php;
            this.tsEditorExportHtml.Name = "tsEditorExportHtml";
            resources.ApplyResources(this.tsEditorExportHtml, "tsEditorExportHtml");
            this.tsEditorExportHtml.Click += new System.EventHandler(this.tsEditorExportHtml_Click);
            // 
            // tsEditorExportTxt
            // 
            this.tsEditorExportTxt.Image = global::ExPrD.Properties.Resources.document_text;
            this.tsEditorExportTxt.Name = "tsEditorExportTxt";
            resources.ApplyResources(this.tsEditorExportTxt, "tsEditorExportTxt");
            this.tsEditorExportTxt.Click += new System.EventHandler(this.tsEditorExportTxt_Click);
            // 
            // panelViewer
            // 
            this.panelViewer.Controls.Add(this.exprdViewControl);
            resources.ApplyResources(this.panelViewer, "panelViewer");
            this.panelViewer.Name = "panelViewer";
            this.helpProvider1.SetShowHelp(this.panelViewer, ((bool)(resources.GetObject("panelViewer.ShowHelp"))));
            // 
            // exprdViewControl
            // 
            this.exprdViewControl.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.exprdViewControl.CurrentPage = 0;
            resources.ApplyResources(this.exprdViewControl, "exprdViewControl");
            this.exprdViewControl.FileName = "";
            this.exprdViewControl.Name = "exprdViewControl";
            this.helpProvider1.SetShowHelp(this.exprdViewControl, ((bool)(resources.GetObject("exprdViewControl.ShowHelp"))));
            this.exprdViewControl.ShowMargins = false;
            this.exprdViewControl.UseDotPrinter = false;
            this.exprdViewControl.Zoom = 1D;
            this.exprdViewControl.ZoomChanged += new ExprdViewControl.ZoomChangedEventHandler(this.exprdViewControl_ZoomChanged);
            this.exprdViewControl.CurrentPageChanged += new ExprdViewControl.CurrentPageChangedEventHandler(this.exprdViewControl_CurrentPageChanged);
            this.exprdViewControl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.exprdViewControl_KeyDown);
            // 
            // tabPreview
            // 
            this.tabPreview.Controls.Add(this.panelViewer);
            this.tabPreview.Controls.Add(this.toolStripMenu);
            resources.ApplyResources(this.tabPreview, "tabPreview");
            this.tabPreview.Name = "tabPreview";
            this.helpProvider1.SetShowHelp(this.tabPreview, ((bool)(resources.GetObject("tabPreview.ShowHelp"))));
            this.tabPreview.UseVisualStyleBackColor = true;
            // 
            // tabEditor
            // 
            this.tabEditor.Controls.Add(this.panelEditor);
            this.tabEditor.Controls.Add(this.toolStripEditor);
            resources.ApplyResources(this.tabEditor, "tabEditor");
            this.tabEditor.Name = "tabEditor";
            this.helpProvider1.SetShowHelp(this.tabEditor, ((bool)(resources.GetObject("tabEditor.ShowHelp"))));
            this.tabEditor.UseVisualStyleBackColor = true;
            // 
            // tabTree
            // 
            this.tabTree.Controls.Add(this.exprdTreeControl1);
            resources.ApplyResources(this.tabTree, "tabTree");
            this.tabTree.Name = "tabTree";
            this.helpProvider1.SetShowHelp(this.tabTree, ((bool)(resources.GetObject("tabTree.ShowHelp"))));
            this.tabTree.UseVisualStyleBackColor = true;
            // 
            // exprdTreeControl1
            // 
            resources.ApplyResources(this.exprdTreeControl1, "exprdTreeControl1");
            this.exprdTreeControl1.Name = "exprdTreeControl1";
            this.exprdTreeControl1.XmlExportClick += new ExprdTreeControl.XmlExportClickHandler(this.exprdTreeControl1_OnXmlExportClick);
            // 
            // tabControlView
            // 
            this.tabControlView.Controls.Add(this.tabPreview);
            this.tabControlView.Controls.Add(this.tabEditor);
            this.tabControlView.Controls.Add(this.tabTree);
            resources.ApplyResources(this.tabControlView, "tabControlView");
            this.tabControlView.ImageList = this.imgListTabPages;
            this.tabControlView.Name = "tabControlView";
            this.tabControlView.SelectedIndex = 0;
            this.helpProvider1.SetShowHelp(this.tabControlView, ((bool)(resources.GetObject("tabControlView.ShowHelp"))));
            this.tabControlView.SelectedIndexChanged += new System.EventHandler(this.tabControlView_SelectedIndexChanged);
            // 
            // imgListTabPages
            // 
            this.imgListTabPages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgListTabPages.ImageStream")));
            this.imgListTabPages.TransparentColor = System.Drawing.Color.Transparent;
            this.imgListTabPages.Images.SetKeyName(0, "document.png");
            this.imgListTabPages.Images.SetKeyName(1, "database.png");
            this.imgListTabPages.Images.SetKeyName(2, "edit-signiture.png");
            // 
            // folderBrowseDlg
            // 
            this.folderBrowseDlg.RootFolder = System.Environment.SpecialFolder.MyComputer;
            // 
            // frmMain
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.Controls.Add(this.tabControlView);
            this.Controls.Add(this.menuStripMain);
            this.MainMenuStrip = this.menuStripMain;
            this.Name = "frmMain";
            this.helpProvider1.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.Shown += new System.EventHandler(this.frmMain_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.exprdViewControl_KeyDown);
            this.menuStripMain.ResumeLayout(false);
            this.menuStripMain.PerformLayout();
            this.toolStripMenu.ResumeLayout(false);
            this.toolStripMenu.PerformLayout();
            this.contextMenuEditor.ResumeLayout(false);
            this.panelEditor.ResumeLayout(false);
            this.panelEditor.PerformLayout();
            this.statusStripEditor.ResumeLayout(false);
            this.statusStripEditor.PerformLayout();
            this.toolStripEditor.ResumeLayout(false);
            this.toolStripEditor.PerformLayout();
            this.panelViewer.ResumeLayout(false);
            this.tabPreview.ResumeLayout(false);
            this.tabPreview.PerformLayout();
            this.tabEditor.ResumeLayout(false);
            this.tabEditor.PerformLayout();
            this.tabTree.ResumeLayout(false);
            this.tabControlView.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStripMain;
        private System.Windows.Forms.ToolStripMenuItem menuFile;
        private System.Windows.Forms.ToolStrip toolStripMenu;
        private System.Windows.Forms.ToolStripButton tsBtnFirstPage;
        private System.Windows.Forms.ToolStripButton tsBtnPreviousPage;
        private System.Windows.Forms.ToolStripButton tsBtnNextPage;
        private System.Windows.Forms.ToolStripButton tsBtnLastPage;
        private System.Windows.Forms.ToolStripSeparator tsSeparator1;
        private System.Windows.Forms.ToolStripButton tsBtnZoomIn;
        private System.Windows.Forms.ToolStripButton tsBtnZoomOut;
        private System.Windows.Forms.ToolStripButton tsBtnMail;
        private System.Windows.Forms.ToolStripButton tsBtnOpenFile;
        private System.Windows.Forms.ToolStripButton tsBtnSave;
        private System.Windows.Forms.ToolStripButton tsBtnPrint;
        private System.Windows.Forms.ToolStripSeparator tsSeparator2;
        private System.Windows.Forms.ToolStripButton tsBtnHelp;
        private System.Windows.Forms.ToolStripSeparator tsSeparator3;
        private System.Windows.Forms.ToolStripMenuItem menuOptions;
        private System.Windows.Forms.ToolStripMenuItem menuHelp;
        private System.Windows.Forms.ToolStripButton tsBtnExportHtml;
        private System.Windows.Forms.ToolStripLabel tsLblPage;
        private System.Windows.Forms.ToolStripTextBox tsTxtPageNumber;
        private System.Windows.Forms.ToolStripSeparator tsSeparator14;
        private System.Windows.Forms.OpenFileDialog openFileDlg;
        private System.Windows.Forms.ToolStripMenuItem menuFileOpen;
        private System.Windows.Forms.ToolStripMenuItem menuDebug;
        private System.Windows.Forms.ToolStripButton tsBtnFitWidth;
        private System.Windows.Forms.ToolStripButton tsBtnFitHeight;
        private System.Windows.Forms.ToolStripButton tsBtnPrintCurrentPage;
        private System.Windows.Forms.PrintDialog printDialog;
        private System.Windows.Forms.ToolStripButton tsBtnRotatePage;
        private System.Windows.Forms.ToolStripMenuItem menuFileClose;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem menuFileSaveAs;
        private System.Windows.Forms.ToolStripMenuItem menuFilePrint;
        private System.Windows.Forms.ToolStripMenuItem menuFilePrintActualPage;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem menuFileExit;
        private System.Windows.Forms.ToolStripMenuItem menuFileEmail;
        private System.Windows.Forms.ToolStripLabel tsLblZoom;
        private System.Windows.Forms.ToolStripTextBox tsTxtZoom;
        private System.Windows.Forms.ToolStripButton tsBtnExportPDF;
        private System.Windows.Forms.ToolStripMenuItem menuOptionsWordWrap;
        private System.Windows.Forms.ToolStripMenuItem menuOptionsFont;
        private System.Windows.Forms.FontDialog fontDialog;
        private System.Windows.Forms.ToolStripMenuItem menuOptionsPaperStyle;
        private System.Windows.Forms.ToolStripMenuItem menuOptionsPaperPortrait;
        private System.Windows.Forms.ToolStripMenuItem menuOptionsPaperLandscape;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.ToolStripMenuItem menuExport;
        private System.Windows.Forms.ToolStripMenuItem menuExportHTML;
        private System.Windows.Forms.ToolStripMenuItem menuExportPDF;
        private System.Windows.Forms.ToolStripTextBox tsTxtBoxFindText;
        private System.Windows.Forms.ToolStripButton tsBtnFindText;
        private System.Windows.Forms.ColorDialog colorDialog;
        private System.Windows.Forms.ToolStripMenuItem menuOptionsFocusColor;
        private System.Windows.Forms.ToolStripMenuItem menuHelpAbout;
        private System.Windows.Forms.ToolStripMenuItem menuHelpLicense;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem menuHelpHelp;
        private System.Windows.Forms.HelpProvider helpProvider1;
        private System.Windows.Forms.ToolStripSeparator tsSeparator4;
        private System.Windows.Forms.ToolStripMenuItem menuOptionsMailAsPDF;
        private System.Windows.Forms.FolderBrowserDialog folderBrowseDlg;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem menuExportMinorErrors;
        private System.Windows.Forms.ToolStripButton tsBtnPrintRawData;
        private System.Windows.Forms.ToolStripButton tsBtnExportExcel;
        private System.Windows.Forms.ToolStripMenuItem menuExportExcel;
        private System.Windows.Forms.Panel panelEditor;
        private System.Windows.Forms.ToolStripSeparator tsSeparator5;
        private ExprdViewControl exprdViewControl;
        private ExprdEditor exprdEditor;
        private System.Windows.Forms.ToolStripMenuItem menuOptionsReplaceDiacritics;
        private System.Windows.Forms.ToolStripSeparator tsSeparator8;
        private System.Windows.Forms.ToolStripMenuItem menuFilePrintRawData;
        private System.Windows.Forms.StatusStrip statusStripEditor;
        private System.Windows.Forms.ToolStripStatusLabel tsEditorStatus1;
        private System.Windows.Forms.ToolStripStatusLabel tsEditorStatus2;
        private System.Windows.Forms.ToolStripStatusLabel tsEditorFileName;
        private System.Windows.Forms.ContextMenuStrip contextMenuEditor;
        private System.Windows.Forms.ToolStripMenuItem cmEditorWordWrap;
        private System.Windows.Forms.ToolStripSeparator cmSeparator2;
        private System.Windows.Forms.ToolStripMenuItem cmEditorFont;
        private System.Windows.Forms.ToolStripMenuItem cmEditorFontBigger;
        private System.Windows.Forms.ToolStripMenuItem cmEditorFontSmaller;
        private System.Windows.Forms.ToolStripSeparator cmSeparator1;
        private System.Windows.Forms.ToolStripMenuItem cmEditorCut;
        private System.Windows.Forms.ToolStripMenuItem cmEditorCopy;
        private System.Windows.Forms.ToolStripMenuItem cmEditorPaste;
        private System.Windows.Forms.ToolStripSeparator cmSeparator3;
        private System.Windows.Forms.ToolStripMenuItem cmEditorUndo;
        private System.Windows.Forms.ToolStripMenuItem cmEditorRedo;
        private System.Windows.Forms.ToolStripMenuItem menuExportLog;
        private System.Windows.Forms.ToolStripSeparator tsSeparator12;
        private System.Windows.Forms.ToolStripMenuItem menuOptionsEnableTimeAnalysis;
        private System.Windows.Forms.ToolStripMenuItem menuFileRecentFiles;
        private System.Windows.Forms.ToolStripMenuItem menuFileRecent1;
        private System.Windows.Forms.ToolStripMenuItem menuFileRecent2;
        private System.Windows.Forms.ToolStripMenuItem menuFileRecent3;
        private System.Windows.Forms.ToolStripMenuItem menuFileRecent4;
        private System.Windows.Forms.ToolStripMenuItem menuFileRecent5;
        private System.Windows.Forms.ToolStripMenuItem menuFileRecent6;
        private System.Windows.Forms.ToolStripMenuItem menuFileRecent7;
        private System.Windows.Forms.ToolStripMenuItem menuFileRecent8;
        private System.Windows.Forms.ToolStripMenuItem menuFileRecent9;
        private System.Windows.Forms.ToolStripMenuItem menuFileRecent0;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem menuExportExcelHeuristic;
        private System.Windows.Forms.ToolStripMenuItem menuOptionsDefaultPrinter;
        private System.Windows.Forms.ToolStripSeparator tsSeparator13;
        private System.Windows.Forms.Panel panelViewer;
        private System.Windows.Forms.ToolStripMenuItem menuDeveloper;
        private System.Windows.Forms.ToolStripMenuItem menuDeveloperShowBorders;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem menuDeveloperPdfExtract;
        private System.Windows.Forms.ToolStripMenuItem menuDeveloperPdfInput;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripMenuItem menuDeveloperDebug;
        private System.Windows.Forms.ToolStripMenuItem menuFileSettings;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
        private System.Windows.Forms.ToolStripMenuItem menuExportAutoEncryptPdf;
        private System.Windows.Forms.ToolStripMenuItem menuExportAutoOpenPdf;
        private System.Windows.Forms.ToolStripMenuItem menuExportAutoOpenHtml;
        private System.Windows.Forms.ToolStripMenuItem menuOptionsEncoding;
        private System.Windows.Forms.ToolStripMenuItem menuOptionsEncodingWin1250;
        private System.Windows.Forms.ToolStripMenuItem menuOptionsEncodingUTF8;
        private System.Windows.Forms.ToolStripSeparator tsSeparatorEncoding;
        private System.Windows.Forms.ToolStripMenuItem menuOptionsAdvanced;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem menuDeveloperDataBinding;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private System.Windows.Forms.ToolStripMenuItem menuExportObjects;
        private System.Windows.Forms.ToolStripMenuItem menuExportAutoOpenXml;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
        private System.Windows.Forms.TabControl tabControlView;
        private System.Windows.Forms.TabPage tabPreview;
        private System.Windows.Forms.TabPage tabEditor;
        private System.Windows.Forms.ImageList imgListTabPages;
        private System.Windows.Forms.TabPage tabTree;
        private System.Windows.Forms.ToolStrip toolStripEditor;
        private System.Windows.Forms.ToolStripButton toolStripButton19;
        private System.Windows.Forms.ToolStripButton toolStripButton20;
        private System.Windows.Forms.ToolStripTextBox tsEditorText2search;
        private System.Windows.Forms.ToolStripButton tsEditorSearchText;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator20;
        private System.Windows.Forms.ToolStripButton tsEditorUndo;
        private System.Windows.Forms.ToolStripButton tsEditorRedo;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator21;
        private System.Windows.Forms.ToolStripButton tsEditorCut;
        private System.Windows.Forms.ToolStripButton tsEditorCopy;
        private System.Windows.Forms.ToolStripButton tsEditorPaste;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator22;
        private System.Windows.Forms.ToolStripButton tsEditorFontFamily;
        private System.Windows.Forms.ToolStripButton tsEditorFontPlus;
        private System.Windows.Forms.ToolStripButton tsEditorFontMinus;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator23;
        private System.Windows.Forms.ToolStripButton tsEditorFontBold;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator24;
        private System.Windows.Forms.ToolStripButton tsEditorWordWrapping;
        private System.Windows.Forms.ToolStripButton tsEditorSyntaxHighlight;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator13;
        private System.Windows.Forms.ToolStripDropDownButton tsEditorExport;
        private System.Windows.Forms.ToolStripMenuItem tsEditorExportHtml;
        private System.Windows.Forms.ToolStripMenuItem tsEditorExportTxt;
        private ExprdTreeControl exprdTreeControl1;
    }
}
