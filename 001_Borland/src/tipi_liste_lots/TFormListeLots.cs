/*
 * Fills a sorted checked list with batch files from the ParmDirRalnevo folder, keeping only those
 * that FichierALister accepts for the enabled file types and the mode given as the second
 * command-line argument. Loading checks every line, and in SERVEUR mode it validates the checked
 * lots and closes at once; otherwise the buttons drive single-lot or bulk validation. Validation
 * results travel through shared globals in tipi_global, tipi_ValiderRam and tipi_ValiderSal, such
 * as ErrCP, nbLgnErr, Lot, IndValiderLot and Envoi. The public counters and ChargerMaStringList
 * let other code read how many lots of each type are checked, and their names.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using tipi_global;
using tipi_ValiderRam;
using tipi_ValiderSal;
using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;
using Borland.Vcl.Classes;
using Borland.Vcl.SysUtils;
using SysUtils = Borland.Vcl.SysUtils.Unit;

namespace tipi_liste_lots {
/// <summary>
/// Lists the batch files in ParmDirRalnevo as fixed-width lines and validates the checked ones.
/// Several methods rebuild the file name from fixed columns of those lines, so they depend on the
/// layout built in GetLigne.
/// </summary>
public class TFormListeLots : Form {
	private System.ComponentModel.IContainer components;
	private StatusBar StatusBar;
	/// <summary>
	/// Holds the lines built by GetLigne; because Sorted is on and each line starts with the
	/// yyyy-MM-dd date and then the time, the lots appear in date-and-time order.
	/// </summary>
	private CheckedListBox ListBox;
	private ImageList ImageListLots;
	private ProgressBar pBarValider;
	private Button ButtonEnvoyerLot;
	private ImageList ImageList24;
	private Button ButtonAnnuler;
	private Button ButtonValideLot;
	private Button ButtonValideTous;
	private Button ButtonTous;
	private Button ButtonAucun;
	private StatusBarPanel StatusBarPanel1;
	private StatusBarPanel StatusBarPanel2;

	/// <summary>
	/// Builds the controls and hooks every handler; KeyPreview lets FormListeLots_KeyPress see
	/// Escape whatever control has focus.
	/// </summary>
	private void InitializeComponent() {
		components = new System.ComponentModel.Container();
		System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TFormListeLots));
		StatusBar = new StatusBar();
		StatusBarPanel1 = new StatusBarPanel();
		StatusBarPanel2 = new StatusBarPanel();
		ListBox = new CheckedListBox();
		ImageListLots = new ImageList(components);
		pBarValider = new ProgressBar();
		ButtonEnvoyerLot = new Button();
		ImageList24 = new ImageList(components);
		ButtonAnnuler = new Button();
		ButtonValideLot = new Button();
		ButtonValideTous = new Button();
		ButtonTous = new Button();
		ButtonAucun = new Button();
		((ISupportInitialize)StatusBarPanel1).BeginInit();
		((ISupportInitialize)StatusBarPanel2).BeginInit();
		SuspendLayout();
		//
		// StatusBar
		//
		StatusBar.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		StatusBar.Location = new Point(0, 280);
		StatusBar.Name = "StatusBar";
		StatusBar.Panels.AddRange(new StatusBarPanel[] {
			StatusBarPanel1,
			StatusBarPanel2});
		StatusBar.ShowPanels = true;
		StatusBar.Size = new Size(490, 18);
		StatusBar.SizingGrip = false;
		StatusBar.TabIndex = 1;
		StatusBar.Text = "...";
		//
		// StatusBarPanel2
		//
		StatusBarPanel2.Width = 160;
		//
		// ListBox
		//
		ListBox.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
			| AnchorStyles.Left)
			| AnchorStyles.Right)));
		ListBox.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		ListBox.ForeColor = SystemColors.ControlText;
		ListBox.Location = new Point(8, 64);
		ListBox.Name = "ListBox";
		ListBox.Size = new Size(474, 191);
		ListBox.Sorted = true;
		ListBox.TabIndex = 4;
		ListBox.SelectedValueChanged += new EventHandler(ListBox_SelectedValueChanged);
		ListBox.ItemCheck += new ItemCheckEventHandler(ListBox_ItemCheck);
		//
		// ImageListLots
		//
		ImageListLots.ColorDepth = ColorDepth.Depth24Bit;
		ImageListLots.ImageSize = new Size(32, 32);
		ImageListLots.ImageStream = ((ImageListStreamer)(resources.GetObject("ImageListLots.ImageStream")));
		ImageListLots.TransparentColor = Color.Transparent;
		//
		// pBarValider
		//
		pBarValider.Location = new Point(8, 257);
		pBarValider.Name = "pBarValider";
		pBarValider.Size = new Size(472, 16);
		pBarValider.TabIndex = 10;
		pBarValider.Value = 1;
		pBarValider.Visible = false;
		//
		// ButtonEnvoyerLot
		//
		ButtonEnvoyerLot.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		ButtonEnvoyerLot.Image = ((Image)(resources.GetObject("ButtonEnvoyerLot.Image")));
		ButtonEnvoyerLot.ImageAlign = ContentAlignment.TopCenter;
		ButtonEnvoyerLot.Location = new Point(8, 4);
		ButtonEnvoyerLot.Name = "ButtonEnvoyerLot";
		ButtonEnvoyerLot.Size = new Size(76, 56);
		ButtonEnvoyerLot.TabIndex = 11;
		ButtonEnvoyerLot.Text = "Envoyer";
		ButtonEnvoyerLot.TextAlign = ContentAlignment.BottomCenter;
		ButtonEnvoyerLot.Click += new EventHandler(ButtonEnvoyerLot_Click);
		//
		// ImageList24
		//
		ImageList24.ColorDepth = ColorDepth.Depth32Bit;
		ImageList24.ImageSize = new Size(24, 24);
		ImageList24.ImageStream = ((ImageListStreamer)(resources.GetObject("ImageList24.ImageStream")));
		ImageList24.TransparentColor = Color.Transparent;
		//
		// ButtonAnnuler
		//
		ButtonAnnuler.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		ButtonAnnuler.Image = ((Image)(resources.GetObject("ButtonAnnuler.Image")));
		ButtonAnnuler.ImageAlign = ContentAlignment.TopCenter;
		ButtonAnnuler.Location = new Point(84, 4);
		ButtonAnnuler.Name = "ButtonAnnuler";
		ButtonAnnuler.Size = new Size(76, 56);
		ButtonAnnuler.TabIndex = 12;
		ButtonAnnuler.Text = "Annuler";
		ButtonAnnuler.TextAlign = ContentAlignment.BottomCenter;
		ButtonAnnuler.Click += new EventHandler(ButtonAnnuler_Click);
		//
		// ButtonValideLot
		//
		ButtonValideLot.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		ButtonValideLot.Image = ((Image)(resources.GetObject("ButtonValideLot.Image")));
		ButtonValideLot.ImageAlign = ContentAlignment.TopCenter;
		ButtonValideLot.Location = new Point(168, 4);
		ButtonValideLot.Name = "ButtonValideLot";
		ButtonValideLot.Size = new Size(76, 56);
		ButtonValideLot.TabIndex = 13;
		ButtonValideLot.Text = "Valider Lot";
		ButtonValideLot.TextAlign = ContentAlignment.BottomCenter;
		ButtonValideLot.Click += new EventHandler(ButtonValideLot_Click);
		//
		// ButtonValideTous
		//
		ButtonValideTous.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		ButtonValideTous.Image = ((Image)(resources.GetObject("ButtonValideTous.Image")));
		ButtonValideTous.ImageAlign = ContentAlignment.TopCenter;
		ButtonValideTous.Location = new Point(244, 4);
		ButtonValideTous.Name = "ButtonValideTous";
		ButtonValideTous.Size = new Size(76, 56);
		ButtonValideTous.TabIndex = 14;
		ButtonValideTous.Text = "Valider Tous";
		ButtonValideTous.TextAlign = ContentAlignment.BottomCenter;
		ButtonValideTous.Click += new EventHandler(ButtonValideTous_Click);
		//
		// ButtonTous
		//
		ButtonTous.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		ButtonTous.Image = ((Image)(resources.GetObject("ButtonTous.Image")));
		ButtonTous.ImageAlign = ContentAlignment.TopCenter;
		ButtonTous.Location = new Point(328, 4);
		ButtonTous.Name = "ButtonTous";
		ButtonTous.Size = new Size(76, 56);
		ButtonTous.TabIndex = 15;
		ButtonTous.Text = "Tous";
		ButtonTous.TextAlign = ContentAlignment.BottomCenter;
		ButtonTous.Click += new EventHandler(ButtonTous_Click);
		//
		// ButtonAucun
		//
		ButtonAucun.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		ButtonAucun.Image = ((Image)(resources.GetObject("ButtonAucun.Image")));
		ButtonAucun.ImageAlign = ContentAlignment.TopCenter;
		ButtonAucun.Location = new Point(404, 4);
		ButtonAucun.Name = "ButtonAucun";
		ButtonAucun.Size = new Size(76, 56);
		ButtonAucun.TabIndex = 16;
		ButtonAucun.Text = "Aucun";
		ButtonAucun.TextAlign = ContentAlignment.BottomCenter;
		ButtonAucun.Click += new EventHandler(ButtonAucun_Click);
		//
		// TFormListeLots
		//
		AutoScaleBaseSize = new Size(5, 13);
		ClientSize = new Size(490, 298);
		Controls.Add(ButtonAucun);
		Controls.Add(ButtonTous);
		Controls.Add(ButtonValideTous);
		Controls.Add(ButtonValideLot);
		Controls.Add(ButtonAnnuler);
		Controls.Add(ButtonEnvoyerLot);
		Controls.Add(pBarValider);
		Controls.Add(ListBox);
		Controls.Add(StatusBar);
		FormBorderStyle = FormBorderStyle.FixedSingle;
		Icon = ((Icon)(resources.GetObject("$this.Icon")));
		KeyPreview = true;
		MaximizeBox = false;
		MinimizeBox = false;
		Name = "TFormListeLots";
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterScreen;
		Tag = "";
		Text = "Liste des lots prêts à transmettre";
		TopMost = true;
		KeyPress += new KeyPressEventHandler(FormListeLots_KeyPress);
		Load += new EventHandler(FormListeLots_Load);
		((ISupportInitialize)StatusBarPanel1).EndInit();
		((ISupportInitialize)StatusBarPanel2).EndInit();
		ResumeLayout(false);
	}

	public TFormListeLots() => InitializeComponent();

	/// <summary>
	/// Rebuilds the list from scratch on each call, so repeated calls leave no duplicate lines.
	/// </summary>
	public void ChargerListBox() {
		int sr;
		TSearchRec SearchRec = default(TSearchRec);

		ListBox.Items.Clear();
		sr = SysUtils.FindFirst
			(tipi_global.Unit.ParmDirRalnevo + "\\" + "*.*", 63, ref SearchRec);
		// FindFirst and FindNext return 0 while a match exists, so the loop runs until the first
		// nonzero result.
		if(sr==0) {
			do {
				// Skips the "." and ".." entries and any file FichierALister rejects;
				// FichierALister may show a missing-file message while the list is loading.
				if(!(((SearchRec.Name == ".") || (SearchRec.Name == ".."))
					 || (!FichierALister(SearchRec.Name)))) {
					ListBox.Items.Add(GetLigne(SearchRec.Name, (DateTime)SysUtils.FileDateToDateTime(SearchRec.Time)));
				}
				sr = SysUtils.FindNext(ref SearchRec);
			} while(!(sr != 0));
		}
		SysUtils.FindClose(ref SearchRec);
		// Selecting the first line enables the single-lot button through
		// ListBox_SelectedValueChanged.
		if(ListBox.Items.Count > 0) {
			ListBox.SelectedIndex = 0;
		}
		else {
			// With nothing listed, every action button except Annuler is turned off.
			ButtonEnvoyerLot.Enabled = false;
			ButtonValideLot.Enabled = false;
			ButtonValideTous.Enabled = false;
			ButtonTous.Enabled = false;
			ButtonAucun.Enabled = false;
		}
		this.TopMost = true;
	}

	private void FormListeLots_Load(object sender, EventArgs e) {
		// Panel 1 takes whatever width the 160-pixel count panel leaves.
		StatusBarPanel1.Width = StatusBar.Width - StatusBarPanel2.Width;
		ChargerListBox();
		// Every listed lot starts checked, which also sets the count text through
		// ListBox_ItemCheck.
		ToolButtonSelectTous_Click();
		tipi_global.Unit.IndValiderLot = false;

		if(ListBox.Items.Count > 0) {
			// Clears the selection that ChargerListBox set, so no lot is picked for single
			// validation until the user chooses one.
			ListBox.SetSelected(0, false);
		}

		// In SERVEUR mode the form validates the checked lots without user input and closes with
		// an OK result.
		if(Borland.Delphi.System.Unit.apl(SysUtils.UpperCase(Borland.Delphi.System.Unit.ParamStr(2)), "SERVEUR") == 0) {
			ValiderLesRams();
			DialogResult = DialogResult.OK;
			this.Close();
		}
		this.ActiveControl = StatusBar;
	}

	private void FormListeLots_KeyPress(object sender, KeyPressEventArgs e) {
		// Character code 27 is Escape.
		if(e.KeyChar == 27) {
			this.Close();
		}
	}

	private void ToolButtonValiderLot_Click() {
		TFormValiderRam FormValiderRam;

		// Drops TopMost so the validation dialog shown below is not hidden behind this form.
		TopMost = false;
		// Resetting the shared ErrCP flag stops a previous run's value from unchecking this lot.
		tipi_ValiderRam.Unit.ErrCP = false;
		if((ListBox.SelectedIndex>=0)) {
			// For an 11-character name with a seven-character base, GetLigne puts the extension
			// dot at column 29, so columns 29 to 32 hold ".RAM".
			if(Borland.Delphi.System.Unit.apl(SysUtils.UpperCase(Borland.Delphi.System.Unit.apq(ListBox.Items[ListBox.SelectedIndex].ToString(), 29, 4)), ".RAM") == 0) {
				int RamPos = Borland.Delphi.System.Unit.Pos(".RAM", SysUtils.UpperCase(ListBox.Items[ListBox.SelectedIndex].ToString()));
				if (RamPos > 0) {
					// Stepping back 7 from the dot reaches column 22, where GetLigne starts the
					// name; for example, a dot found at 29 gives 22.
					RamPos -= 7;
				}
				string CheminRam = tipi_global.Unit.ParmDirRalnevo + "\\" + Borland.Delphi.System.Unit.apq(ListBox.Items[ListBox.SelectedIndex].ToString(), RamPos, 11);

				if (Borland.Delphi.System.Unit.apl(SysUtils.UpperCase(SysUtils.ExtractFileExt(CheminRam)), ".RAM") == 0) {
					FormValiderRam = new TFormValiderRam();
					StatusBarPanel1.Text = "Validation du lot en cours...";
					if(!FormValiderRam.ValiderRam(CheminRam, ref tipi_ValiderRam.Unit.ErrCP, ref tipi_ValiderRam.Unit.nbLgnErr, ref tipi_ValiderRam.Unit.Lot, ref tipi_ValiderRam.Unit.Nam)) {
						// Only a lot whose validation set ErrCP is unchecked; other errors are
						// recorded by NoterLesErreurs but the lot stays checked.
						if(tipi_ValiderRam.Unit.ErrCP) {
							ListBox.SetItemChecked(ListBox.SelectedIndex, false);
						}
						FormValiderRam.NoterLesErreurs(tipi_ValiderRam.Unit.nbLgnErr, tipi_ValiderRam.Unit.Lot);
					}
					StatusBarPanel1.Text = "Validation du lot terminée.";
					FormValiderRam.ShowDialog();
					FormValiderRam.Dispose();
				}
			}
			else if (Borland.Delphi.System.Unit.apl(SysUtils.UpperCase(Borland.Delphi.System.Unit.apq(ListBox.Items[ListBox.SelectedIndex].ToString(), 29, 4)), ".SAL") == 0) {
				// The SAL name is taken from column 22 and passed without the ParmDirRalnevo
				// prefix, and it is also stored in the shared FichierSal.
				string CheminSal = Borland.Delphi.System.Unit.apq(ListBox.Items[ListBox.SelectedIndex].ToString(), 22, 11);
					tipi_ValiderSal.Unit.FichierSal = CheminSal;
				FormValiderRam = new TFormValiderRam();
				FormValiderRam.Text = "CyberRALNEVO, Validation du lot SAL";

				StatusBarPanel1.Text = "Validation du lot en cours...";

				tipi_ValiderSal.Unit.ValiderSal(CheminSal);

				FormValiderRam.ShowDialog();
				StatusBarPanel1.Text = "Validation du lot terminée";
				FormValiderRam.Dispose();

			} else tipi_global.Unit.ShowMessage("Il n'y a pas de validation sur ce type de fichier");
		}
	}

	private void ToolButtonValiderTous_Click() {
		// A false result means at least one lot was unchecked during validation, so the user is
		// told those lots leave the send, and IndValiderLot records it.
		if(!ValiderLesRams()) {
			MessageBox.Show("Erreur, certains lots ont des erreurs, ils seront retirés de l'envoi !", "CyberRALNEVO", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			tipi_global.Unit.IndValiderLot = true;
			TopMost = false;
		}
	}

	private void ToolButtonSelectTous_Click() {
		int j;
		int stop;

		j = 0;
		// Counting up to Count keeps the loop from running when the list is empty; with 3 lines it
		// checks indexes 0, 1 and 2.
		stop = ListBox.Items.Count - 1;
		if(stop >= j) {
			stop++;
			do {
				ListBox.SetItemChecked(j, true);
				j++;
			} while(j != stop);
		}
	}

	private void ToolButtonSelectAucun_Click() {
		int j;
		int stop;
		
		j = 0;
		// Same bounds as ToolButtonSelectTous_Click, clearing each check instead.
		stop = ListBox.Items.Count - 1;
		if(stop >= j) {
			stop++;
			do {
				ListBox.SetItemChecked(j, false);
				j++;
			} while(j != stop);
		}
	}

	private void ButtonEnvoyerLot_Click(object sender, EventArgs e) {
		// Envoi marks the request to send; validation then unchecks failing lots before the OK
		// result ends the dialog.
		tipi_global.Unit.Envoi = true;
		ToolButtonValiderTous_Click();
		DialogResult = DialogResult.OK;
	}

	private void ButtonAnnuler_Click(object sender, EventArgs e) => this.Close();

	private void ButtonValideLot_Click(object sender, EventArgs e) => ToolButtonValiderLot_Click();

	private void ButtonValideTous_Click(object sender, EventArgs e) => ToolButtonValiderTous_Click();

	private void ButtonTous_Click(object sender, EventArgs e) => ToolButtonSelectTous_Click();

	private void ButtonAucun_Click(object sender, EventArgs e) => ToolButtonSelectAucun_Click();
	
	private void ListBox_ItemCheck(object sender, ItemCheckEventArgs e) {
		int i;
		// ItemCheck fires before the state changes, so CheckedItems.Count still holds the old
		// count and is adjusted by one; with 2 checked, checking another gives "3 lots
		// sélectionnés".
		if(e.NewValue == CheckState.Checked)
			i = ListBox.CheckedItems.Count + 1;
		else {
			i = ListBox.CheckedItems.Count - 1;
		}
		if(i > 1) {
			StatusBarPanel2.Text = Convert.ToString(i) + " lots sélectionnés";
		}
		else if(i == 1) {
			StatusBarPanel2.Text = "1 lot sélectionné";
		}
		else {
			StatusBarPanel2.Text = "Aucun lot sélectionné";
		}
	}

	/// <summary>
	/// The single-lot button is only usable while a line is selected.
	/// </summary>
	private void ListBox_SelectedValueChanged(object sender, EventArgs e) => ButtonValideLot.Enabled = ListBox.SelectedIndex > -1;

	protected override void Dispose(Boolean Disposing) {
		if (Disposing && components != null)
			components.Dispose();
		base.Dispose(Disposing);
	}

	/// <summary>
	/// A file is listed only if its type option is on, ParamStr(2) is the matching mode, empty or
	/// SERVEUR, and the companion file check passes. SAL files follow the VACATION mode, not a SAL mode.
	/// </summary>
	internal bool FichierALister(string NomFichier) {
		bool Res = false;
		string S = null;

		// Each of the four blocks is independent, so any one of them can set Res; a file with none
		// of the four extensions is never listed.
		if(tipi_global.Unit.ParmCbAlacte) {
			// ParamStr(2) is empty when no second argument is given, so the default run lists
			// every enabled type.
			if((Borland.Delphi.System.Unit.apl(SysUtils.UpperCase(Borland.Delphi.System.Unit.ParamStr(2)), "MEDIRAM") == 0) || ((Borland.Delphi.System.Unit.apl(SysUtils.UpperCase(Borland.Delphi.System.Unit.ParamStr(2)), ""))==0) || (Borland.Delphi.System.Unit.apl(SysUtils.UpperCase(Borland.Delphi.System.Unit.ParamStr(2)), "SERVEUR") == 0)) {
				if(Borland.Delphi.System.Unit.apl(SysUtils.UpperCase(SysUtils.ExtractFileExt(NomFichier)), ".RAM") == 0) {
					if(Unit.AyantRamEtReq(tipi_global.Unit.ParmDirRalnevo, NomFichier, ref S))
						Res = true;
					else if(Borland.Delphi.System.Unit.apl(S, "") != 0) {
						tipi_global.Unit.ShowMessageErr("Pour ce RAM, il manque le fichier de requête :  \r\r" + S + "\r\r" + "Annuler ce(s) lot(s) avec votre logiciel de facturation, \rRe-Produire et Transmettre à nouveau.", "Fichier REQ manquant");
					}
				}
			}
		}
		if(tipi_global.Unit.ParmRbDent) {
			if((Borland.Delphi.System.Unit.apl(SysUtils.UpperCase(Borland.Delphi.System.Unit.ParamStr(2)), "MEDIRAM") == 0) || ((Borland.Delphi.System.Unit.apl(SysUtils.UpperCase(Borland.Delphi.System.Unit.ParamStr(2)), ""))==0) || (Borland.Delphi.System.Unit.apl(SysUtils.UpperCase(Borland.Delphi.System.Unit.ParamStr(2)), "SERVEUR") == 0)) {
				if(Borland.Delphi.System.Unit.apl(SysUtils.UpperCase(SysUtils.ExtractFileExt(NomFichier)), ".DNT") == 0) {
					if(Unit.AyantRamEtReq(tipi_global.Unit.ParmDirRalnevo, NomFichier, ref S))
						Res = true;
					else if(Borland.Delphi.System.Unit.apl(S, "") != 0) {
						tipi_global.Unit.ShowMessageErr("Pour ce DNT, il manque le fichier de requête :  \r\r" + S + "\r\r" + "Annuler ce(s) lot(s) avec votre logiciel de facturation, \rRe-Produire et Transmettre à nouveau.", "Fichier REQ manquant");
					}
				}
			}
		}
		if(tipi_global.Unit.ParmCbVac) {
			if((Borland.Delphi.System.Unit.apl(SysUtils.UpperCase(Borland.Delphi.System.Unit.ParamStr(2)), "VACATION") == 0) || ((Borland.Delphi.System.Unit.apl(SysUtils.UpperCase(Borland.Delphi.System.Unit.ParamStr(2)), ""))==0) || (Borland.Delphi.System.Unit.apl(SysUtils.UpperCase(Borland.Delphi.System.Unit.ParamStr(2)), "SERVEUR") == 0)) {
				if(Borland.Delphi.System.Unit.apl(SysUtils.UpperCase(SysUtils.ExtractFileExt(NomFichier)), ".VAC") == 0) {
					if(Unit.AyantLotEtReq(tipi_global.Unit.ParmDirRalnevo, NomFichier, ref S))
						Res = true;
					else if(Borland.Delphi.System.Unit.apl(S, "") != 0) {
						tipi_global.Unit.ShowMessageErr("Pour ce .VAC, il manque le fichier X ou H :  \r\r" + S + "\r\r" + "Annuler ce(s) lot(s) avec votre logiciel de facturation, \rRe-Produire et Transmettre à nouveau.", "Fichier-Lot manquant");
					}

				}
			}
		}
		if(tipi_global.Unit.ParmCbSal) {
			if((Borland.Delphi.System.Unit.apl(SysUtils.UpperCase(Borland.Delphi.System.Unit.ParamStr(2)), "VACATION") == 0) || ((Borland.Delphi.System.Unit.apl(SysUtils.UpperCase(Borland.Delphi.System.Unit.ParamStr(2)), ""))==0) || (Borland.Delphi.System.Unit.apl(SysUtils.UpperCase(Borland.Delphi.System.Unit.ParamStr(2)), "SERVEUR") == 0)) {
				if(Borland.Delphi.System.Unit.apl(SysUtils.UpperCase(SysUtils.ExtractFileExt(NomFichier)), ".SAL") == 0) {
					if(Unit.AyantLotEtReq(tipi_global.Unit.ParmDirRalnevo, NomFichier, ref S))
						Res = true;
					else if(Borland.Delphi.System.Unit.apl(S, "") != 0) {
						tipi_global.Unit.ShowMessageErr("Pour ce .SAL, il manque le fichier S :  \r\r" + S + "\r\r" + "Annuler ce(s) lot(s) avec votre logiciel de facturation, \rRe-Produire et Transmettre à nouveau.", "Fichier-Lot manquant");
					}

				}
			}
		}
		return Res;
	}

	internal string GetLigne(string NomFichier, DateTime DateEtHeure) {
		string Date = "";
		string Heure = "";

		// GetLigne's fixed widths place the date in columns 1 to 10, the time in 12 to 19 and the
		// name from column 22, the position the other methods read back; names over 15 characters
		// are cut.
		Date = DateEtHeure.ToString("yyyy-MM-dd");
		Heure = DateEtHeure.ToString("HH:mm:ss");
		return Borland.Vcl.SysUtils.Unit.Format("%-10.10s %-8.8s  %-15.15s", new object[] {
			Date,Heure,NomFichier});
	}

	/// <summary>
	/// Counts checked lines whose text contains "." plus Extension, whatever the case of either.
	/// </summary>
	internal int NombreDeFichiers(string Extension) {
		int j;
		int Res = 0;
		int stop;

		// The extension is matched anywhere in the line, not only at the end of the name.
		Extension = "." + SysUtils.UpperCase(Extension);
		{
			stop = ListBox.Items.Count - 1;
			j = 0;
			if(stop >= j) {
				stop++;
				do {
					if(ListBox.GetItemChecked(j) && Borland.Delphi.System.Unit.Pos(Extension, SysUtils.UpperCase(ListBox.Items[j].ToString())) > 0)
						Res++;
					j++;
				} while(j != stop);
			}
		}
		return Res;
	}

	public int NombreDeRam() => NombreDeFichiers("ram");

	public int NombreDeVac() => NombreDeFichiers("vac");

	public int NombreDeSal() => NombreDeFichiers("sal");

	public int NombreDeDnt() => NombreDeFichiers("dnt");

	public int ChargerMaStringList(ref TStringList MaStringList,string Extension) {			
		int j;
		int Position;
		int Res = 0;
		int stop;
		string NomFichier;

		// The list is cleared first, so on return it holds only this call's names, and its count
		// equals the returned value.
		MaStringList.Clear();
		Extension = "." + SysUtils.UpperCase(Extension);
		stop = ListBox.Items.Count - 1;
		for(j = 0; j <= stop; j++) {
			if(ListBox.GetItemChecked(j) && Borland.Delphi.System.Unit.Pos(Extension, SysUtils.UpperCase(ListBox.Items[j].ToString())) > 0) {
				Res++;
				Position = Borland.Delphi.System.Unit.Pos(Extension, SysUtils.UpperCase(ListBox.Items[j].ToString()));
				if(Position > 0) {
					// Moving back 7 from the dot gives column 22 for a seven-character base, and
					// 11 covers that base plus the four-character extension.
					Position -= 7;
				}
				NomFichier = Borland.Delphi.System.Unit.apq(ListBox.Items[j].ToString(), Position, 11);
				MaStringList.Add(NomFichier);
			}
		}
		return Res;
	}

	public bool ValiderLesRams() {
		this.Cursor = Cursors.WaitCursor;
		StatusBarPanel1.Text = "Validation des lots en cours...";
		int j;
		int stop;
		TFormValiderRam FormValidationDesErreurs;
		bool Res = true;
		bool ErrCP = false;

		// The bar's maximum counts every line, checked or not, and it advances only for RAM lots,
		// so it seldom reaches the end.
		if(ListBox.Items.Count > 0) {
			pBarValider.Visible = true;
			pBarValider.Maximum = ListBox.Items.Count;
			pBarValider.Value = 1;
			pBarValider.Step = 1;
		}
		{
			stop = ListBox.Items.Count - 1;
			j = 0;
			if(stop >= j) {
				stop++;
				do {
					if(ListBox.GetItemChecked(j)) {
						// Selectionne is set per checked lot and cleared when a RAM check raises
						// ErrCP, so after the loop it reflects the last checked lot handled.
						tipi_global.Unit.Selectionne = true;
						string NomFichier = Borland.Delphi.System.Unit.apq(ListBox.Items[j].ToString(), 22, 11);
						if(Borland.Delphi.System.Unit.apl(SysUtils.UpperCase(SysUtils.ExtractFileExt(NomFichier)), ".RAM") == 0) {
							FormValidationDesErreurs = new TFormValiderRam();
							// ErrCP here is local and is not reset between lots, unlike the shared
							// flag used by ToolButtonValiderLot_Click.
							if(!FormValidationDesErreurs.ValiderRam(tipi_global.Unit.ParmDirRalnevo + "\\" + NomFichier, ref ErrCP, ref tipi_ValiderRam.Unit.nbLgnErr, ref tipi_ValiderRam.Unit.Lot, ref tipi_ValiderRam.Unit.Nam)) {
								if(ErrCP) {
									Res = false;
									ListBox.SetItemChecked(j, false);
									tipi_global.Unit.Selectionne = false;
								}
								FormValidationDesErreurs.NoterLesErreurs(tipi_ValiderRam.Unit.nbLgnErr, tipi_ValiderRam.Unit.Lot);
							}
							FormValidationDesErreurs.Dispose();
							pBarValider.PerformStep();
						}
						else if (Borland.Delphi.System.Unit.apl(SysUtils.UpperCase(SysUtils.ExtractFileExt(NomFichier)), ".SAL") == 0) {
							// A SAL lot that fails is unchecked and makes the result false; no
							// error dialog is shown for it here.
							if(!tipi_ValiderSal.Unit.ValiderSal(NomFichier)) {
								Res = false;
								ListBox.SetItemChecked(j, false);
							}
						}
					}

					j++;
				} while(j != stop);
			}
		}
		// Hides the bar and restores the cursor even when nothing was checked.
		pBarValider.Visible = false;
		StatusBarPanel1.Text = "Validation des lots terminée";
		this.Cursor = Cursors.Default;
		return Res;
	}
}
}
