/*
 * Collects debug and error messages into a single shared debug form and mirrors them to the
 * log4net logger. Shows that form on request and saves its messages to disk, either as plain text
 * or in BinaryWriter format. Each save adds printer and OS details after the messages. The saved
 * file is built from the form's Messages collection, so anything cleared with ClearDebugMessages
 * is no longer saved.
 */
using System;
using System.Reflection;
using log4net;
using System.IO;
using System.Windows.Forms;


namespace ExPrD
{
    static class DebugClass
    {
        /// <summary>
        /// Created once during static initialisation and reused for every call, so messages
        /// accumulate until ClearDebugMessages is called.
        /// </summary>
        private static frmDebug debugForm = new frmDebug();

        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        internal static void showDebugMessages()
        {
            // Shown modally with Settings.FormMain as owner; the same form instance is shown each
            // time.
            debugForm.ShowDialog(Settings.FormMain);
            
        }

        internal static void ClearDebugMessages()
        {
            debugForm.ClearMessages();
        }

        internal static void debugMessage(string message)
        {
            debugForm.addMessage(message);
            _log.Debug(message);
        }

        /// <summary>
        /// Elapsed time is measured from Settings.StartTimeExPrint and formatted as a TimeSpan, for
        /// example "00:01:05.1234567". The log receives only the time, not msg.
        /// </summary>
        internal static void debugTimeRunning(string msg = "")
        {
            var timeRunning = (DateTime.Now - Settings.StartTimeExPrint);
            debugForm.addMessage(msg + " [time running: " + timeRunning.ToString() + "]");
            _log.DebugFormat("TIME running: {0}", timeRunning);
        }

        internal static void debugError(string message)
        {
            debugForm.addError(message);
            _log.Error(message);

        }

        /// <summary>
        /// The form gets the message and the full exception text on a new line; log4net receives
        /// the exception as a separate argument.
        /// </summary>
        internal static void debugError(string message, Exception ex)
        {
            debugForm.addError(message + "\n" + ex.ToString());
            _log.Error(message, ex);
        }

        /// <summary>
        /// Any exception, including one from a null filename on the Equals call, is caught and
        /// discarded, so the method returns with no indication of failure.
        /// </summary>
        internal static void saveLogBinary(string filename)
        {
            try
            {
                // An empty filename falls back to Constants.LOG_FILE, or to a file in the temp
                // folder when that constant is empty.
                if (filename.Equals(string.Empty))
                {
                    if (Constants.LOG_FILE.Equals(string.Empty))
                    {
                        filename = Path.GetTempPath() + "\\\\exprint-b.log";
                    }
                    else
                    {
                        filename = Constants.LOG_FILE;
                    }
                }
                // FileMode.Create overwrites an existing file at this path.
                FileStream fs = new FileStream(filename, FileMode.Create);

                using (BinaryWriter w = new BinaryWriter(fs))
                {
                    // The leading Int32 count covers only the messages. A reader must read that
                    // many length-prefixed strings and then treat the printer and OS lines as
                    // further strings.
                    w.Write(debugForm.Messages.Count);
                    foreach (string message in debugForm.Messages)
                    {
                        w.Write(message);
                    }


                    w.Write("Printer information:");
                    // Printer and OS sections each have their own try, so a failure in one writes
                    // its exception message as a string and the save continues.
                    try
                    {
                        System.Drawing.Printing.PrinterSettings settings = new System.Drawing.Printing.PrinterSettings();
                        w.Write("Valid:" + settings.IsValid.ToString());
                        w.Write(";Name:" + settings.PrinterName);
                        w.Write(";settings:" + settings.ToString());
                    }
                    catch (Exception ex)
                    {
                        w.Write(ex.Message);
                    }
                    w.Write("*OS information:");
                    try
                    {
                        w.Write(Environment.OSVersion.VersionString);
                        w.Write("-Processor counts: " + Environment.ProcessorCount.ToString());
                        w.Write("-.NET:" + Environment.Version.ToString());
                        w.Write("-Physical memory:" + Environment.WorkingSet.ToString());
                    }
                    catch (Exception ex)
                    {
                        w.Write(ex.Message);
                    }

                    w.Close();
                }
                fs.Close();



            }
            catch (Exception)
            {

            }

        }

        /// <summary>
        /// Same fallback, section order and silent failure as saveLogBinary, but written as
        /// readable text.
        /// </summary>
        internal static void saveLogPlain(string filename)
        {
            try
            {
                if (filename.Equals(string.Empty))
                {
                    if (Constants.LOG_FILE.Equals(string.Empty))
                    {
                        filename = Path.GetTempPath() + "\\\\exprint.log";
                    }
                    else
                    {
                        filename = Constants.LOG_FILE;
                    }
                }

                FileStream fs = new FileStream(filename, FileMode.Create);
                using (StreamWriter w = new StreamWriter(fs))
                {

                    w.Write("Messages count: ");
                    w.WriteLine(debugForm.Messages.Count);

                    foreach (string message in debugForm.Messages)
                    {
                        w.WriteLine(message);
                    }
                    w.WriteLine();
                    // Written with Write rather than WriteLine, so the printer fields continue on
                    // the "Printer information:" line.
                    w.Write("Printer information:");
                    try
                    {
                        System.Drawing.Printing.PrinterSettings settings = new System.Drawing.Printing.PrinterSettings();
                        w.Write("Valid:" + settings.IsValid.ToString());
                        w.Write(";Name:" + settings.PrinterName);
                        w.Write(";settings:" + settings.ToString());
                    }
                    catch (Exception ex)
                    {
                        // On failure the exception message ends the line instead of the printer
                        // fields.
                        w.WriteLine(ex.Message);
                    }
                    w.WriteLine();
                    // The OS version is written with WriteLine right after this header, so both
                    // appear on one line.
                    w.Write("*OS information:");
                    try
                    {
                        w.WriteLine(Environment.OSVersion.VersionString);
                        w.WriteLine("-Processor counts: " + Environment.ProcessorCount.ToString());
                        w.WriteLine("-.NET:" + Environment.Version.ToString());
                        w.WriteLine("-Physical memory:" + Environment.WorkingSet.ToString());
                    }
                    catch (Exception ex)
                    {
                        w.Write(ex.Message);
                    }
                    w.WriteLine();

                    // Flushes buffered text to the file stream before the writer and stream are
                    // closed.
                    w.Flush();
                    w.Close();
                }
                fs.Close();
            }
            catch (Exception)
            {

            }
        }
    }
}
