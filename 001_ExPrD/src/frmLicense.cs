using System;
using System.Windows.Forms;
using ExPrD.Forms;
using ExPrD.License;
using System.Globalization;
using System.ComponentModel;
using System.Drawing;

namespace ExPrD
{
    internal partial class frmLicense : Form
    {
        private LicenseItem oldLicense;

        // Posledná načítaná položka z databázy
        private LicenseItem currentLicenseItem = null;

        internal frmLicense()
        {
            InitializeComponent();
            oldLicense = Settings.LicenseItemFromDB;

            // Pokial je aplikacia akoze registrovana,
            // ponuk pre zobrazenie uzivatelov sa zakaze
            // rovnako ak nie je nikto autorizovany na zmenu
            this.btnShowLicensedUsers.Enabled =
            this.btnAccept.Enabled = 
            this.btnChangeLicense.Enabled = Settings.IsAuthorizedToChangeSettings;
                
            // Users without the right to change settings can view the key but not type one.
            this.txtLicenseValue.ReadOnly = !Settings.IsAuthorizedToChangeSettings;
            DebugClass.debugMessage("[Dialog License] - IsAuthorizedToChangeSettings: "
                + Settings.IsAuthorizedToChangeSettings);

            setLicenseType(Settings.LicenseItemFromDB);

            //skryt Label o registrovaní
            this.labelRegisteredVisible = false;

            DebugClass.debugMessage("[Dialog License] - License item from settings: " + Settings.LicenseItemFromDB.ToExtendedString());
            // není zadený kľúč registrácie - zobrazí upozornenie v riadku s kľučom
            if (Settings.LicenseItemFromDB.LicenseValue.Length > 0)
            {//je zadaný kľuč registrácie
                DebugClass.debugMessage("[Dialog License] - License key from settings, length: " + Settings.LicenseItemFromDB.LicenseValue.Length);
                this.txtLicenseValue.Text = Constants.getFormatedSerialOrLicenseNumber(Settings.LicenseItemFromDB.LicenseValue);

                string licenseKeyFromReg = Settings.getLicenseValueFromRegistry();
                DebugClass.debugMessage("[Dialog License] - License key from registry, length: " + (licenseKeyFromReg ?? "").Length);

                // Both keys are compared without dashes, so "AB-CD" in the registry equals "ABCD"
                // in the box. The comparison is case-sensitive.
                bool registerOK = String.Compare(licenseKeyFromReg.Replace("-", ""), this.txtLicenseValue.Text.Replace("-", "")) == 0;
                // This relies on setLicenseType at the start of the constructor having set
                // currentLicenseItem from the stored licence. Moving that call below this line
                // would validate a null item.
                bool validLicense = CheckLicense.validateLicense(currentLicenseItem);
                if (registerOK && validLicense)
                {//kľúče sú rovné A licencia je platná
                    DebugClass.debugMessage("[Dialog License] - License keys equal and license type is valid.");
                    this.txtLicenseValue.ReadOnly =
                    this.txtSerialNumber.ReadOnly = true;
                    //zobrazit Label o registrovaní
                    this.labelRegisteredVisible = true;

                    // A registered licence cannot be re-accepted; only Change licence re-enables
                    // Accept.
                    this.btnAccept.Enabled = false;
                }
                else
                {//kľúče sa nie sú rovné, pravdepodobne sa zmenil sérioki alebo vo formulári zadali nesprávy kľúč
                    DebugClass.debugMessage("[Dialog License] - License keys equal=" +registerOK+") and license type is valid = "+validLicense
                        +". Is incorrect SN ? " + Settings.incorrectSN);

                    // The incorrect-serial flag decides whether the serial or the key field is
                    // highlighted as the cause.
                    if (Settings.incorrectSN)
                    {
                        this.lblSerialNumber.ForeColor = this.txtSerialNumber.ForeColor = System.Drawing.Color.Red;
                        Procedures.ShowError(Errors.badSerialNumber, MessageBoxButtons.OK);
                        this.txtLicenseValue.Focus();
                    }
                    else
                    {
                        this.lblLicenseKey.ForeColor = this.txtLicenseValue.ForeColor = System.Drawing.Color.Red;
                        Procedures.ShowError(Errors.badLicenseNumber, MessageBoxButtons.OK);
                        this.txtLicenseValue.Focus();
                    }//else
                }//else
            }//if-license key length > 0
            else
            {// licenčný kľuč sa nezadal
                // The red key label also stops enableEditing from toggling the registered label.
                this.lblLicenseKey.ForeColor = Color.Red;
            }
        }//frmLicense constructor

        /// <summary>
        /// Text v labely lblRegistered má obsahovať
        /// info že aplikácia je registrovaná ak <value> je true,
        /// info že aplikácia nie je registrovaná ak <value> je false
        /// </summary>
        private bool labelRegisteredVisible
        {
            get { return this.lblRegistered.Visible; }
            set 
            {
                this.lblRegistered.Visible = value;
                // The key box and the registered label are never shown together.
                this.txtLicenseValue.Visible = value == false;
            }
        }//setter labelRegisteredVisible

        #region event handlers
        private void btnAccept_Click(object sender, EventArgs e)
        {
            // This replaces currentLicenseItem with a new item built from the form. From here on,
            // currentLicenseItem holds the entered values, and the stored ones are read only
            // through Settings.
            buildLicenseType();
            if (!validateForm())
            {
                this.DialogResult = DialogResult.None;
                return;//nesplnena validacia
            }

            bool sameLicTypes = false;
            if (currentLicenseItem != null && Settings.LicenseItemFromDB != null)
            {
                // If either item is null, the types count as different, and that forces the
                // new-serial path.
                sameLicTypes = currentLicenseItem.LicType.EqualValues(Settings.LicenseItemFromDB.LicType);
            }
            //stlačil som akceptuj, takže nastavenia licencie v DB MUSIA byť rovnaké
            //ako zadané, pokiaľ nastala zmena licencie.ak je povolena zmena licencie
            //(enableEditing=true)
            if (enableEditing)
            {
                // A new serial is offered when the licence type or the company name differs from
                // the stored values.
                if ((!sameLicTypes) || (this.txtCompany.Text.Equals(Settings.CompanyNameFromDB) == false))
                {
                    //ak chcem znižovat počet pocet pouzivatelov, zablokujem akciu
                    //ak je licencia platna a nechcem zmenit licencovany rezim
                    if ((Settings.LicenseItemFromDB.LicType.LicensedUsersCount > currentLicenseItem.LicType.LicensedUsersCount)
                        && Settings.ValidLicense
                        && Settings.LicenseItemFromDB.LicType.LicenseMode == currentLicenseItem.LicType.LicenseMode)
                    {
                        Procedures.ShowWarning(Errors.CannotDecreaseLicensedUsersCount, MessageBoxButtons.OK);
                        this.DialogResult = DialogResult.None;
                        return;
                    }
                    //zmena licencie - vygenerujem novy serial
                    DialogResult question_result = Procedures.ShowQuestion(Questions.generateNewSerialNumber,
                        MessageBoxButtons.YesNoCancel);
                    if (question_result == DialogResult.Yes)
                    {
                        try
                        {
                            currentLicenseItem.Company = this.txtCompany.Text;
                            this.txtSerialNumber.Text = Settings.GetSerialNumber(currentLicenseItem);
                            if (this.txtSerialNumber.Text.Length == 0)
                            {
                                Procedures.ShowError(Errors.generateNewSerialNumberFailed, MessageBoxButtons.OK);
                                this.DialogResult = DialogResult.Retry;
                            }
                            else
                            {
                                //pokial vsetko prebehlo OK, musim vymazat aktualny licencny kluc
                                //aby sa zabranilo nekompatibilite serioveho cisla a licencneho kluca
                                currentLicenseItem.SerialNumber = this.txtSerialNumber.Text;
                                // The old key belongs to the old serial, so it is cleared in both
                                // the item and the text box before the item replaces the stored
                                // licence.
                                currentLicenseItem.LicenseValue = "";
                                this.txtLicenseValue.Clear();

                                if (Settings.ReplaceCurrentLicense(currentLicenseItem))
                                {
                                    Procedures.ShowInformation("Nové sériové číslo bolo úspešne vygenerované.",
                                        MessageBoxButtons.OK);
                                }
                                else
                                {
                                    Procedures.ShowError(Errors.generateNewSerialNumberFailed, MessageBoxButtons.OK);
                                }

                                // Editing is switched off even when ReplaceCurrentLicense returns
                                // false; only an exception or an empty serial leaves it on.
                                this.enableEditing = false;
                            }
                        }
                        catch (Exception exp)
                        {
                            Procedures.ShowError(Errors.generateNewSerialNumberFailed + "\n" + exp.Message, MessageBoxButtons.OK);
                        }
                    }
                }

                // In editing mode the dialog always stays open, whether or not a new serial was
                // issued, so the user can then enter a key for the new serial.
                this.DialogResult = DialogResult.None;
            }
            else
            {
                //zadal som aktualny licencny kluc
                //stlačil som akceptuj, takže kľúč v DB MUSÍ byť iný ako zadaný ak.
                if (String.Compare(txtLicenseValue.Text, Settings.LicenseItemFromDB.LicenseValue) != 0
                    || Settings.LicenseItemFromDB.LicenseValue.Length == 0)
                {
                    //^ licencny kluc v DB a licencny kluc je rozny


                    //zadal som prazdny kluc klucl ale txtLicenseKey bol modifikovany 
                    if (txtLicenseValue.Text.Length == 0 &&
                        txtLicenseValue.Modified)
                    {
                        DialogResult question_result;
                        //stlačil som OK aj keď som nezadal žiaden kľúč, opýtam sa,
                        //či chcem vymazať aktualny licencny kluc
                        question_result = Procedures.ShowQuestion(Questions.deleteLicKey, MessageBoxButtons.YesNoCancel);
                        if (question_result == DialogResult.Yes)
                        {
                            try
                            {
                                Settings.DeleteCurrentLicenseKey();
                            }
                            catch (Exception)
                            {
                                Procedures.ShowError(Errors.deleteLicKeyFailed, MessageBoxButtons.OK);
                                this.DialogResult = DialogResult.Retry;
                            }
                        }//if-question Yes
                    }
                    else
                    {//zadal som nejaky kluc do okna
                        buildLicenseType();
                        if (CheckLicense.validateLicense(currentLicenseItem))
                        {
                            try
                            {
                                if (Settings.SaveNewLicense(currentLicenseItem))
                                {
                                    Procedures.ShowInformation("Ďakujeme za Vašu registráciu. Odteraz môžete produkt využívať bez obmedzení.",
                                        MessageBoxButtons.OK);
                                    Settings.ValidLicense = true;

                                    // OK closes the dialog and tells the caller that the
                                    // application is now registered.
                                    this.DialogResult = DialogResult.OK;  //nech HLAVNY vie ze aplikacia je zaregistrovana
                                }
                                else
                                {//neulozene
                                    Procedures.ShowError(Errors.saveLicKeyFailed, MessageBoxButtons.OK);
                                    this.DialogResult = DialogResult.Retry;
                                }
                            }
                            catch (Exception exc)
                            {
                                DebugClass.debugError("Save license info: ", exc);
                                Procedures.ShowError(Errors.saveLicKeyFailed, MessageBoxButtons.OK);
                                this.DialogResult = DialogResult.Retry;
                            }
                        }
                        else
                        {
                            Procedures.ShowError(Errors.badLicenseNumber, MessageBoxButtons.OK);
                            this.txtLicenseValue.Focus();
                            this.DialogResult = DialogResult.Retry;
                            // Without this return the dialog would keep the Retry result, which
                            // the closing handler cancels; returning leaves the user in the key
                            // field.
                            return;
                        }
                    }//zadal som nejaky kluc do okna
                }//if-not modified
                else
                { //kluc v DB je rovnaky
                    // The key matches a non-empty stored key, so nothing is saved, and the dialog
                    // closes with the button's OK result.
                    this.Close();
                }
            }//enableEditing
        }//btn accept click

        private void frmLicense_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The Accept button carries DialogResult.OK, so any click would close the dialog.
            // Handlers set Retry to keep it open after a failed step, and this cancels the close
            // for that value only.
            e.Cancel = (this.DialogResult == System.Windows.Forms.DialogResult.Retry);
        }//frmLicense_FormClosing

        private void frmLicense_Shown(object sender, EventArgs e)
        {

        }//frmLicense_Shown

        /// <summary>
        /// zobrazuje vypočítaný dátum inštalácie a počet dní používania
        /// </summary>
        private void showInstallDate()
        {
            try 
            {
                // The install date is derived from the stored serial without dashes. Example: a
                // date ten days before today shows "Days using: 10".
                DateTime date = CheckLicense.getDate(Settings.SerialNumberFromDB.Replace("-", ""));
                MessageBox.Show("Install date: " + date.ToShortDateString()
                   + "\nDays using: " + (DateTime.Today - date).Days.ToString());
            }
            catch (Exception) { }            
        }

        /// <summary>
        /// Nastaví radiobuttony informáciami o licencii pri inicializácii
        /// a kontrole licencie
        /// </summary>
        /// <param name="licItem">S údajmi o licencii</param>
        private void setLicenseType(LicenseItem licItem)
        {
            if (licItem == null)
                return;
            this.txtCompany.Text = licItem.Company;
            // Dashes are stripped before reformatting so that the display is the same whether the
            // stored serial has them or not.
            this.txtSerialNumber.Text = Constants.getFormatedSerialOrLicenseNumber(licItem.SerialNumber.Replace("-", ""));
            this.currentLicenseItem = licItem;
            switch (licItem.LicType.License)
            {               
                case ExPrintLicenseType.Basic:
                    {
                        radioLicBasic.Checked = true;
                    } break;                
                case ExPrintLicenseType.Developer:
                    {
                        radioLicDeveloper.Checked = true;
                    } break;
                case ExPrintLicenseType.Restricted:
                    {
                        radioLicRestricted.Checked = true;
                    } break;
                default: this.panelLicenseType.Enabled = false; break;
            }
            switch (licItem.LicType.LicenseMode)
            {
                case ExPrintLicenseTypeMachine.DesktopLicense:
                    {
                        radioModePC.Checked = true;
                    } break;
                case ExPrintLicenseTypeMachine.ServerLicense:
                    {
                        radioModeServer.Checked = true;
                    } break;
                default:
                    {
                        this.panelLicenseMode.Enabled = false;
                    } break;
            }
            // This must stay inside numUsers' range of 1 to 999, or NumericUpDown throws.
            this.numUsers.Value = licItem.LicType.LicensedUsersCount;
            // Both panels end up disabled whatever the switches above chose, so the dialog always
            // opens with editing off.
            this.panelLicenseType.Enabled = 
            this.panelLicenseMode.Enabled = false;
        }//setLicenseType

        /// <summary>
        /// Z vyplneneho formulára vytvorí aktualnú lic. položku currentLicenseItem ak
        /// je to možné
        /// </summary>
        private void buildLicenseType()
        {
            ExPrintLicenseType type = ExPrintLicenseType.None;
            if (this.radioLicBasic.Checked)
            {                
                type = ExPrintLicenseType.Basic;
            }
            else if (this.radioLicDeveloper.Checked)
            {
                type = ExPrintLicenseType.Developer;
            }
            else
            {
                // Any state other than Basic or Developer, including no button checked, is built
                // as Restricted.
                type = ExPrintLicenseType.Restricted;
            }

            //licencia pc
            ExPrintLicenseTypeMachine licMode = ExPrintLicenseTypeMachine.DesktopLicense;
            // If neither mode button is checked, the item is built as a desktop licence with zero
            // users.
            int usersCount = 0;
            if (this.radioModePC.Checked) //jeden klient
            {
                licMode = ExPrintLicenseTypeMachine.DesktopLicense;
                // Desktop mode always means one user, whatever numUsers shows.
                usersCount = 1;
            }
            else if (this.radioModeServer.Checked) //viacero klientov
            {
                usersCount = Convert.ToInt32(numUsers.Value);
                licMode = ExPrintLicenseTypeMachine.ServerLicense;
            }

            currentLicenseItem = new LicenseItem();

            currentLicenseItem.SerialNumber = this.txtSerialNumber.Text;
            currentLicenseItem.Company = this.txtCompany.Text;

            // The key is stored trimmed and without dashes, e.g. " AB-CD " becomes "ABCD". The
            // serial number, by contrast, is taken with its display formatting.
            currentLicenseItem.LicenseValue = this.txtLicenseValue.Text.Trim().Replace("-", "");

            // vyrvorim nasu litencu typu LicType
            currentLicenseItem.LicType = new LicenseType(type, licMode, usersCount, 1, 7);
        }//buildLicenseType

        private void radioModePC_CheckedChanged(object sender, EventArgs e)
        {
            // Both mode buttons share this handler, so the seat count is editable only in server
            // mode.
            this.numUsers.Enabled = this.radioModeServer.Checked;
        }//radioModePC_CheckedChanged

        /// <summary>
        /// Zobrazi datum instalacie
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtCompany_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.Alt && e.KeyCode == Keys.I)
            {//alt-ctrl-I - install date
                showInstallDate();
            }
        }//txtCompany_KeyDown
                
        /// <summary>
        /// Umožní zmeniť typ a názov licencie
        /// </summary>
        private bool enableEditing
        {
            get
            {
                // Editing state is read from the mode panel's Enabled flag, so code that enables
                // this panel directly also turns editing on.
                return this.panelLicenseMode.Enabled;
            }
            set
            {
                //pokial je zvyraznene (indikacia chyby licencie), nevypinam 
                //zobrazenie "registered"
                if (this.lblLicenseKey.ForeColor != Color.Red)
                    this.labelRegisteredVisible = !value;
                this.panelLicenseMode.Enabled =
                this.panelLicenseType.Enabled = value;
                // The serial and key fields are disabled while editing, because a change of terms
                // produces a new serial and invalidates the key.
                this.txtSerialNumber.Enabled = !value;
                this.txtLicenseValue.Enabled = !value;
                this.txtCompany.Enabled = value;
                this.txtCompany.ReadOnly = !value;

                // pokial je zvoleny limitovany typ - nastav zakladny
                if (value && this.radioLicRestricted.Checked)
                {
                    this.radioLicBasic.Checked = true;
                }
            }
        }//enableEditing

        private void btnChangeLicense_Click(object sender, EventArgs e)
        {            
            // Authorisation is checked again here, even though the constructor already disables
            // this button for unauthorised users.
            if (Settings.IsAuthorizedToChangeSettings)
            {
                enableEditing = true;
                this.btnAccept.Visible = this.btnAccept.Enabled = true;
                this.txtCompany.Focus();
            }
            else
            {
                Procedures.ShowError(Errors.NotAuthorizedToChangeLicense, MessageBoxButtons.OK);
            }
        }//btnChangeLicense_Click

        private void btnShowLicensedUsers_Click(object sender, EventArgs e)
        {
            dlgUsers dlg = new dlgUsers();
            dlg.ShowDialog(this);
        }//btnShowLicensedUsers_Click
        #endregion event handlers

        /// <summary>
        /// vykonáva vnútornú validáciu formulúra
        /// </summary>
        /// <returns></returns>
        private bool validateForm()
        {
            //pre firmu nemusi byt nastaveny licencny kluc
            if (this.txtCompany.TextLength == 0)
            {
                Procedures.ShowError(Errors.EmptyCompanyName, MessageBoxButtons.OK);
                this.txtCompany.Focus();
                return false;
            }
            return true;
        }//validateForm
        private void ChangeLanguage(SupportedLanguages lang)
        {
            DebugClass.debugMessage("Change language: " + lang.ToString());
            CultureInfo ci = Settings.GetCultureInfo(lang);
            // Only direct children of the form are iterated; controls inside the two panels are
            // not passed to ApplyResources here.
            foreach (Control ctrl in this.Controls)
            {
                ComponentResourceManager crm = new ComponentResourceManager(typeof(frmLicense));
                crm.ApplyResources(ctrl, ctrl.Name, ci);
            }
        }//ChangeLanguage
    }//partial class frmLicense
}//namespace
