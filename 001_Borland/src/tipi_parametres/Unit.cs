/*
 * Initialization-only unit: the static constructor forces the class constructors of the Delphi
 * system unit, IniFiles, SysUtils, tipi_global and tipi_generer_ID, then calls tipi_parametres,
 * which does nothing.
 */
namespace tipi_parametres
{
    using Borland.Delphi;
    using Borland.Vcl;
    using Borland.Vcl.IniFiles;
    using Borland.Vcl.SysUtils;
    using tipi_global;
    using tipi_generer_ID;
    using System.Runtime.CompilerServices;

    public class Unit
    {
        static Unit()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Delphi.System.Unit).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.IniFiles.Unit).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.SysUtils.Unit).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::tipi_global.Unit).TypeHandle);
            // tipi_generer_ID forces this class in return; the two constructors form a cycle, so
            // neither may rely on the other having finished.
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::tipi_generer_ID.Unit).TypeHandle);
            Unit.tipi_parametres();
        }
        public static void tipi_parametres()
        {
        }
    }
}
