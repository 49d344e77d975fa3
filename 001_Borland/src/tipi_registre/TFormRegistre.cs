/*
 * Log viewer that loads the whole file named by FichierAffiche into a read-only, unwrapped text
 * box; a subclass only needs to override FichierAffiche to show another log.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace tipi_registre
{
  /// <summary>
  /// "Journal des transmissions": shows the transmission log (tipi_global.Unit.PathFichierLog),
  /// read-only, in a fixed-width font so that its columns line up.
  /// </summary>
  public class TFormRegistre : Form
  {
    private TextBox TextBoxRegistre;
    private Button ButtonFermer;

    #region Code généré par le Concepteur Windows Form
    private void InitializeComponent()
    {
      this.TextBoxRegistre = new System.Windows.Forms.TextBox();
      this.ButtonFermer = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // TextBoxRegistre
      // 
      TextBoxRegistre.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
      TextBoxRegistre.BackColor = System.Drawing.SystemColors.Window;
      TextBoxRegistre.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      TextBoxRegistre.Location = new System.Drawing.Point(8, 8);
      TextBoxRegistre.Multiline = true;
      TextBoxRegistre.Name = "TextBoxRegistre";
      TextBoxRegistre.ReadOnly = true;
      TextBoxRegistre.ScrollBars = System.Windows.Forms.ScrollBars.Both;
      TextBoxRegistre.Size = new System.Drawing.Size(632, 360);
      TextBoxRegistre.TabIndex = 1;
      TextBoxRegistre.Text = "";
      TextBoxRegistre.WordWrap = false;
      // 
      // ButtonFermer
      // 
      ButtonFermer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      ButtonFermer.DialogResult = System.Windows.Forms.DialogResult.OK;
      ButtonFermer.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      ButtonFermer.Location = new System.Drawing.Point(528, 376);
      ButtonFermer.Name = "ButtonFermer";
      ButtonFermer.Size = new System.Drawing.Size(112, 32);
      ButtonFermer.TabIndex = 0;
      ButtonFermer.Text = "Fermer";
      // 
      // TFormRegistre
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.CancelButton = this.ButtonFermer;
      this.ClientSize = new System.Drawing.Size(648, 416);
      this.Controls.Add(this.ButtonFermer);
      this.Controls.Add(this.TextBoxRegistre);
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size(320, 200);
      this.Name = "TFormRegistre";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Journal des transmissions";
      this.Load += new System.EventHandler(this.FormRegistre_Load);
      this.ResumeLayout(false);

    }
    #endregion
    private void FormRegistre_Load(object sender, System.EventArgs e)
    {
      // This call happens at Load, after every constructor has run, so a subclass's override
      // supplies the path.
      string LePath = FichierAffiche();
      // A missing file leaves the box empty instead of raising an error.
      if (File.Exists(LePath))
        TextBoxRegistre.Text = File.ReadAllText(LePath);
    }
    /// <summary>
    /// The file shown; a window showing another log overrides it.
    /// </summary>
    protected virtual string FichierAffiche()
    {
      return tipi_global.Unit.PathFichierLog;
    }
    // Constructor
    public TFormRegistre()
    {
      InitializeComponent();
    }
  }
}
