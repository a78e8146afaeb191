/*
 * Shared static helpers for the rest of the program: debug timing records, parsing entry points,
 * conversion of tag text into colours, numbers and inch measures, scaling between DPI values,
 * export and mail actions, printing setup, CSV output and message boxes. The parse helpers each
 * build a Parsing.ParseFileClass and call parse() on it. The export and mail helpers report
 * failures through an out string or through the dialog helpers, and log them with DebugClass.
 * sendMail and SendMailOnly both work on the one lazily created Settings.mailMessage.
 * StartWaitingThread, StopWaitingThread and CleanWaitingThread share the static tWaitingForm, and
 * every start stops the previous waiting thread first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using ExPrD.Common;
using System.Reflection;

namespace ExPrD {
    static class Procedures {
        /// <summary>
        /// Timing texts gathered by addTime in call order; they stay until clearStoredTimes, and
        /// showTimes prints them numbered from 1.
        /// </summary>
        static List<String> _times = new List<String>();

        /// <summary>
        /// Not one of MessageBoxOptions' named members, so it is cast. It is passed as the options
        /// argument of all four dialog helpers further down.
        /// </summary>
        private const MessageBoxOptions MessageBoxTopMost = (MessageBoxOptions)0x40000;

        internal static void addTime(String time)
        {
            _times.Add(time);
        }

        internal static void clearStoredTimes()
        {
            _times.Clear();
        }

        internal static void showTimes()
        {
            DebugClass.debugMessage("//****** TIMES ******//");
            int i = 1;
            foreach (String s in _times)
            {
                DebugClass.debugMessage(String.Format("Line {0} : ", i) + s);
                ++i;
            }
            DebugClass.debugMessage("-------- /TIMES/ --------");
        }

        internal static void saveTextFile(String output) {
            // An empty name shows an error dialog and writes nothing. A null name passes this
            // check, and the ArgumentNullException from WriteAllLines is then reported by the
            // catch below.
            if (output == String.Empty) {
                ShowError(Errors.invalidFileName);
                return;
            }
            try {
                // Writes the lines held in Constants.inputFileText in the encoding named by
                // Settings.DefaultEncoding, replacing any existing file; failures are shown to the
                // user rather than returned.
                File.WriteAllLines(output, Constants.inputFileText.ToArray(), Encoding.GetEncoding(Settings.DefaultEncoding));
            }
            catch (Exception ex) {
                DebugClass.debugError("Error saving text file: " + ex.ToString());
                MessageBox.Show(String.Format(Errors.exportFailed, ex.Message), "[ExPrint] Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        internal static void parseFile(String fileName)
        {
            DebugClass.debugMessage("Parse file: " + fileName);

            DateTime dt = DateTime.Now;
            Parsing.ParseFileClass pf = new Parsing.ParseFileClass(fileName);
            // Only the constructor is timed, and the result goes into a static field; the parse()
            // call below is not included in LastParseFileTimeMS.
            Parsing.ParseFileClass.LastParseFileTimeMS = (DateTime.Now - dt).TotalMilliseconds;
            DebugClass.debugMessage("ParseFileClass - parseFile preparation: " + Parsing.ParseFileClass.LastParseFileTimeMS + " ms");

            pf.parse();
        }

        internal static void parseStream(FileStream stream)
        {
            // A null stream is ignored without any message.
            if (stream == null)
                return;
            DebugClass.debugMessage("Parse stream: " + stream.Name);

            Parsing.ParseFileClass pf = new Parsing.ParseFileClass(stream);
            pf.parse();
        }

        internal static void parseLines(ref String[] lines)
        {
            DebugClass.debugMessage("Load lines: ");

            Parsing.ParseFileClass pf = new Parsing.ParseFileClass(ref lines);
            pf.parse();
        }

        internal static PointF getBookmark(Hashtable bookmarks, String bookmarkName)
        {
            PointF point = new PointF();
            try
            {
                // A missing key gives null, and unboxing null to PointF throws, so an unknown
                // bookmark ends up as BadTagException, as does a value that is not a PointF.
                point.X = ((PointF)bookmarks[bookmarkName]).X;
                point.Y = ((PointF)bookmarks[bookmarkName]).Y;
            }
            catch (Exception e)
            {
                DebugClass.debugError("GetBookmark \"" + bookmarkName + "\": " + e.Message);
                throw new BadTagException();
            }
            return point;
        }

        internal static Color getColorFromParams(String value)
        {
            int subValue = -1;
            String strValue = string.Empty;

            // A value without a comma is treated as a colour name, matched exactly and
            // case-sensitively against Constants.supportedColorNames. The colour at the same index
            // in supportedColorValues is returned. An unknown name falls through, finds no comma
            // below and gives black.
            if (value.Contains(",") == false)
            {      // searching color name - retrieve Color
                for (int i = 0; i < Constants.supportedColorNames.Length; i++)
                    if (Constants.supportedColorNames.GetValue(i).Equals(value))
                    {
                        subValue = i;
                        break;
                    }
                if (subValue != -1)
                    return (Color)Constants.supportedColorValues.GetValue(subValue);
            }
            #region get color value by RGB
            // searching color RGB - retrieve Color
            subValue = value.IndexOf(',');
            // Parses "r,g,b" part by part, for example "255,128,0" gives Color.FromArgb(255, 128,
            // 0). Any unreadable part gives black.
            if (subValue != -1)
            {
                int redColorValue = -1, greenColorValue = -1, blueColorValue = -1;

                #region get red color value
                strValue = value.Substring(0, subValue);
                try
                {
                    redColorValue = Convert.ToInt32(strValue);
                }
                catch (Exception)
                {
                    DebugClass.debugError("GetColorFromParams - redColorValue is: \"" + strValue + "\"");
                    return Color.Black;
                }
                #endregion get red color value
                // The text after the first comma is kept, so "255,128,0" becomes "128,0" and the
                // green value is read up to the next comma.
                value = value.Substring(subValue + 1);
                #region  get green color value
                subValue = value.IndexOf(',');
                if (subValue == -1) return Color.Black; // neplatny format
                strValue = value.Substring(0, subValue);
                try
                {
                    greenColorValue = Convert.ToInt32(strValue);
                }
                catch (Exception)
                {
                    DebugClass.debugError("GetColorFromParams - greenColorValue is: \"" + strValue + "\"");
                    return Color.Black;
                }
                #endregion get green color value
                value = value.Substring(subValue + 1);
                // A trailing comma such as "10,20," leaves an empty blue part and gives black.
                // "1,2,3,4" leaves "3,4", which Convert.ToInt32 rejects, so it also gives black.
                if (value.Equals(string.Empty))
                    return Color.Black;
                #region get blue color value
                try
                {
                    blueColorValue = Convert.ToInt32(value);
                }
                catch (Exception)
                {
                    DebugClass.debugError("GetColorFromParams - blueColorValue is: \"" + value + "\"");
                    return Color.Black;
                }
                #endregion get blue color value
                // A component outside 0 to 255, for example "300,0,0", skips this return and ends
                // in black.
                if (greenColorValue >= 0 && greenColorValue < 256 &&
                    redColorValue >= 0 && redColorValue < 256 &&
                    blueColorValue >= 0 && blueColorValue < 256)
                    return Color.FromArgb(redColorValue, greenColorValue, blueColorValue);
            }
            #endregion get color value by RGB
            return Color.Black;
        }

        internal static float getFloatFromString(String expr, String debugErrorMessage)
        {
            return Convert.ToSingle(getDoubleFromString(expr, debugErrorMessage));
        }

        internal static double getDoubleFromString(String expr, String debugErrorMessage)
        {
            double val = 0;
            try
            {
                // Both '.' and ',' are turned into the current culture's decimal separator, so
                // either one works as the decimal mark. Under a culture that uses ',', "1.5"
                // becomes "1,5" and reads as 1.5. A value with grouping such as "1,234.5" becomes
                // "1.234.5" under a '.' culture, fails and raises BadTagException. At least one of
                // the two Replace calls always runs, so a null expr also ends in BadTagException.
                if (NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0] != '.')
                    expr = expr.Replace('.', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                if (NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0] != ',')
                    expr = expr.Replace(',', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                val = Convert.ToDouble(expr);
            }
            catch (Exception)
            {
                DebugClass.debugError(debugErrorMessage + ": \"" + expr + "\"");
                throw new BadTagException();
            }
            return val;
        }

        internal static int getIntFromString(String expr, String debugErrorMessage)
        {
            int res = 0;
            try
            {
                if (NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0] != '.')
                    expr = expr.Replace('.', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                if (NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0] != ',')
                    expr = expr.Replace(',', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                // The same separator rewrite happens here, but Convert.ToInt32 accepts no decimal
                // part, so "1.5" or "1,5" throws and becomes BadTagException.
                res = Convert.ToInt32(expr);
            }
            catch (Exception)
            {
                DebugClass.debugError(debugErrorMessage + ": \"" + expr + "\"");
                throw new BadTagException();
            }
            return res;
        }

        internal static void AddWidth(ref PointF point, float width, float DpiX)
        {
            // Scales a width measured at DpiX into hundredths of an inch and moves the point right
            // by it; for example width 300 at DpiX 300 adds 100.
            point.X += width * 100 / DpiX;
        }

        internal static Font getFontForDPI(Font textFont, float DpiY, float fontSize = 0)
        {
            return AppCache.Instance.GetFontForDPI(textFont, DpiY, fontSize);
        }

        internal static float GetFontSizeForDPI(float fontSize, float DpiY)
        {
            // Point size to device units: 72 points make an inch, so 12 at DpiY 96 gives 16.
            return fontSize * DpiY / 72f;
        }

        internal static String getNextWord(String line)
        {
            // "abc def" gives "abc", and a line without whitespace is returned whole. An empty
            // line therefore gives an empty string.
            int pos = line.IndexOfAny(Constants.whiteSpaceArray);
            if (pos == -1)
                return line;
            // Leading whitespace returns only that first character, so " abc" gives " ", which
            // lets a caller step over the whitespace one character at a time.
            if (pos == 0)
                return line[0].ToString();   // biele znaky na zaciatku riadku => vraciam prvy
            return line.Substring(0, pos);
        }

        internal static void sendMail(String filename, IntPtr parentFormHandle, AttachmentType attachmentType, bool showDialog)
        {
            // The message object lives in Settings and is reused between calls; it is created here
            // on first use.
            if (Settings.mailMessage == null)
            {
                Settings.mailMessage = new MAPI.MailMessage();
            }
            filename = Path.GetFileNameWithoutExtension(filename);
            String extension = string.Empty;
            if (attachmentType == AttachmentType.attachmentPDF)
                extension = ".pdf";
            else if (attachmentType == AttachmentType.attachmentXPR)
                extension = ".xpr";

            String pathName = Path.GetTempPath() + filename + extension;
            int i = 0;
            // Tries name.ext, then name_1.ext up to name_10.ext. The loop stops with i at 11 only
            // when name_10 also exists. In that case the next line falls back to a fresh temporary
            // file name with the extension appended. An attachment type other than PDF or XPR
            // leaves the extension empty and adds no attachment.
            while (File.Exists(pathName) && ++i <= 10)
                pathName = Path.GetTempPath() + filename + "_" + i + extension;
            if (i > 10 && File.Exists(pathName))
                pathName = Path.GetTempFileName() + extension;
            // The shared message carries only the file being mailed now.
            Settings.mailMessage.ClearAttachments();
            switch (attachmentType)
            {
                case AttachmentType.attachmentPDF:
                    String error;
                    // If PDF export fails, the error dialog is shown and the method returns before
                    // sending and before the temp-file delete below.
                    if (savePdfFile(pathName, out error) != Export.ExportResult.RESULT_OK)
                    {
                        ShowError(String.Format(Errors.emailFailed, Errors.pdfAttachmentFailed));
                        return;
                    }
                    Settings.mailMessage.AddAttachment(pathName);
                    break;
                case AttachmentType.attachmentXPR:
                    saveTextFile(pathName);
                    Settings.mailMessage.AddAttachment(pathName);
                    break;
            }

            int returnValue = MAPI.MailMessage.RESULT_FAILURE;
            // The interactive mail dialog is used only when it was asked for and a parent window
            // handle exists; otherwise the message is sent directly.
            if (showDialog && parentFormHandle != IntPtr.Zero)
                returnValue = Settings.mailMessage.SendMailDialog(parentFormHandle);
            else
                returnValue = Settings.mailMessage.SendMail();
            // A user who cancels the dialog gets no error message, and neither does a successful
            // send.
            if (returnValue != MAPI.MailMessage.RESULT_OK && returnValue != MAPI.MailMessage.RESULT_USER_ABORT)
            {
                ShowError(String.Format(Errors.sendMailFailed, MAPI.MailMessage.getMessage(returnValue)));
            }
            try
            {
                // The temp attachment is removed after sending whatever the outcome; a failed
                // delete is only logged.
                File.Delete(pathName);
            }
            catch (Exception ex)
            {
                DebugClass.debugError("Delete temp mail attachment file: ", ex);
            }

        }

        internal static Thread tWaitingForm = null;
        /// <summary>
        /// The waiting form is asked to close and its thread is aborted only when it has not ended
        /// within two seconds: an abort that lands inside the window system's calls (as under Mono)
        /// can bring the whole process down. tWaitingForm is always cleared, even if the abort
        /// throws.
        /// </summary>
        internal static void StopWaitingThread()
        {
            try
            {
                // A thread that had not shown its window yet at the first request gets a second one.
                for (int i = 0; i < 2 && tWaitingForm != null && tWaitingForm.IsAlive && !tWaitingForm.Join(i * 1000); i++)
                    frmWaiting.StopWaiting();
                // The loop's first pass checks with Join(0) and does not wait, and its second
                // waits up to one second. This last check waits one more second before Abort,
                // which makes the two seconds described above. Any exception, including one from
                // Abort, is logged.
                if (tWaitingForm != null && tWaitingForm.IsAlive && !tWaitingForm.Join(1000))
                    tWaitingForm.Abort();
            }
            catch (Exception ex)
            {
                DebugClass.debugError("Stop waiting thread", ex);
            }
            finally
            {
                CleanWaitingThread();
            }
        }

        internal static void StartWaitingThread(bool startThread)
        {
            // Any earlier waiting thread is stopped first, so tWaitingForm refers to at most one
            // thread created here.
            StopWaitingThread();
            tWaitingForm = new Thread(new ThreadStart(startWaiting));
            // With startThread false the thread is only created, and the caller must call Start on
            // tWaitingForm. A thread that was never started is not alive, so a later
            // StopWaitingThread skips the join and abort and just clears the field.
            if (startThread)
                tWaitingForm.Start();
        }

        internal static void CleanWaitingThread()
        {
            try
            {
                frmWaiting.StopWaiting();
            }
            catch (Exception ex)
            {
                DebugClass.debugError("CLEAN waiting thread", ex);
            }
            finally
            {
                // Cleared even when StopWaiting throws, so the next StartWaitingThread always
                // begins from a null field.
                tWaitingForm = null;
            }
        }

        private static void startWaiting()
        {
            // Runs on the waiting thread. Exceptions are caught and logged here because an
            // unhandled exception on a secondary thread would end the process.
            try
            {
                frmWaiting.StartWaiting();
            }
            catch (Exception ex)
            {
                DebugClass.debugError("Start waiting", ex);
            }
        }

        internal static Export.ExportResult savePdfFile(String output, out String error)
        {
            error = String.Empty;
            if (output == String.Empty) {
                error = Errors.invalidFileName;
                return Export.ExportResult.RESULT_FAILED;
            }
            DebugClass.debugMessage("PDF export started");
            try {
                Export.ExportPDF ep = new Export.ExportPDF();
                ep.export(output);
                // Only RESULT_FAILED fills the error text. RESULT_MISTAKES is returned with an
                // empty error, so callers must check the result value and not the error string.
                switch (ep.ExportStatus)
                {
                    case Export.ExportResult.RESULT_OK:
			            break;
                    case Export.ExportResult.RESULT_MISTAKES:
     			        break;
                    case Export.ExportResult.RESULT_FAILED:
                        error = String.Format(Errors.pdfExportFailedError, ep.ExportMessage);
                        break;
                }
                // The exporter's own status is passed through; RESULT_FAILED is returned after the
                // try only when an exception was thrown or the name was empty.
                return ep.ExportStatus;
            }
            catch (Exception ex) {
                DebugClass.debugError("Error saving PDF file: " + ex.ToString());
                error = String.Format(Errors.pdfExportFailedError, ex.Message);
            }
            return Export.ExportResult.RESULT_FAILED;
        }

        internal static Export.ExportResult saveHtmlFile(String output_dir, out String error)
        {
            error = String.Empty;
            // An empty directory fails at once with Errors.invalidDir and no export is attempted;
            // the result and error rules then follow savePdfFile.
            if (output_dir == String.Empty)
            {
                error = Errors.invalidDir;
                return Export.ExportResult.RESULT_FAILED;
            }
            DebugClass.debugMessage("HTML export started");
            try
            {
                Export.ExportHTML eh = new Export.ExportHTML();
                eh.export(output_dir);
                switch (eh.ExportStatus)
                {
                    case Export.ExportResult.RESULT_OK:
                        break;
                    case Export.ExportResult.RESULT_MISTAKES:
                        break;
                    case Export.ExportResult.RESULT_FAILED:
                        error = String.Format(Errors.htmlExportFailedError, eh.ExportMessage);
                        break;
                }
                return eh.ExportStatus;
            }
            catch (Exception ex)
            {
                DebugClass.debugError("Error exporting HTML files: " + ex.ToString());
                error = String.Format(Errors.htmlExportFailedError, ex.Message);
            }
            return Export.ExportResult.RESULT_FAILED;
        }

        internal static Export.ExportResult ExportExcel(String output, out String error)
        {
            // Has no empty-name check, unlike the PDF and HTML exports. An unusable output name
            // reaches the exporter, and anything it throws is turned into RESULT_FAILED with the
            // exception message.
            error = String.Empty;
            DebugClass.debugMessage("EXCEL export started");
            try
            {
                Export.ExportExcel ee = new Export.ExportExcel();
                ee.export(output);
                switch (ee.ExportStatus)
                {
                    case Export.ExportResult.RESULT_OK:
			            break;
                    case Export.ExportResult.RESULT_MISTAKES:
     			        break;
                    case Export.ExportResult.RESULT_FAILED:
                        error = String.Format(Errors.excelExportFailedError, ee.ExportMessage);
                        break;
                }
                return ee.ExportStatus;
            }
            catch (Exception ex)
            {
                DebugClass.debugError("Error exporting EXCEL files: " + ex.ToString());
                error = String.Format(Errors.excelExportFailedError, ex.Message);
            }
            return Export.ExportResult.RESULT_FAILED;
        }

        internal static void sendErrorMail(String filename, String logfile, String error, IntPtr parentHandle)
        {
            // The body holds the file name without its path, the program version, the company name
            // and, when a license item is loaded, its extended text. The processed file and the
            // log are attached.
            String message = "Pri spracovaní súboru \"" + Path.GetFileName(filename) + "\" nastala chyba: '" + error + "'"
                + "\n\nVerzia programu: " + ExPrDVersion.versionMajor + "." + ExPrDVersion.versionMinor
                + "\nSpoločnosť: " + Settings.CompanyNameFromDB;
            if(Settings.LicenseItemFromDB != null)
                message += "\nLicencia: " + Settings.LicenseItemFromDB.ToExtendedString();
            MAPI.MailMessage mm = new MAPI.MailMessage("[" + Settings.ProgramName + "] Error message", message);
            mm.AddAttachment(filename);
            mm.AddAttachment(logfile);
            mm.AddRecipientTo("support@helpdesk.example");
            // Opens the mail dialog for the user to confirm and send. The result is not checked,
            // and a new MailMessage is used instead of the shared Settings.mailMessage.
            mm.SendMailDialog(parentHandle);
        }
        internal static void sendWarningMail(String filename, String logfile, String warning, IntPtr parentHandle)
        {
            String message = "Pri spracovaní súboru \"" + Path.GetFileName(filename) + "\" sa vyskytla varovanie: '" + warning + "'"
                + "\n\nVerzia programu: " + ExPrDVersion.versionMajor + "." + ExPrDVersion.versionMinor
                + "\nSpoločnosť: " + Settings.CompanyNameFromDB;
            if (Settings.LicenseItemFromDB != null)
                message += "\nLicencia: " + Settings.LicenseItemFromDB.ToExtendedString();
            MAPI.MailMessage mm = new MAPI.MailMessage("[" + Settings.ProgramName + "] Warning message", message);
            mm.AddAttachment(filename);
            mm.AddAttachment(logfile);
            mm.AddRecipientTo("support@helpdesk.example");
            mm.SendMailDialog(parentHandle);
        }

        internal static bool DeleteInputFile(String input)
        {
            bool returnValue = false;
            try
            {
                // A relative path is resolved against the current directory. The result is true
                // only when the file existed and the delete succeeded; a missing file or any
                // exception gives false.
                if (File.Exists(Path.GetFullPath(input)))
                {
                    File.Delete(Path.GetFullPath(input));
                    returnValue = true;
                }
            }
            catch (Exception ex)
            {
                DebugClass.debugError("[DeleteInputFile] Exception occurred: ", ex);
            }
            return returnValue;
        }

        /// <summary>
        /// Hands an exported file to the program that opens its type: the shell on Windows, the
        /// desktop's opener (xdg-open) elsewhere, which Mono's own shell execute finds but does not run.
        /// </summary>
        internal static System.Diagnostics.Process OpenFile(string path)
        {
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                // The path is quoted so that one containing spaces reaches xdg-open as a single
                // argument. On Unix the returned process is xdg-open itself, not the viewer it
                // hands the file to.
                return System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("xdg-open", "\"" + path + "\"") { UseShellExecute = false });
            }
            return System.Diagnostics.Process.Start(path);
        }

        internal static bool CheckPrinterPaperSizes(PrinterSettings ps, PaperSizeSettings paper)
        {
            foreach (PaperSize s in ps.PaperSizes)
            {
                // Width and height must both match exactly, in the hundredths of an inch used by
                // PaperSize. A size listed with width and height swapped does not count.
                if (s.Width == paper.PaperWidth && s.Height == paper.PaperHeight)
                    return true;
            }
            return false;
        }

        internal static bool PreparePrinting(PrintDocument pd, PrintDialog printDialog)
        {
            try
            {
                if (pd == null)
                    return false;
    #region Settings preparation
                // A default Margins is one inch on each side. The same instance is put on the
                // printer settings and, when there is one, on the dialog's settings, so both show
                // the same margins.
                Margins marginPrinter = new Margins();
                // Paper size and orientation come from Settings.DefaultPaperSizeSettings and are
                // written to both the document's and the printer's default page settings, so the
                // two agree before printing.
                pd.PrinterSettings.DefaultPageSettings.PaperSize = pd.DefaultPageSettings.PaperSize = Settings.DefaultPaperSizeSettings.GetOriginalPaperSize();
                pd.PrinterSettings.DefaultPageSettings.Landscape = pd.DefaultPageSettings.Landscape = Settings.DefaultPaperSizeSettings.Landscape;
                pd.PrinterSettings.DefaultPageSettings.Margins = marginPrinter;
                if (printDialog != null)
                    printDialog.PrinterSettings.DefaultPageSettings.Margins = marginPrinter;
                #endregion

            }
            catch (Exception ex)
            {
                DebugClass.debugError("[PreparePrinting] Exception occurred: ", ex);
                return false;
            }
            return true;
        }

        internal static void SerializeSettings(object o, String prefix = "")
        {
            try
            {
                XmlSerializer xmlSerializer = new XmlSerializer(o.GetType());
                // The file is named from the prefix plus "out..xml" and is relative to the current
                // directory, so it overwrites an earlier dump with the same prefix. A null object
                // or a serializer error is only logged.
                using (TextWriter tw = new StreamWriter(prefix + "out..xml"))
                {
                    xmlSerializer.Serialize(tw, o);
                    tw.Close();
                }
            }
            catch (Exception ex)
            {
                DebugClass.debugError("[SerializeSettings] Exception occurred: ", ex);
            }
        }

        internal static int GetIntValueInInches(String content)
        {
            int val = int.MaxValue;
            String s = content.TrimEnd(new char[] { '>' });
            // Any trailing '>' from the tag is removed before the unit suffix is checked.
            if (s.EndsWith("hi", StringComparison.OrdinalIgnoreCase))
            {
                s = s.TrimEnd(Settings.MeasureUnitEndChars);
                // A "hi" value is already in hundredths of an inch and is returned as read. A
                // number that Convert.ToInt32 cannot read throws its own exception here, not
                // BadTagException.
                val = Convert.ToInt32(s);
            }
            else if (s.EndsWith("mm", StringComparison.OrdinalIgnoreCase))
            {
                s = s.TrimEnd(Settings.MeasureUnitEndChars);
                val = Convert.ToInt32(s); 
                // Millimetres become hundredths of an inch: 254mm gives 10 * 254 / 2.54 = 1000.
                // Convert.ToInt32 rounds the double to the nearest integer, with halves going to
                // the even number.
                val = Convert.ToInt32(10 * val / 2.54);
            }
            else
            {
                DebugClass.debugError("[GetIntValueInInches] Bad suffix: \"" + content + "\"");
                throw new BadTagException();
            }
            return val;
        }

        internal static double GetDoubleValueInInches(String content, String msg = "Error while converting text value to double")
        {
            double val = double.NaN;
            // Returns inches: "i" values as given, "hi" (hundredths of an inch) divided by 100,
            // millimetres divided by 25.4, for example 50.8mm gives 2.0.
            if (content.EndsWith("i", StringComparison.OrdinalIgnoreCase))  // 'i' from 'hi'- inch
            {
                double unit = content.EndsWith("hi", StringComparison.OrdinalIgnoreCase) ? 100 : 1;
                content = content.TrimEnd(Settings.MeasureUnitEndChars);
                val = getDoubleFromString(content, msg) / unit;
            }
            else if (content.EndsWith("mm", StringComparison.OrdinalIgnoreCase))
            {
                content = content.TrimEnd(Settings.MeasureUnitEndChars);
                val = getDoubleFromString(content, msg);
                val = val / 25.4;
            }
            else
            {
                // Any suffix other than "i", "hi" or "mm" is logged together with the caller's
                // message and raises BadTagException; a failed number read inside
                // getDoubleFromString does the same.
                DebugClass.debugError(msg + "\n[GetDoubleValueInInches] has bad suffix: \"" + content + "\"");
                throw new BadTagException();
            }
            return val;
        }

        internal static void SkipTagParam(ref String content, int pos)
        {
            // An empty string is left as it is.
            if (content.Length == 0) return;

            // A position of -1 drops only the first character, and any other position drops
            // everything before it: "abc" with pos 2 becomes "c". A position past the end throws.
            if (pos != -1) 
                content = content.Substring(pos);
            else 
                content = content.Substring(1);
        }

        public static T ParseEnum<T>(string value)
        {
            // Names are matched ignoring case; an unknown name throws ArgumentException.
            return (T)Enum.Parse(typeof(T), value, true);
        }

        internal static void ExportDataGridToCSV(ref DataGridView dataGrid, String filename)
        {
            try
            {
                using (StreamWriter sw = new StreamWriter(filename))
                {
                    foreach (DataGridViewColumn dc in dataGrid.Columns)
                    {
                        // Every header cell and every data cell is followed by
                        // Constants.CSV_SEPARATOR, so each line ends with a trailing separator.
                        sw.Write(dc.HeaderText);
                        sw.Write(Constants.CSV_SEPARATOR);
                    }
                    sw.WriteLine();
                    foreach (DataGridViewRow dr in dataGrid.Rows)
                    {
                        foreach (DataGridViewCell dc in dr.Cells)
                        {
                            // Values are written through their ToString form, so a null cell gives
                            // an empty field.
                            sw.Write(dc.Value);
                            sw.Write(Constants.CSV_SEPARATOR);
                        }
                        sw.Flush();
                        sw.WriteLine();
                    }
                    // The file ends with an extra empty line. Any failure is logged and shown in
                    // an error dialog, and the caller is not told.
                    sw.WriteLine();
                }
            }
            catch (Exception ex)
            {
                DebugClass.debugError("Procedures.ExportDataGridToCSV", ex);
                ShowError(Errors.FileSaveError);
            }
        }

        internal static DialogResult ShowQuestion(String question,
            MessageBoxButtons buttons = MessageBoxButtons.YesNoCancel)
        {
            // Each dialog helper is owned by Settings.FormMain, uses the first button as the
            // default and adds the MessageBoxTopMost option; they differ only in caption, icon and
            // the default buttons.
            return MessageBox.Show(
                Settings.FormMain, 
                question, 
                "Otázka", 
                buttons, 
                MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button1, 
                MessageBoxTopMost);
        }

        internal static DialogResult ShowError(String errMessage,
            MessageBoxButtons buttons = MessageBoxButtons.OK) 
        {
            return MessageBox.Show(
                Settings.FormMain,
                errMessage,
                "[ExPrint] Chyba", 
                buttons, 
                MessageBoxIcon.Error,
                MessageBoxDefaultButton.Button1, 
                MessageBoxTopMost);
        }

        internal static DialogResult ShowWarning(String warningMessage,
            MessageBoxButtons buttons = MessageBoxButtons.OK)
        {
            return MessageBox.Show(
                Settings.FormMain, 
                warningMessage, 
                "Varovanie", 
                buttons, 
                MessageBoxIcon.Warning,
                MessageBoxDefaultButton.Button1, 
                MessageBoxTopMost);
        }

        internal static DialogResult ShowInformation(String infoMessage,
            MessageBoxButtons buttons = MessageBoxButtons.OK)
        {
            return MessageBox.Show(
                Settings.FormMain, 
                infoMessage, 
                "Informácia", 
                buttons,
                MessageBoxIcon.Information,
                MessageBoxDefaultButton.Button1, 
                MessageBoxTopMost);
        }

        internal static bool ExportDataTableToCSV(ref DataTable dataTable, String filename)
        {
            bool returnValue = false;
            try
            {
                using (StreamWriter sw = new StreamWriter(filename))
                {
                    foreach (DataColumn dc in dataTable.Columns)
                    {
                        sw.Write(dc.ColumnName);
                        sw.Write(Constants.CSV_SEPARATOR);
                    }
                    sw.WriteLine();
                    foreach (DataRow dr in dataTable.Rows)
                    {
                        // DBNull values write as empty fields. Each row ends with a trailing
                        // separator, as in ExportDataGridToCSV.
                        foreach (Object obj in dr.ItemArray)
                        {
                            sw.Write(obj);
                            sw.Write(Constants.CSV_SEPARATOR);
                        }
                        sw.Flush();
                        sw.WriteLine();
                    }
                    sw.WriteLine();
                }
                // Reached only when the whole file was written. On failure the error dialog is
                // shown and false is returned.
                returnValue = true;
            }
            catch (Exception ex)
            {
                DebugClass.debugError("Procedures.ExportDataTableToCSV", ex);
                ShowError(Errors.FileSaveError);
            }
            return returnValue;
        }

        internal static float GetSizeForDPI(float size, float sourceDpi, float targetDpi)
        {
            // Equal DPIs return the size untouched, which also covers both being zero.
            if (sourceDpi == targetDpi)
                return size;
            // A zero source DPI with a nonzero target gives NaN and not an exception, so callers
            // must expect NaN.
            if (sourceDpi == 0)
                return float.NaN;
            return size * targetDpi / sourceDpi;
        }

        internal static float ConvertForDpi(float value, float dpi)
        {		// XML tags have values for DPI 100 - convert them to actual DPIs
            // For example 50 at DPI 300 gives 150.
            return value * dpi / 100f;
        }

        internal static double ConvertForDpi(double value, int dpi)
        {
            // Same scaling for doubles with an integer DPI: 2.5 at DPI 200 gives 5.0.
            return value * dpi / 100d;
        }

        internal static void SendMailOnly(ExPrint.ExPrintArguments ea, IntPtr parentFormHandle, bool showDialog)
        {
            if (Settings.mailMessage == null)
            {
                Settings.mailMessage = new MAPI.MailMessage();
            }
            String extension = String.Empty;
            String pathName = String.Empty;
            String fileWithoutPath = String.Empty;
            // An empty input name adds no attachment, and the shared message is then sent with
            // whatever it already holds. This method does not clear attachments left from earlier
            // calls.
            if (!ea.InputFilename.Equals(String.Empty))
            {
                fileWithoutPath = Path.GetFileNameWithoutExtension(ea.InputFilename);
                if (ea.MailAttachmentType == AttachmentType.attachmentPDF)
                    extension = ".pdf";
                else if (ea.MailAttachmentType == AttachmentType.attachmentXPR)
                    extension = ".xpr";
                DebugClass.debugTimeRunning("before attachment");
                switch (ea.MailAttachmentType)
                {
                    case AttachmentType.attachmentPDF:
                        {
                            pathName = Path.GetTempPath() + fileWithoutPath + extension;
                            int i = 0; // pokusi sa do 10ich prechodov, ak nenajde unikatny nazov suboru, tak vygeneruje novy prazdny subor 
                            while (File.Exists(pathName) && ++i <= 10)
                                pathName = Path.GetTempPath() + fileWithoutPath + "_" + i + extension;
                            if (i > 10 && File.Exists(pathName))
                                pathName = Path.GetTempFileName() + extension;
                            // Sets the export type and output name on the caller's arguments
                            // object, so the caller sees these values after the call.
                            ea.ExportType = Export.ExportType.PdfExport;
                            ea.OutputFilename = pathName;
                            Export.ExportFileOnly.export(ea, false);
                            Settings.mailMessage.AddAttachment(pathName);
                        }
                        break;
                    case AttachmentType.attachmentXPR:
                        // For XPR the input file itself is parsed and attached by its full path.
                        // pathName stays empty, so the file is not deleted afterwards.
                        parseFile(ea.InputFilename);
                        Settings.mailMessage.AddAttachment(Path.GetFullPath(ea.InputFilename));
                        break;
                }
                DebugClass.debugTimeRunning("attachment added");
            }

            int returnValue = MAPI.MailMessage.RESULT_FAILURE;
            // Here the dialog is shown even when parentFormHandle is zero. NoWait is passed on to
            // it.
            if (showDialog)
            {
                DebugClass.debugTimeRunning("before dialog");
                returnValue = Settings.mailMessage.SendMailDialog(parentFormHandle, ea.UserSettings.NoWait);
                DebugClass.debugTimeRunning("after dialog");
            }
            else
                returnValue = Settings.mailMessage.SendMail();
            // With NoWait set, send failures are not shown to the user.
            if (returnValue != MAPI.MailMessage.RESULT_OK && returnValue != MAPI.MailMessage.RESULT_USER_ABORT && ea.UserSettings.NoWait == false)
            {
                ShowError(String.Format(Errors.sendMailFailed, MAPI.MailMessage.getMessage(returnValue)));
            }
            try
            {
                // Only a temp PDF made above is removed; a failed delete is only logged.
                if (!pathName.Equals(String.Empty))
                    File.Delete(pathName);
            }
            catch (Exception ex)
            {
                DebugClass.debugError("Delete temp mail attachment file: ", ex);
            }
        }

        internal static void SendMailAsynchronously(IntPtr parentFormHandle)
        {
            MessageBox.Show("start");
            Settings.mailMessage.SendMailDialog(new IntPtr(0));
            MessageBox.Show("end");
        }

        internal static ExPrint.ComponentMode GetComponentMode(String mode)
        {
            // "ro" and "rw" in any letter case select the mode; any other text gives NotSet.
            switch (mode.ToLower())
            {
                case "ro": return ExPrint.ComponentMode.ReadOnly;
                case "rw": return ExPrint.ComponentMode.ReadWrite;
            }
            return ExPrint.ComponentMode.NotSet;
        }

        /// <summary>http://www.codeproject.com/Articles/12585/The-NET-Executable-File-Format-in-Detail</summary>
        internal static DateTime RetrieveLinkerTimestamp()
        {
            String filePath = System.Reflection.Assembly.GetExecutingAssembly().Location;
            // Get the file.
            byte[] b = new byte[2048];
            System.IO.Stream s = null;

            try
            {
                // Only the first 2048 bytes are read, which is enough to reach the PE header of
                // the running assembly's file.
                s = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                s.Read(b, 0, 2048);
            }
            finally
            {
                if (s != null) s.Close();
            }
            // In the PE format the four bytes at offset 60 give the position of the PE signature.
            // The linker time stamp, in seconds since 1970-01-01 UTC, sits eight bytes after it.
            int i = System.BitConverter.ToInt32(b, 60);
            int secondsFrom1970 = System.BitConverter.ToInt32(b, i + 8);
            DateTime retValue = new DateTime(1970, 1, 1, 0, 0, 0);
            retValue = retValue.AddSeconds(secondsFrom1970);
            // Only the whole hours of the local UTC offset are added, so a +5:30 zone shifts the
            // time by 5 hours.
            retValue = retValue.AddHours(TimeZone.CurrentTimeZone.GetUtcOffset(retValue).Hours);
            return retValue;
        }

        internal static float getRowDiff(double val1, double val2, double LPI)
        {
            // Converts 1-based row numbers at LPI lines per inch into a distance in hundredths of
            // an inch; rows 7 and 1 at LPI 6 give 600/6 - 0 = 100.
            return Convert.ToSingle((val1 - 1)*100/LPI) - Convert.ToSingle((val2 - 1)*100/LPI);
        }
    }
}
