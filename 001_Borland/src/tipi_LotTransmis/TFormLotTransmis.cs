/*
 * Read-only dialog listing transmitted lots in a fixed-width list; OK is both the accept and the
 * cancel button, so Enter and Escape both close it with DialogResult.OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace tipi_LotTransmis
{
  /// <summary>
  /// Lists the lots just sent; the main window fills ListBoxLot before showing it.
  /// </summary>
  public class TFormLotTransmis : Form
  {
    private Label Label1;
    public ListBox ListBoxLot;
    private Button ButtonOk;

    #region Code généré par le Concepteur Windows Form
    private void InitializeComponent()
    {
      this.Label1 = new System.Windows.Forms.Label();
      this.ListBoxLot = new System.Windows.Forms.ListBox();
      this.ButtonOk = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // Label1
      // 
      Label1.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      Label1.Location = new System.Drawing.Point(13, 8);
      Label1.Name = "Label1";
      Label1.Size = new System.Drawing.Size(280, 20);
      Label1.TabIndex = 0;
      Label1.Text = "Les lots suivants ont été transmis :";
      // 
      // ListBoxLot
      // 
      ListBoxLot.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      ListBoxLot.ItemHeight = 15;
      ListBoxLot.Location = new System.Drawing.Point(13, 32);
      ListBoxLot.Name = "ListBoxLot";
      ListBoxLot.Size = new System.Drawing.Size(280, 154);
      ListBoxLot.TabIndex = 1;
      // 
      // ButtonOk
      // 
      ButtonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
      ButtonOk.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      ButtonOk.Location = new System.Drawing.Point(97, 200);
      ButtonOk.Name = "ButtonOk";
      ButtonOk.Size = new System.Drawing.Size(112, 32);
      ButtonOk.TabIndex = 2;
      ButtonOk.Text = "OK";
      // 
      // TFormLotTransmis
      // 
      this.AcceptButton = this.ButtonOk;
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.CancelButton = this.ButtonOk;
      this.ClientSize = new System.Drawing.Size(306, 248);
      this.Controls.Add(this.ButtonOk);
      this.Controls.Add(this.ListBoxLot);
      this.Controls.Add(this.Label1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "TFormLotTransmis";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Lots transmis";
      this.ResumeLayout(false);

    }
    #endregion
    // Constructor
    public TFormLotTransmis()
    {
      InitializeComponent();
    }
  }
}
