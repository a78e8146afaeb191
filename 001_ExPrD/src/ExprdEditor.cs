/*
 * Editor tab control: a SyntaxRichTextBox filling the control, with the members frmMain calls to
 * load the open file's lines, read them back for a new parse, colour the tags, search, undo and
 * redo, change the font and export the text as HTML or plain text. Key presses in the text box
 * are passed on through EditorKeyDown so frmMain can handle its editor shortcuts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using ExPrD.Export;
using ExPrD.GObjects;

namespace ExPrD
{
    /// <summary>
    /// User control hosting the SyntaxRichTextBox that shows and edits the source of the open file.
    /// </summary>
    public class ExprdEditor : UserControl
    {
        /// <summary>
        /// Signature of EditorKeyDown: the text box's own KeyDown arguments, so setting Handled
        /// works as it does on the text box.
        /// </summary>
        public delegate void EditorKeyDownEventHandler(object sender, KeyEventArgs e);

        /// <summary>
        /// Raised for every key pressed in the text box.
        /// </summary>
        public event EditorKeyDownEventHandler EditorKeyDown;

        /// <summary>
        /// One change of the text: at Position the text Removed was replaced by Inserted.
        /// </summary>
        private class TextEdit
        {
            internal int Position;
            internal string Removed;
            internal string Inserted;
        }

        private SyntaxRichTextBox rtbEditor;

        // Undo and redo keep their own history of text changes, because Mono's RichTextBox undoes
        // one character too few or too many.
        private Stack<TextEdit> undoEdits = new Stack<TextEdit>();
        private Stack<TextEdit> redoEdits = new Stack<TextEdit>();
        // the text after the last change, to find what the next change did
        private string lastText = string.Empty;
        // set while Undo or Redo change the text, so the change is not recorded as a new edit
        private bool replayingEdit = false;

        public ExprdEditor()
        {
            rtbEditor = new SyntaxRichTextBox();
            rtbEditor.Dock = DockStyle.Fill;
            // The found text stays marked while the focus is in the toolbar's search box.
            rtbEditor.HideSelection = false;
            rtbEditor.KeyDown += new KeyEventHandler(rtbEditor_KeyDown);
            rtbEditor.TextChanged += new EventHandler(rtbEditor_TextChanged);
            this.Controls.Add(rtbEditor);
            // Focus given to the control goes on to the text box.
            this.ActiveControl = rtbEditor;
        }

        /// <summary>
        /// Passes the key on through EditorKeyDown; Ctrl+Z and Ctrl+Y that the handler left
        /// unhandled run this control's Undo and Redo instead of the text box's own.
        /// </summary>
        private void rtbEditor_KeyDown(object sender, KeyEventArgs e)
        {
            if (EditorKeyDown != null)
            {
                EditorKeyDown(this, e);
            }
            if (!e.Handled && e.Control && (e.KeyCode == Keys.Z || e.KeyCode == Keys.Y))
            {
                if (e.KeyCode == Keys.Z)
                {
                    Undo();
                }
                else
                {
                    Redo();
                }
                e.Handled = e.SuppressKeyPress = true;
            }
        }

        /// <summary>
        /// Records each change of the text for Undo; a new edit empties the redo history. Colour
        /// changes leave the text as it was and are not recorded.
        /// </summary>
        private void rtbEditor_TextChanged(object sender, EventArgs e)
        {
            string text = rtbEditor.Text;
            if (!replayingEdit && text != lastText)
            {
                // The edit is the part between the common start and the common end of the two
                // texts; "abcd" to "aXd" gives position 1, removed "bc", inserted "X".
                int start = 0;
                int maxLength = Math.Min(text.Length, lastText.Length);
                while (start < maxLength && text[start] == lastText[start])
                {
                    start++;
                }
                int end = 0;
                while (end < maxLength - start && text[text.Length - 1 - end] == lastText[lastText.Length - 1 - end])
                {
                    end++;
                }

                TextEdit edit = new TextEdit();
                edit.Position = start;
                edit.Removed = lastText.Substring(start, lastText.Length - start - end);
                edit.Inserted = text.Substring(start, text.Length - start - end);
                undoEdits.Push(edit);
                redoEdits.Clear();
            }
            lastText = text;
        }

        /// <summary>
        /// Replaces length characters at position with text, without recording it as an edit,
        /// and puts the caret after the new text.
        /// </summary>
        private void replayEdit(int position, int length, string text)
        {
            replayingEdit = true;
            rtbEditor.Select(position, length);
            rtbEditor.SelectedText = text;
            replayingEdit = false;
            lastText = rtbEditor.Text;
            rtbEditor.Select(position + text.Length, 0);
        }

        #region Properties

        internal bool ReadOnly
        {
            get { return rtbEditor.ReadOnly; }
            set { rtbEditor.ReadOnly = value; }
        }

        /// <summary>
        /// True once the text was edited; frmMain clears it after loading and after each reparse.
        /// </summary>
        internal bool Modified
        {
            get { return rtbEditor.Modified; }
            set { rtbEditor.Modified = value; }
        }

        internal bool WordWrap
        {
            get { return rtbEditor.WordWrap; }
            set { rtbEditor.WordWrap = value; }
        }

        /// <summary>
        /// Font of the whole text; setting it keeps selection, Modified and the highlighting.
        /// </summary>
        internal Font EditorFont
        {
            get { return rtbEditor.Font; }
            set { rtbEditor.SetEditorFont(value); }
        }

        /// <summary>
        /// Colours each edited line as it changes; turning it off paints the whole text in the
        /// default colour.
        /// </summary>
        internal bool EnableSyntaxHighlighting
        {
            get { return rtbEditor.EnableSyntaxHighlighting; }
            set { rtbEditor.EnableSyntaxHighlighting = value; }
        }

        internal bool CaseSensitiveHighlighting
        {
            get { return rtbEditor.CaseSensitiveHighlighting; }
            set { rtbEditor.CaseSensitiveHighlighting = value; }
        }

        internal ContextMenuStrip EditorContextMenuStrip
        {
            get { return rtbEditor.ContextMenuStrip; }
            set { rtbEditor.ContextMenuStrip = value; }
        }

        internal bool CanUndo
        {
            get { return undoEdits.Count > 0; }
        }

        internal bool CanRedo
        {
            get { return redoEdits.Count > 0; }
        }

        #endregion Properties

        #region Text

        /// <summary>
        /// Empties the text and the undo history; the last searched text stays.
        /// </summary>
        internal void ClearText()
        {
            rtbEditor.Clear();
            ClearUndo();
        }

        /// <summary>
        /// Empties the text, the undo history and the last searched text, and clears Modified, as
        /// when the file is closed.
        /// </summary>
        internal void ClearAll()
        {
            ClearText();
            rtbEditor.ClearSearching();
            rtbEditor.Modified = false;
        }

        /// <summary>
        /// The text as lines, for a new parse of the edited source.
        /// </summary>
        internal string[] GetLines()
        {
            return rtbEditor.Lines;
        }

        /// <summary>
        /// Replaces the text with the lines, without colouring line by line while loading; the
        /// loaded text starts a new undo history.
        /// </summary>
        internal void LoadLines(ref List<string> lines)
        {
            rtbEditor.LoadLines(ref lines);
            ClearUndo();
        }

        /// <summary>
        /// Colours all tags of the text once, whether or not EnableSyntaxHighlighting is on, and
        /// clears the undo history.
        /// </summary>
        internal void SyntaxHighlight()
        {
            rtbEditor.SyntaxHighlight(true);
        }

        internal void ScrollToBegin()
        {
            rtbEditor.ScrollToBegin();
        }

        /// <summary>
        /// Sets the keywords coloured line by line while EnableSyntaxHighlighting is on. The one
        /// keyword is a tag as the whole-text pass colours it: from '&lt;' up to, not including,
        /// its '&gt;', and no other '&lt;' in between.
        /// </summary>
        internal void AddExprintTagKeywords()
        {
            rtbEditor.ClearKeywords();
            rtbEditor.AddKeyword("<[^<>]*(?=>)", Color.Purple, rtbEditor.Font);
        }

        /// <summary>
        /// An edited object is not linked to a line of the source, so the text is left as it is;
        /// the edit shows only in the preview and the tree.
        /// </summary>
        internal void UpdateObjectReference(BaseGO obj2edit)
        {
        }

        #endregion Text

        #region Search

        /// <summary>
        /// Selects the next occurrence of the text; a new text is searched from the start, the
        /// same text again from after the current match.
        /// </summary>
        /// <returns>true when found</returns>
        internal bool FindText(string text)
        {
            return rtbEditor.FindText(text);
        }

        internal void ClearSearching()
        {
            rtbEditor.ClearSearching();
        }

        #endregion Search

        #region Export

        /// <summary>
        /// Writes the text with its colours as an HTML page.
        /// </summary>
        internal ExportResult SaveHtml(string filename)
        {
            return rtbEditor.SaveHtml(filename);
        }

        /// <summary>
        /// Writes the text lines in the default encoding; errors are left to the caller.
        /// </summary>
        internal void SaveTxt(string filename)
        {
            File.WriteAllLines(filename, rtbEditor.Lines, Encoding.GetEncoding(Settings.DefaultEncoding));
        }

        #endregion Export

        #region Editing

        /// <summary>
        /// Takes back the last edit and keeps it for Redo.
        /// </summary>
        internal void Undo()
        {
            if (undoEdits.Count > 0)
            {
                TextEdit edit = undoEdits.Pop();
                replayEdit(edit.Position, edit.Inserted.Length, edit.Removed);
                redoEdits.Push(edit);
            }
        }

        /// <summary>
        /// Makes the last undone edit again.
        /// </summary>
        internal void Redo()
        {
            if (redoEdits.Count > 0)
            {
                TextEdit edit = redoEdits.Pop();
                replayEdit(edit.Position, edit.Removed.Length, edit.Inserted);
                undoEdits.Push(edit);
            }
        }

        /// <summary>
        /// Forgets all edits, so the current text is where undo stops.
        /// </summary>
        internal void ClearUndo()
        {
            rtbEditor.ClearUndo();
            undoEdits.Clear();
            redoEdits.Clear();
            lastText = rtbEditor.Text;
        }

        internal void Cut()
        {
            if (!rtbEditor.ReadOnly)
                rtbEditor.Cut();
        }

        internal void Copy()
        {
            rtbEditor.Copy();
        }

        internal void Paste()
        {
            if (!rtbEditor.ReadOnly)
                rtbEditor.Paste();
        }

        internal void IncreaseEditorFontSize()
        {
            rtbEditor.IncreaseEditorFontSize();
        }

        internal void DecreaseEditorFontSize()
        {
            rtbEditor.DecreaseEditorFontSize();
        }

        #endregion Editing
    }
}
