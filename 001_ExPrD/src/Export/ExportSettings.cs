/*
 * Holds global PDF export options. Both passwords must stay non-null, since PdfPasswordIsSet calls
 * Equals on them, and either one being non-empty turns encryption on.
 */
using System;

namespace ExPrD.Export
{
    static class ExportSettings
    {
        internal static Boolean PdfPasswordIsSet
        {
            get
            {
                return !PdfUserPassword.Equals(string.Empty) || !PdfOwnerPassword.Equals(string.Empty);
            }
        }

        internal static Boolean ignoreMinorErrors = false;
        internal static String PdfUserPassword = String.Empty;
        internal static String PdfOwnerPassword = String.Empty;
    }
}
