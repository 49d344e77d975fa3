/*
 * Loads program settings into static fields and provides shared helpers for a Windows Forms
 * program. The helpers cover log writing, message dialogs, extraction of tagged values from
 * XML-like strings, field validation and listing zip contents. ChargerLesParametres or
 * UpdateParmPWetDatePW must run before any log writer, because every log path is built from
 * ParmDirLog. When the second command-line argument is "SERVEUR", each dialog helper writes to
 * LogDetailSvr.txt instead of showing a window, and QuestionYesNo answers yes. A second namespace
 * declares an empty Unit class.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web;
using System.Windows.Forms;
using System.IO;
using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;
using Borland.Vcl.SysUtils;
using Borland.Vcl.Classes;
using DelphiSystem = Borland.Delphi.System.Unit;
using SysUtils = Borland.Vcl.SysUtils.Unit;
namespace tipi_global
{
	public class Unit
	{
		public static string ParmUser;
		public static string ParmPassword;
		public static string ParmNoIntervenant;
		public static string ParmDirRalnevo;
		public static string ParmIdMachine;
		public static string ParmPwMachine;
		public static string ParmDirLog;
		public static string ParmDateMotDePasse;
		public static bool ParmCbAlacte;
		public static bool ParmCbVac;
		public static bool ParmCbSal;
		public static bool ParmCbCPvalide;
		public static bool ParmCbAutoDetectInet;
		public static string ParmMode;
		public static string ParmHisto;
		public static string ParmRegis;
		public static string ParmNoClient;
		/// <summary>
		/// The log paths below are derived from ParmDirLog when ChargerLesParametres or
		/// UpdateParmPWetDatePW runs. Until then they are null.
		/// </summary>
		public static string PathFichierLog;
		public static string PathFichierListe;
		public static string PathFichierLogValiderRam;
		/// <summary>
		/// ParmDirRalnevo with a trailing backslash, so callers can append a file name directly.
		/// </summary>
		public static string cDirRalnevo;
		public static bool ParmRbDent;
		public static bool Envoi;
		public static bool Selectionne;
		public static bool _errLigneRamVide;
		public static bool _errAttes;
		public static bool _errNce;
		public static bool _errEnrg;
		public static bool _errAgence;
		public static bool _errDisp;
		public static bool _errCptAdm;
		public static bool _errRefnt;
		public static bool _errDiagn;
		public static bool _errEtab;
		public static bool _errAdmis;
		public static bool _errSorti;
		public static bool _errKm;
		public static bool _errMntKm;
		public static bool _errAccid;
		public static bool _errTotDem;
		public static bool _errNam;
		public static bool _errCam;
		public static bool _errExpirCam;
		public static bool _errNaiss;
		public static bool _errSexe;
		public static bool _errCodeP;
		public static bool _errDateA;
		public static bool _errPlageHre;
		public static bool _errCodeA;
		public static bool _errRole;
		public static bool _errUnite;
		public static bool _errMod;
		public static bool _errMntA;
		public static bool _errAnMois;
		public static bool _errJr;
		public static bool _errCodeAV;
		public static bool _errNbre;
		public static bool _errMntV;
		public static bool _errCS;
		/// <summary>
		/// GetNomFichier replaces this list with a new one on every call, even when the file cannot
		/// be opened.
		/// </summary>
		public static TStringList listeFichTransmis;
		public static bool ZipExistant;
		public static bool IndValiderLot;
		/// <summary>
		/// LogListe reads this for the ACTIVERPW operation: "Activé" when true, "ERR" when false.
		/// </summary>
		public static bool pwActive;
		/// <summary>
		/// When non-null, LogListe adds each of its lines to this form's ListBox as well as to the
		/// file.
		/// </summary>
		public static tipi_principale.TFormPrincipale FormePrinc;
		public static string Avoir_Version()
		{
			int NoLettre;
			string Avoir_Version_ = default(string);
			try
			{
				NoLettre = System.Convert.ToInt32(Copy(Application.ProductVersion, 5, 1));
				Avoir_Version_ =  Copy(Application.ProductVersion, 1, 3) + ((char)(NoLettre + 64)).ToString();
			}
			catch (System.Exception)
			{
				// If the fifth character is not a number, ToInt32 throws and only the
				// three-character prefix is returned.
				Avoir_Version_ = Copy(Application.ProductVersion, 1, 3);
			}
			return Avoir_Version_;
		}
		/// <summary>
		/// Reads the parameters form configuration, then the purge parameters, into the static
		/// fields, and derives the three log paths and cDirRalnevo. Each form is disposed once its
		/// values are copied.
		/// </summary>
		public static void ChargerLesParametres()
		{
			tipi_parametres.TFormParametres Formp = new tipi_parametres.TFormParametres();
			Formp.ReadConfiguration();
			ParmUser = Formp.UserFromParm;
			ParmPassword = Formp.PasswordFromParm;
			ParmNoIntervenant = Formp.NoIntervenantFromParm;
			ParmDirRalnevo = Formp.DirRalnevoFromParm;
			ParmDateMotDePasse = Formp.DateMotDePasseFromParm;
			ParmIdMachine = Formp.IdMachineFromParm;
			ParmPwMachine = Formp.PwMachineFromParm;
			ParmDirLog = Formp.DirLogFromParm;
			PathFichierLog = ParmDirLog + "\\" + "Cyberramq.log" ;
			PathFichierListe = ParmDirLog + "\\" + "Cyberramqliste.log" ;
			PathFichierLogValiderRam = ParmDirLog + "\\" + "ValiderRam.log" ;
			cDirRalnevo = ParmDirRalnevo + "\\" ;
			ParmCbAlacte = Formp.cbAlacteFromParm;
			ParmCbVac = Formp.cbVacFromParm;
			ParmCbSal = Formp.cbSalFromParm;
			ParmCbCPvalide = Formp.cbCPvalideFromParm;
			ParmCbAutoDetectInet = Formp.cbAutoDetectInetFromParm;
			ParmNoClient = Formp.NoClientFromParm;
			ParmRbDent = Formp.RbDentFromParm;
			((System.ComponentModel.Component)Formp).Dispose();
			//  Lecture des paramètres de l'épuration ...
			tipi_epuration.TFormEpurer Formepu = new tipi_epuration.TFormEpurer();
			Formepu.LireParametresEpuration();
			ParmHisto = Formepu.HistoriqueFromParam;
			ParmRegis = Formepu.RegistresFromParam;
			ParmMode = Formepu.ModeFromParam;
			((System.ComponentModel.Component)Formepu).Dispose();
		}
		/// <summary>
		/// Reloads every setting like ChargerLesParametres does, except the purge values. It then
		/// replaces the machine password and its date with NvPW and NvDate and writes the
		/// configuration back. Any exception along the way makes it return false; fields already
		/// assigned before the failure keep their new values.
		/// </summary>
		public static bool UpdateParmPWetDatePW(string NvPW, string NvDate)
		{
			bool UpdateParmPWetDatePW_ = default(bool);
			tipi_parametres.TFormParametres Formp;
			bool Rep = true;
			try
			{
				Formp = new tipi_parametres.TFormParametres();
				Formp.ReadConfiguration();
				ParmUser = Formp.UserFromParm;
				ParmPassword = Formp.PasswordFromParm;
				ParmNoIntervenant = Formp.NoIntervenantFromParm;
				ParmDirRalnevo = Formp.DirRalnevoFromParm;
				ParmDateMotDePasse = Formp.DateMotDePasseFromParm;
				ParmIdMachine = Formp.IdMachineFromParm;
				ParmPwMachine = Formp.PwMachineFromParm;
				ParmDirLog = Formp.DirLogFromParm;
				PathFichierLog = ParmDirLog + "\\" + "Cyberramq.log" ;
				PathFichierListe = ParmDirLog + "\\" + "Cyberramqliste.log" ;
				PathFichierLogValiderRam = ParmDirLog + "\\" + "ValiderRam.log" ;
				cDirRalnevo = ParmDirRalnevo + "\\" ;
				// The new values are set on the form before WriteConfiguration so that they are
				// saved. The statics are re-read from the form so they match what was written.
				Formp.PwMachineFromParm = NvPW;
				ParmPwMachine = Formp.PwMachineFromParm;
				Formp.DateMotDePasseFromParm = NvDate;
				ParmDateMotDePasse = Formp.DateMotDePasseFromParm;
				ParmCbAlacte = Formp.cbAlacteFromParm;
				ParmCbVac = Formp.cbVacFromParm;
				ParmCbSal = Formp.cbSalFromParm;
				ParmRbDent = Formp.RbDentFromParm;
				ParmCbCPvalide = Formp.cbCPvalideFromParm;
				ParmCbAutoDetectInet = Formp.cbAutoDetectInetFromParm;
				ParmNoClient = Formp.NoClientFromParm;
				Formp.WriteConfiguration();
				((System.ComponentModel.Component)Formp).Dispose();
			}
			catch (System.Exception)
			{
				Rep = false;
			}
			UpdateParmPWetDatePW_ = Rep;
			return UpdateParmPWetDatePW_;
		}
		/// <summary>
		/// In server mode the message is appended to LogDetailSvr.txt; otherwise it is shown in an
		/// information dialog titled CyberRALNEVO.
		/// </summary>
		public static void ShowMessage(string Mess)
		{
			if (Comparer(DelphiSystem.ParamStr(2), "SERVEUR") == 0)
			{
				AjouterLogDetail(Mess);
			}
			else
			{
				MessageBox.Show(Mess, "CyberRALNEVO", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}
		public static void ShowMessageErr(string Mess, string Titre)
		{
			if (Comparer(DelphiSystem.ParamStr(2), "SERVEUR") == 0)
			{
				AjouterLogDetail(Mess);
			}
			else
			{
				MessageBox.Show(Mess, Titre, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		/// <summary>
		/// Appends one fixed-width line to the given log file. In server mode, or when the first
		/// argument is "MANUEL", it also rewrites LogSvr.txt with key=value lines describing the
		/// same transmission. The PathFichierLog parameter hides the static field of the same name.
		/// </summary>
		public static void LogTransmission(string PathFichierLog, string Operation, string FichierZip, string NoEchgFich, ref string MessageErreur, ref string CodeException, string AccRecep, bool Statut)
		{
			StreamWriter FichLog;
			// Creates the file empty when it is missing; the append writer later in the method
			// then adds to it.
			if (! SysUtils.FileExists(PathFichierLog) )
			{
				FichLog = new StreamWriter(PathFichierLog, true);
				FichLog.Close();
				TObjectHelper.Free(FichLog);
			}
			string Date = NowToDateStr();
			string Heure = NowToTimeStr();
			string Resultat;
			if (Statut) Resultat = "OK" ;
			else Resultat = "ERREUR" ;
			string CodeErr = default(string), TypeErr = default(string), LibelleErreur = default(string), TexteErr = "";
			// ExtraireCodeErreur fills its out arguments by position: CodeErr gets the Erreur tag,
			// TypeErr the CodeErreur tag and LibelleErreur the NomFichier tag. The text is
			// therefore the NomFichier value, a space, then the Erreur text. When there is no
			// Erreur tag, the raw message is used.
			if (ExtraireCodeErreur(MessageErreur, ref CodeErr, ref TypeErr, ref LibelleErreur)) TexteErr = TrimGarbage(LibelleErreur + " " + CodeErr);
			else TexteErr = MessageErreur;
			// Cut to 80 characters here. The %-50.50s column below then pads or cuts it again to
			// exactly 50 in the main log.
			if ( TexteErr.Length > 80) TexteErr = TexteErr.Substring(0, 80);
			// A non-empty exception code overrides both the error type and the text, whatever the
			// message held.
			if (Comparer(CodeException, "") != 0)
			{
				TypeErr = "(Exception)";
				TexteErr = CodeException;
			}
			FichLog = new StreamWriter(PathFichierLog, true);
			// Each %-N.Ns pads on the right and truncates to exactly N characters, so every line
			// has fixed columns: date 10, time 8, operation 17, result 6, and so on.
			string p_p = "%-10.10s %-8.8s %-17.17s %-6.6s %-20.20s %-20.20s %-15.15s %-50.50s";
			object[] p_va = new object[8];
			p_va[0] = Date;
			p_va[1] = Heure;
			p_va[2] = Operation;
			p_va[3] = Resultat;
			p_va[4] = FichierZip;
			p_va[5] = AccRecep;
			p_va[6] = TypeErr;
			p_va[7] = TexteErr;
			FichLog.WriteLine(SysUtils.Format(p_p, p_va ));
			FichLog.Close();
			TObjectHelper.Free(FichLog);
			//
			if (Comparer(DelphiSystem.ParamStr(2), "SERVEUR") == 0 || Comparer(DelphiSystem.ParamStr(1), "MANUEL") == 0)
			{
				string FichierLogSVR = ParmDirLog + "\\LogSvr.txt" ;
				if (Statut) Resultat = "Ok" ;
				else Resultat = "Err" ;
				// The append flag is false, so LogSvr.txt holds only the latest transmission,
				// written in the system default encoding.
				FichLog = new StreamWriter(FichierLogSVR, false, System.Text.Encoding.Default);
				p_p = "NoClient=%s";
				p_va = new object[1];
				p_va[0] = ParmNoClient;
				FichLog.WriteLine(SysUtils.Format(p_p, p_va ));
				p_p = "LeStatus=%s";
				p_va = new object[1];
				p_va[0] = Resultat;
				FichLog.WriteLine(SysUtils.Format(p_p, p_va ));
				p_p = "TipiRef=%s";
				p_va = new object[1];
				p_va[0] = FichierZip;
				FichLog.WriteLine(SysUtils.Format(p_p, p_va ));
				p_p = "TipiAccRecep=%s";
				p_va = new object[1];
				p_va[0] = AccRecep;
				FichLog.WriteLine(SysUtils.Format(p_p, p_va ));
				p_p = "TipiErrCode=%s";
				p_va = new object[1];
				p_va[0] = TypeErr;
				FichLog.WriteLine(SysUtils.Format(p_p, p_va ));
				p_p = "TipiErrDetail=%-80s";
				p_va = new object[1];
				p_va[0] = TrimGarbage(TexteErr);
				FichLog.WriteLine(SysUtils.Format(p_p, p_va ));
				FichLog.Close();
				TObjectHelper.Free(FichLog);
			}
		}
		/// <summary>
		/// Fills its three out arguments, by position, with the contents of the Erreur, CodeErreur
		/// and NomFichier tags. It returns true only when the Erreur tag is present and non-empty.
		/// </summary>
		public static bool ExtraireCodeErreur(string MessageErr, ref string TexteErr, ref string NoErr, ref string FichierErr)
		{
			bool ExtraireCodeErreur_ = default(bool);
			TexteErr = ExtraireUneValeur(MessageErr, "Erreur");
			NoErr = ExtraireUneValeur(MessageErr, "CodeErreur");
			FichierErr = ExtraireUneValeur(MessageErr, "NomFichier");
			ExtraireCodeErreur_ = Comparer(TexteErr, "") != 0;
			return ExtraireCodeErreur_;
		}
		/// <summary>
		/// Returns the text between the first &lt;Tag&gt; and the first &lt;/Tag&gt;, or "" when
		/// either is missing. Positions are 1-based. For "&lt;Erreur&gt;abc&lt;/Erreur&gt;" with
		/// Tag "Erreur": Pos1=1, start=1+6+2=9, Pos2=12, count=3, result "abc".
		/// </summary>
		public static string ExtraireUneValeur(string MaStringXml, string TagRecherche)
		{
			string ExtraireUneValeur_ = default(string);
			int Pos1 = DelphiSystem.Pos("<" + TagRecherche + ">", MaStringXml);
			int Pos2 = DelphiSystem.Pos("</" + TagRecherche + ">", MaStringXml);
			if (Pos1 > 0 && Pos2 > 0) ExtraireUneValeur_ = Copy(MaStringXml, Pos1 + ( TagRecherche?.Length ?? 0 ) + 2, Pos2 - (Pos1 + ( TagRecherche?.Length ?? 0 ) + 2));
			else ExtraireUneValeur_ = "";
			return ExtraireUneValeur_;
		}
		/// <summary>
		/// Deletes every "&amp;lt;" and "&amp;gt;" entity from the string; other entities stay.
		/// </summary>
		public static string TrimGarbage(string MaString)
		{
			string TrimGarbage_ = default(string);
			MaString = SysUtils.StringReplace(MaString, "&lt;", "", TReplaceFlags.rfReplaceAll);
			MaString = SysUtils.StringReplace(MaString, "&gt;", "", TReplaceFlags.rfReplaceAll);
			TrimGarbage_ = MaString;
			return TrimGarbage_;
		}
		/// <summary>
		/// Removes only the first occurrence of the word. For "ABCDE" without "CD": Pos1=3, Lg=2,
		/// Partie1="AB", Partie2=Copy(5, 5-2-2=1)="E", result "ABE". An empty or absent word
		/// returns the input unchanged.
		/// </summary>
		public static string RetirerMot(string MaString, string MotARetirer)
		{
			string RetirerMot_ = default(string);
			int Pos1 = DelphiSystem.Pos(MotARetirer, MaString);
			int Lg = ( MotARetirer?.Length ?? 0 );
			if (Pos1 == 0 || Lg == 0)
			{
				RetirerMot_ = MaString;
			}
			else
			{
				string Partie1;
				if (Pos1 == 1) Partie1 = "" ;
				else Partie1 = Copy(MaString, 1, Pos1 - 1) ;
				string Partie2 = Copy(MaString, Pos1 + Lg, ( MaString?.Length ?? 0 ) - (Pos1 - 1) - Lg);
				RetirerMot_ = Partie1 + Partie2;
			}
			return RetirerMot_;
		}
		/// <summary>
		/// In server mode there is no one to answer, so it returns true and logs the question.
		/// Otherwise it returns true only when the user clicks Yes.
		/// </summary>
		public static bool QuestionYesNo(string Mess, string Titre)
		{
			bool QuestionYesNo_ = default(bool);
			DialogResult Resultat;
			if (Comparer(DelphiSystem.ParamStr(2), "SERVEUR") == 0)
			{
				QuestionYesNo_ = true;
				AjouterLogDetail(Mess);
			}
			else
			{
				Resultat = MessageBox.Show(Mess, Titre, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				QuestionYesNo_ = Resultat == DialogResult.Yes;
			}
			return QuestionYesNo_;
		}
		public static void AfficherMessErr(string MessageErreur)
		{
			if (Comparer(DelphiSystem.ParamStr(2), "SERVEUR") == 0)
			{
				AjouterLogDetail(MessageErreur);
			}
			else
			{
				string CodeErr = "";
				string TypeErr = "";
				string LibelleErr = "";
				string MessageErr = "";
				// By position, LibelleErr gets the Erreur text and TypeErr the CodeErreur value.
				// The dialog therefore reads "<Erreur text>  (<CodeErreur>)".
				if (ExtraireCodeErreur(MessageErreur, ref LibelleErr, ref TypeErr, ref CodeErr)) MessageErr = TrimGarbage(LibelleErr) + "  (" + TypeErr + ")";
				else MessageErr = MessageErreur;
				MessageBox.Show(MessageErr, "Message D'erreur ", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		/// <summary>
		/// Shows the hint only outside server mode and only for indication number 1; any other
		/// number does nothing.
		/// </summary>
		public static void AfficherIndicationPourValiderLot(int noIndication)
		{
			if ((Comparer(DelphiSystem.ParamStr(2), "SERVEUR") != 0) && (noIndication == 1) )
			{
				string Mess = "Pour consulter le détail des erreurs d'un lot, veuillez valider ce lot individuellement";
				MessageBox.Show(Mess, "CyberRALNEVO", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}
		/// <summary>
		/// Returns boolErr. When it is true, it also writes a LogListe line with "LOT:
		/// &lt;noLot&gt;  Nb Err.: &lt;NbErr&gt;" as the reception column.
		/// </summary>
		public static bool AfficherErr(bool boolErr, string strOper, string noLot, int NbErr, string strErr)
		{
			bool AfficherErr_ = default(bool);
			AfficherErr_ = true;
			if (boolErr) LogListe(strOper, "LOT: " + noLot + "  Nb Err.: " + System.Convert.ToString(NbErr), strErr);
			else AfficherErr_ = false;
			return AfficherErr_;
		}
		/// <summary>
		/// Picks the result and description columns from the operation code. RELEVE and ETAT switch
		/// to "N/D" when TypeErr is non-empty. ERR and VIDE append " invalide" to TypeErr, and
		/// FILEMISSING uses TypeErr as is. The line goes to the list log file and, when a main form
		/// is set, to its ListBox.
		/// </summary>
		public static void LogListe(string Operation, string AccRecep, string TypeErr)
		{
			StreamWriter FichLog;
			string Date = NowToDateStr();
			string Heure = NowToTimeStr();
			string Resultat = default(string), TexteErr = default(string);
			if (Comparer(Operation, "ACTIVERPW") == 0)
			{
				if (pwActive) Resultat = "Activé" ;
				else Resultat = "ERR" ;
				TexteErr = "Mot de passe machine";
			}
			if (Comparer(Operation, "ENVOIDELOT") == 0)
			{
				Resultat = "Envoyé" ;
				TexteErr = "Lots de factures";
			}
			if (Comparer(Operation, "ERRENVOI") == 0)
			{
				Resultat = "ÉCHEC" ;
				TexteErr = "Lot via validation Ralnevo";
			}
			// These nested ifs have no braces, so the inner if/else is the whole body of the outer
			// if.
			if (Comparer(Operation, "RELEVE") == 0)
				if (Comparer(TypeErr, "") == 0)
				{
					Resultat = "Reçu" ;
					TexteErr = "Relevé";
				}
				else
				{
					Resultat = "N/D" ;
					TexteErr = "Relevé non disponible";
				}
			if (Comparer(Operation, "ETAT") == 0)
				if (Comparer(TypeErr, "") == 0)
				{
					Resultat = "Reçu" ;
					TexteErr = "État de compte";
				}
				else
				{
					Resultat = "N/D" ;
					TexteErr = "État non disponible";
				}
			if (Comparer(Operation, "CORRECTION") == 0)
			{
				Resultat = "Trouvé" ;
				TexteErr = "Code Postal invalide";
			}
			if (Comparer(Operation, "ERR") == 0)
			{
				Resultat = "ERREUR" ;
				TexteErr = TypeErr + " invalide";
			}
			if (Comparer(Operation, "FILEMISSING") == 0)
			{
				Resultat = "ErrLot" ;
				TexteErr = TypeErr;
			}
			if (Comparer(Operation, "VIDE") == 0)
			{
				Resultat = "Erreur" ;
				TexteErr = TypeErr + " invalide";
			}
			FichLog = new StreamWriter(PathFichierListe, true);
			string p_p = "%-10.10s %-8.8s  %-6.6s  %-23.23s   %-16.16s";
			object[] p_va = new object[5];
			p_va[0] = Date;
			p_va[1] = Heure;
			p_va[2] = Resultat;
			p_va[3] = TexteErr;
			p_va[4] = AccRecep;
			FichLog.WriteLine(SysUtils.Format(p_p, p_va ));
			FichLog.Close();
			TObjectHelper.Free(FichLog);
			if (FormePrinc != null)
			{
			    p_p = "%-10.10s %-8.8s  %-6.6s  %-23.23s   %-16.16s";
			    p_va = new object[5];
			    p_va[0] = Date;
			    p_va[1] = Heure;
			    p_va[2] = Resultat;
			    p_va[3] = TexteErr;
			    p_va[4] = AccRecep;
			    FormePrinc.ListBox.Items.Add(SysUtils.Format(p_p, p_va ));
			    // Selecting the last item scrolls the list box to the newly added line.
			    FormePrinc.ListBox.SelectedIndex = FormePrinc.ListBox.Items.Count - 1;
			}
		}
		/// <summary>
		/// Appends a date, time and message line to ValiderRam.log. The message column is padded or
		/// cut to exactly 30 characters.
		/// </summary>
		public static void LogValiderRam(string MsgErr)
		{
			StreamWriter FichLog;
			string Date = NowToDateStr();
			string Heure = NowToTimeStr();

			FichLog = new StreamWriter(PathFichierLogValiderRam, true);
			string p_p = "%-10.10s %-8.8s  %-30.30s";
			object[] p_va = new object[3];
			p_va[0] = Date;
			p_va[1] = Heure;
			p_va[2] = MsgErr;
			FichLog.WriteLine(SysUtils.Format(p_p, p_va ));
			FichLog.Close();
			TObjectHelper.Free(FichLog);
		}
		/// <summary>
		/// Appends one line per transmitted file to Transmis.log in ParmDirLog. Both names are
		/// padded or cut to 12 characters.
		/// </summary>
		public static void LogFichierTransmis(string NomZip, string NomFichier)
		{
			StreamWriter FichLog;
			string Date = NowToDateStr();
			string Heure = NowToTimeStr();
			FichLog = new StreamWriter(ParmDirLog + "\\" + "Transmis.log", true);
			string p_p = "%-10.10s %-8.8s  %-12.12s   %-12.12s";
			object[] p_va = new object[4];
			p_va[0] = Date;
			p_va[1] = Heure;
			p_va[2] = NomZip;
			p_va[3] = NomFichier;
			FichLog.WriteLine(SysUtils.Format(p_p, p_va ));
			FichLog.Close();
			TObjectHelper.Free(FichLog);
		}
		/// <summary>
		/// Scans the file line by line. For each line carrying TOT_DEM="…" it counts one entry and
		/// adds the six following characters, read as an integer, to a total. Both results are
		/// returned zero-padded.
		/// </summary>
		public static bool GetTotEnvoi(string PathFichierXml, ref string NbrTotDpStr, ref string TotEnvoiStr)
		{
			bool GetTotEnvoi_ = default(bool);
			int Envoi = default(int);
			TotEnvoiStr = "";
			NbrTotDpStr = "";
			StreamReader fich;
			try
			{
				fich = new StreamReader(PathFichierXml);
			}
			catch (System.Exception)
			{
				GetTotEnvoi_ = false;
				ShowMessage("err. ouverture fichier");
				return GetTotEnvoi_;
			}
			string S = fich.ReadLine();
			int TotEnvoi = 0;
			// ReadLine returns null at end of file, and Comparer treats null as "". So the loop
			// stops at the end of the file or at the first empty line, whichever comes first.
			while (Comparer(S, "") != 0)
			{
				string NbrDossier = GetValChamp(S, "TOT_DEM", 6);
				if (Comparer(NbrDossier, "") != 0)
				{
					Envoi += 1;
					// The six characters after TOT_DEM=" must form a valid integer; StrToInt
					// throws otherwise, and that exception leaves this method.
					int Nb = SysUtils.StrToInt(NbrDossier);
					TotEnvoi += Nb;
				}
				S = fich.ReadLine();
			}
			fich.Close();
			TObjectHelper.Free(fich);
			// The precision on %d pads with zeros: a total of 42 gives "000000042", and 3 entries
			// give "00003".
			TotEnvoiStr = SysUtils.Format("%9.9d", new object[]{TotEnvoi});
			NbrTotDpStr = SysUtils.Format("%5.5d", new object[]{Envoi});
			GetTotEnvoi_ = true;
			return GetTotEnvoi_;
		}
		/// <summary>
		/// Returns exactly lngVal characters after attribut=", or fewer at the end of the string,
		/// without looking for the closing quote. Values are therefore expected to be fixed width.
		/// </summary>
		public static string GetValChamp(string MaStringXml, string attribut, int lngVal)
		{
			string GetValChamp_ = default(string);
			int Pos1 = DelphiSystem.Pos(attribut + "=\"", MaStringXml);
			if (Pos1 > 0) GetValChamp_ = Copy(MaStringXml, Pos1 + ( attribut?.Length ?? 0 ) + 2, lngVal);
			else GetValChamp_ = "";
			return GetValChamp_;
		}
		/// <summary>
		/// Collects every 12-character NOM_FICH value from the file into a fresh listeFichTransmis.
		/// It reads until the end of the file or the first blank line, and returns false only when
		/// the file cannot be opened.
		/// </summary>
		public static bool GetNomFichier(string PathFichierXml)
		{
			bool GetNomFichier_ = default(bool);
			listeFichTransmis = new TStringList();
			StreamReader fich;
			try
			{
				fich = new StreamReader(PathFichierXml);
			}
			catch (System.Exception)
			{
				GetNomFichier_ = false;
				ShowMessage("err. ouverture fichier: " + PathFichierXml);
				return GetNomFichier_;
			}
			string S = fich.ReadLine();
			string NomFichier = "";
			while (Comparer(S, "") != 0)
			{
				NomFichier = GetValChamp(S, "NOM_FICH", 12);
				if (Comparer(NomFichier, "") != 0) listeFichTransmis.Add(NomFichier);
				S = fich.ReadLine();
			}
			fich.Close();
			TObjectHelper.Free(fich);
			GetNomFichier_ = true;
			return GetNomFichier_;
		}
		/// <summary>
		/// Returns the last Longueur characters. For "ABCDEF" with 2: Debut=5, result "EF". When
		/// Longueur is larger than the text, Debut drops to 0 or below, Copy clamps it to 1, and
		/// the whole text is returned.
		/// </summary>
		public static string FinDuMot(string Texte, int Longueur)
		{
			string FinDuMot_ = default(string);
			int Debut = ( Texte?.Length ?? 0 ) - Longueur + 1;
			if (Debut<0) Debut = 0;
			FinDuMot_ = Copy(Texte, Debut, Longueur);
			return FinDuMot_;
		}
		public static string DebutDuMot(string Texte, int Longueur)
		{
			string DebutDuMot_ = default(string);
			DebutDuMot_ = Copy(Texte, 1, Longueur);
			return DebutDuMot_;
		}
		/// <summary>
		/// Reports whether the zip component can be created; any exception from its constructor
		/// means false.
		/// </summary>
		public static bool XceedzipInstalle()
		{
			bool XceedzipInstalle_ = default(bool);
			LanriNix.XceedZipClass objXR;
			try
			{
				objXR = new LanriNix.XceedZipClass();
			}
			catch (System.Exception)
			{
				XceedzipInstalle_ = false;
				return XceedzipInstalle_;
			}
			TObjectHelper.Free(objXR);
			XceedzipInstalle_ = true;
			return XceedzipInstalle_;
		}
		public static bool EstUnChiffre(string MonCaractere)
		{
			bool EstUnChiffre_ = default(bool);
			// Searches for the argument inside "0123456789", so a single character is accepted
			// only if it is a digit.
			EstUnChiffre_ = DelphiSystem.Pos(MonCaractere, "0123456789") > 0;
			return EstUnChiffre_;
		}
		public static bool EstUneLettre(string MonCaractere)
		{
			// The character is upper-cased before the search, so lowercase letters are accepted
			// too.
			return DelphiSystem.Pos(SysUtils.UpperCase(MonCaractere), "ABCDEFGHIJKLMNOPQRSTUVWXYZ") > 0;
		}
		public static bool ALettre(string MonCaractere, string chaine)
		{
			// Only the character is upper-cased; chaine is searched as given, so it should hold
			// uppercase letters.
			return DelphiSystem.Pos(SysUtils.UpperCase(MonCaractere), chaine) > 0;
		}

		/// <summary>
		/// Requires exactly six characters alternating letter, digit, letter, digit, letter, digit.
		/// For example, "H2X1Y4" passes, while "H2X 1Y4" fails on length.
		/// </summary>
		public static bool CodePostalValide(string MonCodePostal)
		{
			bool CodePostalValide_ = default(bool);
			bool CpValide = true;
			// Every position is checked even after a failure; the result is the same, just without
			// an early exit.
			if (( MonCodePostal?.Length ?? 0 ) != 6) CpValide = false;
			else
			{
				if (! EstUneLettre(Copy(MonCodePostal, 1, 1))) CpValide = false;
				if (! EstUnChiffre(Copy(MonCodePostal, 2, 1))) CpValide = false;
				if (! EstUneLettre(Copy(MonCodePostal, 3, 1))) CpValide = false;
				if (! EstUnChiffre(Copy(MonCodePostal, 4, 1))) CpValide = false;
				if (! EstUneLettre(Copy(MonCodePostal, 5, 1))) CpValide = false;
				if (! EstUnChiffre(Copy(MonCodePostal, 6, 1))) CpValide = false;
			}
			CodePostalValide_ = CpValide;
			return CodePostalValide_;
		}
		public static bool NaissValide(string DateNaiss)
		{
			bool NaissValide_ = default(bool);
			NaissValide_ = PatternValide(DateNaiss, 8, 8);
			return NaissValide_;
		}
		/// <summary>
		/// The length test uses the trimmed value, but the digit test walks the untrimmed value. A
		/// value with leading or trailing spaces therefore fails on the space.
		/// </summary>
		public static bool PatternValide(string Valeur, int LongMin, int LongMax)
		{
			bool PatternValide_ = default(bool);
			int i = default(int), j = default(int);
			bool ConfValide = true;
			if (( SysUtils.Trim(Valeur)?.Length ?? 0 ) >= LongMin && ( SysUtils.Trim(Valeur)?.Length ?? 0 ) <= LongMax)
			{
				// The for loop runs i over the 1-based positions 1 through the length, to match
				// Copy.
				for (i = 1, j = ( Valeur?.Length ?? 0 ) + 1; i < j; i++)
					if (! EstUnChiffre(Copy(Valeur, i, 1)))
					{
						ConfValide = false;
						break;
					}
			}
			else
			{
				ConfValide = false;
			}
			PatternValide_ = ConfValide;
			return PatternValide_;
		}
		/// <summary>
		/// Only checks that the trimmed diagnostic has at least four characters; its content is not
		/// examined.
		/// </summary>
		public static bool DiagnosticValide(string Diagnostic)
		{
			bool DiagnosticValide_ = default(bool);
			bool DiagValide = true;
			if (( SysUtils.Trim(Diagnostic)?.Length ?? 0 ) < 4) DiagValide = false;
			DiagnosticValide_ = DiagValide;
			return DiagnosticValide_;
		}
		/// <summary>
		/// Gives a 10-character date that fills the %-10.10s log column exactly.
		/// </summary>
		public static string NowToDateStr()
		{
			string NowToDateStr_ = default(string);
			NowToDateStr_ = ((DateTime)SysUtils.Now()).ToString("yyyy-MM-dd");
			return NowToDateStr_;
		}
		/// <summary>
		/// Gives an 8-character 24-hour time that fills the %-8.8s log column exactly.
		/// </summary>
		public static string NowToTimeStr()
		{
			string NowToTimeStr_ = default(string);
			NowToTimeStr_ = ((DateTime)SysUtils.Now()).ToString("HH:mm:ss");
			return NowToTimeStr_;
		}
		/// <summary>
		/// The server-mode replacement for dialogs. It appends to LogDetailSvr.txt in the system
		/// default encoding, with the date and time in the locale format of DateToStr and TimeToStr
		/// rather than the fixed formats above.
		/// </summary>
		public static void AjouterLogDetail(string Mess)
		{
			StreamWriter FichLog;
			string NomFicheLogSVR = default(string);
			NomFicheLogSVR = ParmDirLog + "\\LogDetailSvr.txt";
			FichLog = new StreamWriter(NomFicheLogSVR , true, System.Text.Encoding.Default);
			FichLog.WriteLine(SysUtils.DateToStr(SysUtils.Now()) + " " + SysUtils.TimeToStr(SysUtils.Now()) + " " + Mess);
			FichLog.Close();
			TObjectHelper.Free(FichLog);
		}
		public static void ChargerLesFichTransmis(string PathFichCtrl, string msgErr)
		{
			// Shows the failure in a message box with msgErr as the title, without the server-mode
			// check made by the other dialog helpers.
			if (!GetNomFichier(PathFichCtrl)) MessageBox.Show("Erreur fct GetNomFichier", msgErr);
		}
		/// <summary>
		/// Replaces an exception text with a user message chosen by the first substring found,
		/// checked in the order below. Text matching none of them is returned unchanged.
		/// </summary>
		public static string ChangerCodeException(string MessageErreur)
		{
			string ChangerCodeException_ = default(string);
			if (DelphiSystem.Pos("pas pu être résolu", MessageErreur) > 0) ChangerCodeException_ = "Votre connexion Internet est inactive, veuillez-vous brancher à internet et recommencer.";
			else if (DelphiSystem.Pos("Access Denied", MessageErreur) > 0) ChangerCodeException_ = "Votre mot de passe TIP-I est expiré ou invalide, vous devez en générer un nouveau pour poursuivre !" ;
			else if (DelphiSystem.Pos("text/xml", MessageErreur) > 0) ChangerCodeException_ = "Votre mot de passe machine est expiré, vous devez en activer un nouveau pour poursuivre !" ;
			else if (DelphiSystem.Pos("TimestampFault", MessageErreur) > 0) ChangerCodeException_ = "La date et l'heure de votre poste sont antérieures à celle de la RALNEVO !" ;
			else if (DelphiSystem.Pos("Document Moved", MessageErreur) > 0) ChangerCodeException_ = "Votre mot de passe TIP-I est invalide, veuillez le changer avant de poursuivre !" ;
			else ChangerCodeException_ = MessageErreur;
			return ChangerCodeException_;
		}
		/// <summary>
		/// Extracts the entries matching mask from the zip into dirTmp, flattened. It then appends
		/// to ContenuZip the name of each file in dirTmp that matches mask and is exactly lngFich
		/// characters long. ContenuZip must already exist and is not cleared first.
		/// </summary>
		public static bool ListerContenuDuZip(string PathNomFichZip, string dirTmp, string mask, int lngFich, ref TStringList ContenuZip)
		{
			bool ListerContenuDuZip_ = default(bool);
			LanriNix.XceedZipClass objXR;
			System.IO.DirectoryInfo dirinfo;
			int NObjet = default(int);
			int ko = 0;
			bool OK = false;
			objXR = new LanriNix.XceedZipClass();
			// Registers the component licence before any zip operation.
			objXR.License("<XCEED_LICENSE_KEY>");
			// With paths not preserved, every extracted file lands directly in dirTmp, which is
			// the only folder listed afterwards.
			objXR.PreservePaths = false;
			objXR.FilesToProcess = mask;
			objXR.UnzipToFolder = dirTmp;
			objXR.ZipFilename = PathNomFichZip;
			LanriNix.xcdError p_UnzipError;
			p_UnzipError = objXR.Unzip();
			if (p_UnzipError == LanriNix.xcdError.xerSuccess)
			{
				dirinfo = new System.IO.DirectoryInfo(dirTmp);
                // The listing covers the whole folder, so files matching mask that were already in
                // dirTmp are listed as well.
                System.IO.FileInfo[] p_files = dirinfo.GetFiles(mask);
				if ((p_files!=null?p_files.Length:0) > 0)
				{
                    System.IO.FileInfo[] p_files1 = dirinfo.GetFiles(mask);
                    for (NObjet = 0, ko = (p_files1!=null?p_files1.Length:0) - 1; NObjet <= ko; NObjet++)
                        if ((dirinfo.GetFiles(mask)[NObjet]).Name.Length == lngFich)
                        {
                            ContenuZip.Add((dirinfo.GetFiles(mask)[NObjet]).Name);
                        }
				}
				// True whenever the unzip succeeds, even if no file name has the required length.
				OK = true;
			}
			ListerContenuDuZip_ = OK;
			TObjectHelper.Free(objXR);
			return ListerContenuDuZip_;
		}
		/// <summary>
		/// Ordinal comparison that treats null as "", so a null string compares equal to "".
		/// </summary>
		private static int Comparer(string Gauche, string Droite)
		{
			return string.CompareOrdinal(Gauche ?? "", Droite ?? "");
		}
		/// <summary>
		/// A 1-based substring. An index below 1 is raised to 1, a count running past the end is
		/// shortened, and null text, an index past the end or a count of zero or less gives "". For
		/// example, Copy("ABCDE", 4, 10) returns "DE".
		/// </summary>
		private static string Copy(string Texte, int Index, int Nombre)
		{
			if (Texte == null) return "";
			if (Index < 1) Index = 1;
			if (Index > Texte.Length || Nombre <= 0) return "";
			if (Nombre > Texte.Length - Index + 1) Nombre = Texte.Length - Index + 1;
			return Texte.Substring(Index - 1, Nombre);
		}

    } //FIN UNIT
}

namespace WebReference4.GenererIdMachine
{
	/// <summary>
	/// Declares no members.
	/// </summary>
	public class Unit
	{
	}

} //Fin unit
