using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using ExPrD;
using Xunit;

namespace ExPrD.Tests
{
    /// <summary>
    /// The editor is placed on a shown form and driven through the members frmMain calls: the
    /// file's lines loaded as loadFileIntoEditor does, searches, clipboard edits, undo, the
    /// two exports and the reparse of the edited text.
    /// </summary>
    public class EditorTests : IDisposable
    {
        private const string PURPLE_SPAN = "<span style=\"color: #800080\">";

        private readonly Form form = new Form();
        private readonly ExprdEditor editor = new ExprdEditor();
        private readonly string file = Path.GetTempFileName();

        public EditorTests()
        {
            editor.Dock = DockStyle.Fill;
            form.Controls.Add(editor);
            form.Show();
        }

        public void Dispose()
        {
            form.Dispose();
            File.Delete(file);
        }

        /// <summary>
        /// The load as frmMain's loadFileIntoEditor does it: highlighting off, lines, one pass.
        /// </summary>
        private void load(params string[] lines)
        {
            List<string> text = new List<string>(lines);
            editor.ClearText();
            editor.EnableSyntaxHighlighting = false;
            editor.LoadLines(ref text);
            editor.SyntaxHighlight();
            editor.Modified = false;
        }

        [Fact]
        public void FindTextSelectsTheMatchSoCutRemovesIt()
        {
            load("<F=Arial>Hello World");

            Assert.True(editor.FindText("Hello"));
            editor.Cut();

            Assert.Equal(new[] { "<F=Arial> World" }, editor.GetLines());
        }

        [Fact]
        public void EditedTextIsSavedAndReparsedIntoThePreview()
        {
            load("<C3>Hello World", "\fsecond");
            editor.FindText("Hello");
            editor.Cut();

            // Save As writes the edited text; the preview tab parses it again (frmMain.parseChanges)
            editor.SaveTxt(file);
            Assert.Equal(new[] { "<C3> World", "\fsecond" }, File.ReadAllLines(file));
            string[] lines = editor.GetLines();
            ExprdViewControl view = new ExprdViewControl();
            view.LoadLines(ref lines);
            Assert.Equal(2, view.PagesCount);
            Assert.Contains(ExPrD.Parsing.ParseSettings.getPage(0).getGObjects(), o => o is ExPrD.GObjects.TextGO && ((ExPrD.GObjects.TextGO)o).Text == "World");
        }

        [Fact]
        public void FindTextForMissingTextWarnsAndReturnsFalse()
        {
            load("<F=Arial>Hello World");

            using (DialogCloser closer = new DialogCloser())
            {
                Assert.False(editor.FindText("missing"));
                // Mono's message box draws its text, so only the caption and button are readable.
                Assert.Contains(closer.Texts, t => t.StartsWith("Varovanie"));
            }
        }

        [Fact]
        public void UndoRestoresAnEditAndRedoMakesItAgain()
        {
            load("<F=Arial>Hello World", "second");
            editor.FindText("Hello");
            editor.Cut();
            Assert.True(editor.Modified);

            editor.Undo();
            Assert.Equal(new[] { "<F=Arial>Hello World", "second" }, editor.GetLines());
            Assert.False(editor.CanUndo);

            editor.Redo();
            Assert.Equal(new[] { "<F=Arial> World", "second" }, editor.GetLines());
        }

        [Fact]
        public void SaveHtmlWritesTheSourceWithTheTagColoured()
        {
            load("<F=Arial>Hello & bye", "<B");

            Assert.Equal(ExPrD.Export.ExportResult.RESULT_OK, editor.SaveHtml(file));

            // The tag is coloured up to its '>'; an unclosed '<' stays plain.
            string html = File.ReadAllText(file);
            Assert.Contains(PURPLE_SPAN + "&lt;F=Arial</span>&gt;Hello &amp; bye\n&lt;B</pre>", html);
        }

        [Fact]
        public void LiveHighlightingColoursTheTagsOfAnEditedLine()
        {
            load("<F=Arial>Hello World");
            editor.AddExprintTagKeywords();
            editor.EnableSyntaxHighlighting = true;

            // The edit recolours its line: plain text first, then the tag keyword.
            editor.FindText("World");
            editor.Cut();
            editor.SaveHtml(file);

            Assert.Contains(PURPLE_SPAN + "&lt;F=Arial</span>&gt;Hello </pre>", File.ReadAllText(file));
        }
    }
}
