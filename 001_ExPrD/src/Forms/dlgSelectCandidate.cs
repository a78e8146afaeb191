/*
 * Choice among overlapping objects. When a click in the preview or the tree hits more than one
 * graphic object, BaseGO shows this dialog with the candidates and edits the one chosen here.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ExPrD.GObjects;

namespace ExPrD.Forms
{
    /// <summary>
    /// Lists the candidates in the given order, the first one selected; OK returns the selected
    /// one in SelectedBaseGO.
    /// </summary>
    internal partial class dlgSelectCandidate : Form
    {
        private readonly List<BaseGO> _candidates;

        internal dlgSelectCandidate(List<BaseGO> candidates)
        {
            InitializeComponent();
            _candidates = candidates;
            foreach (BaseGO candidate in candidates)
            {
                lstCandidates.Items.Add(getCandidateText(candidate));
            }
            if (lstCandidates.Items.Count > 0)
            {
                lstCandidates.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// The chosen object; null until OK is pressed with an item selected.
        /// </summary>
        internal BaseGO SelectedBaseGO { get; private set; }

        /// <summary>
        /// Id, type and the data and details the tree also shows for the object.
        /// </summary>
        private static string getCandidateText(BaseGO candidate)
        {
            string text = candidate.ObjectId.ToString() + ": " + candidate.ObjectTypeString;
            string data = candidate.GetDataString();
            if (!String.IsNullOrEmpty(data))
            {
                text += " - " + data;
            }
            string info = candidate.GetMoreInfoString();
            if (!String.IsNullOrEmpty(info))
            {
                text += " (" + info + ")";
            }
            return text;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (lstCandidates.SelectedIndex < 0)
            {
                return;
            }
            SelectedBaseGO = _candidates[lstCandidates.SelectedIndex];
            this.DialogResult = DialogResult.OK;
        }
    }
}
