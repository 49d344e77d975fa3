/*
 * Renews the machine password through a SOAP call and shows how many days remain before the stored
 * one expires, counting from a 90-day period. On load, Init reads the parameters, shows the last
 * change date and fills the expiry label. When the second command-line argument is SERVEUR, the
 * form renews silently if the first argument is ACTIVERID, then closes. Otherwise the Activer
 * button runs the same ChangerLeMotDePasse, which saves the new password with today's date, sets
 * the global pwActive flag and logs the attempt.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using SysUtils = Borland.Vcl.SysUtils;

namespace tipi_activer_mdp
{
  public class TFormActiverMotDePasse : Form
  {
    private Container Components;
    private Label LabelExpiration;
    private TextBox TextBoxDernierChangement;
    private Button ButtonOui;
    private Button ButtonAnnuler;
    private Label Label1;
    private StatusBar StatusBar;
    private GroupBox GroupBox1;
    private StatusBarPanel StatusBarPanel1;

    #region Code généré par le Concepteur Windows Form
    private void InitializeComponent() 
    {
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TFormActiverMotDePasse));
      this.ButtonOui = new System.Windows.Forms.Button();
      this.ButtonAnnuler = new System.Windows.Forms.Button();
      this.StatusBar = new System.Windows.Forms.StatusBar();
      this.GroupBox1 = new System.Windows.Forms.GroupBox();
      this.LabelExpiration = new System.Windows.Forms.Label();
      this.Label1 = new System.Windows.Forms.Label();
      this.TextBoxDernierChangement = new System.Windows.Forms.TextBox();
      this.StatusBarPanel1 = new System.Windows.Forms.StatusBarPanel();

      GroupBox1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(StatusBarPanel1)).BeginInit();
      this.SuspendLayout();
      // 
      // ButtonOui
      // 
      ButtonOui.DialogResult = System.Windows.Forms.DialogResult.Yes;
      ButtonOui.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      ButtonOui.Image = ((System.Drawing.Image)(resources.GetObject("ButtonOui.Image")));
      ButtonOui.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      ButtonOui.Location = new System.Drawing.Point(33, 128);
      ButtonOui.Name = "ButtonOui";
      ButtonOui.Size = new System.Drawing.Size(112, 32);
      ButtonOui.TabIndex = 4;
      ButtonOui.Text = "   Activer";
      ButtonOui.Click += new System.EventHandler(this.Button1_Click);
      // 
      // ButtonAnnuler
      // 
      ButtonAnnuler.DialogResult = System.Windows.Forms.DialogResult.No;
      ButtonAnnuler.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      ButtonAnnuler.Image = ((System.Drawing.Image)(resources.GetObject("ButtonAnnuler.Image")));
      ButtonAnnuler.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      ButtonAnnuler.Location = new System.Drawing.Point(161, 128);
      ButtonAnnuler.Name = "ButtonAnnuler";
      ButtonAnnuler.Size = new System.Drawing.Size(112, 32);
      ButtonAnnuler.TabIndex = 5;
      ButtonAnnuler.Text = "   Annuler";
      // 
      // StatusBar
      // 
      StatusBar.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      StatusBar.Location = new System.Drawing.Point(0, 173);
      StatusBar.Name = "StatusBar";
      StatusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
                                                                            this.StatusBarPanel1});
      StatusBar.ShowPanels = true;
      StatusBar.Size = new System.Drawing.Size(306, 19);
      StatusBar.SizingGrip = false;
      StatusBar.TabIndex = 9;
      StatusBar.Text = "...";
      // 
      // GroupBox1
      // 
      GroupBox1.Controls.Add(this.LabelExpiration);
      GroupBox1.Controls.Add(this.Label1);
      GroupBox1.Controls.Add(this.TextBoxDernierChangement);
      GroupBox1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      GroupBox1.Location = new System.Drawing.Point(13, 8);
      GroupBox1.Name = "GroupBox1";
      GroupBox1.Size = new System.Drawing.Size(280, 104);
      GroupBox1.TabIndex = 10;
      GroupBox1.TabStop = false;
      GroupBox1.Text = " Mot de passe machine ";
      // 
      // LabelExpiration
      // 
      LabelExpiration.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      LabelExpiration.Location = new System.Drawing.Point(10, 72);
      LabelExpiration.Name = "LabelExpiration";
      LabelExpiration.Size = new System.Drawing.Size(260, 16);
      LabelExpiration.TabIndex = 5;
      LabelExpiration.Text = "Votre mot de passe expire dans 30 jours.";
      LabelExpiration.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // Label1
      // 
      Label1.Location = new System.Drawing.Point(48, 32);
      Label1.Name = "Label1";
      Label1.Size = new System.Drawing.Size(112, 16);
      Label1.TabIndex = 4;
      Label1.Text = "Dernière activation :";
      // 
      // TextBoxDernierChangement
      // 
      TextBoxDernierChangement.Location = new System.Drawing.Point(160, 29);
      TextBoxDernierChangement.Name = "TextBoxDernierChangement";
      TextBoxDernierChangement.ReadOnly = true;
      TextBoxDernierChangement.Size = new System.Drawing.Size(72, 21);
      TextBoxDernierChangement.TabIndex = 3;
      TextBoxDernierChangement.TabStop = false;
      TextBoxDernierChangement.Text = "2004-03-12";
      // 
      // TFormActiverMotDePasse
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(306, 192);
      this.Controls.Add(this.GroupBox1);
      this.Controls.Add(this.StatusBar);
      this.Controls.Add(this.ButtonAnnuler);
      this.Controls.Add(this.ButtonOui);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.KeyPreview = true;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "TFormActiverMotDePasse";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Activation du mot de passe machine";
      this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FormActiverMotDePasse_KeyPress);
      this.Load += new System.EventHandler(this.FormActiverMotDePasse_Load);

      GroupBox1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(StatusBarPanel1)).EndInit();
      this.ResumeLayout(false);

    }
    #endregion
    private void FormActiverMotDePasse_Load(object sender, System.EventArgs e)
    {
      Init();
      // The status bar has a single panel, stretched to the bar's full width so the progress
      // messages use all of it.
      StatusBarPanel1.Width = StatusBar.Width;
      string CodeErreur = null, CodeException = null, NouveauMotDePasse = null;
      // Both arguments are upper-cased, so the match ignores case. In server mode the form closes
      // after loading even when no activation ran, and any error codes are dropped unshown.
      if (SysUtils.Unit.UpperCase(Borland.Delphi.System.Unit.ParamStr(2)) == "SERVEUR")
      {
        if (SysUtils.Unit.UpperCase(Borland.Delphi.System.Unit.ParamStr(1)) == "ACTIVERID")
          ChangerLeMotDePasse(ref CodeErreur, ref CodeException, ref NouveauMotDePasse);
        Close();
      }
    }
    /// <summary>
    /// ButtonOui has DialogResult.Yes, so a modal dialog also closes after this handler, whether or
    /// not the change worked. Only this path calls AssurerUneConnexion before the SOAP call.
    /// </summary>
    private void Button1_Click(object sender, System.EventArgs e)
    {
      string CodeErreur = "";
      tipi_connexion.Unit.AssurerUneConnexion();
      string CodeException = null, NouveauMotDePasse = null;
      if (!ChangerLeMotDePasse(ref CodeErreur, ref CodeException, ref NouveauMotDePasse))
      {
        // A service error code takes priority. Only when it is empty is the exception text
        // reworded and shown in a message box.
        if (!string.IsNullOrEmpty(CodeErreur))
          tipi_global.Unit.AfficherMessErr(CodeErreur);
        else
        {
          CodeException = tipi_global.Unit.ChangerCodeException(CodeException);
          MessageBox.Show(CodeException, "Erreur Génération d'un identifiant Machine", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
      }
    }
    private void FormActiverMotDePasse_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
    {
      // Si l'utilisateur a appuyé sur echap
      if (e.KeyChar == (char)27)
        Close();

    }
    // Constructor
    public TFormActiverMotDePasse()
    {
      InitializeComponent();
    }

    // Override dispose to clean up the component list
    protected override void Dispose( bool Disposing )
    {
      if (Disposing)
      {
        if (this.Components != null)
        {
          this.Components.Dispose();
        }
      }
      base.Dispose(Disposing);
    }
    public bool ChangerLeMotDePasse(ref string CodeErreur, ref string CodeException, ref string NouveauMotDePasse)
    {
      bool result = false;
      NouveauMotDePasse = "";
      Cursor = Cursors.WaitCursor;
      StatusBarPanel1.Text = "Activation du mot de passe machine en cours...";
      StatusBar.Refresh();

      if (tipi_soap.Unit.xActiverIdMachine(tipi_global.Unit.ParmNoIntervenant,
                                          tipi_global.Unit.ParmIdMachine,
                                          tipi_global.Unit.ParmPwMachine,
                                          ref NouveauMotDePasse,
                                          ref CodeErreur,
                                          ref CodeException))
      {
        // pwActive is cleared before the save, so it ends true only when the new password was also
        // written.
        tipi_global.Unit.pwActive = false;
        Cursor = Cursors.Default;
        StatusBarPanel1.Text = "Activation du mot de passe terminée avec succès";
        if (EcrireLeMotDePasse(NouveauMotDePasse))
        {
          tipi_global.Unit.pwActive = true;

          result = true;
        }
        else
        {
          // On a failed save the new password is shown in the message, so the user can still see
          // it.
          tipi_global.Unit.ShowMessageErr("Impossible d'enregistrer votre nouveau mot de passe : " + NouveauMotDePasse, "Erreur Sauvegarde du mot de passe. ");
          result = false;
        }
      }
      else
      {
        Cursor = Cursors.Default;
        StatusBarPanel1.Text = "L'activation du mot de passe à échouée";

        result = false;
      }
      // Both log calls run on success and on failure, so every attempt is recorded.
      tipi_global.Unit.LogListe("ACTIVERPW", "", CodeException);

      tipi_global.Unit.LogTransmission(tipi_global.Unit.PathFichierLog, "Activer PW", "", "", ref CodeErreur, ref CodeException, "", result);
      return result;
    }
    internal bool EcrireLeMotDePasse(string NvPassword)
    {
      // The change date is written in NowToDateStr's format, which GetNbJoursRestant later parses
      // back.
      string nvdatepw = tipi_global.Unit.NowToDateStr();
      return tipi_global.Unit.UpdateParmPWetDatePW(NvPassword, nvdatepw);
    }
    internal void Init()
    {
      tipi_global.Unit.ChargerLesParametres();
      ActiveControl = this.ButtonOui;
      try
      {
        TextBoxDernierChangement.Text = tipi_global.Unit.ParmDateMotDePasse;
      }
      catch (Exception)
      {
        // If reading the stored date throws, the form treats the password as expired and skips the
        // day count.
        LabelExpiration.Text = "Votre mot de passe est expiré.";
        return;
      }
      double nbJours = GetNbJoursRestant();
      if (nbJours < 0)
        LabelExpiration.Text = "Votre mot de passe est expiré depuis " + SysUtils.Unit.FloatToStr(Math.Abs(nbJours)) + " jours.";
      else
        LabelExpiration.Text = "Votre mot de passe expire dans " + SysUtils.Unit.FloatToStr(nbJours) + " jours.";
    }
    internal double GetNbJoursRestant()
    {
      double result = 0;
      try
      {
        // These assignments change the global date format for the whole program so that StrToDate
        // parses YYYY-MM-DD text.
        SysUtils.Unit.ShortDateFormat = "YYYY-MM-DD";
        SysUtils.Unit.DateSeparator = "-";
        DateTime ledernierchangement = (DateTime)SysUtils.Unit.StrToDate(TextBoxDernierChangement.Text);
        // Subtracting two TDateTime values gives days with a fraction, rounded to whole days. For
        // example, 100.4 days gives 90 - 100 = -10, shown as expired for 10 days. 30 days gives 60
        // days left.
        result = 90L - checked((long)Math.Round(SysUtils.Unit.Now() - (Borland.Delphi.System.TDateTime)ledernierchangement));
      }
      catch (Exception)
      {
        tipi_global.Unit.ShowMessageErr("Une erreur survenue lors du calcul du nombre de jours restants.", "Erreur calcul");
        // After a parse error the result is 0, so the label reads as expiring in 0 days.
        result = 0;
      }
      return result;
    }
  }
}
