/*
 * Has no behavior of its own: the static constructor forces the class constructors of the Delphi
 * system unit, SysUtils, tipi_soap, tipi_global, tipi_parametres and tipi_connexion, in that
 * order, then calls tipi_activer_mdp, whose body is empty.
 */
namespace tipi_activer_mdp
{
    using Borland.Delphi;
    using Borland.Vcl.SysUtils;
    using tipi_global;
    using tipi_soap;
    using tipi_parametres;
    using tipi_connexion;
    using System.Runtime.CompilerServices;

    public class Unit
    {
        static Unit()
        {
            // RunClassConstructor runs a type's static constructor at most once, so a unit listed
            // here whose setup has already started elsewhere is not run again.
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Delphi.System.Unit).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.SysUtils.Unit).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::tipi_soap.Unit).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::tipi_global.Unit).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::tipi_parametres.Unit).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::tipi_connexion.Unit).TypeHandle);
            Unit.tipi_activer_mdp();
        }

        public static void tipi_activer_mdp()
        {
        }
    }
}
