/*
 * This is a window for sending server messages by hand. The constructor adds one button per
 * ExPrintMessageTypes value; each button carries its value in Tag, and all of them share one click
 * handler. That handler passes the type to Settings, waits, then shows the last request and
 * response held by the ExPrintServer singleton. Other buttons open settings dialogs, write default
 * system values to the database or show debug output.
 */
namespace ExPrD.Forms
{
    using ExPrD.Communication;
    using ExPrD.License;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Windows.Forms;

    public class frmJsonApi : Form
    {
        private IContainer components = null;
        private Button btnClose;
        private RichTextBox richResponse;
        private RichTextBox richRequest;
        private Label lblRequest;
        private Label lblResponse;
        private FlowLayoutPanel flowLayoutPanel1;
        private Button btnAction;
        private Button btnDebug;
        private Button btnShowSettingsDB;
        private Button btnDefaultSettings;
        private Button btnSettings;

        public frmJsonApi()
        {
            this.InitializeComponent();
            // Enum.GetValues returns each defined value, so adding a member to ExPrintMessageTypes
            // adds a button with no other change.
            foreach (object value in Enum.GetValues(typeof(ExPrintMessageTypes)))
            {
                ExPrintMessageTypes tag = (ExPrintMessageTypes) value;
                Button button = new Button();
                button.Text = tag.ToString();
                button.Tag = tag;
                button.AutoSize = true;
                button.Click += new EventHandler(this.btnAction_Click);
                this.flowLayoutPanel1.Controls.Add(button);
            }
        }

        private void btnAction_Click(object sender, EventArgs e)
        {
            this.richRequest.Clear();
            this.richResponse.Clear();
            // The designer's Action button shares this handler but carries no message type in
            // its Tag; it sends nothing.
            if (!(((Button) sender).Tag is ExPrintMessageTypes messageType))
            {
                return;
            }
            switch (messageType)
            {
                // A license update sends a fixed sample license through Settings.SaveNewLicense
                // instead of a plain notification.
                case ExPrintMessageTypes.LicenseUpdate:
                {
                    LicenseItem o = new LicenseItem();
                    o.LicenseValue = "assa";
                    o.LicType = new LicenseType(ExPrintLicenseType.Basic, ExPrintLicenseTypeMachine.DesktopLicense, 0x35, 1, 7);
                    o.ModifiedUser = "tester@test.example";
                    Settings.SaveNewLicense(o);
                    break;
                }
                // Errors go through a separate call that takes a fixed code and message.
                case ExPrintMessageTypes.Error:
                    Settings.NotifyServerError("1573", "My error - something went wrong...");
                    break;

                default:
                    Settings.NotifyServerMessage(messageType);
                    break;
            }
            // The two-second sleep runs on the UI thread and freezes the form. It gives the server
            // exchange time to happen before the last request and response are read, but nothing
            // here ties them to this click.
            Thread.Sleep(2000);
            // If the server holds no request or response, its box stays empty, as cleared above.
            if (ExPrintServer.Instance.LastRequest != null)
            {
                this.richRequest.Text = ExPrintServer.Instance.LastRequest.ToString();
            }
            if (ExPrintServer.Instance.LastResponse != null)
            {
                this.richResponse.Text = ExPrintServer.Instance.LastResponse.ToJson();
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        private void btnDebug_Click(object sender, EventArgs e)
        {
            DebugClass.showDebugMessages();
        }

        private void btnShowSettingsDB_Click(object sender, EventArgs e)
        {
            // The using block disposes the modal dialog once ShowDialog returns.
            using (frmSettingsDB form = new frmSettingsDB())
            {
                form.ShowDialog(this);
            }
        }

        private void btnDefaultSettings_Click(object sender, EventArgs e)
        {
            Settings.initDefaultSystemValuesInDB("sk");
        }

        private void btnSettings_Click(object sender, EventArgs e)
        {
            using (frmSettings form = new frmSettings())
            {
                form.ShowDialog(this);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The designer's Close button is also the CancelButton, so pressing Esc closes the form.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnClose = new Button();
            this.richResponse = new RichTextBox();
            this.richRequest = new RichTextBox();
            this.lblRequest = new Label();
            this.lblResponse = new Label();
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.btnAction = new Button();
            this.btnDebug = new Button();
            this.btnShowSettingsDB = new Button();
            this.btnDefaultSettings = new Button();
            this.btnSettings = new Button();
            base.SuspendLayout();
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new Point(646, 487);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "&Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            this.richResponse.Location = new Point(384, 159);
            this.richResponse.Name = "richResponse";
            this.richResponse.Size = new Size(337, 322);
            this.richResponse.TabIndex = 1;
            this.richResponse.Text = "";
            this.richRequest.Location = new Point(12, 159);
            this.richRequest.Name = "richRequest";
            this.richRequest.Size = new Size(366, 322);
            this.richRequest.TabIndex = 2;
            this.richRequest.Text = "";
            this.lblRequest.AutoSize = true;
            this.lblRequest.Location = new Point(12, 143);
            this.lblRequest.Name = "lblRequest";
            this.lblRequest.Size = new Size(50, 13);
            this.lblRequest.TabIndex = 3;
            this.lblRequest.Text = "Request:";
            this.lblResponse.AutoSize = true;
            this.lblResponse.Location = new Point(381, 143);
            this.lblResponse.Name = "lblResponse";
            this.lblResponse.Size = new Size(58, 13);
            this.lblResponse.TabIndex = 4;
            this.lblResponse.Text = "Response:";
            this.flowLayoutPanel1.Location = new Point(12, 12);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new Size(709, 128);
            this.flowLayoutPanel1.TabIndex = 5;
            this.btnAction.Location = new Point(12, 487);
            this.btnAction.Name = "btnAction";
            this.btnAction.Size = new Size(75, 23);
            this.btnAction.TabIndex = 6;
            this.btnAction.Text = "Action";
            this.btnAction.UseVisualStyleBackColor = true;
            this.btnAction.Click += new EventHandler(this.btnAction_Click);
            this.btnDebug.Location = new Point(93, 487);
            this.btnDebug.Name = "btnDebug";
            this.btnDebug.Size = new Size(75, 23);
            this.btnDebug.TabIndex = 7;
            this.btnDebug.Text = "DEBUG";
            this.btnDebug.UseVisualStyleBackColor = true;
            this.btnDebug.Click += new EventHandler(this.btnDebug_Click);
            this.btnShowSettingsDB.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 238);
            this.btnShowSettingsDB.Location = new Point(384, 487);
            this.btnShowSettingsDB.Name = "btnShowSettingsDB";
            this.btnShowSettingsDB.Size = new Size(113, 23);
            this.btnShowSettingsDB.TabIndex = 8;
            this.btnShowSettingsDB.Text = "DB Settings ...";
            this.btnShowSettingsDB.UseVisualStyleBackColor = true;
            this.btnShowSettingsDB.Click += new EventHandler(this.btnShowSettingsDB_Click);
            this.btnDefaultSettings.Location = new Point(252, 487);
            this.btnDefaultSettings.Name = "btnDefaultSettings";
            this.btnDefaultSettings.Size = new Size(126, 23);
            this.btnDefaultSettings.TabIndex = 9;
            this.btnDefaultSettings.Text = "Default settings";
            this.btnDefaultSettings.UseVisualStyleBackColor = true;
            this.btnDefaultSettings.Click += new EventHandler(this.btnDefaultSettings_Click);
            this.btnSettings.Location = new Point(503, 487);
            this.btnSettings.Name = "btnSettings";
            this.btnSettings.Size = new Size(113, 23);
            this.btnSettings.TabIndex = 10;
            this.btnSettings.Text = "Settings ...";
            this.btnSettings.UseVisualStyleBackColor = true;
            this.btnSettings.Click += new EventHandler(this.btnSettings_Click);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            base.ClientSize = new Size(733, 522);
            base.Controls.Add(this.btnSettings);
            base.Controls.Add(this.btnDefaultSettings);
            base.Controls.Add(this.btnShowSettingsDB);
            base.Controls.Add(this.btnDebug);
            base.Controls.Add(this.btnAction);
            base.Controls.Add(this.flowLayoutPanel1);
            base.Controls.Add(this.lblResponse);
            base.Controls.Add(this.lblRequest);
            base.Controls.Add(this.richRequest);
            base.Controls.Add(this.richResponse);
            base.Controls.Add(this.btnClose);
            base.Name = "frmJsonApi";
            this.Text = "Test JSON API calls";
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
