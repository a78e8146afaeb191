/*
 * Starts the application from a filled argument object and exposes static pass-through members
 * that set shared settings and parser defaults. StartProgram first checks the registry entries,
 * which may switch to demo mode or relaunch the program elevated, and then gets an access status.
 * Denied statuses show an error and fall into the shared allowed-path block, which still merges
 * data binding and then leaves early. Allowed runs either work without a window (mail, print, or
 * HTML/PDF export) when NoWindow is set, or open the main form. Most exits pass through
 * cleanBeforeExit, which deletes the input file according to the delete option and runs network
 * cleanup.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Drawing.Printing;
using System.Diagnostics;
using RalriNia.Pdf;
using ExPrD.Printing;
using ExPrD.Parsing;
using ExPrD.Common;
using ExPrD.Database;

namespace ExPrint
{
    /// <summary>
    /// Mutable set of run options that StartProgram reads and also passes whole to mail sending,
    /// export and the main form. The string fields start as empty rather than null, because later
    /// code calls Equals on them directly.
    /// </summary>
    public class ExPrintArguments
    {
        #region Params
        /// <summary>
        /// An empty value opens the main form with no file loaded. DeleteInputFile also receives
        /// this path on exit.
        /// </summary>
        public string InputFilename = string.Empty;
        /// <summary>
        /// Only read in the restricted, no-window path, where an empty value skips creating the
        /// zero-byte placeholder file.
        /// </summary>
        public string OutputFilename = string.Empty;
        public ExPrD.Export.ExportType ExportType;
        public string UsePrinterName = string.Empty;
        public bool SaveDebugLog;
        public DeleteFileOption DeleteFileFlag;
        /// <summary>
        /// Passed along inside the argument set to the mail routines. Nothing here reads it
        /// directly.
        /// </summary>
        public ExPrD.AttachmentType MailAttachmentType = ExPrD.AttachmentType.attachmentXPR;
        /// <summary>
        /// Only SendMail and SendMailDialog are tested for. Any other mode falls through to
        /// print/export or to the main form.
        /// </summary>
        public ProgramMode ProgramMode = ProgramMode.RunExprint;
        /// <summary>
        /// Created up front so the NoWindow checks in StartProgram and cleanBeforeExit never
        /// dereference null.
        /// </summary>
        public ExPrD.UserCustomSettings UserSettings = new ExPrD.UserCustomSettings();
        public ExPrD.ExPrintStartupMode ProgramStartupShowMode;
        public bool HideFileName;
        public bool EnableSaveFile = true;
        public bool EnableEditor = true;

        /// <summary>
        /// When true, StartProgram merges the template and data files before any other work, and a
        /// failed merge ends the run.
        /// </summary>
        public bool LoadDataBinding;
        /// <summary>
        /// This field and the next two go straight into the DBinding constructor, in the order
        /// template, data, new file name.
        /// </summary>
        public string DataBindingDataPath = string.Empty;
        public string DataBindingTemplatePath = string.Empty;
        public string DataBindingNewFileName = string.Empty;
        public string DataBindingCreatedFile = string.Empty;
        #endregion
    }

    public static class ExPrintInterface
    {
        public static string ProgramName
        {
            get
            {
                return ExPrD.Settings.ProgramName;
            }
        }

        public static string VendorName
        {
            get
            {
                return ExPrD.Settings.VendorName;
            }
        }

        /// <summary>
        /// Pass-through to a global setting, so a change here affects the whole process.
        /// </summary>
        public static bool DataBindingDeleteFileOnExit
        {
            get
            {
                return ExPrD.Settings.DeleteDataBindingFileOnExit;
            }

            set
            {
                ExPrD.Settings.DeleteDataBindingFileOnExit = value;
            }
        }

        /// <summary>
        /// Thin forwarders to the shared debug log, so callers of this interface need no reference
        /// to the logging class.
        /// </summary>
        public static void debugError(string message, Exception ex)
        {
            ExPrD.DebugClass.debugError(message, ex);
        }

        public static void debugMessage(string msg)
        {
            ExPrD.DebugClass.debugMessage(msg);
        }

        /// <summary>
        /// Entry point of ExPrint application. First method is called when Exprint is called.
        /// Executes task according to the input settings, params.
        /// </summary>
        /// <param name="ea">The ea.</param>
        public static void StartProgram(ExPrintArguments ea)
        {
            // The program mode is logged before any check so the log shows it even when the run
            // stops early.
            ExPrD.DebugClass.debugMessage("Start Program mode: " + ea.ProgramMode);

            // first try to check out if the current booted is OK!
            ExPrD.AccessStatus accessStatus = ExPrD.AccessStatus.AccessAllowed;

            // Invalid registry entries always force demo mode. The user's rights then decide
            // between offering an elevated relaunch and only warning.
            if (!ExPrD.Settings.ContainsValidRegistryEntries)
            {
                ExPrD.DebugClass.debugMessage("ExPrint does NOT contain valid registry entries.");

                ExPrD.Settings.SetDemoVersion();

                // the settings does not contain valid registry entries
                // show warning unless it is not edit mode

                if (!ExPrD.Settings.IsAuthorizedToChangeSettings)
                {
                    ExPrD.DebugClass.debugMessage("User is NOT authorized to change settings.");

                    // Only Yes leads to a relaunch. No or Cancel continue with accessStatus still
                    // AccessAllowed, so the demo version runs normally.
                    DialogResult dr = ExPrD
                        .Procedures
                        .ShowQuestion(ExPrD.Questions.InvalidRegistryEntriesRunAsAdmin, MessageBoxButtons.YesNoCancel);

                    if (dr == DialogResult.Yes)
                    {
                        ExPrD.DebugClass.debugMessage("Rerun ExPrint as admin...");

                        // Relaunches the entry assembly through the shell with the runas verb,
                        // which asks Windows for elevation. The marker string is passed as the
                        // argument.
                        ProcessStartInfo info = new ProcessStartInfo(System.Reflection.Assembly.GetEntryAssembly().CodeBase);
                        info.UseShellExecute = true;
                        info.Verb = "runas";
                        info.Arguments = "/****rerun***/";

                        try
                        {
                            // If the user declines elevation or the start fails, the exception is
                            // caught and a message shown. The current process exits either way.
                            Process.Start(info);
                        }
                        catch (Exception)
                        {
                            MessageBox.Show("Sorry, this application must be run as Administrator.");
                            ExPrD.DebugClass.debugMessage("Cannot rerun ExPrint as admin...");
                        }

                        // Application.Exit is followed by return, so this path skips the access
                        // switch and cleanBeforeExit entirely.
                        Application.Exit();

                        return;
                    }
                }
                else
                {

                    // Compares the input file name with the same marker that the relaunch above
                    // passes as Arguments. A match means this is the elevated second run.
                    if (ea.InputFilename.Equals("/****rerun***/"))
                    {
                        ExPrD.DebugClass.debugMessage("User as admin - rerun ExPrint.");

                        ExPrD.Procedures.ShowWarning(ExPrD.Errors.RegisterInMenu, MessageBoxButtons.OK);

                        // Clears the marker so it is not later treated as a real file and the main
                        // form opens with no file.
                        ea.InputFilename = string.Empty;
                    }
                    else
                    {
                        ExPrD.DebugClass.debugMessage("User as admin - Invalid registry entries - explicit DEMO Version.");

                        ExPrD.Procedures.ShowWarning(ExPrD.Errors.InvalidRegistryEntriesExplicitDemoVersion + "\n"
                            + ExPrD.Errors.RegisterInMenu, MessageBoxButtons.OK);
                    }
                }
            }
            else
            {
                // check out if the current user is allowed to work w/ExPrint program
                accessStatus = ExPrD.Settings.GetUserAccessStatus();

                ExPrD.DebugClass.debugMessage("Get User access status: " + accessStatus);
            }

            #region Check User Access
            // Each denied case shows its own error and then jumps with goto case into the
            // AccessAllowed block. That block detects the denial after the data-binding step and
            // returns. Any unlisted status throws, which skips cleanup.
            switch (accessStatus)
            {
                case ExPrD.AccessStatus.AccessDenied:
                    ExPrD.Procedures.ShowError(ExPrD.Errors.AccessDenied, MessageBoxButtons.OK);
                    goto case ExPrD.AccessStatus.AccessAllowed;

                case ExPrD.AccessStatus.AccessDeniedInvalidLicense:
                    ExPrD.Procedures.ShowError(ExPrD.Errors.AccessDeniedInvalidLicense, MessageBoxButtons.OK);
                    goto case ExPrD.AccessStatus.AccessAllowed;

                case ExPrD.AccessStatus.AccessDeniedLogUserFailed:
                    ExPrD.Procedures.ShowError(ExPrD.Errors.AccessDeniedLogUserFailed, MessageBoxButtons.OK);
                    goto case ExPrD.AccessStatus.AccessAllowed;

                case ExPrD.AccessStatus.AccessDeniedUserCountOverflow:
                    ExPrD.Procedures.ShowError(ExPrD.Errors.AccessDeniedUserCountOverflow, MessageBoxButtons.OK);
                    goto case ExPrD.AccessStatus.AccessAllowed;

                case ExPrD.AccessStatus.AccessDeniedMaxUsersLimitReached:
                    ExPrD.Procedures.ShowError(ExPrD.Errors.AccessDeniedMaxUsersLimitReached, MessageBoxButtons.OK);
                    goto case ExPrD.AccessStatus.AccessAllowed;

                case ExPrD.AccessStatus.AccessDeniedWrongOS:
                    ExPrD.Procedures.ShowError(ExPrD.Errors.AccessDeniedWrongOS, MessageBoxButtons.OK);
                    goto case ExPrD.AccessStatus.AccessAllowed;
                default:
                    throw new NotImplementedException("AccessStatus is not implemented - '" + accessStatus + "'");

                case ExPrD.AccessStatus.AccessAllowed:
                    {
                        // Runs for denied statuses too, since they jump here. For example,
                        // AccessDenied with LoadDataBinding set still merges data and then exits
                        // at the status check below.
                        if (ea.LoadDataBinding)
                        {
                            ExPrD.DataBinding.DBinding db = new ExPrD.DataBinding.DBinding(ea.DataBindingTemplatePath, ea.DataBindingDataPath, ea.DataBindingNewFileName);

                            // A data file that cannot be read stops the run, so nothing prints or
                            // exports a template that was not filled.
                            try
                            {
                                db.MergeData();
                            }
                            catch (Exception ex)
                            {
                                debugError("Data binding", ex);
                                // Shows the localized error text followed by the exception
                                // message. Cleanup runs before returning, so the input file is
                                // handled the same as on a normal exit.
                                ExPrD.Procedures.ShowError("Nastala chyba pri vkladani udajov do zostavy.\n" + ex.Message, MessageBoxButtons.OK);
                                cleanBeforeExit(ea);
                                return;
                            }
                        }

                        // This check is what turns the goto case jumps from denied statuses into
                        // an exit after cleanup.
                        if (accessStatus != ExPrD.AccessStatus.AccessAllowed)
                        {
                            // clean before EXPRINT EXIT
                            cleanBeforeExit(ea);
                            return;
                        }

                        #region Check if there are any installed printers
                        // With no printer installed, neither headless nor window mode continues;
                        // the user is warned and the program cleans up and exits.
                        if (!ExPrD.Settings.printerAvailable())
                        {
                            ExPrD.DebugClass.debugMessage("Printer not available.");

                            // ShowInfo about missing PRINTER
                            ExPrD.Procedures.ShowWarning(ExPrD.Errors.cannotStart + "\n\"" + ExPrD.Errors.printerUnavailable + "\"", MessageBoxButtons.OK);

                            // clean before EXPRINT EXIT
                            cleanBeforeExit(ea);

                            return;
                        }
                        #endregion

                        #region No Window flag is on
                        if (ea.UserSettings.NoWindow)
                        {                            
                            // The command-line settings are stored globally before the printer is
                            // initialised and the job runs.
                            ExPrD.Settings.UserSettingsFromFile = ea.UserSettings;
                            ExPrD.DebugClass.debugMessage("[Params] No window...");
                            
                            // Headless runs initialise the print printer, while window mode below
                            // initialises the preview printer instead.
                            ExPrD.Settings.InitPrintDefaultPrinter();

                            // The restricted-program and license check happens only in headless
                            // mode. Window mode does not test it here.
                            if (ExPrD.Settings.ProgramRestricted && !ExPrD.Settings.ValidLicense)
                            {
                                ExPrD.DebugClass.debugMessage("Program restricted AND license is NOT valid ...");

                                #region create the output file anyway
                                if (!ea.OutputFilename.Equals(string.Empty))
                                {
                                    try
                                    {
                                        // The file is deleted first and then recreated and closed
                                        // at once, leaving a zero-byte file at the requested
                                        // output path although nothing is exported. Failures are
                                        // only logged.
                                        if (File.Exists(ea.OutputFilename))
                                        {
                                            File.Delete(ea.OutputFilename);
                                        }
                                        File.Create(ea.OutputFilename).Close();
                                    }
                                    catch (Exception ex)
                                    {
                                        debugError("Vytvorenie placebo file...", ex);
                                    }
                                }
                                #endregion
                                #region ShowInfo modal dialog
                                ExPrD.Procedures.ShowWarning(ExPrD.Errors.programOutOfDate, MessageBoxButtons.OK);
                                #endregion
                            }                           
                            else
                            {
                                ExPrD.DebugClass.debugMessage("Program OK + license is valid.");

                                if (ea.ProgramMode == ProgramMode.SendMail)
                                {
                                    // send mail only, do NOT show dialog
                                    ExPrD.Procedures.SendMailOnly(ea, IntPtr.Zero, false);
                                }
                                else if (ea.ProgramMode == ProgramMode.SendMailDialog)
                                {
                                    // send mail with dialog
                                    ExPrD.Procedures.SendMailOnly(ea, IntPtr.Zero, true);
                                }
                                else
                                {
                                    // NoExport means a plain print of the input file. HTML and PDF
                                    // share one export call, which gets the whole argument set and
                                    // reads ExportType itself.
                                    switch (ea.ExportType)
                                    {
                                        case ExPrD.Export.ExportType.NoExport:
                                            {
                                                PrintOnlyClass p = new PrintOnlyClass(ea.InputFilename);
                                                p.PrintDocument();
                                            }
                                            break;
                                        case ExPrD.Export.ExportType.HtmlExport:
                                        case ExPrD.Export.ExportType.PdfExport:
                                            ExPrD.Export.ExportFileOnly.export(ea, true);
                                            break;
                                    }
                                }
                            }
                        }
                        #endregion
                        #region Window mode, preview, editor
                        else
                        {
                            ExPrD.DebugClass.debugMessage("[Params] Window mode");
                            // Window mode checks no license here. Mail modes still run without the
                            // main form.
                            ExPrD.Settings.InitPreviewDefaultPrinter();

                            if (ea.ProgramMode == ProgramMode.SendMail)
                            {
                                // send mail only, do NOT show dialog
                                ExPrD.Procedures.SendMailOnly(ea, IntPtr.Zero, false);
                            }
                            else if (ea.ProgramMode == ProgramMode.SendMailDialog)
                            {
                                // send mail with dialog
                                ExPrD.Procedures.SendMailOnly(ea, IntPtr.Zero, true);
                            }
                            else
                            {
                                // Both branches open the same main form with the same arguments;
                                // only the log line differs. Application.Run blocks until the form
                                // closes, and cleanup then runs after the switch.
                                if (ea.InputFilename.Equals(string.Empty))
                                {
                                    ExPrD.DebugClass.debugMessage("[Params] No input file");

                                    // ShowInfo form                               
                                    Application.Run(new ExPrD.frmMain(ea));
                                }
                                else
                                {
                                    ExPrD.DebugClass.debugMessage("[Params] Input file specified: '" + ea.InputFilename + "'");

                                    // ShowInfo form
                                    Application.Run(new ExPrD.frmMain(ea));
                                }
                            }
                        }
                        #endregion
                    }
                    // After any completed run, control reaches the final cleanBeforeExit below.
                    break;
            }
            #endregion

            // clean before EXPRINT EXIT
            cleanBeforeExit(ea);
        }

        /// <summary>
        /// The parser setters below write static fields, so each value applies to every later parse
        /// in the process until it is changed again.
        /// </summary>
        public static void setDefaultFontFamily(string fontFamily)
        {
            ParseFileClass.defaultFontFamily = fontFamily;
        }

        public static void setDefaultFontSize(float fontSize)
        {
            ParseFileClass.defaultFontSize = fontSize;
        }

        /// <summary>
        /// Landscape and portrait share one flag, so the last call wins.
        /// </summary>
        public static void setOrientationLandscape()
        {
            ParseFileClass.orientationLandscape = true;
        }

        public static void setOrientationPortrait()
        {
            ParseFileClass.orientationLandscape = false;
        }

        public static void setWordWrap(bool value)
        {
            ParseFileClass.useWordWrap = value;
        }

        public static void setEnableTimeAnalysis(bool value)
        {
            ParseFileClass.EnableTimeAnalysis = value;
        }

        public static void setCurrentFileDir(string dir)
        {
            ExPrD.Constants.CurrentFileDir = dir;
        }

        public static void setAppDir(string dir)
        {
            ExPrD.Constants.applicationDir = dir;
        }

        /// <summary>
        /// Builds a TestClass instance and discards it, swallowing any exception.
        /// </summary>
        public static void testClass()
        {
            try
            {
                TestClass t = new TestClass();
            }
            catch (Exception)
            {

            }
        }

        public static void loadSettings()
        {
            // Both flags are forwarded unchanged to the settings initialiser.
            ExPrD.Settings.InitializeSettings(true, true);
        }

        public static void clearSettings()
        {
            ExPrD.Settings.clearSettings();
        }

        public static void ShowSettingsConsole()
        {
            ExPrD.Settings.ShowSettingsConsole();
        }

        public static bool SaveSettingsConsole(string fileName)
        {
            return ExPrD.Settings.SaveSettingsConsole(fileName);
        }

        public static void GenerateRegistry()
        {
            ExPrD.Settings.GenerateRegistryValues();
        }

        public static bool UpdateLicense()
        {
            return ExPrD.Settings.UpdateLicense();
        }

        public static string Language
        {
            get { return ExPrD.Settings.GetDefaultLanguage(); }
        }

        /// <summary>
        /// Sets the use printer name from command line.
        /// </summary>
        /// <param name="printerName">Name of the printer.</param>
        /// <returns></returns>
        public static void setUsePrinterNameFromCommandLine(string printerName)
        {
            ExPrD.Settings.UsePrinterNameFromCmdLine = printerName;
        }

        /// <summary>
        /// DeleteOnExit always deletes the input file. DeleteAfterLoad deletes it only in NoWindow
        /// mode, so window runs keep the file. None and any other value keep it.
        /// </summary>
        private static void cleanBeforeExit(ExPrintArguments ea)
        {
            switch (ea.DeleteFileFlag)
            {
                case DeleteFileOption.DeleteOnExit:
                    ExPrD.Procedures.DeleteInputFile(ea.InputFilename);
                    break;
                case DeleteFileOption.DeleteAfterLoad:
                    if (ea.UserSettings.NoWindow)
                    {
                        ExPrD.Procedures.DeleteInputFile(ea.InputFilename);
                    }
                    break;
                case DeleteFileOption.None:
                    // do NOT delete input file
                    break;
            }

            // send data to server
            if (ExPrD.Settings.EnableNetworkCalls)
            {
                // Runs only when network calls are enabled, and after the input file is handled.
                ExPrD.Settings.CleanBeforeExit();
            }
        }

        /// <summary>
        /// Sets the default paper size settings.
        /// </summary>
        /// <param name="name">The name of the paper</param>
        /// <param name="width">The width of the paper</param>
        /// <param name="height">The height of the paper</param>
        public static void setDefaultPaperSize(string name, int width, int height)
        {
            // Builds custom paper settings from the given size. PaperKind.Custom marks the size as
            // not a standard paper kind.
            ExPrD.Settings.DefaultPaperSizeSettings = new PaperSizeSettings(name, width, height, false, PaperKind.Custom);
        }

        public static void setDefaultPaperType(string paperTypeName)
        {
            // Replaces any custom size set earlier. The settings come from a lookup by paper type
            // name.
            ExPrD.Settings.DefaultPaperSizeSettings = PaperSizeSettings.GetPaperSizeSettings(paperTypeName);
        }

        public static bool ExportUsersLog(string filename)
        {
            return ExPrD.Settings.ExportUsersLog(filename);
        }

        public static void SetPdfUserPassword(string pwd)
        {
            ExPrD.Export.ExportSettings.PdfUserPassword = pwd;
        }

        public static void SetPdfOwnerPassword(string pwd)
        {
            ExPrD.Export.ExportSettings.PdfOwnerPassword = pwd;
        }

        public static void SaveDebugLogBinary(string filename)
        {
            ExPrD.DebugClass.saveLogBinary(filename);
        }

        public static void SaveDebugLogPlain(string filename)
        {
            ExPrD.DebugClass.saveLogPlain(filename);
        }

        public static void RegisterAfterFreshInstall()
        {
            ExPrD.Settings.RegisterAfterFreshInstall();
        }

        public static ComponentMode GetComponentMode(string mode)
        {
            return ExPrD.Procedures.GetComponentMode(mode);
        }

        public static string GetSupportedEncoding(string encoding)
        {
            // Accepts only the two listed encodings, ignoring case, and returns them in lower
            // case. For example, "UTF-8" returns "utf-8" and "ascii" returns "windows-1250". A
            // null argument throws at ToLower.
            if (encoding.ToLower().Equals("utf-8")
                || encoding.ToLower().Equals("windows-1250"))
            {
                return encoding.ToLower();
            }

            return ("windows-1250");

        }

        public static string GetDefaultEncoding()
        {
            return ExPrD.Settings.DefaultEncoding;
        }
        /// <summary>
        /// Despite sharing the entry point's name, this overload only records the current time,
        /// which StartTimeExPrint later reads.
        /// </summary>
        public static void StartProgram()
        {
            ExPrD.Settings.StartTimeExPrint = DateTime.Now;
        }

        public static DateTime StartTimeExPrint
        {
            get
            {
                return ExPrD.Settings.StartTimeExPrint;
            }
        }

        /// <summary>
        /// Clears the connection settings first so the default system values are written with fresh
        /// settings.
        /// </summary>
        public static void InitDefaultDBsettings()
        {
            DBConnection.ClearSettings();
            DBConnection.InitDefaultSystemValuesInDB("sk");
        }
    }

    /// <summary>
    /// Has only an empty constructor; testClass is its only user shown.
    /// </summary>
    class TestClass
    {
        public TestClass()
        {
        }
    }
}
