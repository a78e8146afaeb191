/*
 * Adds column mappings from a tag to the shared excelMapping table. After the first nine
 * characters, entries are split at commas, and each has the form C<number>@<column>, where the
 * column is a number or a name passed to Export2.GetColumnNumber. An entry is skipped when it
 * lacks exactly one '@', lacks a leading capital C, has a bad number, or has a column below 1. A
 * later mapping for the same number overwrites an earlier one.
 */
using System;
using System.Collections;
using Excel;

namespace ExPrD.Parsing.Tags
{
    internal class XlsMapTag : BaseTag
    {
        internal XlsMapTag(string text, ref Hashtable excelMapping)
            : base(TagType.XlsMapTag)
        {

            string[] mappings = text.Substring(9).TrimEnd(Constants.tagBounds).Split(',');
            string[] map;
            double exprdCol = -1;
            int xlsCol = 0;

            foreach (string mapping in mappings) {
                map = mapping.Split('@');
                exprdCol = -1;
                xlsCol = 0;

                if (map.Length == 2) {
                    if (map[0].StartsWith("C")) {
                        try {
                            exprdCol = Procedures.getDoubleFromString(map[0].Substring(1), "XlsMapTag - bad column number");
                        } catch (Exception) {
                            //ignore errors!
                        }
                    }
                    // An empty part after '@' goes to GetColumnNumber, which gives -1, so the entry
                    // is ignored.
                    if (map[1].Length > 0 && char.IsDigit(map[1], 0)) {
                        try {
                            xlsCol = Convert.ToInt32(map[1]);
                        } catch (Exception ex) {
                            DebugClass.debugError("XlsMapTag - Excel column bad integer", ex);
                        }
                    } else {
                        xlsCol = Export2.GetColumnNumber(map[1]);
                    }

                    if (xlsCol > 0 && exprdCol > -1) {
                        if (excelMapping.ContainsKey(exprdCol)) {
                            excelMapping[exprdCol] = xlsCol;

                        } else {
                            // Keys are boxed doubles, so C2@5 stores key 2.0 with value 5, and a
                            // lookup needs a double key, not an int.
                            excelMapping.Add(exprdCol, xlsCol);

                        }
                        DebugClass.debugMessage("XlsMapping: " + exprdCol + " @ " + xlsCol);

                    }
                }
            }

        }

    }
}
