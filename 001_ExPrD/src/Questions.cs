/*
 * Slovak texts for questions put to the user, each one asking for a yes or no answer. They are
 * held as static fields that can be reassigned at run time.
 */
using System;
namespace ExPrD
{
    static class Questions
    {
        internal static String reloadFile = "Vybratý súbor je aktuálne zobrazený. Chcete ho načítať znovu?";
        internal static String findTextAgain = "Žiadny ďalší výskyt hľadaného slova sa nenašiel. Chcete opakovať hľadanie zadaného textu od začiatku?";
        internal static String deleteLicKey = "Naozaj chcete vymazať licenčné číslo?";
        internal static String openExportedPDF = "Chcete otvoriť vytvorený PDF dokument?";
        internal static String openExportedXml = "Chcete otvoriť vytvorený XML dokument?";
        internal static String openExportedHtml = "Chcete otvoriť ytvorený HTML dokument?";
        /// <summary>
        /// The {0} placeholder here and in maxParsingTimeOverFlow must be filled with
        /// String.Format: the error text here, and the parse time in seconds in the other one.
        /// </summary>
        internal static String htmlExportFailedErrorContinue = "Vyskytla sa chyba pri exporte súboru do formátu HTML:\n\"{0}\"\nChcete pokračovať?";
        internal static String emptyExcelMapping = "Nenašla sa žiadna definícia pre priamy export dát do excelu. Chcete použiť heuristiku na získanie exportu?";
        internal static String maxParsingTimeOverFlow = "Načítanie vybraného súboru bolo príliš pomalé ({0}s). Chcete ho poslať autorovi na analýzu?";
        internal static String deleteRecentFile = "Vybratý súbor neexistuje alebo nie je prístupný. Chcete ho odstrániť zo zoznamu naposledy použitých súborov?";
        internal static String generateNewSerialNumber = "Zmenili ste typ licencie. Chcete vygenerovať nové sériové číslo?";
        internal static string DeleteUserSettings = "Naozaj chcete vymazať všetky používateľské nastavenia?";
        internal static string PdfFileEncryptedContinue = "Chystáte sa vytvoriť zaheslovaný PDF súbor. Chcete naozaj pokračovať?";
        internal static string InvalidRegistryEntriesRunAsAdmin = "Program \"ExPrint\" nie je správne zaregistrovaný a preto bude spustený v obmedzenom režime.\nChcete spustiť program ako správca (Administrátor) a doplniť licenčné informácie?";
    }
}
