/*
 * The program's start. It does what the host of ExPrintInterface does: sets the application
 * folder, loads the settings and calls StartProgram with the arguments read from the command line.
 * Options are written --name or --name=value; the one argument without "--" is the input file.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ExPrint;

namespace ExPrD
{
    /// <summary>
    /// Reads the command line into an ExPrintArguments and then either runs the maintenance tasks
    /// it names or starts the program with it. Main's return value is the exit code: 0 on success,
    /// 1 when a maintenance task reports failure, and 2 when the arguments cannot be read.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Written to standard error, after the error's message, whenever an argument is rejected.
        /// </summary>
        internal const string Usage =
            "usage: ExPrD.exe [options] [file.xpr]\n" +
            "  --export=pdf|html --output=FILE       export the input file\n" +
            "  --nowindow --nowait                    work without a window, do not wait\n" +
            "  --printer=NAME                         print to NAME\n" +
            "  --show=preview|editor|tree             tab shown at start\n" +
            "  --delete=afterload|onexit              delete the input file\n" +
            "  --hidefilename                         hide the input file's name\n" +
            "  --editor=ro|rw                         editor read-only or read-write\n" +
            "  --mail=send|dialog --attach=pdf|xpr    mail the input file\n" +
            "  --bind-template=FILE --bind-data=FILE --bind-new=FILE   data binding\n" +
            "  --save-log=FILE --save-log-binary=FILE save the debug log on exit\n" +
            "  --font=FAMILY --fontsize=SIZE --landscape --portrait --wordwrap\n" +
            "  --papersize=NAME,WIDTH,HEIGHT --papertype=NAME\n" +
            "  --pdf-user-password=PWD --pdf-owner-password=PWD\n" +
            "  --register --generate-registry --update-license --init-db --export-users-log=FILE";

        [STAThread]
        private static int Main(string[] args)
        {
            // Both calls set up Windows Forms, and SetCompatibleTextRenderingDefault has to run
            // before the first window is created.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            ExPrintInterface.StartProgram();
            ExPrintInterface.setAppDir(AppDomain.CurrentDomain.BaseDirectory);
            // The settings are loaded before the arguments are read, so the setters that the
            // options call below run after this load.
            ExPrintInterface.loadSettings();

            ExPrintArguments ea = new ExPrintArguments();
            List<string> actions = new List<string>();
            // These stay null unless --save-log or --save-log-binary is given, and then they hold
            // the file names used once StartProgram returns.
            string logPlain = null, logBinary = null;
            try
            {
                foreach (string arg in args)
                {
                    // Any argument without the prefix is the input file, and if there are several,
                    // the last one is kept.
                    if (!arg.StartsWith("--"))
                    {
                        ea.InputFilename = arg;
                        continue;
                    }
                    // Splits at the first '=': "--export=pdf" gives name "export" and value "pdf",
                    // and "--nowindow" gives name "nowindow" and an empty value. Option names are
                    // matched case-sensitively, and options that take no value ignore any value
                    // given.
                    int eq = arg.IndexOf('=');
                    string name = eq < 0 ? arg.Substring(2) : arg.Substring(2, eq - 2);
                    string value = eq < 0 ? string.Empty : arg.Substring(eq + 1);
                    switch (name)
                    {
                        case "export": ea.ExportType = pick<Export.ExportType>(name, value, "pdf", Export.ExportType.PdfExport, "html", Export.ExportType.HtmlExport); break;
                        case "output": ea.OutputFilename = value; break;
                        case "nowindow": ea.UserSettings.NoWindow = true; break;
                        case "nowait": ea.UserSettings.NoWait = true; break;
                        // The printer name goes both to the interface and into the arguments.
                        case "printer": ExPrintInterface.setUsePrinterNameFromCommandLine(value); ea.UsePrinterName = value; break;
                        case "show": ea.ProgramStartupShowMode = pick<ExPrintStartupMode>(name, value, "preview", ExPrintStartupMode.ShowPrintPreview, "editor", ExPrintStartupMode.ShowEditor, "tree", ExPrintStartupMode.ShowNodeTree); break;
                        case "delete": ea.DeleteFileFlag = pick<DeleteFileOption>(name, value, "afterload", DeleteFileOption.DeleteAfterLoad, "onexit", DeleteFileOption.DeleteOnExit); break;
                        case "hidefilename": ea.HideFileName = true; break;
                        case "editor": ea.UserSettings.EditorMode = ExPrintInterface.GetComponentMode(value); break;
                        case "mail": ea.ProgramMode = pick<ProgramMode>(name, value, "send", ProgramMode.SendMail, "dialog", ProgramMode.SendMailDialog); break;
                        case "attach": ea.MailAttachmentType = pick<AttachmentType>(name, value, "pdf", AttachmentType.attachmentPDF, "xpr", AttachmentType.attachmentXPR); break;
                        // Any one of the three binding options turns data binding on.
                        case "bind-template": ea.DataBindingTemplatePath = value; ea.LoadDataBinding = true; break;
                        case "bind-data": ea.DataBindingDataPath = value; ea.LoadDataBinding = true; break;
                        case "bind-new": ea.DataBindingNewFileName = value; ea.LoadDataBinding = true; break;
                        case "save-log": logPlain = value; ea.SaveDebugLog = true; break;
                        case "save-log-binary": logBinary = value; ea.SaveDebugLog = true; break;
                        case "font": ExPrintInterface.setDefaultFontFamily(value); break;
                        // Read in the invariant culture, so the decimal separator is '.' whatever
                        // the system's locale. Text that is not a number throws FormatException,
                        // which ends with exit code 2.
                        case "fontsize": ExPrintInterface.setDefaultFontSize(float.Parse(value, System.Globalization.CultureInfo.InvariantCulture)); break;
                        case "landscape": ExPrintInterface.setOrientationLandscape(); break;
                        case "portrait": ExPrintInterface.setOrientationPortrait(); break;
                        case "wordwrap": ExPrintInterface.setWordWrap(true); break;
                        case "papersize":
                            // For "A5,148,210" the name is A5, the width 148 and the height 210.
                            // Any other number of parts, or a non-numeric size, is rejected.
                            string[] size = value.Split(',');
                            if (size.Length != 3)
                                throw new ArgumentException("--papersize takes NAME,WIDTH,HEIGHT");
                            ExPrintInterface.setDefaultPaperSize(size[0], int.Parse(size[1]), int.Parse(size[2]));
                            break;
                        case "papertype": ExPrintInterface.setDefaultPaperType(value); break;
                        case "pdf-user-password": ExPrintInterface.SetPdfUserPassword(value); break;
                        case "pdf-owner-password": ExPrintInterface.SetPdfOwnerPassword(value); break;
                        case "register":
                        case "generate-registry":
                        case "update-license":
                        case "init-db":
                            // Maintenance options are only collected here, with the whole argument
                            // kept, and they run after parsing in the order given.
                            actions.Add(arg); break;
                        case "export-users-log":
                            if (value.Length == 0)
                                throw new ArgumentException("--export-users-log takes =FILE");
                            actions.Add(arg); break;
                        default: throw new ArgumentException("unknown option " + arg);
                    }
                }
            }
            catch (Exception ex) when (ex is ArgumentException || ex is FormatException)
            {
                // An ArgumentException or FormatException from any option, including those from
                // pick and the number parsers, stops parsing and exits with code 2.
                Console.Error.WriteLine(ex.Message);
                Console.Error.WriteLine(Usage);
                return 2;
            }

            // The maintenance options run their task alone, as a host calls them.
            if (actions.Count > 0)
            {
                // When any maintenance option is given, the program itself is not started and ea
                // is dropped, although the setters already called while parsing have run.
                bool ok = true;
                foreach (string action in actions)
                {
                    // The &= does not short-circuit, so every task runs even after an earlier one
                    // fails, and a single failure gives exit code 1. Only --update-license and
                    // --export-users-log report a result. The last branch is reached only by
                    // --export-users-log, and its file is everything after the first '=', so
                    // "--export-users-log=a=b.log" exports to "a=b.log".
                    if (action == "--register") ExPrintInterface.RegisterAfterFreshInstall();
                    else if (action == "--generate-registry") ExPrintInterface.GenerateRegistry();
                    else if (action == "--update-license") ok &= ExPrintInterface.UpdateLicense();
                    else if (action == "--init-db") ExPrintInterface.InitDefaultDBsettings();
                    else ok &= ExPrintInterface.ExportUsersLog(action.Substring(action.IndexOf('=') + 1));
                }
                return ok ? 0 : 1;
            }

            // Starts the program with the collected arguments, and the debug logs are saved only
            // after this call returns.
            ExPrintInterface.StartProgram(ea);

            if (logPlain != null) ExPrintInterface.SaveDebugLogPlain(logPlain);
            if (logBinary != null) ExPrintInterface.SaveDebugLogBinary(logBinary);
            return 0;
        }

        /// <summary>
        /// The value paired with the option's word.
        /// </summary>
        private static T pick<T>(string option, string value, params object[] pairs)
        {
            // The pairs alternate a word and its value. With "pdf", PdfExport, "html", HtmlExport,
            // the value "HTML" fails at i=0 and matches at i=2 because words compare ignoring
            // case, so HtmlExport is returned.
            for (int i = 0; i < pairs.Length; i += 2)
                if (string.Equals((string)pairs[i], value, StringComparison.OrdinalIgnoreCase))
                    return (T)pairs[i + 1];
            // An empty or unlisted value ends up here, such as the empty one that "--export" alone
            // gives.
            throw new ArgumentException("--" + option + " does not take '" + value + "'");
        }
    }
}
