/*
 * Purge-options dialog that fills its controls from the INI file on Load; Enregistrer validates
 * the entries, writes the three keys back and copies them into the shared settings before closing
 * with OK. ModeLu keeps the last mode read or saved, so a save can report whether the mode
 * changed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace tipi_epuration
{
  /// <summary>
  /// "Options d'épuration": the purge mode ("Auto" purges at start, "Manuel" only from the Divers
  /// menu) and the numbers of days kept, read from and saved to Cyberramq.ini with the other
  /// settings (section "parametres", keys Mode, Historique and Registres).
  /// </summary>
  public class TFormEpurer : Form
  {
    private GroupBox GroupBox1;
    private CheckBox cbAuto;
    private Label Label1;
    private Label Label2;
    private TextBox TextBoxHistorique;
    private TextBox TextBoxRegistres;
    private Button ButtonOk;
    private Button ButtonAnnuler;
    // Mode as read from the file, to tell whether saving changed it.
    private string ModeLu;

    #region Code généré par le Concepteur Windows Form
    private void InitializeComponent()
    {
      this.GroupBox1 = new System.Windows.Forms.GroupBox();
      this.cbAuto = new System.Windows.Forms.CheckBox();
      this.Label1 = new System.Windows.Forms.Label();
      this.Label2 = new System.Windows.Forms.Label();
      this.TextBoxHistorique = new System.Windows.Forms.TextBox();
      this.TextBoxRegistres = new System.Windows.Forms.TextBox();
      this.ButtonOk = new System.Windows.Forms.Button();
      this.ButtonAnnuler = new System.Windows.Forms.Button();
      GroupBox1.SuspendLayout();
      this.SuspendLayout();
      // 
      // GroupBox1
      // 
      GroupBox1.Controls.Add(this.cbAuto);
      GroupBox1.Controls.Add(this.Label1);
      GroupBox1.Controls.Add(this.TextBoxHistorique);
      GroupBox1.Controls.Add(this.Label2);
      GroupBox1.Controls.Add(this.TextBoxRegistres);
      GroupBox1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      GroupBox1.Location = new System.Drawing.Point(13, 8);
      GroupBox1.Name = "GroupBox1";
      GroupBox1.Size = new System.Drawing.Size(280, 112);
      GroupBox1.TabIndex = 0;
      GroupBox1.TabStop = false;
      GroupBox1.Text = " Épuration des registres ";
      // 
      // cbAuto
      // 
      cbAuto.Location = new System.Drawing.Point(16, 20);
      cbAuto.Name = "cbAuto";
      cbAuto.Size = new System.Drawing.Size(256, 20);
      cbAuto.TabIndex = 0;
      cbAuto.Text = "Épuration automatique au démarrage";
      // 
      // Label1
      // 
      Label1.Location = new System.Drawing.Point(16, 52);
      Label1.Name = "Label1";
      Label1.Size = new System.Drawing.Size(184, 16);
      Label1.Text = "Jours d\'historique à conserver";
      // 
      // TextBoxHistorique
      // 
      TextBoxHistorique.Location = new System.Drawing.Point(208, 49);
      TextBoxHistorique.MaxLength = 5;
      TextBoxHistorique.Name = "TextBoxHistorique";
      TextBoxHistorique.Size = new System.Drawing.Size(56, 21);
      TextBoxHistorique.TabIndex = 1;
      // 
      // Label2
      // 
      Label2.Location = new System.Drawing.Point(16, 80);
      Label2.Name = "Label2";
      Label2.Size = new System.Drawing.Size(184, 16);
      Label2.Text = "Jours de registres à conserver";
      // 
      // TextBoxRegistres
      // 
      TextBoxRegistres.Location = new System.Drawing.Point(208, 77);
      TextBoxRegistres.MaxLength = 5;
      TextBoxRegistres.Name = "TextBoxRegistres";
      TextBoxRegistres.Size = new System.Drawing.Size(56, 21);
      TextBoxRegistres.TabIndex = 2;
      // 
      // ButtonOk
      // 
      ButtonOk.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      ButtonOk.Location = new System.Drawing.Point(33, 136);
      ButtonOk.Name = "ButtonOk";
      ButtonOk.Size = new System.Drawing.Size(112, 32);
      ButtonOk.TabIndex = 1;
      ButtonOk.Text = "Enregistrer";
      ButtonOk.Click += new System.EventHandler(this.ButtonOk_Click);
      // 
      // ButtonAnnuler
      // 
      ButtonAnnuler.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      ButtonAnnuler.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      ButtonAnnuler.Location = new System.Drawing.Point(161, 136);
      ButtonAnnuler.Name = "ButtonAnnuler";
      ButtonAnnuler.Size = new System.Drawing.Size(112, 32);
      ButtonAnnuler.TabIndex = 2;
      ButtonAnnuler.Text = "Annuler";
      // 
      // TFormEpurer
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.CancelButton = this.ButtonAnnuler;
      this.ClientSize = new System.Drawing.Size(306, 184);
      this.Controls.Add(this.GroupBox1);
      this.Controls.Add(this.ButtonAnnuler);
      this.Controls.Add(this.ButtonOk);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "TFormEpurer";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Options d\'épuration";
      this.Load += new System.EventHandler(this.FormEpurer_Load);

      GroupBox1.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion
    private void FormEpurer_Load(object sender, System.EventArgs e)
    {
      // Runs each time the dialog is shown, so reopening it drops unsaved edits and shows the
      // file's current values.
      LireParametresEpuration();
    }
    private void ButtonOk_Click(object sender, System.EventArgs e)
    {
      // When validation fails, DialogResult stays unset and the modal form stays open for
      // correction.
      if (EcrireParametresEpuration())
        DialogResult = DialogResult.OK;
    }
    // Constructor
    public TFormEpurer()
    {
      InitializeComponent();
    }

    public string HistoriqueFromParam
    {
      get { return TextBoxHistorique.Text; }
    }

    public string RegistresFromParam
    {
      get { return TextBoxRegistres.Text; }
    }

    /// <summary>
    /// "Auto" when the purge runs at start, "Manuel" otherwise (tipi_global.Unit.ParmMode).
    /// </summary>
    public string ModeFromParam
    {
      get { return cbAuto.Checked ? "Auto" : "Manuel"; }
    }

    public void LireParametresEpuration()
    {
      // The INI file is looked up in the current working directory, so a different working
      // directory means a different file.
      Borland.Vcl.IniFiles.TIniFile FichierConfig =
        new Borland.Vcl.IniFiles.TIniFile(System.IO.Directory.GetCurrentDirectory() + "\\" + "Cyberramq.ini");
      // A missing file, section or key yields the defaults: Manuel mode and 90 days for both
      // counts.
      ModeLu = FichierConfig.ReadString("parametres", "Mode", "Manuel");
      TextBoxHistorique.Text = FichierConfig.ReadString("parametres", "Historique", "90");
      TextBoxRegistres.Text = FichierConfig.ReadString("parametres", "Registres", "90");
      FichierConfig.Free();
      // Only the exact text "Auto" checks the box; "auto" or any other value counts as Manuel.
      cbAuto.Checked = ModeLu == "Auto";
      Unit.AutoEpurer = cbAuto.Checked;
    }

    /// <summary>
    /// Saves the options once both numbers of days are whole numbers above zero, and puts them in
    /// force at once (tipi_global.Unit.ParmMode, ParmHisto, ParmRegis). ModeChange tells whether
    /// the mode differs from the one read.
    /// </summary>
    public bool EcrireParametresEpuration()
    {
      int nbJours;
      // Both texts must parse as whole numbers above zero: "30" and "90" pass, while "30" with
      // "0", or "abc", fail. nbJours serves only this test, so it is reused for both fields.
      if (!int.TryParse(TextBoxHistorique.Text, out nbJours) || nbJours <= 0 ||
          !int.TryParse(TextBoxRegistres.Text, out nbJours) || nbJours <= 0)
      {
        tipi_global.Unit.ShowMessageErr("Le nombre de jours à conserver doit être un nombre entier plus grand que zéro.",
                                        "Options d\'épuration");
        return false;
      }
      Borland.Vcl.IniFiles.TIniFile FichierConfig =
        new Borland.Vcl.IniFiles.TIniFile(System.IO.Directory.GetCurrentDirectory() + "\\" + "Cyberramq.ini");
      FichierConfig.WriteString("parametres", "Mode", ModeFromParam);
      FichierConfig.WriteString("parametres", "Historique", HistoriqueFromParam);
      FichierConfig.WriteString("parametres", "Registres", RegistresFromParam);
      FichierConfig.Free();
      // This comparison must run before ModeLu is overwritten two lines below; in the other order,
      // ModeChange would always be false.
      Unit.ModeChange = ModeFromParam != ModeLu;
      Unit.AutoEpurer = cbAuto.Checked;
      ModeLu = ModeFromParam;
      tipi_global.Unit.ParmMode = ModeFromParam;
      tipi_global.Unit.ParmHisto = HistoriqueFromParam;
      tipi_global.Unit.ParmRegis = RegistresFromParam;
      return true;
    }
  }
}
