/*
 * Wraps the SOAP web-service calls: fetching a batch with its file attachment from
 * DestinataireFichierErreur or DestinataireEtatCompte, sending a zip file through DestinataireDP
 * in three steps, and generating or activating a machine id. Each public x method builds its own
 * proxy, cookie container and usually credentials, plus, where the service has one, a header
 * carrying the participant id, NoDevprLogcl and an empty NoEchgFich. Errors come back through ref
 * strings: CodeErreur holds what the service returned or a local message, and CodeException holds
 * an exception message prefixed by the step name in parentheses. Follow-up calls reuse the same
 * proxy, and with it its cookies and header.
 */
namespace tipi_soap
{
    using System;
    using System.IO;
    using System.Net;
    using System.Web.Services;
    using Borland.Delphi;
    using Microsoft.Web.Services;
    using Microsoft.Web.Services.Dime;
    using System.Web.Services.Protocols;
    using tipi_global;
    using System.Runtime.CompilerServices;

    public class Unit
    {
        static Unit()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Delphi.System.Unit).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WebReference4.GenererIdMachine.Unit).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WebReference1.DestinataireDP.Unit).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WebReference3.DestinataireFichierErreur.Unit).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WebReference2.DestinataireEtatCompte.Unit).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WebReference.ActiverIdMachine.Unit).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::tipi_global.Unit).TypeHandle);
            Unit.tipi_soap();
        }

        /// <summary>
        /// Fetches one batch and saves its first attachment under DirToSaveTo, named by the
        /// FichierZipRecu the service returns. The order is DemanderLot, save the attachment, read
        /// NoEchgFich back from the header, then xCorrellerDemanderReleve with the returned
        /// AccRecep. CodeException must come in empty, since any text it still holds after the save
        /// step makes the method return false.
        /// </summary>
        public static bool xDemanderReleve(string User, string Password, string NoIntervenant, string NoDevprLogcl, ref string FichierZipRecu, ref string NoEchgFich, ref string AccRecep, ref string CodeErreur, ref string CodeException, string DirToSaveTo)
        {
            // Result : On connaît le Résultat d'exécution, la variable "Code-Erreur" (ou Code-Exception) sera retournée avec une valeur différente de "".
            WebReference3.DestinataireFichierErreur.DestinataireFichierErreur WS;
            WebReference3.DestinataireFichierErreur.EnteteRALNEVO DestinataireFichierErreurEnteteRALNEVO;
            NetworkCredential Credentials = default(NetworkCredential);
            bool Result;
            // Each call gets a fresh CookieContainer, so cookies are shared only between the
            // service calls made inside this method, not across calls of it.
            CookieContainer Cookies = new CookieContainer();
            DestinataireFichierErreurEnteteRALNEVO = new WebReference3.DestinataireFichierErreur.EnteteRALNEVO();
            DestinataireFichierErreurEnteteRALNEVO.IdEntIntvnEchg = NoIntervenant;
            DestinataireFichierErreurEnteteRALNEVO.NoDevprLogcl = NoDevprLogcl;
            // L'identifiant de l'intervenant qui envoie ou qui demande le fichier
            DestinataireFichierErreurEnteteRALNEVO.NoEchgFich = "";
            // Ce paramètre est utilisé pour l'envoi ou la réception d'un fichier et il faut le fixer à "" pour une demande d'erreur ou de relevé
            WS = new WebReference3.DestinataireFichierErreur.DestinataireFichierErreur();
            WS.CookieContainer = Cookies;
            Credentials = new NetworkCredential();
            Credentials.UserName = User;
            Credentials.Password = Password;
            WS.Credentials = Credentials;
            WS.EnteteRALNEVOValue = DestinataireFichierErreurEnteteRALNEVO;
            Result = true;
            try
            {
                // FichierZipRecu, AccRecep and CodeErreur are overwritten with the service's
                // answer; a non-empty CodeErreur does not stop the attachment from being saved
                // below, but it still makes the method return false.
                WS.DemanderLot("01", ref FichierZipRecu, ref AccRecep, ref CodeErreur);
            }
            catch (Exception E)
            {
                Exception e = E;
                // Pos returns 0 when the text is absent, so "401" appearing anywhere in the
                // exception message sets CodeErreur to "401".
                if (Borland.Delphi.System.Unit.Pos("401", e.Message) > 0)
                    CodeErreur = "401";
                CodeException = "(DemanderReleve) " + e.Message;
                Result = false;
                // On this path the objects are released and the method returns at once, so no
                // attachment or correlation step runs.
                Borland.Delphi.System.TObjectHelper.Free(Cookies);
                Borland.Delphi.System.TObjectHelper.Free(DestinataireFichierErreurEnteteRALNEVO);
                Borland.Delphi.System.TObjectHelper.Free(Credentials);
                Borland.Delphi.System.TObjectHelper.Free(WS);
                return Result;
            }
            try
            {
                // Only attachment [0] is saved; any further attachments are ignored.
                if (WS.ResponseSoapContext.Attachments.Count > 0)
                {
                    // The returned name is checked before it is joined to DirToSaveTo with a
                    // backslash, so "..\x.zip" (GetFileName gives "x.zip") is refused and
                    // SaveAttachment is never called for it.
                    if (!EstNomFichierSimple(FichierZipRecu) || !SaveAttachment(WS.ResponseSoapContext.Attachments[0].Stream, DirToSaveTo + "\\" + FichierZipRecu))
                    {
                        CodeErreur = string.Format("Erreur sauvegarde du fichier joint: {0} ", FichierZipRecu);
                        Result = false;
                    }
                }
                else
                {
                    // With no attachment the method fails through CodeErreur, and the check below
                    // then skips the correlation.
                    CodeErreur = "Il n'y a pas de relevé présentement disponible pour vous à la RALNEVO.";
                    Result = false;
                }
            }
            catch (Exception)
            {
                // This path returns at once, so NoEchgFich is not read back and no correlation
                // runs.
                CodeException = "Erreur sur l\'extraction du fichier joint";
                Result = false;
                return Result;
            }
            WS.ResponseSoapContext.Clear();
            // The request went out with an empty NoEchgFich; the value reported to the caller is
            // whatever the proxy's header holds after the response.
            DestinataireFichierErreurEnteteRALNEVO = WS.EnteteRALNEVOValue;
            NoEchgFich = DestinataireFichierErreurEnteteRALNEVO.NoEchgFich;
            // This also catches a CodeErreur set by DemanderLot even though the file was saved, so
            // correlation runs only when every earlier step left both strings empty.
            if (!string.IsNullOrEmpty(CodeErreur) || !string.IsNullOrEmpty(CodeException))
                Result = false;
            else
            {
                try
                {
                    if (!xCorrellerDemanderReleve(WS, AccRecep, ref CodeErreur, ref CodeException))
                        Result = false;
                }
                catch (Exception)
                {
                    CodeException = "Erreur sur le CorrelerDemanderReleve";
                }
            }
            Borland.Delphi.System.TObjectHelper.Free(Cookies);
            Borland.Delphi.System.TObjectHelper.Free(DestinataireFichierErreurEnteteRALNEVO);
            Borland.Delphi.System.TObjectHelper.Free(Credentials);
            Borland.Delphi.System.TObjectHelper.Free(WS);
            return Result;
        }

        /// <summary>
        /// Same sequence as xDemanderReleve against DestinataireEtatCompte, with two differences:
        /// the exception message is not scanned for "401", and the attachment step has no try
        /// block, so an exception while reading the attachment list propagates to the caller.
        /// </summary>
        public static bool xDemanderEtat(string User, string Password, string NoIntervenant, string NoDevprLogcl, ref string FichierZipRecu, ref string NoEchgFich, ref string AccRecep, ref string CodeErreur, ref string CodeException, string DirToSaveTo)
        {
            WebReference2.DestinataireEtatCompte.DestinataireEtatCompte WS;
            WebReference2.DestinataireEtatCompte.EnteteRALNEVO DestinataireEtatCompteEnteteRALNEVO;
            NetworkCredential Credentials = default(NetworkCredential);
            bool Result;
            CookieContainer Cookies = new CookieContainer();

            DestinataireEtatCompteEnteteRALNEVO = new WebReference2.DestinataireEtatCompte.EnteteRALNEVO();
            DestinataireEtatCompteEnteteRALNEVO.IdEntIntvnEchg = NoIntervenant;
            DestinataireEtatCompteEnteteRALNEVO.NoDevprLogcl = NoDevprLogcl;
            DestinataireEtatCompteEnteteRALNEVO.NoEchgFich = "";
            Credentials = new NetworkCredential();
            Credentials.UserName = User;
            Credentials.Password = Password;
            WS = new WebReference2.DestinataireEtatCompte.DestinataireEtatCompte();
            WS.CookieContainer = Cookies;
            WS.Credentials = Credentials;
            WS.EnteteRALNEVOValue = DestinataireEtatCompteEnteteRALNEVO;
            Result = true;
            try
            {
                WS.DemanderLot("01", ref FichierZipRecu, ref AccRecep, ref CodeErreur);
            }
            catch (Exception E)
            {
                Exception e = E;
                CodeException = "(DemanderEtat) " + e.Message;
                Result = false;
                Borland.Delphi.System.TObjectHelper.Free(Cookies);
                Borland.Delphi.System.TObjectHelper.Free(DestinataireEtatCompteEnteteRALNEVO);
                Borland.Delphi.System.TObjectHelper.Free(Credentials);
                Borland.Delphi.System.TObjectHelper.Free(WS);
                return Result;
            }
            if (WS.ResponseSoapContext.Attachments.Count > 0)
            {
                if (!EstNomFichierSimple(FichierZipRecu) || !SaveAttachment(WS.ResponseSoapContext.Attachments[0].Stream, DirToSaveTo + "\\" + FichierZipRecu))
                {
                    CodeErreur = string.Format("Erreur sauvegarde du fichier joint: {0} ", FichierZipRecu);
                    Result = false;
                }
            }
            else
            {
                CodeErreur = "Il n'y a pas d'état de compte présentement disponible pour vous à la RALNEVO.";
                Result = false;
            }
            WS.ResponseSoapContext.Clear();
            DestinataireEtatCompteEnteteRALNEVO = WS.EnteteRALNEVOValue;
            NoEchgFich = DestinataireEtatCompteEnteteRALNEVO.NoEchgFich;
            if (!string.IsNullOrEmpty(CodeErreur) || !string.IsNullOrEmpty(CodeException))
                Result = false;
            else
            {
                try
                {
                    if (!xCorrellerDemanderEtat(WS, AccRecep, ref CodeErreur, ref CodeException))
                        Result = false;
                }
                catch (Exception)
                {
                    CodeException = "Erreur sur le CorrelerDemanderEtat";
                }
            }
            Borland.Delphi.System.TObjectHelper.Free(Cookies);
            Borland.Delphi.System.TObjectHelper.Free(DestinataireEtatCompteEnteteRALNEVO);
            Borland.Delphi.System.TObjectHelper.Free(Credentials);
            Borland.Delphi.System.TObjectHelper.Free(WS);
            return Result;
        }
        /// <summary>
        /// Sends a zip in three steps on one DestinataireDP proxy: InitierEnvoi,
        /// xEnvoyerLotFichier, then xCorrellerEnvoyer. Upload runs only when CodeErreur and
        /// CodeException are both empty after the first step, and correlation only when the upload
        /// returned true, with the AccRecep the upload received. PathFichZipToSend is the file
        /// attached; FichierZipToSend is the name passed to the service.
        /// </summary>
        public static bool xInitierEnvoi(string User, string Password, string NoIntervenant, string NoDevprLogcl, string PathFichZipToSend, string FichierZipToSend, ref string NoEchgFich, ref string CodeErreur, ref string CodeException, ref string AccRecep)
        {
            WebReference1.DestinataireDP.EnteteRALNEVO DestinataireEnvoiFichierEnteteRALNEVO;
            WebReference1.DestinataireDP.DestinataireDP WSEnvoiFichier;
            NetworkCredential Credentials = default(NetworkCredential);
            bool Result;
            CookieContainer Cookies = new CookieContainer();

            DestinataireEnvoiFichierEnteteRALNEVO = new WebReference1.DestinataireDP.EnteteRALNEVO();
            DestinataireEnvoiFichierEnteteRALNEVO.IdEntIntvnEchg = NoIntervenant;
            DestinataireEnvoiFichierEnteteRALNEVO.NoDevprLogcl = NoDevprLogcl;
            DestinataireEnvoiFichierEnteteRALNEVO.NoEchgFich = "";
            Credentials = new NetworkCredential();
            Credentials.UserName = User;
            Credentials.Password = Password;
            WSEnvoiFichier = new WebReference1.DestinataireDP.DestinataireDP();
            WSEnvoiFichier.CookieContainer = Cookies;
            WSEnvoiFichier.Credentials = Credentials;
            WSEnvoiFichier.EnteteRALNEVOValue = DestinataireEnvoiFichierEnteteRALNEVO;
            Result = true;
            try
            {
                WSEnvoiFichier.InitierEnvoi(ref CodeErreur);
            }
            catch (Exception E)
            {
                // Unlike the fetch methods, an exception here does not return early: the header is
                // still read back below, and the later steps are skipped only because
                // CodeException is now set.
                Exception e = E;
                CodeException = "(InitierEnvoi) " + e.Message;
                Result = false;
            }
            DestinataireEnvoiFichierEnteteRALNEVO = WSEnvoiFichier.EnteteRALNEVOValue;
            // NoEchgFich is read from the header the proxy holds after InitierEnvoi; the upload
            // and correlation calls use that same proxy without resetting its header.
            NoEchgFich = DestinataireEnvoiFichierEnteteRALNEVO.NoEchgFich;
            if (!string.IsNullOrEmpty(CodeErreur) || !string.IsNullOrEmpty(CodeException))
                Result = false;
            else if (!xEnvoyerLotFichier(WSEnvoiFichier, ref AccRecep, ref CodeErreur, PathFichZipToSend, FichierZipToSend, ref CodeException))
                Result = false;
            else if (!xCorrellerEnvoyer(WSEnvoiFichier, AccRecep, ref CodeErreur, ref CodeException))
                Result = false;
            Borland.Delphi.System.TObjectHelper.Free(Cookies);
            Borland.Delphi.System.TObjectHelper.Free(DestinataireEnvoiFichierEnteteRALNEVO);
            Borland.Delphi.System.TObjectHelper.Free(Credentials);
            Borland.Delphi.System.TObjectHelper.Free(WSEnvoiFichier);
            return Result;
        }

        /// <summary>
        /// Attaches the file at PathFichZipToSend as a DIME attachment with media type "plain/text"
        /// and uploads it under the name FichierZipToSend; returns false when the call throws or
        /// the service puts anything in CodeErreur.
        /// </summary>
        public static bool xEnvoyerLotFichier(WebReference1.DestinataireDP.DestinataireDP WS, ref string AccRecep, ref string CodeErreur, string PathFichZipToSend, string FichierZipToSend, ref string CodeException)
        {
            Microsoft.Web.Services.Dime.DimeAttachment WSAttachmentToSend;
            bool Result;
            WSAttachmentToSend = new Microsoft.Web.Services.Dime.DimeAttachment("plain/text", Microsoft.Web.Services.Dime.TypeFormatEnum.MediaType, PathFichZipToSend);
            // The attachment stays in RequestSoapContext after the call; xCorrellerEnvoyer clears
            // it before its own request.
            WS.RequestSoapContext.Attachments.Add(WSAttachmentToSend);
            // Timeout is in milliseconds, so 600000 is 10 minutes, and it stays set on the proxy
            // for the correlation call that follows in xInitierEnvoi.
            WS.Timeout = 600000;
            Result = true;
            try
            {
                WS.EnvoyerLotFichier("01", FichierZipToSend, ref AccRecep, ref CodeErreur);
            }
            catch (Exception E)
            {
                Exception e = E;
                CodeException = "(EnvoyerLotFichier) " + e.Message;
                Result = false;
            }
            // A thrown call has already failed; otherwise any text the service put in CodeErreur
            // turns the result to false.
            if (Result == true && !string.IsNullOrEmpty(CodeErreur))
                Result = false;
            Borland.Delphi.System.TObjectHelper.Free(WSAttachmentToSend);
            return Result;
        }
        /// <summary>
        /// Confirms an upload by sending AccRecep back; clearing the request attachments first
        /// removes the file added by xEnvoyerLotFichier from this request.
        /// </summary>
        public static bool xCorrellerEnvoyer(WebReference1.DestinataireDP.DestinataireDP WS, string AccRecep, ref string CodeErreur, ref string CodeException)
        {
            bool Result;
            Result = true;
            try
            {
                WS.RequestSoapContext.Attachments.Clear();
                WS.CorrellerEnvoyer(AccRecep, ref CodeErreur);
            }
            catch (Exception E)
            {
                Exception e = E;
                CodeException = "(CorrellerEnvoyer) " + e.Message;
                Result = false;
            }
            if (Result == true && !string.IsNullOrEmpty(CodeErreur))
                Result = false;
            return Result;
        }

        /// <summary>
        /// Asks the GenererIdMachine service for IdMachine and MotDePasseMachine, then confirms
        /// them with a second call on the same proxy. No header is set; the participant number,
        /// User and Password also go in as call arguments. Returns false if either call throws or
        /// CodeErreur ends non-empty.
        /// </summary>
        public static bool xGenererIdMachine(string User, string Password, string NoIntervenant, ref string IdMachine, ref string MotDePasseMachine, ref string CodeErreur, ref string CodeException)
        {
            WebReference4.GenererIdMachine.GenererIdMachine WSGenererIdMachine;
            NetworkCredential Credentials = default(NetworkCredential);
            bool Result;
            CookieContainer Cookies = new CookieContainer();

            Credentials = new NetworkCredential();
            Credentials.UserName = User;
            Credentials.Password = Password;
            WSGenererIdMachine = new WebReference4.GenererIdMachine.GenererIdMachine();
            WSGenererIdMachine.CookieContainer = Cookies;
            WSGenererIdMachine.Credentials = Credentials;
            Result = true;
            try
            {
                WSGenererIdMachine.GenererIDMachine(ref CodeErreur, NoIntervenant, User, Password, ref IdMachine, ref MotDePasseMachine);
            }
            catch (Exception E)
            {
                Exception e = E;
                CodeException = "(GenererIdMachine) " + e.Message;
                Result = false;
            }
            // The gate checks the strings, not Result, so a thrown first call, or a CodeException
            // already non-empty on entry, skips the confirmation.
            if (string.IsNullOrEmpty(CodeErreur) && string.IsNullOrEmpty(CodeException))
            {
                try
                {
                    WSGenererIdMachine.ConfirmerGenerationIDMachine(ref CodeErreur, NoIntervenant, IdMachine, MotDePasseMachine);
                }
                catch (Exception E)
                {
                    Exception e = E;
                    CodeException = "(ConfirmerGenererIdMachine) " + e.Message;
                    Result = false;
                }
            }
            // A thrown confirmation has already set Result to false; this adds the case where the
            // service reported an error in CodeErreur.
            if (!string.IsNullOrEmpty(CodeErreur))
                Result = false;
            Borland.Delphi.System.TObjectHelper.Free(Cookies);
            Borland.Delphi.System.TObjectHelper.Free(Credentials);
            Borland.Delphi.System.TObjectHelper.Free(WSGenererIdMachine);
            return Result;
        }
        /// <summary>
        /// Activates a machine id: ActiverIDMachine fills NouveauMotDePasse, then
        /// ConfirmerActivationIdMachine sends the id with both passwords back. This proxy gets no
        /// credentials or header, only a fresh cookie container.
        /// </summary>
        public static bool xActiverIdMachine(string NoIntervenant, string IdMachine, string AncienMotDePasse, ref string NouveauMotDePasse, ref string CodeErreur, ref string CodeException)
        {
            WebReference.ActiverIdMachine.ActiverIdMachine WSActiverIdMachine;
            bool Result;
            CookieContainer Cookies = new CookieContainer();

            WSActiverIdMachine = new WebReference.ActiverIdMachine.ActiverIdMachine();
            WSActiverIdMachine.CookieContainer = Cookies;
            Result = true;
            try
            {
                WSActiverIdMachine.ActiverIDMachine(ref CodeErreur, NoIntervenant, IdMachine, AncienMotDePasse, ref NouveauMotDePasse);
            }
            catch (Exception E)
            {
                Exception e = E;
                CodeException = "(ActiverIdMachine) " + e.Message;
                Result = false;
            }
            // The gate uses Result plus CodeErreur, so a CodeException already non-empty on entry
            // does not block the confirmation, and the method can still return true.
            if (Result == true && string.IsNullOrEmpty(CodeErreur))
            {
                try
                {
                    WSActiverIdMachine.ConfirmerActivationIdMachine(ref CodeErreur, NoIntervenant, IdMachine, AncienMotDePasse, NouveauMotDePasse);
                }
                catch (Exception E)
                {
                    Exception e = E;
                    CodeException = "(ConfirmerActivationIdMachine) " + e.Message;
                    Result = false;
                }
            }
            if (!string.IsNullOrEmpty(CodeErreur))
                Result = false;
            Borland.Delphi.System.TObjectHelper.Free(Cookies);
            Borland.Delphi.System.TObjectHelper.Free(WSActiverIdMachine);
            return Result;
        }

		/// <summary>
		/// Accepts only a bare file name: null, empty, "." and ".." are refused, and any other
		/// string passes only when Path.GetFileName returns it unchanged. Example: "lot.zip"
		/// passes; "sub\lot.zip" gives "lot.zip" and fails; a name that makes GetFileName throw
		/// ArgumentException also fails.
		/// </summary>
		private static bool EstNomFichierSimple(string NomFichier)
		{
			if (NomFichier == null || NomFichier.Length == 0 || NomFichier == "." || NomFichier == "..")
				return false;
			try
			{
				return Path.GetFileName(NomFichier) == NomFichier;
			}
			catch (ArgumentException)
			{
				return false;
			}
		}

		/// <summary>
		/// Copies the stream into the file, replacing any existing one, in chunks of up to 4096
		/// bytes until a read returns 0. Any exception gives false; the streams are then closed,
		/// and the file may be partly written.
		/// </summary>
		public static bool SaveAttachment(Stream MyStream, string NomDuFichier)
		{
			int ReadCount;
			BinaryReader MyBinaryReader = null;
			BinaryWriter MyBinaryWriter = null;
			// The buffer holds 4097 bytes, but every read asks for at most 4096, so its last byte
			// is never used.
			byte[] byteBuffer = new byte[4097];
			bool Result;

			Result = true;
			try
			{
				MyBinaryWriter = new BinaryWriter(new FileStream(NomDuFichier, FileMode.Create));
				// Closing this reader also closes MyStream, so once the save gets this far the
				// caller's attachment stream can no longer be read.
				MyBinaryReader = new BinaryReader(MyStream);
				ReadCount = MyBinaryReader.Read(byteBuffer, 0, 4096);
				// An empty stream still leaves a created, zero-length file, and the method returns
				// true.
				if (ReadCount > 0)
				{
					do
					{
						MyBinaryWriter.Write(byteBuffer, 0, ReadCount);
						ReadCount = MyBinaryReader.Read(byteBuffer, 0, 4096);
					}
					while(!(ReadCount <= 0));
				}
				MyBinaryReader.Close();
				MyBinaryWriter.Close();
			}
			catch (Exception)
			{
				if (MyBinaryReader != null) MyBinaryReader.Close();
				if (MyBinaryWriter != null) MyBinaryWriter.Close();
				Result = false;
			}
			return Result;
		}

		/// <summary>
		/// Sends AccRecep back to DestinataireFichierErreur to confirm the fetched batch; fails on
		/// an exception, prefixed "(CorrellerDemanderReleve) ", or when the service fills
		/// CodeErreur.
		/// </summary>
		public static bool xCorrellerDemanderReleve(WebReference3.DestinataireFichierErreur.DestinataireFichierErreur WS, string AccRecep, ref string CodeErreur, ref string CodeException)
		{
			bool Result;
			Result = true;
			try
			{
				WS.CorrellerDemander(AccRecep, ref CodeErreur);
			}
			catch (Exception E)
			{
				Exception e = E;
				CodeException = "(CorrellerDemanderReleve) " + e.Message;
				Result = false;
			}
			if (Result == true && !string.IsNullOrEmpty(CodeErreur))
				Result = false;
			return Result;
		}

		/// <summary>
		/// Same confirmation against DestinataireEtatCompte, with "(CorrellerDemanderEtat) " as the
		/// exception prefix.
		/// </summary>
		public static bool xCorrellerDemanderEtat(WebReference2.DestinataireEtatCompte.DestinataireEtatCompte WS, string AccRecep, ref string CodeErreur, ref string CodeException)
        {
            bool Result;
            Result = true;
            try
            {
                WS.CorrellerDemander(AccRecep, ref CodeErreur);
            }
            catch (Exception E)
            {
                Exception e = E;
                CodeException = "(CorrellerDemanderEtat) " + e.Message;
                Result = false;
            }
            if (Result == true && !string.IsNullOrEmpty(CodeErreur))
                Result = false;
            return Result;
        }

        public static void tipi_soap()
        {
        }
    }
}
