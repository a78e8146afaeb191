/*
 * The enumerations shared across the program. Their member names are persisted (registry,
 * database, JSON, XML), so they are spelled as the stored values are.
 */
namespace ExPrD.Export
{
    /// <summary>
    /// NoExport is 0 and the other members count up in declaration order, so inserting a member
    /// before the end shifts the numbers of those after it.
    /// </summary>
    public enum ExportType { NoExport = 0, HtmlExport, PdfExport, XmlExport }

    /// <summary>
    /// ExportExcel.export sets RESULT_INIT_FAILED when the Excel document cannot be created and
    /// RESULT_FAILED when an exception is caught during export.
    /// </summary>
    internal enum ExportResult { RESULT_OK = 0, RESULT_MISTAKES, RESULT_FAILED, RESULT_INIT_FAILED }
}

namespace ExPrint
{
    public enum DeleteFileOption { None = 0, DeleteAfterLoad, DeleteOnExit }

    public enum ProgramMode { RunExprint, SendMail, SendMailDialog }

    public enum ComponentMode { NotSet, ReadOnly, ReadWrite }
}

namespace ExPrD
{
    public enum AttachmentType { attachmentPDF, attachmentXPR }

    public enum ExPrintStartupMode { ShowPrintPreview = 0, ShowEditor, ShowNodeTree }

    public enum ZoomActionOption { None, Manually, ZoomToWidth, ZoomToHeight }

    internal enum AccessStatus
    {
        AccessAllowed, AccessDenied, AccessDeniedInvalidLicense, AccessDeniedLogUserFailed,
        AccessDeniedUserCountOverflow, AccessDeniedMaxUsersLimitReached, AccessDeniedWrongOS
    }

    internal enum SupportedLanguages { Slovak, English }

    /// <summary>
    /// The numbers come from Constants.unitsInches and Constants.unitsMM, so casting a member to
    /// int gives the same value as those constants.
    /// </summary>
    internal enum UnitsOfMeasure { Inches = Constants.unitsInches, Milimeters = Constants.unitsMM }

    internal enum PageTypeOption { A4_Portrait, A4_Landscape, A5_Portrait, A5_Landscape }

    internal enum GObjectType
    {
        Text, Image, Line, Rectangle, FillRectangle, Barcode, BarcodeText, BarcodeArea, FocusedRectangle,
        XmlNode, Graph, PageCustomArea, PagePrintableArea
    }

    internal enum TextAlign { Left, Right, Center, Justify, Special }

    internal enum BarcodeType
    {
        /// <summary>
        /// GS1_128.IsGS1_128 treats the four GS1 members as one family; plain GS1_128 lets the
        /// encoder switch between code sets A, B and C, while GS1_128A, GS1_128B and GS1_128C keep
        /// the whole symbol in that one set.
        /// </summary>
        EAN13, Code39, Code39Extended, GS1_128, GS1_128A, GS1_128B, GS1_128C, Interleaved2of5, QR_Code, Unsupported
    }

    /// <summary>
    /// Barcode is a second name for BarcodeOnly with the same value 0; Enum.Parse accepts either
    /// name, but turning that value into text may give either name.
    /// </summary>
    internal enum BarcodeShowMode { BarcodeOnly, BarcodeWithText, Barcode = BarcodeOnly }

    internal enum XmlNodeStyle { OpenTag, OpenCloseTag, CloseTag }

    /// <summary>
    /// One value for each tag the parser recognises.
    /// </summary>
    internal enum TagType
    {
        /// <summary>
        /// NoneTag is 0, the default value of a TagType field.
        /// </summary>
        NoneTag, ATTag, AngleTag, BarcodeTag, BookmarkTag, ColorTag, FillRectTag, FontTag, ImageStretchTag,
        ImageTag, JustifyTag, LPICPItag, LeftTopTag, MarginsTag, PitchCharTag, PreviewTag, RowColTag, XlsMapTag,
        HeaderTag, FooterTag, TableTag
    }
}

namespace ExPrD.License
{
    internal enum ExPrintLicenseType { None, Restricted, Basic, Developer }

    internal enum ExPrintLicenseTypeMachine { DesktopLicense, ServerLicense, PingLicense }

    internal enum CheckLicenseResultType
    {
        Failed, OK, DemoVersion, DemoVersionExpired, DemoVersionWithInvalidLicense, InstallDateCorrupted,
        InstalledInTheFuture, InternalError, RegistryProgramNameMissing, RegistrySerialNumberMissing,
        SerialNumberIncorrectLength, SerialNumberRegistryInvalid, SerialNumbersInconsistent
    }
}

namespace ExPrD.Communication
{
    internal enum ExPrintMessageTypes { RegisterFreshInstallation, Heartbeat, Error, LicenseUpdate }
}

namespace ExPrD.Common
{
    /// <summary>
    /// Windows versions; 0 means not detected. Server editions start at
    /// OSDetection.WINDOWS_SERVER_CONSTANT_FLAG.
    /// </summary>
    internal enum WindowsVersion
    {
        NotDetected = 0,
        Windows_3_1, Windows_CE, Windows_95, Windows_95_OSR2, Windows_98, Windows_98_SE, Windows_ME,
        WindowsNT_3_51, WindowsNT_4, Windows_2000, Windows_XP, Windows_Vista, Windows_7, Windows_8,
        /// <summary>
        /// The server members continue from the flag value, so with the flag F, WindowsServer_2003
        /// is F+1 and WindowsServer_2012 is F+4; the desktop members run from 1 to 14.
        /// </summary>
        WindowsNT_4_Server = OSDetection.WINDOWS_SERVER_CONSTANT_FLAG, WindowsServer_2003, WindowsServer_2008,
        WindowsServer_2008_R2, WindowsServer_2012
    }
}
