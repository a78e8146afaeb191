/*
 * Main window that opens a print file, parses it into pages and keeps three tabs in step: a page
 * preview, a text editor over the same input and a tree of parsed objects. Opening runs through
 * openFile, which assigns the file name to the view control, then refreshes the editor, the
 * toolbar state through fileLoaded, and the tree. A file given on the command line is remembered
 * by the constructor and opened later in frmMain_Shown, which can then export it and delete it.
 * Shared static state in Settings, ParseFileClass and ExportExcel is read and written from many
 * handlers, and several option handlers change that state and then reopen the current file so the
 * new values take effect.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Globalization;
using System.Threading;
using System.Drawing.Printing;

using ExPrint;
using ExPrD;

using ExPrD.GObjects;
using ExPrD.Properties;
using System.Drawing;
using System.ComponentModel;
using ExPrD.Parsing;
using ExPrD.PdfForms;
using ExPrD.Export;
using ExPrD.RecentFiles;
using ExPrD.Forms;
using log4net;
using System.Reflection;


namespace ExPrD {
    internal partial class frmMain : Form {
        /// <summary>
        /// One log4net logger for the whole class, named after frmMain; printPages writes its debug
        /// lines here, while most other diagnostics go through DebugClass instead.
        /// </summary>
        private static readonly ILog _log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Output path for an export asked for on the command line; the constructor sets it only
        /// when the input file exists, and frmMain_Shown exports when it is non-empty.
        /// </summary>
        string _outputFile = string.Empty;
        /// <summary>
        /// Command-line input file waiting to be opened; frmMain_Shown opens it once the window is
        /// visible and then resets it to empty.
        /// </summary>
        string _fileToOpen = string.Empty;
        /// <summary>
        /// Startup arguments; they are read again later for HideFileName, EnableSaveFile and the
        /// delete-file options, and the data-binding handler also writes to them.
        /// </summary>
        ExPrintArguments ea;
        /// <summary>
        /// Observer that keeps the ten recent-file menu items in step with RecentFilesClass; it is
        /// built in initRecentFilesHandling.
        /// </summary>
        MenuItemsObserver _observer;
        /// <summary>
        /// Export format from the command line; frmMain_Shown uses it and then sets it back to
        /// NoExport.
        /// </summary>
        ExportType _exportType = ExportType.NoExport;
        /// <summary>
        /// Result of the last preview search; tsBtnFindText_Click uses it to decide whether to
        /// select the search text again.
        /// </summary>
        bool _searchedTextFound = false;
        /// <summary>
        /// Result of the last editor search; on a hit, toolStripEditor_KeyDown moves focus back
        /// into the editor.
        /// </summary>
        bool _searchedTextFoundEditor;
        StreamWriter sw;

        /// <summary>
        /// Shared setup for the public constructor. The recent-files observer is attached here,
        /// before loadUserSettings loads the list, so the menu gets the loaded entries.
        /// Settings.FormMain and the defaults are set before any parsing can run, and the encoding
        /// menu and its separator start hidden.
        /// </summary>
        private frmMain() {
            InitializeComponent();
            // Mono sizes a ToolStripTextBox to its text, so the search boxes keep the width that
            // the designer gives them as their least one.
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            foreach (ToolStripTextBox box in new[] { tsTxtBoxFindText, tsEditorText2search }) {
                box.Control.MinimumSize = (System.Drawing.Size)resources.GetObject(box.Name + ".Size");
            }

            initRecentFilesHandling();

            Settings.FormMain = this;
            Settings.setDefaultSettings();
            _searchedTextFound = false;
            menuOptionsEncoding.Visible = tsSeparatorEncoding.Visible = false;
            frmWaiting.SetMainForm(this);
        }

        /// <summary>
        /// Hides the debug menu and disables three developer items. It is called from the
        /// constructor and again at the end of frmMain_Shown, so these items stay off after startup
        /// whatever ran in between.
        /// </summary>
        private void showHideDebugOptions() {
            menuDebug.Visible = false;
            menuDeveloperPdfExtract.Enabled = menuDeveloperPdfInput.Enabled = menuDeveloperDataBinding.Enabled = false;
        }

        //constructor of main form
        internal frmMain(ExPrintArguments exprintArgs)
            : this() {
            // The arguments are stored first because loadUserSettings, setShowMode and the
            // fileLoaded setter all read ea.
            ea = exprintArgs;
            // The toolbar starts in its no-file state, so the first open closes nothing.
            fileLoaded = false;
            loadUserSettings(ea);
            checkUserSettings(ea.UserSettings);
            tsLblPage.Text = "Strana:";
            refreshPageStatus();

            // The window is clamped to the screen working area so that a saved size larger than
            // the screen does not leave its edges off screen.
            if (SystemInformation.WorkingArea.Height < this.Height) {
                this.Height = SystemInformation.WorkingArea.Height;
            }

            if (SystemInformation.WorkingArea.Width < this.Width) {
                this.Width = SystemInformation.WorkingArea.Width;
            }

            this.Text = Settings.Title;

            menuExportExcel.Visible = tsBtnExportExcel.Visible = true;

            // Order matters: applyLicenseType sets editorEnabled from developer mode, and
            // setShowMode then sets it again, so the values assigned in setShowMode are the ones
            // that stay.
            showHideDebugOptions();

            applyLicenseType();

            setShowMode(ea.ProgramStartupShowMode);

            // The file is only remembered here and is opened in frmMain_Shown. Export type and
            // output path are taken only when the input file exists, so a missing file also means
            // no command-line export.
            if (ea.InputFilename != "" && File.Exists(ea.InputFilename)) {
                _fileToOpen = ea.InputFilename; //afterwards file will automatically open			
                _exportType = ea.ExportType;
                _outputFile = ea.OutputFilename;
            }
        }

        //load user specific settings about view
        private void loadUserSettings(ExPrintArguments ea) {
            menuExportMinorErrors.Checked = ExportSettings.ignoreMinorErrors;
            menuExportExcelHeuristic.Checked = ExportExcel.UseHeuristics;
            menuOptionsMailAsPDF.Checked = (Settings.mailAttachment == AttachmentType.attachmentPDF);
            menuOptionsWordWrap.Checked = ParseFileClass.useWordWrap;
            menuOptionsEnableTimeAnalysis.Checked = ParseFileClass.EnableTimeAnalysis;
            menuOptionsReplaceDiacritics.Checked = Settings.ReplaceDiacritic;
            exprdViewControl.HideFileName = ea.HideFileName;
            RecentFilesClass.GetInstance().LoadRecentFiles();
            printDialog.PrinterSettings.PrinterName = Settings.DefaultPrinterSettings.PrinterName;
            printDialog.PrinterSettings.PrinterName = Settings.PrintPrinterNameFromSettings;
            DebugClass.debugMessage("loadUserSettings");
        }

        //update status on toolbar
        private void refreshPageStatus() {
            tsTxtPageNumber.Text = exprdViewControl.CurrentPage.ToString();
        }

        /// <summary>
        /// Turns the editor and its toolbar on or off together. Turning it off also clears the
        /// editor text, so a disabled editor never keeps content from an earlier file.
        /// </summary>
        private bool editorEnabled {
            get { return exprdEditor.Enabled; }
            set {
                exprdEditor.Enabled = toolStripEditor.Enabled = value;
                if (!value) {
                    exprdEditor.ClearText();
                }

            }
        }

        /// <summary>
        /// The getter reads the saved ShowEditor setting, but the setter only drives editorEnabled
        /// and does not save anything; menuOptionsAdvanced writes the saved setting separately.
        /// </summary>
        private bool editorCanBeShown {
            get { return ExPrD.Properties.Settings.Default.ShowEditor; }
            set { editorEnabled = value; }
        }

        private ExPrintStartupMode currentView {
            get {
                if (tabControlView.SelectedTab == tabEditor) {
                    return ExPrintStartupMode.ShowEditor;
                } else if (tabControlView.SelectedTab == tabTree) {
                    return ExPrintStartupMode.ShowNodeTree;
                } else {
                    return ExPrintStartupMode.ShowPrintPreview;
                }
            }
            set {
                switch (value) {
                    case ExPrintStartupMode.ShowEditor:
                        tabControlView.SelectedTab = tabEditor;
                        break;
                    case ExPrintStartupMode.ShowNodeTree:
                        tabControlView.SelectedTab = tabTree;
                        break;
                    default:
                        tabControlView.SelectedTab = tabPreview;
                        break;
                }
            }
        }

        /// <summary>
        /// Called when the preview tab is chosen. It reparses only when the editor reports changes,
        /// and it clears Modified first so the same edits are not parsed twice. Defaults are reset
        /// before LoadLines so values from the earlier parse do not carry over, and the user
        /// settings found in the file are applied after the parse.
        /// </summary>
        private void parseChanges() {
            if (exprdEditor.Modified) {
                exprdEditor.Modified = false;
                DateTime tStart = System.DateTime.Now;
                string[] lines = exprdEditor.GetLines();
                Settings.setDefaultSettings();
                exprdViewControl.LoadLines(ref lines);
                checkUserSettings(Settings.UserSettingsFromFile);
                DateTime tEnd = System.DateTime.Now;
                DebugClass.debugMessage("Total time parsing changes: " + (tEnd - tStart).TotalSeconds.ToString() + "s");
            }
        }

        /// <summary>
        /// The getter reads tsBtnPrint.Enabled as the "a file is open" flag. Because the setter
        /// disables that button whenever Settings.ProgramRestricted is set, fileLoaded reads false
        /// in restricted mode even with a file open, and the handlers that reload only when
        /// fileLoaded is true then skip the reload.
        /// </summary>
        private bool fileLoaded {
            get { return this.tsBtnPrint.Enabled; }
            set {
                tsTxtBoxFindText.Enabled = tsBtnFindText.Enabled = tsLblZoom.Enabled = tsTxtZoom.Enabled = menuFileClose.Enabled = tsBtnFitWidth.Enabled = tsBtnFitHeight.Enabled = tsTxtPageNumber.Enabled = tsLblPage.Enabled = tsBtnZoomOut.Enabled = tsBtnZoomIn.Enabled = tsBtnPreviousPage.Enabled = tsBtnNextPage.Enabled = tsBtnLastPage.Enabled = tsBtnFirstPage.Enabled = value;

                // Save, Save As and editor export are turned off whenever the startup arguments
                // forbid saving. Otherwise they follow the same rule as the other output actions:
                // enabled only when a file is open and the program is not restricted.
                if (!ea.EnableSaveFile) {
                    tsBtnSave.Enabled = menuFileSaveAs.Enabled = tsEditorExport.Enabled = false;
                } else {
                    tsBtnSave.Enabled = menuFileSaveAs.Enabled = tsEditorExport.Enabled = !Settings.ProgramRestricted && value;
                }

                menuFileEmail.Enabled = tsBtnMail.Enabled = tsBtnExportPDF.Enabled = menuExportPDF.Enabled = menuExportHTML.Enabled = tsBtnExportHtml.Enabled = menuExportLog.Enabled = menuFilePrint.Enabled = tsBtnPrint.Enabled = menuFilePrintActualPage.Enabled = tsBtnPrintCurrentPage.Enabled = menuFilePrintRawData.Enabled = tsBtnPrintRawData.Enabled = menuExportExcel.Enabled = tsBtnExportExcel.Enabled = !Settings.ProgramRestricted && value;

                // If the editor is disabled while its tab is showing, the view switches back to
                // the preview so the user is not left on an unusable tab.
                if (!editorEnabled && tabControlView.SelectedTab == tabEditor) {
                    tabControlView.SelectedTab = tabPreview;
                }
                // The search box is cleared on both load and unload, so an old search term never
                // carries over to a newly opened file.
                tsTxtBoxFindText.Clear();

                // On unload the page box shows 0 and parser settings go back to defaults. On load,
                // the font and paper menus are enabled only for plain text without tags, because
                // those options only matter to plain text.
                if (!value) {
                    tsTxtPageNumber.Text = "0";
                    Settings.setDefaultSettings();
                } else {
                    menuOptionsFont.Enabled = menuOptionsPaperStyle.Enabled = ParseFileClass.textWithoutTags;
                    refreshPageStatus();
                }
            }
        }

        //exit application
        private void menuExit_Click(object sender, EventArgs e) {
            try {
                this.tsTxtPageNumber.Text = exprdViewControl.CurrentPage.ToString();
                exprdViewControl.FileName = string.Empty;
                this.tsEditorFileName.Text = string.Empty;
                Close();
            } catch (Exception ex) {
                Procedures.ShowError(ex.Message, MessageBoxButtons.OK);
            }
        }

        //apply user specified settings
        private void checkUserSettings(UserCustomSettings us) {

            this.WindowState = us.DefaultWindowState;
            this.Text = Settings.Title;

            switch (us.ZoomAction) {
                case ZoomActionOption.Manually: {
                        // A Zoom value of -1 means no manual zoom was given, so Manually mode with
                        // -1 leaves the current zoom as it is.
                        if (us.Zoom != -1) {
                            exprdViewControl.setZoomManually(us.Zoom);
                        }
                        break;
                    }
                case ZoomActionOption.ZoomToWidth: {
                        exprdViewControl.zoomFitWidth(true);
                        break;
                    }
                case ZoomActionOption.ZoomToHeight: {
                        exprdViewControl.zoomFitHeight(true);
                        break;
                    }
                case ZoomActionOption.None: {
                        break;
                    }
            }
            // The zoom box is refreshed after every branch, including None, so it always shows the
            // zoom the view control really uses.
            this.tsTxtZoom.Text = exprdViewControl.getZoomString();

            this.menuOptionsPaperLandscape.Checked = ParseFileClass.orientationLandscape;
            this.menuOptionsPaperPortrait.Checked = !ParseFileClass.orientationLandscape;

            exprdEditor.ReadOnly = us.EditorMode == ComponentMode.ReadOnly;

        }

        //main open-file routine
        private void openFile(string path) {
            //for debug purpose
            DateTime tStartOpenProcedure = System.DateTime.Now;
            if (!Settings.printerAvailable()) {
                Procedures.ShowWarning(Errors.printerUnavailable, MessageBoxButtons.OK);
                return;
            }
            try {
                this.Cursor = Cursors.WaitCursor;

                // Opening the file already shown counts as a reload; the comparison ignores case
                // because Windows paths do. For example, opening "A.PRN" while "a.prn" is shown is
                // a reload, so the current file is not closed first.
                Settings.reloadingFile = string.Equals(exprdViewControl.FileName, path, StringComparison.OrdinalIgnoreCase);

                // A different file replaces the open one only after menuFileClose_Click has
                // cleared the editor, the tree and the UI state; Refresh repaints before the new
                // parse starts.
                if (!Settings.reloadingFile && fileLoaded) {
                    menuFileClose_Click(new object(), new EventArgs());
                    this.Refresh();
                }

                //load new file
                beforeLoadFile();
                // Assigning FileName starts the load, since PagesCount is read right after to
                // decide whether it worked.
                exprdViewControl.FileName = path;
                DebugClass.debugMessage("ea.HideFileName:" + ea.HideFileName.ToString());
                if (!ea.HideFileName) {
                    tsEditorFileName.Text = path;
                } else {
                    tsEditorFileName.Text = string.Empty;
                }

                // Zero pages counts as a failed open, even without an exception, and the user gets
                // a warning.
                if (exprdViewControl.PagesCount > 0) {
                    // A new file always refreshes the UI. A reload refreshes it only when the view
                    // control reports that it really reloaded; otherwise the editor and tool
                    // buttons keep their current state.
                    if (!Settings.reloadingFile || Settings.reloadingFile && exprdViewControl.FileReloaded) {
                        checkUserSettings(Settings.UserSettingsFromFile);
                        loadFileIntoEditor();
                        // Undo and redo start disabled because the editor text was just replaced
                        // and there is nothing to undo yet.
                        tsEditorUndo.Enabled = tsEditorRedo.Enabled = false;
                        fileLoaded = true;

                        // Called directly so the page buttons and page box match the first page
                        // shown, even if the control raised no page-change event.
                        exprdViewControl_CurrentPageChanged(new object(), new EventArgs());
                        exprdViewControl.ScreenVisible = true;

                        if (tabControlView.SelectedTab == tabEditor) {
                            exprdEditor.Focus();
                        }
                    }
                } else {
                    fileLoaded = false;
                    Procedures.ShowWarning(string.Format(Errors.unableOpenFile, path), MessageBoxButtons.OK);
                }
                // afterLoadFile is also reached when the open failed without an exception, so the
                // tree tab is redrawn, here from empty data.
                afterLoadFile();
            } catch (Exception ex) {
                fileLoaded = false;
                DebugClass.debugError("Exception: ", ex);
                DebugClass.saveLogBinary(Constants.LOG_FILE);
                this.exprdViewControl.FileName = string.Empty;
                this.tsEditorFileName.Text = string.Empty;
                // The Yes answer to the error dialog sends the log file just saved together with
                // the exception message.
                if (Procedures.ShowError(string.Format(Errors.openFileError, path, ex.Message), MessageBoxButtons.YesNoCancel) == DialogResult.Yes) {
                    Procedures.sendErrorMail(path, Constants.LOG_FILE, ex.Message, this.Handle);
                }
                // The waiting form may still be running on its own thread after a failed parse; it
                // is stopped here, and it is cleaned up in finally even if stopping throws.
                try {
                    Procedures.StopWaitingThread();
                } catch (Exception exc) {
                    DebugClass.debugError("Abort waiting form from MAIN: ", exc);
                } finally {
                    Procedures.CleanWaitingThread();
                }
            } finally {
                this.Cursor = Cursors.Default;
            }

            // The measured time runs from the start of openFile, so it also includes any warning
            // or error dialogs the user had open.
            if (ParseFileClass.EnableTimeAnalysis) {
                //for debug purpose
                TimeSpan tTotalOpenProcedure = DateTime.Now - tStartOpenProcedure;
                DebugClass.debugMessage("Open file: " + tTotalOpenProcedure.TotalSeconds.ToString() + " s");
                // When the open took longer than ParseFileClass.MaxNormalParsingTime seconds, the
                // user may send the log with a slow-parsing mail.
                if (tTotalOpenProcedure.TotalSeconds > ParseFileClass.MaxNormalParsingTime) {
                    if (Procedures.ShowWarning(String.Format(Questions.maxParsingTimeOverFlow, tTotalOpenProcedure.TotalSeconds), MessageBoxButtons.YesNoCancel) == DialogResult.Yes) {
                        DebugClass.saveLogBinary(Constants.LOG_FILE);
                        Procedures.sendWarningMail(path, Constants.LOG_FILE, Errors.slowParsing, this.Handle);
                    }
                }
            }
        }

        //open new file event
        private void tsBtnOpenFile_Click(object sender, EventArgs e) {
            if (openFileDlg.ShowDialog(this) == DialogResult.OK) {
                // Refresh repaints the area the dialog covered before the possibly long parse
                // blocks the UI thread.
                this.Refresh();
                openFile(openFileDlg.FileName);
            }
        }

        private void tsBtnDebug_Click(object sender, EventArgs e) {
            exprdViewControl.showDebugMessages();
        }

        //previous page
        private void tsBtnPreviousPage_Click(object sender, EventArgs e) {
            exprdViewControl.previousPage();
        }

        //first page
        private void tsBtnFirstPage_Click(object sender, EventArgs e) {
            exprdViewControl.firstPage();
        }

        //next page
        private void tsBtnNextPage_Click(object sender, EventArgs e) {
            exprdViewControl.nextPage();
        }

        //last page
        private void tsBtnLastPage_Click(object sender, EventArgs e) {
            exprdViewControl.lastPage();
        }

        //indicates current page had been changed
        private void exprdViewControl_CurrentPageChanged(object sender, EventArgs e) {
            tsBtnLastPage.Enabled = tsBtnNextPage.Enabled = exprdViewControl.CurrentPage < exprdViewControl.PagesCount;
            tsBtnFirstPage.Enabled = tsBtnPreviousPage.Enabled = exprdViewControl.CurrentPage > 1;

            if (!tsTxtPageNumber.Text.Equals(exprdViewControl.CurrentPage.ToString())) {
                tsTxtPageNumber.Text = exprdViewControl.CurrentPage.ToString();
            }
        }

        //user entered new page number
        private void tsTxtPageNumber_Validated(object sender, EventArgs e) {
            if (!tsTxtPageNumber.Text.Equals(exprdViewControl.CurrentPage.ToString())) {
                if (tsTxtPageNumber.Text.Length > 0) {
                    try {
                        int p = Convert.ToInt32(tsTxtPageNumber.Text);
                        if (p <= 0 || p > exprdViewControl.PagesCount) {
                            Procedures.ShowWarning(Errors.pageOutOfRange, MessageBoxButtons.OK);
                            tsTxtPageNumber.Text = exprdViewControl.CurrentPage.ToString();
                        } else {
                            tsTxtPageNumber.Text = p.ToString();
                            exprdViewControl.goToPage(p);
                        }
                    } catch (Exception ex) {
                        DebugClass.debugMessage("Bad page number: \"" + tsTxtPageNumber.Text + "\"\n" + ex.Message);
                        Procedures.ShowError(Errors.inputNotNumber, MessageBoxButtons.OK);
                        tsTxtPageNumber.Text = exprdViewControl.CurrentPage.ToString();
                        tsTxtPageNumber.SelectAll();
                    }
                } else {
                    tsTxtPageNumber.Text = exprdViewControl.CurrentPage.ToString();
                }
            }
        }

        //indicates print button has been pressed
        private void tsBtnPrint_Click(object sender, EventArgs e) {
            this.printPages(true, false);
        }

        /// <summary>
        /// Sets what the print dialog offers. Raw printing allows no page choices at all. Normal
        /// printing always allows the current page, and allows selection and page ranges only when
        /// all pages are printed. The copy count comes from the user settings found in the file; a
        /// failure there is only logged so printing can go on.
        /// </summary>
        private void setPrintDialog(bool onlyCurrentPage) {
            printDialog.AllowSelection = printDialog.AllowSomePages = printDialog.AllowCurrentPage = !exprdViewControl.UseDotPrinter;
            if (!exprdViewControl.UseDotPrinter) {
                printDialog.AllowSelection = printDialog.AllowSomePages = !onlyCurrentPage;
            }
            try {
                printDialog.PrinterSettings.Copies = Settings.UserSettingsFromFile.PrintCopiesCount;
            } catch (Exception ex) {
                DebugClass.debugError("Set print copies", ex);
            }
            if ((printDialog.AllowSomePages) && (printDialog.PrinterSettings != null)) {
                printDialog.PrinterSettings.FromPage = 1;
            }
        }

        //main print routine
        internal void printPages(bool showPrintDialog, bool onlyCurrentPage) {
            bool printValid = false;
            Settings.printerPrinting = true;

            if (!exprdViewControl.UseDotPrinter) {
                if (onlyCurrentPage) {
                    printDialog.Document = exprdViewControl.getPrintDocumentCurrentPage();
                } else {
                    printDialog.Document = exprdViewControl.getPrintDocumentAllPages();
                }
            }
            _log.Debug(String.Format("Start printPages: showPrintDialog={0}, onlyCurrentPage={1}", showPrintDialog, onlyCurrentPage));
            Procedures.PreparePrinting(printDialog.Document, printDialog);
            if (showPrintDialog) {
                setPrintDialog(onlyCurrentPage);
                // The extended print dialog is used only when the Windows major version is exactly
                // 6.
                printDialog.UseEXDialog = (System.Environment.OSVersion.Version.Major == 6);
                if (printDialog.ShowDialog(this) == DialogResult.OK) {
                    _log.Debug(
                        String.Format("After showDialog: printRangs={0}, ",
                          printDialog.PrinterSettings.PrintRange) +
                        String.Format("fromPage={0}, ",
                          printDialog.PrinterSettings.FromPage) +
                        String.Format("toPage={0}",
                          printDialog.PrinterSettings.ToPage));
                    // AllPages and CurrentPage are accepted as they are. SomePages needs both
                    // bounds to be positive, From not greater than To, and neither bound above the
                    // ToPage of the attached document. For example, 3 to 2 is rejected. Any other
                    // range, such as Selection, is refused with an error.
                    switch (printDialog.PrinterSettings.PrintRange) {
                        case PrintRange.AllPages:
                        case PrintRange.CurrentPage:
                            printValid = true;
                            break;
                        case PrintRange.SomePages:
                            if (printDialog.PrinterSettings.FromPage <= 0 || printDialog.PrinterSettings.FromPage > printDialog.Document.PrinterSettings.ToPage || printDialog.PrinterSettings.ToPage <= 0 || printDialog.PrinterSettings.ToPage > printDialog.Document.PrinterSettings.ToPage || printDialog.PrinterSettings.FromPage > printDialog.PrinterSettings.ToPage) {
                                DebugClass.debugError("Bad range of printing: \"" + printDialog.PrinterSettings.FromPage.ToString() + " - " + printDialog.PrinterSettings.ToPage.ToString() + "\"");
                                Procedures.ShowError(Errors.badPrintRange, MessageBoxButtons.OK);
                            } else {
                                printValid = true;
                            }
                            break;
                        default:
                            DebugClass.debugError("PrintRange was set to : " + printDialog.PrinterSettings.PrintRange.ToString());
                            Procedures.ShowError(Errors.badPrintSettings, MessageBoxButtons.OK);
                            break;
                    }
                }
            } else {
                // Without a dialog the current printer settings are used as they are.
                printValid = true;
            }

            if (printValid) {
                // Margins are hidden during printing and the old value is restored afterwards, so
                // margin guides shown on screen never reach paper.
                bool oldShowMargins = exprdViewControl.ShowMargins;

                exprdViewControl.ShowMargins = false;
                if (printDialog.PrinterSettings.IsValid) {
                    printSelectedDocument();
                    // The printer settings are saved only after a print attempt on a valid
                    // printer. printSelectedDocument catches its own errors, so the settings are
                    // saved even when printing failed.
                    Settings.SavePrinterSettings(printDialog.PrinterSettings);
                } else {
                    string message = String.Format("Printer '{0}' invalid.", printDialog.PrinterSettings.PrinterName);
                    _log.Debug(message);
                    DebugClass.debugError("Printer invalid.");
                    Procedures.ShowError(Errors.printerInvalid, MessageBoxButtons.OK);
                }
                exprdViewControl.ShowMargins = oldShowMargins;
            }
            Settings.printerPrinting = false;
        }

        //user printing settings are OK, print all pages accordingly
        private void printSelectedDocument() {
            try {
                if (!exprdViewControl.UseDotPrinter) {
                    printDialog.Document.Print();
                } else {
                    bool printedOK = exprdViewControl.PrintRawInput(printDialog.PrinterSettings);
                    if (!printedOK) {
                        Procedures.ShowError(Errors.rawPrintFailed, MessageBoxButtons.OK);
                    }
                }
            } catch (Exception ex) {
                DebugClass.debugError("Print: ||", ex);
                Procedures.ShowError(Errors.printFailed, MessageBoxButtons.OK);
            }
        }

        //print only current page
        private void tsBtnPrintCurrentPage_Click(object sender, EventArgs e) {
            this.printPages(true, true);
        }

        //indicates rotation of current page should be done
        private void tsBtnRotatePage_Click(object sender, EventArgs e) {
            exprdViewControl.rotate();
        }

        /// <summary>
        /// Also the form's own KeyDown handler. Shared shortcuts run first, then page keys:
        /// PageDown, PageUp, End and Home. These act only while the matching toolbar button is
        /// enabled, so they stop at the first and last page. KeyCode ignores modifiers, so Ctrl
        /// with these keys turns pages too.
        /// </summary>
        private void exprdViewControl_KeyDown(object sender, KeyEventArgs e) {

            this.commonShortcuts_KeyDown(sender, e);

            switch (e.KeyCode) {
                case Keys.Next: {
                        if (tsBtnNextPage.Enabled) {
                            exprdViewControl.nextPage();
                            e.Handled = true;
                        }
                        break;
                    }
                case Keys.Prior: {
                        if (tsBtnPreviousPage.Enabled) {
                            exprdViewControl.previousPage();
                            e.Handled = true;
                        }
                        break;
                    }
                case Keys.End: {
                        if (tsBtnLastPage.Enabled) {
                            exprdViewControl.lastPage();
                        }
                        break;
                    }
                case Keys.Home: {
                        if (tsBtnFirstPage.Enabled) {
                            exprdViewControl.firstPage();
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Shortcut table shared by the preview, the form and the toolbar boxes. With Ctrl, + and -
        /// zoom, F1 and F2 fit width and height, F3 searches again, F/G/M focus the search, page
        /// and zoom boxes, R reloads and W closes. Without Ctrl, the arrows scroll, F3 searches or
        /// focuses an empty search box, and F5 reloads without asking.
        /// </summary>
        private void commonShortcuts_KeyDown(object sender, KeyEventArgs e) {
            if (e.Control) {
                switch (e.KeyCode) {
                    // These Ctrl combinations are matched only so that they do nothing in the
                    // preview.
                    case Keys.Divide:
                    case Keys.Separator:
                    case Keys.Decimal:
                    case Keys.E: {
                            break;
                        }
                    case Keys.Add: {
                            exprdViewControl.zoomIn();
                            e.Handled = true;
                            break;
                        }
                    case Keys.Oemplus: {
                            exprdViewControl.zoomIn();
                            e.Handled = true;
                            break;
                        }
                    case Keys.OemMinus: {
                            exprdViewControl.zoomOut();
                            e.Handled = true;
                            break;
                        }
                    case Keys.Subtract: {
                            exprdViewControl.zoomOut();
                            e.Handled = true;
                            break;
                        }
                    case Keys.F1: {
                            exprdViewControl.zoomFitWidth(false);
                            break;
                        }
                    case Keys.F2: {
                            exprdViewControl.zoomFitHeight(false);
                            break;
                        }
                    case Keys.F3: {
                            if (tsTxtBoxFindText.Text.Length > 0) {
                                tsBtnFindText_Click(new object(), new EventArgs());
                            }
                            break;
                        }
                    case Keys.D: {
                            exprdViewControl.Focus();
                            break;
                        }
                    case Keys.F: {
                            if (tsTxtBoxFindText.Enabled && tsTxtBoxFindText.Visible) {
                                tsTxtBoxFindText.Focus();
                            }
                            break;
                        }
                    case Keys.G: {
                            tsTxtPageNumber.SelectAll();
                            tsTxtPageNumber.Focus();
                            break;
                        }
                    case Keys.M: {
                            tsTxtZoom.Focus();
                            break;
                        }
                    case Keys.R: {
                            reloadFile();
                            break;
                        }
                    case Keys.Return: {
                            if (e.Alt) {
                                exprdViewControl.showDebugMessages();
                            }
                            break;
                        }
                    case Keys.W: {
                            this.menuExit_Click(new object(), new EventArgs());
                            break;
                        }
                }
            } else {
                switch (e.KeyCode) {
                    case Keys.Up: {
                            exprdViewControl.moveUp();
                            break;
                        }
                    case Keys.Down: {
                            exprdViewControl.moveDown();
                            break;
                        }
                    case Keys.Left: {
                            exprdViewControl.moveLeft();
                            break;
                        }
                    case Keys.Right: {
                            exprdViewControl.moveRight();
                            break;
                        }
                    case Keys.F3: {
                            if (tsTxtBoxFindText.Enabled && tsTxtBoxFindText.Visible) {
                                if (tsTxtBoxFindText.Text.Length == 0) {
                                    tsTxtBoxFindText.Focus();
                                } else {
                                    tsBtnFindText_Click(new object(), new EventArgs());
                                }
                            }
                            break;
                        }
                    case Keys.F5: {
                            // F5 sets DisableQuestionReloadFile before reloading, so this reload
                            // is not confirmed, unlike Ctrl+R.
                            Settings.DisableQuestionReloadFile = true;
                            reloadFile();
                            break;
                        }
                    default: {
                            if (e.KeyCode == Keys.OemQuestion) {
                                if (tsTxtBoxFindText.Enabled && tsTxtBoxFindText.Visible) {
                                    tsTxtBoxFindText.Focus();
                                }
                            }
                            break;
                        }
                }
            }
        }

        //common shortcuts processing
        private void tsTxtPageNumber_KeyDown(object sender, KeyEventArgs e) {
            if (e.Control) {
                commonShortcuts_KeyDown(sender, e);
            }

            switch (e.KeyCode) {
                case Keys.Return: {
                        this.tsTxtPageNumber_Validated(sender, e);
                        this.tsTxtPageNumber.SelectAll();
                        break;
                    }
                case Keys.Escape: {
                        this.tsTxtPageNumber.Text = exprdViewControl.CurrentPage.ToString();
                        break;
                    }
                default: {
                        if ((e.KeyCode < Keys.D0) || (e.KeyCode > Keys.D9)) {
                            DebugClass.debugMessage("Key pressed on tsTxtPageNumber: " + e.KeyData.ToString());
                        }
                        break;
                    }
            }
        }

        private void tsBtnZoomOut_Click(object sender, EventArgs e) {
            exprdViewControl.zoomOut();
        }

        private void tsBtnZoomIn_Click(object sender, EventArgs e) {
            exprdViewControl.zoomIn();
        }

        private void tsBtnFitWidth_Click(object sender, EventArgs e) {
            exprdViewControl.zoomFitWidth(false);
        }

        private void tsBtnFitHeight_Click(object sender, EventArgs e) {
            exprdViewControl.zoomFitHeight(false);
        }

        /// <summary>
        /// Clears the view, the editor and the file name, then sets fileLoaded to false, which
        /// disables the file actions and resets parser defaults. The tree is cleared in finally, so
        /// it is emptied even when one of the earlier steps throws.
        /// </summary>
        private void menuFileClose_Click(object sender, EventArgs e) {
            DebugClass.debugMessage("Close file \"" + exprdViewControl.FileName + "\".");
            try {
                exprdViewControl.FileName = string.Empty;
                this.tsEditorFileName.Text = string.Empty;
                exprdEditor.ClearAll();
                fileLoaded = false;
            } catch (Exception ex) {
                DebugClass.debugError(ex.Message);
                Procedures.ShowError(Errors.errorFileClose + "\n" + ex.Message, MessageBoxButtons.OK);
            } finally {
                exprdTreeControl1.ClearData();
            }
        }

        private void tsTxtPageNumber_MouseUp(object sender, MouseEventArgs e) {
            tsTxtPageNumber.SelectAll();
        }

        /// <summary>
        /// Escape is reported as handled at form level, so base command-key processing never sees
        /// it.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
            if (keyData == Keys.Escape) {
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Mails the current file under its bare file name; Settings.mailAttachment decides whether
        /// a PDF or the raw file is attached. The wait cursor is reset after the try, so it is
        /// restored on both success and failure.
        /// </summary>
        private void tsBtnMail_Click(object sender, EventArgs e) {
            this.Cursor = Cursors.WaitCursor;
            try {
                Procedures.sendMail(Path.GetFileName(exprdViewControl.FileName), this.Handle, Settings.mailAttachment, true);
            } catch (Exception ex) {
                Procedures.ShowError(string.Format(Errors.emailFailed, ex.Message), MessageBoxButtons.OK);
            }
            this.Cursor = Cursors.Default;
        }

        private void tsTxtZoom_MouseUp(object sender, MouseEventArgs e) {
            tsTxtZoom.SelectAll();
        }

        /// <summary>
        /// Ctrl combinations go to the shared shortcuts; Return applies the typed zoom through
        /// tsTxtZoom_Leave, and Escape shows the current zoom again.
        /// </summary>
        private void tsTxtZoom_KeyDown(object sender, KeyEventArgs e) {
            if (e.Control) {
                commonShortcuts_KeyDown(sender, e);
            }

            switch (e.KeyCode) {
                case Keys.Return: {
                        tsTxtZoom_Leave(sender, new EventArgs());
                        break;
                    }
                case Keys.Escape: {
                        tsTxtZoom.Text = exprdViewControl.getZoomString();
                        break;
                    }
                default: {
                        if (e.KeyCode < Keys.D0 || e.KeyCode > Keys.D9) {
                            DebugClass.debugMessage("Key pressed on tsTxtZoom: " + e.KeyData.ToString());
                            if (e.Control || e.Alt || e.KeyCode < Keys.A || e.KeyCode > Keys.Z) {
                                e.SuppressKeyPress = false;
                            } else {
                                e.SuppressKeyPress = true;
                            }
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Applies a typed zoom when the text differs from the current zoom. A percent sign is
        /// stripped and the number divided by 100: "150%" gives 1.5 and "50" gives 0.5. The number
        /// is parsed in the current culture's format. Zero or negative values warn, text that is
        /// not a number shows an error, and an empty box just shows the current zoom again.
        /// </summary>
        private void tsTxtZoom_Leave(object sender, EventArgs e) {
            if (!tsTxtZoom.Text.Equals(exprdViewControl.getZoomString())) {
                if (tsTxtZoom.Text.Length > 0) {
                    try {
                        double newZoom = Convert.ToDouble(tsTxtZoom.Text.Replace("%", ""));
                        newZoom = newZoom / 100;
                        if (newZoom <= 0) {
                            Procedures.ShowWarning(Errors.zoomOutOfRange, MessageBoxButtons.OK);
                            tsTxtZoom.Text = exprdViewControl.getZoomString();
                        } else {
                            exprdViewControl.setZoomManually(newZoom);
                        }
                        tsTxtZoom.SelectAll();
                    } catch (Exception ex) {
                        DebugClass.debugMessage("Bad Zoom value: \"" + tsTxtZoom.Text + "\"\n" + ex.Message);
                        Procedures.ShowError(Errors.inputNotNumber, MessageBoxButtons.OK);
                        tsTxtZoom.Text = exprdViewControl.getZoomString();
                        tsTxtZoom.SelectAll();
                    }
                } else {
                    tsTxtZoom.Text = exprdViewControl.getZoomString();
                }
            }
        }

        private void exprdViewControl_ZoomChanged(object sender, EventArgs e) {
            tsTxtZoom.Text = exprdViewControl.getZoomString();
        }

        /// <summary>
        /// Runs once the window is visible. The three controls are stored on BaseGO here, before
        /// the command-line file is opened, so parsed objects can reach them while the file loads.
        /// The command-line file is opened with the startup arguments' settings and the current
        /// window state, so checkUserSettings does not change the window state.
        /// </summary>
        private void frmMain_Shown(object sender, EventArgs e) {
            tabControlView.Padding = new System.Drawing.Point(15, 3);
            tabEditor.ImageIndex = 2;
            tabPreview.ImageIndex = 0;
            tabTree.ImageIndex = 1;
            BaseGO.ExPrDViewControl = exprdViewControl;
            BaseGO.ExPrDEditor = this.exprdEditor;
            BaseGO.ExPrDTreeControl = this.exprdTreeControl1;
            tsBtnPrintCurrentPage.Visible = ExPrD.Properties.Settings.Default.ShowPrintCurrent;
            tsBtnPrintRawData.Visible = ExPrD.Properties.Settings.Default.ShowPrintRAW;
            if (!_fileToOpen.Equals(string.Empty)) {
                Settings.UserSettingsFromFile = ea.UserSettings;
                Settings.UserSettingsFromFile.DefaultWindowState = this.WindowState;
                this.openFileDlg.FileName = Path.GetFullPath(_fileToOpen);
                this.openFile(this.openFileDlg.FileName);
                _fileToOpen = string.Empty;
                // DeleteAfterLoad removes the input file right after it was opened, whether or not
                // the open worked.
                if (ea.DeleteFileFlag == DeleteFileOption.DeleteAfterLoad) {
                    Procedures.DeleteInputFile(this.openFileDlg.FileName);
                }
            }

            // A command-line export runs after the open and is refused in restricted mode. It gets
            // fresh arguments built from the loaded file name, export type and output path; the
            // meaning of the true passed to ExportFileOnly.export is not shown here.
            if (_outputFile != string.Empty) {
                if (Settings.ProgramRestricted) {
                    Procedures.ShowWarning(Errors.programOutOfDate, MessageBoxButtons.OK);
                } else {
                    this.Cursor = Cursors.WaitCursor;

                    ExPrintArguments localEA = new ExPrintArguments();

                    localEA.InputFilename = exprdViewControl.FileName;
                    localEA.ExportType = _exportType;
                    localEA.OutputFilename = _outputFile;

                    ExportFileOnly.export(localEA, true);
                    this.Cursor = Cursors.Default;
                }
            }

            // The export type is reset so later actions are not treated as a command-line export.
            _exportType = ExportType.NoExport;

            showHideDebugOptions();

            DebugClass.debugMessage("Current UI: " + Thread.CurrentThread.CurrentUICulture.DisplayName);

        }

        private void menuOptionsReplaceDiacritics_Click(object sender, EventArgs e) {
            Settings.ReplaceDiacritic = menuOptionsReplaceDiacritics.Checked;
        }

        /// <summary>
        /// The wrap option only changes how the file is parsed, so an open file is reloaded for it
        /// to take effect.
        /// </summary>
        private void menuOptionsWordWrap_Click(object sender, EventArgs e) {
            exprdViewControl.WordWrap = menuOptionsWordWrap.Checked;
            if (fileLoaded) {
                reloadFile();
            }
        }

        /// <summary>
        /// The font dialog starts from the parser's default font. A new font is stored as the parse
        /// default, and for an open file it triggers a reload with adjustLPI set only for that
        /// reload.
        /// </summary>
        private void menuOptionsFont_Click(object sender, EventArgs e) {
            fontDialog.Font = AppCache.Instance.GetFont(ParseFileClass.defaultFontFamily, ParseFileClass.defaultFontSize);
            if (fontDialog.ShowDialog(this) == DialogResult.OK) {
                ParseFileClass.defaultFontFamily = fontDialog.Font.Name;
                ParseFileClass.defaultFontSize = fontDialog.Font.Size;
                if (fileLoaded) {
                    Settings.adjustLPI = true;
                    reloadFile();
                    Settings.adjustLPI = false;
                }
            }
        }

        /// <summary>
        /// Reopens the current file by calling openFile with the same name, which takes the reload
        /// branch there.
        /// </summary>
        private void reloadFile() {
            this.openFile(this.exprdViewControl.FileName);
        }

        /// <summary>
        /// CheckOnClick has already toggled Checked when this runs. Clicking the unchecked Portrait
        /// while Landscape is checked leaves both checked, so Landscape is unchecked and the file
        /// is reloaded with userChangedOrientation set. Clicking the already checked Portrait
        /// leaves neither checked, so Landscape is checked again and the orientation becomes
        /// landscape.
        /// </summary>
        private void menuOptionsPaperPortrait_Click(object sender, EventArgs e) {
            ParseFileClass.orientationLandscape = !menuOptionsPaperPortrait.Checked;
            if (menuOptionsPaperPortrait.Checked && menuOptionsPaperLandscape.Checked) {
                menuOptionsPaperLandscape.Checked = false;
                Settings.userChangedOrientation = true;
                reloadFile();
                Settings.userChangedOrientation = false;
            } else if (!menuOptionsPaperPortrait.Checked && !menuOptionsPaperLandscape.Checked) {
                menuOptionsPaperLandscape.Checked = true;
                reloadFile();
            }
        }

        /// <summary>
        /// Mirror of the portrait handler: selecting Landscape clears Portrait and reloads with
        /// userChangedOrientation set. Clicking the checked Landscape turns the orientation back to
        /// portrait and reloads.
        /// </summary>
        private void menuOptionsPaperLandscape_Click(object sender, EventArgs e) {
            ParseFileClass.orientationLandscape = menuOptionsPaperLandscape.Checked;
            if (menuOptionsPaperLandscape.Checked && menuOptionsPaperPortrait.Checked) {
                menuOptionsPaperPortrait.Checked = false;
                Settings.userChangedOrientation = true;
                reloadFile();
                Settings.userChangedOrientation = false;
            } else if (!menuOptionsPaperLandscape.Checked && !menuOptionsPaperPortrait.Checked) {
                menuOptionsPaperPortrait.Checked = true;
                reloadFile();
            }
        }

        /// <summary>
        /// Saves the loaded text through Procedures.saveTextFile under a name chosen in the save
        /// dialog; an empty extension keeps the original file name.
        /// </summary>
        private void tsBtnSave_Click(object sender, EventArgs e) {
            saveFileDialog.Filter = Constants.saveFileFilter;
            if (getExportFileName(string.Empty)) {
                Procedures.saveTextFile(saveFileDialog.FileName);
            }
        }

        /// <summary>
        /// Fills the save dialog with the open file's name, changed to the given extension, and
        /// returns true on OK; callers then read saveFileDialog.FileName. "report.prn" with ".pdf"
        /// becomes "report.pdf", "report.pdf" is left as it is, and a name without a dot keeps no
        /// extension.
        /// </summary>
        private bool getExportFileName(string extension) {
            int lastDotPos = -1;

            string selFileName = Path.GetFileName(exprdViewControl.FileName);
            if (extension != string.Empty) {
                lastDotPos = selFileName.LastIndexOf(".");
                if (lastDotPos != -1 && selFileName.Substring(lastDotPos) != extension) {
                    selFileName = selFileName.Remove(lastDotPos) + extension;
                }
            }

            saveFileDialog.FileName = selFileName;
            return saveFileDialog.ShowDialog(this) == DialogResult.OK;
        }

        /// <summary>
        /// On a miss the search text is selected so the user can type over it at once.
        /// </summary>
        private void tsBtnFindText_Click(object sender, EventArgs e) {
            if (tsTxtBoxFindText.TextLength > 0) {
                _searchedTextFound = exprdViewControl.FindText(tsTxtBoxFindText.Text);
                if (!_searchedTextFound) {
                    tsTxtBoxFindText.SelectAll();
                }
            }
        }

        /// <summary>
        /// Return and F3 search; Escape clears both the search box and the highlights in the
        /// preview.
        /// </summary>
        private void tsTxtBoxFindText_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.F3) {
                tsBtnFindText_Click(sender, e);
            } else if (e.KeyCode == Keys.Escape) {
                tsTxtBoxFindText.Clear();
                exprdViewControl.ClearSearching();
            }
        }

        /// <summary>
        /// The color dialog starts from the color in Settings.colorFocus, and a chosen color goes
        /// to the view control's FocusColor.
        /// </summary>
        private void menuOptionsFocusColor_Click(object sender, EventArgs e) {
            colorDialog.Color = Settings.colorFocus;
            if (colorDialog.ShowDialog(this) == DialogResult.OK) {
                exprdViewControl.FocusColor = colorDialog.Color;
            }
        }

        private void menuHelpAbout_Click(object sender, EventArgs e) {
            frmAboutBox aboutBox = new frmAboutBox();
            aboutBox.ShowDialog(this);
        }

        /// <summary>
        /// The folder dialog starts at an "ExPrint Export" folder in the user profile. After a
        /// successful export, index.html in the chosen folder is opened with its associated
        /// program, either at once when the auto-open option is set or after the user confirms.
        /// </summary>
        private void menuExportHTML_Click(object sender, EventArgs e) {
            folderBrowseDlg.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) + "/ExPrint Export/";
            if (folderBrowseDlg.ShowDialog(this) == DialogResult.OK) {
                this.Refresh();
                ExportResult result = exprdViewControl.SaveHtml(folderBrowseDlg.SelectedPath);
                if (result == ExportResult.RESULT_OK) {
                    if (Settings.HtmlExportAutoOpen || Procedures.ShowQuestion(Questions.openExportedHtml, MessageBoxButtons.YesNoCancel) == DialogResult.Yes) {
                        Procedures.OpenFile(folderBrowseDlg.SelectedPath + "/index.html");
                    }
                }
            }
        }

        /// <summary>
        /// When an export password is set, a PDF is written only if auto-encrypt is on or the user
        /// agrees to create an encrypted file. After success the file is opened at once or after
        /// confirmation, depending on PdfExportAutoOpenFile.
        /// </summary>
        private void menuExportPDF_Click(object sender, EventArgs e) {
            saveFileDialog.Filter = Constants.savePdfFileFilter;
            if (getExportFileName(".pdf")) {
                //ukladat
                if (!ExPrD.Export.ExportSettings.PdfPasswordIsSet || Settings.PdfExportAutoEncrypt || Procedures.ShowQuestion(Questions.PdfFileEncryptedContinue, MessageBoxButtons.YesNoCancel) == DialogResult.Yes) {
                    ExportResult result = exprdViewControl.SavePdf(saveFileDialog.FileName);
                    if (result == ExportResult.RESULT_OK) {
                        if (Settings.PdfExportAutoOpenFile || Procedures.ShowQuestion(Questions.openExportedPDF, MessageBoxButtons.YesNoCancel) == DialogResult.Yes) {
                            Procedures.OpenFile(saveFileDialog.FileName);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The license dialog is opened only when Settings.LicenseItemFromDB is not null; otherwise
        /// an error is shown.
        /// </summary>
        private void menuHelpLicense_Click(object sender, EventArgs e) {
            if (Settings.LicenseItemFromDB == null) {
                DebugClass.debugMessage("[Dialog License] License from DB is null.");
                Procedures.ShowError(Errors.BadLicenseType, MessageBoxButtons.OK);
            } else {
                ExPrD.frmLicense license = new frmLicense();
                license.ShowDialog(this);
            }
        }

        private void menuHelpHelp_Click(object sender, EventArgs e) {
            Help.ShowHelp(this, "ExPrint.chm");
        }

        /// <summary>
        /// Any attachments already on Settings.mailMessage are removed before the attachment type
        /// changes, so the next mail is built with the new type.
        /// </summary>
        private void menuOptionsMailAsPDF_Click(object sender, EventArgs e) {
            if (Settings.mailMessage != null) {
                Settings.mailMessage.ClearAttachments();
            }
            if (menuOptionsMailAsPDF.Checked) {
                Settings.mailAttachment = AttachmentType.attachmentPDF;
            } else {
                Settings.mailAttachment = AttachmentType.attachmentXPR;
            }
        }

        private void menuExportMinorErrors_Click(object sender, EventArgs e) {
            ExportSettings.ignoreMinorErrors = menuExportMinorErrors.Checked;
        }

        /// <summary>
        /// Saves the settings and the recent-file list, closes the Excel exporter when it exists,
        /// and for DeleteOnExit deletes the file named in ea.DataBindingCreatedFile, which the
        /// data-binding handler sets.
        /// </summary>
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e) {
            Settings.SaveSettings();
            RecentFilesClass.GetInstance().SaveRecentFiles();
            if (ExportExcel.ExportExcelClass != null) {
                ExportExcel.ExportExcelClass.CloseExcel();
            }

            if (ea.DeleteFileFlag == DeleteFileOption.DeleteOnExit) {
                Procedures.DeleteInputFile(ea.DataBindingCreatedFile);
            }
        }

        /// <summary>
        /// Raw mode is on only for this one print: printPages then keeps the existing document,
        /// limits the dialog to all pages and sends the data through PrintRawInput. The flag is
        /// turned off again afterwards.
        /// </summary>
        private void tsBtnPrintRawData_Click(object sender, EventArgs e) {
            exprdViewControl.UseDotPrinter = true;
            printPages(true, false);
            exprdViewControl.UseDotPrinter = false;
        }

        /// <summary>
        /// Without an Excel mapping and with heuristics off, the user is asked whether to export
        /// with heuristics. A Yes turns heuristics on for this export only and then off again, menu
        /// check included. Otherwise the export runs as it is.
        /// </summary>
        private void menuExportExcel_Click(object sender, EventArgs e) {
            if (!Settings.exportExcelAvailable && !ExportExcel.UseHeuristics) {
                if (Procedures.ShowQuestion(Questions.emptyExcelMapping, MessageBoxButtons.YesNoCancel) == DialogResult.Yes) {
                    menuExportExcelHeuristic.Checked = ExportExcel.UseHeuristics = true;
                    exprdViewControl.ExportToExcel();
                    menuExportExcelHeuristic.Checked = ExportExcel.UseHeuristics = false;
                }
            } else {
                exprdViewControl.ExportToExcel();
            }
        }

        /// <summary>
        /// Loads the shared input text into the editor. Highlighting is off by default. For tagged
        /// input the editor is disabled while it is highlighted and then scrolled to the top.
        /// Modified is cleared at the end so parseChanges does not reparse text that was just
        /// loaded.
        /// </summary>
        private void loadFileIntoEditor() {
            exprdEditor.ClearText();
            exprdEditor.EnableSyntaxHighlighting = tsEditorSyntaxHighlight.Checked = false;
            exprdEditor.LoadLines(ref Constants.inputFileText);
            if (!ParseFileClass.textWithoutTags) {
                exprdEditor.Enabled = false;
                exprdEditor.SyntaxHighlight();
                exprdEditor.Enabled = true;
                exprdEditor.ScrollToBegin();
            }
            exprdEditor.Modified = false;
        }

        /// <summary>
        /// Changing the font clears the editor's undo history; the wait cursor covers the
        /// re-render.
        /// </summary>
        private void tsEditorFont_Click(object sender, EventArgs e) {
            this.fontDialog.Font = exprdEditor.EditorFont;
            if (this.fontDialog.ShowDialog(this) == DialogResult.OK) {
                this.Cursor = Cursors.WaitCursor;
                exprdEditor.EditorFont = this.fontDialog.Font;
                exprdEditor.ClearUndo();
                this.Cursor = Cursors.Default;
                exprdEditor.Focus();
            }
        }

        /// <summary>
        /// After each undo or redo, both toolbar and context-menu buttons are set from CanUndo and
        /// CanRedo, so the two menus always agree.
        /// </summary>
        private void tsEditorUndo_Click(object sender, EventArgs e) {
            exprdEditor.Undo();
            tsEditorUndo.Enabled = cmEditorUndo.Enabled = exprdEditor.CanUndo;
            tsEditorRedo.Enabled = cmEditorRedo.Enabled = exprdEditor.CanRedo;
        }

        /// <summary>
        /// Shared by the context-menu and toolbar wrap items. The sender is identified by comparing
        /// hash codes, and the clicked item's check state is copied to the editor and to the other
        /// item so both stay in step.
        /// </summary>
        private void tsBtnEditorWordWrap_Click(object sender, EventArgs e) {
            if (cmEditorWordWrap.GetHashCode() == sender.GetHashCode()) {
                exprdEditor.WordWrap = tsEditorWordWrapping.Checked = cmEditorWordWrap.Checked;
            } else if (tsEditorWordWrapping.GetHashCode() == sender.GetHashCode()) {
                exprdEditor.WordWrap = cmEditorWordWrap.Checked = tsEditorWordWrapping.Checked;
            }
        }

        private void tsBtnEditorRedo_Click(object sender, EventArgs e) {
            exprdEditor.Redo();
            tsEditorRedo.Enabled = cmEditorRedo.Enabled = exprdEditor.CanRedo;
            tsEditorUndo.Enabled = cmEditorUndo.Enabled = exprdEditor.CanUndo;
        }

        /// <summary>
        /// The wheel goes to the preview only while it is visible; while another tab shows, the
        /// form does not handle the wheel at all.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e) {
            if (exprdViewControl.Visible) {
                base.OnMouseWheel(e);
                exprdViewControl.ApplyMouseWheel(e);
            }
        }

        /// <summary>
        /// Editor shortcuts: Ctrl with + or - changes the editor font size, not the preview zoom.
        /// Ctrl+F3 and plain F3 search the preview using the toolbar search text, and Ctrl+W closes
        /// the window.
        /// </summary>
        private void exprdEditor_EditorKeyDown(object sender, KeyEventArgs e) {
            if (e.Control) {
                switch (e.KeyCode) {
                    case Keys.Oemplus:
                    case Keys.OemMinus:
                    case Keys.Add:
                    case Keys.Subtract: {
                            e.Handled = true;
                            if (e.KeyCode == Keys.Oemplus || e.KeyCode == Keys.Add) {
                                exprdEditor.IncreaseEditorFontSize();
                            } else {
                                exprdEditor.DecreaseEditorFontSize();
                            }
                            exprdEditor.Focus();
                            break;
                        }
                    case Keys.F3: {
                            if (tsTxtBoxFindText.Text.Length > 0) {
                                tsBtnFindText_Click(new object(), new EventArgs());
                            }
                            break;
                        }
                    case Keys.E: {
                            exprdEditor.Focus();
                            break;
                        }
                    case Keys.F: {
                            if (tsTxtBoxFindText.Enabled && tsTxtBoxFindText.Visible) {
                                tsTxtBoxFindText.Focus();
                            }
                            break;
                        }
                    case Keys.W: {
                            if (e.Control) {
                                this.menuExit_Click(new object(), new EventArgs());
                            }
                            break;
                        }
                }
            } else {
                switch (e.KeyCode) {
                    case Keys.F3: {
                            if (tsTxtBoxFindText.Enabled && tsTxtBoxFindText.Visible) {
                                if (tsTxtBoxFindText.Text.Length == 0) {
                                    tsTxtBoxFindText.Focus();
                                } else {
                                    tsBtnFindText_Click(new object(), new EventArgs());
                                }
                            }
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Syntax highlighting follows the toolbar toggle; the wait cursor covers the possibly slow
        /// re-highlight.
        /// </summary>
        private void tsBtnEditorSyntax_Click(object sender, EventArgs e) {
            this.Cursor = Cursors.WaitCursor;
            exprdEditor.EnableSyntaxHighlighting = tsEditorSyntaxHighlight.Checked;
            this.Cursor = Cursors.Default;
        }

        private void tsEditorCut_Click(object sender, EventArgs e) {
            exprdEditor.Cut();
        }

        private void tsEditorCopy_Click(object sender, EventArgs e) {
            exprdEditor.Copy();
        }

        private void tsEditorPaste_Click(object sender, EventArgs e) {
            exprdEditor.Paste();
        }

        private void cmEditorFontBigger_Click(object sender, EventArgs e) {
            exprdEditor.IncreaseEditorFontSize();
        }

        private void cmEditorFontSmaller_Click(object sender, EventArgs e) {
            exprdEditor.DecreaseEditorFontSize();
        }

        /// <summary>
        /// Writes the debug log as plain text, with the open file's name changed to ".log" as the
        /// suggested name.
        /// </summary>
        private void menuExportLog_Click(object sender, EventArgs e) {
            this.saveFileDialog.Filter = Constants.saveLogFilter;
            if (getExportFileName(".log")) {
                DebugClass.saveLogPlain(saveFileDialog.FileName);
            }
        }

        /// <summary>
        /// The option only affects parsing, so an open file is reloaded to measure it again.
        /// </summary>
        private void menuOptionsEnableTimeAnalysis_Click(object sender, EventArgs e) {
            ParseFileClass.EnableTimeAnalysis = this.menuOptionsEnableTimeAnalysis.Checked;
            if (fileLoaded) {
                this.reloadFile();
            }
        }
        #region RecentFilesHandling

        /// <summary>
        /// Registers the ten recent-file menu items with the observer and hides them;
        /// RecentFilesClass shows and fills them when it notifies the observer. Attaching comes
        /// last, after all items are registered.
        /// </summary>
        private void initRecentFilesHandling() {
            _observer = new MenuItemsObserver(ref this.menuFileRecentFiles);
            _observer.AddMenuItem(ref menuFileRecent0);
            _observer.AddMenuItem(ref menuFileRecent1);
            _observer.AddMenuItem(ref menuFileRecent2);
            _observer.AddMenuItem(ref menuFileRecent3);
            _observer.AddMenuItem(ref menuFileRecent4);
            _observer.AddMenuItem(ref menuFileRecent5);
            _observer.AddMenuItem(ref menuFileRecent6);
            _observer.AddMenuItem(ref menuFileRecent7);
            _observer.AddMenuItem(ref menuFileRecent8);
            _observer.AddMenuItem(ref menuFileRecent9);
            _observer.HideAll();
            RecentFilesClass.GetInstance().Attach(_observer);
        }

        /// <summary>
        /// The item text holds a prefix, a space and then the path, so everything after the first
        /// space is the path; "3 report.prn" opens "report.prn". A path that no longer exists is
        /// removed from the list instead of opened, and text without a space does nothing.
        /// </summary>
        private void menuFileRecent_Click(object sender, EventArgs e) {
            ToolStripMenuItem item = (ToolStripMenuItem)sender;
            int spaceIndex = item.Text.IndexOf(' ');
            if (spaceIndex != -1) {
                String path = item.Text.Substring(spaceIndex + 1);
                if (File.Exists(Path.GetFullPath(path))) {
                    this.openFile(path);
                } else {
                    RecentFilesClass.GetInstance().RemoveFile(path);
                }
            }
        }
        #endregion RecentFilesHandling

        private void menuExportExcelHeuristic_Click(object sender, EventArgs e) {
            ExportExcel.UseHeuristics = menuExportExcelHeuristic.Checked;
        }

        private void menuOptionsDefaultPrinter_Click(object sender, EventArgs e) {
            frmDefaultPrinter dlgDefaultPrinter = new frmDefaultPrinter();
            dlgDefaultPrinter.ShowDialog(this);
        }

        private void menuTestPdfExtract_Click(object sender, EventArgs e) {
        }

        private void menuTestPdfInput_Click(object sender, EventArgs e) {
            String pdfInputTestFile = @"m:\TS\legislativa\SocPoist\SP_Evidenčný list - ústredie.pdf";
            String pdfInputData = @"m:\TS\legislativa\SocPoist\sample-input.xml";
            String testOutputPdf = @"m:\TS\legislativa\SocPoist\output.pdf";

            PdfFieldsImporter pdfInput = new PdfFieldsImporter(pdfInputTestFile);
            pdfInput.ImportData(pdfInputData, PdfDataType.XML, testOutputPdf);
            Process.Start(Path.GetFullPath(testOutputPdf));
            MessageBox.Show(this, "done");
        }

        /// <summary>
        /// The getter reads the license check. The setter shows or hides the developer menu, sets
        /// editorEnabled to the same value and stores it in Settings.DeveloperMode.
        /// </summary>
        private bool DeveloperModeEnabled {
            get { return ExPrD.License.CheckLicense.DeveloperModeEnabled; }
            set {
                menuDeveloper.Visible = editorEnabled = value;
                Settings.DeveloperMode = value;
            }
        }

        /// <summary>
        /// An open file is reloaded only when the border dialog reports changed settings.
        /// </summary>
        private void menuDeveloperShowBorders_Click(object sender, EventArgs e) {
            frmShowBorders shBorders = new frmShowBorders();
            if (shBorders.ShowDialog(this) == DialogResult.OK) {
                if (shBorders.SettingsChanged && fileLoaded) {
                    this.reloadFile();
                }
            }
        }

        /// <summary>
        /// Adds the tag keywords for highlighting, then sets editor and developer menu from the
        /// license's developer mode.
        /// </summary>
        private void applyLicenseType() {
            exprdEditor.AddExprintTagKeywords();
            editorEnabled = true;

            DeveloperModeEnabled = ExPrD.License.CheckLicense.DeveloperModeEnabled;
        }

        /// <summary>
        /// Selects the start tab, where the preview is the default and needs no change, and throws
        /// for modes it does not know. It then sets editorEnabled from the arguments and again from
        /// the saved ShowEditor setting.
        /// </summary>
        private void setShowMode(ExPrintStartupMode showMode) {
            switch (showMode) {
                case ExPrintStartupMode.ShowEditor:
                    tabControlView.SelectedTab = tabEditor;
                    break;
                case ExPrintStartupMode.ShowNodeTree:
                    tabControlView.SelectedTab = tabTree;
                    break;
                case ExPrintStartupMode.ShowPrintPreview:
                    break;
                default:
                    throw new NotImplementedException("ProgramStartupMode '" + ea.ProgramStartupShowMode.ToString() + "' is not implemented");
            }
            editorEnabled = ea.EnableEditor;
            editorCanBeShown = ExPrD.Properties.Settings.Default.ShowEditor;
        }

        private void menuFileSettings_Click(object sender, EventArgs e) {
            ExPrD.Forms.frmSettings dlgSettings = new global::ExPrD.Forms.frmSettings();
            dlgSettings.ShowDialog(this);
        }

        private void menuExportAutoOpenPdf_Click(object sender, EventArgs e) {
            Settings.PdfExportAutoOpenFile = menuExportAutoOpenPdf.Checked;
        }

        private void menuExportAutoEncryptPdf_Click(object sender, EventArgs e) {
            Settings.PdfExportAutoEncrypt = menuExportAutoEncryptPdf.Checked;
        }

        private void menuExportAutoOpenHtml_Click(object sender, EventArgs e) {
            Settings.HtmlExportAutoOpen = menuExportAutoOpenHtml.Checked;
        }

        private void ChangeLanguage(SupportedLanguages lang) {
            DebugClass.debugMessage("Change language: " + lang.ToString());
            CultureInfo ci = Settings.GetCultureInfo(lang);
            foreach (Control c in this.Controls) {
                ComponentResourceManager crm = new ComponentResourceManager(typeof(frmMain));
                crm.ApplyResources(c, c.Name, ci);
            }
            ChangeLanguage(ci, this.menuStripMain.Items);
            ChangeLanguage(ci, this.toolStripMenu.Items);
        }

        private void ChangeLanguage(CultureInfo ci, ToolStripItemCollection collection) {
            foreach (ToolStripItem c in collection) {
                ComponentResourceManager crm = new ComponentResourceManager(typeof(frmMain));
                crm.ApplyResources(c, c.Name, ci);
                if (c is ToolStripDropDownItem) {
                    ChangeLanguage(ci, ((ToolStripDropDownItem)c).DropDownItems);
                }
            }
        }

        private void applyCultureInfo(Control c, CultureInfo ci) {
            ComponentResourceManager crm = new ComponentResourceManager(c.GetType());
            if (crm != null && crm.GetResourceSet(ci, false, true) != null) {
                sw.WriteLine(c.Name + ": " + c.Text);
                crm.ApplyResources(c, c.Name, ci);
                sw.WriteLine(c.Name + ": " + c.Text);
            }
            if (c.Controls != null) {
                foreach (Control x in c.Controls) {
                    applyCultureInfo(x, ci);
                }
            }
        }

        /// <summary>
        /// Changes apply only when the dialog returns OK and the user may change settings. The
        /// toolbar, editor and network settings are written to the saved settings and mirrored in
        /// the UI. The new encoding becomes the default and the file's encoding, so an open file is
        /// reloaded with it, and then the saved settings are written.
        /// </summary>
        private void menuOptionsAdvanced_Click(object sender, EventArgs e) {
            ExPrD.Forms.dlgOptions frmOptions = new global::ExPrD.Forms.dlgOptions();
            if (frmOptions.ShowDialog() == DialogResult.OK && Settings.IsAuthorizedToChangeSettings) {
                ExPrD.Properties.Settings.Default.ShowPrintRAW = frmOptions.ShowPrintRaw;
                tsBtnPrintRawData.Visible = frmOptions.ShowPrintRaw;
                ExPrD.Properties.Settings.Default.ShowPrintCurrent = frmOptions.ShowPrintCurrent;
                tsBtnPrintCurrentPage.Visible = frmOptions.ShowPrintCurrent;
                ExPrD.Properties.Settings.Default.ShowEditor = frmOptions.ShowEditor;
                editorCanBeShown = frmOptions.ShowEditor;
                ExPrD.Properties.Settings.Default.EnableNetworkCalls = frmOptions.EnableNetworkCalls;
                ExPrD.Properties.Settings.Default.ServerURL = frmOptions.ServerExprintURL;
                Settings.ExPrintServerURL = frmOptions.ServerExprintURL;
                if (frmOptions.EnableNetworkCalls) {
                    Settings.NotifyServerHeartbeatIfRequired();
                }
                Settings.DefaultEncoding = Settings.UserSettingsFromFile.Encoding = frmOptions.EncodingType;
                if (exprdViewControl.FileName != "") {
                    this.reloadFile();
                }
                ExPrD.Properties.Settings.Default.Save();
            }
        }

        /// <summary>
        /// After a successful data binding, either the generated output file is opened, and if so
        /// requested it is deleted when the program exits, or the bound lines are loaded straight
        /// into the view. The second path repeats the steps openFile runs after a successful load.
        /// </summary>
        private void menuDeveloperDataBinding_Click(object sender, EventArgs e) {
            ExPrD.Forms.frmDataBinding frmDataBinding = new global::ExPrD.Forms.frmDataBinding();
            if (frmDataBinding.ShowDialog(this) == DialogResult.OK) {
                if (frmDataBinding.CreateOutputFile) {
                    this.Refresh();
                    this.openFile(frmDataBinding.OutputFilePath);
                    if (frmDataBinding.DeleteFileOnEnd) {
                        ea.DeleteFileFlag = DeleteFileOption.DeleteOnExit;
                        ea.DataBindingCreatedFile = frmDataBinding.OutputFilePath;
                    }
                } else {
                    checkUserSettings(Settings.UserSettingsFromFile);
                    String[] lines = frmDataBinding.dbinding.lines.ToArray();
                    exprdViewControl.LoadLinesDB(ref lines);
                    loadFileIntoEditor();
                    tsEditorUndo.Enabled = tsEditorRedo.Enabled = false;
                    fileLoaded = true;

                    exprdViewControl_CurrentPageChanged(new object(), new EventArgs());
                    exprdViewControl.ScreenVisible = true;
                }
            }
        }

        /// <summary>
        /// Exports the parsed objects as XML under the open file's name with ".xml"; after success
        /// the file is opened at once or after confirmation, depending on XmlExportAutoOpen.
        /// </summary>
        private void menuExportObjects_Click(object sender, EventArgs e) {
            this.saveFileDialog.Filter = Constants.saveXmlFileFilter;
            if (getExportFileName(".xml")) {
                if (Parsing.ParseSettings.ExportObjects(saveFileDialog.FileName) == ExportResult.RESULT_OK) {
                    if (Settings.XmlExportAutoOpen || Procedures.ShowQuestion(Questions.openExportedXml, MessageBoxButtons.YesNoCancel) == DialogResult.Yes) {
                        Procedures.OpenFile(saveFileDialog.FileName);
                    }
                }
            }
        }

        private void menuExportAutoOpenXml_Click(object sender, EventArgs e) {
            Settings.XmlExportAutoOpen = menuExportAutoOpenXml.Checked;
        }

        /// <summary>
        /// On a miss the editor search text is selected so the user can type over it.
        /// </summary>
        private void tsEditorSearchText_Click(object sender, EventArgs e) {
            if (tsEditorText2search.TextLength > 0) {
                _searchedTextFoundEditor = exprdEditor.FindText(tsEditorText2search.Text);
                if (!_searchedTextFoundEditor) {
                    tsEditorText2search.SelectAll();
                }
            }
        }

        /// <summary>
        /// Return and F3 search the editor and move focus back into it only on a hit. Escape clears
        /// both the search text and the editor highlights.
        /// </summary>
        private void toolStripEditor_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.F3) {
                tsEditorSearchText_Click(sender, e);
                if (_searchedTextFoundEditor) {
                    exprdEditor.Focus();
                }
            } else if (e.KeyCode == Keys.Escape) {
                tsEditorText2search.Clear();
                exprdEditor.ClearSearching();
            }
        }

        /// <summary>
        /// Exports the editor content as HTML; unlike the other exports this one always asks before
        /// opening the file.
        /// </summary>
        private void tsEditorExportHtml_Click(object sender, EventArgs e) {
            this.saveFileDialog.Filter = Constants.saveHtmlFileFilter;
            if (getExportFileName(".html")) {
                if (exprdEditor.SaveHtml(saveFileDialog.FileName) == ExportResult.RESULT_OK) {
                    if (Procedures.ShowQuestion(Questions.openExportedHtml, MessageBoxButtons.YesNoCancel) == DialogResult.Yes) {
                        Procedures.OpenFile(saveFileDialog.FileName);
                    }
                }
            }
        }

        /// <summary>
        /// Moving to the preview reparses any editor changes, and moving to the tree rebuilds it,
        /// so each tab shows current data when it is selected.
        /// </summary>
        private void tabControlView_SelectedIndexChanged(object sender, EventArgs e) {
            if (tabControlView.SelectedTab == tabPreview) {
                this.parseChanges();
            }

            if (tabControlView.SelectedTab == tabTree) {
                this.exprdTreeControl1.ShowData(Settings.Title);
            }
        }

        /// <summary>
        /// The tree is rebuilt after a load only when its tab is showing; otherwise it is built the
        /// next time the tab is selected.
        /// </summary>
        private void afterLoadFile() {
            if (tabControlView.SelectedTab == tabTree) {
                this.exprdTreeControl1.ShowData(Settings.Title);
            }
        }

        /// <summary>
        /// Clears the tree before each load so no tree from the earlier file is left behind.
        /// </summary>
        private void beforeLoadFile() {
            this.exprdTreeControl1.ClearData();
        }

        /// <summary>
        /// An empty chosen file name shows an error instead of writing, and any exception from
        /// SaveTxt is logged and shown.
        /// </summary>
        private void tsEditorExportTxt_Click(object sender, EventArgs e) {
            this.saveFileDialog.Filter = Constants.saveFileFilter;
            if (getExportFileName(string.Empty)) {
                if (this.saveFileDialog.FileName == string.Empty) {
                    Procedures.ShowError(Errors.invalidFileName, MessageBoxButtons.OK);
                } else {
                    try {
                        exprdEditor.SaveTxt(this.saveFileDialog.FileName);
                    } catch (Exception ex) {
                        DebugClass.debugError("Error saving text file from editor: " + ex.ToString());
                        Procedures.ShowError(String.Format(Errors.exportFailed, ex.Message), MessageBoxButtons.OK);
                    }
                }
            }
        }

        /// <summary>
        /// Same XML export as the menu item, raised by the tree control's export button.
        /// </summary>
        private void exprdTreeControl1_OnXmlExportClick(object sender, EventArgs e) {
            this.saveFileDialog.Filter = Constants.saveXmlFileFilter;
            if (getExportFileName(".xml")) {
                if (ExPrD.Parsing.ParseSettings.ExportObjects(saveFileDialog.FileName) == ExportResult.RESULT_OK) {
                    if (Settings.XmlExportAutoOpen || Procedures.ShowQuestion(Questions.openExportedXml, MessageBoxButtons.YesNoCancel) == DialogResult.Yes) {
                        Procedures.OpenFile(saveFileDialog.FileName);
                    }
                }
            }
        }
    }
}
