using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Drawing.Imaging;

using ExPrD.Properties;
using ExPrD.Parsing;
using ExPrD.GObjects;
using ExPrD.Export;


namespace ExPrD
{
    /// <summary>
    /// Rich text box that colours markup tags, finds text and resizes its font; highlighting is off
    /// until EnableSyntaxHighlighting is set.
    /// </summary>
    class SyntaxRichTextBox : RichTextBox
    {
        // private tables
        readonly String m_colKeyword = "Keyword";
        readonly String m_colColor = "Color";
        readonly String m_colFont = "Font";
        System.Data.DataTable _keywords;
        // controls Wndproc event
        bool m_Paint = true;
        // suppresses text change handling
        bool _disableTextChange = false;
        Color _defaultFontColor;
        // color of the text tag
        Color _numberColor = Color.Blue;
        Color _tagColor = Color.Purple;
        // last searched text - so we wont show alert box again
        String _textToSearch = String.Empty;
        // are dialogs allowed? We need them off for print preview
        Boolean _enableQuestions = true;
        Boolean _enableMessages = true;

        // all keywords - in format key1|key2|key... - as needed for regexp
        string m_keywords;
        /// <summary>
        /// are we case sensitive using highlighting/unhighlighting search string?
        /// </summary>
        bool _caseSensitiveHighlight = false;
        /// <summary>
        /// do we highlight text at all?
        /// </summary>
        bool _enableSyntaxHighlighting = false;
        // font max and min sizes
        private const float FONT_MINSIZE = 2.0f;
        private const float FONT_MAXSIZE = 99.0f;

        private System.ComponentModel.IContainer components = null;

        internal SyntaxRichTextBox()
        {
            InitializeComponent();
            // just init
            _defaultFontColor = Color.Black;
            _keywords = new DataTable("Editor Keywords");
            _keywords.Columns.Add(m_colKeyword);
            // Keyword column is unique, so adding the same keyword twice makes the DataTable
            // throw.
            _keywords.Columns[0].Unique = true;
            _keywords.Columns.Add(m_colColor);
            _keywords.Columns.Add(m_colFont);
            m_keywords = getAllKeywords();
            _enableSyntaxHighlighting = false;
        }

        protected override void WndProc(ref Message m)
        {
            // Message 15 is WM_PAINT; while m_Paint is false it is answered without drawing, so
            // the many selection changes made while colouring do not repaint each time.
            if (m.Msg == 15) // WM_PAINT
            {
                if (m_Paint)
                {
                    base.WndProc(ref m);
                }
                else
                {
                    // A zero result marks the paint message as handled without passing it to the
                    // base control.
                    m.Result = IntPtr.Zero;
                }
            }
            else
            {
                // Let the form process the message
                base.WndProc(ref m);
            }
        }

        bool DisableTextChange
        {
            get
            {
                return _disableTextChange;
            }
            set
            {
                _disableTextChange = value;
            }
        }

        /// <summary>
        /// Regular expression built from all the keywords list. Gets all keywords and concats them into single string
        /// added that way to be faster
        /// </summary>
        /// <returns>regexp for finding all the keywords</returns>
        string getAllKeywords()
        {
            // Every keyword is followed by "|", so the keywords "a" and "b" give "a|b|" and an
            // empty table gives an empty string; the trailing bar adds an empty alternative to the
            // pattern.
            StringBuilder regRet = new StringBuilder(1024);

            foreach (DataRow dataRow in _keywords.Rows)
            {
                regRet.Append((dataRow[m_colKeyword] == null ? null : dataRow[m_colKeyword].ToString()) + "|");
            }
            return regRet.ToString();
        }

        /// <summary>
        /// Colour is stored by name and font by its ToString text; only the keyword text is used
        /// when building the pattern.
        /// </summary>
        internal void AddKeyword(String keyword, Color color, Font font)
        {
            DataRow row = _keywords.NewRow();

            row[m_colKeyword] = keyword;
            row[m_colColor] = color.Name;
            row[m_colFont] = font.ToString();

            // Rows.Add throws for a duplicate keyword before the pattern string is rebuilt.
            _keywords.Rows.Add(row);
            // synchronize string
            m_keywords = getAllKeywords();
        }

        internal void ClearKeywords()
        {
            _keywords.Clear();
            m_keywords = getAllKeywords();
        }

        /// <summary>
        /// Sets editor's font
        /// </summary>
        /// <param name="font">Font structure to set up, non - null</param>
        internal void SetEditorFont(Font font)
        {
            if (font != null)
            {
                // Caret, selection and the Modified flag are saved because setting the font and
                // recolouring move the selection and would mark the text as changed.
                int ind = this.SelectionStart;
                int len = this.SelectionLength;
                bool modified = this.Modified;

                // The control is disabled and URL detection and text-change handling are turned
                // off while the font is applied, so the change does not set off per-line
                // highlighting.
                this.Enabled = false;
                DetectUrls = false;
                DisableTextChange = true;

                this.Font = font;

                DisableTextChange = false;
                this.Enabled = true;

                // Highlighting runs after the control is enabled again; it does nothing unless
                // EnableSyntaxHighlighting is set.
                this.SyntaxHighlight();
                DetectUrls = true;

                this.SelectionStart = ind;
                this.SelectionLength = len;

                this.Modified = modified;
            }
        } // SetEditorFont

        /// <summary>
        /// Do we use case-sensitive search/highlight?
        /// </summary>
        internal bool CaseSensitiveHighlighting
        {
            get
            {
                return _caseSensitiveHighlight;
            }
            set
            {
                // Recolouring runs only when the value actually changes.
                if (value != _caseSensitiveHighlight)
                {
                    _caseSensitiveHighlight = value;
                    SyntaxHighlight();
                }
            }
        }

        /// <summary>
        /// Replacement for "Lines = lines" to disable highlighting while loading large files
        /// DANGER: needs to be called from MAIN thread
        /// </summary>
        /// <param name="lines">text to load</param>
        internal void LoadLines(string[] lines)
        {
            // Setting Lines raises TextChanged; the flag makes the handler skip per-line
            // highlighting for the whole load.
            DisableTextChange = true;
            Lines = lines;
            DisableTextChange = false;
        } // LoadLines

        internal void LoadLines(ref List<String> lines)
        {
            DisableTextChange = true;
            Lines = lines.ToArray();
            DisableTextChange = false;
        }

        internal Color NumberColor
        {
            get
            {
                return _numberColor;
            }
            set
            {
                if (value != _numberColor)
                {
                    _numberColor = value;
                    // Recolours only when text is present.
                    if (Lines != null && Lines.Length != 0)
                    {
                        SyntaxHighlight();
                    }
                }
            }
        }

        internal Color TagColor
        {
            get
            {
                return _tagColor;
            }
            set
            {
                if (value != _tagColor)
                {
                    _tagColor = value;
                    if (Lines != null && Lines.Length != 0)
                    {
                        SyntaxHighlight();
                    }
                }
            }
        }

        /// <summary>
        /// Highlights one non null line
        /// </summary>
        /// <param name="line">NN line</param>
        /// <param name="start">line index in text</param>
        /// <param name="end">first char after end of line</param>
        private void highlightLine(string line, int start, int end)
        {
            // Colours one line: first resets the whole line to the default colour, then paints
            // every keyword match in the tag colour.
            SelectionStart = start;
            SelectionLength = end - start;
            SelectionColor = _defaultFontColor;
            // The keyword pattern is compiled anew on every call, honouring the case-sensitivity
            // setting.
            Regex regex;

            if (!_caseSensitiveHighlight)
            {
                regex = new Regex(m_keywords, RegexOptions.IgnoreCase);
            }
            else
            {
                regex = new Regex(m_keywords);
            }

            for (Match match = regex.Match(line); match.Success; match = match.NextMatch())
            {
                // display 'tags'
                SelectionStart = start + match.Index;
                SelectionLength = match.Length;
                SelectionColor = _tagColor;
            } // for
        }

        /// <summary>
        /// do actual syntax processing
        /// </summary>
        private void newSyntax()
        {
            // Start of the open tag, or -1 when no '<' is waiting for its '>'.
            int start = -1;
            int pos = 0;

            DateTime start_time = DateTime.Now;

            // vars
            DateTime t1, t2, t4;
            List<TimeSpan> durs = new List<TimeSpan>(8000);

            t1 = DateTime.Now;

            int cnt = 0;

            CausesValidation = false;

            // Text is read once into a local string, because each Text read copies the whole
            // content out of the control.
            String text = Text;

            // Under Mono every colour change lays the text out again, so a long file took minutes;
            // there the same colouring is loaded at once as RTF.
            if (Type.GetType("Mono.Runtime") != null)
            {
                newSyntaxRtf(text);
                CausesValidation = true;
                return;
            }

            // walk through all text
            for (int i = 0; i < text.Length; i++, pos++)
            {
                char curChar = text[i];

                // get all tags
                if (curChar == '<')
                {
                    // A later '<' replaces an earlier unclosed one, so with "<a<b>" only "<b" is
                    // coloured.
                    start = pos;
                }
                else if (curChar == '>')
                {
                    if (start != -1)
                    {
                        start_time = DateTime.Now;

                        SelectionStart = start;
                        // The length ends before the '>', so "<b>" at 0 colours "<b" and leaves
                        // '>' in its old colour; a '>' with no open '<' is ignored.
                        SelectionLength = pos - start;

                        SelectionColor = _tagColor;

                        start = -1;

                        t4 = DateTime.Now;
                        durs.Add(t4 - start_time);

                        cnt += 1;
                    }
                }
            } // for

            t2 = DateTime.Now;

            // The last entry is the time of the whole pass, after the per-tag times.
            durs.Add(t2 - t1);

            CausesValidation = true;
        } // newSyntax

        /// <summary>
        /// The text as RTF in the editor's font, each tag from its '<' up to its '>' in the tag colour and
        /// the rest in the default colour, as newSyntax colours it.
        /// </summary>
        private void newSyntaxRtf(string text)
        {
            StringBuilder rtf = new StringBuilder(text.Length * 2);
            rtf.Append(@"{\rtf1\ansi\deff0{\fonttbl{\f0 ").Append(Font.Name).Append(";}}{\\colortbl;");
            foreach (Color c in new Color[] { _defaultFontColor, _tagColor })
                rtf.Append("\\red").Append(c.R).Append("\\green").Append(c.G).Append("\\blue").Append(c.B).Append(';');
            rtf.Append("}\\f0\\fs").Append((int)Math.Round(Font.SizeInPoints * 2)).Append("\\cf1 ");
            int start = -1, last = 0;
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '<')
                {
                    start = i;
                }
                else if (text[i] == '>' && start != -1)
                {
                    appendRtfText(rtf, text, last, start);
                    rtf.Append("\\cf2 ");
                    appendRtfText(rtf, text, start, i);
                    rtf.Append("\\cf1 ");
                    last = i;
                    start = -1;
                }
            }
            appendRtfText(rtf, text, last, text.Length);
            Rtf = rtf.Append('}').ToString();
        }

        private static void appendRtfText(StringBuilder rtf, string text, int from, int to)
        {
            for (int i = from; i < to; i++)
            {
                char c = text[i];
                if (c == '\\' || c == '{' || c == '}')
                    rtf.Append('\\').Append(c);
                else if (c == '\n')
                    rtf.Append("\\par\n");
                else if (c > 127)
                    rtf.Append("\\u").Append((int)(short)c).Append('?');
                else
                    rtf.Append(c);
            }
        }

        /// <summary>
        /// Text highlighting
        /// Main function basically does -> parse text -> delegate to hightlightLine
        /// </summary>
        /// <param name="always">colour the text now even while EnableSyntaxHighlighting is off
        /// (the one pass over a freshly loaded file)</param>
        internal void SyntaxHighlight(bool always = false)
        {
            if (always || EnableSyntaxHighlighting)
            {
                // The Modified flag is saved because recolouring counts as an edit.
                bool modified = Modified;

                // Painting is held off for the whole pass and text-change handling is turned off
                // so colouring does not start itself again.
                m_Paint = false;

                DisableTextChange = true;

                // do actual syntax processing
                newSyntax();

                DisableTextChange = false;

                m_Paint = true;

                // The undo history is cleared so undo cannot step back through the colour changes.
                ClearUndo();
                Modified = modified;
            }
        } // SyntaxHighlight

        /// <summary>
        /// Writes the text as an HTML page: a pre block in the editor's font, each run of one
        /// colour in a span of that colour, so the tags keep their highlighting. A failure is
        /// logged, shown when messages are allowed, and returned as RESULT_FAILED.
        /// </summary>
        /// <param name="filename">file to write; an existing one is overwritten</param>
        internal ExportResult SaveHtml(string filename)
        {
            // Reading colours moves the selection, so caret, selection and Modified are kept and
            // painting is held off.
            int ind = SelectionStart;
            int len = SelectionLength;
            bool modified = Modified;

            m_Paint = false;
            try
            {
                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(filename, false, Encoding.GetEncoding(Settings.DefaultEncoding)))
                {
                    sw.WriteLine("<html>\n<head>\n<meta http-equiv=\"Content-Type\" content=\"text/html; charset=" + Settings.DefaultEncoding + "\"/>");
                    sw.WriteLine("<title>" + System.Net.WebUtility.HtmlEncode(System.IO.Path.GetFileNameWithoutExtension(filename)) + "</title>\n</head>\n<body>");
                    sw.Write("<pre style=\"font-family: '" + Font.FontFamily.Name + "'; font-size: " + Font.SizeInPoints.ToString(System.Globalization.CultureInfo.InvariantCulture) + "pt;\">");

                    string[] lines = Lines;
                    int lineStart = 0;

                    for (int l = 0; l < lines.Length; l++)
                    {
                        if (l > 0)
                        {
                            sw.Write("\n");
                        }
                        writeHtmlLine(sw, lines[l], lineStart);
                        // Every line but the last is followed by one newline character in the text.
                        lineStart += lines[l].Length + 1;
                    }

                    sw.WriteLine("</pre>\n</body>\n</html>");
                }
                return ExportResult.RESULT_OK;
            }
            catch (Exception ex)
            {
                DebugClass.debugError("Error saving html file from editor: " + ex.ToString());
                if (EnableMessages)
                {
                    Procedures.ShowError(String.Format(Errors.exportFailed, ex.Message), MessageBoxButtons.OK);
                }
                return ExportResult.RESULT_FAILED;
            }
            finally
            {
                SelectionStart = ind;
                SelectionLength = len;
                Modified = modified;
                m_Paint = true;
            }
        } // SaveHtml

        /// <summary>
        /// Writes one line, HTML-encoded, as runs of one colour; runs in the default colour get no
        /// span.
        /// </summary>
        /// <param name="start">index of the line's first character in the text</param>
        private void writeHtmlLine(System.IO.StreamWriter sw, string line, int start)
        {
            int runStart = 0;
            Color runColor = Color.Empty;

            for (int i = 0; i <= line.Length; i++)
            {
                Color charColor = Color.Empty;
                if (i < line.Length)
                {
                    SelectionStart = start + i;
                    SelectionLength = 1;
                    charColor = SelectionColor;
                }

                // A run ends where the colour changes and at the end of the line.
                if (i > runStart && (i == line.Length || charColor.ToArgb() != runColor.ToArgb()))
                {
                    string text = System.Net.WebUtility.HtmlEncode(line.Substring(runStart, i - runStart));
                    if (runColor.ToArgb() == _defaultFontColor.ToArgb())
                    {
                        sw.Write(text);
                    }
                    else
                    {
                        sw.Write("<span style=\"color: #" + runColor.R.ToString("X2") + runColor.G.ToString("X2") + runColor.B.ToString("X2") + "\">" + text + "</span>");
                    }
                    runStart = i;
                }
                if (i == runStart)
                {
                    runColor = charColor;
                }
            }
        } // writeHtmlLine

        internal ExportResult SavePdf(string filename)
        {
            // stub
            return ExportResult.RESULT_OK;
        } // SavePdf

        /// <summary>
        /// clear temporary text for searching function
        /// </summary>
        internal void ClearSearching()
        {
            _textToSearch = string.Empty;
            SelectionLength = 0;
        } // ClearSearching

        #region Other properties

        internal Boolean EnableQuestions
        {
            get
            {
                return _enableQuestions;
            }
            set
            {
                _enableQuestions = value;
            }
        } // EnableQuestions

        internal Boolean EnableMessages
        {
            get
            {
                return _enableMessages;
            }
            set
            {
                _enableMessages = value;
            }
        } // EnableMessages

        /// <summary>
        /// Search for next occurence of text
        /// </summary>
        /// <param name="text">text to search for</param>
        /// <returns>true -> text found, else not found</returns>
        internal Boolean FindNext(String text)
        {
            // find next should by able to continue down!
            int pos = SelectionStart;
            // The search starts after the current selection, so a match already selected is not
            // found again.
            int findPos = Find(text, pos + SelectionLength, RichTextBoxFinds.None);

            if (findPos == -1)
            {
                // With questions turned off the answer is taken as Yes, so the search wraps to the
                // top without a dialog.
                DialogResult dlgRes = DialogResult.Yes;
                if (EnableQuestions)
                {
                    dlgRes = Procedures.ShowQuestion(Questions.findTextAgain, MessageBoxButtons.YesNoCancel);
                }

                if (dlgRes == DialogResult.Yes)
                {
                    findPos = Find(text, 0, RichTextBoxFinds.None);

                    if (findPos == -1)
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }

            // Mono's Find returns the position without selecting the match; selecting it here
            // shows it and lets the next search start after it.
            Select(findPos, text.Length);
            ScrollToCaret();

            return true;    // true -> Search Found
        } // FindNext

        /// <summary>
        /// find text
        /// </summary>
        internal Boolean FindText(string text)
        {
            // Repeating the last searched text continues down from the current match instead of
            // starting again.
            if (text.Equals(_textToSearch))                         // go down
            {
                return FindNext(text);
            }

            _textToSearch = text;                                    // else let std search occur

            // A new text is searched from the start of the document.
            int findPos = Find(text);                     // reset search;

            // find first
            if (findPos == -1)
            {
                if (EnableMessages)
                {
                    Procedures.ShowWarning(String.Format(Errors.textNotFound, text), MessageBoxButtons.OK);
                }
                return false;
            }

            Select(findPos, text.Length);
            ScrollToCaret();
            Refresh();

            return true;
        } // FindText

        /// <summary>
        /// scrolls to the beginning
        /// </summary>
        internal void ScrollToBegin()
        {
            SelectionStart = 0;
            SelectionLength = 0;

            ScrollToCaret();
        }

        /// <summary>
        /// Increments editor's font size and set it
        /// </summary>
        internal void IncreaseEditorFontSize()
        {
            // The size goes up only while it stays at most FONT_MAXSIZE, for example 98 to 99 but
            // not from 98.5.
            if (Font.Size <= FONT_MAXSIZE - 1.0f)
            {
                SetEditorFont(new Font(Font.FontFamily, Font.Size + 1.0f, Font.Style));
            }
        } // IncreaseEditorFontSize

        /// <summary>
        /// Decreases editor's font size and set it
        /// </summary>
        internal void DecreaseEditorFontSize()
        {
            // The size goes down only while it stays at least FONT_MINSIZE, for example 3 to 2 but
            // not from 2.5.
            if (Font.Size >= FONT_MINSIZE + 1.0f)
            {
                SetEditorFont(new Font(Font.FontFamily, Font.Size - 1.0f, Font.Style));
            }
        } // DecreaseEditorFontSize

        /// <summary>
        /// Do we do syntax highlighting?
        /// </summary>
        internal bool EnableSyntaxHighlighting
        {
            get
            {
                return _enableSyntaxHighlighting;
            }
            set
            {
                if (value != _enableSyntaxHighlighting)
                {
                    _enableSyntaxHighlighting = value;

                    // Painting is held off and the selection is saved, because both branches move
                    // the selection over the text.
                    m_Paint = false;

                    int ind = SelectionStart;
                    int len = SelectionLength;

                    if (value)
                    {
                        SyntaxHighlight();
                    }
                    else
                    {
                        // works, but looks ugly by flickering
                        bool modified = Modified;

                        // Turning highlighting off paints the whole text in the default colour and
                        // keeps the Modified flag.
                        SelectionStart = 0;
                        SelectionLength = TextLength;
                        SelectionColor = _defaultFontColor;

                        Modified = modified;
                    }

                    SelectionStart = ind;
                    SelectionLength = len;

                    m_Paint = true;
                }
            }
        }

        /// <summary>
        /// Main handle for syntax highlighting
        /// </summary>
        private void SyntaxRichTextBox_TextChanged(object sender, EventArgs e)
        {
            // Colours only the line holding the caret, not the whole document, on each edit.
            if (!DisableTextChange && EnableSyntaxHighlighting)
            {
                m_Paint = false;
                // The selection is protected while colouring runs.
                SelectionProtected = true;

                int currentIndex = SelectionStart;
                int line;
                int firstchar;

                line = GetLineFromCharIndex(currentIndex);
                firstchar = GetFirstCharIndexOfCurrentLine();

                // GetLineFromCharIndex can return a line that is not in Lines, so the index is
                // checked before use.
                if ((line >= 0) && (line < Lines.Length))
                {
                    highlightLine(Lines[line], firstchar, firstchar + Lines[line].Length);
                    // Only the caret position is restored; the selection length from highlightLine
                    // is dropped.
                    SelectionStart = currentIndex;
                }

                m_Paint = true;
                SelectionProtected = false;
            }
        } // SyntaxRichTextBox_TextChanged

        #endregion Other properties

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // SyntaxRichTextBox
            // 
            this.TextChanged += new System.EventHandler(this.SyntaxRichTextBox_TextChanged);
            this.ResumeLayout(false);

        }
    }
}
