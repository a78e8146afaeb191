using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

namespace ExPrD.Tests
{
    /// <summary>
    /// Answers the program's modal message boxes while a test runs the program's own code, as a
    /// user would press the default button, and keeps their texts.
    /// </summary>
    internal sealed class DialogCloser : IDisposable
    {
        private readonly System.Threading.Timer timer;
        internal readonly List<string> Texts = new List<string>();

        internal DialogCloser()
        {
            timer = new System.Threading.Timer(_ => closeMessageBoxes(), null, 200, 200);
        }

        private void closeMessageBoxes()
        {
            List<Form> forms = new List<Form>();
            try
            {
                foreach (Form f in Application.OpenForms)
                    forms.Add(f);
            }
            catch (InvalidOperationException) { return; }
            foreach (Form f in forms)
            {
                if (!f.GetType().Name.Contains("MessageBox") || !f.IsHandleCreated)
                    continue;
                try
                {
                    f.BeginInvoke(new MethodInvoker(() =>
                    {
                        lock (Texts)
                        {
                            // Mono's message box draws its text itself and keeps it in this field.
                            System.Reflection.FieldInfo text = f.GetType().GetField("msgbox_text",
                                System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                            Texts.Add(f.Text + ": " + (text == null ? "" : text.GetValue(f)));
                        }
                        f.Close();
                    }));
                }
                catch (Exception) { }
            }
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }
}
