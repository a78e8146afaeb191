/*
 * Data binding (DataBinding/DBinding.cs): merging a report template and a data file into print-file
 * lines, through DBinding.MergeData as the data-binding dialog and the command line call it. The
 * inputs are the example in 001_ExPrD/examples (binding-template.xml, binding-data.xml).
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using ExPrD.DataBinding;
using Xunit;

namespace ExPrD.Tests
{
    /// <summary>
    /// xUnit makes a new instance for every test and calls Dispose after it, so each test gets its
    /// own tempFiles list and its temporary files are removed even when an assertion fails.
    /// </summary>
    public class DataBindingTests : IDisposable
    {
        /// <summary>
        /// Both example inputs are found again for each instance by searching upward from the build
        /// output.
        /// </summary>
        private readonly string template = examplePath("binding-template.xml");
        private readonly string data = examplePath("binding-data.xml");
        /// <summary>
        /// Holds every path tempFile hands out, including paths reserved only for MergeData to
        /// write, so Dispose also removes the output files.
        /// </summary>
        private readonly List<string> tempFiles = new List<string>();

        /// <summary>
        /// Climbs from the test binary's base directory to the nearest ancestor holding
        /// 001_ExPrD/examples/name, so the tests find the examples however deep the build output
        /// sits below the repository.
        /// </summary>
        private static string examplePath(string name)
        {
            DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "001_ExPrD", "examples", name)))
            {
                dir = dir.Parent;
            }
            return Path.Combine(dir.FullName, "001_ExPrD", "examples", name);
        }

        private string tempFile(string extension, string content = null)
        {
            // A GUID name keeps files from tests running side by side apart.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString() + extension);
            tempFiles.Add(file);
            // Without content only a path is reserved and no file is created; MergeData writes it.
            if (content != null)
            {
                File.WriteAllText(file, content);
            }
            return file;
        }

        public void Dispose()
        {
            // File.Delete does nothing for a path that was never written, so reserved but unused
            // paths are fine.
            foreach (string file in tempFiles)
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void MergeData_WritesFilledTemplateIntoPrintFile()
        {
            string output = tempFile(".xpr");

            new DBinding(template, data, output).MergeData();

            // The print file is read back in windows-1250, the code page the test expects the
            // output in.
            string[] lines = File.ReadAllLines(output, Encoding.GetEncoding("windows-1250"));
            // The merged output keeps the template's 71 lines, so lines[70] is the last.
            Assert.Equal(71, lines.Length);
            // Template text stays where the data names no item; "number" and "customer" come from
            // the data, the customer wrapped to its box of 30 columns.
            Assert.Equal("     DELIVERY NOTE                                     No. 2024-017", lines[2]);
            Assert.Equal("     Acme Ltd., 12 Harbour Street,", lines[5]);
            Assert.Equal("     Bratislava", lines[6]);
            Assert.Equal("     Item                                    Qty       Note", lines[10]);
            Assert.Equal("     Paper A4, 500 sheets                    10", lines[11]);
            Assert.Equal("     Toner cartridge                         2         black", lines[12]);
            Assert.Equal("     Thank you for your order.", lines[70]);
        }

        [Fact]
        public void MergeData_WithoutOutputFile_ReturnsTheLines()
        {
            // An empty output path means no file is written; the merged lines are left in
            // binding.lines.
            DBinding binding = new DBinding(template, data, "");

            binding.MergeData();

            Assert.Equal(71, binding.lines.Count);
            Assert.Equal("     Toner cartridge                         2         black", binding.lines[12]);
        }

        [Fact]
        public void MergeData_IgnoresUnknownNamesAndCellsOutsideTheTable()
        {
            // Each entry misses the template: an unknown name, a regular item under the table's
            // name, and table cells outside the table's rows and columns; the merge must skip them
            // all.
            string unmatched = tempFile(".xml",
                "<DataXml><DataItems>" +
                "<DataItemRegular name=\"nosuchitem\">x</DataItemRegular>" +
                "<DataItemRegular name=\"lines\">not a text item</DataItemRegular>" +
                "<DataItemTable name=\"lines\"><cells>" +
                "<DataItemTableCell row=\"3\" col=\"0\">past the last row</DataItemTableCell>" +
                "<DataItemTableCell row=\"1\" col=\"3\">past the last column</DataItemTableCell>" +
                "</cells></DataItemTable>" +
                "</DataItems></DataXml>");
            DBinding binding = new DBinding(template, unmatched, "");

            binding.MergeData();

            // With nothing matching, the template's own text, here the "?" after "No.", stays in
            // place.
            Assert.Equal("     DELIVERY NOTE                                     No. ?", binding.lines[2]);
            Assert.Equal("     Customer name and address", binding.lines[5]);
            Assert.Equal("     Item                                    Qty       Note", binding.lines[10]);
            // The table rows stay blank because no cell fell inside the table.
            Assert.Equal("", binding.lines[11]);
            Assert.Equal("", binding.lines[13]);
        }

        [Fact]
        public void MergeData_ReadsADataFileOnlyRead_AndStopsAtAMalformedOne()
        {
            string output = tempFile(".xpr");
            // another reader holds the data file open and shares it only for reading
            using (new FileStream(data, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                new DBinding(template, data, output).MergeData();
            }
            Assert.Equal("     DELIVERY NOTE                                     No. 2024-017",
                File.ReadAllLines(output, Encoding.GetEncoding("windows-1250"))[2]);

            // Known content in the output shows whether a failed merge touched the file.
            File.WriteAllText(output, "previous output");
            // The data XML is cut off with its elements unclosed.
            DBinding malformed = new DBinding(template, tempFile(".xml", "<DataXml><DataItems><DataItemRegular name=\"number\">No. 1"), output);
            // The XML error surfaces as InvalidDataException, thrown before anything is written to
            // the output.
            Assert.Throws<InvalidDataException>(() => malformed.MergeData());
            Assert.Equal("previous output", File.ReadAllText(output));
        }

        [Fact]
        public void MergeData_MissingOrBadTemplate_KeepsPreviousLines()
        {
            // A missing template makes MergeData return without throwing and without clearing
            // lines.
            DBinding missing = new DBinding(template + ".missing", data, "");
            missing.lines.Add("previous");
            missing.MergeData();
            Assert.Equal(new[] { "previous" }, missing.lines);

            // The template is well-formed XML but not of the expected shape; it too leaves lines
            // as they were.
            DBinding bad = new DBinding(tempFile(".xml", "<Template><Picture/></Template>"), data, "");
            bad.lines.Add("previous");
            bad.MergeData();
            Assert.Equal(new[] { "previous" }, bad.lines);
        }
    }
}
