using System;
using System.IO;
using System.Data;
using System.Data.Common;
using System.Text;
using System.Collections.Specialized;

namespace ExPrD
{
   /// <summary>
   /// Values are held by position, in the same order as the fields of DBFFields.
   /// </summary>
   internal class DBFRow
   {
      #region  Exceptions
      public class RowValueException : ApplicationException
      {
         public RowValueException(string message) : base(message) {}
      }
      #endregion

      protected object[] drow;

      public DBFRow() {}

      public DBFRow(int count) { drow = new object[count]; }

      /// <summary>
      /// A boxed int must be unboxed as int before it is converted, because unboxing it straight to
      /// uint throws InvalidCastException. In the default unchecked context, -1 becomes 4294967295.
      /// </summary>
      public uint GetValueAsUInt(int index)
      {
        if (this[index] is int)
          return (uint)((int)this[index]);
        else
          return (uint)this[index];
      }

      public object this[int index]
      {
         get	{ return drow[index]; }
         set {	drow[index] = value; }
      }
   }

   internal class DBField
   {
      public string 		Name;
      public string 		DataType;
      public int 			Length;
      public int 			NumCollections;
      public int 			HeaderOffset;
      public int 			RecordOffset;
      public byte[] 		RecordLengths;
   }

   /// <summary>
   /// NameObjectCollectionBase allows duplicate keys, and a lookup by name returns the first match.
   /// </summary>
   internal class DBFFieldCollection : NameObjectCollectionBase
   {

      public DBFFieldCollection() : base() { }

      public void Add(string key, DBField field)
      {
         // Null keys are rejected here even though the base class accepts them.
         if(key==null) throw new Exception("DBFFieldCollection.Add : key required.");
        BaseAdd(key,field);
      }

      public DBField FieldByName(string name)
      {
         return this[name];
      }

      public DBField FieldByIndex(int index)
      {
         return (DBField)BaseGet(index);
      }

      public DBField this[string key]
      {
         get {return (DBField)BaseGet(key);}
      }

      public DBField this[int index]
      {
         get {return (DBField)BaseGet(index);}
      }
   }

   internal partial class DBFFile
   {
      //Exceptions
      public class FileHeaderException : ApplicationException
      {
         public FileHeaderException(string message) : base(message) {}
      }

      public class UnsupportedFileVersionException : ApplicationException
      {
         public UnsupportedFileVersionException(string message) : base(message) {}
      }

      #region  DBF header values
      //file starts at 0

      //offset 0  (1byte)
      public byte Version;

      //offset 4  (Int32)
      public int  NumRecords;

      //offset 8 (Int16)
      public short HeaderLength;

      //offset 10 (Int16)
      public short RecordLength;
      #endregion		

      /// <summary>
      /// Collections of DBF fields
      /// </summary>
      public DBFFieldCollection DBFFields;

      /// <summary>
      /// Connection to a DBF file
      /// </summary>
      /// <param name="DBFFilePath">The path of the DBF file</param>
      public DBFFile(string DBFFilePath)
      {
         FileStream fs;
         // FileMode.Open throws when the file does not exist.
         fs = new FileStream(DBFFilePath, System.IO.FileMode.Open, FileAccess.Read);
         m_filePath = DBFFilePath;

         // Latin-1 reads each byte as the one char of the same code.
         BinaryReader r = new BinaryReader(fs, Encoding.GetEncoding("iso-8859-1"));

         try
         {
            //read the DBF header
            r.BaseStream.Seek(0,SeekOrigin.Begin);

            Version = r.ReadByte();

            // Skips bytes 1 to 3. BinaryReader reads the following header integers in little-endian
            // order.
            r.ReadBytes(3);
            NumRecords = r.ReadInt32();
            HeaderLength = r.ReadInt16();
            RecordLength = r.ReadInt16();

            // bytes 12 to 31 of the header are reserved
            r.BaseStream.Seek(32, SeekOrigin.Begin);

            DBFFields = new DBFFieldCollection();
            int i = 0;
            // Field descriptors follow the header, and a 0x0D byte ends the list. Reading that marker
            // advances the stream, so it is stepped back one byte to start the descriptor.
            while( r.Read() != 0x0d)
            {
               r.BaseStream.Seek(r.BaseStream.Position - 1, SeekOrigin.Begin);
               DBField f = new DBField();
               //the read pointer is now at the beginning of the marker for the start
               //of every field
               f.Name = "";

               // The name spans 10 bytes and its 11th byte ends it; null padding is left out.
               for (int j = 0; j < 10; j++)
               {
                  var fieldChar = r.ReadChar();

                  if (fieldChar != (char)0x00)
                  {
                     // Latin-1 maps each char back to its single original byte, which is then decoded
                     // as windows-1250 so that accented names come out right.
                     byte[] origBytes = Encoding.GetEncoding("iso-8859-1").GetBytes(new char[] { fieldChar });
                     byte[] unicodeBytes = Encoding.Convert(Encoding.GetEncoding(Constants.EncodingWindows1250), Encoding.Unicode, origBytes);
                     char convertedChar = Encoding.Unicode.GetChars(unicodeBytes)[0];

                     f.Name = String.Concat(f.Name, convertedChar.ToString());
                  }
               }


               r.ReadByte(); //marks end of name
               f.DataType = r.ReadChar().ToString();

               r.ReadBytes(4);
               f.Length = r.ReadByte();
               f.NumCollections = r.ReadByte();
               r.ReadBytes(14);
               DBFFields.Add(f.Name,f);
               i++;
            }
         }
         finally
         {
            r.Close();
            fs.Close();
         }
      }

      /// <summary>
      /// Append the collections with the proper data
      /// </summary>
      /// <param name="row">The row to input the data from the table</param>
      public void GetRowData(ref DBFRow row)
      {
         FileStream fs;
         fs = new FileStream(FilePath, System.IO.FileMode.Open, FileAccess.Read);

         BinaryReader r = new BinaryReader(fs);

         try
         {
            // For example, with HeaderLength 97, RecordLength 20 and row 3, the record starts at 97 +
            // 3 * 20 = 157. When Bof is set, the first record is read.
            int recordOffset = HeaderLength;

            if(!Bof)
               recordOffset += ( Convert.ToInt32(m_rowIndex) * RecordLength );  //we don't know what row we're at so get position
            else
               recordOffset += ( Convert.ToInt32(0) * RecordLength );

            r.BaseStream.Seek(recordOffset, SeekOrigin.Begin);

            //skip the deletion flag of the record
            r.ReadBytes(1);

            // Each field takes its Length bytes one after another, in descriptor order.
            row = new DBFRow(DBFFields.Count);
            for(int i = 0; i < DBFFields.Count; i++)
            {
               DBField f = this.DBFFields[i];
               row[i] = this.m_trimWhiteSpace ? Encoding.GetEncoding(Constants.EncodingWindows1250).GetString(r.ReadBytes(f.Length)).Trim() : Encoding.GetEncoding(Constants.EncodingWindows1250).GetString(r.ReadBytes(f.Length));
            }
         }
         finally
         {
            r.Close();
            fs.Close();
         }
      }

      public DataTable GetDatabaseTable(string DBFFilePath)
      {
         FileStream fs;
         fs = new FileStream(DBFFilePath, System.IO.FileMode.Open, FileAccess.Read);

         // names and values are single windows-1250 bytes
         BinaryReader r = new BinaryReader(fs, Encoding.GetEncoding(Constants.EncodingWindows1250));

         //read the DBF header
         r.BaseStream.Seek(0,SeekOrigin.Begin);

         Version = r.ReadByte();

         r.ReadBytes(3);
         NumRecords = r.ReadInt32();
         HeaderLength = r.ReadInt16();
         RecordLength = r.ReadInt16();


         DataTable dt = new DataTable();
         DataColumn dcol;
         #region  try to build a datatabl of the DBF
         try
         {
            // Descriptors are 32 bytes each and start at offset 32; the last header byte is the 0x0D
            // terminator. With HeaderLength 97, columns are read at 32 and 64, which gives two columns.
            r.BaseStream.Seek(32, SeekOrigin.Begin);
            for(int i = 32; i < HeaderLength - 1; i += 32)
            {
               //add columns
               dcol = new DataColumn();
               string fieldName = "";

               for(int j = 0; j <= 10; j++)
               {
                  if(r.PeekChar() != 0x00)
                     fieldName = String.Concat(fieldName, r.ReadChar());
                  else
                     r.ReadChar();
               }
               dcol.ColumnName = fieldName;

               //skip 1 byte
               r.ReadByte();

               // Every column is typed as string, whatever the DBF field type.
               dcol.DataType = System.Type.GetType("System.String");

               r.ReadBytes(4);
               dcol.MaxLength = r.ReadByte();  // the field length, at offset 16
               r.ReadBytes(15);  // skip more 15 bytes
               dt.Columns.Add(dcol);
            }

            //fill rows
            r.BaseStream.Seek(HeaderLength, SeekOrigin.Begin);

            for(int i = 0; i < NumRecords; i++)
            {
               string[] data = new string[dt.Columns.Count];

               r.ReadByte();  // the deletion flag of the record
               for(int j = 0; j < data.Length; j++)
               {
                  //encoding
                  string fieldValue = "";
                  for(int k = 0; k < dt.Columns[j].MaxLength; k++)
                  {
                     if (r.PeekChar() != 0x00)
                        fieldValue = String.Concat(fieldValue, r.ReadChar());
                     else
                        r.ReadChar();
                  }
                  data[j] = fieldValue;
               }
               dt.Rows.Add(data);
            }

         }
         catch(Exception ex)
         {
            // Only the inner message is kept in the new exception.
            throw new FileHeaderException("Error while building DataTable of DBF: " + ex.Message);
         }
         finally
         {
            r.Close();
            fs.Close();
         }
         #endregion

         return dt;		
         
      }

      #region  Accesible Properties
      /// <summary>
      /// The path the DBF file
      /// </summary>
      public string FilePath
      {
         get { return m_filePath;}
      }
      #endregion
   }
}
