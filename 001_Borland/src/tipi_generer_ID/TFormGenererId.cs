/*
 * A WinForms dialog that shows the agency number, access code and password held in the global
 * parameters, and on "Générer" requests a new machine identifier and password from a SOAP service.
 * The Load handler has to run first, because it fills the text boxes and NoAgence that the request
 * sends. The click then goes through GenererIdMachine, which calls the service, then
 * EcrireLidentifiant and UpdateParmIdMachine. Those two save the returned pair to the
 * configuration through TFormParametres and refresh the shared tipi_global parameters and log
 * paths. Every attempt is logged, with the password masked.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace tipi_generer_ID
{
    /// <summary>
    /// Both buttons carry a DialogResult (Yes for Générer, No for Annuler), so a modal showing
    /// reports Yes after Générer whether or not generation succeeded.
    /// </summary>
    public class TFormGenererId : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;

        private Label Label1;
        private Label Label2;
        private Button ButtonOui;
        private Button ButtonAnnuler;
        private GroupBox GroupBox1;
        private TextBox TextBoxUsager;
        private TextBox TextBoxPassword;
        private Label Label3;
        private Label Label4;
        private StatusBar StatusBar;
        private StatusBarPanel StatusBarPanel1;
        /// <summary>
        /// Agency number copied from ParmNoIntervenant on Load; it is sent to the service as the
        /// agency the machine belongs to.
        /// </summary>
        internal string NoAgence;

        private void InitializeComponent()
        {
            var resources = new System.Resources.ResourceManager(typeof(TFormGenererId));
            this.Label1 = new System.Windows.Forms.Label();
            this.Label2 = new System.Windows.Forms.Label();
            this.ButtonOui = new System.Windows.Forms.Button();
            this.ButtonAnnuler = new System.Windows.Forms.Button();
            this.GroupBox1 = new System.Windows.Forms.GroupBox();
            this.Label4 = new System.Windows.Forms.Label();
            this.Label3 = new System.Windows.Forms.Label();
            this.TextBoxPassword = new System.Windows.Forms.TextBox();
            this.TextBoxUsager = new System.Windows.Forms.TextBox();
            this.StatusBar = new System.Windows.Forms.StatusBar();
            this.StatusBarPanel1 = new System.Windows.Forms.StatusBarPanel();
            this.GroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.StatusBarPanel1)).BeginInit();
            this.SuspendLayout();
            // 
            // Label1
            // 
            this.Label1.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.Label1.Location = new System.Drawing.Point(9, 8);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(352, 16);
            this.Label1.TabIndex = 0;
            this.Label1.Text = "Informations sur l\'agence 00000";
            this.Label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // Label2
            // 
            this.Label2.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.Label2.Location = new System.Drawing.Point(9, 160);
            this.Label2.Name = "Label2";
            this.Label2.Size = new System.Drawing.Size(352, 32);
            this.Label2.TabIndex = 1;
            this.Label2.Text = "Voulez-vous générer votre identifiant machine maintenant ?";
            this.Label2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // ButtonOui
            // 
            this.ButtonOui.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.ButtonOui.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.ButtonOui.Image = (System.Drawing.Image)resources.GetObject("ButtonOui.Image");
            this.ButtonOui.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ButtonOui.Location = new System.Drawing.Point(77, 216);
            this.ButtonOui.Name = "ButtonOui";
            this.ButtonOui.Size = new System.Drawing.Size(96, 32);
            this.ButtonOui.TabIndex = 5;
            this.ButtonOui.Text = "Générer";
            this.ButtonOui.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ButtonOui.Click += new System.EventHandler(this.ButtonOui_Click);
            // 
            // ButtonAnnuler
            // 
            this.ButtonAnnuler.DialogResult = System.Windows.Forms.DialogResult.No;
            this.ButtonAnnuler.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.ButtonAnnuler.Image = (System.Drawing.Image)resources.GetObject("ButtonAnnuler.Image");
            this.ButtonAnnuler.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ButtonAnnuler.Location = new System.Drawing.Point(197, 216);
            this.ButtonAnnuler.Name = "ButtonAnnuler";
            this.ButtonAnnuler.Size = new System.Drawing.Size(96, 32);
            this.ButtonAnnuler.TabIndex = 6;
            this.ButtonAnnuler.Text = "Annuler";
            this.ButtonAnnuler.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // GroupBox1
            // 
            this.GroupBox1.Controls.Add(this.Label4);
            this.GroupBox1.Controls.Add(this.Label3);
            this.GroupBox1.Controls.Add(this.TextBoxPassword);
            this.GroupBox1.Controls.Add(this.TextBoxUsager);
            this.GroupBox1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.GroupBox1.Location = new System.Drawing.Point(17, 40);
            this.GroupBox1.Name = "GroupBox1";
            this.GroupBox1.Size = new System.Drawing.Size(336, 104);
            this.GroupBox1.TabIndex = 7;
            this.GroupBox1.TabStop = false;
            this.GroupBox1.Text = "Informations TIP-I";
            // 
            // Label4
            // 
            this.Label4.Location = new System.Drawing.Point(80, 34);
            this.Label4.Name = "Label4";
            this.Label4.Size = new System.Drawing.Size(72, 16);
            this.Label4.TabIndex = 3;
            this.Label4.Text = "Code d\'accès";
            // 
            // Label3
            // 
            this.Label3.Location = new System.Drawing.Point(80, 66);
            this.Label3.Name = "Label3";
            this.Label3.Size = new System.Drawing.Size(72, 16);
            this.Label3.TabIndex = 2;
            this.Label3.Text = "Mot de passe";
            // 
            // TextBoxPassword
            // 
            this.TextBoxPassword.Location = new System.Drawing.Point(160, 64);
            this.TextBoxPassword.Name = "TextBoxPassword";
            this.TextBoxPassword.ReadOnly = true;
            this.TextBoxPassword.Size = new System.Drawing.Size(104, 21);
            this.TextBoxPassword.TabIndex = 1;
            this.TextBoxPassword.Text = "XXXXXX";
            // 
            // TextBoxUsager
            // 
            this.TextBoxUsager.Location = new System.Drawing.Point(160, 32);
            this.TextBoxUsager.Name = "TextBoxUsager";
            this.TextBoxUsager.ReadOnly = true;
            this.TextBoxUsager.Size = new System.Drawing.Size(104, 21);
            this.TextBoxUsager.TabIndex = 0;
            this.TextBoxUsager.Text = "U000A";
            // 
            // StatusBar
            // 
            this.StatusBar.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.StatusBar.Location = new System.Drawing.Point(0, 259);
            this.StatusBar.Name = "StatusBar";
            this.StatusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.StatusBarPanel1});
            this.StatusBar.ShowPanels = true;
            this.StatusBar.Size = new System.Drawing.Size(370, 21);
            this.StatusBar.SizingGrip = false;
            this.StatusBar.TabIndex = 9;
            this.StatusBar.Text = "...";
            // 
            // TFormGenererId
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(370, 280);
            this.Controls.Add(this.StatusBar);
            this.Controls.Add(this.GroupBox1);
            this.Controls.Add(this.ButtonAnnuler);
            this.Controls.Add(this.ButtonOui);
            this.Controls.Add(this.Label2);
            this.Controls.Add(this.Label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TFormGenererId";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Création d\'un identifiant machine";
            this.Load += new System.EventHandler(this.FormGenererId_Load);
            this.GroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.StatusBarPanel1)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Disables both buttons before the request, and nothing in this form re-enables them.
        /// </summary>
        private void ButtonOui_Click(System.Object sender, System.EventArgs e)
        {
            string CodeErreur;
            string CodeException;

            CodeErreur = "";
            CodeException = "";
            ButtonOui.Enabled = false;
            ButtonAnnuler.Enabled = false;
            tipi_connexion.Unit.AssurerUneConnexion();
            // The else pairs with the inner CodeErreur test, not with this if. A service error
            // code is shown through AfficherMessErr, and only when that code is empty is the
            // exception text translated and shown.
            if (!GenererIdMachine(ref CodeErreur, ref CodeException))
                if (string.Compare(CodeErreur, "") != 0)
                    tipi_global.Unit.AfficherMessErr(CodeErreur);
                else
                {
                    CodeException = tipi_global.Unit.ChangerCodeException(CodeException);
                    MessageBox.Show(CodeException, "Erreur Génération d\'un identifiant Machine", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }

        }

        /// <summary>
        /// ChargerLesParametres must come first, so the Parm values read below are populated before
        /// they fill the labels and NoAgence.
        /// </summary>
        private void FormGenererId_Load(System.Object sender, System.EventArgs e)
        {
            tipi_global.Unit.ChargerLesParametres();
            // Stretches the single panel across the whole status bar.
            StatusBarPanel1.Width = StatusBar.Width;
            this.ActiveControl = ButtonOui;
            Label1.Text = string.Format("Informations sur l\'agence {0}", tipi_global.Unit.ParmNoIntervenant);
            NoAgence = tipi_global.Unit.ParmNoIntervenant;
            TextBoxUsager.Text = tipi_global.Unit.ParmUser;
            TextBoxPassword.Text = tipi_global.Unit.ParmPassword;
        }

        protected override void Dispose(bool Disposing)
        {
            if (Disposing && components != null)
                components.Dispose();
            base.Dispose(Disposing);
        }

        /// <summary>
        /// Stamps the new credentials with today's date from NowToDateStr as the password date, and
        /// passes back the success flag from UpdateParmIdMachine.
        /// </summary>
        internal bool EcrireLidentifiant(string NvId, string NvPw)
        {
            string DateMotDePasseAuJour;
            bool result;
            DateMotDePasseAuJour = tipi_global.Unit.NowToDateStr();
            result = UpdateParmIdMachine(NvId, NvPw, DateMotDePasseAuJour);
            return result;
        }

        /// <summary>
        /// Reads the saved configuration, overrides the identifier, password and date, and copies
        /// every value into the tipi_global parameters. It then derives the log paths and writes
        /// the configuration back; for example, ParmDirLog "X" gives PathFichierLog
        /// "X\Cyberramq.log".
        /// </summary>
        internal bool UpdateParmIdMachine(string NvIdMachine, string NvPwMachine, string NvDate)
        {
            tipi_parametres.TFormParametres fFormParam;
            bool result = default;
            result = true;
            try
            {
                fFormParam = new tipi_parametres.TFormParametres();
                fFormParam.ReadConfiguration();
                fFormParam.IdMachineFromParm = NvIdMachine;
                fFormParam.PwMachineFromParm = NvPwMachine;
                fFormParam.DateMotDePasseFromParm = NvDate;

                // pousser le tout en memoire
                tipi_global.Unit.ParmUser = fFormParam.UserFromParm;
                tipi_global.Unit.ParmPassword = fFormParam.PasswordFromParm;
                tipi_global.Unit.ParmNoIntervenant = fFormParam.NoIntervenantFromParm;
                tipi_global.Unit.ParmDirRalnevo = fFormParam.DirRalnevoFromParm;
                tipi_global.Unit.ParmDateMotDePasse = fFormParam.DateMotDePasseFromParm;
                // Globals are assigned before WriteConfiguration. If the write throws, memory
                // already holds the new values while the method returns false.
                tipi_global.Unit.ParmIdMachine = fFormParam.IdMachineFromParm;
                tipi_global.Unit.ParmPwMachine = fFormParam.PwMachineFromParm;
                tipi_global.Unit.ParmDirLog = fFormParam.DirLogFromParm;
                tipi_global.Unit.PathFichierLog = string.Concat(tipi_global.Unit.ParmDirLog, "\\", "Cyberramq.log");
                tipi_global.Unit.PathFichierListe = string.Concat(tipi_global.Unit.ParmDirLog, "\\", "Cyberramqliste.log");
                tipi_global.Unit.PathFichierLogValiderRam = string.Concat(tipi_global.Unit.ParmDirLog, "\\", "ValiderRam.log");
                tipi_global.Unit.cDirRalnevo = tipi_global.Unit.ParmDirRalnevo + "\\";


                fFormParam.WriteConfiguration();
                fFormParam.Dispose();
            }
            catch (Exception exception1)
            {
                // Unwraps a RuntimeWrappedException so a thrown non-Exception object is recorded
                // as itself. LastException is set and then cleared, and the failure shows up only
                // as a false result.
                object exception = (exception1 is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)exception1).WrappedException : exception1;
                Borland.Delphi.System.Unit.LastException = (exception);
                result = false;
                Borland.Delphi.System.Unit.LastException = (null);
            }

            return result;
        }

        public TFormGenererId()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns true only when the service call succeeds and the returned pair is saved. Any
        /// service error code and exception text come back through the ref parameters.
        /// </summary>
        public bool GenererIdMachine(ref string CodeErreur, ref string CodeException)
        {
            bool result;
            string PwMachineRetourne;
            string NoMachineRetourne;

            result = false;
            PwMachineRetourne = "";
            NoMachineRetourne = "";
            Cursor = Cursors.WaitCursor;
            StatusBarPanel1.Text = "Création de l\'identifiant machine en cours...";
            if (tipi_soap.Unit.xGenererIdMachine(TextBoxUsager.Text, TextBoxPassword.Text, NoAgence, ref NoMachineRetourne, ref PwMachineRetourne, ref CodeErreur, ref CodeException))
            {
                Cursor = Cursors.Default;
                StatusBarPanel1.Text = "Création de l\'identifiant machine terminée avec succès";
                if (EcrireLidentifiant(NoMachineRetourne, PwMachineRetourne))
                    result = true;
                else
                {
                    string message1;

                    // When saving fails, the new identifier and password are shown in the message,
                    // since they were issued but not stored.
                    message1 = string.Format("Impossible d\'enregistrer le mot de passe machine !\rVotre nouvel identifiant machine est : {0}\rVotre nouveau mot de passe est : {1}", NoMachineRetourne, PwMachineRetourne);
                    MessageBox.Show(message1, "Erreur Enregistrement", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    result = false;
                }
            }
            else
            {
                Cursor = Cursors.Default;
                StatusBarPanel1.Text = "Création de l\'identifiant machine terminée avec erreur";
                result = false;
            }
            // Runs on every outcome. The password is logged as "******" when one was returned, and
            // as empty otherwise.
            tipi_global.Unit.LogTransmission(tipi_global.Unit.PathFichierLog, "Gen. Id Machine",
                NoMachineRetourne, string.IsNullOrEmpty(PwMachineRetourne) ? "" : "******", ref CodeErreur, ref CodeException, "", result);
            return result;
        }

    }

}
