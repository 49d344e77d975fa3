using System;
using System.Drawing;
using System.Windows.Forms;

namespace tipi_epurationAttente
{
  /// <summary>
  /// Progress of a purge, shown without waiting while the main window purges the logs and the zip
  /// backups: the main window writes the step in LabelEtape and steps ProgressBar once per line or
  /// file.
  /// </summary>
  public class TFormEpurationAttente : Form
  {
    public Label LabelEtape;
    public ProgressBar ProgressBar;

    #region Code généré par le Concepteur Windows Form
    private void InitializeComponent()
    {
      this.LabelEtape = new System.Windows.Forms.Label();
      this.ProgressBar = new System.Windows.Forms.ProgressBar();
      this.SuspendLayout();
      // 
      // LabelEtape
      // 
      LabelEtape.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      LabelEtape.Location = new System.Drawing.Point(16, 16);
      LabelEtape.Name = "LabelEtape";
      LabelEtape.Size = new System.Drawing.Size(274, 20);
      LabelEtape.Text = "Étape 1 de 5";
      // 
      // ProgressBar
      // 
      ProgressBar.Location = new System.Drawing.Point(16, 44);
      ProgressBar.Name = "ProgressBar";
      ProgressBar.Size = new System.Drawing.Size(274, 18);
      ProgressBar.Step = 1;
      // 
      // TFormEpurationAttente
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(306, 80);
      this.ControlBox = false;
      this.Controls.Add(this.ProgressBar);
      this.Controls.Add(this.LabelEtape);
      this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.Name = "TFormEpurationAttente";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Épuration en cours, veuillez patienter";
      this.ResumeLayout(false);

    }
    #endregion
    // Constructor
    public TFormEpurationAttente()
    {
      InitializeComponent();
    }
  }
}
