/*
 * Stand-in for ExPrStD.ParseControl of the maker's report-template library ExPrStD:
 * CreateFileFromControl writes laid-out template pages (Paging.DocumentPages) as print-file lines.
 * Text sits on the print file's plain-text grid at its default pitch, 10 characters per inch and
 * 6 lines per inch, so a template pixel position (96 per inch) becomes a column (x * 10 / 96) and
 * a line (y / 16). Pages after the first start with a form feed. Text is written as it is, so
 * tags of the print-file language inside it take effect.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using ExPrStD.Objects.Xml;
using ExPrStD.Paging;

namespace ExPrStD
{
    public static class ParseControl
    {
        private const int PixelsPerInch = 96;
        private const int CharsPerInch = 10;
        private const int LinesPerInch = 6;
        private const string EncodingWindows1250 = "windows-1250";

        /// <summary>
        /// Writes the pages into outFile (windows-1250, as the program reads print files) and
        /// returns the written text.
        /// </summary>
        public static string CreateFileFromControl(List<DocumentPage> pages, int width, int height,
            bool trimLines, bool fullPages, bool clipToPage, string outFile)
        {
            List<string> lines = CreateFileFromControl(pages, width, height, trimLines, fullPages, clipToPage);
            File.WriteAllLines(outFile, lines, Encoding.GetEncoding(EncodingWindows1250));
            return string.Join(Environment.NewLine, lines);
        }

        /// <summary>
        /// Returns the pages as print-file lines for a page of width x height pixels.
        /// trimLines cuts trailing spaces, else every line is padded to the page width; fullPages
        /// writes each page to its full height, else a page ends at its last line with text;
        /// clipToPage drops text past the page's right or bottom edge, else such text is kept.
        /// </summary>
        public static List<string> CreateFileFromControl(List<DocumentPage> pages, int width, int height,
            bool trimLines, bool fullPages, bool clipToPage)
        {
            int pageColumns = toColumns(width);
            int pageRows = toRows(height);
            List<string> lines = new List<string>();
            for (int p = 0; p < pages.Count; p++)
            {
                PageGrid grid = new PageGrid(pageColumns, pageRows, clipToPage);
                foreach (XmlItem item in pages[p].Items)
                {
                    drawItem(grid, item);
                }
                List<string> pageLines = grid.GetLines(trimLines, fullPages);
                // A form feed opens every page after the first, on a line of its own when the
                // page has no lines.
                if (p > 0)
                {
                    if (pageLines.Count == 0)
                    {
                        pageLines.Add("");
                    }
                    pageLines[0] = "\f" + pageLines[0];
                }
                lines.AddRange(pageLines);
            }
            return lines;
        }

        private static void drawItem(PageGrid grid, XmlItem item)
        {
            int column = toColumns(item.X);
            int row = toRows(item.Y);
            int columns = item.Width > 0 ? Math.Max(1, toColumns(item.Width)) : grid.Columns - column;
            int rows = item.Height > 0 ? Math.Max(1, toRows(item.Height)) : grid.Rows - row;

            if (item is XmlItemESTB)
            {
                grid.Put(row, column, cut(oneLine((item as XmlItemESTB).text), columns));
            }
            else if (item is XmlItemETB)
            {
                List<string> wrapped = wrap((item as XmlItemETB).text, columns);
                for (int i = 0; i < wrapped.Count && i < rows; i++)
                {
                    grid.Put(row + i, column, wrapped[i]);
                }
            }
            else if (item is XmlItemET)
            {
                XmlTable table = (item as XmlItemET).tabulka;
                for (int r = 0; r < table.body.Count && r < rows; r++)
                {
                    int left = item.X;
                    for (int c = 0; c < table.body[r].Count && c < table.columnWidths.Count; c++)
                    {
                        int cellColumn = toColumns(left);
                        int cellColumns = toColumns(left + table.columnWidths[c]) - cellColumn;
                        grid.Put(row + r, cellColumn, cut(oneLine(table.body[r][c].columnValue), cellColumns));
                        left += table.columnWidths[c];
                    }
                }
            }
        }

        private static int toColumns(int pixels) => pixels * CharsPerInch / PixelsPerInch;

        private static int toRows(int pixels) => pixels * LinesPerInch / PixelsPerInch;

        private static string oneLine(string text) => (text ?? "").Replace("\r\n", " ").Replace('\r', ' ').Replace('\n', ' ');

        private static string cut(string text, int columns) => text.Length > columns ? text.Substring(0, Math.Max(0, columns)) : text;

        /// <summary>
        /// Breaks the text at its line breaks and then at the last space that keeps a line within
        /// the columns; a word longer than a line is split.
        /// </summary>
        private static List<string> wrap(string text, int columns)
        {
            List<string> result = new List<string>();
            if (columns <= 0)
            {
                return result;
            }
            foreach (string paragraph in (text ?? "").Replace("\r\n", "\n").Split('\n'))
            {
                string rest = paragraph;
                while (rest.Length > columns)
                {
                    int space = rest.LastIndexOf(' ', columns);
                    int take = space > 0 ? space : columns;
                    result.Add(rest.Substring(0, take));
                    rest = rest.Substring(take).TrimStart(' ');
                }
                result.Add(rest);
            }
            return result;
        }

        /// <summary>
        /// The characters of one page, row by row.
        /// </summary>
        private class PageGrid
        {
            private readonly List<StringBuilder> rows = new List<StringBuilder>();
            private readonly bool clip;
            internal readonly int Columns;
            internal readonly int Rows;

            internal PageGrid(int columns, int rowCount, bool clipToPage)
            {
                Columns = columns;
                Rows = rowCount;
                clip = clipToPage;
            }

            /// <summary>
            /// Writes the text from the column on, over whatever is there.
            /// </summary>
            internal void Put(int row, int column, string text)
            {
                if (clip)
                {
                    if (row >= Rows || column >= Columns)
                    {
                        return;
                    }
                    text = cut(text, Columns - column);
                }
                while (rows.Count <= row)
                {
                    rows.Add(new StringBuilder());
                }
                StringBuilder line = rows[row];
                if (line.Length < column + text.Length)
                {
                    line.Append(' ', column + text.Length - line.Length);
                }
                for (int i = 0; i < text.Length; i++)
                {
                    line[column + i] = text[i];
                }
            }

            internal List<string> GetLines(bool trimLines, bool fullPages)
            {
                List<string> lines = rows.Select(r => trimLines ? r.ToString().TrimEnd(' ') : r.ToString().PadRight(Columns)).ToList();
                if (fullPages)
                {
                    while (lines.Count < Rows)
                    {
                        lines.Add(trimLines ? "" : new string(' ', Columns));
                    }
                }
                else
                {
                    while (lines.Count > 0 && lines[lines.Count - 1].Trim(' ').Length == 0)
                    {
                        lines.RemoveAt(lines.Count - 1);
                    }
                }
                return lines;
            }
        }
    }
}
