/*
 * Holds the program's process-wide state in static fields and properties: measurement units,
 * printer and paper defaults, border drawing options, licence data from the registry and the
 * settings database, and the switch for server notifications. Start-up goes through
 * InitializeSettings. It picks the registry path for the process bitness, copies registry licence
 * values into the database through UpdateSettingsFromRegistry, and ends by reloading user options
 * with loadSettings; SaveSettings writes those options back. Printer set-up
 * (InitPrintDefaultPrinter or InitPreviewDefaultPrinter) builds DefaultPrinterSettings and applies
 * the stored paper size, and a printer named on the command line takes precedence over the saved
 * one. Licence changes go through CheckLicense and are reported to the server only while
 * EnableNetworkCalls is true.
 */
namespace ExPrD
{
    using MAPI;
    using ExPrD.Common;
    using ExPrD.Database;
    using ExPrD.Export;

    using ExPrD.License;
    using ExPrD.Parsing;
    using ExPrD.Properties;
    using ExPrD.RecentFiles;
    using ExPrD.Communication;
    using ExPrint;
    using Microsoft.Win32;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Diagnostics;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Drawing.Text;
    using System.IO;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Security.Principal;
    using System.Text;
    using System.Threading;
    using System.Configuration;
    using System.Threading.Tasks;
    using System.Globalization;
    
    using System.Windows.Forms;

#pragma warning disable 1591
    /// <summary>
    /// Every member is static, so each value is shared by the whole process and every form reads
    /// the last write. Nothing here takes a lock, so writes from several threads are not
    /// coordinated.
    /// </summary>
    internal static class Settings
    {
        // jednotkove nastavenia
        internal static int units = (int)UnitsOfMeasure.Milimeters;

        internal static bool userChangedOrientation = false;

        internal static bool reloadingFile = false;
        internal static bool searchMatchUpcase = false;
        internal static bool printerPrinting = false;

        /// <summary>
        /// loadSettings reads this colour from the application's user settings (FocusColor), not
        /// from the database, and SaveSettings writes it back there; cyan applies until
        /// loadSettings runs.
        /// </summary>
        internal static Color colorFocus = Color.Cyan;

        //preview/print
        private static bool _replaceDiacritic = false;

        internal static DateTime dateExpiration = new DateTime(2009, 12, 31);

        /// <summary>
        /// setDefaultSettings resets this text to empty and searchMatchUpcase to false together.
        /// </summary>
        internal static string textToSearchUpcase = String.Empty;

        /// <summary>
        /// InitializeSettings writes this flag from checkLicense only when it is called with
        /// checkLicenseInfo true; otherwise it keeps its last value, which is false at start.
        /// </summary>
        private static bool _licenseValid = false;

        // nazov programu
        private static string title = "";

        // nastavenie pre PrintDocument - tlac vsetkych strán-true  alebo zadaneho rozsahu-false
        internal static bool allPagesShown = true;

        /// <summary>
        /// LoadDefaultPrinterName declares a local variable with the same name, so that method
        /// never touches this field.
        /// </summary>
        internal static PrinterSettings printerSettings = new PrinterSettings();

        // nov permanentne nastavenia (od v 1.2)
        internal static UserCustomSettings UserSettingsFromFile = new UserCustomSettings();

        /// <summary>
        /// Every registry read and write below goes through this path. It starts as the 32-bit
        /// path, and InitializeSettings replaces it with the Wow6432Node path when the process is
        /// 64-bit, so lookups made before that call use the 32-bit location.
        /// </summary>
        internal static string SUBKEY_EXPRINT_PROGRAM = programSubkeyName32;

        /// <summary>
        /// Last licence row read from the database. It is null until InitializeSettings loads it,
        /// and it stays null when the database holds none; ProgramRestricted, GetUserAccessStatus
        /// and UpdateLicense each branch on that null.
        /// </summary>
        private static LicenseItem _licenseItemInitFromDB = null;

        /// <summary>
        /// Cached copies of the database keys Printer.Preview and Printer.Print. loadSettings fills
        /// these fields directly, bypassing the property setters, so a load does not write the same
        /// values straight back.
        /// </summary>
        private static string _previewPrinterNameFromSettings = string.Empty;
        private static string _printPrinterNameFromSettings = string.Empty;

        internal static MailMessage mailMessage = null;
        /// <summary>
        /// Persisted as the boolean key AttachmentPDF: attachmentPDF is saved as true and every
        /// other value as false, and on load false becomes attachmentXPR.
        /// </summary>
        internal static AttachmentType mailAttachment = AttachmentType.attachmentPDF;
        internal static string InputFileName = String.Empty;

        internal static bool adjustLPI = false;

        private static bool _developerMode = false;

        internal static readonly char[] MeasureUnitEndChars = new char[] { 'i', 'I', 'm', 'M', 'h', 'H' };

        // nevyskusane parametre 2007
        internal static bool incorrectSN = false;
        internal static bool imageLateLoad = false;
        internal static bool imageStretching = false;
        internal static bool exportExcelAvailable = false;
        /// <summary>
        /// When this is not empty, InitPrintDefaultPrinter and InitPreviewDefaultPrinter try this
        /// printer first and ignore the saved printer names.
        /// </summary>
        internal static string UsePrinterNameFromCmdLine = String.Empty;

        /// <summary>
        /// LoadDefaultPrinterName fills this from a new PrinterSettings, whose PrinterName is the
        /// system default printer; it stays empty if that call throws.
        /// </summary>
        internal static string DefaultPrinterName = string.Empty;
        /// <summary>
        /// Null until InitPrintDefaultPrinter or InitPreviewDefaultPrinter creates it. The
        /// DefaultPaperSizeSettings setter checks for null, but setDefaultSettings passes it on
        /// unchecked and SetDefaultPrinter reads it directly, so one of the Init methods has to run
        /// before them.
        /// </summary>
        internal static PrinterSettings DefaultPrinterSettings = null;

        /// <summary>
        /// Starts as A4. Changes go through DefaultPaperSizeSettings, so an existing printer object
        /// picks up a paper size it supports.
        /// </summary>
        private static PaperSizeSettings _defaultPaperSizeSettings  = PaperSizeSettings.PaperA4;

        /// <summary>
        /// The FontFamilies getter fills this collection from the embedded .ttf resources the first
        /// time it finds the collection empty.
        /// </summary>
        internal static PrivateFontCollection _privateFonts = new PrivateFontCollection();

        /// <summary>
        /// Names of the GObjectType members that can carry a drawn border. They are kept as enum
        /// name strings so they can be compared with objectsWithBorders and the database rows.
        /// FocusedRectangle, Line and Rectangle have display names in GetGObjectsNameConversion but
        /// are not in this list.
        /// </summary>
        internal static readonly string[] ObjectsWithApplicableBorders = {   GObjectType.Barcode.ToString(), 
                                                                             GObjectType.BarcodeText.ToString(), 
                                                                             GObjectType.BarcodeArea.ToString(),
                                                                             GObjectType.FillRectangle.ToString(), 
                                                                             GObjectType.Image.ToString(), 
                                                                             GObjectType.Text.ToString(), 
                                                                             GObjectType.PagePrintableArea.ToString(),
                                                                             GObjectType.PageCustomArea.ToString()
                                                                          };

        /// <summary>
        /// GetGObjectsNameConversion builds this table on its first call and returns the same
        /// instance afterwards.
        /// </summary>
        private static Hashtable _gobjectsNameConversions = null;
        /// <summary>
        /// Enum names of the object types whose borders are drawn; DrawBorders tests membership by
        /// string. loadSettings rebuilds the list from the database rows with key Borders.Object.
        /// </summary>
        private static List<string> objectsWithBorders = new List<string>();
        /// <summary>
        /// While this is true, SaveSettings returns at once and nothing reaches the database or the
        /// user settings. A DeveloperMode change is then not followed by a save either.
        /// </summary>
        internal static bool IgnoreSaveSettingsWhileUpdating = false;
        /// <summary>
        /// Width and colour feed _bordersPen. The setters of ObjectBorderWidth and
        /// ObjectBorderColor rebuild the pen, so changing the fields through those properties keeps
        /// the pen in step.
        /// </summary>
        private static int _objectBorderWidth = 1;
        private static Color _objectBorderColor = Color.Red;
        /// <summary>
        /// Stays null until one of the two border setters runs, and loadSettings runs both; before
        /// that, DrawBordersPen returns null.
        /// </summary>
        internal static Pen _bordersPen = null;

        /// <summary>
        /// InitializeSettings computes this once from the current Windows user's group membership;
        /// it is false until then.
        /// </summary>
        private static bool _isAuthorizedToChangeSettings = false;

        internal static frmMain FormMain = null;

        internal static bool DeleteDataBindingFileOnExit = false;

        /// <summary>
        /// A single instance that UpdateSettingsFromRegistry overwrites field by field on every
        /// call. A licence type read earlier is kept when the type values are missing from the
        /// registry, because LicType is replaced only when all three are present.
        /// </summary>
        internal static LicenseItem LicItemFromRegistry = new LicenseItem();

        /// <summary>
        /// CleanBeforeExit cancels cts and then disposes those tasks in this list that have already
        /// finished or been cancelled.
        /// </summary>
        private static List<Task> _bgTasks = new List<Task>();
        private static CancellationTokenSource cts = new CancellationTokenSource();
        /// <summary>
        /// InitializeSettings replaces this with the database key ExPrint.Server.URL and falls back
        /// to the built-in address when that key is empty.
        /// </summary>
        private static string _exprintServerUrl = "https://exprint.talronex.sk";

        internal static DateTime StartTimeExPrint = DateTime.MinValue;

        /// <summary>
        /// Gate for every server call here: the Notify methods and notifyServerThread return
        /// without sending while it is false. loadSettings copies it from the user settings as its
        /// last step, so any notification attempted before then is skipped.
        /// </summary>
        internal static bool EnableNetworkCalls = false;

        #region methods

        private const string versionName = "Panda";

        /// <summary>
        /// Wow6432Node is the 32-bit view of HKLM\SOFTWARE as seen from a 64-bit process. Opening
        /// this path lets a 64-bit process read the same values that a 32-bit process finds under
        /// the plain path.
        /// </summary>
        internal const string programSubkeyName64 = @"SOFTWARE\Wow6432Node\TalroNex\ExPrint";
        internal const string programSubkeyName32 = @"SOFTWARE\TalroNex\ExPrint";

        /// <summary>
        /// Older key locations without the vendor level. GetOLDExprintRegistryKey and
        /// DeleteOLDExprintRegistryKey try the 32-bit one first and use the 64-bit one only when
        /// the first is absent.
        /// </summary>
        internal const string programSubkeyNameOld64 = @"SOFTWARE\Wow6432Node\ExPrint";
        internal const string programSubkeyNameOld32 = @"SOFTWARE\ExPrint";

        /// <summary>
        /// Value names under the program key: License holds the licence string, Value the serial
        /// number and Company the company name. UpdateSettingsFromRegistry and
        /// GetRegistryLicenseItem parse the three licence-type values.
        /// </summary>
        internal const string SUBKEY_LICENSE = "License";
        internal const string SUBKEY_SERIAL_NUMBER = "Value";
        internal const string SUBKEY_COMPANY_NAME = "Company";
        internal const string SUBKEY_LICENSE_TYPE = "LicenseType";
        internal const string SUBKEY_LICENSE_MODE = "LicenseMode";        
        internal const string SUBKEY_LICENSED_USERS_COUNT = "LicensedUsers";
        /// <summary>
        /// RegisterAfterFreshInstall writes this value with the server id taken from the database.
        /// </summary>
        internal const string SUBKEY_EXPRINT_SERVER_ID = "esid";

        /// <summary>
        /// Well-known SIDs of the built-in Administrators and Power Users groups.
        /// getIsAuthorizedToChangeSettings checks the same two groups through WindowsBuiltInRole.
        /// </summary>
        private const string ADMIN_GROUP_BUILTIN_SID = "S-1-5-32-544";
        private const string POWER_USERS_GROUP_BUILTIN_SID = "S-1-5-32-547";

        /// <summary>
        /// saveSerialNumberToRegistryKey writes the program name and the vendor name under these
        /// value names, next to the serial number.
        /// </summary>
        internal const string VERSION_REGISTRY_KEY = "Version";
        internal const string VENDOR_REGISTRY_KEY = "Vendor";

        /// <summary>
        /// Win32 DocumentProperties reads or edits a printer's DEVMODE. The kernel32 imports below
        /// lock, unlock and free the global memory handles through which a DEVMODE is passed.
        /// </summary>
        [DllImport("winspool.Drv", EntryPoint = "DocumentPropertiesW", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        private static extern int DocumentProperties(IntPtr hwnd, IntPtr hPrinter, [MarshalAs(UnmanagedType.LPWStr)] string pDeviceName, IntPtr pDevModeOutput, IntPtr pDevModeInput, int fMode);

        [DllImport("kernel32.dll", ExactSpelling = true)]
        public static extern IntPtr GlobalFree(IntPtr handle);

        [DllImport("kernel32.dll", ExactSpelling = true)]
        public static extern IntPtr GlobalLock(IntPtr handle);

        [DllImport("kernel32.dll", ExactSpelling = true)]
        public static extern IntPtr GlobalUnlock(IntPtr handle);

        #endregion methods

        #region units convert

        /// <summary>
        /// vrati nasobitel jednotky pre konverziu vzdialenosti bodov na jednotku zadanu na formulari
        /// </summary>
        /// <returns>nasobitel jednotky pre konverziu vzdialenosti bodov na jednotku zadanu na formulari</returns>
        internal static double GetUnitsMultiplier()
        {
            // Millimetres give 100. Every other unit gives 100 / 25.4 ≈ 3.937, that is 100 divided
            // by the number of millimetres in an inch, so the two results differ by exactly a
            // factor of 25.4.
            if (units == (int)UnitsOfMeasure.Milimeters)
            {
                return 100;
            }
            else
            {
                return 100 / 25.4;
            }
        }

        #endregion units convert

        #region licencne parametre
        // ####################################################################################################

        internal static bool ReplaceDiacritic
        {
            // The property only holds the flag. loadSettings fills it from Print.ReplaceDiacritics
            // and SaveSettings writes it back under the same key.
            get { return _replaceDiacritic; }
            set { _replaceDiacritic = value; }
        }

        internal static bool testAccess()
        {
            return true;
        }

        #endregion licencne parametre

        #region premenne a ich manipulacia
        // ####################################################################################################

        internal static bool ValidLicense
        {
            get { return _licenseValid; }
            set { _licenseValid = value; }
        }

        /// <summary>
        /// v pripade ohranicenej licencie je mozne tlacit iba jednu stranu, ak mame licenciu k dispozicii, tlacime vsetky strany
        /// </summary>
        internal static bool ProgramRestricted
        {
            get 
            {
                // A licence row from the database takes priority. Only without one does
                // CheckLicense decide, and a missing CheckLicense licence also counts as
                // restricted, so with no licence anywhere the program is restricted.
                if (LicenseItemFromDB != null)
                {
                    return (LicenseItemFromDB.LicType.License == ExPrintLicenseType.Restricted);
                }
                else
                {
                    return (CheckLicense.License == null) || (CheckLicense.License.License == ExPrintLicenseType.Restricted);
                }
            }
        }

        #endregion  premenne a ich manipulacia
        //#########################################################################################
        #region metody tykajuce sa ochrany programu licencnym suborom

        private static bool checkLicense()
        {
            // Delegates to CheckLicense.validation; InitializeSettings stores the result in
            // ValidLicense.
            return CheckLicense.validation();
        }

        internal static bool IsProgramModeAvailable(ExPrintStartupMode mode)
        {            
            return true;
        }
        #endregion metody tykajuce sa ochrany programu licencnym suborom
        #region metody ovladania koridoru a programu

        static string programBaseName
        {
            get
            {
                // Built from the version parts and the nickname: major 3 and minor 1 put "3.1"
                // after the program word, followed by a space and the nickname.
                return "ExPrint " + ExPrDVersion.versionMajor + "." + ExPrDVersion.versionMinor + " " + ExPrDVersion.GetCurrentVersionNickName();
            }
        }

        internal static string programNameDemo
        {
            get
            {
                return programBaseName + " (DEMO)";
            }
        }

        internal static string ProgramName
        {
            get
            {
                return programBaseName;
            }
        }

        internal static string VendorName
        {
            get
            {
                return "TalroNex s.r.o.";
            }
        }

        public static string Title
        {
            get
            {
                // The getter composes the title rather than returning the stored value. If the
                // stored title equals the name for the current licence, it is returned as is. If
                // it is the plain program name under a restricted licence, it gains " (DEMO)".
                // Anything else, for example "report.txt", comes back as "report.txt [" plus the
                // current name plus "]".
                string newTitle = ProgramName;
                if (CheckLicense.LicenseType == ExPrintLicenseType.Restricted)
                {
                    newTitle = programNameDemo;
                }

                // pokial je nezmeneny
                if (title == newTitle)
                {
                    return title;
                }

                // ak obsahuje text pre demo
                if (title == ProgramName)
                {
                    return title + " (DEMO)";
                }

                // pripoji stary title + novy
                return title + " [" + newTitle + "]";
            }
            // The setter stores the raw text and the decoration is added only on reading. Writing
            // back a value read from Title therefore adds a second bracketed name on the next
            // read.
            set { title = value; }
        }

        internal static void setDefaultSettings()
        {
            // The user settings object is replaced. Its Encoding comes from DefaultEncoding, which
            // writes windows-1250 to the database when that key is empty.
            UserSettingsFromFile = new UserCustomSettings();
            UserSettingsFromFile.Encoding = DefaultEncoding;

            printerPrinting = false;
            units = (int)UnitsOfMeasure.Milimeters;
            Title = ProgramName;

            textToSearchUpcase = String.Empty;
            searchMatchUpcase = false;

            ParseFileClass.defaultFontFamily = "Courier New";
            ParseFileClass.defaultFontSize = 8;
            ParseFileClass.SetDefaultMargins();

            // The property setter already applies A4 to the printer when DefaultPrinterSettings
            // exists and supports that paper; the check below repeats the same step.
            DefaultPaperSizeSettings = PaperSizeSettings.PaperA4;

            // Size and orientation reach the printer only if CheckPrinterPaperSizes accepts the
            // paper for it; otherwise the printer keeps its own page settings.
            if (Procedures.CheckPrinterPaperSizes(DefaultPrinterSettings, DefaultPaperSizeSettings))
            {
                DefaultPrinterSettings.DefaultPageSettings.PaperSize = DefaultPaperSizeSettings.GetOriginalPaperSize();
                DefaultPrinterSettings.DefaultPageSettings.Landscape = DefaultPaperSizeSettings.Landscape;                                
            }
        }

        /// <summary>
        /// Metodu nema zmysel volat, pokial subkey exprintu nie je nainstalovany
        /// </summary>
        /// <param name="licItem"></param>
        /// <returns></returns>
        internal static string GetSerialNumber(LicenseItem licItem)
        {
            if (licItem == null)
            {
                return "";
            }

            // CheckLicense.getSN receives the item's company and licence type with today's date
            // and an empty last argument. The item's stored serial number and licence value are
            // not used.
            return CheckLicense.getSN(licItem.Company, licItem.LicType, DateTime.Today, "");
        }

        internal static string GetSerialNumber(string company, ExPrintLicenseType licType, ExPrintLicenseTypeMachine licMode, int users)
        {
            // Builds a LicenseType from the given parts plus the fixed arguments 1 and 7, then
            // calls getSN in the same way as the overload above.
            return CheckLicense.getSN(company, new LicenseType(licType, licMode, users, 1, 7), DateTime.Today, "");
        }

        internal static RegistryKey GetExprintRegistryKey(bool openReadOnly)
        {
            RegistryKey regKey = null;
            
            // Read-only mode opens an existing key and returns null when it is missing. Write mode
            // uses CreateSubKey, which creates the path if needed and opens it writable; that
            // requires write rights under HKLM and throws without them. The caller owns the
            // returned key and has to close it.
            if (openReadOnly)
            {
                regKey = Registry.LocalMachine.OpenSubKey(SUBKEY_EXPRINT_PROGRAM);
                if (regKey == null)
                {
                    DebugClass.debugMessage("Get Exprint registry key [RO=" + openReadOnly.ToString() + "]: key doesn`t exist!");
                }
                else
                {
                    DebugClass.debugMessage("Get Exprint registry key  [RO=" + openReadOnly.ToString() + "]: key exists!");
                }
            }
            else
            {
                regKey = Registry.LocalMachine.CreateSubKey(SUBKEY_EXPRINT_PROGRAM, RegistryKeyPermissionCheck.ReadWriteSubTree);
                if (regKey == null)
                {
                    DebugClass.debugMessage("Get Exprint registry key  [RO=" + openReadOnly.ToString() + "]: key doesn`t exist!");
                }
                else
                {
                    DebugClass.debugMessage("Get Exprint registry key  [RO=" + openReadOnly.ToString() + "]: key exists!");
                }
            }

            if (regKey != null)
            {
                DebugClass.debugMessage("Registry key loaded: " + regKey.Name);
            }

            return regKey;
        }

        internal static RegistryKey GetOLDExprintRegistryKey()
        {
            RegistryKey regKey = null;            

            // When both old paths exist, the 32-bit one wins; the 64-bit path is tried only when
            // the first is absent. The key is opened read-only and belongs to the caller.
            regKey = Registry.LocalMachine.OpenSubKey(programSubkeyNameOld32);
            if (regKey == null)
            {
                DebugClass.debugMessage("Get OLD license 32bit (read only) from registry: key doesn`t exist!");
                regKey = Registry.LocalMachine.OpenSubKey(programSubkeyNameOld64);
                if (regKey == null)
                {
                    DebugClass.debugMessage("Get OLD license 64bit (read only) from registry: key doesn`t exist!");
                }
                else
                {
                    DebugClass.debugMessage("[OLD] 64-bit Registry key loaded: " + regKey.Name);
                }
            }
            else
            {
                DebugClass.debugMessage("[OLD] 32-bit Registry key loaded: " + regKey.Name);
            }            

            return regKey;
        }

        internal static bool DeleteOLDExprintRegistryKey()
        {
            try
            {
                // At most one old key is removed per call: the 64-bit path is examined only when
                // the 32-bit path is absent.
                if (Registry.LocalMachine.OpenSubKey(programSubkeyNameOld32, false) != null)
                {
                    Registry.LocalMachine.DeleteSubKeyTree(programSubkeyNameOld32);
                    DebugClass.debugMessage("OLD Registry key 32-bit deleted.");
                }
                else
                {
                    if (Registry.LocalMachine.OpenSubKey(programSubkeyNameOld64, false) != null)
                    {
                        Registry.LocalMachine.DeleteSubKeyTree(programSubkeyNameOld64);
                        DebugClass.debugMessage("OLD Registry key 64-bit deleted.");
                    }
                }

            }
            catch (Exception ex)
            {
                DebugClass.debugError("Delete OLD Registry key failed: ", ex);
                return false;
            }
            // Finding neither old key also counts as success; false comes only from an exception
            // while deleting.
            return true;
        }
        
        internal static string getLicenseValueFromRegistry()
        {
            string licVal = string.Empty;
            RegistryKey regKey = GetExprintRegistryKey(true);
            if (regKey == null)
            {
                DebugClass.debugMessage("Get license from registry: key doesn`t exist!");
                return licVal;
            }
            
            object val = regKey.GetValue(SUBKEY_LICENSE);
            if (val == null)
            {
                DebugClass.debugMessage("Get license from registry: License subkey not found!");
                return licVal;
            }
            // Dashes are stripped, so a stored "AB-CD-EF" comes back as "ABCDEF". A missing key or
            // value gives an empty string instead.
            licVal = (val.ToString()).Replace("-", "");
            return licVal;
        }

        internal static string SerialNumberFromDB
        {
            get
            {
                // Both of these properties return an empty string, never null, while no licence
                // row has been loaded.
                if (LicenseItemFromDB != null)
                {
                    return LicenseItemFromDB.SerialNumber;
                }
                return "";
            }
        }

        internal static string CompanyNameFromDB
        {
            get
            {
                if (LicenseItemFromDB != null)
                {
                    return LicenseItemFromDB.Company;
                }
                return "";
            }
        }

        internal static LicenseItem LicenseItemFromDB 
        {
            get 
            { 
                return _licenseItemInitFromDB; 
            }
            set { _licenseItemInitFromDB = value; }
        }

        internal static string PreviewPrinterNameFromSettings 
        {
            get     
            {                
                return _previewPrinterNameFromSettings; 
            }
            set 
            {
                // The setter writes to the database only when the name actually changes. The
                // comparison is case-sensitive, and a null value throws because Equals is called
                // on it.
                if (!value.Equals(_previewPrinterNameFromSettings))
                {
                    _previewPrinterNameFromSettings = value;
                    DBConnection.Instance.SetSettingsValue("Printer.Preview", PreviewPrinterNameFromSettings, true);
                }
            }
        }

        internal static string PrintPrinterNameFromSettings 
        {
            get
            {
                return _printPrinterNameFromSettings;
            }
            set
            {
                if (!value.Equals(_printPrinterNameFromSettings))
                {
                    _printPrinterNameFromSettings = value;
                    DBConnection.Instance.SetSettingsValue("Printer.Print", PrintPrinterNameFromSettings, true);
                }
            }
        }

        // NACITANIE NASTAVENI
        internal static void loadSettings()
        {
            DebugClass.debugMessage("load settings");
            // Everything runs inside one try, so an exception from any read stops the remaining
            // steps and is only logged. Values assigned before the failure keep their new
            // contents; the later ones keep their old.
            try
            {
                // The title is reset to the plain program name so that the Title getter adds the
                // demo suffix by itself under a restricted licence.
                Title = ProgramName;                

                colorFocus = Properties.Settings.Default.FocusColor;                

                // The boolean key AttachmentPDF selects the mail attachment type; false gives XPR.
                if (DBConnection.Instance.GetSettingsValueBool("AttachmentPDF"))
                {
                    mailAttachment = AttachmentType.attachmentPDF;
                }
                else
                {
                    mailAttachment = AttachmentType.attachmentXPR;
                }
                
                ExportSettings.ignoreMinorErrors = DBConnection.Instance.GetSettingsValueBool("Export.IgnoreErrors");

                // Word wrap starts off on every load.
                ParseFileClass.useWordWrap = false;
                ReplaceDiacritic = DBConnection.Instance.GetSettingsValueBool("Print.ReplaceDiacritics");

                // The cached printer names are set through their fields, not the properties, so
                // loading them does not write them back to the database.
                _previewPrinterNameFromSettings = DBConnection.Instance.GetSettingsValueString("Printer.Preview");
                _printPrinterNameFromSettings = DBConnection.Instance.GetSettingsValueString("Printer.Print");

                //nastavenia zobrazenia tlace
                ObjectBorderColor = Properties.Settings.Default.ObjectBorderColor;
                // Colour comes from the user settings and width from the database. Each assignment
                // rebuilds _bordersPen, so after this line the pen matches both values.
                ObjectBorderWidth = DBConnection.Instance.GetSettingsValueInt("Borders.Width");
                // The list is cleared and refilled from every settings row whose key is
                // Borders.Object. Each such row holds one object type name in strval, which
                // matches how the ObjectsWithBorders setter writes them, one row per name.
                objectsWithBorders.Clear();
                DataSet borders = new DataSet();
                borders.Tables.Add("settings");
                DBConnection.Instance.FillSettingsDataset(ref borders, "settings");

                // Select takes DataTable filter syntax; the brackets let the column named key
                // appear in the expression.
                foreach (DataRow row in borders.Tables["settings"].Select("[key] = 'Borders.Object'"))
                {
                    objectsWithBorders.Add(row["strval"].ToString());
                }               
                
                // Network calls are switched on last, so if an earlier step throws, this flag
                // keeps its previous value and server notifications stay off.
                EnableNetworkCalls = Properties.Settings.Default.EnableNetworkCalls;
            }
            catch (Exception exc)
            {
                DebugClass.debugError("Load settings exception: ", exc);
            }
        }

        internal static void clearSettings()
        {
            DebugClass.debugMessage("clear settings");
            try
            {
                // Reset restores the user settings to their defaults and Save persists them, and
                // the recent-files list is emptied. Values kept in the database are left as they
                // are.
                Properties.Settings.Default.Reset();
                Properties.Settings.Default.Save();
                RecentFilesClass.GetInstance().ClearRecentFiles();                
            }
            catch (Exception exc)
            {
                DebugClass.debugError("Load settings exception: ", exc);
            }
        }

        // ODLOZENIE NASTAVENI
        internal static void SaveSettings()
        {
            if (IgnoreSaveSettingsWhileUpdating)
                return;

            DebugClass.debugMessage("save settings");
            try
            {
                // The database values are written first. An exception there skips the
                // user-settings save below and is only logged.
                DBConnection.Instance.SetSettingsValue("AttachmentPDF", mailAttachment == AttachmentType.attachmentPDF, true);
                DBConnection.Instance.SetSettingsValue("Printer.Preview", PreviewPrinterNameFromSettings, true);
                DBConnection.Instance.SetSettingsValue("Printer.Print", PrintPrinterNameFromSettings, true);
                DBConnection.Instance.SetSettingsValue("Export.IgnoreErrors", ExportSettings.ignoreMinorErrors, true);
                DBConnection.Instance.SetSettingsValue("Print.ReplaceDiacritics", ReplaceDiacritic, true);
                DBConnection.Instance.SetSettingsValue("Editor.WordWrap", ParseFileClass.useWordWrap, true);

                Properties.Settings.Default.ObjectBorderColor = ObjectBorderColor;
                Properties.Settings.Default.FocusColor = colorFocus;
                Properties.Settings.Default.Save();

                // nastavenia zobrazenia tlace
                DBConnection.Instance.SetSettingsValue("Borders.Width", ObjectBorderWidth, true);                
                // Assigning the list to its own property runs the setter, which deletes every
                // Borders.Object row and writes one row per name. The stored list then matches
                // memory exactly, duplicates included.
                ObjectsWithBorders = objectsWithBorders;
            }
            catch (Exception exc)
            {
                DebugClass.debugError("Load settings exception: ", exc);
            }
        }

        internal static bool printerAvailable()            
        {
            // InstalledPrinters lists the printers known to the system; no printers and a null
            // collection both give false.
            System.Drawing.Printing.PrinterSettings.StringCollection installedPrinters = PrinterSettings.InstalledPrinters;
            if (installedPrinters != null)
            {
                DebugClass.debugMessage("Available Printers: " + installedPrinters.Count);
                return installedPrinters.Count > 0;
            }
            else
            {
                return false;
            }
        }

        internal static bool IsRunningOnWin64()
        {
            // This tests the process, not the OS. A 32-bit process on 64-bit Windows has a 4-byte
            // IntPtr and reports false, which keeps it on the path without Wow6432Node.
            return IntPtr.Size == 8;
        }

        internal static string GetDefaultLanguage()
        {
            // Reads the lng key; GetUserLanguage maps its value to a supported language.
            return DBConnection.Instance.GetSettingsValueString("lng");
        }

        internal static void LoadDefaultPrinterName()
        {
            try
            {
                // A new PrinterSettings starts on the system default printer. This local variable
                // hides the static printerSettings field.
                PrinterSettings printerSettings = new PrinterSettings();
                DefaultPrinterName = printerSettings.PrinterName;
            }
            catch (Exception e)
            {
                DebugClass.debugError("LoadDefaultPrinterName exception: ", e);
            }            
        }

        private static void SetDefaultPrinter(string printerName, string debugErrorFunctionName)
        {
            // The current name is remembered, so an invalid or failing printer name leaves
            // DefaultPrinterSettings on the printer it had before.
            string safePrinterName = DefaultPrinterSettings.PrinterName; // nazov defaultnej tlačiarne
            try
            {
                DefaultPrinterSettings.PrinterName = printerName;
                // IsValid reports whether the name refers to an existing printer. When it does
                // not, the old name is restored, so a misspelt command-line printer falls back to
                // the default one.
                if (!DefaultPrinterSettings.IsValid)
                {
                    DefaultPrinterSettings.PrinterName = safePrinterName;
                    DebugClass.debugMessage("Printer Name: " + safePrinterName);
                    DebugClass.debugMessage(DefaultPrinterSettings.ToString());

                }
                else
                {
                    DebugClass.debugMessage("Printer Name: " + printerName);
                    DebugClass.debugMessage(DefaultPrinterSettings.ToString());
                }
            }
            catch (Exception e)
            {
                // Mono throws for an unknown name after storing it, so the previous one is put back.
                DefaultPrinterSettings.PrinterName = safePrinterName;
                // An empty caller name is replaced, so the log line always names a function.
                if (debugErrorFunctionName == string.Empty)
                {
                    debugErrorFunctionName = "SetDefaultPrinter";
                }
                DebugClass.debugError(debugErrorFunctionName + ": ", e);
            }                
        }  

       /// <summary>
       /// Inicializacia tlaciarne pre tlac spravy
       /// </summary>
        internal static void InitPrintDefaultPrinter()
        {
            // The start time serves only to log how many milliseconds the set-up took.
            DateTime dt = DateTime.Now;
            // A fresh PrinterSettings replaces any earlier one, so every call starts from the
            // system default printer and drops changes made to the previous object.
            DefaultPrinterSettings = new PrinterSettings();
                        
            // The paper size is checked against the system default printer here, before any
            // printer name change further down.
            if (Procedures.CheckPrinterPaperSizes(DefaultPrinterSettings, DefaultPaperSizeSettings))
            {
                DefaultPrinterSettings.DefaultPageSettings.PaperSize = DefaultPaperSizeSettings.GetOriginalPaperSize();
                DefaultPrinterSettings.DefaultPageSettings.Landscape = DefaultPaperSizeSettings.Landscape;
            }

            // Priority: a printer given on the command line, then the saved Printer.Print name;
            // with neither, the system default stays.
            if (UsePrinterNameFromCmdLine != string.Empty)
            {
                SetDefaultPrinter(UsePrinterNameFromCmdLine, "InitPrintDefaultPrinter");
            }
            else if (PrintPrinterNameFromSettings != String.Empty)
            {
                SetDefaultPrinter(PrintPrinterNameFromSettings, "InitPrintDefaultPrinter");
            }

            DebugClass.debugMessage("InitPrintDefaultPrinter: " + (DateTime.Now - dt).TotalMilliseconds);
        }

        /// <summary>
        /// Inicializacia tlaciarne pre preview spravy
        /// </summary>
        internal static void InitPreviewDefaultPrinter()
        {
            DateTime dt = DateTime.Now;
            // Same steps as InitPrintDefaultPrinter, except that the saved Printer.Preview name is
            // used, so preview and print can target different printers.
            DefaultPrinterSettings = new PrinterSettings();
            if (Procedures.CheckPrinterPaperSizes(DefaultPrinterSettings, DefaultPaperSizeSettings))
            {
                DefaultPrinterSettings.DefaultPageSettings.PaperSize = DefaultPaperSizeSettings.GetOriginalPaperSize();
                DefaultPrinterSettings.DefaultPageSettings.Landscape = DefaultPaperSizeSettings.Landscape;
            }

            if (UsePrinterNameFromCmdLine != string.Empty)
            {
                SetDefaultPrinter(UsePrinterNameFromCmdLine, "InitPreviewDefaultPrinter");
            }
            else if (PreviewPrinterNameFromSettings != String.Empty)
            {
                SetDefaultPrinter(PreviewPrinterNameFromSettings, "InitPreviewDefaultPrinter");
            }

            DebugClass.debugMessage("InitPreviewDefaultPrinter: " + (DateTime.Now - dt).TotalMilliseconds);
        }

        internal static void UpdateDefaultPrintSettings()
        {
        }
        
        internal static PaperSizeSettings DefaultPaperSizeSettings
        {
            get { return _defaultPaperSizeSettings; }
            set
            {                
                _defaultPaperSizeSettings = value;
                // The paper size and orientation are pushed to the printer only when the printer
                // supports that paper. Otherwise, and before the printer is set up (its set-up
                // applies the stored value), only the stored value changes.
                if (DefaultPrinterSettings != null && Procedures.CheckPrinterPaperSizes(DefaultPrinterSettings, DefaultPaperSizeSettings))
                {
                    DefaultPrinterSettings.DefaultPageSettings.PaperSize = DefaultPaperSizeSettings.GetOriginalPaperSize();
                    DefaultPrinterSettings.DefaultPageSettings.Landscape = DefaultPaperSizeSettings.Landscape;
                }
            }
        }

        #endregion metody ovladania koridoru a programu
        #region ostatne metody

        public static FontFamily[] FontFamilies 
        {
            get
            {
                // The embedded fonts load on first access. If none load, the collection stays
                // empty and every later access tries again.
                if (_privateFonts.Families.Length == 0)
                {
                    loadSpecificFonts();
                }
                return _privateFonts.Families;
            }
        }

        internal static void InitializeSettings(bool checkLicenseInfo, bool notifyServer)
        {
            // aktualizacia nastaveni
            _isAuthorizedToChangeSettings = getIsAuthorizedToChangeSettings();

            // Order matters here. The authorization flag and the database licence row are read
            // before the registry path is chosen, and UpdateSettingsFromRegistry then compares the
            // registry against that row.
            _licenseItemInitFromDB = DBConnection.Instance.GetLastLicenseItemFromDB();

            // An empty ExPrint.Server.URL falls back to the built-in server address.
            _exprintServerUrl = DBConnection.Instance.GetSettingsValueString("ExPrint.Server.URL");
            if (_exprintServerUrl == string.Empty)
            {
                _exprintServerUrl = "https://exprint.talronex.sk";
            }            
            
            if (IsRunningOnWin64())
            {
                Settings.SUBKEY_EXPRINT_PROGRAM = Settings.programSubkeyName64;
                DebugClass.debugMessage("Running on 64bit win, using registry entries: [" + SUBKEY_EXPRINT_PROGRAM + "]");
            }
            else
            {
                Settings.SUBKEY_EXPRINT_PROGRAM = Settings.programSubkeyName32;
                DebugClass.debugMessage("Running on 32bit win, using registry entries: [" + SUBKEY_EXPRINT_PROGRAM + "]");
            }

            // Copies registry licence values into the database when they differ and always ends
            // with loadSettings, because reloadSettings is true. EnableNetworkCalls still holds
            // its previous value during the comparison, since loadSettings sets it only
            // afterwards, so a change found on the first call of a run is not reported.
            UpdateSettingsFromRegistry(true, notifyServer);

            // The licence check runs last, after the settings have been reloaded.
            if (checkLicenseInfo)
            {
                ValidLicense = checkLicense();
                DebugClass.debugMessage("Check license: " + ValidLicense.ToString());
            }
        }
        
        private static void loadSpecificFonts()
        {
            Assembly asm = Assembly.GetExecutingAssembly();
            if (asm == null || asm.GetManifestResourceNames() == null)
            {
                return;
            }

            foreach (var resourceName in asm.GetManifestResourceNames())
            {
                // Contains is case-sensitive, so the .Fonts. segment must match exactly, while the
                // .ttf ending is compared in lower case and so matches in any case.
                if (resourceName.Contains(".Fonts.") && resourceName.ToLower().EndsWith(".ttf"))
                {
                    using (Stream stream = asm.GetManifestResourceStream(resourceName))
                    {
                        // An exception for one resource is swallowed, so a broken font is skipped
                        // and the remaining ones still load.
                        try
                        {
                            // ide o nase specificke fonty kedze su zadefinovane ako embeded v asembly
                            IntPtr data = Marshal.AllocCoTaskMem((int)stream.Length);
                            // The stream is copied into unmanaged memory because AddMemoryFont
                            // takes a pointer and a length. The collection reads that memory for
                            // as long as it is used, so it is not freed.
                            byte[] fontdata = new byte[stream.Length];
                            stream.Read(fontdata, 0, (int)stream.Length);
                            Marshal.Copy(fontdata, 0, data, (int)stream.Length);
                            _privateFonts.AddMemoryFont(data, (int)stream.Length);
                            stream.Close();
                        }
                        catch 
                        {
                        }
                    }

                }

            }
        }

        /// <summary>
        /// Metoda vrati privatny OCR-B font, ak existuje
        /// </summary>
        /// <param name="emSize"></param>
        /// <param name="style"></param>
        /// <returns></returns>
        internal static Font GetFontOCRB(float emSize, FontStyle style)
        {
            Font f = null;            
            string barcodeFontName = "ocrb";

            // Only the embedded private families are searched, by name compared in lower case.
            // When none is named ocrb the result is null, so callers need another font for that
            // case.
            foreach (var ff in FontFamilies)
            {
                if (ff.Name.ToLower().Equals(barcodeFontName.ToLower()))
                {
                    f = new Font(ff, emSize, style);
                    break;
                }
            }

            return f;
        }

        #endregion ostatne metody                

        #region Nastavovateľné vlastnosti programu
        internal static bool DeveloperMode
        {
            get
            {
                return _developerMode;
            }
            set
            {
                // SaveSettings runs only on a real change, and it is itself skipped while
                // IgnoreSaveSettingsWhileUpdating is true.
                if (value != _developerMode)
                {
                    _developerMode = value;
                    SaveSettings();
                }
            }
        }

        internal static Hashtable GetGObjectsNameConversion()
        {
            // Built on first use with English display labels for eleven object types.
            // Hashtable.Add would throw on a duplicate key, and each line here adds a different
            // member.
            if (_gobjectsNameConversions == null)
            {
                _gobjectsNameConversions = new Hashtable();
                _gobjectsNameConversions.Add(GObjectType.Barcode.ToString(), "Barcode");
                _gobjectsNameConversions.Add(GObjectType.BarcodeText.ToString(), "Barcode text (at the bottom)");
                _gobjectsNameConversions.Add(GObjectType.BarcodeArea.ToString(), "Barcode area (demanded by user)");
                _gobjectsNameConversions.Add(GObjectType.FillRectangle.ToString(), "Filled rectangle");                
                _gobjectsNameConversions.Add(GObjectType.FocusedRectangle.ToString(), "Focused rectangle");
                _gobjectsNameConversions.Add(GObjectType.Image.ToString(), "Image");
                _gobjectsNameConversions.Add(GObjectType.Line.ToString(), "Line");
                _gobjectsNameConversions.Add(GObjectType.PagePrintableArea.ToString(), "Page (printable area)");
                _gobjectsNameConversions.Add(GObjectType.PageCustomArea.ToString(), "Page (custom area without header and footer)");
                _gobjectsNameConversions.Add(GObjectType.Rectangle.ToString(), "Rectangle");
                _gobjectsNameConversions.Add(GObjectType.Text.ToString(), "Text");
            }
            return _gobjectsNameConversions;
        }

        internal static List<string> ObjectsWithBorders
        {
            get
            {
                return objectsWithBorders;
            }
            set
            {                
                // The setter replaces the list and then rewrites the database: all Borders.Object
                // rows are removed, then one is added per name. An empty list therefore clears
                // every stored border choice, and a null list throws at the loop after the old
                // rows are already gone.
                objectsWithBorders = value;                
                DBConnection.Instance.RemoveSettingsValues("Borders.Object");

                foreach (string objectName in objectsWithBorders)
                {
                    DBConnection.Instance.SetSettingsValue("Borders.Object", objectName, false);
                }                
            }
        }

        internal static int ObjectBorderWidth
        {
            get
            {
                return _objectBorderWidth;
            }
            set
            {
                // Each change creates a new Pen from the current width and colour; width 1 and red
                // apply until loadSettings sets them.
                _objectBorderWidth = value;
                updateBorderPen();
            }
        }

        internal static Color ObjectBorderColor
        {
            get
            {
                return _objectBorderColor;
            }
            set
            {
                _objectBorderColor = value;
                updateBorderPen();
            }
        }

        internal static bool DrawBorders(GObjectType type) 
        {
            // Membership is tested by exact, case-sensitive enum name.
            return objectsWithBorders.Contains(type.ToString());            
        }

        private static void updateBorderPen()
        {
            // The pen is built from both current fields, so the order in which width and colour
            // are set does not matter.
            _bordersPen = new Pen(_objectBorderColor, _objectBorderWidth);
        }

        internal static Pen DrawBordersPen
        {
            get
            {
                return _bordersPen;
            }
        }

        internal static bool IsAuthorizedToChangeSettings
        {
            get
            {
                return _isAuthorizedToChangeSettings;
            }
        }

        private static bool getIsAuthorizedToChangeSettings()
        {
            // Membership in the built-in Administrators or Power Users group grants the right. Any
            // failure to read the identity counts as not authorized.
            try
            {
                // Query the current user.
                WindowsIdentity user = WindowsIdentity.GetCurrent();

                // Create a WindowsPrincipal instance.
                WindowsPrincipal principal = new WindowsPrincipal(user);

                // Under UAC, an administrator running without elevation has the Administrators
                // group marked deny-only, and IsInRole then reports false.
                if (principal.IsInRole(WindowsBuiltInRole.Administrator))
                {
                    return true;
                }
                else if (principal.IsInRole(WindowsBuiltInRole.PowerUser))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                DebugClass.debugError("Settings.IsAuthorizedToChangeLicense", e);
                return false;
            }
        }
        /// <summary>
        /// Updatuje nastavenia z registrov a kontroluje ci nove zadany license nebol zmeneny alebo nebol pridany new
        /// </summary>
        internal static void UpdateSettingsFromRegistry(bool reloadSettings, bool notifyServer = false)
        {
            try
            {                                
                // With no program key, the licence is left alone, but the finally block still
                // reloads settings when asked to.
                RegistryKey regKey = GetExprintRegistryKey(true);
                if (regKey != null)
                {
                    // A missing Company, Value or License value becomes an empty string,
                    // overwriting what LicItemFromRegistry held before.
                    object val = regKey.GetValue(SUBKEY_COMPANY_NAME);
                    if (val != null)
                    {
                        LicItemFromRegistry.Company = val.ToString();
                    }
                    else
                    {
                        LicItemFromRegistry.Company = "";
                    }

                    val = regKey.GetValue(SUBKEY_SERIAL_NUMBER);
                    if (val != null)
                    {                        
                        LicItemFromRegistry.SerialNumber = val.ToString();
                    }
                    else
                    {
                        LicItemFromRegistry.SerialNumber = "";                        
                    }

                    val = regKey.GetValue(SUBKEY_LICENSE);
                    if (val != null)
                    {
                        LicItemFromRegistry.LicenseValue = val.ToString();
                    }
                    else
                    {
                        LicItemFromRegistry.LicenseValue = "";
                    }

                    object valLt = regKey.GetValue(SUBKEY_LICENSE_TYPE);
                    object valLm = regKey.GetValue(SUBKEY_LICENSE_MODE);
                    object valLu = regKey.GetValue(SUBKEY_LICENSED_USERS_COUNT);

                    // The licence type is replaced only when all three type values exist. The user
                    // count is unboxed straight to int, which works for a DWORD value; a string
                    // value throws and ends the method before the database comparison.
                    if (valLt != null && valLm != null && valLu != null)
                    {
                        LicItemFromRegistry.LicType = new LicenseType((ExPrintLicenseType)Procedures.ParseEnum<ExPrintLicenseType>(valLt.ToString()),
                                                        (ExPrintLicenseTypeMachine)Procedures.ParseEnum<ExPrintLicenseTypeMachine>(valLm.ToString()),
                                                        (int)valLu, LicItemFromRegistry.SerialNumber);
                    }

                    // The key is closed before the database work starts.
                    regKey.Close();


                    // kontrola ci sa nezmenilo nieco v registroch, updatuje DB                   
                    if (_licenseItemInitFromDB == null || !_licenseItemInitFromDB.EqualValues(LicItemFromRegistry))
                    {
                        // 1 room oldLicense
                        LicenseItem oldLicense = _licenseItemInitFromDB;

                        // 2 save new
                        DBConnection.Instance.SaveLicenseToDB(LicItemFromRegistry);
                        // The cache is read back from the database rather than set to
                        // LicItemFromRegistry, so later comparisons use what the database returns.
                        // With no earlier row, the first run always saves.
                        _licenseItemInitFromDB = DBConnection.Instance.GetLastLicenseItemFromDB();

                        // 3 notify server for new license key                        
                        if (EnableNetworkCalls && notifyServer)
                        {
                            // Reported only when network calls are on and the caller asked for it.
                            // InitializeSettings passes on its own notifyServer argument, while
                            // RegisterAfterFreshInstall and SaveNewLicense pass false.
                            NotifyServerLicenseUpdate(oldLicense, _licenseItemInitFromDB);
                        }                        
                    }
                }
            }
            catch (Exception e)
            {
                DebugClass.debugError("Settings.UpdateSettingsFromRegistry", e);
            }
            finally
            {                
                // Runs even after an exception, so a registry failure still leaves the settings
                // loaded.
                if (reloadSettings)
                {
                    loadSettings();
                }
            }
        }
        /// <summary>
        /// Vráti status či je OS ktorý je spustenej server operačný syste,
        /// ak áno tak nám je potrebné kontrolovať ci listine velkost = max velkost
        /// </summary>
        internal static bool IsRunningServerOS
        {
            get
            {
                // Any exception from the OS check counts as a non-server OS.
                try
                {
                    //kontrola operačného systému
                    return OSDetection.IsWindowsServer();                   
                }
                catch (Exception)
                {
                }          
                return false;
            }
        }

        internal static AccessStatus GetUserAccessStatus()
        {
            // kontrola ci běžíme na serverovskom operačnom systéme
            if (IsRunningServerOS)
            {
                // On a server OS, a database licence is required and its mode must be
                // ServerLicense. Each failed check returns a denial before the user's access is
                // logged.
                if (LicenseItemFromDB != null)
                {                    
                    // limit serverovej verzie exprintu bol prekročený, je povolené běžať iba s reštrikovanými nastaveniami
                    if (LicenseItemFromDB.LicType.LicenseMode != ExPrintLicenseTypeMachine.ServerLicense)
                    {
                        return AccessStatus.AccessDeniedWrongOS;
                    }

                    // pokial exprint běží na server os, kontrolujeme aj či aktuálny užívateľ je v zozname`
                    if (!DBConnection.Instance.IsUserInDatabase())
                    {
                        // Users already recorded in the database pass whatever the count. A new
                        // user is checked against the licensed count: with 5 licensed users, 6
                        // recorded gives AccessDeniedUserCountOverflow, exactly 5 gives
                        // AccessDeniedMaxUsersLimitReached, and 4 lets the new user through to
                        // logging.
                        int usersCount = DBConnection.Instance.GetUsersCount();

                        // prekročenie počtu užívateľov na licencii
                        if (usersCount > LicenseItemFromDB.LicType.LicensedUsersCount)
                        {
                            return AccessStatus.AccessDeniedUserCountOverflow;
                        }

                        // nie sme v strhnutej tabulke a limit bol dosahnuty
                        if (usersCount == LicenseItemFromDB.LicType.LicensedUsersCount)
                        {
                            return AccessStatus.AccessDeniedMaxUsersLimitReached;
                        }
                    }                                        
                }
                else
                {
                    return AccessStatus.AccessDeniedInvalidLicense;
                }              
            }

            // On a non-server OS none of the licence checks apply, and access depends only on
            // LogUserAccess succeeding.
            if (DBConnection.Instance.LogUserAccess())
            {
                return AccessStatus.AccessAllowed;
            }

            return AccessStatus.AccessDeniedLogUserFailed;
        }

        internal static string CurrentUserName
        {
            get
            {
                return Environment.UserName;
            }
        }

        internal static string CurrentUserDomainName
        {
            get
            {
                // User and domain are joined with @: user u1 in domain D gives u1@D.
                // GenerateRegistryValues uses this text as the licence company.
                return Environment.UserName + "@" + Environment.UserDomainName;
            }
        }

        internal static string CurrentHostName
        {
            get
            {
                return Environment.MachineName;
            }
        }

        internal static void ShowSettingsConsole()
        {
            StringBuilder text = new StringBuilder();
            
            text.Append("ExPrint version: ");
            text.Append(ProgramName);
            text.Append("\n");

            text.Append("Properties\n");
            // Lists every user setting with its current value and type; a property without an
            // entry in PropertyValues is listed with an empty value.
            foreach (SettingsProperty prop in Properties.Settings.Default.Properties)
            {                
                text.Append(Properties.Settings.Default.Properties[prop.Name].Name);
                text.Append(" [value: ");
                if (Properties.Settings.Default.PropertyValues[prop.Name] != null)
                {
                    text.Append(Properties.Settings.Default.PropertyValues[prop.Name].PropertyValue);
                }
                text.Append(" | PropertyType: ");
                text.Append(Properties.Settings.Default.Properties[prop.Name].PropertyType);
                text.Append("]\n");         
            }            

            ExPrD.Procedures.ShowInformation(text.ToString(), MessageBoxButtons.OK);
        }
                
        #region Save to registry

        private static void saveSerialNumberToRegistryKey(string sn, RegistryKey key)
        {
            try
            {
                // Writes the serial number and, next to it, the program and vendor names. A null
                // key writes nothing, and any exception is swallowed, so a failed write raises no
                // error here.
                if (key != null)
                {
                    key.SetValue(SUBKEY_SERIAL_NUMBER, sn);
                    key.SetValue(VERSION_REGISTRY_KEY, ExPrintInterface.ProgramName);
                    key.SetValue(VENDOR_REGISTRY_KEY, ExPrintInterface.VendorName);
                }
            }
            catch
            {
            }
        }
        #endregion Save to registry

        /// <summary>
        /// Metóda uloží do registrov informácie, ak sú informácie vo forme 'NEPLATI' a exprint je spustený ako admin
        /// reset nastavenie do pôvodného stavu
        /// </summary>
        internal static void GenerateRegistryValues()
        {
            try
            {
                // Only members of Administrators or Power Users may regenerate the licence; anyone
                // else gets an error message.
                if (IsAuthorizedToChangeSettings)
                {
                    LicenseItem licItemOld = LicenseItemFromDB;
                    LicenseItem licItemNew = new LicenseItem();
                    
                    // The new licence gets the default licence type and user@domain as its
                    // company, and getSN derives its serial number from those with today's date.
                    licItemNew.LicType = CheckLicense.GetDefaultLicType();
                    licItemNew.Company = CurrentUserDomainName;
                    licItemNew.SerialNumber = CheckLicense.getSN(licItemNew.Company, licItemNew.LicType, DateTime.Today, "");

                    string oldLic = "";
                    if (licItemOld != null)
                    {
                        oldLic = licItemOld.ToExtendedString();
                    }
                    DebugClass.debugMessage("GenerateRegistryValues: \nOLD license:" + oldLic + "\nNEW:" + licItemNew.ToExtendedString());
                    // The licence is saved through CheckLicense.SaveLicInfo and then reported with
                    // the previous database row as the old licence. The report is dropped while
                    // network calls are off.
                    CheckLicense.SaveLicInfo(licItemNew);
                    NotifyServerLicenseUpdate(licItemOld, licItemNew);

                    Procedures.ShowInformation("Nastavenia boli úspešne vygenerované.", MessageBoxButtons.OK);
                }
                else
                {
                    Procedures.ShowError(Errors.NotAuthorizedToChangeLicense, MessageBoxButtons.OK);
                }
            }
            catch (Exception e)
            {  
                DebugClass.debugError("Settings.GenerateRegistryValues", e);
            }            
        }

        internal static bool ExportUsersLog(string filename)
        {            
            // Delegates to DBConnection, and its result is returned as the success flag.
            return DBConnection.Instance.ExportUsersLog(filename);
        }       
        /// <summary>
        /// Metoda sa pokusi ulozit do registroch informacie, ak je rozdielne od aktualnych licencnych informacii 
        /// v DB, zalogova a upozorni
        /// </summary>
        /// <returns>True if license changed.</returns>
        internal static bool UpdateLicense()
        {
            try
            {                                                
                // Authorization is checked before the database row, so a user without the right
                // sees that error even when no licence exists.
                if (!IsAuthorizedToChangeSettings)
                {
                    Procedures.ShowError(Errors.NotAuthorizedToChangeLicense, MessageBoxButtons.OK);
                    return false;
                }                

                if (LicenseItemFromDB == null)
                {
                    DebugClass.debugMessage("[Dialog License] License from DB is null.");
                    Procedures.ShowError(Errors.BadLicenseType, MessageBoxButtons.OK);
                    return false;
                }

                frmLicense frmLic = new frmLicense();                
                // Both OK and Yes from the licence dialog count as a change; any other result,
                // such as Cancel, returns false.
                var result = frmLic.ShowDialog();
                return (result == DialogResult.OK || result == DialogResult.Yes);
            }
            catch (Exception e)
            {
                DebugClass.debugError("UpdateLicense", e);
                Procedures.ShowError("[ExPrint] Chyba [UpdateLicense] :\n" + e.Message,
                                        MessageBoxButtons.OK);
                return false;
            }
        }

        internal static void NotifyServerHeartbeatIfRequired()
        {
            if (!EnableNetworkCalls)
            {
                return;
            }

            // A heartbeat is sent when the time since the last recorded one is negative or reaches
            // ExPrint.Server.Heartbeat.Days. With 7 days configured, 6.9 days sends nothing and
            // 7.0 days sends.
            TimeSpan elapsed = (DateTime.Now - DBConnection.Instance.GetLastHeartbeat());

            // 1. ak este neboli ziadne záznamy v tablke
            if (elapsed.TotalDays < 0 || elapsed.TotalDays >= DBConnection.Instance.GetSettingsValueInt("ExPrint.Server.Heartbeat.Days"))
            {
                ExPrintServerMessage msg = new ExPrintServerMessage(ExPrintMessageTypes.Heartbeat);
                msg.ElapsedTimeSpan = elapsed;
                // Passing false keeps the elapsed span computed here instead of recomputing it in
                // sendMessageToExPrintServer.
                sendMessageToExPrintServer(msg, false);
            }
        }

        internal static void NotifyServerMessage(ExPrintMessageTypes msgType)
        {            
            // A plain message of the given type; sendMessageToExPrintServer attaches the time
            // since the last heartbeat.
            ExPrintServerMessage msg = new ExPrintServerMessage(msgType);
            sendMessageToExPrintServer(msg);
        }

        internal static void NotifyServerLicenseUpdate(LicenseItem oldLicense, LicenseItem newLicense)
        {
            // Either licence may be null; callers pass the previous database row, which is null
            // before any licence was stored.
            ServerMessageLicUpdate msg = new ServerMessageLicUpdate(oldLicense, newLicense);
            sendMessageToExPrintServer(msg);            
        }

        internal static void NotifyServerError(string errCode, string errMessage)
        {
            ServerMessageError msg = new ServerMessageError(errCode, errMessage);
            sendMessageToExPrintServer(msg);
        }

        private static void sendMessageToExPrintServer(ExPrintServerMessage msg, bool updateElapsedTime = true)
        {
            if (!EnableNetworkCalls)
            {
                return;
            }

            // By default each message carries the time since the last heartbeat, read from the
            // database at send time.
            if (updateElapsedTime)
            {
                TimeSpan elapsed = (DateTime.Now - DBConnection.Instance.GetLastHeartbeat());
                msg.ElapsedTimeSpan = elapsed;                
            }                                    

            if (Debugger.IsAttached)
            {
                notifyServerThread(msg);
            }
            else
            {                
                notifyServerThread(msg);               
            }                        
        }

        private static void notifyServerThread(object param)
        {            
            // The gate is checked again here. The object parameter is cast, so anything other than
            // an ExPrintServerMessage throws InvalidCastException.
            if (!EnableNetworkCalls)
            {
                return;
            }

            ExPrintServerMessage msg = (ExPrintServerMessage)param;
            if (ExPrintServer.Instance.NotifyServer(msg))
            {
                DebugClass.debugMessage("Notification '" + msg.MessageType.ToString() + "' successful.");
                // Only a successful notification is stored, together with the server's last
                // response and exception; a failure is only logged and nothing is written to the
                // database.
                DBConnection.Instance.InsertHeartBeatResponse(msg, ExPrintServer.Instance.LastResponse, ExPrintServer.Instance.LastException);                
            }
            else
            {
                DebugClass.debugError("Settings.notifyServer not successful.");
            }           
        }

        internal static void CleanBeforeExit()
        {
            try
            {
                // The token is cancelled first so that tasks observing it can stop. Only finished
                // tasks are disposed, since Task.Dispose throws for a task still running;
                // IsCompleted is also true for faulted and cancelled tasks.
                cts.Cancel();
                
                foreach (Task t in _bgTasks)
                {
                    if (t.IsCanceled || t.IsCompleted)
                    {
                        t.Dispose();
                    }                    
                }
            }
            catch (Exception e)
            {
                DebugClass.debugError("Settings.CleanBeforeExit", e);
            }            
        }

        /// <summary>
        /// Metóda exportuje kompletné nastavenie exprintu do súboru
        /// </summary>
        internal static bool SaveSettingsConsole(string filename)
        {
            bool success = false;            
            // The global CSV separator is switched to | for this export and restored in finally,
            // even when the export throws. Anything else reading Constants.CSV_SEPARATOR during
            // the export sees |.
            string oldCsvSeparator = Constants.CSV_SEPARATOR;
            Constants.CSV_SEPARATOR = "|";
            try
            {
                DataTable dt = new DataTable();
                dt.Columns.Add("Name");
                dt.Columns.Add("PropertyValue");
                dt.Columns.Add("IsReadOnly");
                dt.Columns.Add("PropertyType");
                dt.Columns.Add("SerializeAs");                
                
                foreach (SettingsProperty prop in Properties.Settings.Default.Properties)
                {
                    object[] propsToAdd = new object[5];
                    propsToAdd[0] = Properties.Settings.Default.Properties[prop.Name].Name;
                    if (Properties.Settings.Default.PropertyValues[prop.Name] != null)
                    {
                        // CRLF pairs are removed so that a multi-line serialized value stays on
                        // one CSV line; a lone LF is kept.
                        string value = Properties.Settings.Default.PropertyValues[prop.Name].SerializedValue.ToString();
                        value = value.Replace("\r\n", "");
                        propsToAdd[1] = value;
                    }
                    else
                    {
                        propsToAdd[1] = string.Empty;
                    }
                    propsToAdd[2] = Properties.Settings.Default.Properties[prop.Name].IsReadOnly;
                    propsToAdd[3] = Properties.Settings.Default.Properties[prop.Name].PropertyType;
                    propsToAdd[4] = Properties.Settings.Default.Properties[prop.Name].SerializeAs;

                    dt.Rows.Add(propsToAdd);
                }

                // Sorting goes through the default view, and ToTable returns a new sorted copy
                // that replaces dt before the export.
                dt.DefaultView.Sort = "Name ASC";
                dt = dt.DefaultView.ToTable();
                
                success = Procedures.ExportDataTableToCSV(ref dt, filename);
            }
            catch (Exception e)
            {
                DebugClass.debugError("Settings.SaveSettingsConsole", e);
            }
            finally
            {
                Constants.CSV_SEPARATOR = oldCsvSeparator;
            }
            return success;
        }

        internal static bool ContainsValidRegistryEntries
        {
            get
            {
                bool isValidLicenseEntry = false;

                // pokial nie su nulove tak je uvedeny subkey      
                try
                {
                    // True only when the program key exists and has both Company and Value; the
                    // License value itself is not required.
                    RegistryKey regKey = GetExprintRegistryKey(true);
                    if (regKey != null)
                    {
                        object val = regKey.GetValue(SUBKEY_COMPANY_NAME);
                        if (val == null)
                        {
                            return false;
                        }

                        val = regKey.GetValue(SUBKEY_SERIAL_NUMBER);
                        if (val == null)
                        {
                            return false;
                        }

                        regKey.Close();
                        isValidLicenseEntry = true;

                    }
                }
                catch (Exception e)
                {
                    DebugClass.debugError("Settings.ContainsValidRegistryEntries", e);
                    isValidLicenseEntry = false;
                }

                return isValidLicenseEntry;
            }
        }

        internal static void SetDemoVersion()
        {
            CheckLicense.SetDemoVersion();
            DebugClass.debugMessage("ExPrint Set DEMO version.");
        }
                
        internal static CultureInfo GetCultureInfo(SupportedLanguages lang)
        {
            CultureInfo culture = null;

            // Only Slovak and English are mapped, to the neutral cultures sk and en. Any other
            // language throws NotImplementedException, so a new SupportedLanguages member needs a
            // case here.
            switch (lang)
            {
                case SupportedLanguages.Slovak:
                    culture = new CultureInfo("sk");                    
                break;
                case SupportedLanguages.English:
                    culture = new CultureInfo("en");
                break;
                
                default:
                    throw new NotImplementedException("GetCultureInfo for language '" + lang.ToString() + "' is not implemented!");
            }
            return culture;
        }

        internal static SupportedLanguages GetUserLanguage()
        {
            // Matches SK, SK-SK, EN and EN-US in any letter case. Every other value, including an
            // empty lng key, falls back to Slovak; for example en-GB gives Slovak.
            string lang = GetDefaultLanguage().ToUpperInvariant();

            if (lang.Equals("SK") || lang.Equals("SK-SK"))
            {
                return SupportedLanguages.Slovak;
            }
            else if (lang.Equals("EN") || lang.Equals("EN-US"))
            {
                return SupportedLanguages.English;
            }
            
            return SupportedLanguages.Slovak;
        }
                
        private static LicenseItem GetRegistryLicenseItem(RegistryKey key)
        {
            LicenseItem item = new LicenseItem();

            // Starts from the default licence type and overrides only the parts present and
            // non-empty in the key. A null key gives the default type, with the other fields as a
            // new LicenseItem leaves them.
            item.LicType = CheckLicense.GetDefaultLicType();
            if (key != null)
            {
                object val = key.GetValue(SUBKEY_COMPANY_NAME);
                if (val != null)
                {
                    item.Company = val.ToString();
                }

                val = key.GetValue(SUBKEY_SERIAL_NUMBER);
                if (val != null)
                {
                    item.SerialNumber = val.ToString();
                }

                val = key.GetValue(SUBKEY_LICENSE_TYPE);
                if (val != null && val.ToString() != String.Empty)
                {
                    item.LicType.License = (ExPrintLicenseType)Procedures.ParseEnum<ExPrintLicenseType>(val.ToString());
                }

                val = key.GetValue(SUBKEY_LICENSE_MODE);
                if (val != null && val.ToString() != String.Empty)
                {
                    item.LicType.LicenseMode = (ExPrintLicenseTypeMachine)Procedures.ParseEnum<ExPrintLicenseTypeMachine>(val.ToString());
                }

                val = key.GetValue(SUBKEY_LICENSED_USERS_COUNT);
                if (val != null && val.ToString() != String.Empty)
                {
                    // The user count is unboxed directly, so it has to be stored as a DWORD.
                    item.LicType.LicensedUsersCount = (int)val;
                }
            }

            return item;
        }
        
        /// <summary>
        /// Metóda spusti registraciu exprintu
        /// Kontroluje ci oldkey je non-null, v tom pripade naplni subkey informaciami zo staryho a updatne uzivatel
        /// v opacnom pripade zisti ci su zadane minimalne ochrany, ak su neplatne doplni default hodnoty
        /// Po registracii je mozne spustit ExPrint ako admin
        /// </summary>
        internal static void RegisterAfterFreshInstall()
        {
            try
            {
                if (IsAuthorizedToChangeSettings)
                {
                    // 1 ak je prítomný stary subkey tak sa z neho naplní novy a uzivatel sa updatne
                    object val = null;
                    LicenseItem oldLicenseItem = null;
                    // The new program key is opened writable, and created if needed, before
                    // anything else. Without write rights to HKLM this throws, and the exception
                    // is only logged.
                    RegistryKey rk = GetExprintRegistryKey(false);

                    RegistryKey oldKey = GetOLDExprintRegistryKey();
                    if (oldKey != null)
                    {
                        val = oldKey.GetValue(SUBKEY_LICENSE);
                    }

                    // Migration happens only when the old key has a non-empty License value; an
                    // old key with only a company and serial number falls through to the other
                    // branch.
                    if (val != null && val.ToString() != String.Empty)
                    {
                        oldLicenseItem = new LicenseItem();

                        val = oldKey.GetValue(SUBKEY_LICENSE);
                        if (val != null)
                        {
                            oldLicenseItem.LicenseValue = val.ToString();
                        }
                        val = oldKey.GetValue(SUBKEY_COMPANY_NAME);
                        if (val != null)
                        {
                            oldLicenseItem.Company = val.ToString();
                        }
                        val = oldKey.GetValue(SUBKEY_SERIAL_NUMBER);
                        if (val != null)
                        {
                            oldLicenseItem.SerialNumber = val.ToString();
                        }
                        
                        // set type to default
                        oldLicenseItem.LicType = CheckLicense.GetDefaultLicType();

                        // Company, serial number and licence value are copied, the type is reset
                        // to the default, and all of it is written to the new key. The old key is
                        // closed before DeleteOLDExprintRegistryKey removes it.
                        CheckLicense.SaveLicItemToRegistryKey(oldLicenseItem, rk);
                        oldKey.Close();
                        oldKey = null;

                        DeleteOLDExprintRegistryKey();
                    }
                    else
                    {
                        // 2 zisti ci je vyplnene minimum potrebnych infomacii pre spustenie exprintu, ak nie, tak doplni informacie
                        LicenseItem defLicItem = GetRegistryLicenseItem(rk);
                        // Without an old licence, a serial number is generated only when the new
                        // key has none, from whatever company the key holds and its stored or
                        // default licence type.
                        if (!(defLicItem != null && defLicItem.SerialNumber != string.Empty))
                        {
                            string sn = CheckLicense.getSN(defLicItem.Company, defLicItem.LicType, DateTime.Today, "");
                            saveSerialNumberToRegistryKey(sn, rk);
                        }
                    }

                    // Database defaults are created next, which re-runs InitializeSettings without
                    // a licence check. The fresh-install notification follows and goes out only if
                    // EnableNetworkCalls is true at that point.
                    initDefaultSystemValuesInDB();
                    NotifyServerMessage(ExPrintMessageTypes.RegisterFreshInstallation);

                    // The server id from the database goes into the esid value. The key is then
                    // closed and the registry licence is copied into the database, without
                    // reloading settings or notifying the server.
                    rk.SetValue(SUBKEY_EXPRINT_SERVER_ID, DBConnection.Instance.GetExPrintServerId());
                    rk.Close();
                    rk = null;
                    UpdateSettingsFromRegistry(false, false);                    
                    Procedures.ShowInformation(string.Format("Program {0} bol úspešne nainštalovaný a je pripravený na používanie.", ProgramName), MessageBoxButtons.OK);
                }
                else
                {
                    Procedures.ShowError(Errors.NotAuthorizedToRegister, MessageBoxButtons.OK);
                }
            }
            catch (Exception e)
            {
                DebugClass.debugError("Settings.RegisterAfterFreshInstall", e);
            }
        }

        internal static string ExPrintServerURL
        {
            get { return _exprintServerUrl; }
            set {
                // Unlike InitializeSettings, the setter stores an empty string as it is; the next
                // InitializeSettings call then falls back to the built-in address.
                _exprintServerUrl = value;
                DBConnection.Instance.SetSettingsValue("ExPrint.Server.URL", _exprintServerUrl, true);
            }
        }

        internal static void initDefaultSystemValuesInDB(string language = "sk")
        {
            // The language defaults to sk. Once the database defaults exist,
            // InitializeSettings(false, false) re-reads everything without a licence check or a
            // server notification.
            DBConnection.InitDefaultSystemValuesInDB(language);
            InitializeSettings(false, false);
        }

        internal static bool PdfExportAutoOpenFile
        {
            // These export flags are not cached: each get and each set goes straight to the
            // database.
            get { return DBConnection.Instance.GetSettingsValueBool("Export.Pdf.AutoOpen"); }
            set
            {
                DBConnection.Instance.SetSettingsValue("Export.Pdf.AutoOpen", value, true);
            }
        }

        internal static bool PdfExportAutoEncrypt
        {
            get { return DBConnection.Instance.GetSettingsValueBool("Export.Pdf.AutoEncrypt"); }
            set
            {
                DBConnection.Instance.SetSettingsValue("Export.Pdf.AutoEncrypt", value, true);
            }
        }


        internal static bool HtmlExportAutoOpen
        {
            get { return DBConnection.Instance.GetSettingsValueBool("Export.Html.AutoOpen"); }
            set
            {
                DBConnection.Instance.SetSettingsValue("Export.Html.AutoOpen", value, true);
            }
        }        

        /// <summary>
        /// Metóda uloží informaciu o nej licencii + zaloguje do db spolu s IP ak v tom momente existuje aktualna licencia
        /// </summary>
        /// <param name="newLicense">informacie o novej licencii</param>
        internal static bool ReplaceCurrentLicense(LicenseItem newLicense)
        {
            bool success = false;
            try
            {
                // The old row is captured before the registry licence value is deleted and the new
                // licence saved. The cache is then reloaded with GetLastLicenseItemFromDB, and any
                // exception along the way gives false.
                LicenseItem oldLicense = LicenseItemFromDB;
                CheckLicense.DeleteLicValue();
                CheckLicense.SaveLicInfo(newLicense);

                // notify server to update license
                NotifyServerLicenseUpdate(oldLicense, newLicense);

                LicenseItemFromDB = DBConnection.Instance.GetLastLicenseItemFromDB();
                success = true;
            }
            catch (Exception e)
            {
                DebugClass.debugError("ReplaceCurrentLicense", e);
                success = false;
            }
            return success;
        }

        internal static bool DeleteCurrentLicenseKey()
        {
            bool success = false;
            try
            {
                LicenseItem oldLicense = LicenseItemFromDB;
                // Only the licence value is removed, through CheckLicense.DeleteLicValue; any
                // exception gives false.
                CheckLicense.DeleteLicValue();                

                // notify server to update license
                NotifyServerLicenseUpdate(oldLicense, LicenseItemFromDB);
                success = true;
            }
            catch (Exception e)
            {
                DebugClass.debugError("DeleteCurrentLicense", e);
                success = false;
            }
            return success;
        }

        internal static bool SaveNewLicense(LicenseItem newLicense)
        {
            bool success = false;
            try
            {
                LicenseItem oldLicense = LicenseItemFromDB;

                // Unlike ReplaceCurrentLicense, nothing is deleted first. The cache is refreshed
                // through UpdateSettingsFromRegistry, which saves the registry licence to the
                // database when it differs from the cached row.
                CheckLicense.SaveLicInfo(newLicense);

                NotifyServerLicenseUpdate(oldLicense, newLicense);
                UpdateSettingsFromRegistry(false, false);

                success = true;
            }
            catch (Exception e)
            {
                DebugClass.debugError("SaveNewLicense", e);
                success = false;
            }
            return success;
        }

        internal static string DefaultEncoding
        {
            get 
            {
                // An empty Parse.DefaultEncoding is replaced by windows-1250 and written back, so
                // the first read on a fresh database also writes the key.
                string defEncoding = DBConnection.Instance.GetSettingsValueString("Parse.DefaultEncoding");
                if (defEncoding == String.Empty)
                {
                    DefaultEncoding = "windows-1250";
                    return "windows-1250";
                }
                return defEncoding;
            }
            set
            {
                DBConnection.Instance.SetSettingsValue("Parse.DefaultEncoding", value, true);
            }
        }
        public static bool DisableQuestionReloadFile { get; internal set; }

        public static bool XmlExportAutoOpen
        {
            get { return DBConnection.Instance.GetSettingsValueBool("Export.Xml.AutoOpen"); }
            set
            {
                DBConnection.Instance.SetSettingsValue("Export.Xml.AutoOpen", value, true);
            }            
        }

        internal static void SavePrinterSettings(PrinterSettings ps)
        {
        }
                        
        #endregion Nastavovateľné vlastnosti programu
    }
}
