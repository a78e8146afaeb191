/*
 * Applies a header or footer tag to the given header/footer object, which the tag also keeps in
 * headerFooterObj. TagProperties splits the text, and PAGES, HEIGHT, WIDTH, SHOW_AREA and
 * AREA_BGCOLOR are then written straight onto that object in this order. An exception outside the
 * per-page try is logged and ends the processing, so the properties already set stay applied and
 * the rest are skipped.
 */
using System;

namespace ExPrD.Parsing.Tags
{
    internal class HeaderFooterTag : BaseTag
    {
        internal HeaderFooterBaseClass headerFooterObj;

        internal HeaderFooterTag(string text, TagType tagType, HeaderFooterBaseClass hfObj) : base(tagType)
        {
            headerFooterObj = hfObj;

            try
            {
                object oValue;
                TagProperties oTagProperties = new TagProperties(text);

                oValue = oTagProperties.GetProperty("PAGES");
                if (oValue != null)
                {
                    // Pages are separated by semicolons, since an unquoted comma would end the
                    // PAGES value inside TagProperties.
                    string[] oPages = oValue.ToString().Split(';');
                    if (oPages != null)
                    {
                        foreach (string s in oPages)
                        {
                            // Keywords are compared exactly, so "odd" or " ODD" fall through to
                            // the number parse. ALL, EVEN and ODD each overwrite all three flags,
                            // so the last one wins: "EVEN;ODD" leaves odd pages only.
                            if (s.Equals("ALL"))
                            {
                                hfObj.ShowOnAllPages = true;
                                hfObj.ShowOnEvenPages = true;
                                hfObj.ShowOnOddPages = true;
                            }
                            else if (s.Equals("EVEN"))
                            {
                                hfObj.ShowOnAllPages = false;
                                hfObj.ShowOnEvenPages = true;
                                hfObj.ShowOnOddPages = false;
                            }
                            else if (s.Equals("ODD"))
                            {
                                hfObj.ShowOnAllPages = false;
                                hfObj.ShowOnEvenPages = false;
                                hfObj.ShowOnOddPages = true;
                            }
                            else if (s.Equals("LAST"))
                            {
                                // LAST is recorded as Int32.MaxValue, and -LAST or !LAST as
                                // Int32.MinValue, in the same list as ordinary page numbers.
                                hfObj.AddShowOnPage(Int32.MaxValue);
                            }
                            else if (s.Equals("-LAST") || s.Equals("!LAST"))
                            {
                                hfObj.AddShowOnPage(Int32.MinValue);
                            }
                            else
                            {
                                try
                                {
                                    // A number that fails to parse is logged and skipped, and the
                                    // remaining entries are still read.
                                    hfObj.AddShowOnPage(Convert.ToInt32(s.Trim()));
                                }
                                catch (Exception x)
                                {
                                    DebugClass.debugError("[HeaderFooterTag] Processing page number : '" + s + "' failed with an exception:", x);
                                }
                            }
                        }
                    }
                }

                oValue = oTagProperties.GetProperty("HEIGHT");
                if (oValue != null)
                {
                    // Inches are scaled by 100, so a HEIGHT of 1.5 inches stores 150.
                    hfObj.Height = 100 * Procedures.GetDoubleValueInInches(oValue.ToString(),
                        "HeaderFooterTag:HEIGHT is not typed correctly: \"" + oValue.ToString() + "\"");
                }

                oValue = oTagProperties.GetProperty("WIDTH");
                if (oValue != null)
                {
                    hfObj.Width = 100 * Procedures.GetDoubleValueInInches(oValue.ToString(),
                        "HeaderFooterTag:WIDTH is not typed correctly: \"" + oValue.ToString() + "\"");
                }

                oValue = oTagProperties.GetProperty("SHOW_AREA");
                if (oValue != null)
                {
                    // Only "1", "yes" or "true", in any letter case, turn the area color on; any
                    // other value turns it off.
                    hfObj.ShowAreaBackColor = (oValue.ToString() == "1") || (oValue.ToString().ToUpper() == "YES") || (oValue.ToString().ToUpper() == "TRUE");
                }

                oValue = oTagProperties.GetProperty("AREA_BGCOLOR");
                if (oValue != null)
                {
                    // Semicolons become commas, so AREA_BGCOLOR=255;0;0 reaches the color parser
                    // as 255,0,0 without being split into separate properties.
                    hfObj.AreaBackColor = Procedures.getColorFromParams(oValue.ToString().Replace(';', ','));
                }
            } catch (Exception ex) {
                DebugClass.debugError("[HeaderFooterTag] Processing '" + text + "' failed with an exception:", ex);
            }
        }


    }
}
