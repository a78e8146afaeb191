/*
 * Debug messages window. DebugClass keeps one instance for the whole run and adds every debug
 * message and error to it, whether or not the window is ever shown; the Developer menu shows it
 * modally. Messages may arrive from the waiting form's thread, so the list is locked and the
 * window's text is rebuilt from it each time the window becomes visible.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ExPrD
{
    /// <summary>
    /// Holds the collected messages in order; an error is stored with an "ERROR: " prefix.
    /// </summary>
    internal partial class frmDebug : Form
    {
        private const string errorPrefix = "ERROR: ";

        private readonly List<string> _messages = new List<string>();

        internal frmDebug()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The stored messages, oldest first.
        /// </summary>
        internal List<string> Messages
        {
            get { return _messages; }
        }

        internal void addMessage(string message)
        {
            lock (_messages)
            {
                _messages.Add(message);
            }
        }

        internal void addError(string message)
        {
            lock (_messages)
            {
                _messages.Add(errorPrefix + message);
            }
        }

        /// <summary>
        /// Empties the list and the window's text.
        /// </summary>
        internal void ClearMessages()
        {
            lock (_messages)
            {
                _messages.Clear();
            }
            txtMessages.Clear();
        }

        /// <summary>
        /// Each time the window is shown its text is filled from the list, so messages added while
        /// it was hidden are shown too.
        /// </summary>
        private void frmDebug_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                lock (_messages)
                {
                    txtMessages.Lines = _messages.ToArray();
                }
            }
        }
    }
}
