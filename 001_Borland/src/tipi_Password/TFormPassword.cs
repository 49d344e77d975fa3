/*
 * ButtonOk carries no DialogResult of its own, so ButtonOk_Click alone decides whether the
 * password dialog closes, and Enter runs the same handler through AcceptButton.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace tipi_Password
{
  /// <summary>
  /// Asks for the TIP-I password at start. The answer is OK only when the password typed matches
  /// the one in the settings (tipi_global.Unit.ParmPassword); Annuler or Escape answer Cancel.
  /// </summary>
  public class TFormPassword : Form
  {
    private Label Label1;
    private TextBox TextBoxPassword;
    private Button ButtonOk;
    private Button ButtonAnnuler;

    #region Code généré par le Concepteur Windows Form
    private void InitializeComponent()
    {
      this.Label1 = new System.Windows.Forms.Label();
      this.TextBoxPassword = new System.Windows.Forms.TextBox();
      this.ButtonOk = new System.Windows.Forms.Button();
      this.ButtonAnnuler = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // Label1
      // 
      Label1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      Label1.Location = new System.Drawing.Point(29, 28);
      Label1.Name = "Label1";
      Label1.Size = new System.Drawing.Size(120, 16);
      Label1.Text = "Mot de passe TIP-I :";
      // 
      // TextBoxPassword
      // 
      TextBoxPassword.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      TextBoxPassword.Location = new System.Drawing.Point(149, 25);
      TextBoxPassword.Name = "TextBoxPassword";
      TextBoxPassword.PasswordChar = '*';
      TextBoxPassword.Size = new System.Drawing.Size(128, 21);
      TextBoxPassword.TabIndex = 0;
      // 
      // ButtonOk
      // 
      ButtonOk.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      ButtonOk.Location = new System.Drawing.Point(33, 64);
      ButtonOk.Name = "ButtonOk";
      ButtonOk.Size = new System.Drawing.Size(112, 32);
      ButtonOk.TabIndex = 1;
      ButtonOk.Text = "OK";
      ButtonOk.Click += new System.EventHandler(this.ButtonOk_Click);
      // 
      // ButtonAnnuler
      // 
      ButtonAnnuler.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      ButtonAnnuler.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      ButtonAnnuler.Location = new System.Drawing.Point(161, 64);
      ButtonAnnuler.Name = "ButtonAnnuler";
      ButtonAnnuler.Size = new System.Drawing.Size(112, 32);
      ButtonAnnuler.TabIndex = 2;
      ButtonAnnuler.Text = "Annuler";
      // 
      // TFormPassword
      // 
      this.AcceptButton = this.ButtonOk;
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.CancelButton = this.ButtonAnnuler;
      this.ClientSize = new System.Drawing.Size(306, 112);
      this.Controls.Add(this.Label1);
      this.Controls.Add(this.TextBoxPassword);
      this.Controls.Add(this.ButtonAnnuler);
      this.Controls.Add(this.ButtonOk);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "TFormPassword";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Mot de passe TIP-I";

      this.ResumeLayout(false);

    }
    #endregion
    /// <summary>
    /// The check is an exact, case-sensitive string match, so "Secret" and "secret" count as
    /// different passwords.
    /// </summary>
    private void ButtonOk_Click(object sender, System.EventArgs e)
    {
      // Only the password of the settings opens CyberRALNEVO; a wrong one leaves the form open
      // for another try.
      if (TextBoxPassword.Text == tipi_global.Unit.ParmPassword)
        DialogResult = DialogResult.OK;
      else
      {
        MessageBox.Show("Le mot de passe TIP-I est invalide, veuillez recommencer.", "Mot de passe TIP-I", MessageBoxButtons.OK, MessageBoxIcon.Error);
        // Clearing the box and focusing it again lets the user retype at once without first
        // deleting the rejected entry.
        TextBoxPassword.Text = "";
        ActiveControl = this.TextBoxPassword;
      }
    }
    // Constructor
    public TFormPassword()
    {
      InitializeComponent();
    }
  }
}
