// Stand-in for Borland VCL unit Consts: only the members the shipped VCL units call.
namespace Borland.Vcl.Consts
{
    /// <summary>
    /// The unit's resource strings, one field each; Borland.Delphi.System.Unit.aok finds them by
    /// name ("Borland.Vcl.Consts:SMsgDlgYes").
    /// </summary>
    public class Unit
    {
        /// <summary>
        /// Holds the French texts of the unit's dialog buttons, titles and error messages as
        /// constants; in SAssignError, Format fills the first %s with the source class name and the
        /// second with the destination's.
        /// </summary>
        public const string SMsgDlgWarning = "Attention";
        public const string SMsgDlgError = "Erreur";
        public const string SMsgDlgInformation = "Information";
        public const string SMsgDlgConfirm = "Confirmation";
        public const string SMsgDlgYes = "&Oui";
        public const string SMsgDlgNo = "&Non";
        public const string SMsgDlgOK = "OK";
        public const string SMsgDlgCancel = "Annuler";
        public const string SMsgDlgAbort = "A&bandonner";
        public const string SMsgDlgRetry = "&Réessayer";
        public const string SMsgDlgIgnore = "&Ignorer";
        public const string SMsgDlgAll = "&Tout";
        public const string SMsgDlgNoToAll = "Non p&our tout";
        public const string SMsgDlgYesToAll = "Oui &pour tout";
        public const string SMsgDlgHelp = "&Aide";
        public const string SCannotOpenClipboard = "Le presse-papiers est occupé par une autre application.";
        public const string SUnknownClipboardFormat = "Ce format du presse-papiers n'est pas pris en charge.";
        public const string SUnknownExtension = "Les fichiers d'extension « .%s » ne sont pas des images connues.";
        public const string SImageCanvasNeedsBitmap = "On ne peut dessiner que sur une image bitmap.";
        public const string SChangeIconSize = "La taille d'une icône est fixe.";
        public const string SAssignError = "Un objet %s ne peut pas être copié dans un objet %s.";
    }
}
