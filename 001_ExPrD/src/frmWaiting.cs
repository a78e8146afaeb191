/*
 * Waiting window shown while a file is parsed. Procedures.StartWaitingThread starts StartWaiting
 * on a worker thread, which builds the window and runs its own message loop there, so the window
 * stays painted while the main thread is busy parsing. Procedures stops it by calling StopWaiting
 * first, which closes and disposes the window on the thread that created it, and aborts that thread
 * only if it has not ended within two seconds. frmMain registers itself with SetMainForm so the
 * window opens over it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ExPrD
{
    /// <summary>
    /// At most one waiting window exists at a time; the static members track it.
    /// </summary>
    internal partial class frmWaiting : Form
    {
        private static readonly object _lock = new object();
        private static Form _mainForm = null;
        private static frmWaiting _waitingForm = null;

        internal frmWaiting()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The form the waiting window is centred over; null centres it on the screen.
        /// </summary>
        internal static void SetMainForm(Form mainForm)
        {
            _mainForm = mainForm;
        }

        /// <summary>
        /// Shows the waiting window and runs its message loop on the calling thread until
        /// StopWaiting closes it or the thread is aborted. The window is disposed on the way out
        /// in both cases.
        /// </summary>
        internal static void StartWaiting()
        {
            frmWaiting form = new frmWaiting();
            try
            {
                // Bounds is read without touching the main form's handle, so it is safe from
                // this thread.
                if (_mainForm != null && !_mainForm.IsDisposed)
                {
                    Rectangle owner = _mainForm.Bounds;
                    form.StartPosition = FormStartPosition.Manual;
                    form.Location = new Point(owner.Left + (owner.Width - form.Width) / 2,
                                              owner.Top + (owner.Height - form.Height) / 2);
                }
                // The handle exists before the form is published, so StopWaiting can always post
                // the close to it.
                IntPtr handle = form.Handle;
                lock (_lock)
                {
                    _waitingForm = form;
                }
                Application.Run(form);
            }
            finally
            {
                lock (_lock)
                {
                    if (_waitingForm == form)
                        _waitingForm = null;
                }
                form.Dispose();
            }
        }

        /// <summary>
        /// Closes the waiting window, if one is shown, from any thread; it does nothing when
        /// none is shown.
        /// </summary>
        internal static void StopWaiting()
        {
            frmWaiting form;
            lock (_lock)
            {
                form = _waitingForm;
                _waitingForm = null;
            }
            if (form != null && !form.IsDisposed && form.IsHandleCreated)
            {
                form.BeginInvoke(new MethodInvoker(form.Close));
            }
        }
    }
}
