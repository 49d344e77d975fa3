/*
 * Settings dialog that loads connection, directory and billing-mode parameters from Cyberramq.ini
 * in the current working directory, lets the user edit them, and writes them back. On Load,
 * ReadConfiguration fills the controls and picks the dentist or doctor mode from the leading
 * digits of the agency number, then flags held in tipi_global.Unit can override the checkboxes.
 * Saving goes through Sauvegarder: DetecterTypeDeSpecialiste must accept the agency number before
 * WriteConfiguration checks the fields and writes the INI, and the form closes only when both
 * succeed. Get/Set pairs and the matching properties expose each control's value to other code,
 * and the nested ox class builds new instances of the form.
 */
namespace tipi_parametres {
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;

    public class TFormParametres : System.Windows.Forms.Form {
        /// <summary>
        /// Owns the ImageList created in InitializeComponent, so Dispose frees it together with the
        /// form.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label Label6;
        /// <summary>
        /// Read-only with TabStop off: filled from the INI and written back unchanged, never typed
        /// in.
        /// </summary>
        private System.Windows.Forms.TextBox TextBoxDateMotDePasse;
        private System.Windows.Forms.Label Label7;
        private System.Windows.Forms.Label Label8;
        /// <summary>
        /// Read-only and skipped by Tab, like TextBoxPwMachine; its value only travels between the
        /// INI and the form.
        /// </summary>
        private System.Windows.Forms.TextBox TextBoxIdMachine;
        private System.Windows.Forms.TextBox TextBoxPwMachine;
        private System.Windows.Forms.GroupBox GroupBox1;
        /// <summary>
        /// Agency number; DetecterTypeDeSpecialiste and ReadConfiguration read its leading digits
        /// to choose between the dentist and doctor modes.
        /// </summary>
        private System.Windows.Forms.TextBox TextboxNoIntervenant;
        private System.Windows.Forms.TextBox TextBoxPassword;
        /// <summary>
        /// Must hold exactly 8 characters when saved, and characters 3 to 7 are checked against
        /// TextboxNoIntervenant.
        /// </summary>
        private System.Windows.Forms.TextBox TextBoxUser;
        private System.Windows.Forms.Label Label11;
        private System.Windows.Forms.Label Label12;
        private System.Windows.Forms.Label Label13;
        private System.Windows.Forms.GroupBox GroupBox2;
        private System.Windows.Forms.GroupBox GroupBox3;
        private System.Windows.Forms.Label Label9;
        private System.Windows.Forms.TextBox TextBoxDirRalnevo;
        private System.Windows.Forms.Label Label1;
        private System.Windows.Forms.TextBox TextBoxDirLog;
        /// <summary>
        /// cbAlacte, cbVac and cbSal sit inside PanelModeMed, so they can only be changed while
        /// rbMed is checked.
        /// </summary>
        private System.Windows.Forms.CheckBox cbAlacte;
        private System.Windows.Forms.CheckBox cbVac;
        private System.Windows.Forms.CheckBox cbSal;
        private System.Windows.Forms.GroupBox GroupBox4;
        private System.Windows.Forms.GroupBox GroupBox5;
        private System.Windows.Forms.CheckBox CbCPvalide;
        private System.Windows.Forms.ImageList ImageListParam;
        private System.Windows.Forms.CheckBox cbDetectInet;
        /// <summary>
        /// rbDent and rbMed are sibling radio buttons in GroupBox4, so checking one unchecks the
        /// other.
        /// </summary>
        private System.Windows.Forms.RadioButton rbDent;
        /// <summary>
        /// Starts disabled; rbMed_CheckedChanged and DetecterTypeDeSpecialiste switch it on when
        /// the doctor mode is chosen.
        /// </summary>
        private System.Windows.Forms.Panel PanelModeMed;
        private System.Windows.Forms.RadioButton rbMed;
        private System.Windows.Forms.Button ButtonOk;
        private System.Windows.Forms.Button ButtonCancel;

        /// <summary>
        /// Builds the control tree: five group boxes, the doctor-billing panel inside GroupBox4,
        /// and the two buttons whose images and the form icon come from the form's resources.
        /// Layout is suspended while children are added and resumed at the end. KeyPreview is set
        /// so the form sees Esc before the focused control does. The Load, KeyPress, Click,
        /// CheckedChanged and TextChanged handlers are wired here; ImageListParam is created
        /// against components so that it is disposed with the form.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TFormParametres));
            this.GroupBox1 = new System.Windows.Forms.GroupBox();
            this.TextboxNoIntervenant = new System.Windows.Forms.TextBox();
            this.TextBoxPassword = new System.Windows.Forms.TextBox();
            this.TextBoxUser = new System.Windows.Forms.TextBox();
            this.Label11 = new System.Windows.Forms.Label();
            this.Label12 = new System.Windows.Forms.Label();
            this.Label13 = new System.Windows.Forms.Label();
            this.GroupBox2 = new System.Windows.Forms.GroupBox();
            this.TextBoxPwMachine = new System.Windows.Forms.TextBox();
            this.TextBoxIdMachine = new System.Windows.Forms.TextBox();
            this.Label8 = new System.Windows.Forms.Label();
            this.Label7 = new System.Windows.Forms.Label();
            this.TextBoxDateMotDePasse = new System.Windows.Forms.TextBox();
            this.Label6 = new System.Windows.Forms.Label();
            this.GroupBox3 = new System.Windows.Forms.GroupBox();
            this.TextBoxDirLog = new System.Windows.Forms.TextBox();
            this.Label1 = new System.Windows.Forms.Label();
            this.TextBoxDirRalnevo = new System.Windows.Forms.TextBox();
            this.Label9 = new System.Windows.Forms.Label();
            this.GroupBox4 = new System.Windows.Forms.GroupBox();
            this.PanelModeMed = new System.Windows.Forms.Panel();
            this.cbSal = new System.Windows.Forms.CheckBox();
            this.cbVac = new System.Windows.Forms.CheckBox();
            this.cbAlacte = new System.Windows.Forms.CheckBox();
            this.rbMed = new System.Windows.Forms.RadioButton();
            this.rbDent = new System.Windows.Forms.RadioButton();
            this.GroupBox5 = new System.Windows.Forms.GroupBox();
            this.CbCPvalide = new System.Windows.Forms.CheckBox();
            this.cbDetectInet = new System.Windows.Forms.CheckBox();
            this.ImageListParam = new System.Windows.Forms.ImageList(this.components);
            this.ButtonOk = new System.Windows.Forms.Button();
            this.ButtonCancel = new System.Windows.Forms.Button();
            this.GroupBox1.SuspendLayout();
            this.GroupBox2.SuspendLayout();
            this.GroupBox3.SuspendLayout();
            this.GroupBox4.SuspendLayout();
            this.PanelModeMed.SuspendLayout();
            this.GroupBox5.SuspendLayout();
            this.SuspendLayout();
            // 
            // GroupBox1
            // 
            this.GroupBox1.Controls.Add(this.TextboxNoIntervenant);
            this.GroupBox1.Controls.Add(this.TextBoxPassword);
            this.GroupBox1.Controls.Add(this.TextBoxUser);
            this.GroupBox1.Controls.Add(this.Label11);
            this.GroupBox1.Controls.Add(this.Label12);
            this.GroupBox1.Controls.Add(this.Label13);
            this.GroupBox1.Font = new System.Drawing.Font("Tahoma", 8.25f, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.GroupBox1.Location = new System.Drawing.Point(8, 8);
            this.GroupBox1.Name = "GroupBox1";
            this.GroupBox1.Size = new System.Drawing.Size(232, 104);
            this.GroupBox1.TabIndex = 27;
            this.GroupBox1.TabStop = false;
            this.GroupBox1.Text = " Identification de l\'agence ";
            // 
            // TextboxNoIntervenant
            // 
            this.TextboxNoIntervenant.Location = new System.Drawing.Point(120, 24);
            this.TextboxNoIntervenant.Name = "TextboxNoIntervenant";
            this.TextboxNoIntervenant.TabIndex = 3;
            this.TextboxNoIntervenant.Text = "";
            // 
            // TextBoxPassword
            // 
            this.TextBoxPassword.Location = new System.Drawing.Point(120, 72);
            this.TextBoxPassword.Name = "TextBoxPassword";
            this.TextBoxPassword.TabIndex = 5;
            this.TextBoxPassword.Text = "";
            // 
            // TextBoxUser
            // 
            this.TextBoxUser.Location = new System.Drawing.Point(120, 48);
            this.TextBoxUser.Name = "TextBoxUser";
            this.TextBoxUser.TabIndex = 4;
            this.TextBoxUser.Text = "";
            this.TextBoxUser.TextChanged += new System.EventHandler(this.TextBoxUser_TextChanged);
            // 
            // Label11
            // 
            this.Label11.Location = new System.Drawing.Point(16, 24);
            this.Label11.Name = "Label11";
            this.Label11.Size = new System.Drawing.Size(136, 16);
            this.Label11.TabIndex = 24;
            this.Label11.Text = "No d\'agence";
            // 
            // Label12
            // 
            this.Label12.Location = new System.Drawing.Point(16, 73);
            this.Label12.Name = "Label12";
            this.Label12.Size = new System.Drawing.Size(104, 16);
            this.Label12.TabIndex = 23;
            this.Label12.Text = "Mot de passe TIP-I";
            // 
            // Label13
            // 
            this.Label13.Location = new System.Drawing.Point(16, 48);
            this.Label13.Name = "Label13";
            this.Label13.Size = new System.Drawing.Size(88, 16);
            this.Label13.TabIndex = 21;
            this.Label13.Text = "Identifiant TIP-I";
            // 
            // GroupBox2
            // 
            this.GroupBox2.Controls.Add(this.TextBoxPwMachine);
            this.GroupBox2.Controls.Add(this.TextBoxIdMachine);
            this.GroupBox2.Controls.Add(this.Label8);
            this.GroupBox2.Controls.Add(this.Label7);
            this.GroupBox2.Controls.Add(this.TextBoxDateMotDePasse);
            this.GroupBox2.Controls.Add(this.Label6);
            this.GroupBox2.Font = new System.Drawing.Font("Tahoma", 8.25f, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.GroupBox2.Location = new System.Drawing.Point(248, 8);
            this.GroupBox2.Name = "GroupBox2";
            this.GroupBox2.Size = new System.Drawing.Size(256, 104);
            this.GroupBox2.TabIndex = 28;
            this.GroupBox2.TabStop = false;
            this.GroupBox2.Text = " Identification machine ";
            // 
            // TextBoxPwMachine
            // 
            this.TextBoxPwMachine.Location = new System.Drawing.Point(128, 72);
            this.TextBoxPwMachine.Name = "TextBoxPwMachine";
            this.TextBoxPwMachine.ReadOnly = true;
            this.TextBoxPwMachine.Size = new System.Drawing.Size(112, 21);
            this.TextBoxPwMachine.TabIndex = 32;
            this.TextBoxPwMachine.TabStop = false;
            this.TextBoxPwMachine.Text = "";
            // 
            // TextBoxIdMachine
            // 
            this.TextBoxIdMachine.Location = new System.Drawing.Point(128, 48);
            this.TextBoxIdMachine.Name = "TextBoxIdMachine";
            this.TextBoxIdMachine.ReadOnly = true;
            this.TextBoxIdMachine.Size = new System.Drawing.Size(112, 21);
            this.TextBoxIdMachine.TabIndex = 31;
            this.TextBoxIdMachine.TabStop = false;
            this.TextBoxIdMachine.Text = "";
            // 
            // Label8
            // 
            this.Label8.Location = new System.Drawing.Point(8, 76);
            this.Label8.Name = "Label8";
            this.Label8.Size = new System.Drawing.Size(120, 16);
            this.Label8.TabIndex = 30;
            this.Label8.Text = "Mot de passe machine";
            // 
            // Label7
            // 
            this.Label7.Location = new System.Drawing.Point(8, 52);
            this.Label7.Name = "Label7";
            this.Label7.Size = new System.Drawing.Size(104, 16);
            this.Label7.TabIndex = 29;
            this.Label7.Text = "Identifiant machine";
            // 
            // TextBoxDateMotDePasse
            // 
            this.TextBoxDateMotDePasse.Location = new System.Drawing.Point(128, 24);
            this.TextBoxDateMotDePasse.Name = "TextBoxDateMotDePasse";
            this.TextBoxDateMotDePasse.ReadOnly = true;
            this.TextBoxDateMotDePasse.Size = new System.Drawing.Size(112, 21);
            this.TextBoxDateMotDePasse.TabIndex = 28;
            this.TextBoxDateMotDePasse.TabStop = false;
            this.TextBoxDateMotDePasse.Text = "";
            // 
            // Label6
            // 
            this.Label6.Location = new System.Drawing.Point(8, 28);
            this.Label6.Name = "Label6";
            this.Label6.Size = new System.Drawing.Size(152, 16);
            this.Label6.TabIndex = 27;
            this.Label6.Text = "Dernière maj";
            // 
            // GroupBox3
            // 
            this.GroupBox3.Controls.Add(this.TextBoxDirLog);
            this.GroupBox3.Controls.Add(this.Label1);
            this.GroupBox3.Controls.Add(this.TextBoxDirRalnevo);
            this.GroupBox3.Controls.Add(this.Label9);
            this.GroupBox3.Font = new System.Drawing.Font("Tahoma", 8.25f, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.GroupBox3.Location = new System.Drawing.Point(248, 120);
            this.GroupBox3.Name = "GroupBox3";
            this.GroupBox3.Size = new System.Drawing.Size(256, 112);
            this.GroupBox3.TabIndex = 29;
            this.GroupBox3.TabStop = false;
            this.GroupBox3.Text = " Répertoire de travail  ";
            // 
            // TextBoxDirLog
            // 
            this.TextBoxDirLog.Location = new System.Drawing.Point(8, 79);
            this.TextBoxDirLog.Name = "TextBoxDirLog";
            this.TextBoxDirLog.Size = new System.Drawing.Size(240, 21);
            this.TextBoxDirLog.TabIndex = 33;
            this.TextBoxDirLog.Text = "";
            // 
            // Label1
            // 
            this.Label1.Location = new System.Drawing.Point(8, 63);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(120, 16);
            this.Label1.TabIndex = 32;
            this.Label1.Text = "Répertoire du registre";
            // 
            // TextBoxDirRalnevo
            // 
            this.TextBoxDirRalnevo.Location = new System.Drawing.Point(8, 36);
            this.TextBoxDirRalnevo.Name = "TextBoxDirRalnevo";
            this.TextBoxDirRalnevo.Size = new System.Drawing.Size(240, 21);
            this.TextBoxDirRalnevo.TabIndex = 31;
            this.TextBoxDirRalnevo.Text = "";
            // 
            // Label9
            // 
            this.Label9.Location = new System.Drawing.Point(8, 20);
            this.Label9.Name = "Label9";
            this.Label9.Size = new System.Drawing.Size(96, 16);
            this.Label9.TabIndex = 30;
            this.Label9.Text = "Répertoire RALNEVO";
            // 
            // GroupBox4
            // 
            this.GroupBox4.Controls.Add(this.PanelModeMed);
            this.GroupBox4.Controls.Add(this.rbMed);
            this.GroupBox4.Controls.Add(this.rbDent);
            this.GroupBox4.Font = new System.Drawing.Font("Tahoma", 8.25f, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.GroupBox4.Location = new System.Drawing.Point(8, 120);
            this.GroupBox4.Name = "GroupBox4";
            this.GroupBox4.Size = new System.Drawing.Size(232, 112);
            this.GroupBox4.TabIndex = 30;
            this.GroupBox4.TabStop = false;
            this.GroupBox4.Text = " Mode de rémunération ";
            // 
            // PanelModeMed
            // 
            this.PanelModeMed.Controls.Add(this.cbSal);
            this.PanelModeMed.Controls.Add(this.cbVac);
            this.PanelModeMed.Controls.Add(this.cbAlacte);
            this.PanelModeMed.Enabled = false;
            this.PanelModeMed.Location = new System.Drawing.Point(130, 16);
            this.PanelModeMed.Name = "PanelModeMed";
            this.PanelModeMed.Size = new System.Drawing.Size(96, 88);
            this.PanelModeMed.TabIndex = 39;
            // 
            // cbSal
            // 
            this.cbSal.Location = new System.Drawing.Point(13, 56);
            this.cbSal.Name = "cbSal";
            this.cbSal.Size = new System.Drawing.Size(64, 24);
            this.cbSal.TabIndex = 39;
            this.cbSal.Text = "Salariat";
            // 
            // cbVac
            // 
            this.cbVac.Location = new System.Drawing.Point(13, 32);
            this.cbVac.Name = "cbVac";
            this.cbVac.Size = new System.Drawing.Size(66, 16);
            this.cbVac.TabIndex = 38;
            this.cbVac.Text = "Vacation";
            // 
            // cbAlacte
            // 
            this.cbAlacte.Location = new System.Drawing.Point(13, 8);
            this.cbAlacte.Name = "cbAlacte";
            this.cbAlacte.Size = new System.Drawing.Size(64, 16);
            this.cbAlacte.TabIndex = 36;
            this.cbAlacte.Text = "à l\'Acte";
            // 
            // rbMed
            // 
            this.rbMed.Location = new System.Drawing.Point(8, 64);
            this.rbMed.Name = "rbMed";
            this.rbMed.Size = new System.Drawing.Size(114, 24);
            this.rbMed.TabIndex = 40;
            this.rbMed.Text = "pour les Médecins";
            this.rbMed.Click += new System.EventHandler(this.rbMed_Click);
            this.rbMed.CheckedChanged += new System.EventHandler(this.rbMed_CheckedChanged);
            // 
            // rbDent
            // 
            this.rbDent.Location = new System.Drawing.Point(8, 32);
            this.rbDent.Name = "rbDent";
            this.rbDent.Size = new System.Drawing.Size(120, 24);
            this.rbDent.TabIndex = 35;
            this.rbDent.Text = "pour les Dentistes";
            this.rbDent.CheckedChanged += new System.EventHandler(this.rbDent_CheckedChanged);
            // 
            // GroupBox5
            // 
            this.GroupBox5.Controls.Add(this.CbCPvalide);
            this.GroupBox5.Controls.Add(this.cbDetectInet);
            this.GroupBox5.Font = new System.Drawing.Font("Tahoma", 8.25f, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.GroupBox5.Location = new System.Drawing.Point(8, 240);
            this.GroupBox5.Name = "GroupBox5";
            this.GroupBox5.Size = new System.Drawing.Size(496, 80);
            this.GroupBox5.TabIndex = 31;
            this.GroupBox5.TabStop = false;
            this.GroupBox5.Text = " Options ";
            // 
            // CbCPvalide
            // 
            this.CbCPvalide.Location = new System.Drawing.Point(40, 24);
            this.CbCPvalide.Name = "CbCPvalide";
            this.CbCPvalide.Size = new System.Drawing.Size(304, 16);
            this.CbCPvalide.TabIndex = 0;
            this.CbCPvalide.Text = "Ignorer les codes postaux en cas de valeurs erronées.";
            // 
            // cbDetectInet
            // 
            this.cbDetectInet.Location = new System.Drawing.Point(40, 48);
            this.cbDetectInet.Name = "cbDetectInet";
            this.cbDetectInet.Size = new System.Drawing.Size(304, 16);
            this.cbDetectInet.TabIndex = 0;
            this.cbDetectInet.Text = "Détecter automatiquement la connexion internet.";
            // 
            // ImageListParam
            // 
            this.ImageListParam.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.ImageListParam.ImageSize = new System.Drawing.Size(32, 32);
            this.ImageListParam.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // ButtonOk
            // 
            this.ButtonOk.Font = new System.Drawing.Font("Tahoma", 9.75f, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.ButtonOk.Image = ((System.Drawing.Image)(resources.GetObject("ButtonOk.Image")));
            this.ButtonOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ButtonOk.Location = new System.Drawing.Point(132, 335);
            this.ButtonOk.Name = "ButtonOk";
            this.ButtonOk.Size = new System.Drawing.Size(120, 40);
            this.ButtonOk.TabIndex = 35;
            this.ButtonOk.Text = "      Enregistrer";
            this.ButtonOk.Click += new System.EventHandler(this.ButtonOk_Click);
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.Font = new System.Drawing.Font("Tahoma", 9.75f, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.ButtonCancel.Image = ((System.Drawing.Image)(resources.GetObject("ButtonCancel.Image")));
            this.ButtonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ButtonCancel.Location = new System.Drawing.Point(260, 335);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new System.Drawing.Size(120, 40);
            this.ButtonCancel.TabIndex = 36;
            this.ButtonCancel.Text = "     Annuler";
            this.ButtonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
            // 
            // TFormParametres
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(512, 390);
            this.Controls.Add(this.GroupBox5);
            this.Controls.Add(this.GroupBox4);
            this.Controls.Add(this.GroupBox3);
            this.Controls.Add(this.GroupBox2);
            this.Controls.Add(this.GroupBox1);
            this.Controls.Add(this.ButtonOk);
            this.Controls.Add(this.ButtonCancel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TFormParametres";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Paramètres";
            this.KeyPress += new KeyPressEventHandler(this.FormParametres_KeyPress);
            this.Load += new System.EventHandler(this.FormParametres_Load);
            this.GroupBox1.ResumeLayout(false);
            this.GroupBox2.ResumeLayout(false);
            this.GroupBox3.ResumeLayout(false);
            this.GroupBox4.ResumeLayout(false);
            this.PanelModeMed.ResumeLayout(false);
            this.GroupBox5.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private void FormParametres_Load(object sender, System.EventArgs e) {
            // Must run before the flag overrides below, because it sets rbMed, rbDent and the
            // checkboxes from the file and from the agency number.
            this.ReadConfiguration();
            // Only the first flag that is true in the order Alacte, Vac, Sal, Dent is applied; the
            // rest of the chain is skipped.
            if (tipi_global.Unit.ParmCbAlacte) {
                this.cbAlacte.Checked = true;
                this.rbDent.Checked = false;
            }
            else if (tipi_global.Unit.ParmCbVac)
                this.cbVac.Checked = true;
            else if (tipi_global.Unit.ParmCbSal)
                this.cbSal.Checked = true;
            else if (tipi_global.Unit.ParmRbDent) {
                this.rbDent.Checked = true;
                this.cbAlacte.Checked = false;
            }
            // When apl gives 0 for the upper-cased second command-line argument and "SERVEUR", the
            // form saves at once and closes with DialogResult.OK, without waiting for the user.
            if (Borland.Delphi.System.Unit.apl
                    (Borland.Vcl.SysUtils.Unit.UpperCase
                        (Borland.Delphi.System.Unit.ParamStr(2)),
                     "SERVEUR") == 0) {
                this.Sauvegarder();
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
            }
            // Focus goes to the agency number box when apl gives 0 for its text and an empty
            // string; otherwise it goes to the save button.
            if (Borland.Delphi.System.Unit.apl(this.TextboxNoIntervenant.Text,
                                               "") == 0)
                this.ActiveControl = this.TextboxNoIntervenant;
            else
                this.ActiveControl = this.ButtonOk;
        }
        
        /// <summary>
        /// KeyPreview routes every key here first, so Esc (character 27) closes the dialog from any
        /// control without saving.
        /// </summary>
        private void FormParametres_KeyPress(object sender,
                                             System.Windows.Forms.KeyPressEventArgs e) {
            if (e.KeyChar == (char) ((byte) 27))
                this.Close();
        }

        /// <summary>
        /// Clears the three doctor-billing checkboxes whenever PanelModeMed is disabled at the
        /// moment rbDent changes.
        /// </summary>
        private void rbDent_CheckedChanged(object sender, System.EventArgs e) {
            this.GererModeFacturationMed();
        }

        /// <summary>
        /// Re-runs the specialist detection on the agency number box each time the user id changes,
        /// so the error messages can appear while typing. ReadConfiguration sets the user id before
        /// the agency number, so the detection it triggers there still sees the earlier agency
        /// number text.
        /// </summary>
        private void TextBoxUser_TextChanged(object sender,
                                             System.EventArgs e) {
            this.DetecterTypeDeSpecialiste(this.TextboxNoIntervenant.Text, 0);
        }

        private void rbMed_Click(object sender, System.EventArgs e) {
        }

        /// <summary>
        /// Validates, writes the INI and closes only when both steps succeed; otherwise the form
        /// stays open with an error message shown.
        /// </summary>
        private void ButtonOk_Click(object sender, System.EventArgs e) {
            this.Sauvegarder();
        }

        /// <summary>
        /// Closes without writing anything; edits made on the form are discarded.
        /// </summary>
        private void ButtonCancel_Click(object sender, System.EventArgs e) {
            this.Close();
        }

        /// <summary>
        /// Ties the panel's Enabled state to rbMed, so the billing checkboxes can only be edited in
        /// doctor mode.
        /// </summary>
        private void rbMed_CheckedChanged(object sender, System.EventArgs e) {
            this.PanelModeMed.Enabled = this.rbMed.Checked;
        }

        /// <summary>
        /// Disposes the components container, and with it ImageListParam, before the base form
        /// releases its controls.
        /// </summary>
        protected override void Dispose(bool Disposing) {
            if (Disposing && components != null)
                components.Dispose();
            base.Dispose(Disposing);
        }

        /// <summary>
        /// The Get/Set methods below read or write the matching control directly, so values set
        /// before Load are replaced by ReadConfiguration when the form loads.
        /// </summary>
        internal string GetUser() {
            return this.TextBoxUser.Text;
        }

        internal void SetUser([System.Runtime.InteropServices.In] string Value) {
            this.TextBoxUser.Text = Value;
        }

        internal string GetPassword() {
            return this.TextBoxPassword.Text;
        }

        internal void SetPassword([System.Runtime.InteropServices.In] string Value) {
            this.TextBoxPassword.Text = Value;
        }

        internal string GetNoIntervenant() {
            return this.TextboxNoIntervenant.Text;
        }

        internal void SetNoIntervenant
            ([System.Runtime.InteropServices.In] string Value) {
            this.TextboxNoIntervenant.Text = Value;
        }

        internal string GetDirRalnevo() {
            return this.TextBoxDirRalnevo.Text;
        }

        internal void SetDirRalnevo([System.Runtime.InteropServices.In] string Value) {
            this.TextBoxDirRalnevo.Text = Value;
        }

        internal string GetDateMotDePasse() {
            return this.TextBoxDateMotDePasse.Text;
        }

        internal void SetDateMotDePasse
            ([System.Runtime.InteropServices.In] string Value) {
            this.TextBoxDateMotDePasse.Text = Value;
        }

        internal string GetIdMachine() {
            return this.TextBoxIdMachine.Text;
        }

        internal void SetIdMachine([System.Runtime.InteropServices.In] string Value) {
            this.TextBoxIdMachine.Text = Value;
        }

        internal string GetPwMachine() {
            return this.TextBoxPwMachine.Text;
        }

        internal void SetPwMachine([System.Runtime.InteropServices.In] string Value) {
            this.TextBoxPwMachine.Text = Value;
        }

        internal string GetDirLog() {
            return this.TextBoxDirLog.Text;
        }

        internal void SetDirLog([System.Runtime.InteropServices.In] string Value) {
            this.TextBoxDirLog.Text = Value;
        }

        internal bool GetCbAlacte() {
            return this.cbAlacte.Checked;
        }

        internal void SetCbAlacte([System.Runtime.InteropServices.In] bool Value) {
            this.cbAlacte.Checked = Value;
        }

        internal bool GetCbVac() {
            return this.cbVac.Checked;
        }

        internal void SetCbVac([System.Runtime.InteropServices.In] bool Value) {
            this.cbVac.Checked = Value;
        }

        internal bool GetCbSal() {
            return this.cbSal.Checked;
        }

        internal void SetCbSal([System.Runtime.InteropServices.In] bool Value) {
            this.cbSal.Checked = Value;
        }

        internal bool GetCbCPvalide() {
            return this.CbCPvalide.Checked;
        }

        internal void SetCbCPvalide([System.Runtime.InteropServices.In] bool Value) {
            this.CbCPvalide.Checked = Value;
        }

        internal bool GetCbAutoDetectInet() {
            return this.cbDetectInet.Checked;
        }

        internal void SetCbAutoDetectInet
            ([System.Runtime.InteropServices.In] bool Value) {
            this.cbDetectInet.Checked = Value;
        }

        /// <summary>
        /// Returns a RALNEVO directory that exists, or an empty string. When apl gives 0 for
        /// apq(dirCourant, 2, 1) and ":", the first candidate is apq(dirCourant, 1, 2) followed by
        /// \quadero.win\ralnevo; if that check fails or the directory is absent, the fixed path on
        /// w: is tried.
        /// </summary>
        internal string TrouverDirRalnevo() {
            string result = "";
            string dirCourant =
                System.IO.Directory.GetCurrentDirectory();
            string dirRalnevo;
            if (Borland.Delphi.System.Unit.apl
                    (Borland.Delphi.System.Unit.apq(dirCourant, 2, 1), ":") == 0) {
                dirRalnevo =
                    Borland.Delphi.System.Unit.apq(dirCourant, 1, 2) +
                         "\\quadero.win\\ralnevo";
                if (System.IO.Directory.Exists(dirRalnevo))
                    return dirRalnevo;
            }
            // Fallback candidate; when this directory is also missing, result keeps its empty
            // value.
            dirRalnevo = "w:\\quadero.win\\ralnevo";
            if (System.IO.Directory.Exists(dirRalnevo))
                result = dirRalnevo;
            return result;
        }

        /// <summary>
        /// Loaded from the INI by ReadConfiguration but shown in no control and not written back by
        /// WriteConfiguration.
        /// </summary>
        internal string NoClient;
        internal string GetNoClient() {
            return NoClient;
        }

        internal void SetNoClient([System.Runtime.InteropServices.In] string Value) {
            this.NoClient = Value;
        }

        internal bool GetRbDent() {
            return this.rbDent.Checked;
        }

        internal void SetRbDent([System.Runtime.InteropServices.In] bool Value) {
            this.rbDent.Checked = Value;
        }

        /// <summary>
        /// Each *FromParm property only forwards to its Get/Set pair; Browsable(false) keeps it out
        /// of the designer's property grid.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public string UserFromParm {
            get { return this.GetUser(); }
            [param: System.Runtime.InteropServices.In]
            set { this.SetUser(value); }
        }

        [System.ComponentModel.Browsable(false)]
        public string PasswordFromParm {
            get { return this.GetPassword(); }
            [param: System.Runtime.InteropServices.In]
            set { this.SetPassword(value); }
        }

        [System.ComponentModel.Browsable(false)]
        public string NoIntervenantFromParm {
            get { return this.GetNoIntervenant(); }
            [param: System.Runtime.InteropServices.In]
            set { this.SetNoIntervenant(value); }
        }

        [System.ComponentModel.Browsable(false)]
        public string DirRalnevoFromParm {
            get { return this.GetDirRalnevo(); }
            [param: System.Runtime.InteropServices.In]
            set { this.SetDirRalnevo(value); }
        }

        [System.ComponentModel.Browsable(false)]
        public string DateMotDePasseFromParm {
            get { return this.GetDateMotDePasse(); }
            [param: System.Runtime.InteropServices.In]
            set { this.SetDateMotDePasse(value); }
        }

        [System.ComponentModel.Browsable(false)]
        public string IdMachineFromParm {
            get { return this.GetIdMachine(); }
            [param: System.Runtime.InteropServices.In]
            set { this.SetIdMachine(value); }
        }

        [System.ComponentModel.Browsable(false)]
        public string PwMachineFromParm {
            get { return this.GetPwMachine(); }
            [param: System.Runtime.InteropServices.In]
            set { this.SetPwMachine(value); }
        }

        [System.ComponentModel.Browsable(false)]
        public string DirLogFromParm {
            get { return this.GetDirLog(); }
            [param: System.Runtime.InteropServices.In]
            set { this.SetDirLog(value); }
        }

        [System.ComponentModel.Browsable(false)]
        public bool cbAlacteFromParm {
            get { return this.GetCbAlacte(); }
            [param: System.Runtime.InteropServices.In]
            set { this.SetCbAlacte(value); }
        }

        [System.ComponentModel.Browsable(false)]
        public bool cbVacFromParm {
            get { return this.GetCbVac(); }
            [param: System.Runtime.InteropServices.In]
            set { this.SetCbVac(value); }
        }

        [System.ComponentModel.Browsable(false)]
        public bool cbSalFromParm {
            get { return this.GetCbSal(); }
            [param: System.Runtime.InteropServices.In]
            set { this.SetCbSal(value); }
        }

        [System.ComponentModel.Browsable(false)]
        public bool cbCPvalideFromParm {
            get { return this.GetCbCPvalide(); }
            [param: System.Runtime.InteropServices.In]
            set { this.SetCbCPvalide(value); }
        }

        [System.ComponentModel.Browsable(false)]
        public bool cbAutoDetectInetFromParm {
            get { return this.GetCbAutoDetectInet(); }
            [param: System.Runtime.InteropServices.In]
            set { this.SetCbAutoDetectInet(value); }
        }

        [System.ComponentModel.Browsable(false)]
        public string NoClientFromParm {
            get { return this.GetNoClient(); }
            [param: System.Runtime.InteropServices.In]
            set { this.SetNoClient(value); }
        }

        [System.ComponentModel.Browsable(false)]
        public bool RbDentFromParm {
            get { return this.GetRbDent(); }
            [param: System.Runtime.InteropServices.In]
            set { this.SetRbDent(value); }
        }

        /// <summary>
        /// Returns true only when every check passes and the INI has been written. The checks run
        /// in order and the first failure shows its message and stops, so later fields are not
        /// examined. The user id must be exactly 8 characters; its last five (Substring(3, 5),
        /// characters 3 to 7) are then given to apl together with the agency number, and a non-zero
        /// result rejects the save.
        /// </summary>
        public bool WriteConfiguration() {
            Borland.Vcl.IniFiles.TIniFile FichierConfig;
            bool result = true;
            if (Borland.Delphi.System.Unit.apl(this.TextBoxUser.Text,
                                               string.Empty) == 0)
                tipi_global.Unit.ShowMessageErr("L\'identifiant TIP-I est invalide, veuillez le changer.",
                                                "Sauvegarde des Paramètres");
            // The length test comes first so that Substring(3, 5) below never runs on a string
            // shorter than 8 characters.
            if (this.TextBoxUser.Text.Length != 8) {
                tipi_global.Unit.ShowMessageErr("Votre identifiant TIP-I est invalide, car il lui manque des caractères.,\rveuillez le modifier et sauvegarder de nouveau.",
                                                "Sauvegarde des paramètres");
                result = false;
            }
            else if (Borland.Delphi.System.Unit.apl
                         (this.TextBoxUser.Text.Substring(3, 5),
                          this.TextboxNoIntervenant.Text) != 0) {
                tipi_global.Unit.ShowMessageErr("Votre no Intervenant ne correspond pas à votre identifiant TIP-I,\rveuillez vérifier vos paramètres et sauvegarder de nouveau.",
                                                "Sauvegarde des paramètres");
                result = false;
            }
            else if (Borland.Delphi.System.Unit.apl
                         (this.TextboxNoIntervenant.Text, string.Empty) == 0) {
                tipi_global.Unit.ShowMessageErr("Le numéro d\'agence est invalide, veuillez le changer.",
                                                "Sauvegarde des Paramètres");
                result = false;
            }
            else if (Borland.Delphi.System.Unit.apl(this.TextBoxPassword.Text,
                                                    string.Empty)
                     == 0) {
                tipi_global.Unit.ShowMessageErr("Le mot de passe ne peut pas être vide, veuillez le modifier.",
                                                "Sauvegarde des Paramètres");
                result = false;
            }
            else if (this.rbMed.Checked && !this.cbAlacte.Checked
                     && !this.cbVac.Checked && !this.cbSal.Checked) {
                tipi_global.Unit.ShowMessageErr("Vous devez choisir au moins un mode de facturation,\rveuillez sélectionner le mode de facturation désiré et sauvegarder de nouveau.",
                                                "Sauvegarde des paramètres");
                result = false;
            }
            else {
                // Writes to the same file and section that ReadConfiguration reads. NoClient is
                // not written, so any value already in the file is left as it is.
                FichierConfig =
                    new Borland.Vcl.IniFiles.TIniFile(System.IO.Directory.GetCurrentDirectory() +
                                                      "\\" + "Cyberramq.ini");
                FichierConfig.WriteString("parametres", "NoIntervenant",
                                          this.TextboxNoIntervenant.Text);
                FichierConfig.WriteString("parametres", "User",
                                          this.TextBoxUser.Text);
                FichierConfig.WriteString("parametres", "Password",
                                          this.TextBoxPassword.Text);
                FichierConfig.WriteString("parametres", "DateMotDePasse",
                                          this.TextBoxDateMotDePasse.Text);
                FichierConfig.WriteString("parametres", "IDMachine",
                                          this.TextBoxIdMachine.Text);
                FichierConfig.WriteString("parametres", "PWMachine",
                                          this.TextBoxPwMachine.Text);
                FichierConfig.WriteString("parametres", "DirRalnevo",
                                          this.TextBoxDirRalnevo.Text);
                FichierConfig.WriteString("parametres", "DirLog",
                                          this.TextBoxDirLog.Text);
                FichierConfig.WriteBool("parametres", "ALacte",
                                        this.cbAlacte.Checked);
                FichierConfig.WriteBool("parametres", "Vac",
                                        this.cbVac.Checked);
                FichierConfig.WriteBool("parametres", "Sal", this.cbSal.Checked);
                FichierConfig.WriteBool("parametres", "Dent",
                                        this.rbDent.Checked);
                FichierConfig.WriteBool("parametres", "CPvalide",
                                        this.CbCPvalide.Checked);
                FichierConfig.WriteBool("parametres", "AutoDetectInet",
                                        this.cbDetectInet.Checked);
                // Releases the INI object once every key has been written.
                FichierConfig.Free();
            }
            return result;
        }

        /// <summary>
        /// Fills the controls from section parametres of Cyberramq.ini, with empty strings or false
        /// as defaults for missing keys. The mode is chosen from the leading characters of the
        /// agency number: a leading 6, or 1 followed by 6, selects doctor mode and reads the three
        /// billing flags; a leading 8, or 1 followed by 8, reads the Dent flag. Empty directory
        /// fields are then filled with TrouverDirRalnevo and the current directory.
        /// </summary>
        public void ReadConfiguration() {
            try {
                Borland.Vcl.IniFiles.TIniFile FichierConfig =
                    new Borland.Vcl.IniFiles.TIniFile
                        (System.IO.Directory.GetCurrentDirectory() + "\\" +
                         "Cyberramq.ini");
                this.TextBoxUser.Text = FichierConfig.ReadString("parametres",
                                                                 "User", "");
                this.TextBoxPassword.Text =
                    FichierConfig.ReadString("parametres", "Password", "");
                this.TextboxNoIntervenant.Text =
                    FichierConfig.ReadString("parametres", "NoIntervenant", "");
                this.TextBoxDirRalnevo.Text =
                    FichierConfig.ReadString("parametres", "DirRalnevo", "");
                this.TextBoxDateMotDePasse.Text =
                    FichierConfig.ReadString("parametres", "DateMotDePasse", "");
                this.TextBoxIdMachine.Text =
                    FichierConfig.ReadString("parametres", "IDMachine", "");
                this.TextBoxPwMachine.Text =
                    FichierConfig.ReadString("parametres", "PWMachine", "");
                this.TextBoxDirLog.Text =
                    FichierConfig.ReadString("parametres", "DirLog", "");
                if (Borland.Delphi.System.Unit.apl
                        (this.TextboxNoIntervenant.Text, string.Empty) != 0) {
                    // A one-character agency number that passes the first test for 1 reaches
                    // Substring(1, 1) and throws; the catch below then reports it and the
                    // remaining keys stay unread.
                    if (Borland.Delphi.System.Unit.apl
                            (this.TextboxNoIntervenant.Text.Substring(0, 1),
                             "6") == 0 ||
                        (Borland.Delphi.System.Unit.apl
                             (this.TextboxNoIntervenant.Text.Substring(0, 1),
                              "1") == 0 &&
                         Borland.Delphi.System.Unit.apl
                             (this.TextboxNoIntervenant.Text.Substring(1, 1),
                              "6") == 0)) {
                        this.rbMed.Checked = true;
                        this.cbAlacte.Checked =
                            FichierConfig.ReadBool("parametres", "Alacte", true);
                        this.cbVac.Checked =
                            FichierConfig.ReadBool("parametres", "Vac", false);
                        this.cbSal.Checked =
                            FichierConfig.ReadBool("parametres", "Sal", false);
                        this.rbDent.Checked = false;
                    }
                    else if (Borland.Delphi.System.Unit.apl
                                 (this.TextboxNoIntervenant.Text.Substring(0, 1),
                                  "8") == 0 ||
                             (Borland.Delphi.System.Unit.apl
                                  (this.TextboxNoIntervenant.Text.Substring(0, 1),
                                   "1") == 0 &&
                              Borland.Delphi.System.Unit.apl
                                  (this.TextboxNoIntervenant.Text.Substring(1,
                                                                            1),
                                   "8") == 0)) {
                        // Dentist mode: Dent defaults to true when the key is missing, and rbMed
                        // is cleared.
                        this.rbDent.Checked =
                            FichierConfig.ReadBool("parametres", "Dent", true);
                        this.rbMed.Checked = false;
                    }
                }
                this.CbCPvalide.Checked =
                    FichierConfig.ReadBool("parametres", "CPvalide", false);
                this.cbDetectInet.Checked = FichierConfig.ReadBool
                    ("parametres", "AutoDetectInet",
                     false);
                this.NoClient =
                    FichierConfig.ReadString("parametres", "NoClient", "");
                // An empty saved directory is replaced by the search in TrouverDirRalnevo, which
                // may itself return an empty string.
                if (Borland.Delphi.System.Unit.apl(this.TextBoxDirRalnevo.Text,
                                                   "") == 0)
                    this.TextBoxDirRalnevo.Text = this.TrouverDirRalnevo();
                if (Borland.Delphi.System.Unit.apl(this.TextBoxDirLog.Text,
                                                   "") == 0)
                    this.TextBoxDirLog.Text =
                        System.IO.Directory.GetCurrentDirectory();
                FichierConfig.Free();
            }
            catch (System.Exception ex) {
                // A non-Exception object thrown from other code arrives wrapped in
                // RuntimeWrappedException; it is unwrapped so that aoj holds the thrown object
                // itself while the message box is shown, and is set back to null afterwards.
                object tempObj0 = ex;
                if (ex is System.Runtime.CompilerServices.RuntimeWrappedException)
                    tempObj0 =
                        ((System.Runtime.CompilerServices.RuntimeWrappedException) ex)
                            .WrappedException;
                Borland.Delphi.System.Unit.aoj = tempObj0;
                System.Windows.Forms.MessageBox.Show
                    ("Impossible d\'enregistrer le fichier INI (Cyberramq.ini)",
                     "Erreur CyberRALNEVO", System.Windows.Forms.MessageBoxButtons.OK,
                     System.Windows.Forms.MessageBoxIcon.Hand);
                Borland.Delphi.System.Unit.aoj = null;
            }
        }

        /// <summary>
        /// Returns true when the agency number gives a doctor or dentist mode and updates the mode
        /// controls to match; otherwise it returns false after an error message. pos is the index
        /// of the character to inspect: 0 on the first call, 1 when it calls itself for a leading
        /// 1. The range check applies only when pos is 0, so 16500 is routed to pos 1, its 6 is
        /// found there, and doctor mode is set with no range test. A number that is not numeric
        /// makes Convert.ToInt32 throw; the catch shows a generic message and the result stays
        /// false.
        /// </summary>
        public bool DetecterTypeDeSpecialiste(string NoIntervenant, int pos) {
            bool result = false;
            try {
                if (Borland.Delphi.System.Unit.apl(NoIntervenant, string.Empty)
                    == 0) {
                    Borland.Delphi.System.Unit.aoj = null;
                    return result;
                }
                // For a leading 6 with pos 0, the whole number must lie between 61000 and 66999;
                // for example 67000 is rejected as out of range, while 62000 enables doctor mode
                // and locks out rbDent.
                if (Borland.Delphi.System.Unit.apl
                        (NoIntervenant.Substring(pos, 1), "6") == 0) {
                    if ((System.Convert.ToInt32(NoIntervenant) < 61000 ||
                         System.Convert.ToInt32(NoIntervenant) > 66999)
                        && (pos == 0)) {
                        tipi_global.Unit.ShowMessageErr
                            ("Le numéro d\'agence est hors limite: (" +
                             NoIntervenant + ")", "Paramètres");
                        Borland.Delphi.System.Unit.aoj = null;
                        return result;
                    }
                    this.rbMed.Checked = true;
                    this.rbMed.Enabled = true;
                    this.rbDent.Enabled = false;
                    this.PanelModeMed.Enabled = true;
                    result = true;
                }
                else if (Borland.Delphi.System.Unit.apl
                             (NoIntervenant.Substring(pos, 1), "8") == 0) {
                    if ((System.Convert.ToInt32(NoIntervenant) < 81000 ||
                         System.Convert.ToInt32(NoIntervenant) > 86999)
                        && (pos == 0)) {
                        tipi_global.Unit.ShowMessageErr
                            ("Le numéro d\'agence est hors limite: (" +
                             NoIntervenant + ")", "Paramètres");
                        Borland.Delphi.System.Unit.aoj = null;
                        return result;
                    }
                    this.rbDent.Checked = true;
                    this.rbDent.Enabled = true;
                    this.rbMed.Enabled = false;
                    this.GererModeFacturationMed();
                    result = true;
                }
                else if (pos == 0 && Borland.Delphi.System.Unit.apl
                             (NoIntervenant.Substring(pos, 1), "1") == 0) {
                    result = this.DetecterTypeDeSpecialiste(NoIntervenant, 1);
                }
                else if (System.Convert.ToInt32(NoIntervenant) < 16000 ||
                         System.Convert.ToInt32(NoIntervenant) > 16999)
                    tipi_global.Unit.ShowMessageErr
                        ("Le numéro d\'agence est hors limite: (" + NoIntervenant +
                         ")", "Paramètres");
                else if (System.Convert.ToInt32(NoIntervenant) < 18000 ||
                         System.Convert.ToInt32(NoIntervenant) > 18999)
                    tipi_global.Unit.ShowMessageErr
                        ("Le numéro d\'agence est hors limite: (" + NoIntervenant +
                         ")", "Paramètres");
                else
                    tipi_global.Unit.ShowMessageErr
                        ("Le numéro d\'agence est invalide: (" + NoIntervenant +
                         ")", "Paramètres");
            }
            catch (System.Exception ex) {
                // Same unwrapping as in ReadConfiguration: aoj holds the thrown object only while
                // the message box is open.
                object tempObj01 = ex;
                if (ex is System.Runtime.CompilerServices.RuntimeWrappedException)
                    tempObj01 =
                        ((System.Runtime.CompilerServices.RuntimeWrappedException) ex)
                            .WrappedException;
                Borland.Delphi.System.Unit.aoj = tempObj01;
                System.Windows.Forms.MessageBox.Show
                    ("Impossible de détecter le type de spécialiste.",
                     "Erreur CyberRALNEVO", System.Windows.Forms.MessageBoxButtons.OK,
                     System.Windows.Forms.MessageBoxIcon.Hand);
                Borland.Delphi.System.Unit.aoj = null;
            }
            return result;
        }

        /// <summary>
        /// Only clears the checkboxes; it never ticks any, and it does nothing while PanelModeMed
        /// is enabled.
        /// </summary>
        public void GererModeFacturationMed() {
            if (!this.PanelModeMed.Enabled) {
                this.cbAlacte.Checked = false;
                this.cbVac.Checked = false;
                this.cbSal.Checked = false;
            }
        }

        /// <summary>
        /// The &amp;&amp; short-circuits, so WriteConfiguration and its checks run only after the
        /// agency number is accepted, and the form closes only when both return true.
        /// </summary>
        public void Sauvegarder() {
            if (this.DetecterTypeDeSpecialiste(this.TextboxNoIntervenant.Text, 0)
                &&
                this.WriteConfiguration()
                )
                this.Close();
        }

        /// <summary>
        /// Only builds the controls; values are loaded later in FormParametres_Load, not here.
        /// </summary>
        public TFormParametres() {
            this.InitializeComponent();
        }

        /// <summary>
        /// Forces the static constructor of Unit to run before this form type is first used.
        /// </summary>
        static TFormParametres() {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor
                (typeof(Unit).TypeHandle);
        }

        [System.CLSCompliant(false), System.Runtime.InteropServices.ComVisible(false)
        ]
        public class ox : Borland.Delphi.System.g {
            public static TFormParametres.ox ane =
                new TFormParametres.ox();

            /// <summary>
            /// Records this form's type handle in FInstanceTypeHandle, inherited from g.
            /// </summary>
            public ox() {
                this.FInstanceTypeHandle = typeof(TFormParametres).TypeHandle;
            }

            /// <summary>
            /// Makes sure TFormParametres's own static constructor has run before ox is used.
            /// </summary>
            static ox() {
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor
                    (typeof(TFormParametres).TypeHandle);
            }

            /// <summary>
            /// Returns a new form each time it is called; the form's controls are built, but the
            /// INI is read only when the form loads.
            /// </summary>
            public virtual object __n44d8890f883820620ec58307() {
                return new TFormParametres();
            }
        }

    }
}
