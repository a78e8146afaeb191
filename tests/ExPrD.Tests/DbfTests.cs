/*
 * Writes a small dBASE III file byte by byte with character fields in windows-1250, then reads it
 * back through DBFFile three ways: its field descriptors, the whole file as a DataTable, and the
 * first record as a DBFRow. Letters outside ASCII in both a field name and the values check that
 * names and values are decoded in that code page.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using ExPrD;
using Xunit;

namespace ExPrD.Tests
{
    public class DbfTests
    {
        static readonly Encoding w1250 = Encoding.GetEncoding(Constants.EncodingWindows1250);

        // a dBASE III file: 32-byte header, 32-byte field descriptors, 0x0D, records that start with
        // their deletion flag, then 0x1A
        static string WriteDbf(string[] names, int[] lengths, string[][] records)
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString() + ".dbf");
            // One byte per record for the deletion flag; the test's fields 3 + 10 + 6 make 20.
            int recordLength = 1;
            foreach (int length in lengths)
                recordLength += length;
            using (var w = new BinaryWriter(File.Create(file)))
            {
                // 0x03 marks a dBASE III file without a memo file.
                w.Write((byte)0x03);
                // These three bytes hold the last-update date in the dBASE III layout; the reads
                // tested don't depend on them.
                w.Write(new byte[] { 125, 1, 15 });
                w.Write(records.Length);
                // Header length counts the 32-byte header, 32 bytes per field and the 0x0D
                // terminator: 32 + 96 + 1 = 129 for three fields.
                w.Write((short)(32 + 32 * names.Length + 1));
                w.Write((short)recordLength);
                // 1 + 3 + 4 + 2 + 2 + 20 reserved bytes complete the 32-byte header.
                w.Write(new byte[20]);
                for (int i = 0; i < names.Length; i++)
                {
                    // Names are zero-padded to 11 bytes and must fit in them; "KÓD" is three bytes
                    // in windows-1250.
                    byte[] name = new byte[11];
                    w1250.GetBytes(names[i]).CopyTo(name, 0);
                    w.Write(name);
                    w.Write((byte)'C');
                    w.Write(new byte[4]);
                    w.Write((byte)lengths[i]);
                    // 11 + 1 + 4 + 1 + 15 = 32 bytes per descriptor; the decimal count falls among
                    // the zeros.
                    w.Write(new byte[15]);
                }
                w.Write((byte)0x0D);
                foreach (string[] record in records)
                {
                    // A space flags the record as not deleted.
                    w.Write((byte)' ');
                    for (int i = 0; i < record.Length; i++)
                        w.Write(w1250.GetBytes(record[i].PadRight(lengths[i])));
                }
                // 0x1A ends the file after the last record.
                w.Write((byte)0x1A);
            }
            return file;
        }

        [Fact]
        public void DbfFileReadsItsFieldsTableAndRowInWindows1250()
        {
            string[] names = { "KÓD", "MESTO", "PSC" };
            int[] lengths = { 3, 10, 6 };
            string[][] records = { new[] { "A1", "Žilina", "010 01" }, new[] { "B2", "Košice", "040 01" } };
            string file = WriteDbf(names, lengths, records);
            try
            {
                var dbf = new DBFFile(file);
                Assert.Equal(3, dbf.DBFFields.Count);
                for (int i = 0; i < names.Length; i++)
                {
                    Assert.Equal(names[i], dbf.DBFFields[i].Name);
                    Assert.Equal("C", dbf.DBFFields[i].DataType);
                    Assert.Equal(lengths[i], dbf.DBFFields[i].Length);
                }

                DataTable table = dbf.GetDatabaseTable(file);
                Assert.Equal(names.Length, table.Columns.Count);
                for (int i = 0; i < names.Length; i++)
                    Assert.Equal(names[i], table.Columns[i].ColumnName);
                Assert.Equal(records.Length, table.Rows.Count);
                for (int r = 0; r < records.Length; r++)
                    for (int i = 0; i < names.Length; i++)
                        Assert.Equal(records[r][i], ((string)table.Rows[r][i]).TrimEnd());

                DBFRow row = new DBFRow();
                dbf.GetRowData(ref row);
                for (int i = 0; i < names.Length; i++)
                    Assert.Equal(records[0][i], row[i]);
            }
            finally
            {
                // The file is deleted even when an assertion fails.
                File.Delete(file);
            }
        }
    }
}
