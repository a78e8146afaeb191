using System;
using Microsoft.Office.Interop.Excel;

namespace Excel
{
    /// <summary>
    /// The rest of Export: adding worksheets to the open workbook.
    /// </summary>
    public partial class Export
    {
        /// <summary>
        /// Adds count worksheets after the current one; the last one added becomes the sheet that
        /// the buffer is flushed to.
        /// </summary>
        private void addSheets(int count)
        {
            using (new ExcelUILanguageHelper())
            {
                for (int i = 0; i < count; i++)
                {
                    _workSheet = (Worksheet)_workBook.Sheets.Add(Type.Missing, _workSheet ?? (object)Type.Missing, 1, Type.Missing);
                    sheetIndex++;
                }
            }
        }
    }
}
