/*
 * Holds only a static constructor that initializes the Delphi system unit and then calls the empty
 * tipi_attente method.
 */
namespace tipi_attente
{
    using System.Windows.Forms;
    using Borland.Delphi;
    using System.Runtime.CompilerServices;

    public class Unit
    {
        static Unit()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Delphi.System.Unit).TypeHandle);
            Unit.tipi_attente();
        }

        public static void tipi_attente()
        {
        }
    }
}
