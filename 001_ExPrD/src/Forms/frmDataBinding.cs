/*
 * Dialog that collects a template XML path, a data XML path and an output .xpr path, then merges
 * the data into the template through DBinding when OK is pressed. The checkbox handlers copy their
 * state into CreateOutputFile and DeleteFileOnEnd, and CreateOutputFile enables or disables the
 * output controls. After an OK close the caller can read dbinding, OutputFilePath and
 * DeleteFileOnEnd; Cancel forces DeleteFileOnEnd back to false.
 */
using System;
using System.IO;
using System.Windows.Forms;
using ExPrD.DataBinding;

namespace ExPrD.Forms
{
    internal partial class frmDataBinding : Form
    {
        private bool _createOutputFile;

        /// <summary>
        /// Assigned in okBtn_Click before MergeData runs, so after a failed merge it still holds
        /// that attempt's instance.
        /// </summary>
        public DBinding dbinding;

        private bool _deleteFileOnEnd;

        public frmDataBinding()
        {
            // InitializeComponent must run first, because the CreateOutputFile setter below
            // touches the controls it creates.
            this.InitializeComponent();
            // Starting at false disables the output path box, its browse button and the delete
            // checkbox until outputCbx is checked.
            this.CreateOutputFile = false;
            this.DeleteFileOnEnd = false;
            // The default output is a GUID-named .xpr file in the temp folder; it is rooted, so
            // okBtn_Click would pass it to DBinding unchanged.
            this.outputTbx.Text = Path.GetTempPath() + Guid.NewGuid().ToString() + ".xpr";
        }

        public bool CreateOutputFile
        {
            get
            {
                return this._createOutputFile;
            }
            set
            {
                this._createOutputFile = value;
                this.outputTbx.Enabled = this._createOutputFile;
                this.outputBtn.Enabled = this._createOutputFile;
                this.deleteFileCbx.Enabled = this._createOutputFile;
            }
        }

        /// <summary>
        /// Reads the text box directly, so it returns whatever is typed there, not only paths
        /// picked through outputBtn.
        /// </summary>
        public string OutputFilePath
        {
            get
            {
                return this.outputTbx.Text;
            }        
        }

        public bool DeleteFileOnEnd
        {
            get
            {
                return this._deleteFileOnEnd;
            }
            set
            {
                this._deleteFileOnEnd = value;
            }
        }

        /// <summary>
        /// Only a confirmed pick overwrites templateTbx; cancelling keeps the previous text, and
        /// the dialog is disposed on both branches.
        /// </summary>
        private void templateBtn_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "XMLfile (*.xml)|*.xml";
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                this.templateTbx.Text = openFileDialog.FileName;
            }
            else
            {
                openFileDialog.Dispose();
                return;
            }
            openFileDialog.Dispose();
        }

        private void dataXmlBtn_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "XMLfile (*.xml)|*.xml";
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                this.dataXmlTbx.Text = openFileDialog.FileName;
            }
            else
            {
                openFileDialog.Dispose();
                return;
            }
            openFileDialog.Dispose();
        }

        private void outputBtn_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "file (*.xpr)|*.xpr";
            saveFileDialog.DefaultExt = ".xpr";
            // DefaultExt adds .xpr when the user types a name without an extension.
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                this.outputTbx.Text = saveFileDialog.FileName;
            }
            else
            {
                saveFileDialog.Dispose();
                return;
            }
            saveFileDialog.Dispose();
        }

        private void outputCbx_CheckedChanged(object sender, EventArgs e)
        {
            this.CreateOutputFile = this.outputCbx.Checked;
        }

        private void deleteFileCbx_CheckedChanged(object sender, EventArgs e)
        {
            this.DeleteFileOnEnd = this.deleteFileCbx.Checked;
        }

        private void okBtn_Click(object sender, EventArgs e)
        {
            // If either input file is missing, the click does nothing and shows no message.
            if (File.Exists(this.templateTbx.Text) && File.Exists(this.dataXmlTbx.Text))
            {
                string outputFile = "";
                // Only a rooted path reaches DBinding; a relative or empty entry such as "out.xpr"
                // becomes "", and CreateOutputFile is not checked here.
                if (Path.IsPathRooted(this.outputTbx.Text))
                {
                    outputFile = this.outputTbx.Text;
                }
                this.dbinding = new DBinding(this.templateTbx.Text, this.dataXmlTbx.Text, outputFile);
                try
                {
                    this.dbinding.MergeData();
                }
                catch (Exception ex)
                {
                    // On failure the error is appended to a log file in the temp folder, where the
                    // program keeps its other logs, and the dialog stays open for another try.
                    MessageBox.Show("Nastala chyba pri vkladani udajov do zostavy. Podrobnosti chyby su v logdbin.txt.", "Chyba!");
                    FileStream stream = new FileStream(Path.Combine(Path.GetTempPath(), "logdbin.txt"), FileMode.Append, FileAccess.Write);
                    StreamWriter writer = new StreamWriter(stream);
                    writer.WriteLine(DateTime.Now.ToString() + ", " + ex.Message + ", " + ex.StackTrace);
                    writer.Close();
                    return;
                }
                this.DialogResult = DialogResult.OK;
                base.Close();
            }
        }

        private void cancelBtn_Click(object sender, EventArgs e)
        {
            // Clearing the flag means a caller reading DeleteFileOnEnd after Cancel sees false
            // even if the checkbox was ticked.
            this.DeleteFileOnEnd = false;
            this.DialogResult = DialogResult.Cancel;
            base.Close();
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.templateTbx = new System.Windows.Forms.TextBox();
            this.dataXmlTbx = new System.Windows.Forms.TextBox();
            this.outputTbx = new System.Windows.Forms.TextBox();
            this.templateBtn = new System.Windows.Forms.Button();
            this.dataXmlBtn = new System.Windows.Forms.Button();
            this.outputBtn = new System.Windows.Forms.Button();
            this.deleteFileCbx = new System.Windows.Forms.CheckBox();
            this.outputCbx = new System.Windows.Forms.CheckBox();
            this.okBtn = new System.Windows.Forms.Button();
            this.cancelBtn = new System.Windows.Forms.Button();
            this.templateLbl = new System.Windows.Forms.Label();
            this.datxmlLbl = new System.Windows.Forms.Label();
            this.outputxmlLbl = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // templateTbx
            //
            this.templateTbx.Location = new System.Drawing.Point(12, 50);
            this.templateTbx.Name = "templateTbx";
            this.templateTbx.Size = new System.Drawing.Size(424, 20);
            this.templateTbx.TabIndex = 0;
            // 
            // dataXmlTbx
            // 
            this.dataXmlTbx.Location = new System.Drawing.Point(12, 112);
            this.dataXmlTbx.Name = "dataXmlTbx";
            this.dataXmlTbx.Size = new System.Drawing.Size(425, 20);
            this.dataXmlTbx.TabIndex = 1;
            // 
            // outputTbx
            // 
            this.outputTbx.Location = new System.Drawing.Point(14, 177);
            this.outputTbx.Name = "outputTbx";
            this.outputTbx.Size = new System.Drawing.Size(425, 20);
            this.outputTbx.TabIndex = 2;
            // 
            // templateBtn
            // 
            this.templateBtn.Location = new System.Drawing.Point(445, 50);
            this.templateBtn.Name = "templateBtn";
            this.templateBtn.Size = new System.Drawing.Size(24, 20);
            this.templateBtn.TabIndex = 3;
            this.templateBtn.Text = "...";
            this.templateBtn.UseVisualStyleBackColor = true;
            this.templateBtn.Click += new System.EventHandler(this.templateBtn_Click);
            // 
            // dataXmlBtn
            // 
            this.dataXmlBtn.Location = new System.Drawing.Point(445, 112);
            this.dataXmlBtn.Name = "dataXmlBtn";
            this.dataXmlBtn.Size = new System.Drawing.Size(24, 20);
            this.dataXmlBtn.TabIndex = 4;
            this.dataXmlBtn.Text = "...";
            this.dataXmlBtn.UseVisualStyleBackColor = true;
            this.dataXmlBtn.Click += new System.EventHandler(this.dataXmlBtn_Click);
            // 
            // outputBtn
            // 
            this.outputBtn.Location = new System.Drawing.Point(445, 177);
            this.outputBtn.Name = "outputBtn";
            this.outputBtn.Size = new System.Drawing.Size(24, 20);
            this.outputBtn.TabIndex = 5;
            this.outputBtn.Text = "...";
            this.outputBtn.UseVisualStyleBackColor = true;
            this.outputBtn.Click += new System.EventHandler(this.outputBtn_Click);
            // 
            // deleteFileCbx
            // 
            this.deleteFileCbx.AutoSize = true;
            this.deleteFileCbx.Location = new System.Drawing.Point(13, 232);
            this.deleteFileCbx.Name = "deleteFileCbx";
            this.deleteFileCbx.Size = new System.Drawing.Size(198, 17);
            this.deleteFileCbx.TabIndex = 6;
            this.deleteFileCbx.Text = "Zmazat subor pri ukonceni programu";
            this.deleteFileCbx.UseVisualStyleBackColor = true;
            this.deleteFileCbx.CheckedChanged += new System.EventHandler(this.deleteFileCbx_CheckedChanged);
            // 
            // outputCbx
            // 
            this.outputCbx.AutoSize = true;
            this.outputCbx.Location = new System.Drawing.Point(14, 209);
            this.outputCbx.Name = "outputCbx";
            this.outputCbx.Size = new System.Drawing.Size(135, 17);
            this.outputCbx.TabIndex = 7;
            this.outputCbx.Text = "Vytvorit vystupny subor";
            this.outputCbx.UseVisualStyleBackColor = true;
            this.outputCbx.CheckedChanged += new System.EventHandler(this.outputCbx_CheckedChanged);
            // 
            // okBtn
            // 
            this.okBtn.Location = new System.Drawing.Point(281, 291);
            this.okBtn.Name = "okBtn";
            this.okBtn.Size = new System.Drawing.Size(75, 23);
            this.okBtn.TabIndex = 8;
            this.okBtn.Text = "OK";
            this.okBtn.UseVisualStyleBackColor = true;
            this.okBtn.Click += new System.EventHandler(this.okBtn_Click);
            // 
            // cancelBtn
            // 
            this.cancelBtn.Location = new System.Drawing.Point(362, 291);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size(75, 23);
            this.cancelBtn.TabIndex = 9;
            this.cancelBtn.Text = "Zrusit";
            this.cancelBtn.UseVisualStyleBackColor = true;
            this.cancelBtn.Click += new System.EventHandler(this.cancelBtn_Click);
            // 
            // templateLbl
            // 
            this.templateLbl.AutoSize = true;
            this.templateLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.templateLbl.Location = new System.Drawing.Point(9, 19);
            this.templateLbl.Name = "templateLbl";
            this.templateLbl.Size = new System.Drawing.Size(57, 16);
            this.templateLbl.TabIndex = 10;
            this.templateLbl.Text = "Zostava";
            // 
            // datxmlLbl
            // 
            this.datxmlLbl.AutoSize = true;
            this.datxmlLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.datxmlLbl.Location = new System.Drawing.Point(9, 83);
            this.datxmlLbl.Name = "datxmlLbl";
            this.datxmlLbl.Size = new System.Drawing.Size(62, 16);
            this.datxmlLbl.TabIndex = 11;
            this.datxmlLbl.Text = "Data Xml";
            // 
            // outputxmlLbl
            // 
            this.outputxmlLbl.AutoSize = true;
            this.outputxmlLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.outputxmlLbl.Location = new System.Drawing.Point(10, 149);
            this.outputxmlLbl.Name = "outputxmlLbl";
            this.outputxmlLbl.Size = new System.Drawing.Size(124, 16);
            this.outputxmlLbl.TabIndex = 12;
            this.outputxmlLbl.Text = "Vystupny .xpr subor";
            // 
            // frmDataBinding
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(479, 339);
            this.Controls.Add(this.outputxmlLbl);
            this.Controls.Add(this.datxmlLbl);
            this.Controls.Add(this.templateLbl);
            this.Controls.Add(this.cancelBtn);
            this.Controls.Add(this.okBtn);
            this.Controls.Add(this.outputCbx);
            this.Controls.Add(this.deleteFileCbx);
            this.Controls.Add(this.outputBtn);
            this.Controls.Add(this.dataXmlBtn);
            this.Controls.Add(this.templateBtn);
            this.Controls.Add(this.outputTbx);
            this.Controls.Add(this.dataXmlTbx);
            this.Controls.Add(this.templateTbx);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "frmDataBinding";
            this.Text = "Data Binding";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
