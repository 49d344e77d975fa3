/*
 * Checks fixed-width RAM files line by line, shows each faulty line in a list, and logs every list
 * entry. ValiderRam first clears the file-wide error flags in tipi_global.Unit and the
 * per-category counters in Unit. It then passes each line of the file to RecordValide2, which only
 * ever raises those flags and adds to those counters. NoterLesErreurs reads the same flags and
 * counters afterwards, so it must be called after ValiderRam and before the next run resets them.
 * Files ending in .SAL go instead through tipi_ValiderSal, whose error list is copied into the
 * same list box. The list can then be printed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using tipi_liste_lots;
using static Borland.Delphi.System.Unit;
using static Borland.Vcl.SysUtils.Unit;
using static tipi_constraintesRam.Unit;

namespace tipi_ValiderRam
{
    /// <summary>
    /// Form that holds the validation results. Several methods write to its list box and status
    /// bar, and printing and logging read that list back.
    /// </summary>
    public class TFormValiderRam : Form
    {
        /// <summary>
        /// Container that owns the image list. Dispose releases it only when disposing is requested
        /// and the container exists.
        /// </summary>
        private IContainer components = null;

        private Label Label1;

        /// <summary>
        /// Read-only path box. ValiderRam and the open dialog write it, and Load uses it to decide
        /// whether to show the .SAL errors.
        /// </summary>
        private TextBox TextBoxRam;

        private StatusBar StatusBar;

        /// <summary>
        /// Holds one entry per faulty line, or a single no-error entry. The same items are later
        /// logged and printed, so anything added here also ends up in the log and on paper.
        /// </summary>
        private ListBox ListBox;

        /// <summary>
        /// Starts with a .ram filter; FormValiderRam_TextChanged switches it to .sal.
        /// </summary>
        private OpenFileDialog OpenFileDialog;

        private ImageList ImageListValiderRam;

        private Label Label2;

        private PrintDocument PrintDocument1;

        private PrintDialog PrintDialog1;

        private Button ButtonOuvrir;

        private Button ButtonImprimer;

        /// <summary>
        /// First of three status panels: a summary, or the invoice count when errors are found.
        /// </summary>
        private StatusBarPanel StatusBarPanel1;

        /// <summary>
        /// Second panel: the number of faulty invoices.
        /// </summary>
        private StatusBarPanel StatusBarPanel2;

        /// <summary>
        /// Third panel: the total number of errors across the file.
        /// </summary>
        private StatusBarPanel StatusBarPanel3;

        /// <summary>
        /// Returns false when the file cannot be loaded, when any line fails RecordValide2, or when
        /// writing any list entry to the log throws. On return, nbLgnErr holds the count of failing
        /// lines, and Lot and Nam hold whatever the last checked line left in them. aValeurErrone
        /// is set only once the file has loaded, so a load failure leaves the caller's value
        /// unchanged.
        /// </summary>
        public bool ValiderRam(string PathFichier, ref bool aValeurErrone, ref int nbLgnErr, ref string Lot, ref string Nam)
        {
            //Variable locales
            string Nce = null, Err = null;
            // Shown before loading, so the path stays visible even if loading fails.
            TextBoxRam.Text = PathFichier;
            int IntWk, nbLgn, i;
            bool Result;
            Borland.Vcl.Classes.TStringList Fichier = new Borland.Vcl.Classes.TStringList();
            string RamStr;
            int nbErrTotInFic = 0;
            int NoFac = 0;
            //Reset des drapeaux d'erreur
            nbLgnErr = 0;
            ListBox.Items.Clear();
            // RecordValide2 only ever sets these flags to true, never back to false. Each flag
            // therefore ends up true if any line in the file raised it.
            tipi_global.Unit._errLigneRamVide = false;
            tipi_global.Unit._errAttes = false;
            tipi_global.Unit._errNce = false;
            tipi_global.Unit._errEnrg = false;
            tipi_global.Unit._errAgence = false;
            tipi_global.Unit._errDisp = false;
            tipi_global.Unit._errCptAdm = false;
            tipi_global.Unit._errRefnt = false;
            tipi_global.Unit._errDiagn = false;
            tipi_global.Unit._errEtab = false;
            tipi_global.Unit._errAdmis = false;
            tipi_global.Unit._errSorti = false;
            tipi_global.Unit._errKm = false;
            tipi_global.Unit._errMntKm = false;
            tipi_global.Unit._errAccid = false;
            tipi_global.Unit._errTotDem = false;
            tipi_global.Unit._errNam = false;
            tipi_global.Unit._errCam = false;
            tipi_global.Unit._errExpirCam = false;
            tipi_global.Unit._errNaiss = false;
            tipi_global.Unit._errSexe = false;
            tipi_global.Unit._errCodeP = false;
            tipi_global.Unit._errDateA = false;
            tipi_global.Unit._errPlageHre = false;
            tipi_global.Unit._errCodeA = false;
            tipi_global.Unit._errRole = false;
            tipi_global.Unit._errUnite = false;
            tipi_global.Unit._errMod = false;
            tipi_global.Unit._errMntA = false;
            tipi_global.Unit._errAnMois = false;
            tipi_global.Unit._errJr = false;
            tipi_global.Unit._errCodeAV = false;
            tipi_global.Unit._errNbre = false;
            tipi_global.Unit._errMntV = false;
            tipi_global.Unit._errCS = false;
            //Set Compteur Err Var
            Unit.nbErrAttes = 0;
            Unit.nbErrNce = 0;
            Unit.nbErrEnrg = 0;
            Unit.nbErrAgence = 0;
            Unit.nbErrDisp = 0;
            Unit.nbErrCptAdm = 0;
            Unit.nbErrRefnt = 0;
            Unit.nbErrDiagn = 0;
            Unit.nbErrEtab = 0;
            Unit.nbErrAdmis = 0;
            Unit.nbErrSorti = 0;
            Unit.nbErrKm = 0;
            Unit.nbErrMntKm = 0;
            Unit.nbErrAccid = 0;
            Unit.nbErrTotDem = 0;
            Unit.nbErrNam = 0;
            Unit.nbErrCam = 0;
            Unit.nbErrExpirCam = 0;
            Unit.nbErrNaiss = 0;
            Unit.nbErrSexe = 0;
            Unit.nbErrCodeP = 0;
            Unit.nbErrDateA = 0;
            Unit.nbErrPlageHre = 0;
            Unit.nbErrCodeA = 0;
            Unit.nbErrRole = 0;
            Unit.nbErrUnite = 0;
            Unit.nbErrMod = 0;
            Unit.nbErrMntA = 0;
            Unit.nbErrAnMois = 0;
            Unit.nbErrJr = 0;
            Unit.nbErrCodeAV = 0;
            Unit.nbErrNbre = 0;
            Unit.nbErrMntV = 0;
            Unit.nbErrCS = 0;
            try
            {
                // Any exception while reading returns false at once, leaving the list empty and
                // the status bar untouched.
                Fichier.LoadFromFile(PathFichier);
            }
            catch (Exception)
            {
                return false;
            }
            aValeurErrone = false;
            Result = true;
            IntWk = 0;
            // Loop bounds follow the Count - 1 / increment / do-while pattern. For 3 lines, nbLgn
            // goes 2 -> 3 and i takes 0, 1, 2. An empty file gives -1, so the body is skipped and
            // the no-error branch runs.
            nbLgn = Fichier.Count - 1;
            i = IntWk;
            if (nbLgn >= i)
            {
                nbLgn++;
                do
                {
                    // Each raw line goes through ValiderStr before it is checked.
                    RamStr = tipi_charFR.Unit.ValiderStr(Fichier.get_Strings(i));
                    // Counts every line read, blank or faulty ones included. This is the figure
                    // shown as the number of invoices.
                    NoFac++;
                    // nbErrTotInFic is passed by reference and only added to, so after the loop it
                    // is the error total for the whole file.
                    if (!RecordValide2(RamStr, ref Lot, ref Nce, ref Nam, ref Err, ref nbErrTotInFic, ref tipi_global.Unit._errLigneRamVide, ref tipi_global.Unit._errAttes, ref tipi_global.Unit._errNce, ref tipi_global.Unit._errEnrg, ref tipi_global.Unit._errAgence, ref tipi_global.Unit._errDisp, ref tipi_global.Unit._errCptAdm, ref tipi_global.Unit._errRefnt, ref tipi_global.Unit._errDiagn, ref tipi_global.Unit._errEtab, ref tipi_global.Unit._errAdmis, ref tipi_global.Unit._errSorti, ref tipi_global.Unit._errKm, ref tipi_global.Unit._errMntKm, ref tipi_global.Unit._errAccid, ref tipi_global.Unit._errTotDem, ref tipi_global.Unit._errNam, ref tipi_global.Unit._errCam, ref tipi_global.Unit._errExpirCam, ref tipi_global.Unit._errNaiss, ref tipi_global.Unit._errSexe, ref tipi_global.Unit._errCodeP, ref tipi_global.Unit._errDateA, ref tipi_global.Unit._errPlageHre, ref tipi_global.Unit._errCodeA, ref tipi_global.Unit._errRole, ref tipi_global.Unit._errUnite, ref tipi_global.Unit._errMod, ref tipi_global.Unit._errMntA, ref tipi_global.Unit._errAnMois, ref tipi_global.Unit._errJr, ref tipi_global.Unit._errCodeAV, ref tipi_global.Unit._errNbre, ref tipi_global.Unit._errMntV, ref tipi_global.Unit._errCS))
                    {
                        Result = false;
                        // A list entry is Lot, Nce, Nam and the message joined by single spaces.
                        // Nce starts as null, and C# concatenates null as an empty string.
                        ListBox.Items.Add((Lot + " " + Nce + " " + Nam + " " + Err));
                        nbLgnErr++;
                        // A postal-code error on its own does not mark the file as wrong when
                        // ParmCbCPvalide is on, nor does it clear what an earlier line set. The OR
                        // below leaves _errCodeP out, so it cannot override that. Because the flags
                        // are file-wide, the result reflects every line read so far, not only this one.
                        if (tipi_global.Unit._errCodeP)
                        {
                            // When _errCodeP is false, the else branch already sets aValeurErrone
                            // for any failing line. This includes lines that raise no flag at all,
                            // such as a bad CHN. The OR below only matters when _errCodeP is true.
                            if (!tipi_global.Unit.ParmCbCPvalide)
                                aValeurErrone = true;
                        }
                        else
                            aValeurErrone = true;
                        if (tipi_global.Unit._errLigneRamVide || tipi_global.Unit._errAttes || tipi_global.Unit._errNce || tipi_global.Unit._errEnrg
                            || tipi_global.Unit._errAgence || tipi_global.Unit._errDisp || tipi_global.Unit._errCptAdm || tipi_global.Unit._errRefnt
                            || tipi_global.Unit._errDiagn || tipi_global.Unit._errEtab || tipi_global.Unit._errAdmis || tipi_global.Unit._errSorti
                            || tipi_global.Unit._errKm || tipi_global.Unit._errMntKm || tipi_global.Unit._errAccid || tipi_global.Unit._errTotDem
                            || tipi_global.Unit._errNam || tipi_global.Unit._errCam || tipi_global.Unit._errExpirCam || tipi_global.Unit._errNaiss
                            || tipi_global.Unit._errSexe || tipi_global.Unit._errDateA || tipi_global.Unit._errPlageHre || tipi_global.Unit._errCodeA
                            || tipi_global.Unit._errRole || tipi_global.Unit._errUnite || tipi_global.Unit._errMod || tipi_global.Unit._errMntA
                            || tipi_global.Unit._errAnMois || tipi_global.Unit._errJr || tipi_global.Unit._errCodeAV || tipi_global.Unit._errNbre
                            || tipi_global.Unit._errMntV || tipi_global.Unit._errCS)
                            aValeurErrone = true;
                    }
                    // Advances to the next line. The loop stops when i equals the line count.
                    i++;
                } while (i != nbLgn);
            }
            // No failing line was found. The message uses Lot as RecordValide2 last left it, or
            // the caller's value if no non-blank line was read.
            if (nbLgnErr == 0)
            {
                ListBox.Items.Add(Lot + " " + " *** Aucune erreur détectée ***");
                StatusBarPanel1.Text = "Aucune erreur détectée";
                StatusBarPanel2.Text = "";
                StatusBarPanel3.Text = "";
            }
            else
            {
                // Example: 10 lines, 2 failing, with 3 and 1 errors. The panels then read 10, 2
                // and 4.
                StatusBarPanel1.Text = "Nombre de factures : " + Convert.ToString(NoFac);
                StatusBarPanel2.Text = "Nombre de factures erronées : " + Convert.ToString(nbLgnErr);
                StatusBarPanel3.Text = "Nombre d'erreurs totales : " + Convert.ToString(nbErrTotInFic);
            }
            //Log tout dans le fichier
            int tmpInt = 0;
            // Every list entry is logged, including the no-error message, using the same loop
            // pattern as above.
            nbLgn = ListBox.Items.Count - 1;
            i = tmpInt;
            if (nbLgn >= i)
            {
                nbLgn++;
                do
                {
                    try
                    {
                        tipi_global.Unit.LogValiderRam(ListBox.Items[i].ToString());
                    }
                    catch (Exception)
                    {
                        // A logging failure marks the result false but does not stop the remaining
                        // entries from being logged.
                        Result = false;
                    }
                    i++;
                } while (i != nbLgn);
            }
            // True only if the file loaded, every line passed and every log write succeeded.
            return Result;
        }

        /// <summary>
        /// Reports each raised category, with its counter, for one lot. It relies on the flags and
        /// counters left by the last ValiderRam. Nothing is reported when nbLgnErr is zero or
        /// negative, and the method always returns true. Failures that set no flag, such as CHN or
        /// an invalid lot or NCE, are not listed here.
        /// </summary>
        public bool NoterLesErreurs(int nbLgnErr, string Lot)
        {
            if (nbLgnErr > 0)
            {
                // The else belongs to the inner if. AfficherErr therefore runs only when _errCodeP
                // is true and ParmCbCPvalide is false. With ParmCbCPvalide on, the same count is
                // logged as a CORRECTION instead.
                if (tipi_global.Unit._errCodeP)
                    if (tipi_global.Unit.ParmCbCPvalide)
                        tipi_global.Unit.LogListe("CORRECTION", "LOT: " + Lot + "  Nb Err.: " + Convert.ToString(Unit.nbErrCodeP), "Code Postal");
                    else
                        tipi_global.Unit.AfficherErr(tipi_global.Unit._errCodeP, "ERR", Lot, Unit.nbErrCodeP, "Code Postal");
                // Blank lines are reported as an empty lot with no count, since no counter exists
                // for them.
                if (tipi_global.Unit._errLigneRamVide)
                    tipi_global.Unit.LogListe("VIDE", "Attention: Le lot " + Lot + " est vide!!", "DP_Acte");
                // Each remaining category follows one pattern: its flag, then the counter, lot and
                // label passed to AfficherErr.
                if (tipi_global.Unit._errAttes)
                    tipi_global.Unit.AfficherErr(tipi_global.Unit._errAttes, "ERR", Lot, Unit.nbErrAttes, "Attest");
                if (tipi_global.Unit._errNce)
                    tipi_global.Unit.AfficherErr(tipi_global.Unit._errNce, "ERR", Lot, Unit.nbErrNce, "Nce");
                if (tipi_global.Unit._errEnrg)
                    tipi_global.Unit.AfficherErr(tipi_global.Unit._errEnrg, "ERR", Lot, Unit.nbErrEnrg, "Enrg");
                if (tipi_global.Unit._errAgence)
                    tipi_global.Unit.AfficherErr(tipi_global.Unit._errAgence, "ERR", Lot, Unit.nbErrAgence, "Agence");
                if (tipi_global.Unit._errDisp)
                    tipi_global.Unit.AfficherErr(tipi_global.Unit._errDisp, "ERR", Lot, Unit.nbErrDisp, "Disp");
                if (tipi_global.Unit._errCptAdm)
                    tipi_global.Unit.AfficherErr(tipi_global.Unit._errCptAdm, "ERR", Lot, Unit.nbErrCptAdm, "CpteAdm");
                if (tipi_global.Unit._errRefnt)
                    tipi_global.Unit.AfficherErr(tipi_global.Unit._errRefnt, "ERR", Lot, Unit.nbErrRefnt, "Référant");
                if (tipi_global.Unit._errDiagn)
                    tipi_global.Unit.AfficherErr(tipi_global.Unit._errDiagn, "ERR", Lot, Unit.nbErrDiagn, "Diagn");
                if (tipi_global.Unit._errEtab)
                    tipi_global.Unit.AfficherErr(tipi_global.Unit._errEtab, "ERR", Lot, Unit.nbErrEtab, "Etab");
                if (tipi_global.Unit._errAdmis)
                    tipi_global.Unit.AfficherErr(tipi_global.Unit._errAdmis, "ERR", Lot, Unit.nbErrAdmis, "Admis");
                if (tipi_global.Unit._errSorti)
                    tipi_global.Unit.AfficherErr(tipi_global.Unit._errSorti, "ERR", Lot, Unit.nbErrSorti, "Sorti");
                if (tipi_global.Unit._errKm)
                    tipi_global.Unit.AfficherErr(tipi_global.Unit._errKm, "ERR", Lot, Unit.nbErrKm, "Km");
                if (tipi_global.Unit._errMntKm)
                    tipi_global.Unit.AfficherErr(tipi_global.Unit._errMntKm, "ERR", Lot, Unit.nbErrMntKm, "MntKm");
                if (tipi_global.Unit._errAccid)
                    tipi_global.Unit.AfficherErr(tipi_global.Unit._errAccid, "ERR", Lot, Unit.nbErrAccid, "Accid");
                if (tipi_global.Unit._errTotDem)
                    tipi_global.Unit.AfficherErr(tipi_global.Unit._errTotDem, "ERR", Lot, Unit.nbErrTotDem, "TotDem");
                if (tipi_global.Unit._errNam)
                    tipi_global.Unit.AfficherErr(tipi_global.Unit._errNam, "ERR", Lot, Unit.nbErrNam, "Nam");
                if (tipi_global.Unit._errCam)
                    tipi_global.Unit.AfficherErr(tipi_global.Unit._errCam, "ERR", Lot, Unit.nbErrCam, "Cam");
                if (tipi_global.Unit._errExpirCam)
                    tipi_global.Unit.AfficherErr(tipi_global.Unit._errExpirCam, "ERR", Lot, Unit.nbErrExpirCam, "ExpirCam");
                if (tipi_global.Unit._errNaiss)
                    tipi_global.Unit.AfficherErr(tipi_global.Unit._errNaiss, "ERR", Lot, Unit.nbErrNaiss, "Naiss");
                if (tipi_global.Unit._errSexe)
                    tipi_global.Unit.AfficherErr(tipi_global.Unit._errSexe, "ERR", Lot, Unit.nbErrSexe, "Sexe");
                if (tipi_global.Unit._errDateA)
                    tipi_global.Unit.AfficherErr(tipi_global.Unit._errDateA, "ERR", Lot, Unit.nbErrDateA, "DateActe");
                if (tipi_global.Unit._errPlageHre)
                    tipi_global.Unit.AfficherErr(tipi_global.Unit._errPlageHre, "ERR", Lot, Unit.nbErrPlageHre, "PlageHre");
                if (tipi_global.Unit._errCodeA)
                    tipi_global.Unit.AfficherErr(tipi_global.Unit._errCodeA, "ERR", Lot, Unit.nbErrCodeA, "CodeA");
                if (tipi_global.Unit._errRole)
                    tipi_global.Unit.AfficherErr(tipi_global.Unit._errRole, "ERR", Lot, Unit.nbErrRole, "Role");
                if (tipi_global.Unit._errUnite)
                    tipi_global.Unit.AfficherErr(tipi_global.Unit._errUnite, "ERR", Lot, Unit.nbErrUnite, "Unité");
                if (tipi_global.Unit._errMod)
                    tipi_global.Unit.AfficherErr(tipi_global.Unit._errMod, "ERR", Lot, Unit.nbErrMod, "Modif");
                if (tipi_global.Unit._errMntA)
                    tipi_global.Unit.AfficherErr(tipi_global.Unit._errMntA, "ERR", Lot, Unit.nbErrMntA, "MntA");
                if (tipi_global.Unit._errAnMois)
                    tipi_global.Unit.AfficherErr(tipi_global.Unit._errAnMois, "ERR", Lot, Unit.nbErrAnMois, "AnMois");
                if (tipi_global.Unit._errJr)
                    tipi_global.Unit.AfficherErr(tipi_global.Unit._errJr, "ERR", Lot, Unit.nbErrJr, "NbJrs");
                if (tipi_global.Unit._errCodeAV)
                    tipi_global.Unit.AfficherErr(tipi_global.Unit._errCodeAV, "ERR", Lot, Unit.nbErrCodeAV, "CodeV");
                if (tipi_global.Unit._errNbre)
                    tipi_global.Unit.AfficherErr(tipi_global.Unit._errNbre, "ERR", Lot, Unit.nbErrNbre, "Nbre");
                if (tipi_global.Unit._errMntV)
                    tipi_global.Unit.AfficherErr(tipi_global.Unit._errMntV, "ERR", Lot, Unit.nbErrMntV, "MntV");
                if (tipi_global.Unit._errCS)
                    tipi_global.Unit.AfficherErr(tipi_global.Unit._errCS, "ERR", Lot, Unit.nbErrCS, "CS");
            }
            // Reaching here does not mean any report was written.
            return true;
        }

        /// <summary>
        /// Builds the controls and wires the event handlers in InitializeComponent.
        /// </summary>
        public TFormValiderRam()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Releases the component container, then lets the base form release the rest.
        /// </summary>
        protected override void Dispose(bool Disposing)
        {
            if (Disposing && components != null)
                components.Dispose();
            base.Dispose(Disposing);
        }

        /// <summary>
        /// Designer layout code. It also hooks PrintPage, both button clicks, Closing, KeyPress,
        /// Load and TextChanged. KeyPreview is set so the form sees keys before the focused control
        /// does, which the Escape handler needs.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TFormValiderRam));
            Label1 = new Label();
            TextBoxRam = new TextBox();
            ListBox = new ListBox();
            StatusBar = new StatusBar();
            StatusBarPanel1 = new StatusBarPanel();
            StatusBarPanel2 = new StatusBarPanel();
            StatusBarPanel3 = new StatusBarPanel();
            OpenFileDialog = new OpenFileDialog();
            ImageListValiderRam = new ImageList(components);
            Label2 = new Label();
            PrintDocument1 = new PrintDocument();
            PrintDialog1 = new PrintDialog();
            ButtonOuvrir = new Button();
            ButtonImprimer = new Button();
            StatusBarPanel1.BeginInit();
            StatusBarPanel2.BeginInit();
            StatusBarPanel3.BeginInit();
            SuspendLayout();
            Label1.Font = new System.Drawing.Font("Tahoma", 9f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            Label1.Location = new System.Drawing.Point(8, 80);
            Label1.Name = "Label1";
            Label1.Size = new System.Drawing.Size(312, 16);
            Label1.TabIndex = 1;
            Label1.Text = "Lot              NCE           NAM                   Erreur";
            TextBoxRam.Font = new System.Drawing.Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            TextBoxRam.Location = new System.Drawing.Point(280, 28);
            TextBoxRam.Name = "TextBoxRam";
            TextBoxRam.ReadOnly = true;
            TextBoxRam.Size = new System.Drawing.Size(240, 21);
            TextBoxRam.TabIndex = 3;
            TextBoxRam.Text = "";
            ListBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            ListBox.Font = new System.Drawing.Font("Courier New", 9f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            ListBox.ItemHeight = 15;
            ListBox.Location = new System.Drawing.Point(8, 104);
            ListBox.Name = "ListBox";
            ListBox.ScrollAlwaysVisible = true;
            ListBox.Size = new System.Drawing.Size(536, 274);
            ListBox.TabIndex = 4;
            StatusBar.Font = new System.Drawing.Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            StatusBar.Location = new System.Drawing.Point(0, 388);
            StatusBar.Name = "StatusBar";
            System.Windows.Forms.StatusBar.StatusBarPanelCollection panels = StatusBar.Panels;
            StatusBarPanel[] panneaux = new StatusBarPanel[3];
            panneaux[0] = StatusBarPanel1;
            panneaux[1] = StatusBarPanel2;
            panneaux[2] = StatusBarPanel3;
            panels.AddRange(panneaux);
            StatusBar.ShowPanels = true;
            StatusBar.Size = new System.Drawing.Size(552, 18);
            StatusBar.SizingGrip = false;
            StatusBar.TabIndex = 5;
            StatusBar.Text = "00000";
            StatusBarPanel1.Width = 180;
            StatusBarPanel2.Width = 185;
            StatusBarPanel3.Width = 180;
            OpenFileDialog.DefaultExt = "*.ram";
            OpenFileDialog.Filter = "*.ram|*.ram";
            ImageListValiderRam.ColorDepth = ColorDepth.Depth24Bit;
            ImageListValiderRam.ImageSize = new System.Drawing.Size(32, 32);
            ImageListValiderRam.ImageStream =
                (resources.GetObject("ImageListValiderRam.ImageStream") as ImageListStreamer);
            ImageListValiderRam.TransparentColor = System.Drawing.Color.Transparent;
            Label2.Font = new System.Drawing.Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            Label2.Location = new System.Drawing.Point(192, 32);
            Label2.Name = "Label2";
            Label2.Size = new System.Drawing.Size(88, 23);
            Label2.TabIndex = 9;
            Label2.Text = "Nom du fichier : ";
            PrintDocument1.PrintPage += PrintDocument1_PrintPage;
            PrintDialog1.Document = PrintDocument1;
            ButtonOuvrir.Font = new System.Drawing.Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            ButtonOuvrir.Image = (resources.GetObject("ButtonOuvrir.Image") as System.Drawing.Image);
            ButtonOuvrir.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            ButtonOuvrir.Location = new System.Drawing.Point(8, 8);
            ButtonOuvrir.Name = "ButtonOuvrir";
            ButtonOuvrir.Size = new System.Drawing.Size(72, 56);
            ButtonOuvrir.TabIndex = 10;
            ButtonOuvrir.Text = "Ouvrir";
            ButtonOuvrir.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            ButtonOuvrir.Click += ButtonOuvrir_Click;
            ButtonImprimer.Font = new System.Drawing.Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            ButtonImprimer.Image = (resources.GetObject("ButtonImprimer.Image") as System.Drawing.Image);
            ButtonImprimer.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            ButtonImprimer.Location = new System.Drawing.Point(88, 8);
            ButtonImprimer.Name = "ButtonImprimer";
            ButtonImprimer.Size = new System.Drawing.Size(72, 56);
            ButtonImprimer.TabIndex = 11;
            ButtonImprimer.Text = "Imprimer";
            ButtonImprimer.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            ButtonImprimer.Click += ToolButtonImpimer_Click;
            AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            BackColor = System.Drawing.SystemColors.Control;
            ClientSize = new System.Drawing.Size(552, 406);
            Controls.Add(ButtonImprimer);
            Controls.Add(ButtonOuvrir);
            Controls.Add(Label2);
            Controls.Add(StatusBar);
            Controls.Add(ListBox);
            Controls.Add(TextBoxRam);
            Controls.Add(Label1);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Icon = (resources.GetObject("$this.Icon") as System.Drawing.Icon);
            KeyPreview = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "TFormValiderRam";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Validation de fichiers RAM";
            Closing += FormValiderRam_Closing;
            KeyPress += FormValiderRam_KeyPress;
            Load += FormValiderRam_Load;
            TextChanged += FormValiderRam_TextChanged;
            StatusBarPanel1.EndInit();
            StatusBarPanel2.EndInit();
            StatusBarPanel3.EndInit();
            ResumeLayout(false);
        }

        /// <summary>
        /// The first status panel takes the width the other two leave. With the designer sizes that
        /// is 552 - 185 - 180 = 187. When no file name was set before loading, the list shows the
        /// .SAL errors for ParmDirRalnevo and FichierSal.
        /// </summary>
        private void FormValiderRam_Load(object sender, EventArgs e)
        {
            StatusBarPanel1.Width = StatusBar.Width - StatusBarPanel2.Width - StatusBarPanel3.Width;
            // The open dialog starts in ParmDirRalnevo whenever the form loads.
            OpenFileDialog.InitialDirectory = tipi_global.Unit.ParmDirRalnevo;
            if (apl(TextBoxRam.Text, string.Empty) == 0)
            {
                TextBoxRam.Text = tipi_global.Unit.ParmDirRalnevo + "\\" + tipi_ValiderSal.Unit.FichierSal;
                // AjouterErrDansListBox frees the shared .SAL error list after copying it. That
                // list has to be rebuilt by ValiderSal before it can be read again.
                AjouterErrDansListBox();
            }
        }

        /// <summary>
        /// Checks one fixed-width line; positions are zero-based. Outside server mode the furthest
        /// field read ends at 422 (TOT_DEM, 416 + 6). In server mode it ends at 648 (ACCID, 642 +
        /// 6). A shorter line, such as one whose trailing blanks were stripped, is padded with
        /// blanks to that length. NbErrDsRecord is only
        /// added to, never reset, so callers pass a running total. Returns false if any check
        /// fails.
        /// </summary>
        internal bool RecordValide2(string LigneRam, ref string Lot, ref string Nce, ref string Nam, ref string MessageErr, ref int NbErrDsRecord, ref bool errLigneRamVide, ref bool errAttes, ref bool errNce, ref bool errEnrg, ref bool errAgence, ref bool errDisp, ref bool errCptAdm, ref bool errRefnt, ref bool errDiagn, ref bool errEtab, ref bool errAdmis, ref bool errSorti, ref bool errKm, ref bool errMntKm, ref bool errAccid, ref bool errTotDem, ref bool errNam, ref bool errCam, ref bool errExpirCam, ref bool errNaiss, ref bool errSexe, ref bool errCodeP, ref bool errDateA, ref bool errPlageHre, ref bool errCodeA, ref bool errRole, ref bool errUnite, ref bool errMod, ref bool errMntA, ref bool errAnMois, ref bool errJr, ref bool errCodeAV, ref bool errNbre, ref bool errMntV, ref bool errCS)
        {
            string AgenceStr = default(string), AgeLocas = default(string);
            int i;
            // Starts true and is only lowered. Several failures in one line each add to
            // NbErrDsRecord but still return a single false.
            bool Result = true;
            // MessageErr and Nam are reset on each call, but Lot and Nce are not. A blank line or
            // an early return keeps the previous line's values in them.
            MessageErr = "";
            Nam = "";
            bool isServeur;
            // isServeur is false when apl of the second command-line argument against "SERVEUR"
            // returns 0, and true otherwise. It gates every server-only block below.
            if (apl(ParamStr(2), "SERVEUR") == 0)
                isServeur = false;
            else
                isServeur = true;
            //On detecte les erreurs
            //Verifie que la ligne n'est pas vide
            if (apl(LigneRam.Trim(), "") == 0)
            {
                // A blank line returns before Lot and Nce are read, so the list entry shows the
                // previous line's lot and NCE.
                Result = false;
                MessageErr = "Ligne vide";
                errLigneRamVide = true;
                NbErrDsRecord++;
                return Result;
            }
            LigneRam = LigneRam.PadRight(648);
            // Lot is the 7 characters at positions 10 to 16. Padding to 648 characters guarantees
            // this and every later Substring stays in range.
            Lot = LigneRam.Substring(10, 7);
            //Verif ATTES (obligatoire)
            if (apl(Lot.Trim(), string.Empty) == 0)
            {
                // A blank lot is counted and checking goes on. A lot failing AttesValide ends the
                // line early with no flag or counter set, so it appears only in the list and in
                // the total.
                MessageErr = "No lot est vide.";
                errAttes = true;
                Unit.nbErrAttes++;
                NbErrDsRecord++;
                Result = false;
            }
            else if (!AttesValide(Lot))
            {
                // An early return skips every field after the lot, so a line with an invalid lot
                // gets exactly one error counted.
                Result = false;
                MessageErr = "Err: Attes Invalide (" + Lot + ")";
                NbErrDsRecord++;
                return Result;
            }
            //Verif NCE (obligatoire)
            Nce = LigneRam.Substring(18, 4);

            // NCE is the 4 characters at 18 to 21. A blank NCE is counted and checking goes on,
            // but an invalid one ends the line just like an invalid lot does.
            if (apl(Nce.Trim(), string.Empty) == 0)
            {
                Result = false;
                // This assigns rather than appends, so when both lot and NCE are blank only the
                // NCE message is kept.
                MessageErr = "No Nce est vide.";
                errNce = true;
                Unit.nbErrNce++;
                NbErrDsRecord++;
            }
            else
                if (!NceValide(Nce))
            {
                Result = false;
                MessageErr = "Err: Nce Invalide (" + Nce + ")";
                NbErrDsRecord++;
                return Result;
            }
            //Verif CHN (obligatoire))
            if (!ChnValide(LigneRam.Substring(0, 2), "04"))
            {
                // CHN must pass ChnValide against "04". It has no flag or category counter, so it
                // shows only in the message and the line total.
                MessageErr = MessageErr + " Err: CHN (" + LigneRam.Substring(0, 2) + ")";
                NbErrDsRecord++;
                Result = false;
            }
            //Verif ENRG (obligatoire))
            if (!EnrgValide(LigneRam.Substring(2, 1)))
            {
                // ENRG is the single character at position 2.
                MessageErr = MessageErr + " Err: ENRG (" + LigneRam.Substring(2, 1) + ")";
                errEnrg = true;
                Unit.nbErrEnrg++;
                NbErrDsRecord++;
                Result = false;
            }
            //Verif Agence (obligatoire)
            try
            {
                // The agency is the 5 characters at 5 to 9. The catch counts any exception raised
                // inside this block as one agency error.
                AgenceStr = LigneRam.Substring(5, 5);
                if (!EstUneAgence(AgenceStr))
                {
                    MessageErr = MessageErr + " Err: TRNSM (" + AgenceStr + ")";
                    errAgence = true;
                    Unit.nbErrAgence++;
                    NbErrDsRecord++;
                    Result = false;
                }
                // AgeLocas is "16034" when ParmCbAlacte is set, otherwise "18039" when ParmRbDent
                // is set, and otherwise stays null.
                if (tipi_global.Unit.ParmCbAlacte)
                    AgeLocas = "16034";
                else if (tipi_global.Unit.ParmRbDent)
                    AgeLocas = "18039";
                // This second agency check fails only when the agency differs from
                // ParmNoIntervenant and ParmNoIntervenant also differs from AgeLocas, each tested
                // with apl. A line failing both agency checks gets two agency errors and TRNSM
                // twice in its message.
                if (apl(AgenceStr, tipi_global.Unit.ParmNoIntervenant) != 0 && (apl(tipi_global.Unit.ParmNoIntervenant, AgeLocas) != 0))
                {
                    MessageErr = MessageErr + " Err: TRNSM (" + AgenceStr + ")";
                    errAgence = true;
                    Unit.nbErrAgence++;
                    NbErrDsRecord++;
                    Result = false;
                }
            }
            catch (Exception)
            {
                MessageErr = MessageErr + " Err: TRNSM (" + AgenceStr + ")";

                errAgence = true;
                Unit.nbErrAgence++;
                NbErrDsRecord++;
                Result = false;
            }
            //Verif no licence
            if (!EstUneLicence(LigneRam.Substring(165, 6)))
            {
                // The licence field, the 6 characters at 165 to 170, is mandatory and checked in
                // both modes.
                MessageErr = MessageErr + " Err: DISP (" + LigneRam.Substring(165, 6) + ")";
                errDisp = true;
                Unit.nbErrDisp++;
                NbErrDsRecord++;
                Result = false;
            }
            //Verif CPTE_ADMN (optionnel)
            if (apl(Trim(LigneRam.Substring(172, 4)), "") != 0)
            {
                // Optional fields are checked only when they are non-blank. A blank optional field
                // never counts as an error.
                if (!ChampValide(LigneRam.Substring(172, 4), 4, 4, false))
                {
                    MessageErr = MessageErr + " Err: CPTE_ADMN (" + LigneRam.Substring(172, 4) + ")";
                    NbErrDsRecord++;
                    errCptAdm = true;
                    Unit.nbErrCptAdm++;
                    Result = false;
                }
            }
            //Verif REFNT (optionnel)
            if (apl(Trim(LigneRam.Substring(177, 6)), "") != 0)
            {
                // The REFNT field, 177 to 182, must pass EstUnReferant when filled.
                if (!EstUnReferant(LigneRam.Substring(177, 6)))
                {
                    MessageErr = MessageErr + " Err: REFNT (" + LigneRam.Substring(177, 6) + ")";
                    NbErrDsRecord++;
                    errRefnt = true;
                    Unit.nbErrRefnt++;
                    Result = false;
                }
            }
            // Server-only block covering 184 to 212 and the ACCID field at 642 to 647.
            if (isServeur)
            {
                string Diagn = LigneRam.Substring(184, 4);
                //Verif DIAGN (optionnel)
                if (apl(Trim(Diagn), "") != 0)
                {
                    // A filled DIAGN field, 184 to 187, is checked by DiagnosticValide in
                    // tipi_global rather than by a local helper.
                    if (!tipi_global.Unit.DiagnosticValide(Diagn))
                    {
                        MessageErr = MessageErr + " Err: DIAGN (" + LigneRam.Substring(184, 4) + ")";
                        NbErrDsRecord++;
                        errDiagn = true;
                        Unit.nbErrDiagn++;
                        Result = false;
                    }
                }
                //Verif ETAB (optionnel)
                if (apl(LigneRam.Substring(188, 5), "00000") != 0)
                {
                    // ETAB is tested against "00000" instead of blanks, so the blank test used by
                    // the other fields does not apply here.
                    if (!ChampValide(LigneRam.Substring(188, 5), 5, 5, false))
                    {
                        MessageErr = MessageErr + " Err: ETAB (" + LigneRam.Substring(188, 5) + ")";
                        NbErrDsRecord++;
                        Result = false;
                        errEtab = true;
                        Unit.nbErrEtab++;
                    }
                }
                //Verif Admis (optionnel)
                if (apl(Trim(LigneRam.Substring(193, 6)), "") != 0)
                {
                    if (!ChampValide(LigneRam.Substring(193, 6), 6, 6, false))
                    {
                        MessageErr = MessageErr + " Err: ADMIS (" + LigneRam.Substring(193, 6) + ")";
                        NbErrDsRecord++;
                        Result = false;
                        errAdmis = true;
                        Unit.nbErrAdmis++;
                    }
                }
                //Verif Sorti (optionnel)
                if (apl(Trim(LigneRam.Substring(199, 6)), "") != 0)
                {
                    if (!ChampValide(LigneRam.Substring(199, 6), 6, 6, false))
                    {
                        MessageErr = MessageErr + " Err: SORTI (" + LigneRam.Substring(199, 6) + ")";
                        NbErrDsRecord++;
                        Result = false;
                        errSorti = true;
                        Unit.nbErrSorti++;
                    }
                }
                //Verif Km (optionnel)
                if (apl(Trim(LigneRam.Substring(205, 3)), "") != 0)
                {
                    if (!ChampValide(LigneRam.Substring(205, 3), 3, 3, false))
                    {
                        MessageErr = MessageErr + " Err: KM (" + LigneRam.Substring(205, 3) + ")";
                        NbErrDsRecord++;
                        Result = false;
                        errKm = true;
                        Unit.nbErrKm++;
                    }
                }
                //Verif Mnt Km (optionnel)
                if (apl(Trim(LigneRam.Substring(208, 5)), "") != 0)
                {
                    if (!ChampValide(LigneRam.Substring(208, 5), 5, 5, false))
                    {
                        MessageErr = MessageErr + " Err: MNT_KM (" + LigneRam.Substring(208, 5) + ")";
                        NbErrDsRecord++;
                        Result = false;
                        errMntKm = true;
                        Unit.nbErrMntKm++;
                    }
                }
                //Verif Accid (optionnel)
                if (apl(Trim(LigneRam.Substring(642, 6)), "") != 0)
                {
                    if (!ChampValide(LigneRam.Substring(642, 6), 6, 6, false))
                    {
                        MessageErr = MessageErr + " Err: ACCID (" + LigneRam.Substring(642, 6) + ")";
                        NbErrDsRecord++;
                        Result = false;
                        errAccid = true;
                        Unit.nbErrAccid++;
                    }
                }
            }
            //Verif TOT_DEM (optionnel)
            if (apl(Trim(LigneRam.Substring(416, 6)), "") != 0)
            {
                // TOT_DEM, 416 to 421, is checked in both modes. It is the only field here whose
                // ChampValide call passes true as the last argument.
                if (!ChampValide(LigneRam.Substring(416, 6), 6, 6, true))
                {
                    MessageErr = MessageErr + " Err: TOT_DEM (" + LigneRam.Substring(416, 6) + ")";
                    NbErrDsRecord++;
                    Result = false;
                    errTotDem = true;
                    Unit.nbErrTotDem++;
                }
            }
            //Verif Nam (obligatoire)
            Nam = Trim(LigneRam.Substring(22, 12));
            // When the NAM field, 22 to 33, is blank, the displayed name falls back to the field
            // at 54 then the field at 34, joined by a comma. For example "A" and "B" give "A,B".
            // No error is counted for a blank NAM.
            if (apl(Nam, string.Empty) == 0)
                Nam = Trim(LigneRam.Substring(54, 20)) + "," + Trim(LigneRam.Substring(34, 20));
            if (apl(Trim(LigneRam.Substring(22, 12)), "") != 0)
            {
                // A filled NAM that fails EstUnNam is counted and also replaced by the same name
                // fallback for display.
                if (!EstUnNam(LigneRam.Substring(22, 12)))
                {
                    MessageErr = MessageErr + " Err: NAM (" + LigneRam.Substring(22, 12) + ")";
                    NbErrDsRecord++;
                    errNam = true;
                    Unit.nbErrNam++;
                    Result = false;
                    Nam = Trim(LigneRam.Substring(54, 20)) + "," + Trim(LigneRam.Substring(34, 20));
                }
            }
            // Server-only cardholder fields: SEQ_CAM 84 to 85, EXPIR_CAM 86 to 89, DATE_NAISS 90
            // to 97 and SEXE 98.
            if (isServeur)
            {
                //Verif SEQ_CAM (optionnel)
                if (apl(Trim(LigneRam.Substring(84, 2)), "") != 0)
                {
                    if (!ChampValide(LigneRam.Substring(84, 2), 2, 2, false))
                    {
                        MessageErr = MessageErr + " Err: SEQ_CAM (" + LigneRam.Substring(84, 2) + ")";
                        NbErrDsRecord++;
                        errCam = true;
                        Unit.nbErrCam++;
                        Result = false;
                    }
                }
                //Verif EXPIR_CAM (optionnel)
                if (apl(Trim(LigneRam.Substring(86, 4)), "") != 0)
                {
                    if (!ChampValide(LigneRam.Substring(86, 4), 4, 4, false))
                    {
                        MessageErr = MessageErr + " Err: EXPIR_CAM (" + LigneRam.Substring(86, 4) + ")";
                        NbErrDsRecord++;
                        Result = false;
                        errExpirCam = true;
                        Unit.nbErrExpirCam++;
                    }
                }
                //Verif DATE_NAISS (optionnel)
                if (apl(Trim(LigneRam.Substring(90, 8)), "") != 0)
                {
                    if (!ChampValide(LigneRam.Substring(90, 8), 8, 8, false))
                    {
                        MessageErr = MessageErr + " Err: DATE_NAISS (" + LigneRam.Substring(90, 8) + ")";
                        NbErrDsRecord++;
                        Result = false;
                        errNaiss = true;
                        Unit.nbErrNaiss++;
                    }
                }
                //Verif SEXE (Optionnel)
                if (apl(Trim(LigneRam.Substring(98, 1)), "") != 0)
                {
                    if (!EstUnSexe(LigneRam.Substring(98, 1)))
                    {
                        MessageErr = MessageErr + " Err: SEXE (" + LigneRam.Substring(98, 1) + ")";
                        NbErrDsRecord++;
                        Result = false;
                        errSexe = true;
                        Unit.nbErrSexe++;
                    }
                }
            }
            //Verif CODE_POSTAL
            if (apl(Trim(LigneRam.Substring(159, 6)), "") != 0)
            {
                // CODE_POSTAL, 159 to 164, is checked in both modes. Its flag gets special
                // handling in ValiderRam and NoterLesErreurs.
                if (!EstUnCodePostal(LigneRam.Substring(159, 6)))
                {
                    MessageErr = MessageErr + " Err: CODE_POSTAL (" + LigneRam.Substring(159, 6) + ")";
                    NbErrDsRecord++;
                    errCodeP = true;
                    Unit.nbErrCodeP++;
                    Result = false;
                }
            }
            // Three act blocks of 25 characters start at 240, 265 and 290. Each block holds date
            // +0..5, hour range +6, code +7..11, role +12, modifier +13..15, unit +16..18 and
            // amount +19..24. For i = 1, for example, the code sits at 272 to 276.
            if (isServeur)
            {
                //Verif DATE_ACTE (optionnel)
                i = 0;
                do
                {
                    if (apl(Trim(LigneRam.Substring(240 + 25 * i, 6)), "") != 0)
                    {
                        if (!ChampValide(LigneRam.Substring(240 + 25 * i, 6), 6, 6, false))
                        {
                            MessageErr = MessageErr + " Err: DATE_ACTE (" + LigneRam.Substring(240 + 25 * i, 6) + ")";
                            NbErrDsRecord++;
                            Result = false;
                            errDateA = true;
                            Unit.nbErrDateA++;
                        }
                    }
                    // The rest of a block is checked only when its date is filled. A block with a
                    // blank date is skipped, including its otherwise mandatory code and role.
                    if (apl(Trim(LigneRam.Substring(240 + 25 * i, 6)), "") != 0)
                    {
                        //Verif PLAGE_HRE_ACTE
                        if (apl(Trim(LigneRam.Substring(246 + 25 * i, 1)), "") != 0)
                        {
                            // An hour-range value of "0" is skipped before EstUnPlage is called.
                            if (apl(LigneRam.Substring(246 + 25 * i, 1), "0") != 0)
                            {
                                if (!EstUnPlage(LigneRam.Substring(246 + 25 * i, 1)))
                                {
                                    MessageErr = MessageErr + " Err: PLAGE_HRE (" + LigneRam.Substring(246 + 25 * i, 1) + ")";
                                    NbErrDsRecord++;
                                    Result = false;
                                    errPlageHre = true;
                                    Unit.nbErrPlageHre++;
                                }
                            }
                        }
                        //Verif CODE_ACTE (obligatoire)
                        if (apl(Trim(LigneRam.Substring(247 + 25 * i, 5)), "") == 0 || !ChampValide(LigneRam.Substring(247 + 25 * i, 5), 5, 5, false))
                        {
                            // The act code is mandatory within a dated block: a blank code counts
                            // as an error just like one failing ChampValide.
                            MessageErr = MessageErr + " Err: CODE_ACTE (" + LigneRam.Substring(247 + 25 * i, 5) + ")";
                            NbErrDsRecord++;

                            Result = false;
                            errCodeA = true;
                            Unit.nbErrCodeA++;
                        }
                        //Verif ROLE (obligatoire)
                        if (apl(Trim(LigneRam.Substring(252 + 25 * i, 1)), "") == 0 || !ChampValide(LigneRam.Substring(252 + 25 * i, 1), 1, 1, false))
                        {
                            // The role, one character at +12, follows the same blank-or-invalid
                            // rule as the act code.
                            MessageErr = MessageErr + " Err: ROLE (" + LigneRam.Substring(252 + 25 * i, 1) + ")";
                            NbErrDsRecord++;

                            Result = false;
                            errRole = true;
                            Unit.nbErrRole++;
                        }
                        //Verif Unité (optionnel)
                        if (apl(Trim(LigneRam.Substring(256 + 25 * i, 3)), "") != 0)
                        {
                            if (!ChampValide(LigneRam.Substring(256 + 25 * i, 3), 3, 3, false))
                            {
                                MessageErr = MessageErr + " Err: UNITÉ (" + LigneRam.Substring(256 + 25 * i, 3) + ")";
                                NbErrDsRecord++;

                                Result = false;
                                errUnite = true;
                                Unit.nbErrUnite++;
                            }
                        }
                        //Verif Mode (optionnel)
                        if (apl(Trim(LigneRam.Substring(253 + 25 * i, 3)), string.Empty) != 0)
                        {
                            // A modifier of "000" is skipped, as is a blank one.
                            if (apl(LigneRam.Substring(253 + 25 * i, 3), "000") != 0)
                            {
                                if (!ModifValide(LigneRam.Substring(253 + 25 * i, 3)))
                                {
                                    MessageErr = MessageErr + " Err: MODIF (" + LigneRam.Substring(253 + 25 * i, 3) + ")";
                                    NbErrDsRecord++;

                                    Result = false;
                                    errMod = true;
                                    Unit.nbErrMod++;
                                }
                            }
                        }
                        //Verif MNT_A
                        if (apl(Trim(LigneRam.Substring(259 + 25 * i, 6)), "") != 0)
                        {
                            // An amount of "000000" is skipped before ChampValide.
                            if (apl(LigneRam.Substring(259 + 25 * i, 6), "000000") != 0)
                            {
                                if (!ChampValide(LigneRam.Substring(259 + 25 * i, 6), 6, 6, false))
                                {
                                    MessageErr = MessageErr + " Err: MNT_A (" + LigneRam.Substring(259 + 25 * i, 6) + ")";
                                    NbErrDsRecord++;

                                    Result = false;
                                    errMntA = true;
                                    Unit.nbErrMntA++;
                                }
                            }
                        }
                        //Verif CS : un code d'acte 09990 sans montant exige un 'N'
                        if (apl(Trim(LigneRam.Substring(259 + 25 * i, 6)), "") == 0)
                        {
                            // Only when the amount is blank and the act code trims to "09990" do
                            // the 5 characters at 637 have to satisfy ALettre with "N".
                            if (apl(Trim(LigneRam.Substring(247 + 25 * i, 5)), "09990") == 0)
                            {
                                if (!tipi_global.Unit.ALettre("N", Trim(LigneRam.Substring(637, 5))))
                                {
                                    // The message quotes 7 characters from 637, which is wider
                                    // than the 5 characters that were tested.
                                    MessageErr = MessageErr + " Err: CS (" + Trim(LigneRam.Substring(637, 7)) + ") CodeA = 09990, CS doit contenir un 'N' ";
                                    NbErrDsRecord++;

                                    Result = false;
                                    errCS = true;
                                    Unit.nbErrCS++;
                                }
                            }
                        }
                    }
                    i++;
                }
                while (i != 3);
                //VERIF VERSIONS MEDICALES (SERVEUR)
                i = 0;
                // Three medical-version blocks of 31 characters start at 323, 354 and 385. Each
                // block holds year-month +0..3, days +4..17, code +19..23, count +24..25 and
                // amount +26..30. The third block ends at 415, just before TOT_DEM.
                do
                {
                    //Verif AN_MOIS (Optionnel)
                    if (apl(Trim(LigneRam.Substring(323 + 31 * i, 4)), "") != 0)
                    {
                        if (!ChampValide(LigneRam.Substring(323 + 31 * i, 4), 4, 4, false))
                        {
                            MessageErr = MessageErr + " Err: AN_MOIS (" + LigneRam.Substring(323 + 31 * i, 4) + ")";
                            NbErrDsRecord++;

                            Result = false;
                            errAnMois = true;
                            Unit.nbErrAnMois++;
                        }
                    }
                    //Verif la zone AN_MOIS de optionnelle devienne obligatoire si les champs suivants sont remplis
                    if (apl(Trim(LigneRam.Substring(323 + 31 * i, 4)), "") != 0)
                    {
                        //Verif Jours (obligatoire)
                        if (apl(Trim(LigneRam.Substring(327 + 31 * i, 14)), "") != 0)
                            if (apl(LigneRam.Substring(327 + 31 * i, 14), "00000000000000") == 0 || !ChampValide(LigneRam.Substring(327 + 31 * i, 14), 14, 14, false))
                            {
                                // A filled days field counts as an error when it is all zeros as
                                // well as when it fails ChampValide.
                                MessageErr = MessageErr + " Err: JOUR (" + LigneRam.Substring(327 + 31 * i, 14) + ")";
                                NbErrDsRecord++;

                                Result = false;
                                errJr = true;
                                Unit.nbErrJr++;
                            }
                        //Verif Code_V (obligatoire)
                        if (apl(Trim(LigneRam.Substring(342 + 31 * i, 5)), "") == 0 || !ChampValide(LigneRam.Substring(342 + 31 * i, 5), 5, 5, false))
                        {
                            // The version code is mandatory once AN_MOIS is filled: a blank code
                            // counts as an error just like an invalid one.
                            MessageErr = MessageErr + " Err: CODE_V(" + LigneRam.Substring(342 + 31 * i, 5) + ")";
                            NbErrDsRecord++;

                            Result = false;
                            errCodeAV = true;
                            Unit.nbErrCodeAV++;
                        }
                        //Verifier Nbre (optionnel)
                        if (apl(Trim(LigneRam.Substring(347 + 31 * i, 2)), "") != 0 && apl(LigneRam.Substring(347 + 31 * i, 2), "00") != 0)
                            if (!ChampValide(LigneRam.Substring(347 + 31 * i, 2), 2, 2, false))
                            {
                                // The count is checked only when it is neither blank nor "00".
                                MessageErr = MessageErr + " Err: NBRE (" + LigneRam.Substring(347 + 31 * i, 2) + ")";
                                NbErrDsRecord++;

                                Result = false;
                                errNbre = true;
                                Unit.nbErrNbre++;
                            }
                        //Verif Montant (optionnel)
                        if (apl(Trim(LigneRam.Substring(349 + 31 * i, 5)), "") != 0)
                            if (apl(LigneRam.Substring(349 + 31 * i, 5), "00000") != 0)
                                if (!ChampValide(LigneRam.Substring(349 + 31 * i, 5), 5, 5, false))
                                {
                                    // The amount is checked only when it is neither blank nor
                                    // "00000".
                                    MessageErr = MessageErr + " Err: MNT_V (" + LigneRam.Substring(349 + 31 * i, 5) + ")";
                                    NbErrDsRecord++;

                                    Result = false;
                                    errMntV = true;
                                    Unit.nbErrMntV++;
                                }
                    }
                    i++;
                }
                while (i != 3);
            }

            // False if any check above failed, including failures that set no flag.
            return Result;
        }

        /// <summary>
        /// Replaces the list contents with the .SAL error list, using the same loop bounds as
        /// ValiderRam. It then calls Free on that shared list, so a second call needs the list to
        /// be filled again first.
        /// </summary>
        internal void AjouterErrDansListBox()
        {
            ListBox.Items.Clear();
            int debut = 0;
            int fin = tipi_ValiderSal.Unit.ListeErrSal.Count - 1;
            int i = debut;
            if (fin >= i)
            {
                fin++;
                do
                {
                    ListBox.Items.Add(tipi_ValiderSal.Unit.ListeErrSal.get_Strings(i));
                    i++;
                }
                while (i != fin);
            }
            tipi_ValiderSal.Unit.ListeErrSal.Free();
        }

        /// <summary>
        /// Picks a file. An extension of .SAL, in any case, goes to ValiderSal with the bare file
        /// name, and its errors are listed. Any other file goes to ValiderRam with shared Unit
        /// fields as outputs. The boolean result is dropped, and NoterLesErreurs is not called from
        /// here.
        /// </summary>
        private void ToolButtonRechercher_Click()
        {
            if (OpenFileDialog.ShowDialog() == DialogResult.OK && apl(OpenFileDialog.FileName, "") != 0)
            {
                TextBoxRam.Text = OpenFileDialog.FileName;
                // ExtractFileExt includes the dot, and UpperCase makes the test match ".sal" or
                // ".Sal" as well.
                if (apl(UpperCase(ExtractFileExt(TextBoxRam.Text)), ".SAL") == 0)
                {
                    tipi_ValiderSal.Unit.ValiderSal(ExtractFileName(TextBoxRam.Text));
                    AjouterErrDansListBox();
                }
                else
                {
                    // Cleared first, then ValiderRam overwrites all three panels anyway.
                    StatusBarPanel1.Text = "";
                    ValiderRam(TextBoxRam.Text, ref Unit.ErrCP, ref Unit.nbLgnErr, ref Unit.Lot, ref Unit.Nam);
                }
            }
        }

        private void ToolButtonImpimer_Click(object sender, EventArgs e)
        {
            // Printing starts only if the user confirms the print dialog. The page content comes
            // from PrintDocument1_PrintPage.
            if (PrintDialog1.ShowDialog() == DialogResult.OK)
                PrintDocument1.Print();
        }

        /// <summary>
        /// Draws the list entries top to bottom in an 8-point Courier New font from the page
        /// origin, ignoring margins. HasMorePages is never set, so a single page is printed.
        /// </summary>
        private void PrintDocument1_PrintPage(object sender, PrintPageEventArgs e)
        {
            int IntX, i, IntWk;
            Font FontImpr = new Font("Courier New", 8);
            double ycnt, hauteurLigne;
            // Each row is the font height plus 2. ycnt grows before each draw, so the first entry
            // sits one row below the top edge.
            hauteurLigne = FontImpr.GetHeight() + 2;
            IntX = 0;
            ycnt = 0;
            int col = 87, lig = 0;
            IntWk = ListBox.Items.Count - 1;
            i = lig;
            if (i <= IntWk)
            {
                IntWk++;
                do
                {
                    ycnt = ycnt + hauteurLigne;
                    e.Graphics.DrawString(Convert.ToString(ListBox.Items[i]), FontImpr, System.Drawing.Brushes.Black, Convert.ToSingle(IntX), Convert.ToSingle(ycnt));
                    // The loop stops after 87 entries. With 100 items, it breaks after drawing
                    // index 86, because 86 - 0 + 1 = 87.
                    if (i - lig + 1 >= col)
                    {
                        break;
                    }
                    i++;
                } while (!(i == IntWk));
            }
            // The font created for this page is released after drawing.
            FontImpr.Dispose();
        }

        private void FormValiderRam_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Character 27 is Escape. Thanks to KeyPreview, it closes the form whichever control
            // has focus.
            if (e.KeyChar == 27)
                Close();
        }

        private void FormValiderRam_TextChanged(object sender, EventArgs e)
        {
            // Raised when the form's own Text changes, not the path box. From then on, the open
            // dialog offers .sal files.
            OpenFileDialog.DefaultExt = "*.sal";
            OpenFileDialog.Filter = "*.sal|*.sal";
        }

        private void ButtonOuvrir_Click(object sender, EventArgs e)
        {
            // The Open button uses the same file-selection routine as ToolButtonRechercher_Click.
            ToolButtonRechercher_Click();
        }

        private void FormValiderRam_Closing(object sender, CancelEventArgs e)
        {
            // On closing, a lot-list form is created and ChargerListBox is called on it. It is
            // disposed without ever being shown.
            TFormListeLots listeLots = new TFormListeLots();
            listeLots.ChargerListBox();
            listeLots.Dispose();
        }
    }
}
