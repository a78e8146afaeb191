namespace ExPrD
{
   /// <summary>
   /// The rest of DBFFile: the file it reads and the record it stands on.
   /// </summary>
   internal partial class DBFFile
   {
      private string m_filePath;

      // the 0-based record that GetRowData reads
      private long m_rowIndex = 0;

      // field values are read without their padding spaces
      private bool m_trimWhiteSpace = true;

      /// <summary>
      /// True while the reader stands before the first record.
      /// </summary>
      public bool Bof
      {
         get { return m_rowIndex <= 0; }
      }
   }
}
