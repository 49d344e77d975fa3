/*
 * Holds only a static constructor that initializes the Delphi system unit, SysUtils and
 * tipi_global, in that order, then calls the empty tipi_registre method.
 */
namespace tipi_registre
{
    using Borland.Delphi;
    using Borland.Vcl.SysUtils;
    using tipi_global;
    using System.Runtime.CompilerServices;

    public class Unit
    {
        static Unit()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Delphi.System.Unit).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.SysUtils.Unit).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::tipi_global.Unit).TypeHandle);
            Unit.tipi_registre();
        }

        public static void tipi_registre()
        {
        }
    }
}
