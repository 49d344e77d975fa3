/*
 * Initialization holder for the ActiverIdMachine namespace: its static constructor makes sure
 * Borland.Delphi.System.Unit is initialized, then calls ActiverIdMachine, which does nothing.
 */
using System.Web.Services;
using System.Web.Services.Protocols;

namespace WebReference
{
    namespace ActiverIdMachine
    {
        public class Unit
        {
            static Unit()
            {
                global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Delphi.System.Unit).TypeHandle);
                WebReference.ActiverIdMachine.Unit.ActiverIdMachine();
            }
            public static void ActiverIdMachine()
            {
            }
        }
    }
}
