/*
 * Developer → Show borders. Chooses which kinds of graphic objects are drawn with a border in the
 * preview, and the border's colour and width. The dialog is filled from Settings and writes the
 * choices back to Settings on OK; SettingsChanged tells frmMain whether an open file must be
 * reloaded so that the pages are drawn again with the new borders.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ExPrD
{
    /// <summary>
    /// Offers the types in Settings.ObjectsWithApplicableBorders under their display names from
    /// Settings.GetGObjectsNameConversion.
    /// </summary>
    internal partial class frmShowBorders : Form
    {
        internal frmShowBorders()
        {
            InitializeComponent();
            loadBorderSettings();
        }

        /// <summary>
        /// True after OK when the object types, the colour or the width differ from the values
        /// the dialog was opened with.
        /// </summary>
        internal bool SettingsChanged { get; private set; }

        private void loadBorderSettings()
        {
            Hashtable names = Settings.GetGObjectsNameConversion();
            lstObjects.Items.Clear();
            foreach (string objectType in Settings.ObjectsWithApplicableBorders)
            {
                string name = names.ContainsKey(objectType) ? (string)names[objectType] : objectType;
                lstObjects.Items.Add(name, Settings.ObjectsWithBorders.Contains(objectType));
            }
            pnlBorderColor.BackColor = Settings.ObjectBorderColor;
            numBorderWidth.Value = Math.Max(numBorderWidth.Minimum, Math.Min(numBorderWidth.Maximum, Settings.ObjectBorderWidth));
        }

        private void btnBorderColor_Click(object sender, EventArgs e)
        {
            colorDialog.Color = pnlBorderColor.BackColor;
            if (colorDialog.ShowDialog(this) == DialogResult.OK)
            {
                pnlBorderColor.BackColor = colorDialog.Color;
            }
        }

        /// <summary>
        /// Stores the checked types in their Settings order, then the colour and the width.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            List<string> objects = new List<string>();
            for (int i = 0; i < lstObjects.Items.Count; i++)
            {
                if (lstObjects.GetItemChecked(i))
                {
                    objects.Add(Settings.ObjectsWithApplicableBorders[i]);
                }
            }
            Color color = pnlBorderColor.BackColor;
            int width = (int)numBorderWidth.Value;

            bool objectsChanged = objects.Count != Settings.ObjectsWithBorders.Count
                || !objects.TrueForAll(o => Settings.ObjectsWithBorders.Contains(o));
            SettingsChanged = objectsChanged
                || color.ToArgb() != Settings.ObjectBorderColor.ToArgb()
                || width != Settings.ObjectBorderWidth;

            if (objectsChanged)
            {
                Settings.ObjectsWithBorders = objects;
            }
            Settings.ObjectBorderColor = color;
            Settings.ObjectBorderWidth = width;
            this.DialogResult = DialogResult.OK;
        }
    }
}
