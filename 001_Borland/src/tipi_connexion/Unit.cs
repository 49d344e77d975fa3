/*
 * Checks for internet access and, when automatic detection is on, tries to dial a connection.
 * AssurerUneConnexion reads tipi_global.Unit.ParmCbAutoDetectInet, calls DetectionConnexion, and
 * only if that probe fails asks WinInet to dial before probing once more. The static constructor
 * initializes the units it depends on, including the DestinataireEtatCompte holder, before calling
 * the empty tipi_connexion method.
 */
namespace tipi_connexion
{
    using System;
    using Borland.Delphi;
    using Borland.Vcl;
    using tipi_global;
    using Borland.Vcl.Windows;
    using Borland.Vcl.WinInet;
    using Borland.Vcl.Dialogs;
	using WebReference2.DestinataireEtatCompte;
    using System.Runtime.CompilerServices;

    public class Unit
    {
        static Unit()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Delphi.System.Unit).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Windows.Unit).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.WinInet.Unit).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.SysUtils.Unit).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Dialogs.Unit).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WebReference2.DestinataireEtatCompte.Unit).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::tipi_global.Unit).TypeHandle);
            Unit.tipi_connexion();
        }
        /// <summary>
        /// Probes a fixed external address; a zero return or any exception counts as offline, so
        /// callers get false rather than an exception.
        /// </summary>
        public static bool DetectionConnexion()
        {
            bool Result;
            Result = true;
            try
            {
                uint Flags = 1u + 2u + 4u;
                if (Borland.Vcl.WinInet.Unit.InternetCheckConnection("http://www.google.ca", Flags, 0U) == 0)
                    Result = false;
            }
            catch (Exception)
            {
                Result = false;
            }
            return Result;
        }
        /// <summary>
        /// With auto-detection off the method returns true without probing, so true does not prove
        /// that a connection exists.
        /// </summary>
        public static bool AssurerUneConnexion()
        {
            bool Result;
            if (!tipi_global.Unit.ParmCbAutoDetectInet)
                Result = true;
            else if (DetectionConnexion())
                Result = true;
            else
            {
                try
                {
                    uint FlagsDial = 0;
                    // The dial call's own result and FlagsDial are ignored; success is judged only
                    // by the second probe.
                    Borland.Vcl.WinInet.Unit.InternetDial(0U, null, 1U, out FlagsDial, 0U);
                    Result = DetectionConnexion();
                }
                catch (Exception)
                {
                    // Result is false after this message, so the block below also shows the
                    // connection error: an exception therefore produces two messages.
                    tipi_global.Unit.ShowMessage("Exception: InternetDial");
                    Result = false;
                }
                if (!Result)
                    tipi_global.Unit.ShowMessageErr("Votre connexion internet n\'est pas établie ?", "Détection automatique");
            }
            return Result;
        }

        public static void tipi_connexion()
        {
        }
    }
}
