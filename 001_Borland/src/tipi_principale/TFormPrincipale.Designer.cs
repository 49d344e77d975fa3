namespace tipi_principale
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using LanriNix;
    using tipi_activer_mdp;
    using tipi_attente;
    using tipi_epuration;
    using tipi_epurationAttente;
    using tipi_fichTransmis;
    using tipi_generer_ID;
    using tipi_liste_lots;
    using tipi_LotTransmis;
    using tipi_Password;
    using tipi_parametres;
    using tipi_registre;
    using Global = tipi_global.Unit;
    using Connexion = tipi_connexion.Unit;
    using Fichiers = tipi_fichiers.Unit;
    using MessageWindow = tipi_messageWindow.Unit;
    using Soap = tipi_soap.Unit;
    using SysUtils = Borland.Vcl.SysUtils.Unit;
    using DelphiSystem = Borland.Delphi.System.Unit;
    using TDateTime = Borland.Delphi.System.TDateTime;
    using TObjectHelper = Borland.Delphi.System.TObjectHelper;
    using TStringList = Borland.Vcl.Classes.TStringList;

    public class TFormPrincipale : System.Windows.Forms.Form
    {
        /// <summary> 
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private const string NoAgence = "NO_AGENCE";

        private MainMenu MainMenu1;
		private MenuItem MenuItem1;
		private MenuItem MenuRegistres;
		private StatusBar StatusBar;
		private ImageList ImageList24;
		private Button Button1;
		private Button Button2;
		private Button Button3;
		private Button Button4;
		private Panel PanelFond;
		public ListBox ListBox;
		private ContextMenu ContextMenuListe;
		private MenuItem MenuItem5;
		private MenuItem MenuItem6;
		private MenuItem MenuItem7;
		private MenuItem MenuItem8;
		private MenuItem MenuItemParam;
		private MenuItem MenuItemEpurer;
		private MenuItem MenuItemPWMachine;
		private MenuItem MenuItem12;
		private MenuItem MenuQuitter;
		private MenuItem MenuItem14;
		private MenuItem MenuItem15;
		private Button ButtonFactures;
		private Button ButtonReleve;
		private Button ButtonEtatCompte;
		private MenuItem MenuItemInterro;
		private MenuItem MenuItemAide;
		private MenuItem MenuItem3;
		private MenuItem MenuItemContact;
		private MenuItem MenuItemGenerer;
		private Button ButtonQuitter;
		private StatusBarPanel StatusBarPanel1;
		private MenuItem MenuItemDivers;
		private MenuItem MenuItemEpurationManuelle;
		private MenuItem MenuItem4;

        public TFormPrincipale()
        {
            InitializeComponent();
        }

        #region Code généré par le Concepteur Windows Form

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TFormPrincipale));
            this.MainMenu1 = new System.Windows.Forms.MainMenu();
            this.MenuItem1 = new System.Windows.Forms.MenuItem();
            this.MenuItemParam = new System.Windows.Forms.MenuItem();
            this.MenuItemEpurer = new System.Windows.Forms.MenuItem();
            this.MenuItem12 = new System.Windows.Forms.MenuItem();
            this.MenuQuitter = new System.Windows.Forms.MenuItem();
            this.MenuItemDivers = new System.Windows.Forms.MenuItem();
            this.MenuItemEpurationManuelle = new System.Windows.Forms.MenuItem();
            this.MenuItem4 = new System.Windows.Forms.MenuItem();
            this.MenuItemPWMachine = new System.Windows.Forms.MenuItem();
            this.MenuItemGenerer = new System.Windows.Forms.MenuItem();
            this.MenuRegistres = new System.Windows.Forms.MenuItem();
            this.MenuItem14 = new System.Windows.Forms.MenuItem();
            this.MenuItem15 = new System.Windows.Forms.MenuItem();
            this.MenuItem5 = new System.Windows.Forms.MenuItem();
            this.MenuItem6 = new System.Windows.Forms.MenuItem();
            this.MenuItem7 = new System.Windows.Forms.MenuItem();
            this.MenuItem8 = new System.Windows.Forms.MenuItem();
            this.MenuItemInterro = new System.Windows.Forms.MenuItem();
            this.MenuItemAide = new System.Windows.Forms.MenuItem();
            this.MenuItem3 = new System.Windows.Forms.MenuItem();
            this.MenuItemContact = new System.Windows.Forms.MenuItem();
            this.StatusBar = new System.Windows.Forms.StatusBar();
            this.StatusBarPanel1 = new System.Windows.Forms.StatusBarPanel();
            this.ImageList24 = new System.Windows.Forms.ImageList(this.components);
            this.Button1 = new System.Windows.Forms.Button();
            this.Button2 = new System.Windows.Forms.Button();
            this.Button3 = new System.Windows.Forms.Button();
            this.Button4 = new System.Windows.Forms.Button();
            this.PanelFond = new System.Windows.Forms.Panel();
            this.ListBox = new System.Windows.Forms.ListBox();
            this.ContextMenuListe = new System.Windows.Forms.ContextMenu();
            this.ButtonFactures = new System.Windows.Forms.Button();
            this.ButtonReleve = new System.Windows.Forms.Button();
            this.ButtonEtatCompte = new System.Windows.Forms.Button();
            this.ButtonQuitter = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.StatusBarPanel1)).BeginInit();
            this.PanelFond.SuspendLayout();
            this.SuspendLayout();
            // 
            // MainMenu1
            // 
            this.MainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                this.MenuItem1,
                this.MenuItemDivers,
                this.MenuRegistres,
                this.MenuItem5,
                this.MenuItemInterro});
            // 
            // MenuItem1
            // 
            this.MenuItem1.Index = 0;
            this.MenuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                this.MenuItemParam,
                this.MenuItemEpurer,
                this.MenuItem12,
                this.MenuQuitter});
            this.MenuItem1.Text = "Fichier";
            // 
            // MenuItemParam
            // 
            this.MenuItemParam.Index = 0;
            this.MenuItemParam.Text = "Paramètres";
            this.MenuItemParam.Click += new System.EventHandler(this.MenuItemParam_Click);
            // 
            // MenuItemEpurer
            // 
            this.MenuItemEpurer.Index = 1;
            this.MenuItemEpurer.Text = "Options d\'épuration";
            this.MenuItemEpurer.Click += new System.EventHandler(this.MenuItemEpurer_Click);
            // 
            // MenuItem12
            // 
            this.MenuItem12.Index = 2;
            this.MenuItem12.Text = "-";
            // 
            // MenuQuitter
            // 
            this.MenuQuitter.Index = 3;
            this.MenuQuitter.Shortcut = System.Windows.Forms.Shortcut.F12;
            this.MenuQuitter.Text = "&Fermer";
            this.MenuQuitter.Click += new System.EventHandler(this.MenuQuitter_Click);
            // 
            // MenuItemDivers
            // 
            this.MenuItemDivers.Index = 1;
            this.MenuItemDivers.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                this.MenuItemEpurationManuelle,
                this.MenuItem4,
                this.MenuItemPWMachine,
                this.MenuItemGenerer});
            this.MenuItemDivers.Text = "Divers";
            // 
            // MenuItemEpurationManuelle
            // 
            this.MenuItemEpurationManuelle.Index = 0;
            this.MenuItemEpurationManuelle.Text = "Épuration manuelle";
            this.MenuItemEpurationManuelle.Click += new System.EventHandler(this.MenuItemEpurationManuelle_Click);
            // 
            // MenuItem4
            // 
            this.MenuItem4.Index = 1;
            this.MenuItem4.Text = "-";
            // 
            // MenuItemPWMachine
            // 
            this.MenuItemPWMachine.Index = 2;
            this.MenuItemPWMachine.Text = "Activer mot de passe machine";
            this.MenuItemPWMachine.Click += new System.EventHandler(this.MenuItemPWMachine_Click);
            // 
            // MenuItemGenerer
            // 
            this.MenuItemGenerer.Index = 3;
            this.MenuItemGenerer.Text = "Générer l\'identifiant machine";
            this.MenuItemGenerer.Click += new System.EventHandler(this.MenuItemGenerer_Click);
            // 
            // MenuRegistres
            // 
            this.MenuRegistres.Index = 2;
            this.MenuRegistres.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                this.MenuItem14,
                this.MenuItem15});
            this.MenuRegistres.Text = "Registres";
            // 
            // MenuItem14
            // 
            this.MenuItem14.Index = 0;
            this.MenuItem14.Text = "Fichiers transmis";
            this.MenuItem14.Click += new System.EventHandler(this.MenuItem14_Click);
            // 
            // MenuItem15
            // 
            this.MenuItem15.Index = 1;
            this.MenuItem15.Text = "Journal des transmissions";
            this.MenuItem15.Click += new System.EventHandler(this.MenuItem15_Click);
            // 
            // MenuItem5
            // 
            this.MenuItem5.Index = 3;
            this.MenuItem5.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                this.MenuItem6,
                this.MenuItem7,
                this.MenuItem8});
            this.MenuItem5.Text = "Site web";
            // 
            // MenuItem6
            // 
            this.MenuItem6.Index = 0;
            this.MenuItem6.Text = "RALNEVO Suivi des échanges d\'information";
            this.MenuItem6.Click += new System.EventHandler(this.MenuItem6_Click);
            // 
            // MenuItem7
            // 
            this.MenuItem7.Index = 1;
            this.MenuItem7.Text = "RALNEVO Aide";
            this.MenuItem7.Click += new System.EventHandler(this.MenuItem7_Click);
            // 
            // MenuItem8
            // 
            this.MenuItem8.Index = 2;
            this.MenuItem8.Text = "Norvel Systèmes";
            this.MenuItem8.Click += new System.EventHandler(this.MenuItem8_Click);
            // 
            // MenuItemInterro
            // 
            this.MenuItemInterro.Index = 4;
            this.MenuItemInterro.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                this.MenuItemAide,
                this.MenuItem3,
                this.MenuItemContact});
            this.MenuItemInterro.Text = "?";
            // 
            // MenuItemAide
            // 
            this.MenuItemAide.Index = 0;
            this.MenuItemAide.Text = "Aide";
            this.MenuItemAide.Click += new System.EventHandler(this.MenuItemAide_Click);
            // 
            // MenuItem3
            // 
            this.MenuItem3.Index = 1;
            this.MenuItem3.Text = "-";
            // 
            // MenuItemContact
            // 
            this.MenuItemContact.Index = 2;
            this.MenuItemContact.Text = "Contactez-nous";
            this.MenuItemContact.Click += new System.EventHandler(this.MenuItemContact_Click);
            // 
            // StatusBar
            // 
            this.StatusBar.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.StatusBar.Location = new System.Drawing.Point(0, 404);
            this.StatusBar.Name = "StatusBar";
            this.StatusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
                this.StatusBarPanel1});
            this.StatusBar.ShowPanels = true;
            this.StatusBar.Size = new System.Drawing.Size(648, 18);
            this.StatusBar.SizingGrip = false;
            this.StatusBar.TabIndex = 1;
            // 
            // ImageList24
            // 
            this.ImageList24.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.ImageList24.ImageSize = new System.Drawing.Size(24, 24);
            this.ImageList24.ImageStream = resources.GetObject("ImageList24.ImageStream") as System.Windows.Forms.ImageListStreamer;
            this.ImageList24.TransparentColor = System.Drawing.Color.White;
            // 
            // Button1
            // 
            this.Button1.Enabled = false;
            this.Button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button1.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.Button1.Location = new System.Drawing.Point(152, 80);
            this.Button1.Name = "Button1";
            this.Button1.Size = new System.Drawing.Size(56, 20);
            this.Button1.TabIndex = 6;
            this.Button1.TabStop = false;
            this.Button1.Text = "État";
            // 
            // Button2
            // 
            this.Button2.Enabled = false;
            this.Button2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button2.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.Button2.Location = new System.Drawing.Point(8, 80);
            this.Button2.Name = "Button2";
            this.Button2.Size = new System.Drawing.Size(144, 20);
            this.Button2.TabIndex = 7;
            this.Button2.TabStop = false;
            this.Button2.Text = "Date et heure";
            // 
            // Button3
            // 
            this.Button3.Enabled = false;
            this.Button3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button3.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.Button3.Location = new System.Drawing.Point(208, 80);
            this.Button3.Name = "Button3";
            this.Button3.Size = new System.Drawing.Size(184, 20);
            this.Button3.TabIndex = 8;
            this.Button3.TabStop = false;
            this.Button3.Text = "Description";
            // 
            // Button4
            // 
            this.Button4.Enabled = false;
            this.Button4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button4.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.Button4.Location = new System.Drawing.Point(392, 80);
            this.Button4.Name = "Button4";
            this.Button4.Size = new System.Drawing.Size(228, 20);
            this.Button4.TabIndex = 9;
            this.Button4.TabStop = false;
            this.Button4.Text = "Accusé de réception";
            // 
            // PanelFond
            // 
            this.PanelFond.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
            this.PanelFond.Controls.Add(this.ListBox);
            this.PanelFond.Location = new System.Drawing.Point(8, 105);
            this.PanelFond.Name = "PanelFond";
            this.PanelFond.Size = new System.Drawing.Size(632, 295);
            this.PanelFond.TabIndex = 10;
            // 
            // ListBox
            // 
            this.ListBox.BackColor = System.Drawing.SystemColors.Window;
            this.ListBox.ContextMenu = this.ContextMenuListe;
            this.ListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ListBox.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.ListBox.ItemHeight = 15;
            this.ListBox.Items.AddRange(new object[] {
                "2004-03-14 11:10:15  Envoyé  Lots de factures   0000020040407144107",
                "2004-03-14 11:10:15  Recu    Etat de compte     0000020040407144107"});
            this.ListBox.Location = new System.Drawing.Point(0, 0);
            this.ListBox.Name = "ListBox";
            this.ListBox.Size = new System.Drawing.Size(632, 289);
            this.ListBox.Sorted = true;
            this.ListBox.TabIndex = 1;
            // 
            // ButtonFactures
            // 
            this.ButtonFactures.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.ButtonFactures.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.ButtonFactures.ImageIndex = 0;
            this.ButtonFactures.ImageList = this.ImageList24;
            this.ButtonFactures.Location = new System.Drawing.Point(8, 4);
            this.ButtonFactures.Name = "ButtonFactures";
            this.ButtonFactures.Size = new System.Drawing.Size(80, 64);
            this.ButtonFactures.TabIndex = 17;
            this.ButtonFactures.Text = "Envoyer factures";
            this.ButtonFactures.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.ButtonFactures.Click += new System.EventHandler(this.ButtonFactures_Click);
            // 
            // ButtonReleve
            // 
            this.ButtonReleve.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.ButtonReleve.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.ButtonReleve.ImageIndex = 1;
            this.ButtonReleve.ImageList = this.ImageList24;
            this.ButtonReleve.Location = new System.Drawing.Point(96, 4);
            this.ButtonReleve.Name = "ButtonReleve";
            this.ButtonReleve.Size = new System.Drawing.Size(80, 64);
            this.ButtonReleve.TabIndex = 18;
            this.ButtonReleve.Text = "Recevoir relevé";
            this.ButtonReleve.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.ButtonReleve.Click += new System.EventHandler(this.ButtonReleve_Click);
            // 
            // ButtonEtatCompte
            // 
            this.ButtonEtatCompte.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.ButtonEtatCompte.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.ButtonEtatCompte.ImageIndex = 2;
            this.ButtonEtatCompte.ImageList = this.ImageList24;
            this.ButtonEtatCompte.Location = new System.Drawing.Point(184, 4);
            this.ButtonEtatCompte.Name = "ButtonEtatCompte";
            this.ButtonEtatCompte.Size = new System.Drawing.Size(80, 64);
            this.ButtonEtatCompte.TabIndex = 19;
            this.ButtonEtatCompte.Text = "Recevoir état de c.";
            this.ButtonEtatCompte.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.ButtonEtatCompte.Click += new System.EventHandler(this.ButtonEtatCompte_Click);
            // 
            // ButtonQuitter
            // 
            this.ButtonQuitter.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.ButtonQuitter.Image = resources.GetObject("ButtonQuitter.Image") as System.Drawing.Image;
            this.ButtonQuitter.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.ButtonQuitter.Location = new System.Drawing.Point(552, 4);
            this.ButtonQuitter.Name = "ButtonQuitter";
            this.ButtonQuitter.Size = new System.Drawing.Size(88, 64);
            this.ButtonQuitter.TabIndex = 20;
            this.ButtonQuitter.Text = "Quitter CyberRALNEVO";
            this.ButtonQuitter.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.ButtonQuitter.Click += new System.EventHandler(this.ButtonQuitter_Click);
            // 
            // TFormPrincipale
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(648, 422);
            this.Controls.Add(this.ButtonQuitter);
            this.Controls.Add(this.ButtonEtatCompte);
            this.Controls.Add(this.ButtonReleve);
            this.Controls.Add(this.ButtonFactures);
            this.Controls.Add(this.PanelFond);
            this.Controls.Add(this.Button4);
            this.Controls.Add(this.Button3);
            this.Controls.Add(this.Button2);
            this.Controls.Add(this.Button1);
            this.Controls.Add(this.StatusBar);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = resources.GetObject("$this.Icon") as System.Drawing.Icon;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Menu = this.MainMenu1;
            this.MinimumSize = new System.Drawing.Size(560, 436);
            this.Name = "TFormPrincipale";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "CyberRALNEVO";
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FormPrincipale_KeyPress);
            this.Load += new System.EventHandler(this.FormPrincipale_Load);
            ((System.ComponentModel.ISupportInitialize)(this.StatusBarPanel1)).EndInit();
            this.PanelFond.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        protected override void Dispose(bool Disposing)
        {
            if (Disposing && components != null)
                components.Dispose();
            base.Dispose(Disposing);
        }

        private void FormPrincipale_Load(object sender, System.EventArgs e)
        {
            StatusBarPanel1.Width = StatusBar.Width;
            Global.FormePrinc = this;
            this.Text = "CyberRALNEVO, - Version " + Global.Avoir_Version() + " - Copyright  © Norvel Systèmes 2003-"
                        + SysUtils.FormatDateTime("YYYY", SysUtils.Now());
            Global.ZipExistant = false;
            Global.ChargerLesParametres();
            if (!VerifierConfiguration(this))
                Application.Exit();
            else if (!VerifierMotDePasse(this))
                Application.Exit();
            else
            {
                EpurationAutomatique(this);
                ActiverMotDePasseMachine();
                if (VerifierSilyaeuPanne())
                    MessageBox.Show("La présence de certains fichiers de travail indiquent\rqu'il y a eu une panne quelconque lors de votre dernier envoi.\rIl vous faudra recommencer cet envoi.",
                                    "Erreur CyberRALNEVO", MessageBoxButtons.OK, MessageBoxIcon.Error);
                if (DelphiSystem.ParamStr(2) == "MEDIRAM" || DelphiSystem.ParamStr(2) == "VACATION")
                {
                    TraiterModeClient(this);
                    MessageWindow.SendMessageFinCyberramq();
                    Application.Exit();
                }
                else if (string.IsNullOrEmpty(DelphiSystem.ParamStr(2)))
                    ChargerListBox();
                else
                {
                    if (!Connexion.AssurerUneConnexion())
                        MessageBox.Show("La détection automatique indique que votre connexion internet est inactive\r\rVérifiez votre connexion avant de continuer.",
                                        "Erreur CyberRALNEVO", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    TraiterModeServeur(this);
                }
            }
        }

        private void MenuItem6_Click(object sender, System.EventArgs e)
        {
            if (Connexion.AssurerUneConnexion())
                Process.Start("https://www.prod.ralnevo.gouv.qc.ca/TIP/OP/OPX_GereEchgInfoPaimt/OPX4_CnsltEffecEchgAgenc_iut/PageDirecteur.aspx");
        }

        private void MenuItem7_Click(object sender, System.EventArgs e)
        {
            if (Connexion.AssurerUneConnexion())
                Process.Start("https://www9.ralnevo.gouv.qc.ca/TIPAIA/OP/OPX_GereEchgInfoPaimt/OPX8_Accue_iut/default.aspx");
        }

        private void MenuItem8_Click(object sender, System.EventArgs e)
        {
            if (Connexion.AssurerUneConnexion())
                Process.Start("http://www.norvel.example");
        }

        private void MenuItemParam_Click(object sender, System.EventArgs e)
        {
            TFormParametres vfrmParametres = new TFormParametres();
            vfrmParametres.ShowDialog();
            Global.ChargerLesParametres();
            ((Component)vfrmParametres).Dispose();
            if (!DirRalnevoExist())
            {
                MessageBox.Show("Le dossier RALNEVO n\'existe pas, impossible d\'ouvrir CyberRALNEVO.",
                                "Erreur CyberRALNEVO", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Application.Exit();
            }
            if (!LogicielsSoftExist())
            {
                MessageBox.Show("CyberRALNEVO ne trouve pas d\'application de Norvel Systèmes.",
                                "Erreur CyberRALNEVO", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Application.Exit();
            }
        }

        private void MenuItemEpurer_Click(object sender, System.EventArgs e)
        {
            TFormEpurer vfrmEpuration = new TFormEpurer();
            vfrmEpuration.ShowDialog();
            ((Component)vfrmEpuration).Dispose();
        }

        private void MenuItemPWMachine_Click(object sender, System.EventArgs e)
        {
            TFormActiverMotDePasse vfrmActiverMotDePasse = new TFormActiverMotDePasse();
            vfrmActiverMotDePasse.ShowDialog();
            ((Component)vfrmActiverMotDePasse).Dispose();
        }

        private void FormPrincipale_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)27)
                Application.Exit();
        }

        private void MenuItem15_Click(object sender, System.EventArgs e)
        {
            TFormRegistre vfrmRegistre = new TFormRegistre();
            vfrmRegistre.ShowDialog();
            ((Component)vfrmRegistre).Dispose();
        }

        private void MenuItem14_Click(object sender, System.EventArgs e)
        {
            TFormFichTransmis vfrmFichTransmis = new TFormFichTransmis();
            vfrmFichTransmis.ShowDialog();
            ((Component)vfrmFichTransmis).Dispose();
        }

        private void MenuQuitter_Click(object sender, System.EventArgs e)
        {
            Application.Exit();
        }

        private void ButtonFactures_Click(object sender, System.EventArgs e)
        {
            ToolButtonEnvFactures_Click();
        }

        private void ButtonReleve_Click(object sender, System.EventArgs e)
        {
            ToolButtonRecvReleve_Click();
        }

        private void ButtonEtatCompte_Click(object sender, System.EventArgs e)
        {
            ToolButtonRecvEtat_Click();
        }

        private void MenuItemAide_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (File.Exists(Global.ParmDirLog + "\\CyberRalnevo.pdf"))
                    Process.Start(Global.ParmDirLog + "\\CyberRalnevo.pdf");
                else
                    MessageBox.Show("Le fichier CyberRalnevo.pdf est introuvable !",
                                    "Erreur CyberRALNEVO", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception E)
            {
                MessageBox.Show(E.Message, "Erreur CyberRALNEVO", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void MenuItemContact_Click(object sender, System.EventArgs e)
        {
            if (Connexion.AssurerUneConnexion())
                Process.Start("mailto:info@norvel.example?subject=CyberRalnevo");
        }

        private void MenuItemGenerer_Click(object sender, System.EventArgs e)
        {
            TFormGenererId vfrmGenererId = new TFormGenererId();
            vfrmGenererId.ShowDialog();
            ((Component)vfrmGenererId).Dispose();
        }

        private void ButtonQuitter_Click(object sender, System.EventArgs e)
        {
            Application.Exit();
        }

        private void MenuItemEpurationManuelle_Click(object sender, System.EventArgs e)
        {
            TFormEpurationAttente vfrmEpurationAttente = new TFormEpurationAttente();
            ((Control)vfrmEpurationAttente).Show();
            ((Control)vfrmEpurationAttente).Update();
            Epuration(Global.ParmDirLog + "\\" + "Cyberramqliste.log", vfrmEpurationAttente, "1");
            Epuration(Global.PathFichierLog, vfrmEpurationAttente, "2");
            Epuration(Global.ParmDirLog + "\\" + "Transmis.log", vfrmEpurationAttente, "3");
            Epuration(Global.PathFichierLogValiderRam, vfrmEpurationAttente, "4");
            EpurerFichiersBackup(vfrmEpurationAttente);
            ListBox.SelectedIndex = ListBox.Items.Count - 1;
            MessageBox.Show("Épuration terminée avec succès !", "Épuration", MessageBoxButtons.OK, MessageBoxIcon.Information);
            ChargerListBox();
            ((Component)vfrmEpurationAttente).Dispose();
        }

		#region Methodes de l'application

        private static string Copier(string Chaine, int Index, int Nombre)
        {
            if (Chaine == null || Nombre <= 0 || Index > Chaine.Length)
                return "";
            if (Index < 1)
                Index = 1;
            if (Index - 1 + Nombre > Chaine.Length)
                Nombre = Chaine.Length - Index + 1;
            return Chaine.Substring(Index - 1, Nombre);
        }

        private static void EpurationAutomatique(TFormPrincipale Self)
        {
            if (Global.ParmMode == "Auto")
            {
                TFormEpurationAttente vfrmEpurationAttente;
                TFormEpurer vfrmEpuration = new TFormEpurer();
                vfrmEpurationAttente = new TFormEpurationAttente();
                ((Control)vfrmEpurationAttente).Show();
                ((Control)vfrmEpurationAttente).Update();
                Self.Epuration(Global.ParmDirLog + "\\" + "Cyberramqliste.log", vfrmEpurationAttente, "1");
                Self.Epuration(Global.PathFichierLog, vfrmEpurationAttente, "2");
                Self.Epuration(Global.ParmDirLog + "\\" + "Transmis.log", vfrmEpurationAttente, "3");
                Self.Epuration(Global.PathFichierLogValiderRam, vfrmEpurationAttente, "4");
                Self.EpurerFichiersBackup(vfrmEpurationAttente);
                ((Component)vfrmEpurationAttente).Dispose();
                ((Component)vfrmEpuration).Dispose();
            }
        }

        private static bool VerifierMotDePasse(TFormPrincipale Self)
        {
            bool vResultat = true;
            TFormPassword vfrmPassword;
            if (string.IsNullOrEmpty(SysUtils.UpperCase(DelphiSystem.ParamStr(2))) &&
                SysUtils.UpperCase(DelphiSystem.ParamStr(1)) != "MANUEL")
            {
                vfrmPassword = new TFormPassword();
                vfrmPassword.Text = Self.Text;
                vfrmPassword.ShowDialog();
                vResultat = (vfrmPassword.DialogResult == System.Windows.Forms.DialogResult.OK);
                ((Component)vfrmPassword).Dispose();
            }

            return vResultat;
        }

        private static void ActiverMotDePasseMachine()
        {
            string vTypeRetour = null, vMessRetour = null;
            TFormActiverMotDePasse vfrmActiverMotDePasse;
            if (string.IsNullOrEmpty(SysUtils.UpperCase(DelphiSystem.ParamStr(2))) ||
                SysUtils.UpperCase(DelphiSystem.ParamStr(1)) == "MANUEL" ||
                SysUtils.UpperCase(DelphiSystem.ParamStr(2)) == "MEDIRAM" ||
                SysUtils.UpperCase(DelphiSystem.ParamStr(2)) == "VACATION")
            {
                vfrmActiverMotDePasse = new TFormActiverMotDePasse();
                try
                {
                    if (((DateTime)SysUtils.Now() - Convert.ToDateTime(Global.ParmDateMotDePasse)).TotalDays > 1)
                    {
                        string vSzPass = "";
                        if (!vfrmActiverMotDePasse.ChangerLeMotDePasse(ref vTypeRetour,
                                                                       ref vMessRetour,
                                                                       ref vSzPass))
                        {
                            string vsMessage = null, vsCodeErreur = null, vsInfoSup = null, vsErreur;
                            if (Global.ExtraireCodeErreur(vTypeRetour, ref vsMessage, ref vsCodeErreur,
                                                          ref vsInfoSup))
                                vsErreur = "(" + vsCodeErreur + ") " + Global.TrimGarbage(vsMessage);
                            else vsErreur = vTypeRetour;
                            Global.ShowMessageErr("Le mot de passe machine n'a pas été activé.\r\r"
                                                  + "Code Erreur:    "
                                                  + vsErreur
                                                  + "\r\r"
                                                  + "Contactez Norvel Systèmes pour regénérer votre identifiant machine.",
                                "Échec Activation Mot De Passe Machine");
                        }

                    }
                }
                catch (Exception)
                {
                    Global.ShowMessageErr("La date du Mot De Passe détecté est: " + Global.ParmDateMotDePasse + "\r"
                                          + "Le ParmDateMotDePasse est vide ou il n'est pas de type DateTime."
                                          + "\r\r"
                                          + "Pour remédier ce problème, appuyez sur 'OK' afin de fermer cette fenêtre," + "\r"
                                          + "Suivez ces étapes:" + "\r"
                                          + "1- Allez dans le menu Configuration" + "\r"
                                          + "2- Sélectionnez l\'option Mot de passe Machine" + "\r"
                                          + "3- Appuyez sur 'OK' s'il y a un message d\'erreurs" + "\r"
                                          + "4- Faites 'OUI' lorsque l\'on vous demande d\'activer le mot de passe." + "\r",
                        "FormActiverMotDePasse");
                }

                ((Component)vfrmActiverMotDePasse).Dispose();
            }

        }

        private static void TraiterModeServeur(TFormPrincipale Self)
        {
            if (SysUtils.UpperCase(DelphiSystem.ParamStr(2)) == "SERVEUR")
            {
                if (SysUtils.UpperCase(DelphiSystem.ParamStr(1)) == "RELEVE") Self.ToolButtonRecvReleve_Click();
                if (SysUtils.UpperCase(DelphiSystem.ParamStr(1)) == "ETAT") Self.ToolButtonRecvEtat_Click();
                if (SysUtils.UpperCase(DelphiSystem.ParamStr(1)) == "LOT") Self.ToolButtonEnvFactures_Click();
                if (SysUtils.UpperCase(DelphiSystem.ParamStr(1)) == "ACTIVERID")
                {
                    TFormActiverMotDePasse vfrmActiverMotDePasse;
                    vfrmActiverMotDePasse = new TFormActiverMotDePasse();
                    vfrmActiverMotDePasse.ShowDialog();
                    ((Component)vfrmActiverMotDePasse).Dispose();
                }

                MessageWindow.SendMessageFinCyberramqServeur();
                Application.Exit();
            }
        }

        private static bool IdentifiantMachineManquant()
        {
            int i3ret;
            if (!string.IsNullOrEmpty(Global.ParmIdMachine) && !string.IsNullOrEmpty(Global.ParmPwMachine)) i3ret = 0;
            else i3ret = 1;
            return i3ret != 0;
        }

        private static bool ParametresDeBaseManquants()
        {
            bool ovrRet = true;
            if (string.IsNullOrEmpty(Global.ParmUser) || string.IsNullOrEmpty(Global.ParmPassword) ||
                string.IsNullOrEmpty(Global.ParmNoIntervenant) || string.IsNullOrEmpty(Global.ParmDirRalnevo))
            {
                if (Global.QuestionYesNo("Les paramètres de base sont introuvables.\r\r"
                                         + "Contactez Norvel Systèmes pour obtenir votre Identifiant TIP-I.\r\r"
                                         + "Voulez-vous les compléter ?", "Paramètres de base") == ovrRet)
                {
                    TFormParametres vfrmParametres;
                    vfrmParametres = new TFormParametres();
                    vfrmParametres.ShowDialog();
                    Global.ChargerLesParametres();
                    ((Component)vfrmParametres).Dispose();
                }

                int rtrn;
                if (!string.IsNullOrEmpty(Global.ParmUser) && !string.IsNullOrEmpty(Global.ParmPassword) &&
                    !string.IsNullOrEmpty(Global.ParmNoIntervenant) &&
                    !string.IsNullOrEmpty(Global.ParmDirRalnevo)) rtrn = 0; else rtrn = 1;
                return rtrn != 0;
            }

            return false;
        }

        private static bool VerifierConfiguration(TFormPrincipale Self)
        {
            bool vResultat = true;
            if (!Global.XceedzipInstalle())
            {
                MessageBox.Show("Le fichier Xceedzip.dll n\'est pas enregistré, impossible d\'ouvrir Cyberramq !",
                                "Erreur CyberRALNEVO", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                vResultat = false;
            }
            else if (ParametresDeBaseManquants())
            {
                MessageBox.Show("Les paramètres de base sont incomplets, impossible d\'ouvrir CyberRALNEVO.",
                                "Erreur CyberRALNEVO", MessageBoxButtons.OK, MessageBoxIcon.Error);
                vResultat = false;
            }
            else if (!Self.DirRalnevoExist())
            {
                MessageBox.Show("Le dossier RALNEVO n\'existe pas, impossible d\'ouvrir CyberRALNEVO.",
                                "Erreur CyberRALNEVO",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                vResultat = false;
            }
            else if (!Self.LogicielsSoftExist())
            {
                MessageBox.Show("CyberRALNEVO ne trouve pas d\'application de Norvel Systèmes.",
                                "Erreur CyberRALNEVO",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                vResultat = false;
            }
            else if (IdentifiantMachineManquant())
            {
                TFormGenererId vfrmGenererId;
                vfrmGenererId = new TFormGenererId();
                vfrmGenererId.ShowDialog();
                Global.ChargerLesParametres();
                if (IdentifiantMachineManquant())
                {
                    MessageBox.Show("Impossible d\'exécuter CyberRALNEVO sans les informations TIP-I !",
                                    "Erreur CyberRALNEVO",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                    vResultat = false;
                }
                else ((Component)vfrmGenererId).Dispose();
            }

            return vResultat;
        }

        private static void TraiterModeClient(TFormPrincipale Self)
        {
            if (DelphiSystem.ParamStr(1) == "LOT")
                Self.ToolButtonEnvFactures_Click();
            if (DelphiSystem.ParamStr(1) == "RELEVE")
                Self.ToolButtonRecvReleve_Click();
            if (DelphiSystem.ParamStr(1) == "ETAT")
                Self.ToolButtonRecvEtat_Click();
        }

        internal bool EnvoyerFactures(string FichierZipToSend, string PathFichZipToSend)
        {
            int i;
            bool vResultat;
            string vRetour = "", vMessErreur = "", vMessException = "", vNoTransaction = "", vListeLots = "";
            this.Cursor = Cursors.WaitCursor;
            StatusBarPanel1.Text = "Transmission des factures en cours...";
            if (Soap.xInitierEnvoi(Global.ParmIdMachine, Global.ParmPwMachine, Global.ParmNoIntervenant, NoAgence,
                                   PathFichZipToSend, FichierZipToSend,
                                   ref vRetour, ref vMessErreur, ref vMessException, ref vNoTransaction))
            {
                this.Cursor = Cursors.Default;
                StatusBarPanel1.Text = "Transmission des factures terminée avec succès";
                vResultat = true;
            }
            else
            {
                this.Cursor = Cursors.Default;
                StatusBarPanel1.Text = "Transmission des factures terminée avec erreur";
                if (!string.IsNullOrEmpty(vMessErreur))
                    Global.AfficherMessErr(vMessErreur);
                else
                {
                    vMessException = Global.ChangerCodeException(vMessException);
                    Global.ShowMessageErr(vMessException, "Erreur envoi de factures");
                }
                vResultat = false;
            }
            Global.LogTransmission(Global.PathFichierLog, "Envoi de factures", FichierZipToSend, vRetour,
                                   ref vMessErreur, ref vMessException, vNoTransaction, vResultat);
            string vMessLots, vMessSucces;
            TStringList vListeZip = null;
            if (string.IsNullOrEmpty(vMessErreur) && string.IsNullOrEmpty(vMessException))
            {
                Global.LogListe("ENVOIDELOT", vNoTransaction, "");
                vMessSucces = "Envoi complété avec succès. ";
                if (DelphiSystem.ParamStr(2) != "SERVEUR" && Global.ZipExistant)
                {
                    vListeZip = new TStringList();
                    Global.ListerContenuDuZip(PathFichZipToSend, Path.GetDirectoryName(PathFichZipToSend) + "tmpZip",
                                              "*.xml", 12, ref vListeZip);
                    Global.listeFichTransmis = vListeZip;
                    Directory.Delete(Path.GetDirectoryName(PathFichZipToSend) + "tmpZip", true);
                    vMessSucces = "Envoi du Zip existant avec succès. ";
                }
                if (DelphiSystem.ParamStr(2) == "SERVEUR")
                {
                    try
                    {
                        for (i = 0; i < Global.listeFichTransmis.Count; i++)
                            vListeLots = vListeLots + Global.listeFichTransmis.get_Strings(i) + "\r";
                    }
                    catch (Exception)
                    {
                    }
                    if (Global.listeFichTransmis.Count == 1) vMessLots = " lot  a été transmis:   ";
                    else vMessLots = " lots  ont été transmis:   ";
                    Global.ShowMessage(vMessSucces + "\r\r" + Convert.ToString(Global.listeFichTransmis.Count)
                                       + vMessLots + "\r" + vListeLots);
                }
                else
                {
                    TFormLotTransmis vfrmLotTransmis = new TFormLotTransmis();
                    vfrmLotTransmis.ListBoxLot.Items.Clear();
                    for (i = 0; i < Global.listeFichTransmis.Count; i++)
                        vfrmLotTransmis.ListBoxLot.Items.Add(Global.listeFichTransmis.get_Strings(i));
                    vfrmLotTransmis.ShowDialog();
                    ((Component)vfrmLotTransmis).Dispose();
                }
                for (i = 0; i < Global.listeFichTransmis.Count; i++)
                    Global.LogFichierTransmis("E" + Copier(Global.listeFichTransmis.get_Strings(0), 2, 7) + ".ZIP",
                                              Global.listeFichTransmis.get_Strings(i));
            }
            else Global.LogListe("ERRENVOI", vNoTransaction, "");
            return vResultat;
        }

        internal bool RecevoirReleve(ref string FichierZipRecu)
        {
            bool vResultat;
            TFormActiverMotDePasse vfrmActiverMotDePasse;
            string vRetour = "", vNoTransaction = "", vMessErreur = "", vMessException = "";
            this.Cursor = Cursors.WaitCursor;
            StatusBarPanel1.Text = "Réception du relevé en cours...";
            string vMessage = null, vCodeErreur = null, vInfoSup = null;
            if (Soap.xDemanderReleve(Global.ParmIdMachine, Global.ParmPwMachine, Global.ParmNoIntervenant, NoAgence,
                                     ref FichierZipRecu, ref vRetour, ref vNoTransaction, ref vMessErreur,
                                     ref vMessException, Global.ParmDirRalnevo))
            {
                this.Cursor = Cursors.Default;
                StatusBarPanel1.Text = "Réception du relevé terminée avec succès";
                Global.LogListe("RELEVE", vNoTransaction, "");
                if (SysUtils.UpperCase(DelphiSystem.ParamStr(2)) != "MEDIRAM")
                    Global.ShowMessage("Réception complétée avec succès.\r\rN'oubliez pas de fusionner votre relevé.");
                vResultat = true;
            }
            else
            {
                this.Cursor = Cursors.Default;
                StatusBarPanel1.Text = "Réception du relevé terminée avec erreur";
                if (string.IsNullOrEmpty(vMessErreur))
                {
                    if (Borland.Vcl.Dialogs.Unit.MessageDlg("Votre mot de passe machine n'est plus valide.\r\nVoulez-vous tenter de le réactiver?",
                                                            Borland.Vcl.Dialogs.TMsgDlgType.mtConfirmation,
                                                            Borland.Vcl.Dialogs.TMsgDlgButtons.mbYes | Borland.Vcl.Dialogs.TMsgDlgButtons.mbNo,
                                                            0) == (int)DialogResult.Yes)
                    {
                        vfrmActiverMotDePasse = new TFormActiverMotDePasse();
                        vfrmActiverMotDePasse.ShowDialog();
                        ((Component)vfrmActiverMotDePasse).Dispose();
                    }
                }
                else
                {
                    string vErreur;
                    if (Global.ExtraireCodeErreur(vMessErreur, ref vMessage, ref vCodeErreur, ref vInfoSup))
                        vErreur = "(" + vCodeErreur + ") " + Global.TrimGarbage(vMessage);
                    else vErreur = vMessErreur;
                    Global.ShowMessageErr(vErreur, "Relevé non disponible ");
                    Global.LogListe("RELEVE", vNoTransaction, vMessErreur);
                }
                vResultat = false;
            }
            Global.LogTransmission(Global.PathFichierLog, "Reception releve", FichierZipRecu, vRetour,
                                   ref vMessErreur, ref vMessException, vNoTransaction, vResultat);
            return vResultat;
        }

        internal bool RecevoirEtat(ref string FichierZipRecu)
        {
            bool vResultat;
            string vRetour = "", vNoTransaction = "", vMessErreur = "", vMessException = "";
            this.Cursor = Cursors.WaitCursor;
            StatusBarPanel1.Text = "Réception de l'état de compte en cours...";
            string vMessage = null, vCodeErreur = null, vInfoSup = null;
            if (Soap.xDemanderEtat(Global.ParmIdMachine, Global.ParmPwMachine, Global.ParmNoIntervenant, NoAgence,
                                   ref FichierZipRecu, ref vRetour, ref vNoTransaction, ref vMessErreur,
                                   ref vMessException, Global.ParmDirRalnevo))
            {
                this.Cursor = Cursors.Default;
                StatusBarPanel1.Text = "Réception de l'état de compte terminée avec succès";
                Global.LogListe("ETAT", vNoTransaction, "");
                if (SysUtils.UpperCase(DelphiSystem.ParamStr(2)) != "MEDIRAM")
                    Global.ShowMessage("Réception complétée avec succès.\r\rN'oubliez pas de fusionner votre état de compte.");
                vResultat = true;
            }
            else
            {
                this.Cursor = Cursors.Default;
                StatusBarPanel1.Text = "Réception de l'état de compte terminée avec erreur";
                if (!string.IsNullOrEmpty(vMessErreur))
                {
                    string vErreur;
                    if (Global.ExtraireCodeErreur(vMessErreur, ref vMessage, ref vCodeErreur, ref vInfoSup))
                        vErreur = "(" + vCodeErreur + ") " + Global.TrimGarbage(vMessage);
                    else vErreur = vMessErreur;
                    Global.ShowMessageErr(vErreur, "État non disponible ");
                    vResultat = false;
                    Global.LogListe("ETAT", vNoTransaction, vMessErreur);
                }
                else
                {
                    vMessException = Global.ChangerCodeException(vMessException);
                    Global.ShowMessageErr(vMessException, "Erreur réception état de compte");
                    vResultat = false;
                }
            }
            Global.LogTransmission(Global.PathFichierLog, "Reception E.C.", FichierZipRecu, vRetour,
                                   ref vMessErreur, ref vMessException, vNoTransaction, vResultat);
            return vResultat;
        }

        internal bool CreerZipToSend(ref TStringList MaStringList, ref object PathFileZipToSend, char ModeRemun)
        {
            this.Cursor = Cursors.WaitCursor;
            StatusBarPanel1.Text = "Préparation du fichier en cours...";
            bool vResultat;
            string vFichierZip = "";
            if (Fichiers.ZipperXML(ref vFichierZip, ref ModeRemun, ref MaStringList))
            {
                if (string.IsNullOrEmpty(SysUtils.Trim(vFichierZip)))
                    vResultat = false;
                else
                {
                    vFichierZip = SysUtils.ExtractFileName(vFichierZip);
                    PathFileZipToSend = Global.ParmDirRalnevo + "\\" + vFichierZip;
                    vResultat = true;
                }
            }
            else vResultat = false;
            this.Cursor = Cursors.Default;
            StatusBarPanel1.Text = "Préparation du fichier terminée";
            return vResultat;
        }

        internal bool Decompresser(string TypeFichier, string FichierToUnzip)
        {
            bool vResultat = true;
            string vFichierExtrait = null, vMessResultat = null;
            if (TypeFichier == "Relevé")
            {
                if (!Dezipper(FichierToUnzip, ref vFichierExtrait, ref vMessResultat))
                {
                    MessageBox.Show("Erreur : " + vMessResultat, "Erreur:", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    vResultat = false;
                }
                else if (!RenommerFichier(vFichierExtrait, "releve", Global.ParmDirRalnevo))
                    MessageBox.Show("Erreur: impossible de renommer le fichier relevé", "Remarque",
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else if (!Dezipper(FichierToUnzip, ref vFichierExtrait, ref vMessResultat))
            {
                MessageBox.Show("Erreur : " + vMessResultat, "Erreur:", MessageBoxButtons.OK, MessageBoxIcon.Error);
                vResultat = false;
            }
            else if (!RenommerFichier(vFichierExtrait, "etat", Global.ParmDirRalnevo))
                MessageBox.Show("Erreur: impossible de renommer le fichier état", "Remarque",
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
            return vResultat;
        }

        internal bool Dezipper(string FichierToUnzip, ref string FichierExtrait, ref string Resultat)
        {
            XceedZipClass vZip;
            bool vResultat = true;
            FichierExtrait = "";
            Resultat = "";
            xcdError vErreur;
            try
            {
                vZip = new XceedZipClass();
                vZip.License("YOUR-XCEED-LICENSE-KEY");
                vZip.ZipFilename = FichierToUnzip;
                vZip.UnzipToFolder = Global.ParmDirRalnevo;
            }
            catch (Exception eee)
            {
                Resultat = "(XceedzipClass.Create) " + eee.Message;
                return false;
            }
            try
            {
                vErreur = vZip.Unzip();
            }
            catch (Exception eee)
            {
                Resultat = "(XceedzipClass.Unzip) " + eee.Message;
                TObjectHelper.Free(vZip);
                return false;
            }
            switch (vErreur)
            {
                case xcdError.xerSuccess:
                    break;
                case xcdError.xerWarnings:
                    break;
                default:
                    Resultat = "Erreur décompression";
                    if (vErreur == xcdError.xerEmptyZipFile) Resultat = Resultat + " Fichier zip vide";
                    else if (vErreur == xcdError.xerBusy) Resultat = Resultat + " Fichier zip déjà utilisé";
                    else if (vErreur == xcdError.xerNothingToDo) Resultat = Resultat + " rien à faire";
                    else if (vErreur == xcdError.xerOpenZipFile) Resultat = Resultat + " ouverture impossible";
                    else if (vErreur == xcdError.xerFilesSkipped) Resultat = Resultat + " (Files Skipped)";
                    else Resultat = Resultat + " (indéterminé)";
                    vResultat = false;
                    break;
            }
            TObjectHelper.Free(vZip);
            if (vResultat)
            {
                FichierExtrait = SysUtils.ExtractFileName(FichierToUnzip);
                FichierExtrait = SysUtils.UpperCase(FichierExtrait);
                FichierExtrait = Global.RetirerMot(FichierExtrait, ".ZIP");
                FichierExtrait = FichierExtrait + ".TXT";
                if (!SysUtils.FileExists(Global.ParmDirRalnevo + "\\" + FichierExtrait))
                {
                    Resultat = "Erreur Fichier extrait introuvable";
                    vResultat = false;
                    FichierExtrait = "";
                }
            }
            return vResultat;
        }

        internal bool RenommerFichier(string FichierDe, string FichierA, string Repertoire)
        {
            FichierDe = Repertoire + "\\" + FichierDe;
            FichierA = Repertoire + "\\" + FichierA;
            File.Copy(FichierDe, FichierA, true);
            if (File.Exists(FichierDe))
                File.Delete(FichierDe);
            return File.Exists(FichierA);
        }

        internal void EnvoyerLesFactures(TStringList MaStringList, char ModeRemun)
        {
            bool blnCreerZipToSend;
            string vZipFile = null;
            object vfileObject = (vZipFile as object);
            blnCreerZipToSend = CreerZipToSend(ref MaStringList,ref vfileObject,ModeRemun);
            vZipFile = vfileObject as string;
            if(blnCreerZipToSend)
            {
                string vFichierExpedie = SysUtils.ExtractFileName(vZipFile);
                if(EnvoyerFactures(vFichierExpedie,vZipFile))
                {
                    if(File.Exists(vZipFile))
                    {
                        SauverleZip(vZipFile,MaStringList,ModeRemun);
                        switch (ModeRemun)
                        {
                        case 'M':break;
                        case 'V':break;
                        default:
                            {
                                if(ModeRemun != 'D') return;
                                break;
                            }
                        }
                        EcrireFichierDateEnvoi(MaStringList);
                    }

                }
                else 
                {
                    if(File.Exists(vZipFile))
                    {
                        File.Copy(vZipFile,vZipFile+".bkp",true);
                        File.Delete(vZipFile);
                    }

                    RamenerLesFichiers(MaStringList, ModeRemun);
                }

            }

        }

        internal System.DateTime GetDateLimiteEpuration(string nbJrs)
        {
            System.DateTime result;
            try
            {
                result = System.DateTime.Now.AddDays(-Convert.ToInt32(nbJrs));
            }
            catch (Exception)
            {
                // Without a number of days to keep, nothing is old enough to be purged.
                result = System.DateTime.MinValue;
            }

            return result;
        }

        internal void EpurerFichiersBackup(TFormEpurationAttente FormEpur)
        {
            int i;
            System.IO.DirectoryInfo dInfo;
            System.DateTime dateLimite;
            string filtreFile;
            try
            {
                dInfo = new System.IO.DirectoryInfo(Global.ParmDirRalnevo + "\\");
                dateLimite = GetDateLimiteEpuration(Global.ParmRegis);
                filtreFile = "E*.zip.bkp";
                ((Control)FormEpur.LabelEtape).Text = "Étape 5 de 5";
                FormEpur.ProgressBar.Value = 0;
                System.IO.FileInfo[] vFichiers;
                FormEpur.ProgressBar.Maximum = (vFichiers = dInfo.GetFiles(filtreFile)) == null ?
                    0 : vFichiers.Length;
                i = (dInfo.GetFiles(filtreFile) == null ? 0 : dInfo.GetFiles(filtreFile).Length) - 1;
                if(i >= 0)do 
                {
                    FormEpur.ProgressBar.PerformStep();
                    if(dInfo.GetFiles(filtreFile)[i].LastWriteTime < dateLimite) 
                    dInfo.GetFiles(filtreFile)[i].Delete();
                    --i;
                }while (i != -1);
            }
            catch (Exception)
            {
            }

        }

        internal bool SauverleZip(string NomDuZip)
        {
            bool normalSauve;
            normalSauve = false;
            if(File.Exists(NomDuZip))
            {
                File.Copy(NomDuZip,NomDuZip+".bkp",true);
                File.Delete(NomDuZip);
                normalSauve = true;
            }

            return normalSauve;
        }

        internal bool SauverleZip(string NomDuZip, TStringList maStringList, char progClient)
        {
            int i, vNombre;
            bool result = false;
            if(File.Exists(NomDuZip))
            {
                File.Copy(NomDuZip,NomDuZip+".bkp",true);
                File.Delete(NomDuZip);
                i = 0;
                vNombre = (maStringList.Count - 1);
                if(vNombre >= i)
                {
                    vNombre++;
                    do 
                    {
                        if(progClient == 'M' || progClient == 'D')
                        {
                            File.Delete(Global.cDirRalnevo + maStringList.get_Strings(i) + ".bkp");
                            File.Delete(Global.cDirRalnevo + maStringList.get_Strings(i).Substring(0,7) + ".req.bkp");
                        }
                        else 
                        {
                            if(progClient == 'V')
                                File.Delete(Global.cDirRalnevo + maStringList.get_Strings(i).Substring(0,7) + ".vac.bkp");
                            else  File.Delete(Global.cDirRalnevo + maStringList.get_Strings(i).Substring(0,7) + ".sal.bkp");
                            File.Delete(Global.cDirRalnevo + maStringList.get_Strings(i).Substring(22,8) + ".dat.bkp");
                            File.Delete(Global.cDirRalnevo + maStringList.get_Strings(i).Substring(22,8) + ".bkp");
                        }

                        i++;
                    }while (i != vNombre);
                }

                result = true;
            }

            return result;
        }

        internal bool VerifierSilyaeuPanne()
        {
            int vrecherche;
            Borland.Vcl.SysUtils.TSearchRec leSearch = default(Borland.Vcl.SysUtils.TSearchRec);
            bool vresult = false;
            vrecherche = SysUtils.FindFirst(Global.ParmDirRalnevo + "\\*.*", SysUtils.faAnyFile, ref leSearch);
            if(vrecherche == 0)
            do 
            {
                if(leSearch.Name != "." && leSearch.Name != "..")
                {
                    if(SysUtils.UpperCase(Global.FinDuMot(leSearch.Name,4)) == ".XML")
                    {
                        string vNom = leSearch.Name;
                        if((vNom != null ? vNom.Length : 0) == 11)
                        {
                            if(File.Exists(Global.ParmDirRalnevo + "\\" + leSearch.Name))
                            File.Delete(Global.ParmDirRalnevo + "\\" + leSearch.Name);
                        }

                    }

                    if(SysUtils.UpperCase(Global.FinDuMot(leSearch.Name,7)) == "RAM.BKP" || 
                       SysUtils.UpperCase(Global.FinDuMot(leSearch.Name,7)) == "REQ.BKP" || 
                       SysUtils.UpperCase(Global.FinDuMot(leSearch.Name,7)) == "VAC.BKP" || 
                       SysUtils.UpperCase(Global.FinDuMot(leSearch.Name,7)) == "SAL.BKP")
                    {
                        string vNom = leSearch.Name;
                        if((vNom != null ? vNom.Length : 0) == 15)
                        {
                            RenommerLeBkp(leSearch.Name);
                            vresult = true;
                        }

                    }

                    if(SysUtils.UpperCase(Global.FinDuMot(leSearch.Name,4)) == ".BKP")
                    {
                        if(SysUtils.UpperCase(Global.DebutDuMot(leSearch.Name,1)) == "H" || SysUtils.UpperCase(Global.DebutDuMot(leSearch.Name,1)) == "X" || 
                           SysUtils.UpperCase(Global.DebutDuMot(leSearch.Name,1)) == "S")
                        {
                            RenommerLeBkp(leSearch.Name);
                            vresult = true;
                        }

                    }

                }

                vrecherche = SysUtils.FindNext(ref leSearch);
            }while (vrecherche == 0);
            SysUtils.FindClose(ref leSearch);
            return vresult;
        }

        internal void RenommerLeBkp(string NomDufichier)
        {
            string NouveauNom;
            if(File.Exists(Global.ParmDirRalnevo + "\\" + NomDufichier))
            {
                NouveauNom = Global.DebutDuMot(NomDufichier, (NomDufichier != null ? NomDufichier.Length : 0) - 4);
                RenommerFichier(NomDufichier,NouveauNom,Global.ParmDirRalnevo);
            }

        }

        internal void RamenerLesFichiers(TStringList MaStringList, char ProgClient)
        {
            int i, vNombre;
            i = 0;
            vNombre = (MaStringList.Count - 1);
            if(vNombre >= i)
            {
                vNombre++;
                do 
                {
                    if(ProgClient == 'M')
                    {
                        RenommerLeBkp(MaStringList.get_Strings(i) + ".bkp");
                        RenommerLeBkp(MaStringList.get_Strings(i).Substring(0,7) + ".req.bkp");
                    }
                    else if(ProgClient == 'D')
                    {
                        RenommerLeBkp(MaStringList.get_Strings(i) + ".bkp");
                        RenommerLeBkp(MaStringList.get_Strings(i).Substring(0,7) + ".req.bkp");
                    }
                    else 
                    {
                        if(ProgClient == 'V')
                            RenommerLeBkp(MaStringList.get_Strings(i).Substring(0,7) + ".vac.bkp");
                        else  RenommerLeBkp(MaStringList.get_Strings(i).Substring(0,7) + ".sal.bkp");
                        RenommerLeBkp(MaStringList.get_Strings(i).Substring(22,8) + ".dat.bkp");
                        RenommerLeBkp(MaStringList.get_Strings(i).Substring(22,8) + ".bkp");
                    }

                    i++;
                }while (i != vNombre);
            }

        }

        internal void EcrireFichierDateEnvoi(TStringList MaStringList)
        {
            int vidx, vNombre;
            StreamWriter vLogFileStreamWriter;
            string vEnvoiFilePath = SysUtils.ExtractFilePath(DelphiSystem.ParamStr(0))+"\\"+"dateenvoi.dat";
            if(File.Exists(vEnvoiFilePath)) vLogFileStreamWriter = File.AppendText(vEnvoiFilePath);else 
                                                                     vLogFileStreamWriter = new StreamWriter(vEnvoiFilePath,true);
            vidx = 0;
            vNombre = (MaStringList.Count - 1);
            if(vNombre >= vidx)
            {
                vNombre++;
                do 
                {
                    System.DateTime vdttmTemps = (System.DateTime)SysUtils.Now();
                    vLogFileStreamWriter.WriteLine(Copier(MaStringList.get_Strings(vidx).ToString(),1,7)+"="
                                                   + vdttmTemps.ToString("yyyy-MM-dd HH:mm:ss"));
                    vidx++;
                }while (vidx != vNombre);
            }

            vLogFileStreamWriter.Close();
            TObjectHelper.Free(vLogFileStreamWriter);
        }

        internal bool DirRalnevoExist()
        {
            bool b = true;
            if(!Directory.Exists(Global.ParmDirRalnevo))
            {
                if(Global.QuestionYesNo("Le répertoire RALNEVO spécifié dans les paramètres de base n\'existe pas.\r\r"
                                        + "Voulez-vous le modifier ?", "Paramètres de base") == b)
                {
                    TFormParametres vfrmParametres;
                    vfrmParametres = new TFormParametres();
                    vfrmParametres.ShowDialog();
                    Global.ChargerLesParametres();
                    ((Component)vfrmParametres).Dispose();
                }

                if(Directory.Exists(Global.ParmDirRalnevo))
                {
                    clearXmlRestant(Global.ParmDirRalnevo);
                    return true;
                }
                else 
                    return false;
            }
            else 
            {
                clearXmlRestant(Global.ParmDirRalnevo);
                return true;
            }
        }

        internal void ToolButtonEnvFactures_Click()
        {
            AjouterLogDetail("Debut");
            Global.ZipExistant = false;
            TFormListeLots vfrmListeLots = null;
            TFormAttente vfrmAttente = null;
            TStringList vMaListeRam, vMaListeVac, vMaListeSal, vMaListeDnt;
            int wNbFactures, wNbFacturesVac, wNbFacturesSal, wNbFacturesDnt;
            vMaListeRam = new TStringList();
            vMaListeVac = new TStringList();
            vMaListeSal = new TStringList();
            vMaListeDnt = new TStringList();
            vfrmListeLots = new TFormListeLots();
            AjouterLogDetail("FormListeLots.Create");
            ((Control)vfrmListeLots).Tag = (object)(byte)0;
            if(vfrmListeLots.ShowDialog() == DialogResult.OK)
            {
                AjouterLogDetail("FormListeLots.showdialog = ok");
                wNbFactures = vfrmListeLots.ChargerMaStringList(ref vMaListeRam,"ram");
                wNbFacturesVac = vfrmListeLots.ChargerMaStringList(ref vMaListeVac,"vac");
                wNbFacturesSal = vfrmListeLots.ChargerMaStringList(ref vMaListeSal,"sal");
                wNbFacturesDnt = vfrmListeLots.ChargerMaStringList(ref vMaListeDnt,"dnt");
                ((Component)vfrmListeLots).Dispose();
                if(SysUtils.UpperCase(DelphiSystem.ParamStr(2)) != "SERVEUR")
                {
                    vfrmAttente = new TFormAttente();
                    ((Control)vfrmAttente).Show();
                    ((Control)vfrmAttente).Update();
                }

                TStringList vMaStringList;
                if(Global.ParmCbAlacte)vMaStringList = vMaListeRam;else  
                                                         vMaStringList = vMaListeDnt;
                if(Fichiers.DetecterReqVacEtSalManquant(Global.ParmDirRalnevo,vMaStringList))
                {
                    AjouterLogDetail("DetecterReqVacEtSalManquant");
                    if(SysUtils.UpperCase(DelphiSystem.ParamStr(2)) == "SERVEUR")
                    {
                        AjouterLogDetail("DetecterReqVacEtSalManquant par le SERVEUR");
                        if(vfrmAttente != null)
                        ((Component)vfrmAttente).Dispose();
                        return;
                    }
                }

                if(Global.ParmCbAlacte && wNbFactures > 0)
                {
                    AjouterLogDetail("Mode Acte checked et nbRam > 0");
                    if(Connexion.AssurerUneConnexion())
                    {
                        AjouterLogDetail("Avant EnvoyerLesFactures Rams");
                        EnvoyerLesFactures(vMaListeRam,'M');
                    }

                }

                if(Global.ParmCbVac && wNbFacturesVac > 0)
                {
                    AjouterLogDetail("Mode Vac checked et nbVac > 0");
                    if(Connexion.AssurerUneConnexion())
                    {
                        AjouterLogDetail("Avant EnvoyerLesFactures Vacs");
                        EnvoyerLesFactures(vMaListeVac,'V');
                    }

                }

                if(Global.ParmCbSal && wNbFacturesSal > 0)
                {
                    AjouterLogDetail("Mode Sal checked et nbSal > 0");
                    if(Connexion.AssurerUneConnexion())
                    {
                        AjouterLogDetail("Avant EnvoyerLesFactures Sals");
                        EnvoyerLesFactures(vMaListeSal,'S');
                    }

                }

                if(Global.ParmRbDent && wNbFacturesDnt > 0)
                {
                    AjouterLogDetail("Mode Acte checked et nbDnt > 0");
                    if(Connexion.AssurerUneConnexion())
                    {
                        AjouterLogDetail("Avant EnvoyerLesFactures Dnts");
                        EnvoyerLesFactures(vMaListeDnt,'D');
                    }

                }

                AjouterLogDetail("Fin des Envois de factures");
                vMaListeRam.Free();
                vMaListeVac.Free();
                vMaListeSal.Free();
                vMaListeDnt.Free();
                ((ContainerControl)this).ActiveControl = this.ListBox;
                if(vfrmAttente != null)
                ((Component)vfrmAttente).Dispose();
                if(Global.IndValiderLot)Global.AfficherIndicationPourValiderLot(1);
                if(SysUtils.UpperCase(DelphiSystem.ParamStr(2)) != "SERVEUR" && !string.IsNullOrEmpty(SysUtils.UpperCase(DelphiSystem.ParamStr(2))))
                Application.Exit();
            }
            else 
            {
                AjouterLogDetail("FormListeLots.showdialog = cancel");
                vMaListeRam.Free();
                vMaListeVac.Free();
                vMaListeSal.Free();
                vMaListeDnt.Free();
                ((Component)vfrmListeLots).Dispose();
                if(SysUtils.UpperCase(DelphiSystem.ParamStr(2)) != "SERVEUR" && !string.IsNullOrEmpty(SysUtils.UpperCase(DelphiSystem.ParamStr(2))))Application.Exit();
            }

        }

        internal void ToolButtonRecvReleve_Click()
        {
            if(SysUtils.FileExists(Global.ParmDirRalnevo+"\\"+"releve"))
            MessageBox.Show("Avertissement: Il y a déjà un fichier relevé qui n\'a pas été fusionné. \r\r"
                            + "Pour recevoir le nouveau relevé, veuillez fusionner ce dernier relevé.",
                "Remarque",MessageBoxButtons.OK,MessageBoxIcon.Warning);
            else
            {
                TFormAttente vfrmAttente;
                string vFichierZipRecu = "";
                vfrmAttente = null;
                if(Connexion.AssurerUneConnexion())
                {
                    if(SysUtils.UpperCase(DelphiSystem.ParamStr(2)) != "SERVEUR")
                    {
                        vfrmAttente = new TFormAttente();
                        ((Control)vfrmAttente).Show();
                        ((Control)vfrmAttente).Update();
                    }

                    if(RecevoirReleve(ref vFichierZipRecu) && 
                        Decompresser("Relevé",Global.ParmDirRalnevo+"\\"+vFichierZipRecu))
                        SauverleZip(Global.ParmDirRalnevo+"\\"+vFichierZipRecu);
                    if(vfrmAttente != null)
                    ((Component)vfrmAttente).Dispose();
                }

                if(SysUtils.UpperCase(DelphiSystem.ParamStr(2)) != "SERVEUR" && !string.IsNullOrEmpty(SysUtils.UpperCase(DelphiSystem.ParamStr(2))))Application.Exit();
                ((ContainerControl)this).ActiveControl = this.ListBox;
            }

        }

        internal void ToolButtonRecvEtat_Click()
        {
            if(SysUtils.FileExists(Global.ParmDirRalnevo+"\\"+"etat"))
            MessageBox.Show("Avertissement: Il y a déjà un fichier état qui n\'a pas été fusionné.\r\r"
                            + "Pour recevoir le nouveau fichier, veuillez fusionner l\'état de compte précédent.","Erreur",
                MessageBoxButtons.OK,MessageBoxIcon.Warning);
            else 
            {
                TFormAttente vfrmAttente;
                string vFichierZipRecu = "";
                vfrmAttente = null;
                if(Connexion.AssurerUneConnexion())
                {
                    if(SysUtils.UpperCase(DelphiSystem.ParamStr(2)) != "SERVEUR")
                    {
                        vfrmAttente = new TFormAttente();
                        ((Control)vfrmAttente).Show();
                        ((Control)vfrmAttente).Update();
                    }

                    if(RecevoirEtat(ref vFichierZipRecu) && 
                        Decompresser("État de compte",Global.ParmDirRalnevo+"\\"+vFichierZipRecu))
                        SauverleZip(Global.ParmDirRalnevo+"\\"+vFichierZipRecu);
                    if(vfrmAttente != null)
                    ((Component)vfrmAttente).Dispose();
                }

                if(SysUtils.UpperCase(DelphiSystem.ParamStr(2)) != "SERVEUR" && !string.IsNullOrEmpty(SysUtils.UpperCase(DelphiSystem.ParamStr(2))))Application.Exit();
                ((ContainerControl)this).ActiveControl = this.ListBox;
            }

        }

        internal void clearXmlRestant(string Dir)
        {
            try
            {
                while (Directory.GetFiles(Dir, "*.xml")[0] != null)
                   File.Delete(Directory.GetFiles(Dir,"*.xml")[0]);
            }
            catch (Exception)
            {
            }

        }

        internal bool LogicielsSoftExist()
        {
            int rtemp;
            string vPathMediRam;
            if(SysUtils.UpperCase(DelphiSystem.ParamStr(2)) != "SERVEUR" && 
                !SysUtils.FileExists(SysUtils.ExtractFileDir(DelphiSystem.ParamStr(0))+"\\"+"soft.txt"))
            {
                vPathMediRam = SysUtils.ExtractFileDir(Global.ParmDirRalnevo)+"\\"+"exec"+"\\";
                if(!SysUtils.FileExists(vPathMediRam+"mediram.exe") && 
                   !SysUtils.FileExists(vPathMediRam+"vacation.exe") && 
                   !SysUtils.FileExists(vPathMediRam+"medrx.exe"))rtemp = 0;else rtemp = 1;
                return rtemp != 0;
            }
            else return true;
        }

        internal void AjouterLogDetail(string Mess)
        {
            StreamWriter FileOutPut;
            string strTemp;
            if(SysUtils.UpperCase(DelphiSystem.ParamStr(2)) == "SERVEUR")
            {
                strTemp = Global.ParmDirLog+"\\"+"LogDetailSvr.txt";
                FileOutPut = new StreamWriter(strTemp,true);
                FileOutPut.WriteLine(SysUtils.DateToStr(SysUtils.Now())+" "+
                                     SysUtils.TimeToStr(SysUtils.Now())+" "+Mess);
                FileOutPut.Close();
                TObjectHelper.Free(FileOutPut);
            }

        }

        internal void Epuration(string LePath, TFormEpurationAttente FormEpur, string Etape)
        {
            TStringList MaStringList;
            if(File.Exists(LePath))
            {
                ((Control)FormEpur.LabelEtape).Text = "Étape "+Etape+" de 5";
                MaStringList = new TStringList();
                MaStringList.LoadFromFile(LePath);
                FormEpur.ProgressBar.Maximum = MaStringList.Count;
                FormEpur.ProgressBar.Value = 0;
                if(MaStringList.Count > 0)
                {
                    int vIndex;
                    vIndex = MaStringList.Count - 1;
                    if(vIndex >= 0)
                    do 
                    {
                        try
                        {
                            FormEpur.ProgressBar.PerformStep();
                            TDateTime vT;
                            if(MaStringList.get_Strings(vIndex).Length > 19 && 
                                SysUtils.TryStrToDateTime(SysUtils.Trim(MaStringList.get_Strings(vIndex).Substring(0,19)),
                                                          out vT) && vT < (TDateTime)GetDateLimiteEpuration(Global.ParmRegis))
                            MaStringList.Delete(vIndex);
                        }
                        catch (Exception)
                        {
                        }

                        vIndex--;
                    }while (vIndex != -1);
                }

                MaStringList.SaveToFile(LePath,System.Text.Encoding.UTF8);
                MaStringList.Free();
            }

        }

        internal void ChargerListBox()
        {
            String vLigne;
            this.ListBox.Items.Clear();
            StreamReader fich;
            try
            {
                fich = new StreamReader(Global.PathFichierListe);
            }
            catch (Exception)
            {
                return;
            }

            for(vLigne = fich.ReadLine(); !string.IsNullOrEmpty(vLigne); vLigne = fich.ReadLine())
            this.ListBox.Items.Add(vLigne);
            fich.Close();
            TObjectHelper.Free(fich);
            if(this.ListBox.Items.Count > 0)
            this.ListBox.SelectedIndex = this.ListBox.Items.Count - 1;
        }

		#endregion
    }
}
