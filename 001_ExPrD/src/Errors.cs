/*
 * Collects the program's user-facing messages in Slovak as static strings, covering parsing, page
 * and zoom input, printing, licensing, export and e-mail, registration and access control. Entries
 * containing {0} or {1} are composite format templates, so callers must pass them through
 * String.Format with that many arguments. The other entries are shown as they are. Because the
 * fields are static but not readonly, any code can replace a message at runtime.
 */
namespace ExPrD
{
    internal static class Errors
    {
        /// <summary>
        /// These messages cover a slow or failed file parse, then malformed tag values: border,
        /// border type, border width, page orientation and object alignment.
        /// </summary>
        internal static string slowParsing = "Spracovanie súboru bolo príliš pomalé.";
        internal static string parseError = "Chyba pri spracovaní súboru.";
        internal static string badBorder = "Nesprávne zadaný okraj.";
        internal static string badBorderType = "Nesprávne zadaný typ okraju.";
        internal static string badBorderWidth = "Nesprávne zadaná hrúbka okraju.";
        internal static string badPageOrientation = "Nesprávne zadaná orientácia stránky.";
        internal static string badAlignType = "Nesprávne zadané zarovnanie objektu.";
        /// <summary>
        /// These messages cover range problems: a negative page count, a page number out of range,
        /// a zoom out of range and an invalid graphic object type.
        /// </summary>
        internal static string negativePagesCount = "Počet stránok dokumentu nesmie byť záporný!";
        internal static string pageOutOfRange = "Zadané číslo stránky je mimo rozsahu!";
        internal static string zoomOutOfRange = "Zadaný zoom je mimo rozsahu!";
        internal static string badObjectType = "Bol zadaný nesprávny typ grafického objektu!";
        /// <summary>
        /// Takes one argument, the name of the file that could not be opened for reading.
        /// </summary>
        internal static string cannotReadInputFile = "Súbor {0} nie je možné otvoriť na čítanie!";
        /// <summary>
        /// These report input that is not a page number, a negative relative page number and an
        /// invalid default zoom value.
        /// </summary>
        internal static string inputNotNumber = "Zadaný vstup nezodpovedá číslu stránky!";
        internal static string negativePage = "Relatívne číslo strany musí byť nezáporné!";
        internal static string defaultZoomUnsupported = "Nesprávne zadaná východzia hodnota zoomu!";
        /// <summary>
        /// {0} is the input file name, reported as not compatible.
        /// </summary>
        internal static string inputFileNotValid = "Vstupný súbor \"{0}\" nie je kompatibilný.";
        /// <summary>
        /// This is the only template with two arguments: {0} is the input file name and {1} is the
        /// error text. It ends with a yes/no question asking whether to send the error details to
        /// the vendor.
        /// </summary>
        internal static string openFileError = "Pri otváraní vstupného súboru \"{0}\" nastala chyba:\n\"{1}\"\nChcete odoslať informácie o chybe výrobcovi?";
        internal static string unableOpenFile = "Zadaný súbor \"{0}\" nie je možné otvoriť!";
        /// <summary>
        /// These report an input file with no text, an error while closing a file, a bad print
        /// range, a print settings problem and an incorrectly given tag.
        /// </summary>
        internal static string inputFileNoPages = "Vstupný súbor neobsahuje žiadny text.";
        internal static string errorFileClose = "Vyskytla sa chyba pri zatváraní súboru.";
        internal static string badPrintRange = "Nesprávne zadaný rozsah tlače.";
        internal static string badPrintSettings = "Vyskytol sa problém s nastavením tlače.";
        internal static string badTag = "Nesprávne zadaný tag.";
        /// <summary>
        /// Says a bookmark was expected to be used but was never defined.
        /// </summary>
        internal static string bookmarkNotDefined = "Záložka nebola definovaná ale očakáva sa jej použitie.";
        internal static string badTextAlignArea = "Nesprávne určená oblasť pre zarovnanie textu.";
        /// <summary>
        /// {0} is the search text that was not found in the document.
        /// </summary>
        internal static string textNotFound = "Zadaný text \"{0}\" sa v dokumente nenachádza!";
        internal static string printerInvalid = "Vybratá tlačiareň neexistuje alebo nie je pripojená!";
        /// <summary>
        /// These are licensing messages. notAllPagesShown tells the user that only the first 10
        /// pages were loaded because the license is invalid, and that count is written into the
        /// text.
        /// </summary>
        internal static string programOutOfDate = "Licencia pre používanie nie je platná. Ak chcete program \"ExPrint\" plnohodnotne používať, kontaktujte distribútora programu.";
        internal static string notAllPagesShown = "Program \"ExPrint\" načítal iba prvých 10 strán, pretože Vaša licencia je neplatná.";
        internal static string printFailed = "Dokument sa nepodarilo vytlačiť!";
        internal static string badLicenseNumber = "Zadané licenčné číslo nie je platné!";
        internal static string badSerialNumber = "Zadané sériové číslo nie je platné!";
        internal static string deleteLicKeyFailed = "Vymazanie licenčného čísla sa nepodarilo.";
        internal static string saveLicKeyFailed = "Uloženie licenčného čísla sa nepodarilo.";
        /// <summary>
        /// The plain PDF and HTML entries only say the export failed. The ...Error variants put the
        /// underlying error text into {0}, quoted on a second line.
        /// </summary>
        internal static string pdfExportFailed = "Vyskytla sa chyba pri exporte súboru do formátu PDF.";
        internal static string htmlExportFailed = "Vyskytla sa chyba pri exporte súboru do formátu HTML.";
        internal static string excelExportFailedError = "Vyskytla sa chyba pri exporte súboru do Excelu:\n\"{0}\"";
        internal static string pdfExportFailedError = "Vyskytla sa chyba pri exporte súboru do formátu PDF:\n\"{0}\"";
        internal static string pdfInitFailed = "Inicializácia PDF dokumentu zlyhala.";
        internal static string excelInitFailed = "Inicializácia exportu do Excelu zlyhala.";
        internal static string htmlExportFailedError = "Vyskytla sa chyba pri exporte súboru do formátu HTML:\n\"{0}\"";
        /// <summary>
        /// {0} takes the error text for a generic export failure, e-mail creation and, below,
        /// e-mail sending.
        /// </summary>
        internal static string exportFailed = "Vyskytla sa chyba pri exporte súboru:\n\"{0}\"";
        internal static string emailFailed = "Vyskytla sa chyba pri vytváraní e-mailu:\n\"{0}\"";
        /// <summary>
        /// These report an invalid file name or directory.
        /// </summary>
        internal static string invalidFileName = "Neplatný názov súboru.";
        internal static string invalidDir = "Neplatný adresár.";
        internal static string sendMailFailed = "Pri odosielaní e-mailu sa vyskytla chyba:\n\"{0}\"";
        /// <summary>
        /// Reports that a PDF attachment could not be created, a general export with errors, and a
        /// failed print in character mode.
        /// </summary>
        internal static string pdfAttachmentFailed = "Vytvorenie PDF prílohy sa nepodarilo.";
        internal static string exportMistakes = "Pri exportovaní sa vyskytli chyby!";
        internal static string rawPrintFailed = "Tlač v znakovom režime zlyhala.";
        /// <summary>
        /// Ends in a colon so the startup error text can follow it.
        /// </summary>
        internal static string cannotStart = "Program \"ExPrint\" nie je možné spustiť, pretože sa vyskytla chyba:";
        /// <summary>
        /// These report that no printer at all, or not the requested printer, is available.
        /// </summary>
        internal static string printerUnavailable = "Nie je dostupná žiadna tlačiareň.";
        internal static string selectedPrinterUnavailable = "Nie je dostupná požadovaná tlačiareň.";
        /// <summary>
        /// The \n splits the sentence about the missing developer license from the request to
        /// contact the supplier.
        /// </summary>
        internal static string DeveloperLicenseMissing = "Požadovaná funkcionalita nie je možná, pretože nemáte licenciu \"ExPrint Developer\".\nV prípade záujmu o takúto licenciu kontaktujte prosím Vášho dodávateľa.";
        internal static string BadLicenseType = "Uvedený licenčný typ je nesprávny!";
        /// <summary>
        /// These state that administrator or power user rights are needed to change the license
        /// and, in the entry after the next, the settings.
        /// </summary>
        internal static string NotAuthorizedToChangeLicense = "Pre zmenu licencie potrebujete administrátorské oprávnenie (administrator / power user)!\nKontaktujte prosím Vášho administrátora.";
        internal static string generateNewSerialNumberFailed = "Vygenerovanie nového sériového čísla sa nepodarilo.\nKontaktujte prosím dodávateľa.";
        internal static string NotAuthorizedToChangeSettings = "Pre zmenu nastavení potrebujete administrátorské oprávnenie (administrator / power user)!\nKontaktujte prosím Vášho administrátora.";
        /// <summary>
        /// These are access-denied messages, each giving its reason after the dash: user login
        /// failed, all allotted licenses used up, all licenses in use, wrong operating system and
        /// invalid license.
        /// </summary>
        internal static string AccessDenied = "Prístup k programu \"ExPrint\" bol odmietnutý!\nKontaktujte prosím Vášho dodávateľa.";
        internal static string AccessDeniedLogUserFailed = "Prístup k programu \"ExPrint\" bol odmietnutý - nie je možné prihlásiť používateľa!\nKontaktujte prosím Vášho dodávateľa.";
        internal static string AccessDeniedUserCountOverflow = "Prístup k programu \"ExPrint\" bol odmietnutý - vyčerpali ste už všetky pridelené licencie!\nKontaktujte prosím Vášho dodávateľa.";
        internal static string AccessDeniedMaxUsersLimitReached = "Prístup k programu \"ExPrint\" bol odmietnutý - všetky pridelené licencie sú už používané!\nKontaktujte prosím Vášho dodávateľa.";
        internal static string AccessDeniedWrongOS = "Prístup k programu \"ExPrint\" bol odmietnutý - používate nesprávny operačný systém!\nKontaktujte prosím Vášho dodávateľa.";
        /// <summary>
        /// Ends in a colon and a space, so the cause is appended by concatenation rather than
        /// formatted in.
        /// </summary>
        internal static string FileSaveError = "Chyba pri ukladaní súboru: ";
        internal static string AccessDeniedInvalidLicense = "Prístup k programu \"ExPrint\" bol odmietnutý - licencia je neplatná!\nKontaktujte prosím Vášho dodávateľa.";
        /// <summary>
        /// {0} is the server URL that was judged invalid, placed on its own line.
        /// </summary>
        internal static string MalformedServerURL = "URL adresa pre kontaktovanie servera je neplatná:\n{0}";
        /// <summary>
        /// Reports that the number of registered users cannot be lowered.
        /// </summary>
        internal static string CannotDecreaseLicensedUsersCount = "Nie je možné znížiť počet registrovaných používateľov.";
        /// <summary>
        /// These say the program runs in a limited mode because of invalid registry entries, and
        /// point to the Help - License menu item for registering.
        /// </summary>
        internal static string InvalidRegistryEntriesExplicitDemoVersion = "Program \"ExPrint\" nie je správne zaregistrovaný a preto bude spustený v obmedzenom režime.";
        internal static string RegisterInMenu = "Pre zaregistrovanie vyplňte licenčné informácie dostupné v položke menu 'Pomocník - Licencia...' .";
        /// <summary>
        /// These report an empty company name, missing rights to register and a wrong password.
        /// </summary>
        internal static string EmptyCompanyName = "Názov spoločnosti nesmie byť prázdny.";
        internal static string NotAuthorizedToRegister = "Na registráciu programu ExPrint potrebujete administrátorské oprávnenie (administrator / power user)!\nKontaktujte prosím Vášho administrátora.";
        internal static string IncorrecPassword = "Nesprávne heslo.";
    }
}
