/*
 * Two Windows Forms: a main window whose one button opens a modal parameters dialog, and that
 * dialog, which saves and loads four settings in the "parametres" section of an INI file through
 * the Borland VCL TIniFile class. Saving writes the user, intervenant and devpr values as plain
 * text and the password as Base64 of DPAPI-protected UTF-8 bytes, and loading reverses this. Each
 * save or load opens the same fixed file path and frees the INI object when done. The dialog
 * starts with designer defaults and shows stored values only after Charger is pressed.
 */
namespace tipi_parm {
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Runtime.CompilerServices;
	using System.Security.Cryptography;
	using System.Text;
	using Borland.Vcl;

	/// <summary>
	/// Summary description for FormParametres.
	/// </summary>
	public class FormParametres : Form {
		private Container Components;

		private System.Windows.Forms.Label Label1;

		private System.Windows.Forms.TextBox TextBoxUser;

		private System.Windows.Forms.Label Label2;

		private System.Windows.Forms.Label Label3;

		private System.Windows.Forms.Label Label4;

		private System.Windows.Forms.TextBox TextBoxPassword;

		private System.Windows.Forms.TextBox TextBoxNoIntervenant;

		private System.Windows.Forms.TextBox TextBoxNoDevpr;

		private System.Windows.Forms.Button ButtonSauvegarder;

		private System.Windows.Forms.Button ButtonCharger;

		private void InitializeComponent() {
            this.Label1 = new System.Windows.Forms.Label();
            this.TextBoxUser = new System.Windows.Forms.TextBox();
            this.Label2 = new System.Windows.Forms.Label();
            this.Label3 = new System.Windows.Forms.Label();
            this.Label4 = new System.Windows.Forms.Label();
            this.TextBoxPassword = new System.Windows.Forms.TextBox();
            this.TextBoxNoIntervenant = new System.Windows.Forms.TextBox();
            this.TextBoxNoDevpr = new System.Windows.Forms.TextBox();
            this.ButtonSauvegarder = new System.Windows.Forms.Button();
            this.ButtonCharger = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // Label1
            // 
            this.Label1.Location = new System.Drawing.Point(16, 72);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(80, 24);
            this.Label1.TabIndex = 0;
            this.Label1.Text = "Label1";
            // 
            // TextBoxUser
            // 
            this.TextBoxUser.Location = new System.Drawing.Point(104, 64);
            this.TextBoxUser.Name = "TextBoxUser";
            this.TextBoxUser.Size = new System.Drawing.Size(120, 20);
            this.TextBoxUser.TabIndex = 1;
            this.TextBoxUser.Text = "user0001";
            // 
            // Label2
            // 
            this.Label2.Location = new System.Drawing.Point(16, 104);
            this.Label2.Name = "Label2";
            this.Label2.Size = new System.Drawing.Size(80, 16);
            this.Label2.TabIndex = 2;
            this.Label2.Text = "Label2";
            // 
            // Label3
            // 
            this.Label3.Location = new System.Drawing.Point(8, 136);
            this.Label3.Name = "Label3";
            this.Label3.Size = new System.Drawing.Size(88, 16);
            this.Label3.TabIndex = 3;
            this.Label3.Text = "Label3";
            // 
            // Label4
            // 
            this.Label4.Location = new System.Drawing.Point(8, 168);
            this.Label4.Name = "Label4";
            this.Label4.Size = new System.Drawing.Size(88, 16);
            this.Label4.TabIndex = 4;
            this.Label4.Text = "Label4";
            // 
            // TextBoxPassword
            // 
            this.TextBoxPassword.Location = new System.Drawing.Point(104, 96);
            this.TextBoxPassword.Name = "TextBoxPassword";
            this.TextBoxPassword.Size = new System.Drawing.Size(120, 20);
            this.TextBoxPassword.TabIndex = 5;
            this.TextBoxPassword.Text = "<password>";
            // 
            // TextBoxNoIntervenant
            // 
            this.TextBoxNoIntervenant.Location = new System.Drawing.Point(104, 128);
            this.TextBoxNoIntervenant.Name = "TextBoxNoIntervenant";
            this.TextBoxNoIntervenant.Size = new System.Drawing.Size(120, 20);
            this.TextBoxNoIntervenant.TabIndex = 6;
            this.TextBoxNoIntervenant.Text = "16034";
            // 
            // TextBoxNoDevpr
            // 
            this.TextBoxNoDevpr.Location = new System.Drawing.Point(104, 160);
            this.TextBoxNoDevpr.Name = "TextBoxNoDevpr";
            this.TextBoxNoDevpr.Size = new System.Drawing.Size(120, 20);
            this.TextBoxNoDevpr.TabIndex = 7;
            this.TextBoxNoDevpr.Text = "16034";
            // 
            // ButtonSauvegarder
            // 
            this.ButtonSauvegarder.Location = new System.Drawing.Point(0, 0);
            this.ButtonSauvegarder.Name = "ButtonSauvegarder";
            this.ButtonSauvegarder.Size = new System.Drawing.Size(96, 24);
            this.ButtonSauvegarder.TabIndex = 8;
            this.ButtonSauvegarder.Text = "Sauvegarder";
            this.ButtonSauvegarder.Click += new System.EventHandler(this.ButtonSauvegarder_Click);
            // 
            // ButtonCharger
            // 
            this.ButtonCharger.Location = new System.Drawing.Point(96, 0);
            this.ButtonCharger.Name = "ButtonCharger";
            this.ButtonCharger.Size = new System.Drawing.Size(96, 24);
            this.ButtonCharger.TabIndex = 9;
            this.ButtonCharger.Text = "Charger";
            this.ButtonCharger.Click += new System.EventHandler(this.ButtonCharger_Click);
            // 
            // FormParametres
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(568, 266);
            this.Controls.Add(this.ButtonCharger);
            this.Controls.Add(this.ButtonSauvegarder);
            this.Controls.Add(this.TextBoxNoDevpr);
            this.Controls.Add(this.TextBoxNoIntervenant);
            this.Controls.Add(this.TextBoxPassword);
            this.Controls.Add(this.Label4);
            this.Controls.Add(this.Label3);
            this.Controls.Add(this.Label2);
            this.Controls.Add(this.TextBoxUser);
            this.Controls.Add(this.Label1);
            this.Name = "FormParametres";
            this.Text = "Paramètres";
            this.ResumeLayout(false);

		}
		private void ButtonSauvegarder_Click(object sender, System.EventArgs e) {
			WriteConfiguration();
		}

		private void ButtonCharger_Click(object sender, System.EventArgs e) {
			ReadConfiguration();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool Disposing) {
			if ( Disposing && (Components != null) ) {
				Components.Dispose();
			}
			base.Dispose( Disposing );
		}

		public FormParametres() {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		#region TFormParametres

		/// <summary>
		/// Every value overwrites its key in the "parametres" section. The password is protected
		/// with CurrentUser scope, so only the same Windows account can unprotect it later.
		/// </summary>
		public void WriteConfiguration() {
			Borland.Vcl.IniFiles.TIniFile iniFile = new Borland.Vcl.IniFiles.TIniFile("t:\\tip-i\\source\\tipi.ini");
			iniFile.WriteString("parametres", "User", this.TextBoxUser.Text);
			// The password is kept protected with the key of the user who saves it.
			iniFile.WriteString("parametres", "Password", Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(this.TextBoxPassword.Text), null, DataProtectionScope.CurrentUser)));
			iniFile.WriteString("parametres", "NoIntervenant", this.TextBoxNoIntervenant.Text);
			iniFile.WriteString("parametres", "NoDevpr", this.TextBoxNoDevpr.Text);
			iniFile.Free();
		}

		/// <summary>
		/// Keys missing from the file read back as empty strings and replace whatever the boxes
		/// showed.
		/// </summary>
		public void ReadConfiguration() {
			Borland.Vcl.IniFiles.TIniFile iniFile = new Borland.Vcl.IniFiles.TIniFile("t:\\tip-i\\source\\tipi.ini");
			this.TextBoxUser.Text = iniFile.ReadString("parametres", "User", "");
			string password = iniFile.ReadString("parametres", "Password", "");
			// If the stored text is not valid Base64, or this user cannot unprotect it, the catch
			// leaves password holding the raw INI text.
			try {
				password = Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(password), null, DataProtectionScope.CurrentUser));
			}
			catch (Exception) {
				// A password saved before it was protected is read as it stands.
			}
			this.TextBoxPassword.Text = password;
			this.TextBoxNoIntervenant.Text = iniFile.ReadString("parametres", "NoIntervenant", "");
			this.TextBoxNoDevpr.Text = iniFile.ReadString("parametres", "NoDevpr", "");
			iniFile.Free();
		}

		#endregion

	}



}
namespace tipi_main {
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Runtime.CompilerServices;
	using Borland.Vcl;

	/// <summary>
	/// Summary description for FormMain.
	/// </summary>
	public class FormMain : Form {
		private Container Components;

		private System.Windows.Forms.Button ButtonParm;

		private void InitializeComponent() {
            this.ButtonParm = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // ButtonParm
            // 
            this.ButtonParm.Location = new System.Drawing.Point(8, 8);
            this.ButtonParm.Name = "ButtonParm";
            this.ButtonParm.TabIndex = 0;
            this.ButtonParm.Text = "Paramètres";
            this.ButtonParm.Click += new System.EventHandler(this.ButtonParm_Click);
            // 
            // FormMain
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Controls.Add(this.ButtonParm);
            this.Name = "FormMain";
            this.Text = "Projet TIP-I";
            this.ResumeLayout(false);

		}
		private void ButtonParm_Click(object sender, System.EventArgs e) {
			tipi_parm.FormParametres t1;

			// ShowDialog blocks until the dialog closes. A form closed from ShowDialog is only
			// hidden, so the explicit Dispose afterwards releases it.
			t1 = new tipi_parm.FormParametres();
			t1.ShowDialog();
			t1.Dispose();
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool Disposing) {
			if ( Disposing && (Components != null) ) {
				Components.Dispose();
			}
			base.Dispose( Disposing );
		}
		public FormMain() {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

	}



}
