/*
 * Applies a preview tag's zoom setting straight to the user settings loaded from file while the
 * tag is parsed. Only an empty value or one that starts with '=' is accepted; a keyword sets the
 * zoom action, and a number sets the zoom factor.
 */
namespace ExPrD.Parsing.Tags
{
    class PreviewTag : BaseTag
    {
        private string _name = string.Empty;

        internal PreviewTag(string text) : base(TagType.PreviewTag)
        {
            //<PREVIEW>>
            //<PREVIEW=ZOOMTOWIDTH>
            string value = text.Substring("<PREVIEW".Length).TrimEnd(new char[] { '>' });
            if (value != string.Empty)
            {
                if (value[0] == '=')
                {
                    // The keywords match case-sensitively, so =zoomtowidth falls through to the
                    // number branch and throws BadTagException.
                    if (value.Equals("=ZOOMTOWIDTH"))
                    {
                        Settings.UserSettingsFromFile.ZoomAction = ZoomActionOption.ZoomToWidth;
                    }
                    else if (value.Equals("=ZOOMTOHEIGHT"))
                    {
                        Settings.UserSettingsFromFile.ZoomAction = ZoomActionOption.ZoomToHeight;
                    }
                    else
                    {
                        try
                        {
                            double zoomValue = System.Convert.ToDouble(value.Substring(1));
                            // A percentage becomes a factor: =150 sets Zoom to 1.5.
                            zoomValue = zoomValue / 100;
                            Settings.UserSettingsFromFile.Zoom = zoomValue;
                        }
                        catch (System.Exception)
                        {
                            DebugClass.debugError("PreviewTag cannot be zoomed to value: \"" + value.Substring(1) + "\"");
                            throw new BadTagException();
                        }
                    }
                }
                else
                {
                    DebugClass.debugError("PreviewTag cannot be accepted: \"" + value + "\"");
                    throw new BadTagException();
                }
            }
        }

        internal string getBookmarkName() => _name;
    }
}
