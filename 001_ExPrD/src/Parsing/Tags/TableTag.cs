/*
 * Applies a table tag's border settings to the given table. The start column X is taken from the
 * start point first. The text, with trailing tag bounds removed, is then split by TagProperties,
 * and each known property is converted and written to the table. Every property has its own try,
 * so one bad value is logged and the others still apply. The outer catch only logs; it covers
 * failures such as an unterminated quote or array in TagProperties, which leave every border
 * setting unchanged.
 */
using System;
using System.Drawing;

namespace ExPrD.Parsing.Tags
{
    internal class TableTag : BaseTag
    {
        internal TableTag(string text, TagType tagType, PointF startPoint, TableClass oTable) : base(tagType)
        {

            // Only trailing bound characters are removed here; TagProperties trims both ends
            // again.
            text = text.TrimEnd(Constants.tagBounds);


            // This is set before the try, so the start column is updated even when parsing fails.
            oTable.StartColumnX = startPoint.X;
            try {
                object oValue;
                // Property names are upper-cased inside TagProperties, so the lookups below match
                // in any letter case.
                TagProperties oTagProperties = new TagProperties(text);

                oValue = oTagProperties.GetProperty("BORDERS");
                if (oValue != null)
                {
                    try
                    {
                        // Convert.ToInt32 throws on text that is not a plain integer, such as
                        // "2px". The catch below logs it and the table is left as it was.
                        // SetBorders receives the raw integer and decides what it means.
                        oTable.Borders.SetBorders(Convert.ToInt32(oValue.ToString()));
                    }
                    catch (Exception x)
                    {
                        DebugClass.debugError("[TableTag] Processing BORDERS: '" + oValue.ToString() + "' failed with an exception:", x);
                    }
                }

                oValue = oTagProperties.GetProperty("BORDER_WIDTH");
                if (oValue != null)
                {
                    try
                    {
                        // Border widths must be plain integers. A value such as 1.5 makes
                        // Convert.ToInt32 throw, and the width is left as it was.
                        oTable.Borders.BorderWidth = Convert.ToInt32(oValue.ToString());
                    }
                    catch (Exception x)
                    {
                        DebugClass.debugError("[TableTag] Processing BORDER_WIDTH: '" + oValue.ToString() + "' failed with an exception:", x);
                    }
                }

                oValue = oTagProperties.GetProperty("INNER_BORDER_WIDTH");
                if (oValue != null)
                {
                    try
                    {
                        // Inner and header widths follow the same integer rule, and they are set
                        // on the table itself, not on its Borders object.
                        oTable.BorderWidthInner = Convert.ToInt32(oValue.ToString());
                    }
                    catch (Exception x)
                    {
                        DebugClass.debugError("[TableTag] Processing BORDER_WIDTH: '" + oValue.ToString() + "' failed with an exception:", x);
                    }
                }

                oValue = oTagProperties.GetProperty("INNER_BORDER_COLOR");
                if (oValue != null)
                {
                    try
                    {
                        // Colors written with commas must be quoted, as in
                        // INNER_BORDER_COLOR='255,0,0'. Unquoted, the value ends at the first
                        // comma, and TagProperties reads the rest as separate entries without
                        // values.
                        oTable.BorderColorInner = Procedures.getColorFromParams(oValue.ToString());
                    }
                    catch (Exception x)
                    {
                        DebugClass.debugError("[TableTag] Processing INNER_BORDER_COLOR: '" + oValue.ToString() + "' failed with an exception:", x);
                    }
                }


                oValue = oTagProperties.GetProperty("HEADER_BORDER_WIDTH");
                if (oValue != null)
                {
                    try
                    {
                        oTable.BorderWidthHeader = Convert.ToInt32(oValue.ToString());
                    }
                    catch (Exception x)
                    {
                        DebugClass.debugError("[TableTag] Processing HEADER_BORDER_WIDTH: '" + oValue.ToString() + "' failed with an exception:", x);
                    }
                }

                oValue = oTagProperties.GetProperty("HEADER_BORDER_COLOR");
                if (oValue != null)
                {
                    try
                    {
                        // The header border color is parsed the same way as the inner one; a
                        // failure is logged and the previous color stays.
                        oTable.BorderColorHeader = Procedures.getColorFromParams(oValue.ToString());
                    }
                    catch (Exception x)
                    {
                        DebugClass.debugError("[TableTag] Processing INNER_BORDER_COLOR: '" + oValue.ToString() + "' failed with an exception:", x);
                    }
                }


                // The general border color is applied before the four side colors, so when both
                // are given the side setters run last.
                oValue = oTagProperties.GetProperty("BORDER_COLOR");
                if (oValue != null)
                {
                    try
                    {
                        oTable.BorderColor = Procedures.getColorFromParams(oValue.ToString());
                    }
                    catch (Exception x)
                    {
                        DebugClass.debugError("[TableTag] Processing BORDER_COLOR: '" + oValue.ToString() + "' failed with an exception:", x);
                    }
                }

                oValue = oTagProperties.GetProperty("BORDER_COLOR_LEFT");
                if (oValue != null)
                {
                    try
                    {
                        oTable.BorderColorLeft = Procedures.getColorFromParams(oValue.ToString());
                    }
                    catch (Exception x)
                    {
                        DebugClass.debugError("[TableTag] Processing BORDER_COLOR_LEFT: '" + oValue.ToString() + "' failed with an exception:", x);
                    }
                }

                oValue = oTagProperties.GetProperty("BORDER_COLOR_RIGHT");
                if (oValue != null)
                {
                    try
                    {
                        oTable.BorderColorRight = Procedures.getColorFromParams(oValue.ToString());
                    }
                    catch (Exception x)
                    {
                        DebugClass.debugError("[TableTag] Processing BORDER_COLOR_RIGHT: '" + oValue.ToString() + "' failed with an exception:", x);
                    }
                }

                oValue = oTagProperties.GetProperty("BORDER_COLOR_TOP");
                if (oValue != null)
                {
                    try
                    {
                        oTable.BorderColorTop = Procedures.getColorFromParams(oValue.ToString());
                    }
                    catch (Exception x)
                    {
                        DebugClass.debugError("[TableTag] Processing BORDER_COLOR_TOP: '" + oValue.ToString() + "' failed with an exception:", x);
                    }
                }

                // Side colors are independent: any subset may be given, and a missing one leaves
                // that side untouched.
                oValue = oTagProperties.GetProperty("BORDER_COLOR_BOTTOM");
                if (oValue != null)
                {
                    try
                    {
                        oTable.BorderColorBottom = Procedures.getColorFromParams(oValue.ToString());
                    }
                    catch (Exception x)
                    {
                        DebugClass.debugError("[TableTag] Processing BORDER_COLOR_BOTTOM: '" + oValue.ToString() + "' failed with an exception:", x);
                    }
                }
            } catch (Exception ex) {
                // Reached when TagProperties rejects the text, for example an opening quote with
                // no closing one. The logged text is the trimmed tag.
                DebugClass.debugError("[TableTag] Processing '" + text + "' failed with an exception:", ex);
            }
        }
    }
}
