/*
 * Modeless wait notice with no control box, so the user cannot close it; the wait cursor and the
 * centred label stay until the caller disposes the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace tipi_attente
{
  /// <summary>
  /// "Veuillez patienter" window, shown without waiting (Show, Update) while invoices are sent or
  /// a statement is received, and disposed when the exchange ends.
  /// </summary>
  public class TFormAttente : Form
  {
    private Label LabelPatienter;

    #region Code généré par le Concepteur Windows Form
    private void InitializeComponent()
    {
      this.LabelPatienter = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // LabelPatienter
      // 
      LabelPatienter.Dock = System.Windows.Forms.DockStyle.Fill;
      LabelPatienter.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      LabelPatienter.Name = "LabelPatienter";
      LabelPatienter.TabIndex = 0;
      LabelPatienter.Text = "Veuillez patienter...";
      LabelPatienter.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // TFormAttente
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(306, 80);
      this.ControlBox = false;
      this.Controls.Add(this.LabelPatienter);
      this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.Name = "TFormAttente";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "CyberRALNEVO - Communication avec RALNEVO";
      this.ResumeLayout(false);

    }
    #endregion
    // Constructor
    public TFormAttente()
    {
      InitializeComponent();
    }
  }
}
